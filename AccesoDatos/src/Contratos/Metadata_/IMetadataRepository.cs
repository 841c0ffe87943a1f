/*
 * Declares the Metadata repository contract on top of generic CRUD, async where-search and async
 * add. Status reads and writes come as synchronous and Task-returning pairs, and both forms of
 * each pair take the same arguments. Records can also be listed or deleted by a procedencia
 * string.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.Metadatos;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Metadata_
{
    public interface IMetadataRepository : ICRUD<Metadata>, IFindWHereAsync<Metadata>, IAddAsync<Metadata>
    {
        Task<string> findWhereEstatusAsync(string uuid);
        /// <summary>
        /// updateEstatus below takes the same four strings; both forms report success as a bool.
        /// </summary>
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);
        string findWhereEstatus(string uuid);
        /// <summary>
        /// orderBy falls back to "ASC" when the caller omits it.
        /// </summary>
        IEnumerable<Metadata> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        bool deleteByProcedencia(string procedencia);

        IEnumerable<Metadata> findWHere(string whereConditions);
        bool update(Metadata instance);
    }
}
