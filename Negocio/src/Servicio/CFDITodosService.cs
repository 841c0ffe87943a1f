/*
 * Business service over the combined CFDI listing. It passes reads and writes to a listing
 * repository and adds rules of its own on top. Adding is an upsert keyed on UUID, and its failures
 * are logged. Reconciling an entry after one of its sources changes asks the local and SAT
 * services about the uuid, then either rewrites the entry's origin fields or deletes the entry.
 * Listing searches first fetch rows through a repository query, then narrow them in memory with
 * LINQ filters. The latest search result is kept in an instance field that all search methods
 * share.
 */
using Common.src.Model.Configuraciones;
using Common.src.Polly;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.OrigenProdencia;
using AccesoDatos.src.Repositorios;
using Common.src.Entidades;
using Negocio.src.Mappers;
using Negocio.src.Mappers.Listados.dtos;
namespace Negocio.src.Servicio
{

    /// <summary>
    /// Many operations come as sync and async pairs that follow the same steps, so a change to one
    /// member of a pair usually needs the same change in its twin.
    /// </summary>
    public class CFDITodosService : Contratos.Listados.ICFDITodosService
    {
        /// <summary>
        /// Every data access in this class goes through this repository. It is set once, in the
        /// constructor.
        /// </summary>
        private AccesoDatos.src.Contratos.ICFDI_TodosRepository _CFDITodosRepository;
        /// <summary>
        /// Holds the latest result of findAllWhere, findAllWhereFull or either getAllWhereAsync.
        /// Overlapping searches on the same instance write to this one field.
        /// </summary>
        private IEnumerable<CFDI_TODOS> todos;
        private readonly Configuracion _configuracion;
        private ITimeoutException _timeoutExceptionPolly;
        private ConfiguracionPolly _configuracionPolly;
        /// <summary>
        /// Also passed to the local and SAT services that the reconcile methods create, so those
        /// services work on the same connection.
        /// </summary>
        IDbConnection _connection = null;

        public CFDITodosService(IDbConnection connection,
            Configuracion configuracion,
            AccesoDatos.src.Contratos.ICFDI_TodosRepository cfeTodosRepository = null)
        {
            // Only the value returned by validarConexion is stored. The default repository and the
            // helper services created later all use that stored value.
            _connection = Common.src.Utilerias.ConexionDbUtils.validarConexion(connection);
            this._timeoutExceptionPolly = new TimeoutExceptionPolicy();
            this._configuracionPolly = new ConfiguracionPolly();

            // When no repository is supplied (null), a CFDITodosRepository is built over the
            // validated connection and the same configuration.
            this._CFDITodosRepository = cfeTodosRepository ?? new CFDITodosRepository(_connection, configuracion);
            _configuracion = configuracion;
        }

        //update
        public bool update(Common.src.Entidades.CFDI_TODOS value)
        {
            return this._CFDITodosRepository.update(value);
        }

        public async Task<bool> updateAsync(Common.src.Entidades.CFDI_TODOS value)
        {
            return await this._CFDITodosRepository.updateAsync(value);
        }

        /// <summary>
        /// Reconciles the listing entry for uuid with its sources. For "1": if the local service
        /// still has the uuid, the entry is kept as local only (PathSat cleared, OrigenProcedencia
        /// "4", TipoDato "1"); otherwise the entry is deleted. For "2": if the SAT service still
        /// has it, PathLocal is cleared and OrigenProcedencia set to "3"; otherwise the entry is
        /// deleted. Any other value changes nothing and returns false.
        /// </summary>
        public bool update(string uuid, string origenInformacion)
        {
            // Both helper services are created on every call, over the shared connection and
            // configuration.
            CFDILocalService cfdiLocalService = new CFDILocalService(_connection, _configuracion);
            CFDISATService cfdiSatService = new CFDISATService(_connection, _configuracion);
            bool isAction = false;
            if (origenInformacion == "1")
            {
                if (cfdiLocalService.isCFDILocal(uuid))
                {
                    // The result of get is used without a null check, so a listing row must exist
                    // whenever the local service reports the uuid.
                    CFDI_TODOS cfdiTodos = get(uuid);
                    cfdiTodos.PathSat = "";
                    cfdiTodos.OrigenProcedencia = "4";
                    cfdiTodos.TipoDato = "1";
                    isAction = update(cfdiTodos);
                }
                else
                {
                    isAction = delete(uuid);
                }
            }
            else if (origenInformacion == "2")
            {
                if (cfdiSatService.isExist(uuid))
                {
                    CFDI_TODOS cfdiTodos = get(uuid);
                    CFDI_SAT cfdiSAT = cfdiSatService.get(uuid);
                    // The SAT entry's TipoDato is copied only when it is "1" or "2". For example,
                    // a SAT entry with TipoDato "2" gives PathLocal "", OrigenProcedencia "3" and
                    // TipoDato "2". For any other value the listing entry is written back with its
                    // fields unchanged.
                    if (cfdiSAT.TipoDato == "1")
                    {
                        cfdiTodos.PathLocal = "";
                        cfdiTodos.OrigenProcedencia = "3";
                        cfdiTodos.TipoDato = "1";
                    }
                    else if (cfdiSAT.TipoDato == "2")
                    {
                        cfdiTodos.PathLocal = "";
                        cfdiTodos.OrigenProcedencia = "3";
                        cfdiTodos.TipoDato = "2";
                    }
                    isAction = update(cfdiTodos);
                }
                else
                {
                    isAction = delete(uuid);
                }
            }
            return isAction;
        }

        /// <summary>
        /// Async twin of the reconcile above, with the same branches and field values; every lookup
        /// and write is awaited in the same order.
        /// </summary>
        public async Task<bool> updateAsync(string uuid, string origenInformacion)
        {
            CFDILocalService cfdiLocalService = new CFDILocalService(_connection, _configuracion);
            CFDISATService cfdiSatService = new CFDISATService(_connection, _configuracion);
            bool isAction = false;
            if (origenInformacion == "1")
            {
                if (await cfdiLocalService.isCFDILocalAsync(uuid))
                {
                    CFDI_TODOS cfdiTodos = await getAsync(uuid);
                    cfdiTodos.PathSat = "";
                    cfdiTodos.OrigenProcedencia = "4";
                    cfdiTodos.TipoDato = "1";
                    isAction = await updateAsync(cfdiTodos);
                }
                else
                {
                    isAction = await deleteAsync(uuid);
                }
            }
            else if (origenInformacion == "2")
            {
                if (await cfdiSatService.isExistAsync(uuid))
                {
                    CFDI_TODOS cfdiTodos = await getAsync(uuid);
                    CFDI_SAT cfdiSAT = await cfdiSatService.getAsync(uuid);
                    if (cfdiSAT.TipoDato == "1")
                    {
                        cfdiTodos.PathLocal = "";
                        cfdiTodos.OrigenProcedencia = "3";
                        cfdiTodos.TipoDato = "1";
                    }
                    else if (cfdiSAT.TipoDato == "2")
                    {
                        cfdiTodos.PathLocal = "";
                        cfdiTodos.OrigenProcedencia = "3";
                        cfdiTodos.TipoDato = "2";
                    }
                    isAction = await updateAsync(cfdiTodos);
                }
                else
                {
                    isAction = await deleteAsync(uuid);
                }
            }
            return isAction;
        }

        /// <summary>
        /// Passes the status and cancellation values straight to the repository for that uuid.
        /// </summary>
        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return this._CFDITodosRepository.updateEstatus(uuid, estatus, cancelable, estatusCancelacion);
        }

        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return await this._CFDITodosRepository.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
        }

        /// <summary>
        /// Upsert keyed on UUID. A null UUID does nothing and returns 0. An existing entry is
        /// updated, and 0 is still returned because the update result is not kept. A new entry
        /// returns the id from the repository. Exceptions are logged with the UUID and also end in
        /// 0, so callers cannot tell these cases apart from the return value.
        /// </summary>
        public int add(CFDI_TODOS value)
        {
            int id = 0;
            // Captured before any repository call so the log line can name the entry; it stays
            // empty when UUID is null.
            var uuid = "";
            try
            {
                if (value.UUID != null)
                {
                    uuid = value.UUID;
                    // Existence is checked by loading the whole entry through get, in a separate
                    // call before the insert or update.
                    if (isExist(value.UUID))
                    {
                        _CFDITodosRepository.update(value);
                    }
                    else
                    {
                        id = this._CFDITodosRepository.add(value);
                    }
                }

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(" UUID = " + uuid + " | " + ex.Message + " ");
            }
            return id;
        }

        /// <summary>
        /// Async twin of add, with the same return rules: 0 for null UUID, for an update and for a
        /// logged failure.
        /// </summary>
        public async Task<int> addAsync(CFDI_TODOS value)
        {
            int id = 0;
            var uuid = "";

            try
            {
                if (value.UUID != null)
                {
                    uuid = value.UUID;
                    if (await this.isExistAsync(value.UUID))
                    {
                        await this._CFDITodosRepository.updateAsync(value);
                    }
                    else
                    {
                        id = await this._CFDITodosRepository.addAsync(value);
                    }
                }

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(" UUID = " + uuid + " | " + ex.Message + " ");
            }
            return id;
        }
        //delete
        public bool delete(string Value)
        {
            return this._CFDITodosRepository.delete(Value);
        }

        public async Task<bool> deleteAsync(string Value)
        {
            return await this._CFDITodosRepository.deleteAsync(Value);
        }

        public bool deleteAll()
        {
            return this._CFDITodosRepository.deleteAll();
        }

        /// <summary>
        /// The combined listing has no child rows of its own: the cascade forms remove the
        /// listing rows, all of them or those of one uuid.
        /// </summary>
        public bool deleteCascade()
        {
            return this._CFDITodosRepository.deleteAll();
        }

        public bool deleteCascade(string uuid)
        {
            return this._CFDITodosRepository.delete(uuid);
        }

        public bool deleteCascadeCFDI(string uuid)
        {
            return this._CFDITodosRepository.delete(uuid);
        }
        //get
        public CFDI_TODOS get(string Id)
        {
            return this._CFDITodosRepository.findOne(Id);
        }

        /// <summary>
        /// Same lookup as get, then converted to the model type with MapingEntityToModel.
        /// </summary>
        public Common.src.Model.CFDITodosModel getCFDI(string Id)
        {
            CFDI_TODOS cfdi = this._CFDITodosRepository.findOne(Id);
            return cfdi.MapingEntityToModel();
        }

        public async Task<CFDI_TODOS> getAsync(string Id)
        {
            return await this._CFDITodosRepository.findOneAsync(Id);
        }

        //getAll
        public IEnumerable<CFDI_TODOS> getAll()
        {
            return this._CFDITodosRepository.findAll();
        }
        //findAll
        public IEnumerable<Common.src.Model.CFDITodosModel> findAll()
        {
            // Loads every listing row and maps the whole set to models, with no filtering.
            IEnumerable<CFDI_TODOS> cfdiTodos = this._CFDITodosRepository.findAll();
            return cfdiTodos.MapingIEnumerableEntitiesToModel();
        }

        //findWhereEstatus
        public string getWhereEstatus(string uuid)
        {
            return this._CFDITodosRepository.findWhereEstatus(uuid);
        }

        public async Task<string> getWhereEstatusAsync(string uuid)
        {
            return await this._CFDITodosRepository.findWhereEstatusAsync(uuid);
        }

        //isExist
        public bool isExist(string uuid)
        {
            bool valido = false;
            // Any non-null entry counts as present; no field of the entry is inspected.
            CFDI_TODOS cfdi = get(uuid);

            if (cfdi != null)
            {
                valido = true;
            }

            return valido;
        }

        public async Task<bool> isExistAsync(string uuid)
        {
            bool valido = false;
            CFDI_TODOS cfdi = await getAsync(uuid);

            if (cfdi != null)
            {
                valido = true;
            }

            return valido;
        }

        public bool updateUsoCFDI(string uuid, string usoCFDI)
        {
            return this._CFDITodosRepository.updateUsoCFDI(uuid, usoCFDI);
        }

        /// <summary>
        /// A null rfc throws before the repository is reached; an empty string is passed through.
        /// The repository result is converted with MapingEntitiesToModel.
        /// </summary>
        public Common.src.Model.CFDITodosModel isExistRFCEmisorAndRFCReceptor(string rfc)
        {
            if (rfc == null)
            {
                throw new Exception("El RFC es requerido");
            }
            CFDI_TODOS cfdi = this._CFDITodosRepository.isExistRFCEmisorAndRFCReceptor(rfc);
            return cfdi.MapingEntitiesToModel();
        }

        public async Task<Common.src.Model.CFDITodosModel> isExistRFCEmisorAndRFCReceptorAsync(string rfc)
        {
            if (rfc == null)
            {
                throw new Exception("El RFC es requerido");
            }
            CFDI_TODOS cfdi = await this._CFDITodosRepository.isExistRFCEmisorAndRFCReceptorAsync(rfc);
            return cfdi.MapingEntitiesToModel();
        }

        public bool updateRFC(Common.src.Model.CFDITodosModel instance, string rfc)
        {
            // The model is converted back to an entity before the repository call, so only the
            // fields that mapper carries reach the update.
            CFDI_TODOS cfdi = instance.MapingModelToEntities();
            return this._CFDITodosRepository.updateRFC(cfdi, rfc);
        }

        public async Task<bool> updateRFCAsync(Common.src.Model.CFDITodosModel instance, string rfc)
        {
            CFDI_TODOS cfdi = instance.MapingModelToEntities();
            return await this._CFDITodosRepository.updateRFCAsync(cfdi, rfc);
        }

        public async Task<IEnumerable<Common.src.Model.CFDITodosModel>> getAllAsync()
        {
            IEnumerable<CFDI_TODOS> cfdiTodos = await this._CFDITodosRepository.findAllAsync();
            var result = cfdiTodos.MapingIEnumerableEntitiesToModel();
            return result;
        }

        /// <summary>
        /// orderBy is accepted but not passed on; only the search parameters reach the repository
        /// count.
        /// </summary>
        public int count(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            int count = 0;
            count = _CFDITodosRepository.countWHereFull(ParametrosBusquedaSQL);
            return count;
        }

        public async Task<int> countAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            int count = 0;
            count = await _CFDITodosRepository.countWHereFullAsync(ParametrosBusquedaSQL);
            return count;
        }

        /// <summary>
        /// Two-stage search. First rows come from the repository with a WHERE text, then an
        /// in-memory filter is applied. Which filter is used depends on isBusquedaAvanzadaListado:
        /// the panel filter when it is set, searchLinq otherwise.
        /// </summary>
        public IEnumerable<Common.src.Model.CFDITodosModel> findAllWhere(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null, int desde = 0, int hasta = 100)
        {
            var sqlWhere = "";
            IEnumerable<CFDI_TODOS> cfdiTodos = null;
            IEnumerable<Common.src.Model.CFDITodosModel> result = null;

            // The WHERE text is built only when there is at least one advanced-search entry or
            // ordering is requested. Otherwise an empty string goes to findWHere.
            if ((ParametrosBusquedaSQL.BusquedaAvanzada != null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0) || ParametrosBusquedaSQL.IsOrderBy)
            {
                sqlWhere = global::Negocio.src.Helpers.SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy);
            }

            // Stored in the shared field, which keeps the filtered sequence after this call
            // returns.
            todos = this._CFDITodosRepository.findWHere(sqlWhere);

            if (todos != null)
            {
                if (ParametrosBusquedaSQL.isBusquedaAvanzadaListado)
                {
                    todos = searLinqBusquedaAvanzadaPanelPrincipal(todos, ParametrosBusquedaSQL);
                }
                else
                {
                    todos = searchLinq(todos, ParametrosBusquedaSQL);
                }

                cfdiTodos = todos;
                // The Where calls from the filters are deferred, so the actual filtering happens
                // only when this sequence is enumerated.
                result = cfdiTodos.MapingIEnumerableEntitiesToModel();

                if (cfdiTodos != null)
                {
                    cfdiTodos = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Paging bounds and ordering are handled by the repository query itself, not by in-memory
        /// filtering.
        /// </summary>
        public async Task<IEnumerable<Common.src.Model.CFDITodosModel>> getAllWhereAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            todos = await this._CFDITodosRepository.findWHereFullAsync(ParametrosBusquedaSQL, desde, hasta, orderBy);
            var result = todos.MapingIEnumerableEntitiesToModel();
            return result;
        }

        public async Task<IEnumerable<Common.src.Model.CFDITodosModel>> getAllWhereAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Always asks the repository for ascending order and passes no paging bounds.
            todos = await this._CFDITodosRepository.findWHereFullAsync(ParametrosBusquedaSQL, "ASC");
            var result = todos.MapingIEnumerableEntitiesToModel();
            return result;
        }

        public async Task<IEnumerable<Common.src.Model.CFDITodosModel>> getAllWhereIsRelacionadoAsync()
        {
            IEnumerable<CFDI_TODOS> cfdis = await this._CFDITodosRepository.findAllAsync();
            IEnumerable<CFDI_TODOS> todos = cfdis.Where(x => x.IsCFDI_Relacionado == 1);
            IEnumerable<Common.src.Model.CFDITodosModel> result = todos.MapingIEnumerableEntitiesToModel();
            return result;
        }

        public IEnumerable<Common.src.Model.CFDITodosModel> findAllWhereFull(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            IEnumerable<Common.src.Model.CFDITodosModel> result = null;

            todos = this._CFDITodosRepository.findWHereFull(ParametrosBusquedaSQL, orderBy);

            if (todos != null)
            {
                result = todos.MapingIEnumerableEntitiesToModel();
            }

            return result;
        }

        /// <summary>
        /// Unlike count, this always builds a WHERE text (with an empty orderBy) and runs
        /// searchLinq on the fetched rows. It then counts them in memory, so the total matches what
        /// searchLinq would keep.
        /// </summary>
        public async Task<int> countWhereAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var sqlWhere = "";
            sqlWhere = global::Negocio.src.Helpers.SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, "");
            IEnumerable<CFDI_TODOS> cfdiTodos = await this._CFDITodosRepository.findWHereAsync(sqlWhere);

            if (cfdiTodos != null)
            {
                cfdiTodos = searchLinq(cfdiTodos, ParametrosBusquedaSQL);
            }
            return cfdiTodos.Count();
        }

        public async Task<int> countAsync()
        {
            // Counts by loading every row and enumerating it, not with a query-side count.
            IEnumerable<CFDI_TODOS> cfdiTodos = await this._CFDITodosRepository.findAllAsync();
            return cfdiTodos.Count();
        }

        /// <summary>
        /// A null criterion matches any non-null field, because Contains("") is true for every
        /// string. A non-null criterion is a case-insensitive substring match done by lowering both
        /// sides. TipoListado is matched against OrigenProcedencia and Tipo against
        /// TipoComprobante. Each of the emitter and receptor texts matches if it appears in either
        /// the RFC or the razon social; for example "abc" matches RFC_Emisor "XABC123".
        /// </summary>
        private IEnumerable<CFDI_TODOS> searchLinq(IEnumerable<CFDI_TODOS> todos, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            todos = todos.Where(x => (ParametrosBusquedaSQL.TipoListado == null ? x.OrigenProcedencia.Contains("") : x.OrigenProcedencia.ToLower().Contains(ParametrosBusquedaSQL.TipoListado.ToLower())) &&
             (ParametrosBusquedaSQL.TipoDato == null ? x.TipoDato.Contains("") : x.TipoDato.ToLower().Contains(ParametrosBusquedaSQL.TipoDato.ToLower())) &&
             (ParametrosBusquedaSQL.UUID == null ? x.UUID.Contains("") : x.UUID.ToLower().Contains(ParametrosBusquedaSQL.UUID.ToLower())) &&
             (ParametrosBusquedaSQL.Folio == null ? x.Folio.Contains("") : x.Folio.ToLower().Contains(ParametrosBusquedaSQL.Folio.ToLower())) &&
             (ParametrosBusquedaSQL.Serie == null ? x.Serie.Contains("") : x.Serie.ToLower().Contains(ParametrosBusquedaSQL.Serie.ToLower())) &&
             (ParametrosBusquedaSQL.Status == null ? x.Status.Contains("") : x.Status.ToLower().Contains(ParametrosBusquedaSQL.Status.ToLower())) &&
             (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.ToLower().Contains(ParametrosBusquedaSQL.Movimiento.ToLower())) &&
             (ParametrosBusquedaSQL.Tipo == null ? x.TipoComprobante.Contains("") : x.TipoComprobante.ToLower().Contains(ParametrosBusquedaSQL.Tipo.ToLower())) &&
             (ParametrosBusquedaSQL.Version == null ? x.Version.Contains("") : x.Version.ToLower().Contains(ParametrosBusquedaSQL.Version.ToLower())) &&
             ((ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RFC_Emisor.Contains("") : x.RFC_Emisor.ToLower().Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial.ToLower())) ||
             (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.ToLower().Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial.ToLower()))) &&
             ((ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RFC_Receptor.Contains("") : x.RFC_Receptor.ToLower().Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial.ToLower())) ||
             (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.ToLower().Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial.ToLower())))
            );

            // The entry's time of day is dropped with Fecha.Date, and both bounds are inclusive.
            if (ParametrosBusquedaSQL.isFecha)
            {
                todos = todos.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
            }

            return todos;
        }

        /// <summary>
        /// Filter for the main panel's advanced search. With Movimiento "RECIBIDAS" or "EMITIDAS",
        /// either a movimiento match or an RFC match on the matching side is applied, then the
        /// optional date range. Other non-empty Movimiento values apply no filter at all. Matching
        /// here is case-sensitive, unlike searchLinq.
        /// </summary>
        IEnumerable<CFDI_TODOS> searLinqBusquedaAvanzadaPanelPrincipal(IEnumerable<CFDI_TODOS> todos, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Movimiento must not be null at this point, because Count() is called on it before
            // any null test.
            if (ParametrosBusquedaSQL.Movimiento.Count() > 0)
            {
                if (ParametrosBusquedaSQL.Movimiento == "RECIBIDAS")
                {
                    if (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null || ParametrosBusquedaSQL.RFCReceptorRazonSocial == "")
                    {
                        // Used only when no receptor RFC is given. The movimiento text is
                        // converted with parseSATMovimientoStringToSql before the substring match.
                        todos = todos.Where(x => ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.Contains(Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(ParametrosBusquedaSQL.Movimiento)));

                    }
                    else
                    {
                        // Once a receptor RFC is given, only RFC_Receptor is checked; the
                        // movimiento field of the entry is not.
                        todos = todos.Where(x => ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RFC_Receptor.Contains("") : x.RFC_Receptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial));

                    }

                    if (ParametrosBusquedaSQL.isFecha)
                    {
                        todos = todos.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                    }
                }
                else if (ParametrosBusquedaSQL.Movimiento == "EMITIDAS")
                {
                    if (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null || ParametrosBusquedaSQL.RFCEmisorRazonSocial == "")
                    {
                        // Same rule as the RECIBIDAS case, using the emitter side: a movimiento
                        // match applies only when no emitter RFC is given.
                        todos = todos.Where(x => ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.Contains(Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(ParametrosBusquedaSQL.Movimiento)));

                    }
                    else
                    {
                        // With an emitter RFC, only RFC_Emisor is checked, and only as a
                        // case-sensitive substring.
                        todos = todos.Where(x => ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RFC_Emisor.Contains("") : x.RFC_Emisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial));

                    }

                    if (ParametrosBusquedaSQL.isFecha)
                    {
                        todos = todos.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                    }
                }
            }
            else if (ParametrosBusquedaSQL.Movimiento == "" || ParametrosBusquedaSQL.Movimiento.Count() == 0)
            {
                // When both RFC texts are null or empty, no RFC filter is applied, and only the
                // date range can narrow the list.
                if (!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCEmisorRazonSocial) || !string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCReceptorRazonSocial))
                {
                    // When either RFC is given, an entry matches if its emitter or its receptor
                    // contains it; an empty side matches nothing.
                    todos = todos.Where(x => (!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCEmisorRazonSocial) && x.RFC_Emisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial)) ||
                    (!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCReceptorRazonSocial) && x.RFC_Receptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial))
                    );
                }

                if (ParametrosBusquedaSQL.isFecha)
                {
                    todos = todos.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                }

            }

            return todos;
        }

        /// <summary>
        /// A null or empty value returns false without calling the repository.
        /// </summary>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            bool result = false;
            if (origenProcedencia != null) {
                if (origenProcedencia.Any())
                {
                    result = _CFDITodosRepository.deleteByOrigenProcedencia(origenProcedencia);
                }
            }
            return result;
        }

        /// <summary>
        /// Only the first argument is guarded against null or empty; origenProcedenciaTodos goes to
        /// the repository as given.
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            bool result = false;
            if (origenProcedencia != null)
            {
                if (origenProcedencia.Any())
                {
                    result = _CFDITodosRepository.updateByOrigenProcedencia(origenProcedencia, origenProcedenciaTodos);
                }
            }
            return result;
        }

        public async Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis)
        {
            // The four trasladado IVA totals are passed to the repository in the same order as the
            // parameters, for the entry with this uuid.
            return await _CFDITodosRepository.updateDesgloseImportesTrasladadosAsync(uuid, totalTrasladadoIVAExento, totalTrasladadoIVACero, totalTrasladadoIVAOcho, totalTrasladadoIVADieciseis);
        }

        public bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            // Writes the status, the certifying PAC and the cancellation date to the entry for
            // uuid in a single repository call.
            return this._CFDITodosRepository.updateColumnas(uuid, estatus, pacCertificador, fechaCancelacion);
        }

        public async Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            return await this._CFDITodosRepository.updateColumnasAsync(uuid, estatus, pacCertificador, fechaCancelacion);
        }
    }
}
