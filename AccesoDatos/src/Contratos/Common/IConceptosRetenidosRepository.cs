/*
 * Sets out the store operations for ConceptoImpuestoRetenido entities. Each type is written
 * through the src alias, so src:: always resolves to Common.src.Entidades whatever else is named
 * src in scope.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using src = Common.src.Entidades;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ConceptoImpuestoRetenidoRepository.
    /// </summary>
    public interface IConceptosRetenidosRepository
    {
        src::ConceptoImpuestoRetenido findOne(string UUIDs);
        /// <summary>
        /// Filters on three strings at once: a related UUID, the entity's own UUID and a
        /// procedencia. Every match comes back in a sequence.
        /// </summary>
        IEnumerable<src::ConceptoImpuestoRetenido> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        bool delete(string UUIDs);
        bool deleteAll();
        int add(src::ConceptoImpuestoRetenido value);
        Task<int> addAsync(src::ConceptoImpuestoRetenido value);
        bool update(src::ConceptoImpuestoRetenido instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<src::ConceptoImpuestoRetenido> findAllProcedencia(string procedencia);
        IEnumerable<src::ConceptoImpuestoRetenido> findAll();
    }
}
