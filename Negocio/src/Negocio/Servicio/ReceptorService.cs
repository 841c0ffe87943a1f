/*
 * Manages receptor records for CFDI data through a single repository and maps entities to
 * ReceptorModel on reads. Synchronous inserts run through the Polly policy from
 * TimeoutExceptionPolicy. Both sync and async inserts log failures and return 0 instead of
 * throwing. Lookups take two forms: repository queries by UUID and procedencia, and in-memory
 * first-match helpers. Those helpers either load every receptor through getAll or search a
 * sequence the caller already holds.
 */
using AccesoDatos.Repositorios;
using Common.Contratos;
using Common.Loggin;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Polly;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Polly;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio
{
    public class ReceptorService : IReceptorService
    {
        IReceptorRepository _receptorRepository;
        private ITimeoutException _timeoutExceptionPolly;
        private ConfiguracionPolly _configuracionPolly;
        /// <summary>
        /// A null repository argument is replaced with one built from the connection and
        /// configuration; the policy objects are always created here.
        /// </summary>
        public ReceptorService(IDbConnection connection, Configuracion configuracion, IReceptorRepository receptorRespository = null)
        {
            _receptorRepository = receptorRespository ?? new ReceptorRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _timeoutExceptionPolly = new TimeoutExceptionPolicy();
            _configuracionPolly = new ConfiguracionPolly();
        }

        public bool update(ReceptorModel value)
        {

            var _Receptor = value.MapingModelToEntities();

            return _receptorRepository.update(_Receptor);
        }

        public int add(Common.src.Entidades.Receptores value)
        {
            int id = 0;
            string uuid = "";
            PolicyResult<int> resultado = null;
            try
            {
                uuid = value.UUID;
                // ExecuteAndCapture keeps exceptions inside the PolicyResult; a failed outcome is
                // rethrown just below so the catch logs it.
                resultado = _timeoutExceptionPolly.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _receptorRepository.add(value));
                if (resultado.Outcome == OutcomeType.Failure && resultado.FinalException != null)
                {
                    throw resultado.FinalException;
                }
                id = resultado.Result;
            }
            catch (Exception ex)
            {
                // Logged at LOG_INFO level and swallowed, so the caller receives 0. A null value
                // fails at value.UUID and is logged with an empty UUID.
                LoggerService.LogError(" Receptor UUID = " + uuid + "| " + ex.Message + " ", TipoLog.LOG_INFO);
            }


            return id;
        }

        public async Task<int> addAsync(Common.src.Entidades.Receptores value)
        {
            int id = 0;
            string uuid = "";
            try
            {
                uuid = value.UUID;
                // No policy wraps the async insert, but exceptions from the await still end in the
                // catch and yield 0.
                id = await _receptorRepository.addAsync(value);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(" Receptor UUID = " + uuid + "| " + ex.Message + " ", TipoLog.LOG_INFO);
            }


            return id;
        }

        public bool delete(string Value)
        {
            return _receptorRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _receptorRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _receptorRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return _receptorRepository.deleteAll();
        }


        public bool isUUID(string uuid)
        {
            bool response = true;
            // The result is true exactly when findOneUUID returns a non-null receptor; procedencia
            // plays no part.
            var receptor = _receptorRepository.findOneUUID(uuid);

            if (receptor == null)
            {
                response = false;
            }

            return response;
        }


        public ReceptorModel get(string Id)
        {
            var cfdi = _receptorRepository.findOne(Id);
            return ReceptorExtension.MapingEntitiesToModel(cfdi);
        }

        public IEnumerable<ReceptorModel> getAll()
        {
            var cfdiTodos = _receptorRepository.findAll();
            return cfdiTodos.MapingIEnumerableEntitiesToModel();
        }


        public async Task<IEnumerable<ReceptorModel>> getAllAsync()
        {
            var cfdiTodos = await _receptorRepository.findAllAsync();
            return cfdiTodos.MapingIEnumerableEntitiesToModel();
        }

        public ReceptorModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var receptor = _receptorRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return ReceptorExtension.MapingEntitiesToModel(receptor);
        }

        public ReceptorModel getListWhereFirstOrDefault(string uuid, string TipoProcedencia)
        {
            ReceptorModel receptore = null;

            // Loads and maps every receptor and materializes them with ToList. It then scans for
            // the first receptor with equal UUID and procedencia, so cost grows with the whole
            // table. The result is null when nothing matches.
            receptore = getAll().ToList().Where(receptorCFDI => receptorCFDI.UUID == uuid &&  TipoProcedencia == receptorCFDI.Procedencia)
                                              .FirstOrDefault();

            return receptore;
        }

        public ReceptorModel getListWhereFirstOrDefault(IEnumerable<ReceptorModel> receptores, string uuid, string TipoProcedencia)
        {

            ReceptorModel receptore = null;

            // A null sequence gives null rather than throwing. Otherwise the result is the first
            // receptor matching both UUID and procedencia, or null if none does.
            if (receptores != null)
            {
                // String == comparisons are ordinal and case-sensitive; for example, a UUID of
                // "abc" does not match "ABC".
                var _receptores = receptores.Where(receptorCFDI => receptorCFDI.UUID == uuid && TipoProcedencia == receptorCFDI.Procedencia);

                if (_receptores != null)
                {
                    receptore = _receptores.FirstOrDefault();
                    _receptores = Enumerable.Empty<ReceptorModel>();
                    _receptores = null;
                }
            }

            return receptore;

        }


        public ReceptorModel getListWhereFirstOrDefaultSinProcedencia(IEnumerable<ReceptorModel> receptores, string uuid, string TipoProcedencia)
        {

            ReceptorModel receptore = null;

            if (receptores != null)
            {
                // Only UUID is compared; TipoProcedencia is accepted but not used. The first
                // receptor with that UUID is returned whatever its procedencia.
                var _receptores = receptores.Where(receptorCFDI => receptorCFDI.UUID == uuid);
                if (_receptores != null)
                {
                    receptore = _receptores.FirstOrDefault();
                    _receptores = Enumerable.Empty<ReceptorModel>();
                    _receptores = null;
                }
            }

            return receptore;

        }

        public IEnumerable<ReceptorModel> getAllProcedenciaCFDI(string procedencia)
        {
            var cfdiTodos = _receptorRepository.findAllProcedencia(procedencia);
            return cfdiTodos.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ReceptorModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // The third argument is always the fixed string "ASC", so callers choose only
            // procedencia and the search parameters.
            var cfdiTodos = _receptorRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return cfdiTodos.MapingIEnumerableEntitiesToModel();
        }
    }
}
