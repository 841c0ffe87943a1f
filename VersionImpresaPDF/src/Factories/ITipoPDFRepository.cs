/*
 * Declares one lookup that takes a Parametros value and returns an IPDF document object.
 */
using System.Diagnostics.Contracts;
using System.Security.AccessControl;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Model;

namespace VersionImpresaPDF.Factories
{
    public interface ITipoPDFRepository
    {
    
        IPDF select(Parametros parametros);
    }
}
