/*
 * Covers the Nomina11 Incapacidad entity with the same member set as IDeduccionRepository. delete
 * and findOne take System.String, written as String through the using System directive.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of IncapacidadRepository.
    /// </summary>
    public interface IIncapacidadRepository
    {
        int add(Incapacidad value);
        Task<int> addAsync(Incapacidad value);
        bool delete(String instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Incapacidad> findAll();
        IEnumerable<Incapacidad> findAllProcedencia(string procedencia);
        /// <summary>
        /// Returns a sequence for the related UUID, UUID and procedencia triple rather than one
        /// Incapacidad.
        /// </summary>
        IEnumerable<Incapacidad> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Incapacidad findOne(String UUIDs);
        bool update(Incapacidad instance);
    }
}
