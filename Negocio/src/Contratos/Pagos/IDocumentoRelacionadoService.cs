/*
 * Declares the service contract for a payment's related documents. It inherits master CFDI CRUD,
 * lookup by uuid relation and procedencia, listing by procedencia, and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using Negocio.src.Contratos.CRUD.Find;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Pagos 
{
    public interface IDocumentoRelacionadoService : IMasterService_CFDI<DocumentoRelacionado, DocumentoRelacionadoModel>, IGetListUUIDRelacionUUIDProcedencia<DocumentoRelacionadoModel>, IGetListWhereProcedencia<DocumentoRelacionadoModel>, IAddAsync<DocumentoRelacionado>
    {
        /// <summary>
        /// Picks, from an already loaded sequence, the rows matching a uuid, a payment id and a
        /// procedencia type, and returns them as a List.
        /// </summary>
        List<DocumentoRelacionadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<DocumentoRelacionadoModel> documentoRelacionadoModel, string uuid, string idPago, string TipoProcedencia);
    }
}
