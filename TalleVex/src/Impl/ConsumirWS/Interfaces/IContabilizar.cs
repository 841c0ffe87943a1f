/*
 * Declares a sender that takes a download type, a uuid, contracting credentials and a token. It
 * offers matching blocking and Task-returning forms.
 */
using Common.Enum;
using Common.src.Model.Configuraciones;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.ConsumirWS.Interfaces
{
    public interface IContabilizar
    {
        /// <summary>
        /// The configuracion argument may be left out, and null is then passed.
        /// </summary>
        void send(TipoDescargaWS tipoDescargaWS, string uuid, string rfcContratacion, string passwordContratacion, string idContratacion, string Token, Configuracion configuracion = null);
        Task sendAsync(TipoDescargaWS tipoDescargaWS, string uuid, string rfcContratacion, string passwordContratacion, string idContratacion, string Token, Configuracion configuracion = null);
        int getTotalContabilizados();
    }
}
