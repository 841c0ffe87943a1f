/*
 * Builds the data for a payments report ("pagos") covering every version, returning one
 * ParametrosReporteBuilder whose ParametrosReportePagos list gets one entry per report row. get()
 * first loads the payment groups for the given comprobantes and procedencia into _pagos. It then
 * picks a row or a column layout. Each layout walks every group, pulls its payments, taxes and
 * totals, and pulls each payment's related documents from a set of adapters. It attaches the
 * comprobante, emisor, receptor and timbre fiscal found by UUID. All adapters share the one
 * IDbConnection passed in, and Dispose releases them and forces a full garbage collection.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Pago;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Contratos.Pagos_;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Pagos;
using Reporteador.src.Impl.Adaptadores.Pagos.DocumentosRelacionados;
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

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos
{
    /// <summary>
    /// Implements IMappingReporte through get(), and IDisposable so that callers can release the
    /// adapters and cached lists once the report is built.
    /// </summary>
    public class FacadeReportePagosTodos : IMappingReporte, IDisposable
    {
        private IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// Input list of comprobantes; extraerPagos passes it whole to the payments service as the
        /// UUID filter.
        /// </summary>
        private IEnumerable<ComprobanteModel> _comprobantes;
        private TipoProcedencia _TipoProcedencia;
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private PagosAdapter _pagosAdapter;
        private TotalesAdapter _totalesAdapter;
        private ImpuestosAdapter _impuestoAdapter;
        private DocumentoRelacionadosAdapter _documentoRelacionadosAdapter;
        /// <summary>
        /// Payment groups loaded by get(); the getQuick* and getLSlow methods read it, so they only
        /// produce rows after get() has filled it.
        /// </summary>
        private IEnumerable<PagosModel> _pagos;
        private readonly Configuracion configuracion;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;
        /// <summary>
        /// Chooses the layout in getQuick: FILA yields one row per related document, COLUMNA one
        /// row per payment.
        /// </summary>
        private readonly TipoReporteColumnaFila _tipoReporteColumnaFila;
        private int _totalCFDIs = 0;

        /// <summary>
        /// Stores the inputs and builds all eight adapters eagerly, so every adapter exists before
        /// get() runs. Each adapter gets the same connection, configuration and procedencia.
        /// comprobanteFactory is optional and defaults to null.
        /// </summary>
        public FacadeReportePagosTodos(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFDIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, TipoReporteColumnaFila TipoReporteColumnaFila, IProcedenciaFactory comprobanteFactory = null)
        {
            this._comprobantes = comprobantes;
            this._connection = connection;
            this._TipoProcedencia = TipoProcedencia;
            this._listadoFactory = comprobanteFactory;
            this._totalCFDIs = totalCFDIS;
            this.configuracion = configuracion;
            this._parametrosBusquedaSQL = parametrosBusquedaSQL;
            this._tipoReporteColumnaFila = TipoReporteColumnaFila;

            // Only the comprobante, emisor, receptor and timbre fiscal adapters receive
            // parametrosBusquedaSQL; these are the four that later get loadAll and the quick/slow
            // extraction.
            this._comprobanteAdapter = new ComprobanteAdapter(connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);

            this._emisor = new EmisorAdapter(this._connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);

            this._receptor = new ReceptorAdapter(this._connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);

            this._timbreFiscal = new TimbreFiscalAdapter(this._connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);

            // The pagos, documentos relacionados, totales and impuestos adapters are built without
            // search parameters and are only queried by payment ids plus UUID.
            this._pagosAdapter = new PagosAdapter(this._connection, configuracion, _TipoProcedencia);

            this._documentoRelacionadosAdapter = new DocumentoRelacionadosAdapter(this._connection, configuracion, _TipoProcedencia);

            this._totalesAdapter = new TotalesAdapter(this._connection, configuracion, _TipoProcedencia);

            this._impuestoAdapter = new ImpuestosAdapter(this._connection, configuracion, _TipoProcedencia);
        }

        /// <summary>
        /// Entry point: loads _pagos, then builds the report in the configured layout. If the
        /// service returns null, the result is an empty builder and no exception is raised. If it
        /// returns an empty sequence, an exception is thrown instead.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder model = new ParametrosReporteBuilder();
            try
            {
                // Must run before getQuick, because every layout method reads _pagos rather than
                // querying for it.
                _pagos = extraerPagos();
                if (_pagos != null)
                {
                    // Count() enumerates the sequence; the layout methods call Count() again on
                    // the same _pagos.
                    int totalPagos = _pagos.Count();
                    if (totalPagos <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }

                    model = getQuick();
                }
            }
            catch (Exception e)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers see the service or adapter failure itself.
                throw;
            }
            return model;
        }

        /// <summary>
        /// Dispatches on _tipoReporteColumnaFila; any value other than FILA or COLUMNA ends in an
        /// exception before any adapter is loaded.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder model = new ParametrosReporteBuilder();

            switch (_tipoReporteColumnaFila)
            {
                case TipoReporteColumnaFila.FILA:
                    model = getQuickFila();
                    break;

                case TipoReporteColumnaFila.COLUMNA:
                    model = getQuickColumna();
                    break;

                default:
                    throw new Exception("Tipo de formato invalido");
            }

            return model;
        }

        /// <summary>
        /// Row layout: for each payment group, each payment and each related document, it adds one
        /// entry whose Pago carries that single document. For example, a group with 2 payments,
        /// having 3 and 1 related documents, yields 4 entries.
        /// </summary>
        private ParametrosReporteBuilder getQuickFila()
        {
            ParametrosReporteBuilder model = new ParametrosReporteBuilder();
            try
            {
                if (_pagos != null)
                {
                    int totalPagos = _pagos.Count();
                    if (totalPagos <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }

                    // Loads the four header adapters once before the loop; the loop then only uses
                    // their extraerQuick calls by UUID.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    int cont = 1;
                    foreach (var item in _pagos)
                    {
                        string uuid = item.UUID;
                        string IdGuidPagos = item.IdGuidPagos;

                        // Payments, payment taxes and totals are fetched once per group, keyed by
                        // both IdGuidPagos and UUID, and shared by every row built from that
                        // group.
                        IEnumerable<PagoModel> iPagoModels = adaptarPago(IdGuidPagos, uuid);

                        PagoImpuestoModel pagoImpuestoModel = adaptarPagoImpuestos(IdGuidPagos, uuid);

                        TotalesModel totalesModel = adaptarPagoTotales(IdGuidPagos, uuid);

                        // Logged once per group, before its payments are expanded, with the
                        // overall group count.
                        LoggerService.LogInfo("Recuperando información del reporte de pagos de todas las versiones  | Total " + totalPagos, TipoLog.LOG_INFO);

                        // Each PagoModel of the group becomes zero or more rows, depending on its
                        // related documents.
                        foreach (var iPagoModel in iPagoModels)
                        {
                            var comprobante = new ComprobanteModel();

                            // The four header lookups run once per payment, not once per group,
                            // even though the UUID is the same for all payments in a group.
                            ComprobanteModel comprobanteModel = adaptarComprobante(uuid);

                            EmisorModel emisorModel = adaptarEmisor(uuid);

                            ReceptorModel receptorModel = adaptarReceptor(uuid);

                            TimbreFiscalModel timbreFiscalModel = adaptarTimbreFiscal(uuid);

                            // When no comprobante is found, a fresh empty ComprobanteModel is used
                            // so that emisor, receptor and timbre can still be attached without a
                            // null reference.
                            if (comprobanteModel != null)
                                comprobante = comprobanteModel;

                            if (emisorModel != null)
                                comprobante.Emisor = emisorModel;

                            if (receptorModel != null)
                                comprobante.Receptor = receptorModel;

                            if (timbreFiscalModel != null)
                                comprobante.TimbreFiscal = timbreFiscalModel;

                            // Related documents are keyed by the individual payment's IdGuidPago,
                            // not by the group's IdGuidPagos.
                            IEnumerable<DocumentoRelacionadoModel> documentoRelacionadoModels = adaptarDocumentoRelacionado(iPagoModel.IdGuidPago, uuid);

                            // A null result adds no row for this payment, so a payment without
                            // related documents does not appear in the row layout.
                            if (documentoRelacionadoModels != null)
                            {
                                foreach (var documentoRelacionadoModel in documentoRelacionadoModels)
                                {
                                    ParametrosReportePagos parametrosReportePagos = new ParametrosReportePagos();

                                    // A new PagoModel is copied field by field for every document,
                                    // so each row holds its own DocumentoRelacionado. Setting it
                                    // on the shared iPagoModel would leave every row pointing at
                                    // the last document.
                                    PagoModel pagoModel = new PagoModel()
                                    {
                                        CuentaBeneficiaria = iPagoModel.CuentaBeneficiaria,
                                        CertificadoPago = iPagoModel.CertificadoPago,
                                        FechaPago = iPagoModel.FechaPago,
                                        CadenaPago = iPagoModel.CadenaPago,
                                        CuentaOrdenante = iPagoModel.CuentaOrdenante,
                                        FolioDocumento = iPagoModel.FolioDocumento,
                                        FormaPago = iPagoModel.FormaPago,
                                        ImportePagadoDocumento = iPagoModel.ImportePagadoDocumento,
                                        Impuestos = iPagoModel.Impuestos,
                                        Moneda = iPagoModel.Moneda,
                                        MonedaDocumento = iPagoModel.MonedaDocumento,
                                        Monto = iPagoModel.Monto,
                                        ImporteSaldoAnteriorDocumento = iPagoModel.ImporteSaldoAnteriorDocumento,
                                        ImporteSaldoInsolutoDocumento = iPagoModel.ImporteSaldoInsolutoDocumento,
                                        NumeroOperacion = iPagoModel.NumeroOperacion,
                                        NombreBancoOrdinarioExterior = iPagoModel.NombreBancoOrdinarioExterior,
                                        RFCEmisorCuentaBeneficiaria = iPagoModel.RFCEmisorCuentaBeneficiaria,
                                        NumeroParcialidadDocumento = iPagoModel.NumeroParcialidadDocumento,
                                        SelloPago = iPagoModel.SelloPago,
                                        MetodoPagoDocumento = iPagoModel.MetodoPagoDocumento,
                                        RFCEmisorCuentaOrdinaria = iPagoModel.RFCEmisorCuentaOrdinaria,
                                        Procedencia = iPagoModel.Procedencia,
                                        SerieDocumento = iPagoModel.SerieDocumento,
                                        TipoCambio = iPagoModel.TipoCambio,
                                        TipoCadenaPago = iPagoModel.TipoCadenaPago,
                                        TipoCambioDocumento = iPagoModel.TipoCambioDocumento,
                                        DocumentoRelacionado = documentoRelacionadoModel,
                                        IdGuidPago = iPagoModel.IdGuidPago,
                                        IdDocumento = iPagoModel.IdDocumento,
                                        IdGuidPagos = iPagoModel.IdGuidPagos,
                                        UUID = iPagoModel.UUID,
                                    };

                                    // All rows from the same payment share this one comprobante
                                    // instance together with the group's tax and totals objects.
                                    parametrosReportePagos.Comprobante = comprobante;

                                    parametrosReportePagos.Pago = pagoModel;

                                    parametrosReportePagos.Pago.ImpuestosPago = pagoImpuestoModel;

                                    // Besides the single DocumentoRelacionado, each row also
                                    // carries the full list of the payment's related documents.
                                    parametrosReportePagos.Pago.DocumentoRelacionados = documentoRelacionadoModels.ToList();

                                    parametrosReportePagos.Pago.Totales = totalesModel;

                                    model.ParametrosReportePagos.Add(parametrosReportePagos);
                                }
                            }

                            // cont starts at 1 and is increased before logging, so the progress
                            // message after the first payment reads 2; here it advances once per
                            // payment, not once per group.
                            cont++;
                            LoggerService.LogInfo(string.Format("Recuperando la información de la BD para el reporte: {0} - {1}", cont, totalPagos), TipoLog.LOG_INFO);
                        }
                    }

                    LoggerService.LogInfo("Término la recuperación de la información del reporte de pagos de todas las versiones", TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Término la recuperación de la información del reporte de pagos de todas las versiones", TipoLog.LOG_INFO);
                }
            }
            catch (Exception e)
            {
                throw;
            }

            return model;
        }

        /// <summary>
        /// Column layout: one entry per payment. The payment keeps the full list of related
        /// documents instead of being split into one row per document, so a group with 2 payments
        /// yields 2 entries whatever the document counts.
        /// </summary>
        private ParametrosReporteBuilder getQuickColumna()
        {
            ParametrosReporteBuilder model = new ParametrosReporteBuilder();

            try
            {
                if (_pagos != null)
                {
                    int totalPagos = _pagos.Count();
                    if (totalPagos <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }

                    // Same one-time loadAll of the header adapters as the row layout, needed
                    // before the extraerQuick lookups below.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    int cont = 1;

                    foreach (var item in _pagos)
                    {
                        string uuid = item.UUID;
                        string idGuidPagos = item.IdGuidPagos;

                        PagoImpuestoModel pagoImpuestoModel = adaptarPagoImpuestos(idGuidPagos, uuid);

                        IEnumerable<PagoModel> pagoModels = adaptarPago(idGuidPagos, uuid);

                        TotalesModel totalesModel = adaptarPagoTotales(idGuidPagos, uuid);

                        LoggerService.LogInfo("Recuperando información del reporte de pagos de todas las versiones | Total " + totalPagos, TipoLog.LOG_INFO);

                        foreach (var pagoModel in pagoModels)
                        {
                            ParametrosReportePagos parametros = new ParametrosReportePagos();

                            Common.src.Model.ComprobanteModel comprobante = new Common.src.Model.ComprobanteModel();

                            Common.src.Model.ComprobanteModel comprobanteModel = adaptarComprobante(uuid);

                            Common.src.Model.EmisorModel emisorModel = adaptarEmisor(uuid);

                            Common.src.Model.ReceptorModel receptorModel = adaptarReceptor(uuid);

                            Common.src.Model.TimbreFiscalModel fiscalModel = adaptarTimbreFiscal(uuid);

                            // Same fallback as the row layout: the adapter result replaces the
                            // empty comprobante only when it is not null.
                            if (comprobanteModel != null)
                                comprobante = comprobanteModel;

                            if (emisorModel != null)
                                comprobante.Emisor = emisorModel;

                            if (receptorModel != null)
                                comprobante.Receptor = receptorModel;

                            if (fiscalModel != null)
                                comprobante.TimbreFiscal = fiscalModel;

                            parametros.Comprobante = comprobante;

                            IEnumerable<Common.src.Model.Pago.DocumentoRelacionadoModel> documentoRelacionadoModels = adaptarDocumentoRelacionado(pagoModel.IdGuidPago, uuid);

                            // Unlike the row layout, the PagoModel returned by the adapter is used
                            // directly, so the assignments below change that object itself.
                            parametros.Pago = pagoModel;

                            // When no related documents are found, DocumentoRelacionados keeps
                            // whatever value the adapter gave, and the row is still added.
                            if (documentoRelacionadoModels != null)
                            {
                                parametros.Pago.DocumentoRelacionados = documentoRelacionadoModels.ToList();
                            }

                            parametros.Pago.ImpuestosPago = pagoImpuestoModel;

                            parametros.Pago.Totales = totalesModel;

                            model.ParametrosReportePagos.Add(parametros);
                        }

                        // Here cont advances once per group, after all its payments, so the
                        // progress message counts groups, not payments.
                        cont++;

                        LoggerService.LogInfo(string.Format("Recuperando la información de la BD para el reporte: {0} - {1}", cont, totalPagos), TipoLog.LOG_INFO);
                    }

                    LoggerService.LogInfo("Término la recuperación de la información del reporte de pagos de todas las versiones", TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Término la recuperación de la información del reporte de pagos de todas las versiones", TipoLog.LOG_INFO);
                }
            }
            catch (Exception e)
            {
                throw;
            }

            return model;
        }

        /// <summary>
        /// Same column-style output as getQuickColumna, but it fetches the header data with
        /// extraerSlow (isQuick false) per UUID. It calls no loadAll beforehand and keeps no
        /// progress counter.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder model = new ParametrosReporteBuilder();

            try
            {
                if (_pagos != null)
                {
                    int totalPagos = _pagos.Count();
                    if (totalPagos <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }

                    // No loadAll is done here; each header lookup below goes through the adapters'
                    // slow path for its UUID.
                    foreach (var item in _pagos)
                    {
                        string uuid = item.UUID;
                        string idGuidPagos = item.IdGuidPagos;

                        IEnumerable<PagoModel> pagoModels = adaptarPago(idGuidPagos, uuid);

                        PagoImpuestoModel pagoImpuestoModel = adaptarPagoImpuestos(idGuidPagos, uuid);

                        TotalesModel totalesModel = adaptarPagoTotales(idGuidPagos, uuid);

                        LoggerService.LogInfo("Recuperando información del reporte de pagos de todas las versiones, total " + totalPagos, TipoLog.LOG_INFO);

                        LoggerService.LogInfo("Recuperando información del reporte de pagos de todas las versiones, total " + totalPagos, TipoLog.LOG_INFO);

                        foreach (var pagoModel in pagoModels)
                        {
                            ParametrosReportePagos parametros = new ParametrosReportePagos();

                            Common.src.Model.ComprobanteModel comprobante = new Common.src.Model.ComprobanteModel();

                            // Passing false selects extraerSlow in each adaptar* helper.
                            Common.src.Model.ComprobanteModel comprobanteModel = adaptarComprobante(uuid, false);

                            Common.src.Model.EmisorModel emisorModel = adaptarEmisor(uuid, false);

                            Common.src.Model.ReceptorModel receptorModel = adaptarReceptor(uuid, false);

                            Common.src.Model.TimbreFiscalModel fiscalModel = adaptarTimbreFiscal(uuid, false);

                            if (comprobanteModel != null)
                                comprobante = comprobanteModel;

                            if (emisorModel != null)
                                comprobante.Emisor = emisorModel;

                            if (receptorModel != null)
                                comprobante.Receptor = receptorModel;

                            if (fiscalModel != null)
                                comprobante.TimbreFiscal = fiscalModel;

                            parametros.Comprobante = comprobante;

                            IEnumerable<Common.src.Model.Pago.DocumentoRelacionadoModel> documentoRelacionadoModels = adaptarDocumentoRelacionado(pagoModel.IdGuidPago, uuid);

                            parametros.Pago = pagoModel;

                            if (documentoRelacionadoModels != null)
                            {
                                parametros.Pago.DocumentoRelacionados = documentoRelacionadoModels.ToList();
                            }

                            parametros.Pago.ImpuestosPago = pagoImpuestoModel;

                            parametros.Pago.Totales = totalesModel;

                            model.ParametrosReportePagos.Add(parametros);
                        }
                    }

                    LoggerService.LogInfo("Término la recuperación de la información del reporte de pagos de todas las versiones", TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Término la recuperación de la información del reporte de pagos de todas las versiones", TipoLog.LOG_INFO);
                }
            }
            catch (Exception e)
            {
                throw;
            }

            return model;
        }

        /// <summary>
        /// Creates a new PagosService on the shared connection for each call. It asks it for every
        /// payment group matching the comprobantes' UUIDs and the procedencia, and returns the
        /// result as given, which may be null or empty.
        /// </summary>
        private IEnumerable<PagosModel> extraerPagos()
        {
            IPagosService pagosService = new PagosService(_connection, configuracion);

            IEnumerable<PagosModel> pagosModels = pagosService.getAllWhereListUUIDAndTipoProcedencia(_comprobantes, _TipoProcedencia);

            return pagosModels;
        }

        /// <summary>
        /// Thin wrapper: payments of one group, looked up by the group id and the comprobante UUID.
        /// </summary>
        private IEnumerable<PagoModel> adaptarPago(string idPagos, string uuid)
        {
            return this._pagosAdapter.extraer(idPagos, uuid);
        }

        private TotalesModel adaptarPagoTotales(string idPagos, string uuid)
        {
            return _totalesAdapter.extraer(idPagos, uuid);
        }

        private PagoImpuestoModel adaptarPagoImpuestos(string idPagos, string uuid)
        {
            return _impuestoAdapter.extraer(idPagos, uuid);
        }

        /// <summary>
        /// Related documents of a single payment, keyed by the payment's IdGuidPago and the
        /// comprobante UUID; callers treat a null result as no documents.
        /// </summary>
        private IEnumerable<DocumentoRelacionadoModel> adaptarDocumentoRelacionado(string idPago, string uuid)
        {
            return _documentoRelacionadosAdapter.extraer(idPago, uuid);
        }

        /// <summary>
        /// Returns the comprobante header for a UUID. isQuick (default true) picks extraerQuick,
        /// which the quick layouts call only after loadAll; false picks extraerSlow. The result may
        /// be null and callers check for that.
        /// </summary>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel comprobante = null;
            if (isQuick)
            {
                comprobante = this._comprobanteAdapter.extraerQuick(uuid);
            }
            else
            {
                comprobante = this._comprobanteAdapter.extraerSlow(uuid);
            }
            return comprobante;
        }

        /// <summary>
        /// Same quick/slow switch as adaptarComprobante, for the emisor of the UUID; null results
        /// are skipped by callers.
        /// </summary>
        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel getEmisorModel = null;
            if (isQuick)
            {
                getEmisorModel = this._emisor.extraerQuick(uuid);
            }
            else
            {
                getEmisorModel = this._emisor.extraerSlow(uuid);
            }
            return getEmisorModel;
        }

        /// <summary>
        /// Same quick/slow switch, for the receptor of the UUID.
        /// </summary>
        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            ReceptorModel getReceptorModel = null;
            if (isQuick)
            {
                getReceptorModel = this._receptor.extraerQuick(uuid);
            }
            else
            {
                getReceptorModel = this._receptor.extraerSlow(uuid);
            }
            return getReceptorModel;
        }

        /// <summary>
        /// Same quick/slow switch, for the timbre fiscal of the UUID.
        /// </summary>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel getTimbreFiscalModel = null;
            if (isQuick)
            {
                getTimbreFiscalModel = this._timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                getTimbreFiscalModel = this._timbreFiscal.extraerSlow(uuid);
            }
            return getTimbreFiscalModel;
        }

        /// <summary>
        /// Drops the cached lists and disposes and nulls each adapter it holds. The null checks
        /// make a second Dispose call skip work that was already done, and they also cover a
        /// constructor that threw partway.
        /// </summary>
        public void Dispose()
        {
            if (_comprobantes != null)
            {
                // Setting the field to null is what releases the reference; the list built by
                // ToList() is a separate copy.
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }

            if (_pagos != null)
            {
                _pagos.ToList().Clear();
                _pagos = null;
            }

            // Each adapter is set to null after Dispose so that later calls to this method see it
            // as already released.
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

            if (_pagosAdapter != null)
            {
                _pagosAdapter.Dispose();
                _pagosAdapter = null;
            }

            if (_documentoRelacionadosAdapter != null)
            {
                _documentoRelacionadosAdapter.Dispose();
                _documentoRelacionadosAdapter = null;
            }

            // Waits for pending finalizers, then forces a collection up to generation 2 so that
            // memory from the large report lists is reclaimed right away rather than on the
            // runtime's own schedule.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
