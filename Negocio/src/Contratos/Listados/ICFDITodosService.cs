/*
 * Declares the CFDI_TODOS service contract. On top of the inherited listing, get-all-where-async
 * and origin interfaces, it adds RFC lookup and update, status reads and writes by uuid, filtered
 * listings and a count driven by ParametrosBusquedaSQL, and several column updates. The RFC,
 * estatus and column operations each come as a synchronous and an async pair with matching
 * parameters.
 */
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Listados
{
    /// <summary>
    /// Interface para IMasterServiceCondicionListado que ayudara a gestionar metodos especificos
    /// para la entidad CFDI_TODOS
    /// </summary>
    public interface ICFDITodosService : IMasterServiceCondicionListados<CFDI_TODOS, ParametrosBusquedaSQL, CFDITodosModel>, IGetAllWhereAsync<CFDITodosModel>
        , IOrigenProcedenciaService
    {
        //FUNCIONES CRUD
        CFDITodosModel isExistRFCEmisorAndRFCReceptor(string rfc);
        Task<CFDITodosModel> isExistRFCEmisorAndRFCReceptorAsync(string rfc);
        bool updateRFC(CFDITodosModel instance, string rfc);
        IEnumerable<CFDITodosModel> findAll();
        Task<bool> updateRFCAsync(CFDITodosModel instance, string rfc);
        /// <summary>
        /// The three status values are plain strings taken in a fixed order (estatus, cancelable,
        /// estatusCancelacion), so swapping two still compiles; updateEstatusAsync repeats the same
        /// order.
        /// </summary>
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);
        string getWhereEstatus(string uuid);
        Task<IEnumerable<CFDITodosModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL);
        Task<IEnumerable<CFDITodosModel>> getAllWhereIsRelacionadoAsync();
        Task<string> getWhereEstatusAsync(string uuid);
        CFDITodosModel getCFDI(string uuid);
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        IEnumerable<CFDITodosModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL,
            string orderBy = null);
        Task<bool> updateAsync(string uuid, string origenInformacion);
        /// <summary>
        /// The four totals are doubles in the order exento, cero, ocho, dieciseis; since all share
        /// one type, a misplaced argument compiles without any warning.
        /// </summary>
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis);
        Task<int> countAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        /// <summary>
        /// The date arrives as a string like estatus and pacCertificador, so the caller formats it
        /// and must keep this argument order, which updateColumnasAsync repeats.
        /// </summary>
        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        bool updateUsoCFDI(string uuid, string usoCFDI);
    }
}
