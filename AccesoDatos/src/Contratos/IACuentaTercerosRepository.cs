/*
 * Sets out the store operations for ACuentaTerceros entities. It covers add in synchronous and
 * Task forms, update, listing by procedencia, and lookups by UUID or by UUID plus procedencia.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of ACuentaTercerosRepository.
    /// </summary>
    public interface IACuentaTercerosRepository
    {
        int add(ACuentaTerceros value);
        Task<int> addAsync(ACuentaTerceros value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<ACuentaTerceros> findAll();
        IEnumerable<ACuentaTerceros> findAllProcedencia(string procedencia);
        ACuentaTerceros findOne(string UUIDs);
        bool update(ACuentaTerceros instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        /// <summary>
        /// Returns a single entity, so at most one comes back for each UUID and procedencia pair.
        /// </summary>
        ACuentaTerceros findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
