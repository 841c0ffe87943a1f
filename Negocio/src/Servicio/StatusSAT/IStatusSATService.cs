/*
 * Declares the SAT status query for a CFDI. find or getMetadataEstatus takes a
 * ParametrosConsultaModel. The MetaStatus they produce goes to one of three save methods, each
 * given an IDbConnection and a Configuracion. The IsChange flags and getMensaje report the
 * outcome.
 */
using Common.src.Model;
using Common.src.Model.Configuraciones;
using ConsultaEstatusCFDI;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.StatusSAT
{
    /// <summary>
    /// Interface que permite realizar la consulta de status SAT
    /// </summary>
    public interface IStatusSATService
    {
        /// <summary>
        /// Consulta el status SAT
        /// </summary>
        /// <param name="parametros">Valores de la consulta</param>
        bool find(ParametrosConsultaModel parametros);
        Task<bool> findAsync(ParametrosConsultaModel parametrosModel);

        /// <summary>
        /// The async name is spelled getMetadataEstatusdAsync, unlike its synchronous counterpart,
        /// so callers must use that exact spelling.
        /// </summary>
        Task<MetaStatus> getMetadataEstatusdAsync(ParametrosConsultaModel parametrosModel);
        MetaStatus getMetadataEstatus(ParametrosConsultaModel parametrosModel);

        void saveSAT(IDbConnection connection, Configuracion configuracion, MetaStatus metadataEstatus);
        /// <summary>
        /// The async save variants also take uuid and isStatus explicitly; the synchronous versions
        /// receive only the connection, configuration and metadata.
        /// </summary>
        Task saveSATAsync(IDbConnection connection, string uuid, bool isStatus, Configuracion configuracion, MetaStatus metadataEstatus);

        void saveTodos(IDbConnection connection, Configuracion configuracion, MetaStatus metadataEstatus);
        Task saveTodosAsync(IDbConnection connection, string uuid, bool isStatus, Configuracion configuracion, MetaStatus metadataEstatus);

        void saveLocal(IDbConnection connection, Configuracion configuracion, MetaStatus metadataEstatus);
        Task saveLocalAsync(IDbConnection connection, string uuid, bool isStatus, Configuracion configuracion, MetaStatus metadataEstatus);

        /// <summary>
        /// These three take no parameters, so callers read them from the same service instance
        /// rather than from the value that find returns.
        /// </summary>
        bool IsChangeVigente();
        bool IsChangeCancelado();
        string getMensaje();
    }
}
