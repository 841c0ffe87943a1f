/*
 * Declares the ComprobantesNoRelacionado repository contract. It joins generic CRUD and async add
 * with a document-type list lookup, a string-keyed async delete and an async fetch of all records.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Pagos
{
    public interface IComprobantesNoRelacionadosRepository : ICRUD<ComprobantesNoRelacionado>, IAddAsync<ComprobantesNoRelacionado>
    {
        /// <summary>
        /// Returns the receipts of the given document type.
        /// </summary>
        IEnumerable<ComprobantesNoRelacionado> findListTipoDocumento(string TipoDocumento);

        Task<bool> deleteAsync(string UUIDs);

        Task<IEnumerable<ComprobantesNoRelacionado>> findAllAsync();
    }
}
