/*
 * Declares the service contract for payment totals, with master CFDI CRUD, uuid-relation lookup,
 * procedencia listing and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using Negocio.src.Contratos.CRUD.Find;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Pagos
{
    public interface ITotalesService : IMasterService_CFDI<Totales, TotalesModel>, IGetListUUIDRelacionUUIDProcedencia<TotalesModel>, IGetListWhereProcedencia<TotalesModel>, IAddAsync<Totales>
    {
        /// <summary>
        /// Applies the same List filter as the other payment services, here over totals. The loaded
        /// sequence parameter is named pagoModel.
        /// </summary>
        List<TotalesModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<TotalesModel> pagoModel, string uuid, string idPagos, string TipoProcedencia);
    }
}
