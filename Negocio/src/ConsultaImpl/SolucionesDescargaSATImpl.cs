/*
 * Keeps the consultation parameters passed to its constructor, alongside a request factory it
 * creates for itself, for use by the consultation entry point.
 */
namespace Negocio.src.ConsultaImpl
{
    using Negocio.src.Models.Builders;
    using Negocio.src.ConsultaImpl.Utils;

    public class SolucionesDescargaSATImpl : ISolucionesDescargaSATImpl
    {
        private ConsultaParametrosCS _parametrosCS;
        private RequestFactory _requestFactory;

        public SolucionesDescargaSATImpl(ConsultaParametrosCS parametrosCS)
        {
            _parametrosCS = parametrosCS;
            _requestFactory = new RequestFactory();
        }

        public void consultar()
        {
           
        }
    }

}
