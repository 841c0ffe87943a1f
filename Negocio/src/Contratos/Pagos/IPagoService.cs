/*
 * Declares the service contract for single payment records, using the Pago entity from the Pago_
 * namespace. It provides CRUD, uuid-relation lookup, procedencia listing and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago_;
using Common.src.Model.Pago;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Pagos
{
    public interface IPagoService : IMasterService_CFDI<Pago, PagoModel>, IGetListUUIDRelacionUUIDProcedencia<PagoModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<PagoModel>, IAddAsync<Pago>
    {
        /// <summary>
        /// Filters an already loaded sequence by uuid, payment id and procedencia type into a List.
        /// </summary>
        List<PagoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PagoModel> pagoModel, string uuid, string idPagos, string TipoProcedencia);
    }
}
