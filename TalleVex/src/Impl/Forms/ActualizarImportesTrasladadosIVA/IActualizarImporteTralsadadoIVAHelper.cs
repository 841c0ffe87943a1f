/*
 * Runs one parameterless update, offered as both awaitable and blocking calls.
 */
using System.Threading.Tasks;

namespace TalleVex.src.Impl.Forms.ActualizarImportesTrasladadosIVA
{
    public interface IActualizarImporteTralsadadoIVAHelper
    {
        Task actualizarAsync();
        void actualizar();
    }
}
