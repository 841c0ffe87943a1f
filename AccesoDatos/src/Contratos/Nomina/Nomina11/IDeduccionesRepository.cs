/*
 * Covers the Nomina11 Deducciones entity. Its triple lookup is named findBy rather than findAny
 * and returns one Deducciones instead of a sequence.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of DeduccionesRepository.
    /// </summary>
    public interface IDeduccionesRepository
    {
        int add(Deducciones value);
        Task<int> addAsync(Deducciones value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Deducciones> findAll();
        IEnumerable<Deducciones> findAllProcedencia(string procedencia);
        /// <summary>
        /// Returns a single result, so at most one Deducciones is handed back per related UUID,
        /// UUID and procedencia.
        /// </summary>
        Deducciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Deducciones findOne(string UUIDs);
        bool update(Deducciones instance);
    }
}
