/*
 * Fills an RDLC report with the data of a retention document (RetencionModel) that carries a
 * derivatives operations complement, and saves it as a PDF. The constructor either takes a given
 * report or opens a template chosen by the document's status. generar then enables external
 * images, clears the data sources, and loads 41 parameters and three data sources (the document,
 * its withheld taxes and its derivatives complement). A parameter error reaches the caller, while
 * data source errors are only logged. save, saveAsync and getUrlPdf act on whatever generar has
 * loaded.
 */
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias.CadenaOriginalExtractor;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V20
{
    public class PDFCompletoV20OperacionesConDerivados : IPDF, IDisposable
    {
        private readonly RetencionModel _retencion;
        private readonly Configuracion _configuracion;
        private readonly ILocalReportPDF _localReportPDF;

        /// <summary>
        /// When localReportPDF is given, the status-based template choice is skipped and that
        /// report is used as passed.
        /// </summary>
        public PDFCompletoV20OperacionesConDerivados(RetencionModel retencion, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _retencion = retencion;
            _configuracion = configuracion;
            // This must stay after the two field assignments, because selectPlantilla reads
            // _retencion and _configuracion.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        public void generar()
        {
            // External images let the report load the logo, whose URI goes in the imagen
            // parameter.
            _localReportPDF.isExternalImages(true);
            // Clearing first means a second call to generar replaces the data sources instead of
            // adding them again under the same names.
            _localReportPDF.clearDataSource();
            addParametros();
            addDataSourceRetencion();
            addDataSourceImpuestosRetecion();
            addDataSourceOperacionesConDerivados();
        }

        /// <summary>
        /// Status is compared after ToLower, so "CANCELADO" and "Cancelado" both pick the Cancelado
        /// template. Any other status, including null, falls back to the Vigente template.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string pathPlantilla = "";
            if (localReportPDF == null)
            {
                if (_retencion.Estatus?.ToLower() == "vigente")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionOperacionesConDerivadosVigente.rdlc");

                }
                else if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Cancelado\\VersionImpresaRetencionOperacionesConDerivadosVigenteCancelado.rdlc");
                }
                else
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionOperacionesConDerivadosVigente.rdlc");
                }
                localReportPDF = new LocalReportPDF(pathPlantilla);
            }
            return localReportPDF;
        }

        private void addParametros()
        {
            try
            {
                // Indices 0 to 40 fill this array exactly. A new parameter needs a larger size,
                // and every name must match a parameter declared in the template.
                ReportParameter[] reportParameters = new ReportParameter[41];
                reportParameters[0] = new ReportParameter("lugarExpedicion", _retencion.LugarExpedicion.selectStringNull());
                reportParameters[1] = new ReportParameter("nombreEmisor", _retencion.RazonSocialEmisor.selectStringNull());
                reportParameters[2] = new ReportParameter("rfcEmisor", _retencion.RFC_Emisor.selectStringNull());
                reportParameters[3] = new ReportParameter("regimenFiscalEmisor", CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor?.RegimenFiscal).selectStringNull());
                // The original string of the fiscal stamp is built from the configured XSLT path,
                // the document version and the document URL.
                reportParameters[4] = new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL));
                reportParameters[5] = new ReportParameter("selloEmisor", _retencion.Sello.selectStringNull());
                reportParameters[6] = new ReportParameter("selloSAT", _retencion?.TimbreFiscal?.SelloSAT.selectStringNull());

                // fechaDescarga means different things by status: the cancellation date for a
                // cancelled document, and the time of generation otherwise.
                if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    // The unset default DateTime is recognised by its text in two formats. A
                    // cancelled document with no cancellation date therefore gets an empty
                    // fechaDescarga instead of year 0001.
                    if (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m.")
                    {
                        reportParameters[7] = new ReportParameter("fechaDescarga", "".selectStringNull());
                    }
                    else
                    {
                        reportParameters[7] = new ReportParameter("fechaDescarga", _retencion?.FechaCancelacion.selectStringNull());
                    }
                }
                else
                {
                    reportParameters[7] = new ReportParameter("fechaDescarga", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").selectStringNull());
                }

                // MontoTotOperacion is written out in words, with the currency text for MXN.
                reportParameters[8] = new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN")));
                reportParameters[9] = new ReportParameter("version", _retencion.Version);
                reportParameters[10] = new ReportParameter("tipo", "Retención");
                reportParameters[11] = new ReportParameter("curp", _retencion.Receptor?.CurpR.selectStringNull());
                reportParameters[12] = new ReportParameter("folioFiscal", _retencion.UUID.selectStringNull());
                // A null status gives an empty validezSello value.
                reportParameters[13] = new ReportParameter("validezSello", (_retencion.Estatus?.ToUpper()).selectStringNull());
                reportParameters[14] = new ReportParameter("folio", _retencion.Folio.selectStringNull());
                reportParameters[15] = new ReportParameter("numeroCertificacion", _retencion.NoCertificado.selectStringNull());
                reportParameters[16] = new ReportParameter("cerSAT", _retencion.TimbreFiscal?.NumeroCertificadoSAT.selectStringNull());
                // With no TimbreFiscal, the null-conditional gives null instead of a formatted
                // stamp date.
                reportParameters[17] = new ReportParameter("fechaExpedicion", _retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss").selectStringNull());
                reportParameters[18] = new ReportParameter("fechaEmision", _retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss").selectStringNull());
                reportParameters[19] = new ReportParameter("rfcReceptor", _retencion.RFC_Receptor.selectStringNull());
                reportParameters[20] = new ReportParameter("nombreReceptor", _retencion.RazonSocialReceptor.selectStringNull());
                reportParameters[21] = new ReportParameter("nacionalidad", _retencion.Receptor?.NacionalidadR.selectStringNull());
                reportParameters[22] = new ReportParameter("mesInicial", CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesIni).selectStringNull());
                reportParameters[23] = new ReportParameter("mesFinal", CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesFin).selectStringNull());
                reportParameters[24] = new ReportParameter("ejercicio", _retencion.Periodo?.Ejercicio.selectStringNull());
                reportParameters[25] = new ReportParameter("domicilioFiscalReceptor", _retencion.Receptor?.DomicilioFiscalReceptor.selectStringNull());
                reportParameters[26] = new ReportParameter("imagen", _retencion.URILogoPDF.selectStringNull());
                reportParameters[27] = new ReportParameter("imagenQR", addQr().selectStringNull());
                // The retention key is converted by CFDIUtil before display, unlike descRetenc,
                // which is passed as stored.
                reportParameters[28] = new ReportParameter("cveRetenc", CFDIUtil.convertClavePagoRetencionUtil(_retencion?.CveRetenc));
                reportParameters[29] = new ReportParameter("descRetenc", _retencion?.DescRetenc);
                reportParameters[30] = new ReportParameter("montoTotOperacion", _retencion.TotalesRetencion.MontoTotOperacion.ToString());
                reportParameters[31] = new ReportParameter("montoTotGrav", _retencion?.TotalesRetencion.MontoTotGrav.ToString());
                reportParameters[32] = new ReportParameter("montoTotExent", _retencion?.TotalesRetencion.MontoTotExent.ToString());
                reportParameters[33] = new ReportParameter("montoTotRet", _retencion?.TotalesRetencion.MontoTotRet.ToString());
                reportParameters[34] = new ReportParameter("utilidadBimestral", _retencion?.TotalesRetencion.UtilidadBimestral.ToString());
                reportParameters[35] = new ReportParameter("isrCorrespondiente", _retencion?.TotalesRetencion.ISRCorrespondiente.ToString());
                // These four tax fields get fixed values. The per-tax detail reaches the report
                // through the DSetImpuestoRetencion data source.
                reportParameters[36] = new ReportParameter("baseRet", "0");
                reportParameters[37] = new ReportParameter("tipoPagoRet", "");
                reportParameters[38] = new ReportParameter("montoRet", "0");
                reportParameters[39] = new ReportParameter("impuestoRet", "");
                reportParameters[40] = new ReportParameter("uuid", _retencion?.UUID);
                _localReportPDF.addParameters(reportParameters);
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Each withheld tax item of the model is changed in place, with TipoPagoRet and
        /// ImpuestoRet replaced by their converted text. After this runs, the model holds converted
        /// values. A second generar sends those already converted values through the conversion
        /// again.
        /// </summary>
        private void addDataSourceImpuestosRetecion()
        {
            try
            {
                List<TotalesRetencionImpuestoRetenidoModel> listImpRet = new List<TotalesRetencionImpuestoRetenidoModel>();
                // With no tax list, an empty list is still registered below, so the template
                // always finds DSetImpuestoRetencion.
                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                {
                    foreach (TotalesRetencionImpuestoRetenidoModel item in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        item.TipoPagoRet = CFDIUtil.convertTipoPagoRetencionUtil(item.TipoPagoRet);
                        item.ImpuestoRet = CFDIUtil.convertTipoImpuestoRetencionUtil(item.ImpuestoRet);
                        listImpRet.Add(item);
                    }

                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetImpuestoRetencion", listImpRet));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + ex.Message);
            }
        }
        /// <summary>
        /// The QR content is built from the RFCs, seal, UUID, total, version and the receiver's
        /// nationality and tax registration number. The string QRUtil returns becomes the imagenQR
        /// parameter.
        /// </summary>
        private string addQr()
        {
            string imageQRB64 = "";
            ParametrosQr parametrosQr = new ParametrosQr()
            {
                RFCEmisor = _retencion?.RFC_Emisor,
                RFCReceptor = _retencion?.RFC_Receptor,
                Sello = _retencion.Sello,
                UUID = _retencion.UUID,
                Total = _retencion.Total,
                Version = _retencion.Version,
                Nacionalidad = _retencion?.Receptor?.NacionalidadR,
                NumeroRegistroTributario = _retencion?.Receptor?.NumeroRegistroTributario
            };
            imageQRB64 = QRUtil.QRCadena(parametrosQr);
            return imageQRB64;
        }

        private void addDataSourceRetencion()
        {
            // The report needs a collection, so the single document is wrapped in a one-item list
            // under DSetRetencion.
            List<RetencionModel> retenciones = new List<RetencionModel>();
            try
            {
                retenciones.Add(_retencion);
                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", retenciones));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error guardar DataSource Retencion |  Error: " + ex.Message);
            }
        }

        /// <summary>
        /// The complement is a single object. It goes in a one-item list, or in an empty list when
        /// it is null, so DSetOperacionesConDerivados is always offered to the template.
        /// </summary>
        private void addDataSourceOperacionesConDerivados()
        {
            try
            {
                List<OperacionesConDerivadosModel> listOperacionesConDerivadosModel = new List<OperacionesConDerivadosModel>();
                if (_retencion.OperacionesConDerivados != null)
                {
                    listOperacionesConDerivadosModel.Add(_retencion.OperacionesConDerivados);
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetOperacionesConDerivados", listOperacionesConDerivadosModel));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error guardar la información global en el DSetOperacionesConDerivados |  Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Only null is rejected here. Any other path, empty included, goes straight to the
        /// report's save.
        /// </summary>
        public void save(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            _localReportPDF.save(path);
        }

        /// <summary>
        /// Same check as save. The file is written by the report's saveAsync, and this method
        /// returns its awaited task.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// The report is disposed even when it was passed to the constructor, so a caller that
        /// injects one hands over its lifetime.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Returns the PDF URL as the underlying report gives it.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
