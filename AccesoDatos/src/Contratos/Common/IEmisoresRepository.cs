/*
 * Sets out the store operations for Emisores entities, including a listing that takes a
 * ParametrosBusquedaSQL object and an optional ordering string alongside the procedencia.
 */
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of EmisorRepository.
    /// </summary>
    public interface IEmisoresRepository
    {
        int add(Emisores value);
        Task<int> addAsync(Emisores value);
        bool deleteAll();
        bool delete(string instance);
        bool deleteWhereUUIDAndProcedencia(string uuid,string procedencia);
        bool update(Emisores instance);
        IEnumerable<Emisores> findAll();
        Emisores findAnByUUIDAndProcedencia(string UUIDs,string procedencia);
        Emisores findOne(string UUIDs);
        /// <summary>
        /// orderBy is optional, and a caller that omits it gets the declared default compiled into
        /// its own call site. Changing that default therefore needs callers to be rebuilt.
        /// </summary>
        IEnumerable<Emisores> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "");
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Emisores> findAllProcedencia(string procedencia);
    }
}
