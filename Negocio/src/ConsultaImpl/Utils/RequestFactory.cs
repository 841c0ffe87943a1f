namespace Negocio.src.ConsultaImpl.Utils
{
    using System;
    using SolsaRen.src.Impl.Http;
    using Negocio.src.Exceptions;
    using SolsaRen;

    /// <summary>
    /// Builds download requests of three kinds, XML, folio and metadata, from SolsaRen
    /// parameters.
    /// </summary>
    public class RequestFactory
    {
        SolsaRen.Parametros _parametros;

        public RequestFactory()
        {

        }

        public Request newRequestXML(Parametros parametros)
        {
            throw new Exception();
        }

        public Request newRequestFolio(Parametros parametros)
        {
            throw new Exception();
        }

        public Request newRequestMetadata(Parametros parametros)
        {
            throw new Exception();
        }
    }

}
