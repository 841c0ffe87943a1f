/*
 * Adds nothing to RequestFactory; its empty constructor only runs the base constructor.
 */
using SolsaRen.src.Impl.Http;
using SolsaRen.src.Impl.Utils;

namespace SolsaRen.src.Impl.Utils.Factories
{
    public class RequestPrivadoFactory : RequestFactory
    {
        public RequestPrivadoFactory()
        {
            
        }
    }
}
