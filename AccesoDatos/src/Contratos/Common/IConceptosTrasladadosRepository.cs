/*
 * Covers ConceptoImpuestoTrasladado entities. Besides add, it offers save, which returns nothing,
 * and isExist, which takes a single string and answers yes or no.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ConceptoImpuestoTrasladadoRepository.
    /// </summary>
    public interface IConceptosTrasladadosRepository
    {
        int add(ConceptoImpuestoTrasladado value);
        Task<int> addAsync(ConceptoImpuestoTrasladado value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<ConceptoImpuestoTrasladado> findAll();
        ConceptoImpuestoTrasladado findOne(string UUIDs);
        IEnumerable<ConceptoImpuestoTrasladado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        bool update(ConceptoImpuestoTrasladado instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        /// <summary>
        /// Takes the whole filter as one string rather than typed parameters, so the contract fixes
        /// no column names and the expected format is left to the implementation.
        /// </summary>
        IEnumerable<ConceptoImpuestoTrasladado> findWHere(string whereConditions);
        bool deleteWhereProcedencia(string procedencia);
        /// <summary>
        /// Returns void, so unlike add the caller gets no count or key back to check.
        /// </summary>
        void save(ConceptoImpuestoTrasladado value);
        bool isExist(string value);
        IEnumerable<ConceptoImpuestoTrasladado> findAllProcedencia(string procedencia);
    }
}
