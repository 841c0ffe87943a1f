using Common.src.Model.Configuraciones;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.WS_CS
{
    /// <summary>
    /// Interfaz que se encarga de realizar la comunicación con el WS Service CSDescargaMasiva Contabilizar
    /// </summary>
    public interface IWSContabilizarService
    {
        /// <summary>
        /// Reports uuid against the given contract. getTotalContabilizados gives the count
        /// afterwards.
        /// </summary>
        void send(string rfcContratacion, string passwordContracion, string uuid, string idContrato, Configuracion Configuracion = null);
        Task sendAsync(string rfcContratacion, string passwordContracion, string uuid, string idContrato, Configuracion Configuracion = null);
        int getTotalContabilizados();
    }
}
