/*
 * Declares one builder per web-service call, each returning a Request ready to be sent through
 * UserAgent.open or openAsync.
 */
using SolsaRen.src.Impl.Http;

namespace SolsaRen.src.Impl.Utils.Factories
{
   public interface IRequestFactory
   {
      Request newConsultaRequest(Credenciales csCredenciales, Credenciales satCredenciales, Parametros parametros);
      /// <summary>
      /// servicio defaults to ContabilizarFolios, so callers that omit it build that service's
      /// request.
      /// </summary>
      Request newContabilizar(string folio, string rfcContratacion, string idContratato,Proxy proxy, Credenciales csCredenciales, Common.Enum.Servicio servicio = Common.Enum.Servicio.ContabilizarFolios);
      Request newDescargaRequest(string folio, string folioCFDI, Parametros parametros);
      Request newDescargaZipRequest(string folio, Parametros parametros);
      Request newRepetirConsultaRequest(string folio);
      Request newResultadosRequest(string folio, int pagina, Parametros parametros);
      Request newResumenRequest(string folio, Parametros parametros);
      Request newStatusRequest(string folio, Parametros parametros);
      Request newAutenticacion(Credenciales satCredenciales, Proxy proxy);
   }
}
