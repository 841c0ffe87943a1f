/*
 * Manages tax-stamp records looked up by UUID and procedencia over one repository, mapping between
 * models and entities. The synchronous add runs the repository insert through a Polly policy. Both
 * add methods turn any failure into a logged error and a return of 0 rather than an exception.
 * Lookups either query the repository by UUID and procedencia, or load every record and filter in
 * memory.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Repositorios;
using Common.Contratos;
using Common.Loggin;
using Common.src.Contractos.CRUD;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using Common.src.Polly;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Mappers.CFDIApi;
using Polly;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio
{
    public class TimbreFiscalService : ITimbreFiscalService
    {
        private ITimbreFiscalRepository _timbreFiscalRepository;

        //POLLY
        private ITimeoutException _timeoutExceptionPolly;
        /// <summary>
        /// Created with its default constructor and passed to GetPolicies on every add, so the
        /// policy is rebuilt from these settings on each call.
        /// </summary>
        private readonly ConfiguracionPolly _configuracionPolly;

        public TimbreFiscalService(IDbConnection connection, Configuracion configuracion,
            ITimbreFiscalRepository timbreFiscalRepository = null)
        {
            _timbreFiscalRepository = timbreFiscalRepository ?? new TimbreFiscalRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _timeoutExceptionPolly = new TimeoutExceptionPolicy();
            _configuracionPolly = new ConfiguracionPolly();
        }

        public bool update(TimbreFiscalModel value)
        {
            var timbreFiscalEntity = value.MapingModelToEntities();
            return _timbreFiscalRepository.update(timbreFiscalEntity);
        }

        public int add(TimbreFiscal value)
        {
            int id = 0;
            string uuid = "";
            PolicyResult<Int32> policyResultTimbreFiscalRepository = null;
            try
            {
                // Reading UUID inside the try means a null value raises a NullReferenceException
                // that is caught and logged with an empty UUID, rather than escaping the method.
                uuid = value.UUID;
                // ExecuteAndCapture does not throw; it returns a PolicyResult whose Outcome and
                // FinalException describe the result once the policy has finished.
                policyResultTimbreFiscalRepository = _timeoutExceptionPolly.GetPolicies(_configuracionPolly).
                    ExecuteAndCapture(() => _timbreFiscalRepository.add(value));
                if (policyResultTimbreFiscalRepository.Outcome == OutcomeType.Failure &&
                    policyResultTimbreFiscalRepository.FinalException != null)
                {
                    // Rethrowing sends the captured error to the catch below, so a failed insert
                    // is logged with its UUID and id stays 0.
                    throw policyResultTimbreFiscalRepository.FinalException;
                }
                id = policyResultTimbreFiscalRepository.Result;
            }
            catch (Exception ex)
            {
                // The error is written through LogError with TipoLog.LOG_INFO and then swallowed;
                // the caller sees only the 0 return.
                LoggerService.LogError("TimbreFiscal UUID = " + uuid + "| " +
                    ex.Message + " ", TipoLog.LOG_INFO);
            }
            return id;
        }

        public async Task<int> addAsync(TimbreFiscal value)
        {
            int id = 0;
            var uuid = "";
            try
            {
                uuid = value.UUID;
                // Unlike add, the asynchronous insert runs without the Polly policy, so a single
                // failing attempt is logged and 0 is returned.
                id = await _timbreFiscalRepository.addAsync(value);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("TimbreFiscal UUID = " + uuid + "| " +
                    ex.Message + " ", TipoLog.LOG_INFO);
            }
            return id;
        }

        public bool delete(string Value)
        {
            return _timbreFiscalRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _timbreFiscalRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _timbreFiscalRepository.deleteWhereProcedencia(procedencia);
        }
        
        public bool deleteAll()
        {
            return _timbreFiscalRepository.deleteAll();
        }

        public TimbreFiscalModel get(string Id)
        {
            var timbreFiscalEntity = _timbreFiscalRepository.findOne(Id);
            return timbreFiscalEntity.MapingEntitiesToModel();
        }

        public IEnumerable<TimbreFiscalModel> getAll()
        {
            var retencionEntities = _timbreFiscalRepository.findAll();
            return retencionEntities.MapingIEnumerableEntitiesToModel();
        }

        public bool isUUID(string uuid)
        {
            // Returns true unless findOneUUID returns null; only the UUID is checked, not the
            // procedencia.
            bool response = true;
            var timbreFiscal = _timbreFiscalRepository.findOneUUID(uuid);
            if (timbreFiscal == null)
            {
                response = false;
            }
            return response;
        }

        public TimbreFiscalModel getListByUUIDAndProcedenciaCFDI(string uuid, string TipoProcedencia)
        {
            var getListByUUIDAndProcedenciaCFDI = _timbreFiscalRepository.findAnByUUIDAndProcedencia(uuid, TipoProcedencia);
            return getListByUUIDAndProcedenciaCFDI.MapingEntitiesToModel();
        }

        public TimbreFiscalModel getListWhereFirstOrDefault(string uuid, string TipoProcedencia) {
            TimbreFiscalModel timbreFiscalModel = null;
            // Loads and maps every stamp through getAll, then keeps the first with matching UUID
            // and procedencia (case-sensitive), or null. The whole table is read on each call.
            timbreFiscalModel = getAll().ToList().Where(TimbreFiscalCFDI => TimbreFiscalCFDI.UUID == uuid &&
                 TipoProcedencia == TimbreFiscalCFDI.Procedencia).FirstOrDefault();
            return timbreFiscalModel;
        }
        
        public TimbreFiscalModel getListWhereFirstOrDefault(IEnumerable<TimbreFiscalModel> ListaTimbreFiscal,
            string uuid, string TipoProcedencia) {
            TimbreFiscalModel timbreFiscalModel = null;
            // Works on the caller's collection without a database call. The result is the first
            // stamp with matching UUID and procedencia, or null when none match, and a null list
            // makes Where throw ArgumentNullException.
            var timbreFiscalCFDIFilter = ListaTimbreFiscal.Where(TimbreFiscalCFDI => TimbreFiscalCFDI.UUID == uuid 
                && TipoProcedencia == TimbreFiscalCFDI.Procedencia);
            if (timbreFiscalCFDIFilter != null)
            {
                timbreFiscalModel = timbreFiscalCFDIFilter.FirstOrDefault();
                timbreFiscalCFDIFilter = new List<TimbreFiscalModel>();
            }
            return timbreFiscalModel;
        }
        
        public IEnumerable<TimbreFiscalModel> getAllProcedenciaCFDI(string procedencia)
        {
            var timbreFiscalCFDIEntity = _timbreFiscalRepository.findAllProcedencia(procedencia);
            return timbreFiscalCFDIEntity.MapingIEnumerableEntitiesToModel();
        }


        public IEnumerable<TimbreFiscalModel> getAllProcedenciaCFDIFull(string procedencia,
            ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Passes the search parameters straight to the repository together with a fixed "ASC"
            // argument, so callers cannot choose that value.
            var timbreFiscalCFDIEntity = _timbreFiscalRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL,
                "ASC");
            return timbreFiscalCFDIEntity.MapingIEnumerableEntitiesToModel();
        }
    }   
}
