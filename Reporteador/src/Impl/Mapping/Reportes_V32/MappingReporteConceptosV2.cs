/*
 * Builds the parameter set for the CFDI 3.2 concepts report. It loads the concept rows for a given
 * list of comprobantes and procedencia type, then pairs each concept with its comprobante, with
 * emisor, receptor and timbre fiscal data attached. The constructor wires four adapters to the
 * same connection, configuration, procedencia type and search parameters. get loads the concepts,
 * rejects an empty result and hands off to getQuick, which calls loadAll on every adapter before
 * looking up each concept's UUID. The adaptar methods route each lookup to the adapter's quick or
 * slow call, and Dispose releases the adapters and lists.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.Servicio;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Mapping;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Mapping.Reportes_V32
{
    /// <summary>
    /// get stores the extracted concepts in _conceptos, which getQuick and getLSlow read and
    /// Dispose clears, so get must run before either builder method.
    /// </summary>
    public class MappingReporteConceptosV2 : IMappingReporte, IDisposable
    {
        /// <summary>
        /// Shared by the concept service and all four adapters; this class only passes it on and
        /// never opens or closes it.
        /// </summary>
        private readonly IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// The comprobantes handed unchanged to the concept service when the concepts are
        /// extracted; Dispose drops the reference.
        /// </summary>
        private IEnumerable<ComprobanteModel> _comprobantes;
        /// <summary>
        /// Procedencia type given to the concept service and to every adapter, so all lookups in
        /// one run use the same value.
        /// </summary>
        private TipoProcedencia _TipoProcedencia;

        //Adapters
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;

        //Listados
        private IEnumerable<ConceptoModel> _conceptos;
        private readonly Configuracion configuracion;
        private int _totalCFDIs = 0;

        /// <summary>
        /// Stores the inputs and creates the four adapters up front, each with the same connection,
        /// configuration, procedencia type and search parameters; comprobanteFactory defaults to
        /// null and is only stored.
        /// </summary>
        public MappingReporteConceptosV2(IDbConnection connection,
            IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia,
            int totalCFDIS,
            Configuracion configuracion,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IProcedenciaFactory comprobanteFactory = null)
        {
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _comprobantes = comprobantes;
            _totalCFDIs = totalCFDIS;
            this.configuracion = configuracion;
            _comprobanteAdapter = new ComprobanteAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _emisor = new EmisorAdapter(_connection,configuracion,_TipoProcedencia,parametrosBusquedaSQL);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
        }

        /// <summary>
        /// Returns an empty builder, with ParametrosReporteConceptos never set, when the concept
        /// service returns null; throws when it returns an empty sequence; otherwise the builder
        /// from getQuick replaces the one created here. Example: 3 concepts give a builder holding
        /// 3 entries.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            //Recupera los conceptos y arma parametros builder
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            try
            {
                // Must run before getQuick, which reads _conceptos from the field rather than
                // taking the list as an argument.
                _conceptos = this.extraerConceptos();
                if (_conceptos != null)
                {
                    int totalRegistros = _conceptos.Count();
                    if (totalRegistros <= 0)
                    {
                        // Zero rows is an error, not an empty report, so callers get this message
                        // instead of a blank result.
                        throw new Exception("No se encontró información para generar el reporte de conceptos 3.2");
                    }

                    parametrosReporteBuilder = this.getQuick();
                }
            }
            catch (Exception ex)
            {
                // Rethrows the same exception with its original stack trace, so callers see the
                // failure exactly as raised.
                throw;
            }
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Calls loadAll once on each of the four adapters, then builds one
        /// ParametrosReporteConceptos per concept in the order of _conceptos, pairing the concept
        /// with the comprobante found for its UUID.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            try
            {
                if (_conceptos != null)
                {
                    //Obtiene total de registros a extraer
                    int totalRegistros = _conceptos.Count();
                    if (totalRegistros <= 0)
                    {
                        throw new Exception("Sin información para generar el reporte");
                    }

                    // The same message is written twice, once with the default log target and once
                    // with TipoLog.LOG_CONSOLE.
                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte de conceptos v32, total {totalRegistros}");
                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte de conceptos v32, total {totalRegistros}", TipoLog.LOG_CONSOLE);

                    // Cargar datos en modo batch (queries bulk)
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    //Recorre cada concepto - Consulta rápida desde dictionaries en memoria
                    List<ParametrosReporteConceptos> listaparametrosReporteConceptos = new List<ParametrosReporteConceptos>();
                    // Concepts sharing a UUID each make their own four lookups, so two concepts
                    // from one comprobante produce two entries built from the same UUID.
                    foreach (var item in _conceptos)
                    {
                        ParametrosReporteConceptos parametroconceptos = new ParametrosReporteConceptos();
                        // Fallback when the comprobante lookup returns null, so the emisor,
                        // receptor and timbre still have an object to attach to and every entry
                        // carries a Comprobante.
                        ComprobanteModel comprobanteModel = new ComprobanteModel();
                        string uuid = item.UUID;

                        // Consultas rapidas - Desde dictionaries en memoria
                        ComprobanteModel comprobante = this.adaptarComprobante(uuid, true);
                        EmisorModel emisorModel = this.adaptarEmisor(uuid, true);
                        ReceptorModel receptorModel = this.adaptarReceptor(uuid, true);
                        TimbreFiscalModel timbreFiscalModel = this.adaptarTimbreFiscal(uuid, true);

                        // When found, the adapter's own object is used, and the assignments below
                        // set Emisor, Receptor and TimbreFiscal directly on it.
                        if (comprobante != null)
                        {
                            comprobanteModel = comprobante;
                        }
                        //Emisor
                        if (emisorModel != null)
                        {
                            // A null lookup leaves the property as it already is on the
                            // comprobante rather than clearing it; the receptor and timbre checks
                            // below behave the same way.
                            comprobanteModel.Emisor = emisorModel;
                        }

                        if (receptorModel != null)
                        {
                            comprobanteModel.Receptor = receptorModel;
                        }

                        if (timbreFiscalModel != null)
                        {
                            comprobanteModel.TimbreFiscal = timbreFiscalModel;
                        }

                        // Each entry keeps the concept object from _conceptos itself alongside its
                        // comprobante.
                        parametroconceptos.Comprobante = comprobanteModel;
                        parametroconceptos.Concepto = item;
                        //Añade objeto a lista
                        listaparametrosReporteConceptos.Add(parametroconceptos);
                    }

                    //Añade lista de objetos a builder
                    parametrosReporteBuilder.ParametrosReporteConceptos = listaparametrosReporteConceptos;
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de conceptos v32");
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de conceptos v32", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Builds the same entries as getQuick, but makes no loadAll calls and resolves every
        /// lookup through the adapters' extraerSlow, one UUID at a time.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            try
            {
                if (_conceptos != null)
                {
                    //Obtiene total de registros a extraer
                    int totalRegistros = _conceptos.Count();
                    if (totalRegistros <= 0)
                    {
                        throw new Exception("Sin información para generar el reporte");
                    }

                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte de conceptos v32, total {totalRegistros}");
                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte de conceptos v32, total {totalRegistros}", TipoLog.LOG_CONSOLE);

                    //Recorre cada concepto
                    List<ParametrosReporteConceptos> listaparametrosReporteConceptos = new List<ParametrosReporteConceptos>();
                    foreach (var item in _conceptos)
                    {
                        ParametrosReporteConceptos parametroconceptos = new ParametrosReporteConceptos();
                        ComprobanteModel comprobanteModel = new ComprobanteModel();
                        string uuid = item.UUID;
                        //Consultas lentas
                        ComprobanteModel comprobante = this.adaptarComprobante(uuid, false);
                        EmisorModel emisorModel = this.adaptarEmisor(uuid, false);
                        ReceptorModel receptorModel = this.adaptarReceptor(uuid, false);
                        TimbreFiscalModel timbreFiscalModel = this.adaptarTimbreFiscal(uuid, false);

                        if (comprobante != null)
                        {
                            comprobanteModel = comprobante;
                        }
                        //Emisor
                        if (emisorModel != null)
                        {
                            comprobanteModel.Emisor = emisorModel;
                        }

                        if (receptorModel != null)
                        {
                            comprobanteModel.Receptor = receptorModel;
                        }

                        if (timbreFiscalModel != null)
                        {
                            comprobanteModel.TimbreFiscal = timbreFiscalModel;
                        }

                        parametroconceptos.Comprobante = comprobanteModel;
                        parametroconceptos.Concepto = item;
                        //Añade objeto a lista
                        listaparametrosReporteConceptos.Add(parametroconceptos);
                    }

                    //Añade lista de objetos a builder
                    parametrosReporteBuilder.ParametrosReporteConceptos = listaparametrosReporteConceptos;
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de conceptos v32");
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de conceptos v32", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Extrae la información de los conceptos
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ConceptoModel> extraerConceptos()
        {
            // A new ConceptoService is built on each call with the shared connection and
            // configuration; the query receives the full comprobante list and the procedencia type
            // given to the constructor.
            IConceptoService conceptoService = new ConceptoService(_connection, configuracion);
            return conceptoService.getAllWhereListUUIDAndTipoProcedencia(this._comprobantes, this._TipoProcedencia);
        }

        /// <summary>
        /// isQuick true calls extraerQuick and false calls extraerSlow; the builder loops check the
        /// result for null before using it. The emisor, receptor and timbre methods below follow
        /// the same pattern.
        /// </summary>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel comprobanteModel = null;
            if (isQuick)
            {
                comprobanteModel = this._comprobanteAdapter.extraerQuick(uuid);
            }
            else
            {
                comprobanteModel = this._comprobanteAdapter.extraerSlow(uuid);
            }
            return comprobanteModel;
        }

        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel model = null;
            if (isQuick)
            {
                model = this._emisor.extraerQuick(uuid);
            }
            else
            {
                model = this._emisor.extraerSlow(uuid);
            }
            return model;
        }

        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            ReceptorModel model = null;
            if (isQuick)
            {
                model = this._receptor.extraerQuick(uuid);
            }
            else
            {
                model = this._receptor.extraerSlow(uuid);
            }
            return model;
        }

        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel model = null;
            if (isQuick)
            {
                model = this._timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                model = this._timbreFiscal.extraerSlow(uuid);
            }
            return model;
        }

        /// <summary>
        /// Each adapter is disposed and its field set to null, so a second Dispose call skips those
        /// steps; after Dispose the adaptar methods have no adapter left to call.
        /// </summary>
        public void Dispose()
        {
            // Liberar listas temporales
            if (_conceptos != null)
            {
                _conceptos.ToList().Clear();
                // Nulling the field lets the null check skip this step on a repeated call.
                _conceptos = null;
            }

            // Liberar adaptadores
            if (_comprobanteAdapter != null)
            {
                _comprobanteAdapter.Dispose();
                _comprobanteAdapter = null;
            }
            if (_emisor != null)
            {
                _emisor.Dispose();
                _emisor = null;
            }
            if (_receptor != null)
            {
                _receptor.Dispose();
                _receptor = null;
            }
            if (_timbreFiscal != null)
            {
                _timbreFiscal.Dispose();
                _timbreFiscal = null;
            }

            // Liberar comprobantes
            if (_comprobantes != null)
            {
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }

            // Forzar garbage collection para mejorar liberación de memoria
            System.GC.WaitForPendingFinalizers();
            // Waits for pending finalizers, then forces a blocking collection of generation 2 and
            // all younger generations.
            System.GC.Collect(2);
        }
    }
}
