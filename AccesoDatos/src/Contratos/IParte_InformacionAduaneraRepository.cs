/*
 * Covers ParteInformacionAduanera entities, with the same member names and shapes as
 * IParteRepository.
 */
using Common.src.Entidades;
using System.Collections.Generic;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of Parte_InformacionAduaneraRepository.
    /// </summary>
    public interface IParte_InformacionAduaneraRepository
    {
        int add(ParteInformacionAduanera value);
        /// <summary>
        /// Task&lt;int&gt; is fully qualified since the file imports no System.Threading.Tasks.
        /// </summary>
        System.Threading.Tasks.Task<int> addAsync(ParteInformacionAduanera value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<ParteInformacionAduanera> findAll();
        ParteInformacionAduanera findOne(string UUIDs);
        bool update(ParteInformacionAduanera instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
