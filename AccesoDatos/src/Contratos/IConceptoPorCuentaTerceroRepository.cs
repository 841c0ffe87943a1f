/*
 * Covers PorCuentaTercero entities and adds a free-form findWHere query to the usual add, update,
 * delete and procedencia-based operations.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of ConceptoPorCuentaTerceroRepository.
    /// </summary>
    public interface IConceptoPorCuentaTerceroRepository
    {
        Task<int> addAsync(PorCuentaTercero value);
        int add(PorCuentaTercero value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PorCuentaTercero> findAll();
        IEnumerable<PorCuentaTercero> findAllProcedencia(string procedencia);
        PorCuentaTercero findOne(string UUIDs);
        bool update(PorCuentaTercero instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        /// <summary>
        /// Takes the filter as one string, so the expected syntax is set by the implementation
        /// rather than by this contract.
        /// </summary>
        IEnumerable<PorCuentaTercero> findWHere(string whereConditions);
        PorCuentaTercero findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
