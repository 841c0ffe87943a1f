/*
 * Business service for CFDI records whose origin value is "1", kept in a repository that the
 * service can receive from its caller or build itself. Most methods pass straight through to that
 * repository. Some also map entities to CFDISatModel objects, filter them in memory with LINQ, or
 * page them. The cascade deletes run in a fixed order: they read the record first, clean up the
 * client, supplier, employee, payment-receipt and blacklist entries tied to it, then delete it and
 * update the CFDITodosService entry. Many query methods write their result into the shared `sat`
 * field, so one instance should not run queries concurrently.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using Common;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Polly;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Helpers;
using Negocio.src.Mappers;
using Negocio.src.Servicio.BlackList;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Servicio.CFDI.PagoService;
using Polly;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio
{
    /// <summary>
    /// Implements ICFDISATService. Every other service it needs (CFDITodosService,
    /// CFDILocalService, ClienteService and the rest) is created on demand with the same connection
    /// and configuration, so all of them work against one database connection.
    /// </summary>
    public class CFDISATService : ICFDISATService
    {
        /// <summary>
        /// Set once in the constructor and used by almost every method.
        /// </summary>
        private ICFDI_SATRepository _CFDI_SATRepository;
        /// <summary>
        /// Passed as the origin argument to the repository's cascade deletes, so they only remove
        /// records with this origin.
        /// </summary>
        private static String PROCEDENCIA_SAT = "1";
        private readonly Common.Enum.TypeDB _typeDB;
        /// <summary>
        /// Working slot that many query methods overwrite with their latest repository result
        /// before mapping it. It is shared instance state, so two overlapping calls on the same
        /// instance can replace each other's data.
        /// </summary>
        private System.Collections.Generic.IEnumerable<CFDI_SAT> sat;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Timeout policy used only by the synchronous add, together with the settings object
        /// below.
        /// </summary>
        private ITimeoutException _timeoutExceptionPolly;
        private ConfiguracionPolly _configuracionPolly;
        private IDbConnection _connection = null;

        /// <summary>
        /// A repository argument lets callers or tests supply their own. When it is null, one is
        /// built on the validated connection so that it shares the service's connection.
        /// </summary>
        public CFDISATService(IDbConnection connection, Configuracion configuracion, CFDISATRepository CFDI_SATRepository = null)
        {
            _configuracion = configuracion;
            // Validation happens before the repository is built, so the default repository only
            // ever receives the result of validarConexion.
            _connection = ConexionDbUtils.validarConexion(connection);

            _timeoutExceptionPolly = new TimeoutExceptionPolicy();
            _configuracionPolly = new ConfiguracionPolly();
            // The supplied repository is used as is. It is not rebuilt around the validated
            // connection.
            _CFDI_SATRepository = CFDI_SATRepository == null ? new CFDISATRepository(_connection, configuracion) : CFDI_SATRepository;
        }       

        /// <summary>
        /// Passes the entity straight to the repository and returns its success flag.
        /// </summary>
        public bool update(CFDI_SAT value)
        {
            return _CFDI_SATRepository.update(value);
        }

        /// <summary>
        /// Writes the status and cancellation fields of the record with this UUID through the
        /// repository.
        /// </summary>
        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {          
            return _CFDI_SATRepository.updateEstatus(uuid, estatus, cancelable, estatusCancelacion);
        }

        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return await _CFDI_SATRepository.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
        }

        /// <summary>
        /// Converts the model to an entity before the repository update, so the repository never
        /// receives the model type.
        /// </summary>
        public bool updateRFC(CFDISatModel instance, string rfc)
        {
            CFDI_SAT cfdi = instance.MapingModelToEntities();
            return _CFDI_SATRepository.updateRFC(cfdi, rfc);
        }

        public async Task<bool> updateRFCAsync(CFDISatModel instance, string rfc)
        {
            CFDI_SAT cfdi = instance.MapingModelToEntities();
            return await _CFDI_SATRepository.updateRFCAsync(cfdi, rfc);
        }

        public bool updateUsoCFDI(string uuid, string usoCFDI)
        {
            return _CFDI_SATRepository.updateUsoCFDI(uuid, usoCFDI);
        }
        /// <summary>
        /// Insert-or-replace keyed on UUID. When the UUID is null, nothing is written and 0 is
        /// returned. Any exception, including one from the repository that the policy captured, is
        /// logged and swallowed, so a return of 0 means either "no UUID" or "failed". Callers
        /// cannot tell these apart from the value alone.
        /// </summary>
        public int add(CFDI_SAT value)
        {
            int id = 0;
            string url = "";
            string uuid = "";
            Polly.PolicyResult<int> response = null;
            try
            {
                //Si existe el folio con el mismo Id lo borramos y actualizamos
                if (value.UUID != null)
                {
                    // Copied into locals before any database access so the catch block can log
                    // which document and file failed.
                    uuid = value.UUID;
                    url = value.PathFull;
                    // Looks up the existing row through get, which means a findOne on the same
                    // UUID.
                    CFDI_SAT cfdiSAT = get(value.UUID);
                    if (cfdiSAT == null)
                    {
                        // ExecuteAndCapture does not throw. Failures come back inside the
                        // PolicyResult and are checked further down.
                        response = _timeoutExceptionPolly.GetPolicies(_configuracionPolly)
                        .ExecuteAndCapture(() =>
                        {
                            return _CFDI_SATRepository.add(value);
                        });
                    }
                    else
                    {
                            // A row with the same UUID is deleted first and then inserted again.
                            // If the insert fails after this point, the old row stays deleted.
                            delete(value.UUID);
                            response = _timeoutExceptionPolly.GetPolicies(_configuracionPolly)
                            .ExecuteAndCapture(() =>
                            {
                                return _CFDI_SATRepository.add(value);
                            });
                    }

                    // Turns a captured policy failure back into an exception so that the shared
                    // catch block logs it. Without this, a failed insert would return the default
                    // Result of 0 with nothing logged.
                    if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                    {
                        throw response.FinalException;
                    }

                    // On success, Result holds the value returned by the repository's add.
                    id = response.Result;                 
                }            
            }
            catch (Exception ex)
            {
                // The logged message contains the UUID, the path and the exception message. The
                // exception itself is not rethrown.
                LoggerService.LogError(" UUID = " + uuid + " | Path = " + url + " | " + ex.Message + " ", TipoLog.LOG_INFO);
            }

            return id;
        }

        /// <summary>
        /// Async counterpart of add with the same replace-by-UUID rule and the same return of 0 on
        /// a null UUID or on failure. The repository call is awaited directly, without the timeout
        /// policy.
        /// </summary>
        public async Task<int> addAsync(CFDI_SAT value)
        {
            int id = 0;
            string url = "";
            string uuid = "";
            int response = 0;
            try
            {
                //Si existe el folio con el mismo Id lo borramos y actualizamos
                if (value.UUID != null)
                {
                    uuid = value.UUID;
                    url = value.PathFull;
                    // Any exception from the lookup, the delete or the insert lands in the catch
                    // below and gives 0.
                    CFDI_SAT cfdiSAT = await getAsync(value.UUID);
                    if (cfdiSAT == null)
                    {

                        response = await _CFDI_SATRepository.addAsync(value);
                    }
                    else
                    {
                        // The old row is removed before the new insert, so for a moment neither
                        // version exists.
                        await deleteAsync(value.UUID);
                        response = await _CFDI_SATRepository.addAsync(value);
                    }
                    id = response;
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(" UUID = " + uuid + " | Path = " + url + " | " + ex.Message + " ", TipoLog.LOG_INFO);
            }

            return id;
        }

        /// <summary>
        /// Deletes by the given key through the repository. No related catalog data is touched.
        /// </summary>
        public bool delete(string Value)
        {
            return _CFDI_SATRepository.delete(Value);
        }

        public async Task<bool> deleteAsync(string Value)
        {
            return await _CFDI_SATRepository.deleteAsync(Value);
        }

        /// <summary>
        /// Deletes the record and its dependent rows, then updates the CFDITodosService entry with
        /// "1". Unlike deleteCascade(string), it leaves the client, supplier, employee, payment and
        /// blacklist records alone.
        /// </summary>
        public bool deleteCascadeCFDI(string uuid)
        {
            // This result is overwritten below, so the method returns the outcome of the
            // CFDITodosService update, not of the repository delete.
            bool detele = _CFDI_SATRepository.deleteCascade(uuid, PROCEDENCIA_SAT);

            CFDITodosService cfdiTodosService = new CFDITodosService(_connection, _configuracion);
            // Runs even if the repository delete reported false.
            detele = cfdiTodosService.update(uuid, "1");

            return detele;
        }

        public async Task<bool> deleteCascadeCFDIAsync(string uuid)
        {
            bool detele = await _CFDI_SATRepository.deleteCascadeAsync(uuid, PROCEDENCIA_SAT);

            CFDITodosService cfdiTodosService = new CFDITodosService(_connection, _configuracion);
            detele = await cfdiTodosService.updateAsync(uuid, "1");

            return detele;
        }

        /// <summary>
        /// Full cascade delete for one UUID. It must read the record before deleting it, because
        /// the RFCs and blacklist flag it holds decide which related records get removed. If the
        /// record does not exist, the helper cleanup is skipped but the repository delete and the
        /// CFDITodosService update still run.
        /// </summary>
        public bool deleteCascade(string uuid)
        {
            string rfcEmisor = "";
            string rfcReceptor = "";
            string UUID = "";
            // Default used when the record is not found. deleteListaNegra only acts on "1", so "2"
            // means no blacklist cleanup.
            string isListaNegra = "2";
            // This read has to come before the repository delete below. The *All helpers count
            // matching CFDIs and only delete when exactly one remains, which is the record about
            // to go.
            CFDI_SAT cfdiSat = get(uuid);
            if (cfdiSat != null)
            {
                rfcEmisor = cfdiSat.RFC_Emisor;
                rfcReceptor = cfdiSat.RFC_Receptor;
                UUID = cfdiSat.UUID;
                isListaNegra = cfdiSat.IsBlackList;

                // The receptor RFC is checked both as a client and as an employee, and the emisor
                // RFC as a supplier.
                deleteClienteAll(rfcReceptor);
                deleteProveedorAll(rfcEmisor);
                deleteEmpleadoAll(rfcReceptor);
                deleteComprobantePago(UUID);
                deleteListaNegra(rfcEmisor, rfcReceptor, isListaNegra);

            }

            // The returned flag comes from the CFDITodosService update below, not from this
            // delete.
            bool detele = _CFDI_SATRepository.deleteCascade(uuid, PROCEDENCIA_SAT);

            CFDITodosService cfdiTodosService = new CFDITodosService(_connection, _configuracion);
            detele = cfdiTodosService.update(uuid, "1");

            return detele;
        }

        /// <summary>
        /// Async signature for the same steps as deleteCascade(string). Only the initial lookup is
        /// awaited; the helper cleanup, the repository delete and the CFDITodosService update run
        /// synchronously.
        /// </summary>
        public async Task<bool> deleteCascadeAsync(string uuid)
        {
            string rfcEmisor = "";
            string rfcReceptor = "";
            string UUID = "";
            string isListaNegra = "2";
            CFDI_SAT cfdiSat = await getAsync(uuid);
            if (cfdiSat != null)
            {
                rfcEmisor = cfdiSat.RFC_Emisor;
                rfcReceptor = cfdiSat.RFC_Receptor;
                UUID = cfdiSat.UUID;
                isListaNegra = cfdiSat.IsBlackList;

                deleteClienteAll(rfcReceptor);
                deleteProveedorAll(rfcEmisor);
                deleteEmpleadoAll(rfcReceptor);
                deleteComprobantePago(UUID);
                deleteListaNegra(rfcEmisor, rfcReceptor, isListaNegra);

            }

            bool detele = _CFDI_SATRepository.deleteCascade(uuid, PROCEDENCIA_SAT);

            CFDITodosService cfdiTodosService = new CFDITodosService(_connection, _configuracion);
            detele = cfdiTodosService.update(uuid, "1");

            return detele;
        }

        /// <summary>
        /// Deletes every record with the SAT origin along with its related data. Unlike the
        /// single-UUID version, it removes the client, supplier and employee entries for each
        /// record's RFCs without checking whether other CFDIs still reference them.
        /// </summary>
        public bool deleteCascade()
        {
            string rfcEmisor = "";
            string rfcReceptor = "";
            string UUID = "";
            // Captured before the cascade delete so the loops below still have the RFCs and UUIDs
            // of the rows that were removed.
            IEnumerable<CFDI_SAT> sats = _CFDI_SATRepository.findAll();

            // Removes all rows with origin "1" in one repository call. The value returned by this
            // call is what the method returns.
            bool detele = _CFDI_SATRepository.deleteCascade(PROCEDENCIA_SAT);

            CFDILocalService cFDILocalService = new CFDILocalService(_connection, _configuracion);
            // Used only to decide how CFDITodosService is cleaned up. It is enumerated with
            // Count(), which fully walks the sequence.
            IEnumerable<CFDI_LOCAL> locals = cFDILocalService.getAll();

            //Recorremos solo los que fueron borrados
            CFDITodosService cfdiTodosService = new CFDITodosService(_connection, _configuracion);
            // When local CFDIs exist, the CFDITodosService table has to keep their entries, so
            // only the SAT UUIDs are updated one by one. When there are none, the whole table is
            // cleared instead.
            if (locals.Count() > 0)
            {
                foreach (CFDI_SAT sat in sats)
                {
                    UUID = sat.UUID;
                    rfcEmisor = sat.RFC_Emisor;
                    rfcReceptor = sat.RFC_Receptor;
                    deleteCliente(rfcReceptor);
                    deleteProveedor(rfcEmisor);
                    deleteEmpleado(rfcReceptor);
                    deleteComprobantePago(UUID);

                    // Same "1" update that the single-UUID cascade applies to its CFDITodosService
                    // entry.
                    cfdiTodosService.update(UUID, "1");

                }
                    
            }
            else
            {             
                // Same related-data cleanup as the other branch, but CFDITodosService is not
                // updated per record because deleteAll follows.
                foreach (CFDI_SAT sat in sats)
                {
                    rfcEmisor = sat.RFC_Emisor;
                    rfcReceptor = sat.RFC_Receptor;
                    UUID = sat.UUID;
                    deleteCliente(rfcReceptor);
                    deleteProveedor(rfcEmisor);
                    deleteEmpleado(rfcReceptor);
                    deleteComprobantePago(UUID);
                }
                //Eliminar toda la tabla
                cfdiTodosService.deleteAll();
            }

            return detele;
        }

        public bool deleteAll()
        {
            return _CFDI_SATRepository.deleteAll();
        }

        /// <summary>
        /// Loads every row through getAll and counts them in memory. The cost grows with table
        /// size.
        /// </summary>
        public int count()
        {

            int count = getAll().Count<CFDI_SAT>();
            return count;
        }

        /// <summary>
        /// The count is done by the repository from the search parameters. orderBy is accepted but
        /// not used.
        /// </summary>
        public int count(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            int count = 0;
            count = _CFDI_SATRepository.countWHereFull(ParametrosBusquedaSQL);

            return count;
        }

        public async Task<int> countAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            int count = 0;
            count = await _CFDI_SATRepository.countWHereFullAsync(ParametrosBusquedaSQL);

            return count;
        }

        public async Task<int> countAsync()
        {
            IEnumerable<CFDI_SAT> cfdiTodos = await _CFDI_SATRepository.findAllAsync();
            return cfdiTodos.Count();
        }

        /// <summary>
        /// Counts records using the same rules as the paged search. The SQL WHERE clause is built
        /// from the parameters, then the rows are narrowed in memory by searchLinq, so the filters
        /// that can only run in LINQ affect the count too.
        /// </summary>
        public async Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            string sqlWhere = "";
            // Empty orderBy and 0, 0 for the paging arguments, so every matching row is fetched
            // before the in-memory filtering.
            sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, "", 0, 0);
            IEnumerable<CFDI_SAT> cfdi = await _CFDI_SATRepository.findWHereAsync(sqlWhere);
            if (cfdi != null)
            {
                // searchLinq returns a deferred query. ToArray runs it once so that Count does not
                // enumerate the filters again.
                cfdi = searchLinq(cfdi, ParametrosBusquedaSQL);
                cfdi = cfdi.ToArray();
            }
            return cfdi.Count();
        }

        /// <summary>
        /// True when findOne returns any row for the key.
        /// </summary>
        public bool isExist(string value)
        {
            bool exist = false;
            if (_CFDI_SATRepository.findOne(value) != null)
            {
                exist = true;
            }

            return exist;
        }

        public async Task<bool> isExistAsync(string value)
        {
            bool exist = false;
            if (await _CFDI_SATRepository.findOneAsync(value) != null)
            {
                exist = true;
            }

            return exist;
        }

        /// <summary>
        /// Returns the mapped model of whatever the repository finds for this RFC. A null RFC is
        /// rejected with a plain Exception before any query runs.
        /// </summary>
        public CFDISatModel isExistRFCEmisorAndRFCReceptor(string rfc)
        {
            if (rfc == null)
            {
                throw new Exception("El rfc es requerido");
            }
            CFDI_SAT cfdi = _CFDI_SATRepository.isExistRFCEmisorAndRFCReceptor(rfc);

            return cfdi.MapingEntitiesToModel();

        }
        public async Task<CFDISatModel> isExistRFCEmisorAndRFCReceptorAsync(string rfc)
        {

            if (rfc == null)
            {
                throw new Exception("El rfc es requerido");
            }
            CFDI_SAT cfdi = await _CFDI_SATRepository.isExistRFCEmisorAndRFCReceptorAsync(rfc);
            return cfdi.MapingEntitiesToModel();
        }

        /// <summary>
        /// Single-record lookup by key, used by add and deleteCascade to detect existing rows.
        /// </summary>
        public CFDI_SAT get(string Id)
        {
            return _CFDI_SATRepository.findOne(Id);
        }

        public async Task<CFDI_SAT> getAsync(string Id)
        {
            return await _CFDI_SATRepository.findOneAsync(Id);
        }

        public string getWhereEstatus(string uuid)
        {
            return _CFDI_SATRepository.findWhereEstatus(uuid);
        }

        /// <summary>
        /// Stores the repository result in the shared `sat` field and then maps it.
        /// countWhereRFCEmisor relies on this method.
        /// </summary>
        public IEnumerable<CFDISatModel> findAllWhereRFCEmisor(string rfcEmisor)
        {
            IEnumerable<CFDISatModel> models = null;
            // The result is mapped right away, so a null from the repository reaches the mapping
            // extension.
            sat = _CFDI_SATRepository.findAllWhereRFCEmisor(rfcEmisor);
            models = sat.MapingIEnumerableEntitiesToModel();
            return models;
        }

        public IEnumerable<CFDISatModel> findAllWhereRFCReceptor(string rfcReceptor)
        {
            IEnumerable<CFDISatModel> models = null;
            sat = _CFDI_SATRepository.findAllWhereRFCReceptor(rfcReceptor);
            models = sat.MapingIEnumerableEntitiesToModel();
            return models;
        }

        /// <summary>
        /// Returns raw entities, not models. count() depends on this.
        /// </summary>
        public IEnumerable<CFDI_SAT> getAll()
        {
            return _CFDI_SATRepository.findAll();
        }

        /// <summary>
        /// Paged search run fully in the repository. The caller's range values are passed through
        /// as given, and the entities are mapped to models.
        /// </summary>
        public async Task<IEnumerable<CFDISatModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            sat = await _CFDI_SATRepository.findWHereFullAsync(ParametrosBusquedaSQL, hasta, desde, orderBy);
            IEnumerable<CFDISatModel> result = sat.MapingIEnumerableEntitiesToModel();
            return result;
        }

        /// <summary>
        /// Overload without paging that passes "ASC" as the sort argument to the repository.
        /// </summary>
        public async Task<IEnumerable<CFDISatModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            sat = await _CFDI_SATRepository.findWHereFullAsync(ParametrosBusquedaSQL, "ASC");
            IEnumerable<CFDISatModel> result = sat.MapingIEnumerableEntitiesToModel();
            return result;
        }

        public async Task<string> getWhereEstatusAsync(string uuid)
        {
            return await _CFDI_SATRepository.findWhereEstatusAsync(uuid);
        }

        public async Task<IEnumerable<CFDISatModel>> getAllAsync()
        {
            IEnumerable<CFDI_SAT> cfdiTodos = await _CFDI_SATRepository.findAllAsync();
            return cfdiTodos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Returns the SAT records that the repository links to this RFC as a client.
        /// deleteClienteAll uses the size of this result.
        /// </summary>
        public IEnumerable<CFDISatModel> getAllWhereCliente(string rfc)
        {
            IEnumerable<CFDI_SAT> cfdi = _CFDI_SATRepository.findWHereCliente(rfc);
            return cfdi.MapingIEnumerableEntitiesToModel();
        }


        public IEnumerable<CFDISatModel> getAllWhereProveedor(string rfc)
        {
            IEnumerable<CFDI_SAT> cfdi = _CFDI_SATRepository.findWHereProveedor(rfc);
            return cfdi.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<CFDISatModel> getAllWhereEmpleado(string rfc)
        {
            IEnumerable<CFDI_SAT> cfdi = _CFDI_SATRepository.findWHereEmpleado(rfc);
            return cfdi.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Runs the full repository search with the optional ordering and maps the result. No null
        /// check is made before mapping.
        /// </summary>
        public IEnumerable<CFDISatModel> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            IEnumerable<CFDISatModel> models = null;
            sat = _CFDI_SATRepository.findWHereFull(ParametrosBusquedaSQL, orderBy);
            models = sat.MapingIEnumerableEntitiesToModel();
            return models;
        }

        /// <summary>
        /// Same query as findAllWhere above. It returns null instead of mapping when the repository
        /// returns null.
        /// </summary>
        public IEnumerable<CFDISatModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            IEnumerable<CFDISatModel> models = null;
            sat = _CFDI_SATRepository.findWHereFull(ParametrosBusquedaSQL, orderBy);
            // Guards the mapping call, so callers must be ready for a null result.
            if (sat != null)
            {
                models = sat.MapingIEnumerableEntitiesToModel();
            }
            return models;
        }

        public async Task<IEnumerable<CFDISatModel>> findAllWhereFullAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            sat = await _CFDI_SATRepository.findWHereFullAsync(ParametrosBusquedaSQL, orderBy);
            IEnumerable<CFDISatModel> result = sat.MapingIEnumerableEntitiesToModel();
            return result;
        }

        /// <summary>
        /// SQL filtering, then in-memory filtering, then paging. The SQL is built without limits,
        /// the rows are narrowed by one of two LINQ filters, and Skip/Take picks the page. hasta is
        /// used as a page size, not an end index: desde = 100 and hasta = 100 gives the 101st to
        /// the 200th matching rows.
        /// </summary>
        public IEnumerable<CFDISatModel> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null, int desde = 0, int hasta = 100)
        {
            string sqlWhere = "";
            IEnumerable<CFDI_SAT> sqls = null;
            IEnumerable<CFDISatModel> models = null;
            // Passing 0, 0 leaves paging out of the SQL, because paging here happens only after
            // the LINQ filters.
            sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, 0, 0);
            sat = _CFDI_SATRepository.findWHere(sqlWhere);
            if (sat != null)
            {
                // The advanced-search flag chooses the panel filter, which follows different rules
                // from the general field-by-field filter in searchLinq.
                if (ParametrosBusquedaSQL.isBusquedaAvanzadaListado)
                {
                    sat = searLinqBusquedaAvanzadaPanelPrincipal(sat, ParametrosBusquedaSQL);
                }
                else
                {
                    sat = searchLinq(sat, ParametrosBusquedaSQL);
                }

                sqls = sat;
                //Haciendo el paginado
                sqls = sqls.Skip(desde).Take(hasta).ToArray();

                // The array is already materialized, so mapping does not run the filters again.
                models = sqls.MapingIEnumerableEntitiesToModel();

                if (sqls != null)
                {
                    sqls = null;
                }
            }
            return models;
        }
        /// <summary>
        /// General in-memory filter. Every text criterion is a case-insensitive substring match,
        /// and all of them must hold. A null criterion becomes Contains(""), which is true for any
        /// non-null field, so a null criterion does not filter on that field. Each record field is
        /// assumed to be non-null.
        /// </summary>
        private IEnumerable<CFDI_SAT> searchLinq(IEnumerable<CFDI_SAT> sat, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The emisor and receptor criteria each match either the RFC or the business name. For
            // example, with RFCEmisorRazonSocial "abc", a row matches if its RFC_Emisor or
            // RazonSocialEmisor contains "abc" in any letter case.
            sat = sat.Where(x => (ParametrosBusquedaSQL.UUID == null ? x.UUID.Contains("") : x.UUID.ToLower().Contains(ParametrosBusquedaSQL.UUID.ToLower())) &&
            (ParametrosBusquedaSQL.Folio == null ? x.Folio.Contains("") : x.Folio.ToLower().Contains(ParametrosBusquedaSQL.Folio.ToLower())) &&
            (ParametrosBusquedaSQL.Serie == null ? x.Serie.Contains("") : x.Serie.ToLower().Contains(ParametrosBusquedaSQL.Serie.ToLower())) &&
            (ParametrosBusquedaSQL.Status == null ? x.Status.Contains("") : x.Status.ToLower().Contains(ParametrosBusquedaSQL.Status.ToLower())) &&
            (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.ToLower().Contains(ParametrosBusquedaSQL.Movimiento.ToLower())) &&
            (ParametrosBusquedaSQL.Tipo == null ? x.TipoComprobante.Contains("") : x.TipoComprobante.ToLower().Contains(ParametrosBusquedaSQL.Tipo.ToLower())) &&
            (ParametrosBusquedaSQL.TipoOrigen == null ? x.Origen.Contains("") : x.Origen.ToLower().Contains(ParametrosBusquedaSQL.TipoOrigen.ToLower())) &&
            (ParametrosBusquedaSQL.TipoDato == null ? x.TipoDato.Contains("") : x.TipoDato.ToLower().Contains(ParametrosBusquedaSQL.TipoDato.ToLower())) &&
            (ParametrosBusquedaSQL.Version == null ? x.Version.Contains("") : x.Version.ToLower().Contains(ParametrosBusquedaSQL.Version.ToLower())) &&
            (ParametrosBusquedaSQL.TipoProcedenciaXML == null ? x.Procedencia.Contains("") : x.Procedencia.ToLower().Contains(ParametrosBusquedaSQL.TipoProcedenciaXML.ToLower())) &&
            ((ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RFC_Emisor.Contains("") : x.RFC_Emisor.ToLower().Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial.ToLower())) ||
            (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.ToLower().Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial.ToLower()))) &&
            ((ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RFC_Receptor.Contains("") : x.RFC_Receptor.ToLower().Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial.ToLower())) ||
            (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.ToLower().Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial.ToLower()))));

            // The date bounds are inclusive and only the date part of Fecha is compared. When
            // FechaHasta carries a time of day, rows on that day still match as long as the time
            // is not earlier than the bound.
            if (ParametrosBusquedaSQL.isFecha)
            {
                sat = sat.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
            }  
          
            return sat;
        }

        /// <summary>
        /// Filter for the main panel's advanced search, keyed on Movimiento, which must not be null
        /// because Count() is called on it. An empty Movimiento means "any direction": either RFC
        /// filter may match, ORed together. "RECIBIDAS" and "EMITIDAS" each filter on their own
        /// side. Any other value leaves the rows unfiltered, dates included. RFC matching here is
        /// case-sensitive, unlike searchLinq.
        /// </summary>
        private IEnumerable<CFDI_SAT> searLinqBusquedaAvanzadaPanelPrincipal(IEnumerable<CFDI_SAT> sat, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Count() on a string counts its characters, so this branch is taken only for the
            // empty string.
            if (ParametrosBusquedaSQL.Movimiento.Count() == 0)
            {
                if (ParametrosBusquedaSQL.Movimiento == "")
                {
                    //Validamos si vienen filtros en el RFC EMisorr o RFC Receptor
                    if(!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCEmisorRazonSocial) || !string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCReceptorRazonSocial))
                    {
                        sat = sat.Where(x => 
                        (!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCEmisorRazonSocial) && x.RFC_Emisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial)) ||
                        (!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCReceptorRazonSocial) && x.RFC_Receptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial)));
                    }
                }  
                //Evaluamos si se tiene activa la fecha comparamos ahora si viene la fecha
                if (ParametrosBusquedaSQL.isFecha)
                {
                    sat = sat.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);             
                }
            }
            else
            {
                //RECIBIDAS
                if (ParametrosBusquedaSQL.Movimiento == "RECIBIDAS")
                {
                    // Without a receptor RFC, received documents are chosen by the movement code
                    // that ParseMovimiento maps "RECIBIDAS" to. With a receptor RFC, only the RFC
                    // is checked and the movement is not.
                    if(ParametrosBusquedaSQL.RFCReceptorRazonSocial == null || ParametrosBusquedaSQL.RFCReceptorRazonSocial == "")
                    {
                        sat = sat.Where(x =>
                        (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.Contains(Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(ParametrosBusquedaSQL.Movimiento))));
                    }
                    else
                    {
                        sat = sat.Where(x => (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RFC_Receptor.Contains("") : x.RFC_Receptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial)));

                    }

                    if (ParametrosBusquedaSQL.isFecha)
                    {
                        sat = sat.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                    }

                }
                else//EMITIDAS
                {
                    // Same rule as the received branch, applied to the emisor RFC.
                    if(ParametrosBusquedaSQL.Movimiento == "EMITIDAS")
                    {
                        if(ParametrosBusquedaSQL.RFCEmisorRazonSocial == null || ParametrosBusquedaSQL.RFCEmisorRazonSocial == "")
                        {
                            sat = sat.Where(x =>
                            (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.Contains(Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(ParametrosBusquedaSQL.Movimiento))));
                        }
                        else
                        {
                            sat = sat.Where(x => 
                            (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RFC_Emisor.Contains("") : x.RFC_Emisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial)));
                        }

                        if (ParametrosBusquedaSQL.isFecha)
                        {
                            sat = sat.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                        }
                    }
                    
                }   
               
            }
            

            return sat;
        }
        /// <summary>
        /// Deletes the client catalog entry for this RFC only when exactly one SAT record still
        /// references it. Because deleteCascade calls this before deleting, that one record is the
        /// one being removed. The returned flag is never set from the deletion.
        /// </summary>
        private bool deleteClienteAll(string rfc)
        {
            bool result = false;
            ClienteService clienteService = new ClienteService(_connection, _configuracion);
            if(rfc != null)
            {
                IEnumerable<CFDISatModel> cfdisat = getAllWhereCliente(rfc);
                if(cfdisat != null)
                {
                    // With 2 matching records, the client is kept because another CFDI still uses
                    // it. With 0, nothing is deleted either.
                    if(cfdisat.Count() == 1)
                    {
                        clienteService.deleteRFC(rfc, "1");
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Unconditional client delete used by the bulk cascade, where every SAT record is being
        /// removed anyway. A null RFC returns false without calling the client service.
        /// </summary>
        private bool deleteCliente(string rfc)
        {
            bool result = false;
            ClienteService clienteService = new ClienteService(_connection, _configuracion);
            if (rfc != null)
            {
              result =  clienteService.deleteRFC(rfc, "1");              
            }
            return result;
        }
       
        /// <summary>
        /// Supplier counterpart of deleteClienteAll, keyed on the emisor RFC and deleting only when
        /// exactly one record matches.
        /// </summary>
        private bool deleteProveedorAll(string rfc)
        {
            bool result = false;
            ProveedorService proveedorService = new ProveedorService(_connection, _configuracion);
            if (rfc != null)
            {
                IEnumerable<CFDISatModel> cfdisat = getAllWhereProveedor(rfc);
                if (cfdisat != null)
                {
                    if (cfdisat.Count() == 1)
                    {
                        proveedorService.deleteRFC(rfc, "1");
                    }
                }
            }
            return result;
        }
        private bool deleteProveedor(string rfc)
        {
            bool result = false;
            ProveedorService proveedorService = new ProveedorService(_connection, _configuracion);
            if (rfc != null)
            {
                result = proveedorService.deleteRFC(rfc, "1");
            }
            return result;
        }

        /// <summary>
        /// Employee counterpart of deleteClienteAll, keyed on the receptor RFC with the same
        /// "exactly one" rule.
        /// </summary>
        private bool deleteEmpleadoAll(string rfc)
        {
            bool result = false;
            EmpleadoService empleadoService = new EmpleadoService(_connection, _configuracion);
            if (rfc != null)
            {
                IEnumerable<CFDISatModel> cfdisat = getAllWhereEmpleado(rfc);
                if (cfdisat != null)
                {
                    if (cfdisat.Count() == 1)
                    {
                        empleadoService.deleteRFC(rfc, "1");
                    }
                }
            }
            return result;
        }
        private bool deleteEmpleado(string rfc)
        {
            bool result = false;
            EmpleadoService empleadoService = new EmpleadoService(_connection, _configuracion);
            if (rfc != null)
            {
                result = empleadoService.deleteRFC(rfc, "1");
            }
            return result;
        }
        /// <summary>
        /// Deletes the payment receipts tied to this UUID by passing "1" as the second argument to
        /// the payment service's delete.
        /// </summary>
        private bool deleteComprobantePago(string uuid)
        {
            bool result = false;
            // The four trailing constructor arguments are passed as null. Only connection and
            // configuration are supplied.
            ComprobantePagosService service = new ComprobantePagosService(_connection, _configuracion, null, null, null, null);
            if (service != null)
            {
                result = service.delete(uuid, "1");
            }
            return result;
        }

        /// <summary>
        /// Removes blacklist entries for the emisor and receptor RFCs when the record being deleted
        /// is the last CFDI, SAT or local, that references each of them. It does nothing unless the
        /// record's flag is "1". The returned flag stays false.
        /// </summary>
        private bool deleteListaNegra(string rfcEmisor, string rfcReceptor, string isListaNegra)
        {
            bool result = false;
            BlackContribuyenteService blackContribuyenteService = new BlackContribuyenteService(_connection, _configuracion);
            // "1" is the only value that triggers cleanup. deleteCascade defaults to "2" when the
            // record is missing.
            if(isListaNegra == "1")
            {
                CFDILocalService localService = new CFDILocalService(_connection, _configuracion);
                // Counts are summed across SAT and local records. For example, 1 SAT plus 0 local
                // gives 1, so the RFC is removed, while 1 SAT plus 1 local gives 2, so it is kept.
                int countCFDI = countWhereRFCEmisor(rfcEmisor);
                int countCFDIReceptor = countWhereRFCReceptor(rfcReceptor);
                countCFDI += localService.countWhereRFCEmisor(rfcEmisor);
                countCFDIReceptor += localService.countWhereRFCReceptor(rfcReceptor);

                // Runs before the SAT record itself is deleted, so a count of 1 means the record
                // being deleted is the only one left.
                if (countCFDI == 1)
                {
                    //Es borrado en Cascada tambien ELimina todo lo que tenga lo noo definitivos
                    blackContribuyenteService.deleteCascada(rfcEmisor);
                }
                if (countCFDIReceptor == 1)
                {
                    //Es borrado en Cascada tambien ELimina todo lo que tenga lo noo definitivos
                    blackContribuyenteService.deleteCascada(rfcReceptor);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts by loading and mapping every matching record, so this also overwrites the shared
        /// `sat` field. It returns 0 when the mapped result is null.
        /// </summary>
        public int countWhereRFCEmisor(string rfcEmisor)
        {
            int count = 0;
            IEnumerable<CFDISatModel> cfdiModels = findAllWhereRFCEmisor(rfcEmisor);
            if(cfdiModels != null)
            {
                count = cfdiModels.Count();
            }
            return count;
        }
        public int countWhereRFCReceptor(string rfcReceptor)
        {
            int count = 0;
            IEnumerable<CFDISatModel> cfdiModels = findAllWhereRFCReceptor(rfcReceptor);
            if (cfdiModels != null)
            {
                count =  cfdiModels.Count();
            }
            return count;
        }

        /// <summary>
        /// Passes the four transferred-VAT totals for the UUID to the repository in the order they
        /// arrive.
        /// </summary>
        public async  Task<bool> updateDesgloseImportesTrasladadosAsync(
            string uuid, 
            double totalTrasladadoIVAExento, 
            double totalTrasladadoIVACero, 
            double totalTrasladadoIVAOcho, 
            double totalTrasladadoIVADieciseis)
        {         
            return await _CFDI_SATRepository.updateDesgloseImportesTrasladadosAsync(uuid, totalTrasladadoIVAExento, totalTrasladadoIVACero, totalTrasladadoIVAOcho, totalTrasladadoIVADieciseis);
        }

        /// <summary>
        /// Writes status, certifying PAC and cancellation date for the UUID in one repository call.
        /// </summary>
        public bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            return _CFDI_SATRepository.updateColumnas(uuid, estatus, pacCertificador, fechaCancelacion);
        }

        public async Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            return await _CFDI_SATRepository.updateColumnasAsync(uuid, estatus, pacCertificador, fechaCancelacion);
        }
    }
}
