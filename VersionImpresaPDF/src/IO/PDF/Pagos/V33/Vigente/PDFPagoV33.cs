/*
 * Fills an RDLC report for a version 3.3 payment receipt through an ILocalReportPDF and hands
 * saving and the PDF address to that same object. The constructor picks the template from the
 * receipt status unless a report object is injected. generar must run before save, saveAsync or
 * getUrlPdf. It clears the report's data sources, adds the parameters and then registers
 * DSetTotalModel, DSetConceptos, DSetPago and DSetCFDIRelacionado in that order. A failure while
 * building parameters stops generar, while a failure in any data-source step is only logged, so
 * the report goes on with the sources that did succeed.
 */
using Common.Loggin;
using Common.Utilerias;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.IO.PDF.Pagos.V33.Vigente
{
    /// <summary>
    /// Single-use report builder over one ComprobanteModel; the concept and payment steps write
    /// their results back into that model's objects.
    /// </summary>
    public class PDFPagoV33 : IPDF
    {
        /// <summary>
        /// Source receipt, read by every step; concepts and payments in it are changed in place by
        /// generar.
        /// </summary>
        private ComprobanteModel _comprobante;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Report object that receives parameters and data sources and later writes the file; it is
        /// either injected or created from the template selected at construction.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;

        /// <summary>
        /// When localReportPDF is null, a template is chosen from comprobante.Status under
        /// configuracion.Storage.PathPlantillas, so both must be non-null in that case.
        /// </summary>
        public PDFPagoV33(ComprobanteModel comprobante, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _comprobante = comprobante;
            _configuracion = configuracion;
            // Must follow the two assignments above, because selectPlantilla reads _comprobante
            // and _configuracion.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        public void generar()
        {
            // External images are enabled before the parameters are set, because the logo and QR
            // parameters carry image references.
            this._localReportPDF.isExternalImages(true);
            // Sources are cleared before any are added, so a repeated generar call starts from an
            // empty set.
            this._localReportPDF.clearDataSource();
            addParametros();
            addDataSourceTotalModel();
            addDataSourceConcepto();
            addDataSourcePagoModel();
            addDataSourceCFDIRelacionado();
        }

        /// <summary>
        /// Returns the injected report unchanged, or builds one from a status-based template path;
        /// the status match ignores case, so "CANCELADO" selects the Cancelado folder.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string reportPath = "";
            if (localReportPDF == null)
            {
                if (_comprobante.Status?.ToLower() == "vigente")
                {
                    reportPath = Path.Combine(_configuracion.Storage.PathPlantillas, "Pago\\Vigente\\VersionImpresaPago.rdlc");
                }
                else if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    reportPath = Path.Combine(_configuracion.Storage.PathPlantillas, "Pago\\Cancelado\\VersionImpresaPago.rdlc");
                }
                else
                {
                    // Any other status, including a null Status, falls back to the Vigente
                    // template.
                    reportPath = Path.Combine(_configuracion.Storage.PathPlantillas, "Pago\\Vigente\\VersionImpresaPago.rdlc");
                }
                localReportPDF = new LocalReportPDF(reportPath);
            }

            return localReportPDF;
        }
        /// <summary>
        /// Parameter names must match those declared in the RDLC template. Emisor, TimbreFiscal and
        /// Receptor.UsoCFDI are read without null checks, so a null there raises an exception that
        /// leaves generar before any data source is added.
        /// </summary>
        private void addParametros()
        {
            try
            {
                ReportParameter[] par = {
                    new ReportParameter("lugarExpedicion",  _comprobante.LugarExpedicion),
                    new ReportParameter("nombreEmisor", _comprobante.Emisor.Nombre),
                    new ReportParameter("rfcEmisor",  _comprobante.Emisor.RFC),
                    new ReportParameter("regimenFiscal",  CFDIUtil.convertRegimenFiscalUtil(_comprobante.Emisor.RegimenFiscal)),
                    new ReportParameter("cadenaOriginal",  Common.Utilerias.CadenaOriginalExtractor.CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _comprobante.Version, _comprobante.PathFull)),
                    new ReportParameter("selloEmisor",  _comprobante.Sello),
                    new ReportParameter("selloSAT", _comprobante.TimbreFiscal.SelloSAT),
                    new ReportParameter("fechaDescarga", _comprobante?.FechaCancelacion.ToString("dd/MM/yyyy HH:mm:ss") == "01/01/0001 00:00:00" ? NullUtil.selectStringNull("") :  NullUtil.selectStringNull(_comprobante?.FechaCancelacion.ToString("dd/MM/yyyy HH:mm:ss"))),
                    new ReportParameter("montoTotalTexto",  ConversionNumeroALetraUtils.valorNumericoEnPalabras(_comprobante.Total, ConvertidorMonedaLetra.convertir(_comprobante.Moneda))),
                    new ReportParameter("version", _comprobante.Version),
                    new ReportParameter("tipo",  CFDIUtil.convertTipoComprobante(_comprobante.TipoComprobante)),
                    new ReportParameter("serie", _comprobante.Serie),
                    new ReportParameter("folioFiscal",  _comprobante.UUID),
                    new ReportParameter("validezSello", _comprobante.Status?.ToUpper()),
                    new ReportParameter("folio",  _comprobante.Folio),
                    new ReportParameter("cerNO",  _comprobante.NumeroCertificado),
                    new ReportParameter("cerSAT",  _comprobante.TimbreFiscal?.NumeroCertificadoSAT),
                    new ReportParameter("fechaCertificacion", _comprobante?.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaComprobante", _comprobante.Fecha.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("rfcReceptor", _comprobante.Receptor?.RFC),
                    new ReportParameter("nombreReceptor",  _comprobante.Receptor?.Nombre),
                    new ReportParameter("metodoPago",  CFDIUtil.convertMetodoPago(_comprobante.MetodoPago)),
                    new ReportParameter("formaPago", CFDIUtil.convertFormaPagoUtil(_comprobante.FormaPago)),
                    new ReportParameter("usoCFDIReceptor", CFDIUtil.convertUsoCFDIUtil(_comprobante.Receptor.UsoCFDI)),
                    new ReportParameter("numRegIdTribReceptor", _comprobante.Receptor?.NumeroRegistroTributario),
                    new ReportParameter("residenciaFiscalReceptor", _comprobante.Receptor?.ResidenciaFiscal),
                    new ReportParameter("tipoRelacion", CFDIUtil.convertTipoRelacionUtil(selectTipo())),
                    new ReportParameter("moneda", CFDIUtil.convertMoneda(_comprobante.Moneda)),
                    new ReportParameter("tipoCambio", _comprobante.TipoCambio),
                    new ReportParameter("Image",  _comprobante.URILogoPDF),
                    new ReportParameter("imagenQR", addQr()),
                    new ReportParameter("residenciaFiscalReceptor", _comprobante?.Receptor.ResidenciaFiscal),
                    new ReportParameter("numRegIdTribReceptor", _comprobante?.Receptor.NumeroRegistroTributario),
                    new ReportParameter("condicionesPago",  _comprobante.CondicionesPago),
                    new ReportParameter("motivo",  NullUtil.selectStringNull(CFDIUtil.convertMotivoUtil(_comprobante?.Motivo))),
                    new ReportParameter("uuidSustitucion",  NullUtil.selectStringNull(_comprobante?.UUIDSutitucion))
                };
                _localReportPDF.addParameters(par);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the emitter and receiver RFC, seal, UUID, total and version into ParametrosQr and
        /// returns whatever string QRUtil.QRCadena produces from them.
        /// </summary>
        private string addQr()
        {
            string qrImage = "";
            ParametrosQr parametrosQr = new ParametrosQr()
            {
                RFCEmisor = _comprobante?.Emisor?.RFC,
                RFCReceptor = _comprobante?.Receptor?.RFC,
                Sello = _comprobante.Sello,
                UUID = _comprobante.UUID,
                Total = _comprobante.Total,
                Version = _comprobante.Version
            };

            qrImage = QRUtil.QRCadena(parametrosQr);
            return qrImage;
        }

        /// <summary>
        /// Replaces each concept's Descripcion with the result of getDescripcionClaveImpuestosV33,
        /// and that change stays on _comprobante.Conceptos after generar returns. A null Conceptos
        /// list is logged, and DSetConceptos is then not registered at all.
        /// </summary>
        public void addDataSourceConcepto()
        {
            try
            {
                List<ConceptoModel> conceptos = new List<ConceptoModel>();

                foreach (var concepto in _comprobante.Conceptos)
                {
                    concepto.Descripcion = concepto.getDescripcionClaveImpuestosV33();
                    conceptos.Add(concepto);
                }

                this._localReportPDF.addDataSource(new ReportDataSource("DSetConceptos", conceptos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los conceptos en el DataSourceConcepto |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public void addDataSourceCFDIRelacionado()
        {
            try
            {
                // Starts empty, so a receipt without related CFDIs still registers
                // DSetCFDIRelacionado with zero rows.
                List<CFDIRelacionadoModel> cfdiRelacionados = new List<CFDIRelacionadoModel>();


                if (_comprobante.CFDIRelacionados?.CFDIRelacionado != null)
                {
                    foreach (var cfdiRelacionado in _comprobante.CFDIRelacionados?.CFDIRelacionado)
                    {
                        cfdiRelacionados.Add(cfdiRelacionado);
                    }
                }


                this._localReportPDF.addDataSource(new ReportDataSource("DSetCFDIRelacionado", cfdiRelacionados));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los cfdiRelacionados en el DSetCFDIRelacionado |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Builds the ordered totals rows: SubTotal first, Total last, and optional rows between
        /// them only for amounts above zero. For example, SubTotal 100, Descuento 10,
        /// TotalTrasladado 14.4 and Total 104.4 give SubTotal 100, Descuento 10, SubTotal-Descuento
        /// 90, Total Trasladados 14.4 and Total 104.4.
        /// </summary>
        public void addDataSourceTotalModel()
        {

            double total = 0d;
            double subtotal = 0d;
            double descuento = 0d;
            double trasladados = 0d;
            double retenidos = 0d;
            double totalImpuestosTrasladados = 0d;
            double totalImmpuestosRetenidos = 0d;


            try
            {
                List<TotalModel> conceptos = new List<TotalModel>();
                // A Total or SubTotal of zero or below is shown as 0, because the locals keep
                // their 0 starting value.
                if (_comprobante.Total > 0)
                {
                    total = _comprobante.Total;
                }
                if (_comprobante.SubTotal > 0)
                {
                    subtotal = _comprobante.SubTotal;
                }
                conceptos.Add(new TotalModel { Descripcion = "SubTotal", Importe = subtotal });
                if (_comprobante.Descuento > 0)
                {
                    descuento = _comprobante.Descuento;
                    conceptos.Add(new TotalModel { Descripcion = "Descuento", Importe = descuento });
                    double calculo = 0;
                    // Uses the already clamped subtotal, so a negative SubTotal is treated as 0
                    // here.
                    calculo = subtotal - descuento;
                    conceptos.Add(new TotalModel { Descripcion = "SubTotal-Descuento", Importe = calculo });
                }
                if (_comprobante.TotalTrasladado > 0)
                {
                    trasladados = _comprobante.TotalTrasladado;
                    conceptos.Add(new TotalModel { Descripcion = "Total Trasladados", Importe = trasladados });
                }
                if (_comprobante.TotalRetenidos > 0)
                {
                    retenidos = _comprobante.TotalRetenidos;
                    conceptos.Add(new TotalModel { Descripcion = "Total Retenidos", Importe = retenidos });
                }
                // ImpuestoLocalModel is read without a null check; if it is null the exception is
                // logged and no DSetTotalModel is registered, even though the earlier rows were
                // built.
                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados > 0)
                {
                    totalImpuestosTrasladados = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    conceptos.Add(new TotalModel { Descripcion = "Total Impuesto Local Trasladados", Importe = totalImpuestosTrasladados });
                }
                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    totalImmpuestosRetenidos = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    conceptos.Add(new TotalModel { Descripcion = "Total Impuesto Local Retenidos", Importe = totalImmpuestosRetenidos });
                }
                conceptos.Add(new TotalModel { Descripcion = "Total", Importe = total });
                this._localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", conceptos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error generar los importes del pdf pagos v33 |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Turns each payment's related documents into nine text columns written back onto the
        /// payment itself. Each document adds one entry to every column, followed by two
        /// Environment.NewLine, so row N lines up across columns. A null Pagos registers an empty
        /// DSetPago; a null inner list or a null Serie or Folio is logged and leaves DSetPago out.
        /// </summary>
        public void addDataSourcePagoModel()
        {
            try
            {
                List<Common.src.Model.Pago.PagoModel> pagos = new List<Common.src.Model.Pago.PagoModel>();
                if (_comprobante.Pagos != null)
                {
                    foreach (var pago in _comprobante.Pagos?.Pagos)
                    {
                        // These accumulators are reset per payment, so rerunning recomputes the
                        // columns from DocumentoRelacionados instead of appending to the earlier
                        // text.
                        string idDocumento = "";
                        string serieDocumento = "";
                        string monedaDocumento = "";
                        string tipoCambioDocumento = "";
                        string metodoPagoDocumento = "";
                        string numeroParcialidadDocumento = "";
                        string importeSaldoInsolutoDocumento = "";
                        string importeSaldoAnteriorDocumento = "";
                        string importePagadoDocumento = "";
                        foreach (var documento in pago.DocumentoRelacionados)
                        {
                            string iddoc = "";
                            string serie = "";
                            string moneda = "";
                            string tipoCambio = "";
                            string metodoPago = "";
                            string numParcilidad = "";
                            double importeSaldoInsoluto = 0;
                            double importeSaldoAnterior = 0;
                            double importePagado = 0;
                            iddoc = documento.IdDocumento;
                            // Serie "A" with Folio "12" gives "A - 12"; when both are empty the
                            // entry stays empty but still gets its separator, which keeps the rows
                            // aligned.
                            if (documento.Serie.Length > 0 || documento.Folio.Length > 0)
                            {
                                serie = documento.Serie + " - " + documento.Folio;
                            }
                            moneda = documento.Moneda;
                            tipoCambio = documento.TipoCambio;
                            metodoPago = documento.MetodoPago;
                            numParcilidad = documento.NumeroParcialidad;
                            importeSaldoInsoluto = documento.ImporteSaldoInsoluto;
                            importeSaldoAnterior = documento.ImporteSaldoAnterior;
                            importePagado = documento.ImportePagado;
                            idDocumento = idDocumento + iddoc + Environment.NewLine + Environment.NewLine;
                            serieDocumento = serieDocumento + serie + Environment.NewLine + Environment.NewLine;
                            monedaDocumento = monedaDocumento + moneda + Environment.NewLine + Environment.NewLine;
                            tipoCambioDocumento = tipoCambioDocumento + tipoCambio + Environment.NewLine + Environment.NewLine;
                            metodoPagoDocumento = metodoPagoDocumento + metodoPago + Environment.NewLine + Environment.NewLine;
                            numeroParcialidadDocumento = numeroParcialidadDocumento + numParcilidad + Environment.NewLine + Environment.NewLine;
                            // Amounts use double.ToString() in the current culture with no fixed
                            // decimals, so 50.5 prints as "$50.5" and 50 as "$50".
                            importeSaldoInsolutoDocumento = importeSaldoInsolutoDocumento + "$" + importeSaldoInsoluto.ToString() + Environment.NewLine + Environment.NewLine;
                            importeSaldoAnteriorDocumento = importeSaldoAnteriorDocumento + "$" + importeSaldoAnterior.ToString() + Environment.NewLine + Environment.NewLine;
                            importePagadoDocumento = importePagadoDocumento + "$" + importePagado.ToString() + Environment.NewLine + Environment.NewLine;
                        }
                        // These assignments overwrite the payment's document columns, which the
                        // report reads from the DSetPago rows.
                        pago.IdDocumento = idDocumento;
                        pago.SerieDocumento = serieDocumento;
                        pago.MonedaDocumento = monedaDocumento;
                        pago.TipoCambioDocumento = tipoCambioDocumento;
                        pago.MetodoPagoDocumento = metodoPagoDocumento;
                        pago.NumeroParcialidadDocumento = numeroParcialidadDocumento;
                        pago.ImporteSaldoInsolutoDocumento = importeSaldoInsolutoDocumento;
                        pago.ImporteSaldoAnteriorDocumento = importeSaldoAnteriorDocumento;
                        pago.ImportePagadoDocumento = importePagadoDocumento;
                        pagos.Add(pago);
                    }
                }

                this._localReportPDF.addDataSource(new ReportDataSource("DSetPago", pagos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los pagos en el DSetPago |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Returns a two-line header with TipoRelacion when CFDIRelacionados exists, otherwise an
        /// empty string.
        /// </summary>
        private string selectTipo()
        {
            string cadena = "";

            if (_comprobante.CFDIRelacionados != null)
            {
                cadena = "CFDI RELACIONADOS \nTipo Relación: " + _comprobante.CFDIRelacionados.TipoRelacion;
            }
            return cadena;
        }
        public void save(String path)
        {
            // A null path is rejected before the report is reached; an empty path is passed
            // through to the report.
            if (path == null) throw new System.ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            this._localReportPDF.save(path);
        }

        public async Task saveAsync(string path)
        {
            if (path == null) throw new System.ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            await this._localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// Disposes the report object even when it was injected, so the caller must not use that
        /// object after this call.
        /// </summary>
        public void Dispose()
        {
            this._localReportPDF.Dispose();
        }

        /// <summary>
        /// Delegates to the report object, so it depends on a prior generar and save on that same
        /// object.
        /// </summary>
        public string getUrlPdf()
        {
            return this._localReportPDF.getURLpdf();
        }

    }
}
