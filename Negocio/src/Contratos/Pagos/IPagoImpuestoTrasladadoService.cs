/*
 * Declares the service contract for taxes transferred on a payment, with master CFDI CRUD, lookup
 * by uuid relation and procedencia, and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Pagos
{
    public interface IPagoImpuestoTrasladadoService : IMasterService_CFDI<PagoImpuestoTrasladado, PagoImpuestoTrasladadoModel>, IGetListUUIDRelacionUUIDProcedencia<PagoImpuestoTrasladadoModel>, IAddAsync<PagoImpuestoTrasladado>
    {
        /// <summary>
        /// Narrows an already loaded sequence to one uuid, payment id and procedencia type, and
        /// returns a List.
        /// </summary>
        List<PagoImpuestoTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PagoImpuestoTrasladadoModel> pagoImpuestoTrasladoModel, string uuid, string idPagos, string TipoProcedencia);
    }
}
