using SolsaRen.src.Impl.Http;
using SolsaRen.src.Impl.Utils;
using Common.Enum;
using Common.Entities.Peticion;
using Common.Models;

namespace SolsaRen.src.Impl.Utils.Factories
{
    /// <summary>
    /// Adds nothing to IRequestFactory beyond a parameterless constructor.
    /// </summary>
    public class RequestPrivadoFactory : IRequestFactory
    {
        public RequestPrivadoFactory()
        {
            
        }
    }
}
