/*
 * Sets out the store operations for DocumentoRelacionado entities from the Pago entity namespace.
 * It has a related-UUID lookup that returns a sequence and a listing by procedencia.
 */
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of DocumentoRelacionadoRepository.
    /// </summary>
    public interface IDocumentoRelacionadoRepository
    {
        int add(DocumentoRelacionado value);
        Task<int> addAsync(DocumentoRelacionado value);
        bool delete(string UUID);
        bool deleteAll();
        IEnumerable<DocumentoRelacionado> findAll();
        DocumentoRelacionado findOne(string UUID);
        bool update(DocumentoRelacionado instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        /// <summary>
        /// Filters on a related UUID, the document's own UUID and a procedencia together. A
        /// sequence is returned, so a caller must not assume exactly one match.
        /// </summary>
        IEnumerable<DocumentoRelacionado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        IEnumerable<DocumentoRelacionado> findAllProcedencia(string procedencia);
    }
}
