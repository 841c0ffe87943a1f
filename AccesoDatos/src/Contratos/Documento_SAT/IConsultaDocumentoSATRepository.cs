/*
 * Extends ICRUD and async where-queries for ConsultaDocumentoSAT. It adds two bool-returning
 * deletes that each take a tipoDocumento string, plus a Task-based full listing.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.Documento_SAT;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Documento_SAT
{
    /// <summary>
    /// Consultar documentos del SAT
    /// </summary>
    public interface IConsultaDocumentoSATRepository :
        ICRUD<ConsultaDocumentoSAT>,
        IFindWHereAsync<ConsultaDocumentoSAT>
    {

        bool deleteAllCSF(string tipoDocumento);

        bool deleteAllOC(string tipoDocumento);


        Task<IEnumerable<ConsultaDocumentoSAT>> findAllAsync();
    }
}
