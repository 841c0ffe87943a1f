/*
 * Declares the service contract for taxes withheld on a payment, with master CFDI CRUD, lookup by
 * uuid relation and procedencia, and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Pagos
{
    public interface IPagoImpuestoRetenidoService : IMasterService_CFDI<PagoImpuestoRetenido, PagoImpuestoRetenidoModel>, IGetListUUIDRelacionUUIDProcedencia<PagoImpuestoRetenidoModel>, IAddAsync<PagoImpuestoRetenido>
    {
        /// <summary>
        /// Narrows an already loaded sequence to one uuid, payment id and procedencia type, and
        /// returns a List.
        /// </summary>
        List<PagoImpuestoRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PagoImpuestoRetenidoModel> pagoImpuestoRetenidoModel, string uuid, string idPagos, string TipoProcedencia);
    }
}
