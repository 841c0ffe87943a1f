/*
 * Covers the Nomina12 EntidadSNCF entity. It has no listing by procedencia, and its triple lookup
 * returns a single entity.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Operations of EntidadSNCFRepository.
    /// </summary>
    public interface IEntidadSNCFRepository
    {
        int add(EntidadSNCF value);
        Task<int> addAsync(EntidadSNCF value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<EntidadSNCF> findAll();
        /// <summary>
        /// Returns one EntidadSNCF, so at most one result is handed back per related UUID, UUID and
        /// procedencia.
        /// </summary>
        EntidadSNCF findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        EntidadSNCF findOne(string UUIDs);
        bool update(EntidadSNCF instance);
    }
}
