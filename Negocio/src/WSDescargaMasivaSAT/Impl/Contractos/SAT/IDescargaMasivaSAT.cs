/*
 * Declares the four calls of the bulk download flow, each in blocking and Task form.
 * Authentication yields the token, the request uses it to get a request id, verification uses
 * token and id to list package ids, and each package id is then downloaded with the same token.
 */
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src.Impl.Meta;

namespace WSDescargaMasivaSAT.src.Impl.Contractos.SAT
{
    /// <summary>
    /// Los cuatro pasos del servicio de descarga masiva del SAT.
    /// </summary>
    public interface IDescargaMasivaSAT
    {
        IAutenticacion autenticar(Parametros parametros);
        Task<IAutenticacion> autenticarAsync(Parametros parametros);
        ISolicitudDescarga solicitudDescarga(Parametros parametros, string token);
        Task<ISolicitudDescarga> solicitudDescargaAsync(Parametros parametros, string token);
        IVerificarSolicitud<VerificadorMeta, TipoEstatus> verificadorDescarga(Parametros parametros, string token, string idSolicitud);
        Task<IVerificarSolicitud<VerificadorMeta, TipoEstatus>> verificadorDescargaAsync(Parametros parametros, string token, string idSolicitud);
        IDescargaMasiva descargaMasiva(Parametros parametros, string token, string idPaquete, string rfcSolicitante);
        Task<IDescargaMasiva> descargaMasivaAsync(Parametros parametros, string token, string idPaquete, string rfcSolicitante);
    }
}
