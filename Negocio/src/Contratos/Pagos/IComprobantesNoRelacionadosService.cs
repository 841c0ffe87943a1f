/*
 * Declares the service contract for receipts kept as not related, pairing
 * ComprobantesNoRelacionado with its model. On top of master CRUD and async add, it lists by
 * document type, deletes asynchronously by uuid and offers an async get-all.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using Negocio.src.Contratos.CRUD;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Pagos
{
    public interface IComprobantesNoRelacionadosService : IMasterServiceTemp<ComprobantesNoRelacionado, ComprobantesNoRelacionadoModel>, IAddAsync<ComprobantesNoRelacionado>
    {
        IEnumerable<ComprobantesNoRelacionadoModel> findListTipoDocumento(string TipoDocumento);
        Task<bool> deleteAsync(string uuid);
        Task<IEnumerable<ComprobantesNoRelacionadoModel>> getAllAsync();
    }
}
