/*
 * Covers the Nomina11 HorasExtra entity, with the same member set as IDeduccionRepository and
 * HorasExtra in place of Deduccion.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of HorasExtraRepository.
    /// </summary>
    public interface IHorasExtraRepository
    {
        int add(HorasExtra value);
        Task<int> addAsync(HorasExtra value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<HorasExtra> findAll();
        IEnumerable<HorasExtra> findAllProcedencia(string procedencia);
        /// <summary>
        /// Returns a sequence, so several HorasExtra entries can come back for one related UUID,
        /// UUID and procedencia.
        /// </summary>
        IEnumerable<HorasExtra> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        HorasExtra findOne(string UUIDs);
        bool update(HorasExtra instance);
    }
}
