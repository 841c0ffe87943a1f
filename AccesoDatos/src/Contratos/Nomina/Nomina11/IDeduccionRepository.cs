/*
 * Covers the Nomina11 Deduccion entity, with listing by procedencia and a related-UUID lookup that
 * returns a sequence. These sit alongside the add, update and delete members shared with the other
 * Nomina11 contracts.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of DeduccionRepository.
    /// </summary>
    public interface IDeduccionRepository
    {
        int add(Deduccion value);
        Task<int> addAsync(Deduccion value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Deduccion> findAll();
        IEnumerable<Deduccion> findAllProcedencia(string procedencia);
        /// <summary>
        /// Returns a sequence, whereas IDeduccionesRepository answers the same triple with a single
        /// Deducciones.
        /// </summary>
        IEnumerable<Deduccion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Deduccion findOne(string UUIDs);
        bool update(Deduccion instance);
    }
}
