/*
 * Covers InstitucionesEducativasPrivadas entities and offers both lookup styles side by side.
 * findAnyByUUIRelacionAndUUIDAndProcedencia returns a sequence for a related UUID, UUID and
 * procedencia, while findAnByUUIDAndProcedencia returns a single entity for a UUID and
 * procedencia.
 */
using Common.src.Entidades.Instituciones_Educativas_Privadas;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of InstitucionesEducativasPrivadasRepository.
    /// </summary>
    public interface IInstitucionesEducativasPrivadasRepository
    {
        int add(InstitucionesEducativasPrivadas value);
        /// <summary>
        /// Task&lt;int&gt; is fully qualified because the file imports only
        /// System.Collections.Generic and the entity namespace.
        /// </summary>
        System.Threading.Tasks.Task<int> addAsync(InstitucionesEducativasPrivadas value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<InstitucionesEducativasPrivadas> findAll();
        InstitucionesEducativasPrivadas findOne(string UUIDs);
        IEnumerable<InstitucionesEducativasPrivadas> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        bool update(InstitucionesEducativasPrivadas instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<InstitucionesEducativasPrivadas> findAllProcedencia(string procedencia);
        InstitucionesEducativasPrivadas findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
