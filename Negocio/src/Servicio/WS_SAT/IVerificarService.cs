using System.Collections.Generic;
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src;
using WSDescargaMasivaSAT.src.Impl.Meta;

namespace Negocio.src.Servicio.WS_SAT
{
    /// <summary>
    /// Interface que se encarga de realizar la comunicación con el WS Service SATDescargaMasiva Verificar
    /// </summary>
    public interface IVerificarService
    {
        /// <summary>
        /// These getters read the result of the last verificar call, so call verificar first.
        /// </summary>
        string getCodigoEstadoSolicitud();
        TipoEstatus getCodigoEstatus();
        string getEstadoSolicitud();
        List<string> getListaFolios();
        string getMensaje();
        string getNumeroCFDI();
        VerificadorMeta getStatus();

        /// <summary>
        /// isCompletado, isFallo and isTerminada are separate checks. The same request can be
        /// finished without having completed successfully.
        /// </summary>
        bool isCompletado();
        bool isFallo();
        bool isTerminada();

        void verificar();
        Task verificarAsync();
    }
}
