/*
 * Coordinates tax (Impuesto) records together with their transferred and withheld child records,
 * leaving storage to a repository and to two child services. Inserts of the parent row go through
 * a Polly policy obtained from TimeoutExceptionPolicy. Insert failures are not thrown; they are
 * logged and the method returns 0. Bulk deletes work through the child services: child rows are
 * removed before the parent rows. Reads by UUID and procedencia build a parent model, then attach
 * child lists fetched with the parent's IdGuidImpuesto. All members share the repository and child
 * services set in the constructor.
 */
using AccesoDatos.Repositorios;
using Common.Contratos;
using Common.Loggin;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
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
    public class ImpuestoService : IImpuestoService
    {
        private IImpuestosRepository _impuestoRepository;
        private IImpuestoTrasladadoService _impuestoTrasladadoService;
        private IImpuestoRetenidoService _impuestoRetenidoService;
        private ITimeoutException _timeoutExceptionPolly;
        private ConfiguracionPolly _configuracionPolly;

        /// <summary>
        /// Each dependency left null is built from the same connection and configuration, so the
        /// default repository and child services work over one connection, and passing substitutes
        /// replaces them. The policy object and its settings are always created here and cannot be
        /// injected.
        /// </summary>
        public ImpuestoService(IDbConnection connection, Configuracion configuracion, IImpuestosRepository impuestoRepository = null, IImpuestoTrasladadoService impuestoTrasladado = null, IImpuestoRetenidoService impuestoRetenido = null)
        {
            _impuestoRepository = impuestoRepository ?? new ImpuestoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _impuestoTrasladadoService = impuestoTrasladado ?? new ImpuestoTrasladadoService(ConexionDbUtils.validarConexion(connection), configuracion);
            _impuestoRetenidoService = impuestoRetenido ?? new ImpuestoRetenidoService(ConexionDbUtils.validarConexion(connection), configuracion);
            _timeoutExceptionPolly = new TimeoutExceptionPolicy();
            _configuracionPolly = new ConfiguracionPolly();
        }

        public bool update(ImpuestoModel value)
        {
            var _Impuesto = value.MapingModelToEntities();

            return _impuestoRepository.update(_Impuesto);
        }

        public int add(Common.src.Entidades.Impuesto value)
        {
            int id = 0;
            string uuid = "";
            PolicyResult<int> resultado = null;
            try
            {
                uuid = value.UUID;
                // ExecuteAndCapture does not throw; it stores the outcome and any exception in the
                // PolicyResult, which is why the outcome is checked next.
                resultado = _timeoutExceptionPolly.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _impuestoRepository.add(value));
                if (resultado.Outcome == OutcomeType.Failure && resultado.FinalException != null)
                {
                    // Rethrowing sends the captured failure to the catch below, so it is logged
                    // the same way as an exception raised before the policy ran, such as a null
                    // value failing at value.UUID.
                    throw resultado.FinalException;
                }
                id = resultado.Result;
            }
            catch (Exception ex)
            {
                // Failures are logged at LOG_INFO level and not rethrown, so callers see only id
                // 0; uuid stays empty when value.UUID was never read.
                LoggerService.LogError(" UUID = " + uuid + "| " + ex.Message + " ", TipoLog.LOG_INFO);
            }


            return id;
        }

        public async Task<int> addAsync(Common.src.Entidades.Impuesto value)
        {
            int id = 0;
            string uuid = "";
            try
            {
                uuid = value.UUID;
                // Unlike add, the async insert runs without the policy; any exception from the
                // awaited call is caught, logged and turned into 0.
                id = await _impuestoRepository.addAsync(value);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(" UUID = " + uuid + "| " + ex.Message + " ", TipoLog.LOG_INFO);
            }


            return id;
        }

        public bool delete(string Value)
        {
            return _impuestoRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _impuestoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            bool response = false;

            // Child rows for the procedencia are deleted before the parent rows. Each call
            // overwrites response, so the result reports only the last delete, and a failed child
            // delete is not visible to the caller.
            response = _impuestoTrasladadoService.deleteByProcedencia(procedencia);
            response = _impuestoRetenidoService.deleteByProcedencia(procedencia);
            response = _impuestoRepository.deleteWhereProcedencia(procedencia);

            return response;
        }

        public bool deleteAll()
        {
            bool response = false;
            // Same child-first order as deleteByProcedencia, but withheld rows go before
            // transferred ones; again only the repository's own result is returned.
            response = _impuestoRetenidoService.deleteAll();
            response = _impuestoTrasladadoService.deleteAll();
            response = _impuestoRepository.deleteAll();
            return response;
        }

        public ImpuestoModel get(string Id)
        {
            var cfdi = _impuestoRepository.findOne(Id);
            return ImpuestosExtension.MapingEntitiesToModel(cfdi);
        }



        public IEnumerable<ImpuestoModel> getAll()
        {
            var impuestos = _impuestoRepository.findAll();

            return ImpuestosExtension.MapingIEnumerableEntitiesToModel(impuestos);
        }

        public ImpuestoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            ImpuestoModel impuesto = null;

            var _impuestoEntidad = _impuestoRepository.findAnByUUIDAndProcedencia(uuid, procedencia);

            impuesto = ImpuestosExtension.MapingEntitiesToModel(_impuestoEntidad);

            // A null model skips both child lookups and is returned as null.
            if (impuesto != null)
            {
                var idGuidImpuuesto = impuesto.IdGuidImpuesto;
                // Children are matched by the parent's IdGuidImpuesto together with the same uuid
                // and procedencia.
                var impuestosTrasladados = _impuestoTrasladadoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(idGuidImpuuesto, uuid, procedencia);

                if (impuestosTrasladados != null)
                {
                    // A list is assigned only when it holds at least one item, so an empty result
                    // leaves the property as the mapper set it.
                    if (impuestosTrasladados.Count() > 0)
                    {
                        impuesto.ImpuestosTrasladados = impuestosTrasladados.ToList();
                    }
                }

                var impuestosRetenidos = _impuestoRetenidoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(idGuidImpuuesto, uuid, procedencia);

                if (impuestosRetenidos != null)
                {
                    if (impuestosRetenidos.Count() > 0)
                    {
                        impuesto.ImpuestosRetenidos = impuestosRetenidos.ToList();
                    }
                }
            }

            return impuesto;
        }
    }
}
