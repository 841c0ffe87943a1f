/*
 * Reads, writes and deletes CFDI concept rows through a concept repository, and coordinates the
 * child services that hold each concept's withheld and transferred taxes, third-party account,
 * educational-institution and property-account data. Every collaborator comes from the
 * constructor, or is built from the same connection and configuration when none is injected. The
 * synchronous insert runs through a Polly policy and logs any failure, returning 0 instead of
 * throwing. Deletes by procedencia, and deleteAll, clear the child services before the concept
 * rows. Reads map entities to ConceptoModel and attach per-concept taxes, or inner-join concepts
 * with caller-supplied comprobantes, and optionally third-party records, by UUID.
 */
using AccesoDatos.Repositorios;
using Common.Contratos;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.ConceptoPorCuentaParte;
using Common.src.Model.Configuraciones;
using Common.src.Polly;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.src.Mappers.Listados;
using Negocio.src.Servicio;
using Negocio.src.Servicio.CFDI.Comprobante;
using Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar;
using Polly;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio
{
    public class ConceptoService : IConceptoService, IMasterService_CFDI<Concepto, ConceptoModel>, IAddAsync<Concepto>
    {
        #region Campos

        private IConceptosRepository _conceptosRepository;

        /// <summary>
        /// Child services holding per-concept detail; the delete methods clear each of them before
        /// the concept rows.
        /// </summary>
        private IConceptoTrasladadoService _conceptoTrasladado;
        private IConceptoRetenidoService _conceptoRetenido;
        private IACuentaTercercosService _aCuentaTercercosService;
        private IInstitucionesEducativasPrivadasService _institucionesEducativasPrivadasService;
        private IConceptoPorCuentaTerceroService _conceptoPorCuentaTerceroService;
        /// <summary>
        /// Policy source and its settings, used only by the synchronous add to wrap the repository
        /// insert.
        /// </summary>
        private ITimeoutException _timeoutExceptionPolly;
        private ConfiguracionPolly _configuracionPolly;
        private ICuentaPredialService _cuentaPredialService;
        #endregion Campos

        #region Constructor

        /// <summary>
        /// Only the connection and configuration are required; each service left null is built from
        /// them. The property-account service receives the raw connection, while the others get the
        /// result of ConexionDbUtils.validarConexion. The policy objects are always created here
        /// and cannot be injected.
        /// </summary>
        public ConceptoService(IDbConnection connection,
            Configuracion configuracion,
            IConceptosRepository conceptosRepository = null,
            IConceptoTrasladadoService conceptoTrasladado = null,
            IConceptoRetenidoService conceptoRetenido = null,
            IConceptoPorCuentaTerceroService conceptoPorCuentaTerceroService = null,
            IACuentaTercercosService aCuentaTerceroService = null,
            IInstitucionesEducativasPrivadasService institucionesEducativasPrivadasService = null,
            ICuentaPredialService cuentaPredialService = null
            )
        {
            {
                _conceptosRepository = conceptosRepository ?? new ConceptosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
                _conceptoTrasladado = conceptoTrasladado ?? new ConceptoTrasladadoService(ConexionDbUtils.validarConexion(connection), configuracion);
                _conceptoRetenido = conceptoRetenido ?? new ConceptoRetenidoService(ConexionDbUtils.validarConexion(connection), configuracion);

                _conceptoPorCuentaTerceroService = conceptoPorCuentaTerceroService ?? new ConceptoPorCuentaTerceroService(ConexionDbUtils.validarConexion(connection), configuracion);
                _aCuentaTercercosService = aCuentaTerceroService ?? new ACuentaTercercosService(ConexionDbUtils.validarConexion(connection), configuracion);
                _institucionesEducativasPrivadasService = institucionesEducativasPrivadasService ?? new InstitucionesEducativasPrivadasService(ConexionDbUtils.validarConexion(connection), configuracion);
                _cuentaPredialService = cuentaPredialService ?? new CuentaPredialService(connection, configuracion);
                _timeoutExceptionPolly = new TimeoutExceptionPolicy();
                _configuracionPolly = new ConfiguracionPolly();
            }
        }

        #endregion Constructor

        public bool update(ConceptoModel value)
        {
            // The model is mapped to an entity first, and the repository's boolean result is
            // returned unchanged.
            Concepto objeto = value.MapingModelToEntities();
            return _conceptosRepository.update(objeto);
        }

        /// <summary>
        /// Returns the id from the repository insert, or 0 when the UUID is null or when the insert
        /// or policy fails. Failures are logged with the UUID and never rethrown.
        /// </summary>
        public int add(Concepto value)
        {

            int id = 0;
            string uuid = "";

            PolicyResult<int> policyResult = null;


            try
            {
                if (value.UUID != null)
                {
                    uuid = value.UUID;

                    // ExecuteAndCapture does not throw; the repository call's exception and result
                    // are carried in policyResult and checked below.
                    policyResult = _timeoutExceptionPolly.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _conceptosRepository.add(value));

                }

                // A captured failure is rethrown so the catch block logs it together with the
                // UUID.
                if (policyResult.Outcome.Equals(OutcomeType.Failure) && policyResult.FinalException != null)
                {
                    throw policyResult.FinalException;
                }

                id = policyResult.Result;
            }
            catch (Exception e)
            {
                LoggerService.LogError(" UUID = " + uuid + " | " + e.Message + " ", TipoLog.LOG_INFO);
            }

            return id;
        }

        /// <summary>
        /// Same contract as add, returning 0 on a null UUID or on an exception, but the repository
        /// insert is awaited directly without the Polly policy.
        /// </summary>
        public async Task<int> addAsync(Concepto value)
        {
            int id = 0;

            string uuid = "";

            try
            {
                if (value.UUID != null)
                {
                    uuid = value.UUID;
                    id = await _conceptosRepository.addAsync(value);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(" UUID = " + uuid + " | " + ex.Message + " ", TipoLog.LOG_INFO);
            }

            return id;
        }

        public bool delete(string Value)
        {
            return _conceptosRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _conceptosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }


        /// <summary>
        /// Children are deleted in a fixed order, with the concept rows last. Each call overwrites
        /// estatus, so the returned value is the result of deleteWhereProcedencia alone.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool estatus = false;

            estatus = _conceptoPorCuentaTerceroService.deleteByProcedencia(procedencia);
            estatus = _aCuentaTercercosService.deleteByProcedencia(procedencia);
            estatus = _cuentaPredialService.deleteByProcedencia(procedencia);
            estatus = _institucionesEducativasPrivadasService.deleteByProcedencia(procedencia);
            estatus = _conceptoTrasladado.deleteByProcedencia(procedencia);
            estatus = _conceptoRetenido.deleteByProcedencia(procedencia);
            estatus = _conceptosRepository.deleteWhereProcedencia(procedencia);
            return estatus;
        }

        /// <summary>
        /// Same child-first order as deleteByProcedencia, though property accounts go before
        /// withheld and transferred taxes here; only the concept repository's result is returned.
        /// </summary>
        public bool deleteAll()
        {
            _conceptoPorCuentaTerceroService.deleteAll();
            _aCuentaTercercosService.deleteAll();
            _institucionesEducativasPrivadasService.deleteAll();
            _cuentaPredialService.deleteAll();
            _conceptoRetenido.deleteAll();
            _conceptoTrasladado.deleteAll();
            return _conceptosRepository.deleteAll();
        }

        public ConceptoModel get(string Id)
        {

            // The repository result is mapped directly to a model.
            Concepto concepto = _conceptosRepository.findOne(Id);

            return concepto.MapingEntitiesToModel();
        }

        /// <summary>
        /// Returns null when the repository returns null. Otherwise each concept is looked up by
        /// UUID, its IdGuidConcepto and procedencia to fetch its withheld and transferred taxes.
        /// </summary>
        public IEnumerable<ConceptoModel> getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            IEnumerable<ConceptoModel> conceptoModelList = null;

            IEnumerable<Concepto> ConceptoEntitiesList = _conceptosRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            if (ConceptoEntitiesList != null)
            {

                conceptoModelList = ConceptoEntitiesList.MapingIEnumerableEntitiesToModel();

                foreach (ConceptoModel conceptoModel in conceptoModelList)
                {

                    List<ConceptoImpuestoRetenidoModel> conceptoImpuestoRetenidoModel_List = _conceptoRetenido.getListWhereUUIDAndIdConceptoAndTipoProcedencia(uuid, conceptoModel.IdGuidConcepto, procedencia);

                    // An empty tax list leaves the model's property as the mapper set it rather
                    // than replacing it with an empty list.
                    if (conceptoImpuestoRetenidoModel_List.Count > 0)
                    {
                        conceptoModel.ConceptoImpuestosRetenidos = conceptoImpuestoRetenidoModel_List;
                    }

                    #region -- Comentario - IMPUESTOS TRASLADADOS ---

                    List<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModelsList = _conceptoTrasladado.getListWhereUUIDAndIdConceptoAndTipoProcedencia(uuid, conceptoModel.IdGuidConcepto, procedencia);

                    if (conceptoImpuestoTrasladadoModelsList.Count > 0)
                    {
                        conceptoModel.ConceptoImpuestosTrasladados = conceptoImpuestoTrasladadoModelsList;
                    }
                    #endregion
                }

            }

            return conceptoModelList;
        }


        public IEnumerable<ConceptoModel> getAll()
        {
            IEnumerable<Concepto> listConceptosEntities = _conceptosRepository.findAll();

            return listConceptosEntities.MapingIEnumerableEntitiesToModel();
        }


        /// <summary>
        /// Inner join, so concepts whose UUID matches no comprobante are dropped. A concept that
        /// matches two comprobantes appears twice in the list. Both entries are the same object, so
        /// after the ForEach both carry the second comprobante as Listado.
        /// </summary>
        public IEnumerable<ConceptoModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, TipoProcedencia tipoProcedencia)
        {
            List<ConceptoModel> conceptoModelList = null;

            // The procedencia string from parceTipoProcedenciaToStringnumero drives both the
            // repository query and the Where filter.
            var result = getAllProcedenciaCFDI(tipoProcedencia.parceTipoProcedenciaToStringnumero())
                    .Join(comprobanteModel,
                    conceptos => conceptos.UUID,
                    comprobanteListaddo => comprobanteListaddo.UUID,
                    (conceptos, comprobanteListaddo) => new
                    {
                        conceptos,
                        comprobanteListaddo
                    })
                    .Where(c => c.conceptos.Procedencia == tipoProcedencia.parceTipoProcedenciaToStringnumero())
                    .Select(c => new
                    {
                        ConceptoModel = c.conceptos,
                        ComprobanteListado = c.comprobanteListaddo
                    })
                    .ToList();




            if (result != null)
            {
                // Attaches the matching comprobante to each concept in place, since ConceptoModel
                // is the same object that the query yielded.
                result.ForEach(item => item.ConceptoModel.Listado = item.ComprobanteListado);

                conceptoModelList = result.Select(i => i.ConceptoModel).ToList();


                result = null;
            }

            return conceptoModelList;
        }


        /// <summary>
        /// Returns null when the third-party lookup returns null. Otherwise concepts must match
        /// both a comprobante and a third-party record by UUID to survive the two inner joins.
        /// </summary>
        public IEnumerable<ConceptoModel> getAllWhereListUUIDAndTipoProcedenciaJoinCuentaTerceros(IEnumerable<ComprobanteModel> comprobanteModel, TipoProcedencia tipoProcedencia)
        {
            IEnumerable<ConceptoModel> conceptoModelList = null;

            IEnumerable<PorCuentaTerceroModel> terceroModelList = getAllProcedenciaCFDICuentaTercero(tipoProcedencia.parceTipoProcedenciaToStringnumero());

            IEnumerable<ConceptoModel> conceptoModels = getAllProcedenciaCFDI(tipoProcedencia.parceTipoProcedenciaToStringnumero());
            if (terceroModelList != null)
            {
                var result = conceptoModels
                            .Join(comprobanteModel,
                            conceptos => conceptos.UUID,
                            comprobanteListaddo => comprobanteListaddo.UUID,
                            (conceptos, comprobanteListaddo) => new
                            {
                                conceptos,
                                comprobanteListaddo
                            })
                            .Join(terceroModelList, c => c.conceptos.UUID,
                            terceroListaddo => terceroListaddo.UUID,
                            (c, terceroListaddo) => new
                            {
                                c,
                                terceroListaddo
                            })
                            .Where(c => c.c.conceptos.Procedencia == tipoProcedencia.parceTipoProcedenciaToStringnumero()
                            || c.c.conceptos.UUID == c.c.comprobanteListaddo.UUID)
                            .Select(c => new
                            {
                                ConceptoModel = c.c.conceptos,
                                ComprobanteListado = c.c.comprobanteListaddo,
                                TerceroListaddo = c.terceroListaddo
                            })
                            .ToList();

                if (result != null)
                {
                    // Assignments run in list order, so a concept paired several times keeps the
                    // values from its last pair.
                    result.ForEach(item => item.ConceptoModel.Listado = item.ComprobanteListado);

                    result.ForEach(item => item.ConceptoModel.PorCuentaTerceroModel = item.TerceroListaddo);

                    // Example: concept X with UUID A, one comprobante A and two third-party
                    // records for A gives two pairs. X ends with the second record, and the
                    // GroupBy below keeps one entry for X.
                    conceptoModelList = result.Select(i => i.ConceptoModel);

                    // Deduplicates by IdGuidConcepto, keeping the first occurrence. Because each
                    // duplicate is the same object, the choice does not change the attached
                    // values. The query is deferred and runs over the already materialized list
                    // when the caller enumerates.
                    conceptoModelList = conceptoModelList
                        .GroupBy(x => x.IdGuidConcepto)
                        .Select(y => y.First());


                    result = null;
                    terceroModelList = null;

                }
            }
            return conceptoModelList;
        }


        /// <summary>
        /// Shared source of concepts for both join methods; the repository filters by the
        /// procedencia string.
        /// </summary>
        public IEnumerable<ConceptoModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<Concepto> ConceptoEntitiesList = _conceptosRepository.findAllProcedencia(procedencia);

            return ConceptoEntitiesList.MapingIEnumerableEntitiesToModel();
        }


        /// <summary>
        /// Delegates to the third-party service.
        /// </summary>
        public IEnumerable<PorCuentaTerceroModel> getAllProcedenciaCFDICuentaTercero(string procedencia)
        {
            return _conceptoPorCuentaTerceroService.getAllProcedenciaCFDI(procedencia);
        }
    }
}
