/*
 * Builds the parameter set for the nómina 1.1 report on CFDI 3.2. It loads the nómina records tied
 * to a list of comprobantes and pairs each with its comprobante, emisor, receptor and timbre
 * fiscal, plus its percepciones, horas extra, deducciones and incapacidades. get loads the nóminas
 * into a field and hands off to getQuick, which calls loadAll on the four comprobante-side
 * adapters and then looks up each record by UUID. The four nómina-side adapters are queried per
 * record by nómina id and UUID. The nómina key type given to the constructor goes to the
 * percepción and deducción lookups and onto the builder, and Dispose releases all eight adapters
 * and both lists.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_1;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Nomina._11;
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
    /// get must run before getQuick or getLSlow, since both read the _nominas field it fills;
    /// Dispose clears that field and every adapter.
    /// </summary>
    public class MappingReporteNomina11V2: IMappingReporte, IDisposable
    {
        /// <summary>
        /// Shared by the nómina service and all eight adapters; this class only passes it on.
        /// </summary>
        private IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// The comprobantes handed unchanged to the nómina service when the records are extracted.
        /// </summary>
        private IEnumerable<ComprobanteModel> _comprobantes;
        /// <summary>
        /// Procedencia type given to the nómina service and to all eight adapters, so every lookup
        /// in a run uses the same value.
        /// </summary>
        private TipoProcedencia _TipoProcedencia;

        //Adapters
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        /// <summary>
        /// The four nómina-side adapters are built without the search parameters and get no loadAll
        /// call here; both builder methods query them through extraer.
        /// </summary>
        private PercepcionAdapter _percepcionAdapter;
        private HorasExtrasAdapter _horasExtrasAdapter;
        private DeduccionAdapter _deduccionAdapter;
        private IncapacidadesAdapter _incapacidadesAdapter;

        //Clave nomina
        private TipoclaveNomina _tipoclaveNomina;

        //Listados
        private IEnumerable<NominaModel> _nominas;
        /// <summary>
        /// Passed to the nómina service and to every adapter.
        /// </summary>
        private readonly Configuracion configuracion;
        private int _totalCFDIs = 0;

        /// <summary>
        /// Stores the inputs and creates all eight adapters. The comprobante-side adapters take the
        /// search parameters; the nómina-side ones take connection, procedencia type and
        /// configuration in that order. comprobanteFactory defaults to null and is only stored.
        /// </summary>
        public MappingReporteNomina11V2(IDbConnection connection,
            IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia,
            TipoclaveNomina tipoclaveNomina,
            int totalCFDIs,
            Configuracion configuracion,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IProcedenciaFactory comprobanteFactory = null)
        {
            _comprobantes = comprobantes;
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _tipoclaveNomina = tipoclaveNomina;
            _totalCFDIs = totalCFDIs;
            this.configuracion = configuracion;

            //Adapters
            this._comprobanteAdapter = new ComprobanteAdapter(connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            this._emisor = new EmisorAdapter(connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            this._receptor = new ReceptorAdapter(connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            this._timbreFiscal = new TimbreFiscalAdapter(connection, configuracion, _TipoProcedencia,  parametrosBusquedaSQL);
            this._percepcionAdapter = new PercepcionAdapter(connection, _TipoProcedencia, configuracion);
            this._horasExtrasAdapter = new HorasExtrasAdapter(connection, _TipoProcedencia, configuracion);
            this._deduccionAdapter = new DeduccionAdapter(connection, _TipoProcedencia, configuracion);
            this._incapacidadesAdapter = new IncapacidadesAdapter(connection, _TipoProcedencia, configuracion);
        }
        /// <summary>
        /// Returns an empty builder, with neither ParametrosReporteNomina nor TipoclaveNomina set,
        /// when the service returns null; throws on an empty result; otherwise returns the builder
        /// made by getQuick.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            //Recupera las nóminas y arma parametros builder
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            try
            {
                // Stored in the field because getQuick reads _nominas instead of taking the list
                // as an argument.
                _nominas = this.extraerNomina();
                if (_nominas != null)
                {
                    int totalRegistros = _nominas.Count();
                    if (totalRegistros <= 0)
                    {
                        // An empty result is an error, so the caller gets this message rather than
                        // an empty report.
                        throw new Exception("No se encontró información para generar el reporte de nómina 1.1  v3.2");
                    }

                    parametrosReporteBuilder = this.getQuick();
                }
            }
            catch (Exception ex)
            {
                // Rethrows the same exception, keeping its original stack trace.
                throw;
            }
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Produces one ParametrosReporteNomina per record, in the order of _nominas. For example,
        /// two nóminas give two entries, each with one comprobante lookup per comprobante-side
        /// adapter and four nómina-detail lookups, and TipoclaveNomina is set once on the builder.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            //1. Añadir Complementos nómina
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            try
            {
                if (_nominas != null)
                {
                    //Obtiene total de registros a extraer
                    int totalRegistros = _nominas.Count();
                    if (totalRegistros <= 0)
                    {
                        throw new Exception("Sin información para generar el reporte de nómina 1.1 v3.2");
                    }

                    // Written once to the default log target and once to the console target.
                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte nómina 11 v32, total {totalRegistros}");
                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte nómina 11 v32, total {totalRegistros}", TipoLog.LOG_CONSOLE);

                    // Cargar datos en modo batch (queries bulk) - Antes del loop
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    //Recorre cada nomina - Consulta rápida desde dictionaries en memoria
                    List<ParametrosReporteNomina> listaparametrosReporteNomina = new List<ParametrosReporteNomina>();

                    // Each record supplies two keys: UUID for the comprobante, emisor, receptor
                    // and timbre lookups, and IdGuidNomina together with UUID for the nómina
                    // detail lookups.
                    foreach (var item in _nominas)
                    {
                        string uuid = item.UUID;
                        string idGuidNomina = item.IdGuidNomina;
                        ParametrosReporteNomina parametrosReporteNomina = new ParametrosReporteNomina();
                        // Fallback when the comprobante lookup returns null, so emisor, receptor
                        // and timbre still have an object to attach to and the entry always
                        // carries a Comprobante.
                        ComprobanteModel comprobanteModel = new ComprobanteModel();

                        // Consultas rapidas - Desde dictionaries en memoria
                        ComprobanteModel comprobante = this.adaptarComprobante(uuid, true);
                        EmisorModel emisorModel = this.adaptarEmisor(uuid, true);
                        ReceptorModel receptorModel = this.adaptarReceptor(uuid, true);
                        TimbreFiscalModel timbreFiscalModel = this.adaptarTimbreFiscal(uuid, true);

                        // When found, the adapter's object itself receives the Emisor, Receptor
                        // and TimbreFiscal assignments below.
                        if (comprobante != null)
                        {
                            comprobanteModel = comprobante;
                        }
                        //Emisor
                        if (emisorModel != null)
                        {
                            // A null lookup leaves the existing value on the comprobante rather
                            // than clearing it; the receptor and timbre checks behave the same
                            // way.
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

                        parametrosReporteNomina.Comprobante = comprobanteModel;

                        // Consultas rapidas - Desde dictionaries en memoria
                        List<PercepcionModel> percepcionModels = this.adapterPercepciones(idGuidNomina, uuid);
                        List<HorasExtraModel> horasExtraModels = this.adapterHorasExtras(idGuidNomina, uuid);
                        List<DeduccionModel> deduccionModels = this.adapterDeduccion(idGuidNomina, uuid);
                        List<IncapacidadModel> incapacidadModels = this.adapterIncapacidades(idGuidNomina,uuid);

                        // The record itself is stored, not a copy, so the list assignments below
                        // change the object taken from _nominas.
                        parametrosReporteNomina.Nomina11 = item;

                        // A null list leaves the record's existing value in place instead of
                        // clearing it.
                        if (percepcionModels != null)
                        {
                            // Requires item.Percepciones to be non-null whenever a list comes
                            // back, because the list is set on its inner Percepciones property.
                            parametrosReporteNomina.Nomina11.Percepciones.Percepciones = percepcionModels;
                        }
                        if (horasExtraModels != null)
                        {
                            parametrosReporteNomina.Nomina11.HorasExtras = horasExtraModels;
                        }
                        if (deduccionModels != null)
                        {
                            // Requires item.Deducciones to be non-null whenever a list comes back,
                            // for the same reason as percepciones.
                            parametrosReporteNomina.Nomina11.Deducciones.Deducciones = deduccionModels;
                        }
                        if (incapacidadModels != null)
                        {
                            parametrosReporteNomina.Nomina11.Incapacidades = incapacidadModels;
                        }
                        //Añade objeto a lista
                        listaparametrosReporteNomina.Add(parametrosReporteNomina);
                    }
                    //Añade lista de objetos a builder
                    parametrosReporteBuilder.ParametrosReporteNomina = listaparametrosReporteNomina;
                    //Establece clave de nomina a parametros builder
                    parametrosReporteBuilder.TipoclaveNomina = this._tipoclaveNomina;
                    // Logged only after every record has been added and the builder filled.
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de nomina11 v32");
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de nomina11 v32", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Builds the same entries as getQuick, but makes no loadAll calls and uses extraerSlow for
        /// the comprobante, emisor, receptor and timbre lookups; the nómina detail lookups are the
        /// same calls in both methods.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            try
            {
                if (_nominas != null)
                {
                    //Obtiene total de registros a extraer
                    int totalRegistros = _nominas.Count();
                    if (totalRegistros <= 0)
                    {
                        throw new Exception("Sin información para generar el reporte de nómina 1.1 v3.2");
                    }

                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte nómina 11 v32, total {totalRegistros}");
                    Common.Loggin.LoggerService.LogInfo($"Recuperando información del reporte nómina 11 v32, total {totalRegistros}", TipoLog.LOG_CONSOLE);

                    //Recorre cada nomina
                    List<ParametrosReporteNomina> listaparametrosReporteNomina = new List<ParametrosReporteNomina>();

                    foreach (var item in _nominas)
                    {
                        string uuid = item.UUID;
                        string idGuidNomina = item.IdGuidNomina;
                        ParametrosReporteNomina parametrosReporteNomina = new ParametrosReporteNomina();
                        // Same fallback as in getQuick: a missing comprobante still yields an
                        // entry built around an empty model.
                        ComprobanteModel comprobanteModel = new ComprobanteModel();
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

                        parametrosReporteNomina.Comprobante = comprobanteModel;

                        // The detail lookups use IdGuidNomina and UUID from the current record, as
                        // in getQuick.
                        List<PercepcionModel> percepcionModels = this.adapterPercepciones(idGuidNomina, uuid);
                        List<HorasExtraModel> horasExtraModels = this.adapterHorasExtras(idGuidNomina, uuid);
                        List<DeduccionModel> deduccionModels = this.adapterDeduccion(idGuidNomina, uuid);
                        List<IncapacidadModel> incapacidadModels = this.adapterIncapacidades(idGuidNomina, uuid);

                        parametrosReporteNomina.Nomina11 = item;

                        if (percepcionModels != null)
                        {
                            // Same precondition as in getQuick: the record's Percepciones and
                            // Deducciones objects must exist before their inner lists are set.
                            parametrosReporteNomina.Nomina11.Percepciones.Percepciones = percepcionModels;
                        }
                        if (horasExtraModels != null)
                        {
                            parametrosReporteNomina.Nomina11.HorasExtras = horasExtraModels;
                        }
                        if (deduccionModels != null)
                        {
                            parametrosReporteNomina.Nomina11.Deducciones.Deducciones = deduccionModels;
                        }
                        if (incapacidadModels != null)
                        {
                            parametrosReporteNomina.Nomina11.Incapacidades = incapacidadModels;
                        }
                        //Añade objeto a lista
                        listaparametrosReporteNomina.Add(parametrosReporteNomina);
                    }
                    //Añade lista de objetos a builder
                    parametrosReporteBuilder.ParametrosReporteNomina = listaparametrosReporteNomina;
                    //Establece clave de nomina a parametros builder
                    parametrosReporteBuilder.TipoclaveNomina = this._tipoclaveNomina;
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de nomina11 v32");
                    Common.Loggin.LoggerService.LogInfo($"Término la recuperación de la información del reporte de nomina11 v32", TipoLog.LOG_CONSOLE);
                }


            }
            catch (Exception ex)
            {
                // Rethrows unchanged with the original stack trace.
                throw;
            }
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Builds a new Nomina11 NominaService on each call with the connection and configuration,
        /// passing null for the repository and for the percepciones, deducciones, horas extra and
        /// incapacidades services; the query receives the full comprobante list and the procedencia
        /// type.
        /// </summary>
        private IEnumerable<NominaModel> extraerNomina()
        {
            AccesoDatos.Contratos.Nomina.Nomina11.INominaRepository nominaRepository = null;
            Negocio.src.Contratos.Nomina.Nomina11.IPercepcionesService percepcionesService = null;
            Negocio.src.Contratos.Nomina.Nomina11.IDeduccionesService deduccionesService = null;
            Negocio.src.Contratos.Nomina.Nomina11.IHorasExtraService horasExtraService = null;
            Negocio.src.Contratos.Nomina.Nomina11.IIncapacidadesService incapacidadesService = null;
            Negocio.src.Contratos.Nomina.Nomina11.INominaService nominaService = new Negocio.src.Servicio.NominaService.Nomina11.NominaService(_connection,this.configuracion, nominaRepository, percepcionesService, deduccionesService, horasExtraService, incapacidadesService);
            return nominaService.getAllWhereListUUIDAndTipoProcedencia(this._comprobantes, this._TipoProcedencia);
        }

        /// <summary>
        /// Extrae el comprobante
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            // isQuick picks extraerQuick or extraerSlow; the builder loops check the result for
            // null before using it. The emisor, receptor and timbre methods below follow the same
            // pattern.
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

        /// <summary>
        /// Extra el emisor
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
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

        /// <summary>
        /// Extrae el receptor
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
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
        /// <summary>
        /// Extrae el timbre fiscal
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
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
        /// Passes the nómina key type from the constructor together with the nómina id and UUID;
        /// adapterDeduccion does the same, while horas extra and incapacidades are looked up by id
        /// and UUID alone.
        /// </summary>
        public List<PercepcionModel> adapterPercepciones(string idGuidNomina,string uuid)
        {
            return this._percepcionAdapter.extraer(idGuidNomina, uuid, this._tipoclaveNomina);
        }

        public List<HorasExtraModel> adapterHorasExtras(string idGuidNomina, string uuid)
        {
            // Unlike percepciones and deducciones, this lookup takes no nómina key type.
            return this._horasExtrasAdapter.extraer(idGuidNomina, uuid);
        }

        public List<DeduccionModel> adapterDeduccion(string idGuidNomina, string uuid)
        {
            return this._deduccionAdapter.extraer(idGuidNomina, uuid, this._tipoclaveNomina);
        }

        public List<IncapacidadModel> adapterIncapacidades(string idGuidNomina, string uuid)
        {
            return this._incapacidadesAdapter.extraer(idGuidNomina, uuid);
        }

        /// <summary>
        /// Each adapter is disposed and its field nulled, so a second call skips it. The
        /// comprobante-side adapters go first, then the comprobantes reference, then the four
        /// nómina-side adapters.
        /// </summary>
        public void Dispose()
        {
            // Liberar listas temporales
            if (_nominas != null)
            {
                _nominas.ToList().Clear();
                // Nulling the field lets the null check skip this step on a repeated call.
                _nominas = null;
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

            // The nómina-side adapters are released last, each guarded by its own null check like
            // the others.
            if (_percepcionAdapter != null)
            {
                _percepcionAdapter.Dispose();
                _percepcionAdapter = null;
            }
            if (_horasExtrasAdapter != null)
            {
                _horasExtrasAdapter.Dispose();
                _horasExtrasAdapter = null;
            }
            if (_deduccionAdapter != null)
            {
                _deduccionAdapter.Dispose();
                _deduccionAdapter = null;
            }
            if (_incapacidadesAdapter != null)
            {
                _incapacidadesAdapter.Dispose();
                _incapacidadesAdapter = null;
            }

            // Forzar garbage collection para mejorar liberación de memoria
            System.GC.WaitForPendingFinalizers();
            // Waits for pending finalizers, then forces a blocking collection of generation 2 and
            // all younger generations.
            System.GC.Collect(2);
        }
    }
}
