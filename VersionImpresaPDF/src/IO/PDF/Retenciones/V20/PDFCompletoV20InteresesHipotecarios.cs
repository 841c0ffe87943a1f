/*
 * Builds the printable PDF of a version 2.0 withholding document for mortgage interest from a
 * RetencionModel by filling a report template. The constructor picks the template from the
 * document's status unless a report object is supplied, and generar then loads report parameters,
 * including a QR text and the original string of the fiscal stamp, plus three data sources: the
 * withholding itself, its retained taxes and its mortgage-interest detail. save, saveAsync and
 * getUrlPdf are meant to follow generar, and Dispose releases the underlying report object.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias;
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
    /// <summary>
    /// Adapts one RetencionModel to an ILocalReportPDF; the report object is created or received
    /// once and shared by every later call.
    /// </summary>
    public class PDFCompletoV20InteresesHipotecarios : IPDF, IDisposable
    {
        /// <summary>
        /// Source data for every parameter and data source; some of its retained-tax items are
        /// modified in place during generation.
        /// </summary>
        private readonly RetencionModel _retencion;
        /// <summary>
        /// Provides the template folder and the XSLT folder used to build the original string.
        /// </summary>
        private readonly Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// Report wrapper used for all output; Dispose disposes it even when it was passed in by
        /// the caller.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;

        public PDFCompletoV20InteresesHipotecarios(RetencionModel retencion, Common.src.Model.Configuraciones.Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _retencion = retencion;
            _configuracion = configuracion;
            // Template selection runs after both fields are set because it reads the status and
            // the template path from them.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        /// <summary>
        /// Report setup order: external images are enabled because the imagen parameter carries the
        /// logo URI, then data sources are cleared, parameters are added, and the three named data
        /// sources follow.
        /// </summary>
        public void generar()
        {
            _localReportPDF.isExternalImages(true);
            _localReportPDF.clearDataSource();
            addParametros();
            addDataSourceRetencion();
            addDataSourceImpuestosRetecion();
            addDataSourceInteresesHipotecarios();
        }

        #region Métodos privados

        /// <summary>
        /// An injected report is returned unchanged with no template lookup; otherwise the status,
        /// compared in lower case, selects the cancelled template only for "cancelado", and any
        /// other value, including null, gets the current-document template.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string pathPlantilla = "";
            if (localReportPDF == null)
            {
                if (_retencion.Estatus?.ToLower() == "vigente")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionInteresesHipotecariosVigente.rdlc");
                }
                else if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Cancelado\\VersionImpresaRetencionInteresesHipotecariosCancelado.rdlc");
                }
                else
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionInteresesHipotecariosVigente.rdlc");
                }
                localReportPDF = new LocalReportPDF(pathPlantilla);
            }
            return localReportPDF;
        }

        private void addParametros()
        {
            try
            {
                // The array has exactly 42 slots and each index from 0 to 41 is filled below, so a
                // new parameter needs a larger array.
                ReportParameter[] parameters = new ReportParameter[42];
                parameters[0] = new ReportParameter("lugarExpedicion", _retencion.LugarExpedicion.selectStringNull());
                parameters[1] = new ReportParameter("nombreEmisor", _retencion.RazonSocialEmisor.selectStringNull());
                parameters[2] = new ReportParameter("rfcEmisor", _retencion.RFC_Emisor.selectStringNull());
                parameters[3] = new ReportParameter("regimenFiscalEmisor", CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor?.RegimenFiscal).selectStringNull());
                // The original string is extracted using the XSLT folder, the document version and
                // its URL.
                parameters[4] = new ReportParameter("cadenaOriginal", Common.Utilerias.CadenaOriginalExtractor.CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL));
                parameters[5] = new ReportParameter("selloEmisor", _retencion.Sello.selectStringNull());
                parameters[6] = new ReportParameter("selloSAT", (_retencion?.TimbreFiscal?.SelloSAT).selectStringNull());

                if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    // A cancellation date equal to the default DateTime, as rendered by either of
                    // two culture formats, is treated as absent and gives an empty download date.
                    if (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m.")
                    {
                        parameters[7] = new ReportParameter("fechaDescarga", "".selectStringNull());
                    }
                    else
                    {
                        parameters[7] = new ReportParameter("fechaDescarga", (_retencion?.FechaCancelacion).selectStringNull());
                    }
                }
                else
                {
                    // For documents that are not cancelled, the download date is the local time at
                    // generation, for example 05/03/2024 14:07:09.
                    parameters[7] = new ReportParameter("fechaDescarga", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").selectStringNull());
                }

                // The total operation amount is written in words with the currency fixed to MXN; a
                // null TotalesRetencion makes this line throw.
                parameters[8] = new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN")));
                parameters[9] = new ReportParameter("version", _retencion.Version);
                parameters[10] = new ReportParameter("tipo", "Retención");
                parameters[11] = new ReportParameter("curp", (_retencion.Receptor?.CurpR).selectStringNull());
                parameters[12] = new ReportParameter("folioFiscal", _retencion.UUID.selectStringNull());
                // A null Estatus is passed through selectStringNull, as template selection also
                // tolerates it.
                parameters[13] = new ReportParameter("validezSello", (_retencion.Estatus?.ToUpper()).selectStringNull());
                parameters[14] = new ReportParameter("folio", _retencion.Folio.selectStringNull());
                parameters[15] = new ReportParameter("numeroCertificacion", _retencion.NoCertificado.selectStringNull());
                parameters[16] = new ReportParameter("cerSAT", (_retencion.TimbreFiscal?.NumeroCertificadoSAT).selectStringNull());
                // With no fiscal stamp the whole expression is null, and selectStringNull handles
                // it instead of a formatted date.
                parameters[17] = new ReportParameter("fechaExpedicion", (_retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")).selectStringNull());
                parameters[18] = new ReportParameter("fechaEmision", _retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss").selectStringNull());
                parameters[19] = new ReportParameter("rfcReceptor", _retencion.RFC_Receptor.selectStringNull());
                parameters[20] = new ReportParameter("nombreReceptor", _retencion.RazonSocialReceptor.selectStringNull());
                parameters[21] = new ReportParameter("nacionalidad", (_retencion.Receptor?.NacionalidadR).selectStringNull());
                // Month codes of the period are converted by convertMesesUtil before null
                // handling, and the final month is handled the same way.
                parameters[22] = new ReportParameter("mesInicial", (_retencion.Periodo?.MesIni).convertMesesUtil().selectStringNull());
                parameters[23] = new ReportParameter("mesFinal", (_retencion.Periodo?.MesFin).convertMesesUtil().selectStringNull());
                parameters[24] = new ReportParameter("ejercicio", (_retencion.Periodo?.Ejercicio).selectStringNull());
                parameters[25] = new ReportParameter("domicilioFiscalReceptor", (_retencion.Receptor?.DomicilioFiscalReceptor).selectStringNull());
                parameters[26] = new ReportParameter("imagen", _retencion.URILogoPDF.selectStringNull());
                // The QR text is built here by addQr, which reads the same model.
                parameters[27] = new ReportParameter("imagenQR", addQr().selectStringNull());
                parameters[28] = new ReportParameter("cveRetenc", (_retencion?.CveRetenc).convertClavePagoRetencionUtil());
                parameters[29] = new ReportParameter("descRetenc", _retencion?.DescRetenc);
                // Amounts are converted with ToString, so the current culture decides the decimal
                // separator; TotalesRetencion is read without null checks on this line and the
                // five that follow.
                parameters[30] = new ReportParameter("montoTotOperacion", _retencion.TotalesRetencion.MontoTotOperacion.ToString());
                parameters[31] = new ReportParameter("montoTotGrav", _retencion?.TotalesRetencion.MontoTotGrav.ToString());
                parameters[32] = new ReportParameter("montoTotExent", _retencion?.TotalesRetencion.MontoTotExent.ToString());
                parameters[33] = new ReportParameter("montoTotRet", _retencion?.TotalesRetencion.MontoTotRet.ToString());
                parameters[34] = new ReportParameter("utilidadBimestral", _retencion?.TotalesRetencion.UtilidadBimestral.ToString());
                parameters[35] = new ReportParameter("isrCorrespondiente", _retencion?.TotalesRetencion.ISRCorrespondiente.ToString());
                // These per-tax parameters get fixed values; the actual retained taxes reach the
                // report through the DSetImpuestoRetencion data source.
                parameters[36] = new ReportParameter("baseRet", "0");
                parameters[37] = new ReportParameter("tipoPagoRet", "");
                parameters[38] = new ReportParameter("montoRet", "0");
                parameters[39] = new ReportParameter("impuestoRet");
                parameters[40] = new ReportParameter("uuid", _retencion?.UUID);
                parameters[41] = new ReportParameter("nacionalidadReceptor", (_retencion.Receptor?.NacionalidadR).selectStringNull());

                // All 42 parameters are passed to the report in a single call.
                _localReportPDF.addParameters(parameters);
            }
            catch (Exception)
            {
                // Any exception is rethrown, so a failure here stops generar before any data
                // source is added.
                throw;
            }
        }

        /// <summary>
        /// Each retained-tax item has its payment-type and tax codes replaced in place by their
        /// converted values, so the model itself holds converted codes after this call.
        /// </summary>
        private void addDataSourceImpuestosRetecion()
        {
            try
            {
                var lista = new List<TotalesRetencionImpuestoRetenidoModel>();
                // A missing tax list still yields an empty DSetImpuestoRetencion data source.
                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                {
                    foreach (var item in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        item.TipoPagoRet = item.TipoPagoRet.convertTipoPagoRetencionUtil();
                        item.ImpuestoRet = item.ImpuestoRet.convertTipoImpuestoRetencionUtil();
                        lista.Add(item);
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetImpuestoRetencion", lista));
            }
            catch (Exception ex)
            {
                // Errors are only logged, so generar continues with the next data source.
                LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private string addQr()
        {
            string txtQR = "";

            // The QR parameters take the document's Total, not the operation amount, together with
            // both RFCs, the seal, UUID, version and the receiver's nationality and tax
            // registration number.
            ParametrosQr parametroQR = new ParametrosQr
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

            txtQR = QRUtil.QRCadena(parametroQR);

            return txtQR;
        }

        private void addDataSourceRetencion()
        {
            // The whole model is wrapped as the single row of DSetRetencion.
            var lista = new List<RetencionModel>();
            try
            {
                lista.Add(_retencion);
                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", lista));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar DataSource Retencion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void addDataSourceInteresesHipotecarios()
        {
            try
            {
                var lista = new List<InteresesHipotecariosModel>();
                // With no mortgage-interest section, DSetInteresesHipotecarios is still added,
                // with zero rows.
                if (_retencion.InteresesHipotecarios != null)
                {
                    lista.Add(_retencion.InteresesHipotecarios);
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetInteresesHipotecarios", lista));
            }
            catch (Exception ex)
            {
                // Logged and swallowed, like the other data source failures.
                LoggerService.LogError("Error en guardar Datasorce DSetInteresesHipotecarios |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        #endregion Métodos privados

        #region Metodos Publicos

        public void save(string path)
        {
            // Only null is rejected; an empty path is passed on to the report.
            if (path is null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            _localReportPDF.save(path);
        }

        public async Task saveAsync(string path)
        {
            if (path is null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            // Same null check as save, then the report write is awaited.
            await _localReportPDF.saveAsync(path);
        }

        public void Dispose()
        {
            // Disposes the report object whether this class created it or received it.
            _localReportPDF.Dispose();
        }

        public string getUrlPdf()
        {
            // Returns whatever URL the report object reports for the PDF.
            return _localReportPDF.getURLpdf();
        }

        #endregion Metodos Publicos
    }
}
