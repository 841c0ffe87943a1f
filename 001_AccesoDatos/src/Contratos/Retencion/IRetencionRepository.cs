using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Retencion
{
    /// <summary>
    /// Repository for withholding certificates. Its status methods mirror the metadata repository.
    /// </summary>
    public interface IRetencionRepository : ICRUD<Common.src.Entidades.Retencion>, IFindWHereAsync<Common.src.Entidades.Retencion>, IAddAsync<Common.src.Entidades.Retencion>
    {
        Task<string> findWhereEstatusAsync(string uuid);
        /// <summary>
        /// Writes status, cancelable flag and cancellation status together.
        /// </summary>
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);
        string findWhereEstatus(string uuid);
        /// <summary>
        /// Looks up one certificate that matches both the UUID and the origin.
        /// </summary>
        Task<Common.src.Entidades.Retencion> findAnByUUIDAndProcedenciaAsync(string UUIDs, string procedencia);
        IEnumerable<Common.src.Entidades.Retencion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        /// <summary>
        /// Can return several certificates for the same UUID and origin.
        /// </summary>
        IEnumerable<Common.src.Entidades.Retencion> findAllUUIDProcedencia(string uuid, string procedencia);
        /// <summary>
        /// This async search takes no skip or take arguments.
        /// </summary>
        Task<IEnumerable<Common.src.Entidades.Retencion>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        /// <summary>
        /// Removes every certificate stored under the given origin.
        /// </summary>
        bool deleteByProcedencia(string procedencia);
        /// <summary>
        /// Counts the rows matching the same parameters that findWHereFull takes.
        /// </summary>
        int countWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL);
        IEnumerable<Common.src.Entidades.Retencion> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
