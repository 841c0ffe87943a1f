/*
 * Builds the rows of a payments report from a set of vouchers. get asks PagosService for the
 * payment records that match the given UUIDs and origin type, keeps them in _pagos, and then
 * getQuick picks a row or column layout. Both layouts first preload the voucher, issuer, receiver
 * and fiscal-stamp adapters with loadAll. For each payment record they then read its payment
 * entries, attach header data looked up by UUID, and fetch related documents by payment id. All
 * six adapters are built in the constructor, share one connection, configuration and origin type,
 * and are released by Dispose.
 */
using AccesoDatos.Contratos;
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
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Parametros;
using Reporteador.src.Impl.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;

namespace Reporteador.src.Impl.Mapping.Reportes_V33
{
    /// <summary>
    /// One instance holds the state of a single report build: the input vouchers, the payment
    /// records found for them and the adapters used to read each part.
    /// </summary>
    public class MappingReportePagosV3 : IMappingReporte
    {
        IDbConnection _connection;
        IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// Input vouchers whose UUIDs, together with _TipoProcedencia, filter the payment query in
        /// extraerPagos.
        /// </summary>
        private IEnumerable<ComprobanteModel> _comprobantes;
        private Common.src.Enum.TipoProcedencia _TipoProcedencia;
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private PagosAdapter _pagosAdapter;
        private DocumentoRelacionadosAdapter _documentoRelacionadosAdapter;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;
        /// <summary>
        /// Payment records loaded by get through extraerPagos and then read by getQuick,
        /// getQuickFila, getQuickColumna and getLSlow. It stays null until get runs, so the layout
        /// methods produce an empty builder if called before it.
        /// </summary>
        private IEnumerable<PagosModel> _pagos;
        private readonly Common.src.Model.Configuraciones.Configuracion configuracion;
        private readonly TipoReporteColumnaFila _tipoReporteColumnaFila;
        private int _totalCFDIs = 0;

        /// <summary>
        /// Stores the arguments and builds every adapter up front, all on the same connection,
        /// configuration and origin type. The voucher, issuer, receiver and fiscal-stamp adapters
        /// also receive the search parameters; the payment and related-document adapters do not.
        /// The factory argument is optional and stays null when omitted.
        /// </summary>
        public MappingReportePagosV3(
            IDbConnection connection,
            IEnumerable<ComprobanteModel> comprobantes,
            Common.src.Enum.TipoProcedencia TipoProcedencia,
            int totalCFDIS,
            Common.src.Model.Configuraciones.Configuracion configuracion,
            Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL,
            Common.src.Enum.TipoReporteColumnaFila TipoReporteColumnaFila,
            IProcedenciaFactory comprobanteFactory = null)
        {
            _comprobantes = comprobantes;
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _totalCFDIs = totalCFDIS;
            this.configuracion = configuracion;
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            _tipoReporteColumnaFila = TipoReporteColumnaFila;

            _comprobanteAdapter = new ComprobanteAdapter(connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _emisor = new EmisorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _pagosAdapter = new PagosAdapter(_connection, configuracion, _TipoProcedencia);
            _documentoRelacionadosAdapter = new DocumentoRelacionadosAdapter(_connection, configuracion, _TipoProcedencia);
        }

        /// <summary>
        /// Entry point for building the report: it loads the payment records, then delegates to
        /// getQuick for the chosen layout.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                _pagos = extraerPagos();

                // A null result from extraerPagos skips all work and returns an empty builder. A
                // non-null but empty result throws instead, so callers see an error only in the
                // empty case.
                if (_pagos != null)
                {
                    int totalComprobantes = _pagos.Count();
                    if (totalComprobantes <= 0) throw new Exception("No se encontró información para generar el reporte de pagos");
                    builder = getQuick();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return builder;
        }
        /// <summary>
        /// Chooses the layout from _tipoReporteColumnaFila. FILA gives one entry per related
        /// document and COLUMNA gives one entry per payment; any other enum value throws.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            switch (_tipoReporteColumnaFila)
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
        /// Row layout that copies each payment once per related document. Example: a record with
        /// two payments, the first with three related documents and the second with none, yields
        /// three entries, all for the first payment.
        /// </summary>
        private ParametrosReporteBuilder getQuickFila()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_pagos != null)
                {
                    int totalComprobantes = _pagos.Count();
                    if (totalComprobantes <= 0) throw new Exception("No se encontró información para generar el reporte de pagos");

                    // All four header adapters are preloaded before the loop, and every lookup
                    // inside it then goes through the quick extraction path.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    foreach (var comprobantePago in _pagos)
                    {
                        // The record's UUID keys the header lookups, and IdGuidPagos keys the
                        // payment entries read by adaptarPago.
                        string uuid = comprobantePago.UUID;
                        string idPagos = comprobantePago.IdGuidPagos;

                        IEnumerable<PagoModel> pagoModels = adaptarPago(idPagos, uuid);

                        LoggerService.LogInfo($"Recuperando información del reporte de pagos v33 | Total {totalComprobantes}", TipoLog.LOG_CONSOLE);
                        foreach (var pago in pagoModels)
                        {
                            // If the voucher lookup returns null, this empty model is kept and any
                            // issuer, receiver or stamp found is still attached to it, so the
                            // entry always has a non-null Comprobante.
                            var comprobanteModel = new Common.src.Model.ComprobanteModel();
                            var comprobante = adaptarComprobante(uuid, true);
                            var emisor = adaptarEmisor(uuid, true);
                            var receptor = adaptarReceptor(uuid, true);
                            var timbre = adaptarTimbreFiscal(uuid, true);
                            if (comprobante is not null)
                            {
                                comprobanteModel = comprobante;
                            }
                            if (emisor is not null)
                            {
                                comprobanteModel.Emisor = emisor;
                            }
                            if (receptor is not null)
                            {
                                comprobanteModel.Receptor = receptor;
                            }
                            if (timbre is not null)
                            {
                                comprobanteModel.TimbreFiscal = timbre;
                            }

                            // Related documents are fetched per individual payment id, so two
                            // payments under the same UUID get separate lists.
                            IEnumerable<DocumentoRelacionadoModel> documentoRelacionados = adaptarDocumentoRelacionado(pago.IdGuidPago, uuid);

                            // A null or empty result adds no entries for this payment, so a
                            // payment without related documents does not appear in the row layout.
                            if (documentoRelacionados != null)
                            {
                                foreach (var relacionado in documentoRelacionados)
                                {
                                    ParametrosReportePagos parametrosReportePagos = new ParametrosReportePagos();
                                    // A fresh PagoModel is built for each related document so that
                                    // each row carries exactly one DocumentoRelacionado. The
                                    // remaining fields are copied from the same payment.
                                    PagoModel pagoModel = new()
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
                                        DocumentoRelacionado = relacionado,
                                        IdGuidPago = pago.IdGuidPago,
                                        IdDocumento = pago.IdDocumento,
                                        IdGuidPagos = pago.IdGuidPagos,
                                        UUID = pago.UUID
                                    };

                                    // Every row produced for this payment points to the same
                                    // comprobanteModel instance, so changing it through one row
                                    // changes all of them.
                                    parametrosReportePagos.Comprobante = comprobanteModel;
                                    parametrosReportePagos.Pago = pagoModel;

                                    builder.ParametrosReportePagos.Add(parametrosReportePagos);
                                }
                            }
                        }
                    }
                    LoggerService.LogInfo($"Término la recuperación de la información del reporte de pagos v33", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return builder;
        }
        /// <summary>
        /// Column layout: one entry per payment, holding all of its related documents as a list.
        /// With the same two-payment example it yields two entries, the second with no
        /// DocumentoRelacionados set.
        /// </summary>
        private ParametrosReporteBuilder getQuickColumna()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_pagos != null)
                {
                    int totalComprobantes = _pagos.Count();
                    if (totalComprobantes <= 0) throw new Exception("No se encontró información para generar el reporte de pagos");

                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    foreach (var comprobantePago in _pagos)
                    {
                        string uuid = comprobantePago.UUID;
                        string idPagos = comprobantePago.IdGuidPagos;

                        IEnumerable<PagoModel> pagoModels = adaptarPago(idPagos, uuid);

                        LoggerService.LogInfo($"Recuperando información del reporte de pagos v33 | Total {totalComprobantes}", TipoLog.LOG_CONSOLE);
                        foreach (var pago in pagoModels)
                        {
                            ParametrosReportePagos parametrosReportePagos = new ParametrosReportePagos();
                            var comprobanteModel = new Common.src.Model.ComprobanteModel();
                            var comprobante = adaptarComprobante(uuid, true);
                            var emisor = adaptarEmisor(uuid, true);
                            var receptor = adaptarReceptor(uuid, true);
                            var timbre = adaptarTimbreFiscal(uuid, true);
                            if (comprobante is not null)
                            {
                                comprobanteModel = comprobante;
                            }
                            if (emisor is not null)
                            {
                                comprobanteModel.Emisor = emisor;
                            }
                            if (receptor is not null)
                            {
                                comprobanteModel.Receptor = receptor;
                            }
                            if (timbre is not null)
                            {
                                comprobanteModel.TimbreFiscal = timbre;
                            }
                            parametrosReportePagos.Comprobante = comprobanteModel;

                            IEnumerable<DocumentoRelacionadoModel> documentoRelacionados = adaptarDocumentoRelacionado(pago.IdGuidPago, uuid);

                            // The PagoModel returned by the adapter is placed in the entry
                            // directly and then gets its DocumentoRelacionados list assigned,
                            // rather than being copied as in the row layout.
                            parametrosReportePagos.Pago = pago;
                            // When the adapter returns null, DocumentoRelacionados keeps whatever
                            // value the PagoModel already held, and the entry is still added.
                            if (documentoRelacionados != null)
                            {
                                parametrosReportePagos.Pago.DocumentoRelacionados = documentoRelacionados.ToList();
                            }

                            builder.ParametrosReportePagos.Add(parametrosReportePagos);
                        }
                    }
                    LoggerService.LogInfo($"Término la recuperación de la información del reporte de pagos v33", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return builder;
        }
        /// <summary>
        /// Column-shaped build that does not preload the header adapters. It reads each voucher,
        /// issuer, receiver and stamp one UUID at a time through the slow extraction path.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_pagos != null)
                {
                    int totalComprobantes = _pagos.Count();
                    if (totalComprobantes <= 0) throw new Exception("No se encontró información para generar el reporte de pagos");

                    foreach (var comprobantePago in _pagos)
                    {
                        string uuid = comprobantePago.UUID;
                        string idPagos = comprobantePago.IdGuidPagos;

                        IEnumerable<PagoModel> pagoModels = adaptarPago(idPagos, uuid);

                        LoggerService.LogInfo($"Recuperando información del reporte de pagos v33 | Total {totalComprobantes}", TipoLog.LOG_CONSOLE);
                        foreach (var pago in pagoModels)
                        {
                            ParametrosReportePagos parametrosReportePagos = new ParametrosReportePagos();
                            var comprobanteModel = new Common.src.Model.ComprobanteModel();
                            // Passing false selects extraerSlow on each adapter, which is why no
                            // loadAll calls precede this loop.
                            var comprobante = adaptarComprobante(uuid, false);
                            var emisor = adaptarEmisor(uuid, false);
                            var receptor = adaptarReceptor(uuid, false);
                            var timbre = adaptarTimbreFiscal(uuid, false);
                            if (comprobante is not null)
                            {
                                comprobanteModel = comprobante;
                            }
                            if (emisor is not null)
                            {
                                comprobanteModel.Emisor = emisor;
                            }
                            if (receptor is not null)
                            {
                                comprobanteModel.Receptor = receptor;
                            }
                            if (timbre is not null)
                            {
                                comprobanteModel.TimbreFiscal = timbre;
                            }
                            parametrosReportePagos.Comprobante = comprobanteModel;

                            IEnumerable<DocumentoRelacionadoModel> documentoRelacionados = adaptarDocumentoRelacionado(pago.IdGuidPago, uuid);

                            parametrosReportePagos.Pago = pago;
                            if (documentoRelacionados != null)
                            {
                                parametrosReportePagos.Pago.DocumentoRelacionados = documentoRelacionados.ToList();
                            }

                            builder.ParametrosReportePagos.Add(parametrosReportePagos);
                        }
                    }
                    LoggerService.LogInfo($"Término la recuperación de la información del reporte de pagos v33", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return builder;
        }

        /// <summary>
        /// Creates a new PagosService on every call, passing null for its last three constructor
        /// arguments. It returns the payment records matching the input vouchers and the origin
        /// type.
        /// </summary>
        private IEnumerable<PagosModel> extraerPagos()
        {
            IPagosService pagosService = new PagosService(_connection, configuracion, null, null, null);
            return pagosService.getAllWhereListUUIDAndTipoProcedencia(_comprobantes, _TipoProcedencia);
        }
        /// <summary>
        /// Delegates to the payment adapter, which receives both the payments group id and the
        /// voucher UUID.
        /// </summary>
        private IEnumerable<PagoModel> adaptarPago(string idPagos, string uuid)
        {
            return _pagosAdapter.extraer(idPagos, uuid);
        }
        /// <summary>
        /// Delegates to the related-document adapter, using the individual payment id and the
        /// voucher UUID.
        /// </summary>
        private IEnumerable<DocumentoRelacionadoModel> adaptarDocumentoRelacionado(string idPago, string uuid)
        {
            return _documentoRelacionadosAdapter.extraer(idPago, uuid);
        }


        /// <summary>
        /// Picks quick or slow voucher extraction. The quick layouts call loadAll on the adapter
        /// before using isQuick true, while getLSlow passes false. The result may be null, and
        /// callers then keep an empty model.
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
        /// Same quick or slow choice as adaptarComprobante, applied to the issuer adapter; a null
        /// result leaves Emisor unset on the model.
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
        /// Same quick or slow choice for the receiver adapter; a null result leaves Receptor unset.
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
        /// Same quick or slow choice for the fiscal-stamp adapter; a null result leaves
        /// TimbreFiscal unset.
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

        /// <summary>
        /// Releases each adapter and then sets its field to null, so a second call skips anything
        /// already released. It also drops the references to the input vouchers and the loaded
        /// payment records.
        /// </summary>
        public void Dispose()
        {
            if (_comprobantes != null)
            {
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }
            if (_pagos != null)
            {
                _pagos.ToList().Clear();
                _pagos = null;
            }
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
            // After the references are dropped, it waits for pending finalizers and then requests
            // a collection up to generation 2.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }

    }
}
