/*
 * Declares an empty Metadata class with no members or behaviour.
 */
using System.Diagnostics.CodeAnalysis;

namespace VersionImpresaPDF.src.Metadata
{
    public class Metadata
    {

    }
}
