/*
 * Wraps the local CFDI repository in a service layer. Most methods forward to the repository and
 * map entity results to CFDILocalModel through the mapper extensions. Searches fetch rows with an
 * optional SQL WHERE built from the search parameters, then narrow them in memory with LINQ before
 * paging or counting. Deletions cascade: before a local CFDI is removed, its emitter and receiver
 * RFCs drive deletes in the client, supplier, employee, payment-receipt and blacklist services,
 * and the CFDI_Todos service is updated or cleared. Each helper service is built on demand with
 * the connection and configuration held by this instance.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using Common.Loggin;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Polly;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.src.Helpers;
using Negocio.src.Mappers;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Servicio.CFDI.PagoService;
using Common.Enum;
using Negocio.src.Servicio.BlackList;
using Polly;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System;

namespace Negocio.src.Servicio
{
    /// <summary>
    /// Holds one validated connection that the repository and every helper service created in the
    /// delete methods share, so all their work runs on the same IDbConnection.
    /// </summary>
    public class CFDILocalService : ICFDILocalService
    {
        /// <summary>
        /// Either the repository passed to the constructor or a CFDILocalRepository built on the
        /// validated connection; every data call in this class goes through it.
        /// </summary>
        private ICFDI_LocalRepository _CFDILocalRepository;
        /// <summary>
        /// Origin code passed to the repository's cascade deletes. It is static, so every instance
        /// shares the same value.
        /// </summary>
        private static string PROCEDENCIA_LOCAL = "2";
        /// <summary>
        /// Holds the last result set fetched by several query methods. Each of those calls
        /// overwrites it, so its content depends on whichever query ran most recently on this
        /// instance.
        /// </summary>
        private IEnumerable<CFDI_LOCAL> local;

        //Control de excepciones
        private readonly TypeDB _typeDB;
        /// <summary>
        /// Passed to every helper service created during cascade deletes and blacklist cleanup.
        /// </summary>
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Supplies the Polly policies that wrap the repository insert in add, together with
        /// _configuracionPolly.
        /// </summary>
        private ITimeoutException _timeoutExceptionPolly;
        private ConfiguracionPolly _configuracionPolly;
        private IDbConnection _connection = null;

        /// <summary>
        /// Recibe por parametro el Connection y la configuracion, lo configura y lo manda instanciar en
        /// los repository donde se requiria poder realizar las operaciones de DB
        /// ademas valida que la conexion no sea null
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="cFDILocalRepository"></param>
        public CFDILocalService(IDbConnection connection, Configuracion configuracion, ICFDI_LocalRepository cFDILocalRepository = null )
        {
            // The connection is validated before the repository is built from it, so the default
            // repository receives the validated connection rather than the raw argument.
            this._connection = ConexionDbUtils.validarConexion(connection);
            this._timeoutExceptionPolly = new TimeoutExceptionPolicy();
            this._configuracionPolly = new ConfiguracionPolly();
            // An injected repository takes priority. The default one is created only when the
            // argument is null, which lets callers supply their own implementation.
            _CFDILocalRepository = cFDILocalRepository ?? new CFDILocalRepository(_connection, configuracion);
            local = new List<CFDI_LOCAL>();
            _configuracion = configuracion;
        }

        #region Actualizar
        /// <summary>
        /// Sends the whole entity to the repository and returns its success flag unchanged.
        /// </summary>
        public bool update(CFDI_LOCAL value)
        {
            return _CFDILocalRepository.update(value);
        }

        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return _CFDILocalRepository.updateEstatus(uuid, estatus, cancelable, estatusCancelacion);
        }

        /// <summary>
        /// Makes the same repository updateEstatus call as the method above, with origenInformacion
        /// passed in the estatus position. The initial true is always replaced by the repository's
        /// result.
        /// </summary>
        public bool update(string uuid, string origenInformacion, string cancelable, string estatusCancelacion)
        {
            bool respuestaProceso = true;
            respuestaProceso = _CFDILocalRepository.updateEstatus(uuid, origenInformacion, cancelable, estatusCancelacion);

            return respuestaProceso;
        }

        public bool updateRFC(CFDILocalModel instance, string rfc)
        {
            // The repository call takes a CFDI_LOCAL, so the model is mapped to an entity before
            // the RFC update.
            CFDI_LOCAL cfdi = instance.MapingModelToEntities();

            return _CFDILocalRepository.updateRFC(cfdi, rfc);
        }

        public async Task<bool> updateRFCAsync(CFDILocalModel instance, string rfc)
        {
            CFDI_LOCAL cfdiLocal = instance.MapingModelToEntities();

            return await _CFDILocalRepository.updateRFCAsync(cfdiLocal, rfc);
        }

        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return await _CFDILocalRepository.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
        }

        /// <summary>
        /// Changes only the CFDI use code of the record identified by uuid, through the repository.
        /// </summary>
        public bool updateUsoCFDI(string uuid, string usoCFDI)
        {
            return _CFDILocalRepository.updateUsoCFDI(uuid, usoCFDI);
        }
        #endregion
        #region Guardar
        /// <summary>
        /// Inserts a CFDI and returns the id the repository produced, or 0 when nothing was
        /// inserted. Errors are logged with the UUID and path instead of being thrown to the
        /// caller.
        /// </summary>
        public int add(CFDI_LOCAL value)
        {
            int id = 0;
            string url = "";
            string uuid = "";
            PolicyResult<int> policyResult = null;
            try
            {
                // Only records with a UUID reach the repository. Otherwise id stays 0 and the
                // method returns 0.
                if(value.UUID != null)
                {
                    uuid = value.UUID;
                    url = value.PathFull;
                    // ExecuteAndCapture runs the insert under the policies from GetPolicies and
                    // returns any failure inside the PolicyResult instead of throwing it.
                    policyResult = _timeoutExceptionPolly.GetPolicies(_configuracionPolly)
                    .ExecuteAndCapture(() => _CFDILocalRepository.add(value));

                }

                // A captured failure is rethrown here so the catch block below logs it together
                // with the UUID and path.
                if (policyResult.Outcome == OutcomeType.Failure && policyResult.FinalException != null)
                {
                    throw policyResult.FinalException;
                }

                id = policyResult.Result;

            }
            catch (Exception ex)
            {
                // The log line joins UUID, path and message. For UUID "A1" and path "f.xml" it
                // reads " UUID = A1 | Path = f.xml | " followed by the exception message.
                LoggerService.LogError(" UUID = " + uuid + " | Path = " + url + " | " + ex.Message + " ");
            }

            return id;
        }

        /// <summary>
        /// Async counterpart of add. It awaits the repository directly, without the Polly policy,
        /// and logs errors the same way, returning 0 when an error occurs.
        /// </summary>
        public async Task<int> addAsync(CFDI_LOCAL value)
        {
            int id = 0;
            string url = "";
            string uuid = "";
            try
            {
                if (value.UUID != null)
                {
                    uuid = value.UUID;
                    url = value.PathFull;
                    id = await _CFDILocalRepository.addAsync(value);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(" UUID = " + uuid + " | Path = " + url + " | " + ex.Message + " ");
            }

            return id;
        }
        #endregion
        #region Busquedas
        /// <summary>
        /// Looks the record up with findOne and reports whether the repository returned anything.
        /// </summary>
        public bool isCFDILocal(string Id)
        {
            bool respuestaProceso = false;

            if (_CFDILocalRepository.findOne(Id) != null)
            {
                respuestaProceso = true;
            }

            return respuestaProceso;
        }

        public async Task<bool> isCFDILocalAsync(string Id)
        {
            bool isExiste = false;

            if (await _CFDILocalRepository.findOneAsync(Id) != null)
            {
                isExiste = true;
            }

            return isExiste;
        }

        /// <summary>
        /// Same check as isCFDILocal, but it goes through findOneUUID instead of findOne.
        /// </summary>
        public bool isCFDIUUIDLocal(string Id)
        {
            bool respuestaProceso = false;

            if (_CFDILocalRepository.findOneUUID(Id) != null)
            {
                respuestaProceso = true;
            }

            return respuestaProceso;
        }

        public async Task<bool> isCFDIUUIDLocalAsync(string Id)
        {
            bool isExiste = false;

            CFDI_LOCAL cfdiLocal = await _CFDILocalRepository.findOneUUIDAsync(Id);
            if (cfdiLocal != null)
            {
                isExiste = true;
            }

            return isExiste;
        }

        /// <summary>
        /// Starts from true and flips to false only when findOne returns null.
        /// </summary>
        public bool isExist(string uuid)
        {
            bool respuestaProceso = true;
            if (_CFDILocalRepository.findOne(uuid) == null)
            {
                respuestaProceso = false;
            }
            return respuestaProceso;
        }

        /// <summary>
        /// Unlike isExist, this async form looks the record up through findOneUUIDAsync.
        /// </summary>
        public async Task<bool> isExistAsync(string uuid)
        {
            bool isExiste = true;

            if (await _CFDILocalRepository.findOneUUIDAsync(uuid) == null)
            {
                isExiste = false;
            }

            return isExiste;
        }

        /// <summary>
        /// Rejects a null RFC with a plain Exception before querying; an empty string still goes to
        /// the repository. The entity found is returned as a CFDILocalModel through
        /// MapingEntitiesToModel.
        /// </summary>
        public CFDILocalModel isExistRFCEmisorAndRFCReceptor(string rfc)
        {
            if (rfc == null) { throw new Exception("El RFC es requerido"); }

            CFDI_LOCAL cfdi = _CFDILocalRepository.isExistRFCEmisorAndRFCReceptor(rfc);
            return cfdi.MapingEntitiesToModel();
        }

        /// <summary>
        /// Async form of the method above, with the same null check and the same mapping of the
        /// result.
        /// </summary>
        public async Task<CFDILocalModel> isExistRFCEmisorAndRFCReceptorAsync(string rfc)
        {
            if (rfc == null) { throw new Exception("El RFC es requerido"); }

            CFDI_LOCAL cfdi = await _CFDILocalRepository.isExistRFCEmisorAndRFCReceptorAsync(rfc);
            return cfdi.MapingEntitiesToModel();
        }
        #endregion
        #region Eliminar
        /// <summary>
        /// Plain delete through the repository with no cascade to related records or CFDI_Todos.
        /// </summary>
        public bool delete(string Value)
        {
            return _CFDILocalRepository.delete(Value);
        }

        /// <summary>
        /// Deletes the local row for uuid with origin PROCEDENCIA_LOCAL, then updates the matching
        /// CFDI_Todos record with code "2". The value returned is the CFDI_Todos result, because it
        /// overwrites the first flag.
        /// </summary>
        public bool deleteCascadeCFDI(string uuid)
        {
            // Tabla CFDI_Local
            bool respuestaProceso = _CFDILocalRepository.deleteCascade(uuid, PROCEDENCIA_LOCAL);

            //Tabla CFDI_Todos
            CFDITodosService cfdiTodos = new CFDITodosService(_connection, _configuracion);
            respuestaProceso = cfdiTodos.update(uuid, "2");

            return respuestaProceso;
        }

        /// <summary>
        /// Bulk cascade delete of all local CFDIs. Unlike deleteCascade(uuid), client, supplier and
        /// employee records are removed for every RFC without first checking whether other CFDIs
        /// still use them.
        /// </summary>
        public bool deleteCascade()
        {
            string rfcEmisor = "";
            string rfcReceptor = "";
            string uuid = "";

            // Local rows are requested before the bulk delete so that their RFCs and UUIDs can
            // drive the cleanup below.
            var localCFDI = getAll();
            //Borrar CFDI_LOCAL
            bool respuestaProceso = _CFDILocalRepository.deleteCascade(PROCEDENCIA_LOCAL);

            CFDISATService CFDISATService = new CFDISATService(_connection, _configuracion);
            // Whether any SAT CFDIs exist decides how CFDI_Todos is cleaned. When SAT rows exist,
            // each local UUID is updated one by one; when none exist, the whole table is cleared
            // with deleteAll.
            var satCFDI = CFDISATService.getAll();

            CFDITodosService cfdiTodos = new CFDITodosService(_connection, _configuracion);
            if (satCFDI.Count() > 0)
            {
                foreach (var item in localCFDI)
                {
                    rfcEmisor = item.RFC_Emisor;
                    rfcReceptor = item.RFC_Receptor;
                    uuid = item.UUID;

                    // The receiver RFC drives both the client and employee deletes, and the
                    // emitter RFC drives the supplier delete.
                    deleteCliente(rfcReceptor);
                    deleteProveedor(rfcEmisor);
                    deleteEmpleado(rfcReceptor);
                    deleteComprobantePago(uuid);

                    // Updating by UUID leaves the other CFDI_Todos rows untouched.
                    cfdiTodos.update(uuid, "2");
                }
            }
            else
            {
                foreach (var item in localCFDI)
                {
                    rfcEmisor = item.RFC_Emisor;
                    rfcReceptor = item.RFC_Receptor;
                    uuid = item.UUID;

                    deleteCliente(rfcReceptor);
                    deleteProveedor(rfcEmisor);
                    deleteEmpleado(rfcReceptor);
                    deleteComprobantePago(uuid);
                }
                // With no SAT CFDIs, CFDI_Todos is cleared in a single call after the loop instead
                // of row by row.
                cfdiTodos.deleteAll();
            }
            // The returned flag reflects only the bulk delete in the local repository, not the
            // outcome of the cleanup calls.
            return respuestaProceso;
        }

        /// <summary>
        /// Deletes one local CFDI and its dependent records. Related records are checked while the
        /// CFDI still exists, so the counts in the *All helpers and in deleteListaNegra include it;
        /// a count of 1 means it is the last CFDI for that RFC.
        /// </summary>
        public bool deleteCascade(string uuid)
        {
            string rfcEmisor = "";
            string rfcReceptor = "";
            string isListaNegra = "2";
            string uuidCFDI = "";
            // For an unknown uuid get gives null. In that case no related record is touched, but
            // the local delete and the CFDI_Todos update below still run.
            var localCFDI = get(uuid);

            if (localCFDI != null)
            {
                rfcEmisor = localCFDI?.RFC_Emisor;
                rfcReceptor = localCFDI?.RFC_Receptor;
                uuidCFDI = localCFDI.UUID;
                // IsBlackList decides whether deleteListaNegra does anything; it acts only when
                // the value is "1".
                isListaNegra = localCFDI.IsBlackList;

                deleteClienteAll(rfcReceptor);
                deleteProveedorAll(rfcEmisor);
                deleteEmpleadoAll(rfcReceptor);
                deleteComprobantePago(uuidCFDI);
                deleteListaNegra(rfcEmisor, rfcReceptor, isListaNegra);
            }

            //Borrar CFDI_LOCAL
            bool respuestaProceso = _CFDILocalRepository.deleteCascade(uuid, PROCEDENCIA_LOCAL);
            CFDITodosService cfdiTodos = new CFDITodosService(_connection, _configuracion);
            // The method returns the CFDI_Todos update result, which replaces the local delete
            // result.
            respuestaProceso = cfdiTodos.update(uuid, "2");

            return respuestaProceso;
        }

        public bool deleteAll()
        {
            bool respuestaProceso = _CFDILocalRepository.deleteAll();
            return respuestaProceso;
        }

        #endregion

        #region Count
        /// <summary>
        /// Loads every local CFDI through getAll and counts them in memory.
        /// </summary>
        public int count()
        {
            return getAll().Count();
        }

        /// <summary>
        /// The count comes entirely from the repository's countWHereFull, driven by the search
        /// parameters.
        /// </summary>
        public int count(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            int cont = 0;

            cont = _CFDILocalRepository.countWHereFull(ParametrosBusquedaSQL);

            return cont;
        }

        /// <summary>
        /// Async count that also loads every row through findAllAsync and counts them in memory.
        /// </summary>
        public async Task<int> countAsync()
        {
            var cfdiTodos = await _CFDILocalRepository.findAllAsync();

            int count = cfdiTodos.Count();

            return count;
        }

        /// <summary>
        /// Counts rows with the same steps as the non-panel path of findAllWhere: an optional SQL
        /// WHERE from the advanced search entries, then searchLinq in memory.
        /// </summary>
        public async Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            string sqlWhere = "";

            // With no advanced search entries the WHERE stays an empty string, and the repository
            // receives it unchanged.
            if (ParametrosBusquedaSQL.BusquedaAvanzada != null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, "");
            }

            IEnumerable<CFDI_LOCAL> cfdiLocal = await _CFDILocalRepository.findWHereAsync(sqlWhere);

            if (cfdiLocal != null)
            {
                cfdiLocal = searchLinq(cfdiLocal, ParametrosBusquedaSQL);
                // ToArray runs the deferred LINQ filter once, so the Count below works on a
                // materialised array.
                cfdiLocal = cfdiLocal.ToArray();
            }

            int count = cfdiLocal.Count();

            return count;
        }
        #endregion 

        #region Get(findOne)
        /// <summary>
        /// Returns the raw entity, or whatever the repository gives for an unknown id;
        /// deleteCascade(uuid) depends on that being null for no match.
        /// </summary>
        public CFDI_LOCAL get(string Id)
        {
            return _CFDILocalRepository.findOne(Id);
        }

        public async Task<CFDI_LOCAL> getAsync(string Id)
        {
            CFDI_LOCAL cfdiLocal = await _CFDILocalRepository.findOneAsync(Id);
            return cfdiLocal;
        }

        /// <summary>
        /// Returns only the status text the repository reads for uuid.
        /// </summary>
        public string getWhereEstatus(string uuid)
        {
            return _CFDILocalRepository.findWhereEstatus(uuid);
        }
        #endregion

         #region findAll
        /// <summary>
        /// Returns the repository result as entities. getAllAsync, by contrast, maps it to models.
        /// </summary>
        public IEnumerable<CFDI_LOCAL> getAll()
        {
            return _CFDILocalRepository.findAll();
        }

        public async Task<IEnumerable<CFDILocalModel>> getAllAsync()
        {
            IEnumerable<CFDI_LOCAL> cfdiLocal = await _CFDILocalRepository.findAllAsync();

            return cfdiLocal.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Looks rows up through the repository's client query. deleteClienteAll uses the number of
        /// results to decide whether the client record can be removed.
        /// </summary>
        public IEnumerable<CFDILocalModel> getAllWhereCliente(string rfc)
        {
            var cfdiLocal = _CFDILocalRepository.findWHereCliente(rfc);
            return cfdiLocal.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<CFDILocalModel> getAllWhereProveedor(string rfc)
        {
            var cfdiLocal = _CFDILocalRepository.findWHereProveedor(rfc);
            return cfdiLocal.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<CFDILocalModel> getAllWhereEmpleado(string rfc)
        {
            var cfdiLocal = _CFDILocalRepository.findWHereEmpleado(rfc);
            return cfdiLocal.MapingIEnumerableEntitiesToModel();
        }
        #endregion

        #region findWhere

        /// <summary>
        /// Paging here is done by the repository with desde and hasta. The result also replaces the
        /// shared local field.
        /// </summary>
        public async Task<IEnumerable<CFDILocalModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            local = await _CFDILocalRepository.findWHereFullAsync(ParametrosBusquedaSQL, desde, hasta, orderBy);

            IEnumerable<CFDILocalModel> result = local.MapingIEnumerableEntitiesToModel();

            return result;
        }

        public async Task<IEnumerable<CFDILocalModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // This overload always asks the repository for "ASC" ordering.
            local = await _CFDILocalRepository.findWHereFullAsync(ParametrosBusquedaSQL, "ASC");
            IEnumerable<CFDILocalModel> result = local.MapingIEnumerableEntitiesToModel();

            return result;
        }

        /// <summary>
        /// Filters in two stages and then pages in memory. The rows from the SQL query are filtered
        /// with the panel rules when isBusquedaAvanzadaListado is set, and with searchLinq
        /// otherwise. A null repository result gives null.
        /// </summary>
        public IEnumerable<CFDILocalModel> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null, int desde = 0, int hasta = 100)
        {
            string sqlWhere = "";
            IEnumerable<CFDI_LOCAL> cfdiLocal = null;
            IEnumerable<CFDILocalModel> result = null;

            // && binds tighter than ||, so IsOrdernar alone is enough to build the WHERE, even
            // when there are no advanced search entries.
            if (ParametrosBusquedaSQL.BusquedaAvanzada != null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0 || ParametrosBusquedaSQL.IsOrdernar)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy);
            }

            local = _CFDILocalRepository.findWHere(sqlWhere);

            if (local != null)
            {
                if (ParametrosBusquedaSQL.isBusquedaAvanzadaListado)
                {
                    local = searLinqBusquedaAvanzadaPanelPrincipal(local, ParametrosBusquedaSQL);
                }
                else
                {
                    local = searchLinq(local, ParametrosBusquedaSQL);
                }
                // hasta is used as a row count, not as an end index. With desde 200 and hasta 100,
                // the first 200 rows are skipped and the next 100 (rows 201 to 300) are returned.
                cfdiLocal = local.Skip(desde).Take(hasta).ToArray();
                result = cfdiLocal.MapingIEnumerableEntitiesToModel();
                cfdiLocal = null;
            }

           

            return result;
        }

        /// <summary>
        /// Same two-stage filter without paging. Here the WHERE is built only from advanced search
        /// entries, and the rows are then sorted newest first by FechaProcesado.
        /// </summary>
        public IEnumerable<CFDILocalModel> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            string sqlWhere = "";
            IEnumerable<CFDILocalModel> result = null;

            if (ParametrosBusquedaSQL.BusquedaAvanzada != null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
            {
                sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy);
            }

            IEnumerable<CFDI_LOCAL> cfdiLocal = _CFDILocalRepository.findWHere(sqlWhere);

            if (cfdiLocal != null)
            {
                if (ParametrosBusquedaSQL.isBusquedaAvanzadaListado)
                {
                    cfdiLocal = searLinqBusquedaAvanzadaPanelPrincipal(cfdiLocal, ParametrosBusquedaSQL);
                }
                else
                {
                    cfdiLocal = searchLinq(cfdiLocal, ParametrosBusquedaSQL);
                }
                // This in-memory ordering replaces whatever order the SQL query returned.
                cfdiLocal = cfdiLocal.OrderByDescending(s => s.FechaProcesado);
                result = cfdiLocal.MapingIEnumerableEntitiesToModel();
                cfdiLocal = null;
            }

            return result;
        }

        /// <summary>
        /// Hands filtering and ordering entirely to findWHereFull and returns null when the
        /// repository gives null.
        /// </summary>
        public IEnumerable<CFDILocalModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            IEnumerable<CFDILocalModel> result = null;

            local = _CFDILocalRepository.findWHereFull(ParametrosBusquedaSQL, orderBy);

            if (local != null)
            {
                result = local.MapingIEnumerableEntitiesToModel();
            }

            return result;
        }

        public async Task<IEnumerable<CFDILocalModel>> findAllWhereFullAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            local = await _CFDILocalRepository.findWHereFullAsync(ParametrosBusquedaSQL, orderBy);
            IEnumerable<CFDILocalModel> result = local.MapingIEnumerableEntitiesToModel();

            return result;
        }

        /// <summary>
        /// Uses the repository's bulk-export query; the rows are mapped the same way as in the
        /// other full searches.
        /// </summary>
        public async Task<IEnumerable<CFDILocalModel>> findAllWhereFullExportacionMasivaAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            local = await _CFDILocalRepository.findWHereExportacionMasivaFullAsync(ParametrosBusquedaSQL, orderBy);
            IEnumerable<CFDILocalModel> result = local.MapingIEnumerableEntitiesToModel();

            return result;
        }

        /// <summary>
        /// Backs countWhereRFCEmisor, which deleteListaNegra uses to count local CFDIs per emitter.
        /// </summary>
        public IEnumerable<CFDILocalModel> findAllWhereRFCEmisor(string rfcEmisor)
        {
            IEnumerable<CFDILocalModel> result = null;

            local = _CFDILocalRepository.findAllWhereRFCEmisor(rfcEmisor);

            result = local.MapingIEnumerableEntitiesToModel();

            return result;
        }

        public IEnumerable<CFDILocalModel> findAllWhereRFCReceptor(string rfcReceptor)
        {
            IEnumerable<CFDILocalModel> result = null;

            local = _CFDILocalRepository.findAllWhereRFCReceptor(rfcReceptor);

            result = local.MapingIEnumerableEntitiesToModel();

            return result;
        }

        public async Task<string> getWhereEstatusAsync(string uuid)
        {
            return await _CFDILocalRepository.findWhereEstatusAsync(uuid);
        }
        #endregion

        #region Busquedas en Memoria
        /// <summary>
        /// Applies the text filters in memory. A field test has no effect when its parameter is
        /// null, because Contains("") is true for any string. Otherwise the match is a
        /// case-insensitive substring; for example, UUID "ab" keeps a record whose UUID is
        /// "12AB34".
        /// </summary>
        private IEnumerable<CFDI_LOCAL> searchLinq(IEnumerable<CFDI_LOCAL> local, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {

            // Each RFC/business-name pair is ORed inside its clause, so "xyz" for
            // RFCEmisorRazonSocial keeps rows whose emitter RFC or emitter business name contains
            // it.
            local = local.Where(x =>
                (         (ParametrosBusquedaSQL.UUID == null ? x.UUID.Contains("") : x.UUID.ToLower().Contains(ParametrosBusquedaSQL.UUID.ToLower()))
                       && (ParametrosBusquedaSQL.Folio == null ? x.Folio.Contains("") : x.Folio.ToLower().Contains(ParametrosBusquedaSQL.Folio.ToLower()))
                       && (ParametrosBusquedaSQL.Serie == null ? x.Serie.Contains("") : x.Serie.ToLower().Contains(ParametrosBusquedaSQL.Serie.ToLower()))
                       && (ParametrosBusquedaSQL.Tipo == null ? x.TipoComprobante.Contains("") : x.TipoComprobante.ToLower().Contains(ParametrosBusquedaSQL.Tipo.ToLower()))
                       && (ParametrosBusquedaSQL.Status == null ? x.Status.Contains("") : x.Status.ToLower().Contains(ParametrosBusquedaSQL.Status.ToLower()))
                       && (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.ToLower().Contains(ParametrosBusquedaSQL.Movimiento.ToLower()))
                       && (ParametrosBusquedaSQL.Version == null ? x.Version.Contains("") : x.Version.ToLower().Contains(ParametrosBusquedaSQL.Version.ToLower()))
                       && ((ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RFC_Emisor.Contains("") : x.RFC_Emisor.ToLower().Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial.ToLower())) || (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.ToLower().Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial.ToLower())))
                       && ((ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RFC_Receptor.Contains("") : x.RFC_Receptor.ToLower().Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial.ToLower())) || (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.ToLower().Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial.ToLower())))
                       && (ParametrosBusquedaSQL.UUID == null ? x.UUID.Contains("") : x.UUID.ToLower().Contains(ParametrosBusquedaSQL.UUID.ToLower()))));

            // The date range is inclusive at both ends and compares only the calendar day of
            // Fecha, so the time of day stored on a record does not affect the comparison.
            if (ParametrosBusquedaSQL.isFecha)
            {
                local = local.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
            }

            return local;
        }

        /// <summary>
        /// Panel filtering keyed on Movimiento. An empty value means no direction was chosen.
        /// RECIBIDAS and EMITIDAS filter on RFC text when it is given and on Movimiento otherwise.
        /// Any other non-empty value returns the rows unfiltered and skips the date check. RFC
        /// matching here is case-sensitive, unlike in searchLinq.
        /// </summary>
        private IEnumerable<CFDI_LOCAL> searLinqBusquedaAvanzadaPanelPrincipal(IEnumerable<CFDI_LOCAL> local, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            if (!(ParametrosBusquedaSQL.Movimiento.Count() > 0))
            {
                if ((ParametrosBusquedaSQL.Movimiento == ""))
                {
                    // The RFC filter is applied only when at least one of the two texts is
                    // non-empty. A row is kept if its emitter RFC contains the emitter text or its
                    // receiver RFC contains the receiver text; an empty text matches nothing.
                    if (ParametrosBusquedaSQL.RFCEmisorRazonSocial?.Count() > 0 || ParametrosBusquedaSQL.RFCReceptorRazonSocial?.Count() > 0)
                    {
                        local = local.Where(x
                            => ((!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCEmisorRazonSocial) && x.RFC_Emisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial))
                        || (!string.IsNullOrEmpty(ParametrosBusquedaSQL.RFCReceptorRazonSocial) && x.RFC_Receptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial))));
                    }
                }

                if (ParametrosBusquedaSQL.isFecha)
                {
                    local = local.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                }
            }
            else // Cuando Trae algun valor seleccionado
            {
                if (ParametrosBusquedaSQL.Movimiento == "RECIBIDAS")
                {
                    if (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null || ParametrosBusquedaSQL.RFCReceptorRazonSocial == "")
                    {
                        // With no receiver text, rows are matched on Movimiento after
                        // ParseMovimiento converts the panel value to the form stored in the
                        // records.
                        local = local.Where(x
                                 => (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.Contains(ParseMovimiento.parseSATMovimientoStringToSql(ParametrosBusquedaSQL.Movimiento))));
                    }
                    else
                    {
                        // A receiver text replaces the Movimiento filter rather than adding to it.
                        local = local.Where(x
                                 => (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RFC_Receptor.Contains("") : x.RFC_Receptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial)));
                    }
                    if (ParametrosBusquedaSQL.isFecha)
                    {
                        local = local.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                    }
                }
                else { //if transaccion == Emitidas
                    if (ParametrosBusquedaSQL.Movimiento == "EMITIDAS")
                    {
                        if (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null || ParametrosBusquedaSQL.RFCEmisorRazonSocial == "")
                        {
                            // Mirrors the RECIBIDAS branch for the emitter side: with no emitter
                            // text, rows are matched on the parsed Movimiento.
                            local = local.Where(x
                                    => (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.Contains(ParseMovimiento.parseSATMovimientoStringToSql(ParametrosBusquedaSQL.Movimiento))));
                        }
                        else
                        {
                            local = local.Where(x
                                    => (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RFC_Emisor.Contains("") : x.RFC_Emisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial)));
                        }

                        if (ParametrosBusquedaSQL.isFecha)
                        {
                            local = local.Where(x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta);
                        }
                    }

                }

            }
            return local;
        }
        #endregion

        /// <summary>
        /// Removes the client record for rfc only when exactly one local CFDI has that receiver
        /// RFC, which in deleteCascade(uuid) is the CFDI being deleted. When two or more exist, the
        /// client record stays.
        /// </summary>
        private bool deleteClienteAll(string rfc)
        {
            bool respuestaProceso = false;

            ClienteService clienteService = new ClienteService(_connection, _configuracion);
            var cfdi = getAllWhereCliente(rfc);

            if (cfdi != null)
            {
                if (cfdi.Count() == 1)
                {
                    clienteService.deleteRFC(rfc, "2");
                }
            }
            return respuestaProceso;
        }

        /// <summary>
        /// Unconditional variant used by the bulk deleteCascade; it passes the result of deleteRFC
        /// back to the caller.
        /// </summary>
        private bool deleteCliente(string rfc)
        {
            bool respuestaProceso = false;

            ClienteService clienteService = new ClienteService(_connection, _configuracion);
            respuestaProceso = clienteService.deleteRFC(rfc, "2");

            return respuestaProceso;
        }
        /// <summary>
        /// Same exactly-one rule as deleteClienteAll, applied to the supplier and counted through
        /// the supplier query.
        /// </summary>
        private bool deleteProveedorAll(string rfc)
        {
            bool respuestaProceso = false;

            ProveedorService proveedorService = new ProveedorService(_connection, _configuracion);

            var cfdi = getAllWhereProveedor(rfc);
            if (cfdi != null)
            {
                if (cfdi.Count() == 1)
                {
                    proveedorService.deleteRFC(rfc, "2");
                }
            }

            return respuestaProceso;
        }

        private bool deleteProveedor(string rfc)
        {
            bool respuestaProceso = false;

            ProveedorService proveedorService = new ProveedorService(_connection, _configuracion);
            respuestaProceso = proveedorService.deleteRFC(rfc, "2");

            return respuestaProceso;
        }

        /// <summary>
        /// Same exactly-one rule, applied to the employee record and counted through the employee
        /// query.
        /// </summary>
        private bool deleteEmpleadoAll(string rfc)
        {
            bool respuestaProceso = false;

            EmpleadoService service = new EmpleadoService(_connection, _configuracion);
            var cfdi = getAllWhereEmpleado(rfc);
            if (cfdi != null)
            {
                if (cfdi.Count() == 1)
                {
                    service.deleteRFC(rfc, "2");
                }
            }


            return respuestaProceso;
        }

        private bool deleteEmpleado(string rfc)
        {
            bool respuestaProceso = false;

            EmpleadoService service = new EmpleadoService(_connection, _configuracion);
            respuestaProceso = service.deleteRFC(rfc, "2");

            return respuestaProceso;
        }

        /// <summary>
        /// Deletes the payment receipts tied to uuid, passing code "2". The four null constructor
        /// arguments go straight to ComprobantePagosService.
        /// </summary>
        private bool deleteComprobantePago(string uuid)
        {
            bool respuestaProceso = false;

            ComprobantePagosService service = new ComprobantePagosService(_connection, _configuracion, null, null,null,null);
            if (service != null)
            {
                respuestaProceso = service.delete(uuid, "2");
            }
            return respuestaProceso;
        }

        /// <summary>
        /// Acts only on blacklisted CFDIs, where isListaNegra is "1". For each RFC it counts CFDIs
        /// in both the local and SAT stores and deletes the RFC's blacklist entry only when the
        /// total is exactly 1. For example, 1 local plus 0 SAT gives 1, so the entry is deleted; 1
        /// local plus 2 SAT gives 3, so it stays.
        /// </summary>
        private bool deleteListaNegra(string rfcEmisor, string rfcReceptor, string isListaNegra)
        {
            bool respuestaProceso = false;
            
            BlackContribuyenteService service = new BlackContribuyenteService(_connection, _configuracion,null);
            if(isListaNegra == "1")
            {
                //VALIDAR SI EXISTE OTRO CFDI CON LOS MISMO CONTRIBUYENTES
                CFDISATService CFDISATService = new CFDISATService(_connection, _configuracion);
                // These counts are taken before deleteCascade(uuid) deletes the local row, so the
                // CFDI being removed is included in the totals.
                int cfdiEmisorBlacklist = countWhereRFCEmisor(rfcEmisor);
                int cfdiReceptorBlacklist = countWhereRFCReceptor(rfcReceptor);
                cfdiEmisorBlacklist += CFDISATService.countWhereRFCEmisor(rfcEmisor);
                cfdiReceptorBlacklist += CFDISATService.countWhereRFCReceptor(rfcReceptor);
                if (cfdiEmisorBlacklist == 1)
                {
                    service.deleteCascada(rfcEmisor);
                }

                if (cfdiReceptorBlacklist == 1)
                {
                    service.deleteCascada(rfcReceptor);
                }
            }

            return respuestaProceso;
        }

        /// <summary>
        /// Retorna la validacion de si existe o no existe un CFDI LOCAL con el RFC EMISOR
        /// </summary>
        /// <param name="rfcEmisor"></param>
        /// <returns></returns>
        public int countWhereRFCEmisor(string rfcEmisor)
        {
            // Builds the full list of matching models through findAllWhereRFCEmisor and counts it.
            // A null result gives 0, the same as an RFC with no CFDIs.
            int cont = 0;

            var cfdiLocalFiltro = findAllWhereRFCEmisor(rfcEmisor);

            if (cfdiLocalFiltro != null)
            {
                cont = cfdiLocalFiltro.Count();
            }
            return cont;
        }

        /// <summary>
        /// Retorna la validacion de si existe o no existe un CFDI LOCAL con el RFC Receptor
        /// </summary>
        /// <param name="rfcReceptor"></param>
        /// <returns></returns>
        public int countWhereRFCReceptor(string rfcReceptor)
        {
            // Counts receiver matches the same way, through findAllWhereRFCReceptor, with null
            // also giving 0.
            int cont = 0;

            var cfdiLocalFiltro = findAllWhereRFCReceptor(rfcReceptor);

            if (cfdiLocalFiltro != null)
            {
                cont = cfdiLocalFiltro.Count();
            }
            return cont;
        }

        /// <summary>
        /// Passes the four IVA transfer totals to the repository in the order exento, cero, ocho,
        /// dieciseis.
        /// </summary>
        public async Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis)
        {
            return await _CFDILocalRepository.updateDesgloseImportesTrasladadosAsync(uuid, totalTrasladadoIVAExento, totalTrasladadoIVACero, totalTrasladadoIVAOcho, totalTrasladadoIVADieciseis);
        }

        /// <summary>
        /// Updates status, certifier and cancellation date for uuid in a single repository call.
        /// </summary>
        public bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            return _CFDILocalRepository.updateColumnas(uuid, estatus, pacCertificador, fechaCancelacion);
        }

        public async Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            return await _CFDILocalRepository.updateColumnasAsync(uuid, estatus, pacCertificador, fechaCancelacion);
        }
    }
}
