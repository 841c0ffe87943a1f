using System.Diagnostics.CodeAnalysis;
using VersionImpresaPDF.src.Metadata.ModelsCola;

namespace VersionImpresaPDF.src.Metadata
{
    public class Metadata
    {

    }
}
