/*
 * Covers TimbreFiscal entities in the same way as IReceptorRepository, with findOneUUID and
 * findAllProcedenciaFull but without an asynchronous listing.
 */
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of TimbreFiscalRepository.
    /// </summary>
    public interface ITimbreFiscalRepository
    {
        int add(TimbreFiscal value);
        Task<int> addAsync(TimbreFiscal value);
        bool delete(string UUIDs);
        bool deleteAll();
        TimbreFiscal findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        IEnumerable<TimbreFiscal> findAll();
        TimbreFiscal findOne(string UUIDs);
        TimbreFiscal findOneUUID(string uuid);
        bool update(TimbreFiscal instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<TimbreFiscal> findAllProcedencia(string procedencia);
        /// <summary>
        /// Takes the same ParametrosBusquedaSQL type and optional orderBy as the Emisores and
        /// Receptores contracts, so one search-parameter instance can be passed to all three.
        /// </summary>
        IEnumerable<TimbreFiscal> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL,string orderBy = "");
    }
}
