using System.Threading.Tasks;

namespace Negocio.src.Servicio.WS_SAT
{
    /// <summary>
    /// Interface que se encarga de realizar la comunicación con el WS Service SATDescargaMasiva Solicitud
    /// </summary>
    public interface ISolicitudService
    {
        /// <summary>
        /// The request identifier is only available after Solicitar or SolicitarAsync has run.
        /// </summary>
        string getSolicitud();

        Task SolicitarAsync();

        void Solicitar();
    }
}
