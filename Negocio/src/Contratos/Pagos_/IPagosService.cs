/*
 * Declares the service contract for the Pagos entity from Common.src.Entidades.Pago_. It adds a
 * lookup that takes many comprobante models and one TipoProcedencia value.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago_;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Pago;
using Negocio.src.Contratos.CRUD;
using System.Collections.Generic;
using VersionImpresaPDF.src;

namespace Negocio.src.Contratos.Pagos_
{
    /// <summary>
    /// Keep Pagos fully qualified here. Inside Negocio.src.Contratos.Pagos_, a bare Pagos would
    /// bind to the sibling namespace Negocio.src.Contratos.Pagos before the using directives are
    /// consulted.
    /// </summary>
    public interface IPagosService : IMasterService_CFDI<Common.src.Entidades.Pago_.Pagos, PagosModel>, IGetUUIDTipoProcedencia<PagosModel>, CRUD.Find.IGetListWhereProcedencia<PagosModel>, IAddAsync<Common.src.Entidades.Pago_.Pagos>
    {
        IEnumerable<PagosModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, TipoProcedencia tipoProcedencia);
    }
}
