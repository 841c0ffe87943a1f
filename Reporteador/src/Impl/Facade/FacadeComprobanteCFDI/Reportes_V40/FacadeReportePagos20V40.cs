/*
 * Gets the payment groups for a set of comprobantes and a procedencia through PagosService. For
 * each group it pulls the payments, the totals and the taxes, plus the comprobante header, emisor,
 * receptor and timbre fiscal looked up by the group's UUID, and packs them into
 * ParametrosReportePagos entries on a ParametrosReporteBuilder. get() is the entry point and has
 * to run first, because it fills _pagos, which every layout method reads. The layout chosen at
 * construction decides whether each related document becomes its own entry or each payment carries
 * its whole list. All adapters are created in the constructor over one shared connection and
 * configuration, and Dispose releases them.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Pago;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos.Pagos_;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Pagos;
using Reporteador.src.Impl.Adaptadores.Pagos.DocumentosRelacionados;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40
{
    /// <summary>
    /// Holds the connection, the filter inputs and one adapter per section of the report. get()
    /// fills _pagos and builds the output. Dispose() nulls the adapters, so get() cannot build a
    /// report afterwards.
    /// </summary>
    public class FacadeReportePagos20V40 : IMappingReporte, IDisposable
    {

        /// <summary>
        /// Shared by every adapter built in the constructor and by the PagosService created in
        /// extraerPagos.
        /// </summary>
        private IDbConnection _connection;
        private readonly IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// The comprobantes passed, together with _TipoProcedencia, to the payment service to
        /// select which payment groups take part in the report.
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
        /// Payment groups returned by extraerPagos. This stays null until get() runs, and every
        /// layout method produces nothing while it is null.
        /// </summary>
        private IEnumerable<PagosModel> _pagos;
        private readonly Configuracion configuracion;
        private int _totalCFDIs = 0;
        /// <summary>
        /// Search parameters. They go only to the comprobante, emisor, receptor and timbre
        /// adapters, not to the payment-level ones.
        /// </summary>
        ParametrosBusquedaSQL _parametrosBusquedaSQL;
        /// <summary>
        /// Read in getQuick to pick the row or column layout. Any value other than FILA or COLUMNA
        /// makes get() throw.
        /// </summary>
        private readonly TipoReporteColumnaFila _tipoReporteColumnaFila;

        /// <summary>
        /// comprobanteFactory is optional and defaults to null. Like totalCFDIS, it is only stored
        /// in a field here.
        /// </summary>
        public FacadeReportePagos20V40(IDbConnection connection,
            IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFDIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, TipoReporteColumnaFila TipoReporteColumnaFila, IProcedenciaFactory comprobanteFactory = null)
        {
            this._comprobantes = comprobantes;
            this._connection = connection;
            this._TipoProcedencia = TipoProcedencia;
            this._listadoFactory = comprobanteFactory;
            this._totalCFDIs = totalCFDIS;
            this.configuracion = configuracion;
            this._parametrosBusquedaSQL = parametrosBusquedaSQL;
            this._tipoReporteColumnaFila = TipoReporteColumnaFila;

            // The four header adapters receive parametrosBusquedaSQL. The payment,
            // related-document, totals and tax adapters below are built without it.
            this._comprobanteAdapter = new ComprobanteAdapter(connection, this.configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            this._emisor = new EmisorAdapter(_connection, this.configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            this._receptor = new ReceptorAdapter(_connection, this.configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            this._timbreFiscal = new TimbreFiscalAdapter(_connection, this.configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            this._pagosAdapter = new PagosAdapter(_connection, this.configuracion, _TipoProcedencia, null);
            this._documentoRelacionadosAdapter = new DocumentoRelacionadosAdapter(_connection, this.configuracion, _TipoProcedencia, null, null, null);
            this._totalesAdapter = new TotalesAdapter(_connection, this.configuracion, _TipoProcedencia, null);
            this._impuestoAdapter = new ImpuestosAdapter(_connection, this.configuracion, _TipoProcedencia, null, null);

        }

        #region Interface
        /// <summary>
        /// Stores the result of extraerPagos in _pagos, then delegates to getQuick. If the service
        /// returns null, an empty builder comes back without error. If it returns an empty
        /// sequence, an exception is thrown instead.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();

            try
            {
                _pagos = extraerPagos();

                if (_pagos != null)
                {
                    // Count() enumerates _pagos. Zero groups aborts the report with an exception
                    // rather than producing an empty one.
                    int count = _pagos.Count();
                    if (count <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }

                    builder = getQuick();
                }

            }
            catch (Exception)
            {

                // The bare throw rethrows the same exception and keeps its original stack trace
                // for the caller.
                throw;
            }
            return builder;
        }
        #endregion

        #region Private Method - Impl.
        /// <summary>
        /// Dispatches on the layout field. It relies on get() having already filled _pagos.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            // FILA selects the row-per-related-document layout and COLUMNA the
            // one-entry-per-payment layout. Any other value throws, even if payments were found.
            switch (this._tipoReporteColumnaFila)
            {
                case TipoReporteColumnaFila.FILA:
                    builder = getQuickFila();
                    break;

                case TipoReporteColumnaFila.COLUMNA:
                    builder = getQuickColumna();
                    break;

                default:
                    throw new Exception("Tipo de formato invalido");
            }

            return builder;
        }

        /// <summary>
        /// Row layout: one entry per related document. For example, a group with 2 payments, each
        /// with 3 related documents, adds 6 entries. Each entry repeats its payment's data and
        /// holds a single DocumentoRelacionado.
        /// </summary>
        private ParametrosReporteBuilder getQuickFila()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_pagos != null)
                {
                    int count = _pagos.Count();
                    if (count <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }


                    //cargar anticipado
                    _comprobanteAdapter.loadAll();
                    // The emisor, receptor and timbre adapters are preloaded too, before any loop.
                    // The lookups inside the loop use the quick extractors because isQuick
                    // defaults to true.
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    foreach (var item in _pagos)
                    {
                        // The group's UUID and IdGuidPagos key every lookup made for this group.
                        var UUID = item.UUID;
                        var idPago = item.IdGuidPagos;
                        var pagos = adaptarPago(idPago, UUID);
                        // Totals and taxes are fetched once per group and then attached to every
                        // entry built from that group.
                        var TotalesModel = adaptarPagoTotales(idPago, UUID);
                        var pagoImpuesto = adaptarPagoImpuestos(idPago, UUID);

                        // Logged once per group. The number shown is the total number of groups,
                        // not the position of the current one.
                        LoggerService.LogInfo($"Recuperando información del reporte de pagos V40 | Total {count.ToString()}");

                        foreach (var pago in pagos)
                        {
                            // Starts from an empty model so that emisor, receptor and timbre still
                            // have a target when no comprobante is found for the UUID.
                            ComprobanteModel _comprobante = new ComprobanteModel();
                            // These header lookups repeat for every payment in the group, always
                            // with the same UUID.
                            var comprobante = adaptarComprobante(UUID);
                            var emisor = adaptarEmisor(UUID);
                            var receptor = adaptarReceptor(UUID);
                            var timbreFiscal = adaptarTimbreFiscal(UUID);

                            if (comprobante != null)
                            {
                                _comprobante = comprobante;
                            }

                            if (emisor != null)
                            {
                                _comprobante.Emisor = emisor;
                            }

                            if (receptor != null)
                            {
                                _comprobante.Receptor = receptor;
                            }

                            if (timbreFiscal != null)
                            {
                                _comprobante.TimbreFiscal = timbreFiscal;
                            }

                            // Looked up by the individual payment's IdGuidPago plus the group
                            // UUID. A null result means this payment adds no entries at all in the
                            // row layout.
                            var documentosRelacionados = adaptarDocumentoRelacionado(pago.IdGuidPago, UUID);

                            if (documentosRelacionados != null)
                            {
                                foreach (var dor in documentosRelacionados)
                                {
                                    ParametrosReportePagos parametrosReportePagos = new ParametrosReportePagos();
                                    // Builds a copy per related document so each entry carries
                                    // exactly one DocumentoRelacionado without changing the shared
                                    // pago. For example, 3 documents give 3 copies that are
                                    // identical apart from that field. Impuestos is copied as the
                                    // same reference.
                                    PagoModel _pa = new PagoModel()
                                    {
                                        CuentaBeneficiaria = pago.CuentaBeneficiaria,
                                        CertificadoPago = pago.CertificadoPago,
                                        FechaPago = pago.FechaPago,
                                        CadenaPago = pago.CadenaPago,
                                        CuentaOrdenante = pago.CuentaOrdenante,
                                        FolioDocumento = pago.FolioDocumento,
                                        FormaPago = pago.FormaPago,
                                        ImportePagadoDocumento = pago.ImportePagadoDocumento,
                                        Impuestos = pago.Impuestos,
                                        Moneda = pago.Moneda,
                                        MonedaDocumento = pago.MonedaDocumento,
                                        Monto = pago.Monto,
                                        ImporteSaldoAnteriorDocumento = pago.ImporteSaldoAnteriorDocumento,
                                        ImporteSaldoInsolutoDocumento = pago.ImporteSaldoInsolutoDocumento,
                                        NumeroOperacion = pago.NumeroOperacion,
                                        NombreBancoOrdinarioExterior = pago.NombreBancoOrdinarioExterior,
                                        RFCEmisorCuentaBeneficiaria = pago.RFCEmisorCuentaBeneficiaria,
                                        NumeroParcialidadDocumento = pago.NumeroParcialidadDocumento,
                                        SelloPago = pago.SelloPago,
                                        MetodoPagoDocumento = pago.MetodoPagoDocumento,
                                        RFCEmisorCuentaOrdinaria = pago.RFCEmisorCuentaOrdinaria,
                                        Procedencia = pago.Procedencia,
                                        SerieDocumento = pago.SerieDocumento,
                                        TipoCambio = pago.TipoCambio,
                                        TipoCadenaPago = pago.TipoCadenaPago,
                                        TipoCambioDocumento = pago.TipoCambioDocumento,
                                        DocumentoRelacionado = dor,
                                        IdGuidPago = pago.IdGuidPago,
                                        IdDocumento = pago.IdDocumento,
                                        IdGuidPagos = pago.IdGuidPagos,
                                        UUID = pago.UUID
                                    };
                                    // All entries built from one payment point to the same
                                    // _comprobante instance.
                                    parametrosReportePagos.Comprobante = _comprobante;
                                    parametrosReportePagos.Pago = _pa;
                                    // Set after the copy, so ImpuestosPago and Totales come from
                                    // the group-level lookups, not from pago.
                                    parametrosReportePagos.Pago.ImpuestosPago = pagoImpuesto;
                                    parametrosReportePagos.Pago.Totales = TotalesModel;

                                    builder.ParametrosReportePagos.Add(parametrosReportePagos);

                                }
                            }
                        }
                    }

                    LoggerService.LogInfo($"Término la recuperación de la información del reporte de pagos V40");
                }
            }
            catch (Exception)
            {

                throw;
            }
            return builder;
        }

        /// <summary>
        /// Column layout: one entry per payment, with its related documents attached as a list. For
        /// example, 2 payments with 3 documents each give 2 entries, each holding a 3-element list.
        /// </summary>
        private ParametrosReporteBuilder getQuickColumna()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_pagos != null)
                {
                    int count = _pagos.Count();
                    if (count <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }

                    //cargar anticipado
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    foreach (var item in _pagos)
                    {
                        // Same per-group keys as the row layout. Totals and taxes are again
                        // fetched once per group.
                        var UUID = item.UUID;
                        var idPago = item.IdGuidPagos;
                        var pagos = adaptarPago(idPago, UUID);
                        var pagoImpuesto = adaptarPagoImpuestos(idPago, UUID);
                        var TotalesModel = adaptarPagoTotales(idPago, UUID);

                        LoggerService.LogInfo($"Recuperando información del reporte de pagos V40, total {count.ToString()}");

                        foreach (var pago in pagos)
                        {
                            ParametrosReportePagos parametrosReportePagos = new ParametrosReportePagos();
                            // An empty fallback model, for the same reason as in the row layout.
                            ComprobanteModel _comprobante = new ComprobanteModel();
                            var comprobante = adaptarComprobante(UUID);
                            var emisor = adaptarEmisor(UUID);
                            var receptor = adaptarReceptor(UUID);
                            var timbreFiscal = adaptarTimbreFiscal(UUID);

                            if (comprobante != null)
                            {
                                _comprobante = comprobante;
                            }

                            if (emisor != null)
                            {
                                _comprobante.Emisor = emisor;
                            }

                            if (receptor != null)
                            {
                                _comprobante.Receptor = receptor;
                            }

                            if (timbreFiscal != null)
                            {
                                _comprobante.TimbreFiscal = timbreFiscal;
                            }

                            // The header is assembled before the related documents are fetched,
                            // and it is not shared between payments, because a new model or a new
                            // lookup result is taken each time.
                            parametrosReportePagos.Comprobante = _comprobante;

                            var documentosRelacionados = adaptarDocumentoRelacionado(pago.IdGuidPago, UUID);

                            // Uses the pago returned by the adapter itself, not a copy, so the
                            // assignments below modify that object directly.
                            parametrosReportePagos.Pago = pago;

                            // When the lookup returns null, DocumentoRelacionados keeps whatever
                            // value the payment adapter left in it.
                            if (documentosRelacionados != null)
                            {
                                // ToList materializes the sequence into the list the payment model
                                // stores.
                                parametrosReportePagos.Pago.DocumentoRelacionados = documentosRelacionados.ToList();

                            }


                            // Every payment of the group receives the same tax and totals objects.
                            parametrosReportePagos.Pago.ImpuestosPago = pagoImpuesto;
                            parametrosReportePagos.Pago.Totales = TotalesModel;

                            builder.ParametrosReportePagos.Add(parametrosReportePagos);

                        }
                    }

                    LoggerService.LogInfo($"Término la recuperación de la información del reporte de pagos V40");
                }
            }
            catch (Exception)
            {

                throw;
            }
            return builder;
        }



        /// <summary>
        /// Builds the same one-entry-per-payment output as getQuickColumna, with two differences.
        /// It calls no loadAll first, and every header lookup passes isQuick false, so each payment
        /// goes through the slow extractors.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_pagos != null)
                {
                    int count = _pagos.Count();
                    if (count <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de pagos");
                    }


                    // Same per-group retrieval of payments, taxes and totals as the quick layouts.
                    foreach (var item in _pagos)
                    {
                        var UUID = item.UUID;
                        var idPago = item.IdGuidPagos;
                        var pagos = adaptarPago(idPago, UUID);
                        var pagoImpuesto = adaptarPagoImpuestos(idPago, UUID);
                        var TotalesModel = adaptarPagoTotales(idPago, UUID);

                        LoggerService.LogInfo($"Recuperando información del reporte de pagos V40 | Total {count.ToString()}");

                        foreach (var pago in pagos)
                        {
                            ParametrosReportePagos parametrosReportePagos = new ParametrosReportePagos();
                            ComprobanteModel _comprobante = new ComprobanteModel();
                            // Passing false routes each of these four lookups to the extraerSlow
                            // method of its adapter.
                            var comprobante = adaptarComprobante(UUID, false);
                            var emisor = adaptarEmisor(UUID, false);
                            var receptor = adaptarReceptor(UUID, false);
                            var timbreFiscal = adaptarTimbreFiscal(UUID, false);

                            if (comprobante != null)
                            {
                                _comprobante = comprobante;
                            }

                            if (emisor != null)
                            {
                                _comprobante.Emisor = emisor;
                            }

                            if (receptor != null)
                            {
                                _comprobante.Receptor = receptor;
                            }

                            if (timbreFiscal != null)
                            {
                                _comprobante.TimbreFiscal = timbreFiscal;
                            }


                            // The same assembly as the column layout: the header first, then the
                            // payment is mutated in place with its documents, taxes and totals.
                            parametrosReportePagos.Comprobante = _comprobante;

                            var documentosRelacionados = adaptarDocumentoRelacionado(pago.IdGuidPago, UUID);

                            parametrosReportePagos.Pago = pago;

                            if (documentosRelacionados != null)
                            {
                                parametrosReportePagos.Pago.DocumentoRelacionados = documentosRelacionados.ToList();

                            }


                            parametrosReportePagos.Pago.ImpuestosPago = pagoImpuesto;
                            parametrosReportePagos.Pago.Totales = TotalesModel;

                            builder.ParametrosReportePagos.Add(parametrosReportePagos);

                        }
                    }

                    LoggerService.LogInfo($"Término la recuperación de la información del reporte de pagos V40");
                }
            }
            catch (Exception)
            {

                throw;
            }
            return builder;
        }
        #endregion

        #region Private Method - Extraccion

        //Recuperar de Capa de Negocios
        private IEnumerable<PagosModel> extraerPagos()
        {
            // A new service is created on each call, built on the instance's connection and
            // configuration.
            IPagosService pagoService = new PagosService(_connection, configuracion);
            // The whole comprobante sequence and the procedencia are handed to the service in a
            // single call. The sequence it returns becomes _pagos.
            return pagoService.getAllWhereListUUIDAndTipoProcedencia(_comprobantes, _TipoProcedencia);
        }

        /// <summary>
        /// Returns the payments of one group. The callers iterate the result with foreach, with no
        /// null check.
        /// </summary>
        private IEnumerable<PagoModel> adaptarPago(string idPagos, string uuid)
        {
            return _pagosAdapter.extraer(idPagos, uuid);
        }

        /// <summary>
        /// Totals for a whole group, keyed by the group id and UUID.
        /// </summary>
        private TotalesModel adaptarPagoTotales(string idPagos, string uuid)
        {
            return _totalesAdapter.extraer(idPagos, uuid);
        }

        /// <summary>
        /// Taxes for a whole group, keyed by the group id and UUID.
        /// </summary>
        private PagoImpuestoModel adaptarPagoImpuestos(string idPagos, string uuid)
        {
            return _impuestoAdapter.extraer(idPagos, uuid);
        }

        /// <summary>
        /// Related documents for a single payment. Callers pass the payment's own IdGuidPago here,
        /// not the group's IdGuidPagos.
        /// </summary>
        private IEnumerable<DocumentoRelacionadoModel> adaptarDocumentoRelacionado(string idPago, string uuid)
        {
            return _documentoRelacionadosAdapter.extraer(idPago, uuid);
        }

        /// <summary>
        /// With the default isQuick true, extraerQuick is used. The quick layouts call it only
        /// after loadAll. Only getLSlow passes false.
        /// </summary>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel comprobanteModel = null;
            if (isQuick)
            {
                comprobanteModel = _comprobanteAdapter.extraerQuick(uuid);
            }
            else
            {
                comprobanteModel = _comprobanteAdapter.extraerSlow(uuid);
            }

            return comprobanteModel;
        }

        /// <summary>
        /// Same quick or slow switch as adaptarComprobante, applied to the emisor adapter.
        /// </summary>
        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel emisorModel = null;
            if (isQuick)
            {
                emisorModel = _emisor.extraerQuick(uuid);
            }
            else
            {
                emisorModel = _emisor.extraerSlow(uuid);
            }

            return emisorModel;
        }

        /// <summary>
        /// Same quick or slow switch, applied to the receptor adapter.
        /// </summary>
        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            ReceptorModel receptorModel = null;
            if (isQuick)
            {
                receptorModel = _receptor.extraerQuick(uuid);
            }
            else
            {
                receptorModel = _receptor.extraerSlow(uuid);
            }

            return receptorModel;
        }
        /// <summary>
        /// Same quick or slow switch, applied to the timbre fiscal adapter.
        /// </summary>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel timbreFiscalModel = null;
            if (isQuick)
            {
                timbreFiscalModel = _timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                timbreFiscalModel = _timbreFiscal.extraerSlow(uuid);
            }

            return timbreFiscalModel;
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Releases the adapters and drops the data references. Each block checks for null and then
        /// nulls its field, so a repeated call skips what was already released.
        /// </summary>
        public void Dispose()
        {
            if (_comprobantes != null)
            {
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }

            // _pagos is non-null only if get() ran and the service returned a sequence.
            if (_pagos != null)
            {
                _pagos.ToList().Clear();
                _pagos = null;
            }
            // The adapters are disposed in the order they were created.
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

            // Waits for pending finalizers, then forces a full collection up to generation 2. This
            // happens on every call to Dispose.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
        #endregion
    }
}
