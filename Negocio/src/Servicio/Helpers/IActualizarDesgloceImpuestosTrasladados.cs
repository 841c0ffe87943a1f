/*
 * Declares async updates of transferred tax amounts for one Comprobante, for one uuid, or for all
 * IVA33 records.
 */
using Common.src.Entidades;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Helpers
{
    public interface IActualizarDesgloceImpuestosTrasladados
    {
        Task actualizarImportesTrasladados(Comprobante comprobante);
        Task actualizarImportesTrasladadosUUID(string uuid);
        Task actualizarTodosImportesTrasladadosIVA33();
    }
}
