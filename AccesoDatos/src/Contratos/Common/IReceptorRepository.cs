/*
 * Covers Receptores entities and is one of three contracts here with an asynchronous full listing.
 * It also has two single lookups, findOne and findOneUUID, that each take one string.
 */
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ReceptorRepository.
    /// </summary>
    public interface IReceptorRepository
    {
        int add(Receptores value);
        Task<int> addAsync(Receptores value);
        bool delete(string instance);
        bool deleteAll();
        IEnumerable<Receptores> findAll();
        Receptores findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Receptores findOne(string UUIDs);
        /// <summary>
        /// Has the same parameter shape as findOne, so the choice between the two is made by method
        /// name, not by argument type.
        /// </summary>
        Receptores findOneUUID(string uuid);
        IEnumerable<Receptores> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "");
        Task<IEnumerable<Receptores>> findAllAsync();
        bool update(Receptores instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Receptores> findAllProcedencia(string procedencia);
    }
}
