/*
 * Covers the Nomina12 SubContratacion entity, with the same members as IPatronRepository plus a
 * related-UUID lookup.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Operations of SubContratacionRepository.
    /// </summary>
    public interface ISubContratacionRepository
    {
        int add(SubContratacion value);
        Task<int> addAsync(SubContratacion value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<SubContratacion> findAll();
        /// <summary>
        /// Returns a sequence, so several SubContratacion entries can match one related UUID, UUID
        /// and procedencia.
        /// </summary>
        IEnumerable<SubContratacion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        SubContratacion findOne(string UUIDs);
        bool update(SubContratacion instance);
    }
}
