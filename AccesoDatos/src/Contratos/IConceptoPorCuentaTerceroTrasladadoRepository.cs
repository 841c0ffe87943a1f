/*
 * Covers PorCuentaTerceroTrasladado entities. It offers single-entity lookups by UUID or by UUID
 * and procedencia, and bulk deletes by procedencia with or without a UUID.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of ConceptoPorCuentaTerceroTrasladadoRepository.
    /// </summary>
    public interface IConceptoPorCuentaTerceroTrasladadoRepository
    {
        int add(PorCuentaTerceroTrasladado value);
        Task<int> addAsync(PorCuentaTerceroTrasladado value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PorCuentaTerceroTrasladado> findAll();
        PorCuentaTerceroTrasladado findOne(string UUIDs);
        bool update(PorCuentaTerceroTrasladado instance);
        IEnumerable<PorCuentaTerceroTrasladado> findAllProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        /// <summary>
        /// Returns one PorCuentaTerceroTrasladado, while findAllProcedencia returns a sequence for
        /// the procedencia alone.
        /// </summary>
        PorCuentaTerceroTrasladado findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
