/*
 * Declares the add, find, update and delete operations a Concepto store must offer, with lookups
 * and bulk deletes keyed by a UUID string and a procedencia string.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ConceptosRepository.
    /// </summary>
    public interface IConceptosRepository
    {
        int add(Concepto value);
        Task<int> addAsync(Concepto value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<Concepto> findAll();
        Concepto findOne(string UUIDs);
        /// <summary>
        /// Several sibling contracts return one entity for the UUID and procedencia pair, but this
        /// one returns a sequence, so callers must handle zero or many matches.
        /// </summary>
        IEnumerable<Concepto> findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        bool update(Concepto instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Concepto> findAllProcedencia(string procedencia);
    }
}
