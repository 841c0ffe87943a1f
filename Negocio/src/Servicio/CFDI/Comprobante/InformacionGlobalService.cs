/*
 * Stores and queries InformacionGlobal records through an IInformacionGlobalRepository and
 * converts entities to InformacionGlobalModel with the CFDIApi mapping extensions. The synchronous
 * add runs the repository insert inside a Polly policy built from TimeoutExceptionPolicy and
 * ConfiguracionPolly. Both add methods catch any exception, log a message and return 0 instead of
 * letting it propagate. The other methods pass straight through to the repository, except the
 * getListWhereFirstOrDefault overloads, which filter in memory: one filters every row loaded by
 * getAll, the other a sequence the caller already holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Polly;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Polly;
using Common.src.Model;

namespace Negocio.src.Servicio.CFDI.Comprobante
{
    public class InformacionGlobalService : IInformacionGlobalService
    {
        private IInformacionGlobalRepository _informacionGlobalRepository;

        /// <summary>
        /// The policy source and its settings are created once per service instance and reused by
        /// each call to add.
        /// </summary>
        private Common.src.Polly.ITimeoutException _timeoutExceptionPolly;

        private Common.src.Polly.ConfiguracionPolly _configuracionPolly;

        /// <summary>
        /// An injected repository wins; otherwise one is built over the connection as checked by
        /// ConexionDbUtils.validarConexion. The Polly objects are created here even when a
        /// repository is injected.
        /// </summary>
        public InformacionGlobalService(System.Data.IDbConnection connection, Configuracion configuracion, IInformacionGlobalRepository informacionGlobalRespository = null)
        {
            _informacionGlobalRepository = (informacionGlobalRespository != null) ? informacionGlobalRespository :
                new InformacionGlobalRepository(ConexionDbUtils.validarConexion(connection), configuracion);

            _timeoutExceptionPolly = new TimeoutExceptionPolicy();
            _configuracionPolly = new ConfiguracionPolly();
        }

        public int add(InformacionGlobal value)
        {
            int id = 0;
            string uuid = "";

            try
            {
                // The UUID is read before the policy runs so the log line can carry it. A null
                // value throws here, is caught below, logs an empty UUID and returns 0.
                uuid = value.UUID;
                // ExecuteAndCapture records a failure in the PolicyResult instead of throwing. The
                // outcome check below turns a final failure back into an exception so the catch
                // block logs it.
                PolicyResult<int> respuesta =
                _timeoutExceptionPolly.GetPolicies(_configuracionPolly).
                       ExecuteAndCapture(() => _informacionGlobalRepository.add(value));

                if (respuesta.Outcome == OutcomeType.Failure && respuesta.FinalException != null)
                {
                    throw respuesta.FinalException;
                }

                id = respuesta.Result;
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($@"Infromacion Global UUID = { uuid }| {ex.Message} ", TipoLog.LOG_INFO);
            }

            return id;
        }

        public async Task<int> addAsync(InformacionGlobal value)
        {
            int id = 0;
            string uuid = "";

            try
            {
                uuid = value.UUID;
                // Unlike add, the async insert runs without the Polly policy. Any exception,
                // including one from a null value, is logged and 0 is returned.
                id = await _informacionGlobalRepository.addAsync(value);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($@"Infromacion Global UUID = { uuid }| {ex.Message} ", TipoLog.LOG_INFO);
            }

            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _informacionGlobalRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _informacionGlobalRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _informacionGlobalRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _informacionGlobalRepository.deleteWhereProcedencia(procedencia);
        }

        public InformacionGlobalModel get(string id)
        {
            InformacionGlobal entitie = _informacionGlobalRepository.findOne(id);
            return entitie.MapingEntitiesToModel();
        }

        public IEnumerable<InformacionGlobalModel> getAll()
        {
            IEnumerable<InformacionGlobal> entities = _informacionGlobalRepository.findAll();
            return entities.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<InformacionGlobalModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<InformacionGlobal> entities = _informacionGlobalRepository.findAllProcedencia(procedencia);
            return entities.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<InformacionGlobalModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The third repository argument is always the literal "ASC"; callers cannot choose it.
            IEnumerable<InformacionGlobal> entities = _informacionGlobalRepository.findAllProcedenciaFull(procedencia,ParametrosBusquedaSQL,"ASC");
            return entities.MapingIEnumerableEntitiesToModel();
        }

        public InformacionGlobalModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            InformacionGlobal informacionGlobalCFDI = _informacionGlobalRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return informacionGlobalCFDI.MapingEntitiesToModel();
        }

        public InformacionGlobalModel getListWhereFirstOrDefault(string uuid, string TipoProcedencia)
        {
            InformacionGlobalModel informacionGlobalCFDI = null;
            // Loads every row through getAll and filters in memory with exact string equality on
            // UUID and Procedencia, returning null when nothing matches.
            // getListByUUIDAndProcedenciaCFDI asks the repository for the same pair instead.
            informacionGlobalCFDI = this.getAll().ToList().
                Where(globalCFDI => globalCFDI.UUID == uuid &&
                TipoProcedencia == globalCFDI.Procedencia)
                .FirstOrDefault();

            return informacionGlobalCFDI;
        }

        public InformacionGlobalModel getListWhereFirstOrDefault(IEnumerable<InformacionGlobalModel> globales, string uuid, string TipoProcedencia)
        {
            InformacionGlobalModel informacionGlobalCFDI = null;
            // Where is lazy, so the filter only runs when FirstOrDefault enumerates it.
            // Enumeration stops at the first element whose UUID and Procedencia both equal the
            // arguments, and no match gives null.
            IEnumerable<InformacionGlobalModel> value = globales.Where(globalCFDI => globalCFDI.UUID == uuid &&
                   TipoProcedencia == globalCFDI.Procedencia);
              

            if (value != null)
            {
                 informacionGlobalCFDI = value.FirstOrDefault();
                value = Enumerable.Empty<InformacionGlobalModel>();
                value = null;
            }

            return informacionGlobalCFDI;
        }

        public bool update(InformacionGlobalModel value)
        {
            InformacionGlobal entitie = value.MapingModelToEntities();
            return _informacionGlobalRepository.update(entitie);

        }
    }
}
