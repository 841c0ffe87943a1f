/*
 * Manages issuer records through an IEmisoresRepository, mapping between Emisores entities and
 * EmisorModel objects for updates and reads. The synchronous add runs the repository insert
 * through a Polly policy obtained from TimeoutExceptionPolicy with a ConfiguracionPolly, while
 * addAsync calls the repository directly; both log failures through LoggerService and return 0
 * instead of throwing. Three lookup methods pick one issuer by UUID, and in two cases also
 * procedencia, from either the full table or a sequence the caller already holds.
 */
using Common.Contratos;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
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
    public class EmisorService : IEmisorService
    {
         private Common.Contratos.IEmisoresRepository _emisorRepository;
        /// <summary>
        /// Created once per service instance in the constructor; GetPolicies is called with the
        /// configuration on every synchronous add.
        /// </summary>
        private ITimeoutException _timeoutExceptionPolly;
        private ConfiguracionPolly _configuracionPolly;
        #region Constructores
        /// <summary>
        /// Uses the supplied repository when it is not null, otherwise builds an EmisorRepository
        /// over the connection returned by validarConexion; the policy objects are created fresh in
        /// either case.
        /// </summary>
        public EmisorService(IDbConnection connection, Configuracion configuracion, IEmisoresRepository? emisorRespository = null)
        {
           _emisorRepository =  emisorRespository ?? new AccesoDatos.Repositorios.EmisorRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
            _timeoutExceptionPolly = new TimeoutExceptionPolicy();
            _configuracionPolly = new ConfiguracionPolly();
        }

        #endregion

        #region CRUD

        public bool update(EmisorModel value)
        {
            Emisores emisor = value.MapingModelToEntities();
            return _emisorRepository.update(emisor);
        }
        /// <summary>
        /// ExecuteAndCapture turns a failed run into a PolicyResult rather than throwing, so the
        /// final exception is rethrown only to reach the catch below. Any error, including a null
        /// value making value.UUID throw, is logged with the UUID read so far (empty if that read
        /// failed) and the method returns 0, so a returned 0 can mean the insert failed.
        /// </summary>
        public int @add(Emisores value)
        {
            int id = 0;
            string uuid = "";
            PolicyResult<int>? policyResult = null;

            try
            {
                uuid = value.UUID;

                policyResult = _timeoutExceptionPolly.GetPolicies(_configuracionPolly).ExecuteAndCapture(()=> _emisorRepository.add(value));

                // A Failure outcome without a FinalException falls through and reads Result, which
                // Polly holds at default(int), that is 0, for a failed outcome.
                if(policyResult.Outcome == OutcomeType.Failure && policyResult.FinalException != null)
                {
                    throw policyResult.FinalException!;
                }

                id = policyResult.Result;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not its stack trace or inner exceptions.
                LoggerService.LogError("Emisor UUID = " + uuid + "| " +
                                         e.Message + " ", TipoLog.LOG_INFO);
            }
            

            return id;
        }

        /// <summary>
        /// No retry or timeout policy wraps this call; errors are caught and logged the same way as
        /// in add, and 0 is returned.
        /// </summary>
        public async Task<int> addAsync(Emisores value)
        {
            int id = 0;
            string uuid = "";
            try
            {
                uuid = value.UUID;
                id = await _emisorRepository.addAsync(value);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Emisor UUID = " + uuid + "| " +
                                         e.Message + " ", TipoLog.LOG_INFO);
            }

            return id;
        }



        public bool delete(string Value)
        {
            return _emisorRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _emisorRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }


        public bool deleteByProcedencia(string procedencia)
        {
            return _emisorRepository.deleteWhereProcedencia(procedencia);
        }


        public bool deleteAll()
        {
            return _emisorRepository.deleteAll();
        }

        public EmisorModel get(string Id)
        {
            Emisores emisor = _emisorRepository.findOne(Id);
            return emisor.MapingEntitiesToModel();
        }


        #endregion

        public IEnumerable<EmisorModel> getAll()
        {
            var emisores = _emisorRepository.findAll();
            return emisores.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Returns a single model: the one entity the repository finds for the UUID and procedencia
        /// pair, mapped.
        /// </summary>
        public EmisorModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {

            var emisores = _emisorRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            return emisores.MapingEntitiesToModel();
        }

        /// <summary>
        /// Reads every issuer through getAll, then filters in memory, returning the first with
        /// matching UUID and procedencia or null when none matches.
        /// </summary>
        public EmisorModel getListWhereFirstOrDefault(string uuid, string TipoProcedencia)
        {
            EmisorModel emisor = null;
            emisor = getAll().ToList().Where(emisorCFDI => emisorCFDI.UUID == uuid && TipoProcedencia == emisorCFDI.Procedencia).FirstOrDefault();
            return emisor;
        }

        /// <summary>
        /// Filters the caller's sequence without touching the repository; FirstOrDefault stops at
        /// the first match and yields null when none exists. A null emisores makes Where throw
        /// ArgumentNullException.
        /// </summary>
        public EmisorModel getListWhereFirstOrDefault(IEnumerable<EmisorModel> emisores, string uuid, string TipoProcedencia)
        {
            EmisorModel emisor = null;
            var listaEmisores =  emisores.Where(emisorCFDI => emisorCFDI.UUID == uuid && TipoProcedencia == emisorCFDI.Procedencia)
                                        ;
            
            if(listaEmisores != null)
            {
                emisor = listaEmisores.FirstOrDefault();
                listaEmisores = Enumerable.Empty<EmisorModel>();
                listaEmisores = null;
            }
           
            
            return emisor;
        }

        /// <summary>
        /// Matches on UUID alone, so when one UUID has records of several procedencias, the first
        /// one in the sequence's order is returned.
        /// </summary>
        public EmisorModel getListWhereFirstOrDefaultSinProcedencia(IEnumerable<EmisorModel> emisores, string uuid, string TipoProcedencia)
        {
            EmisorModel emisor = null;
            var listaEmisores = emisores.Where(emisorCFDI => emisorCFDI.UUID == uuid);
            if (listaEmisores != null)
            {
                emisor = listaEmisores.FirstOrDefault();
                listaEmisores = Enumerable.Empty<EmisorModel>();
                listaEmisores = null;
            }


            return emisor;
        }



        public IEnumerable<EmisorModel> getAllProcedenciaCFDI(string procedencia)
        {
            var emisores = _emisorRepository.findAllProcedencia(procedencia);
            return emisores.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The search parameters are forwarded unchanged, and the sort-direction string passed to
        /// the repository is always "ASC".
        /// </summary>
        public IEnumerable<EmisorModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var emisores = _emisorRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return emisores.MapingIEnumerableEntitiesToModel();
        }
    }
}
