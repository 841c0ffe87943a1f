/*
 * Fills a report template with the data of one version 2.0 withholding record that carries prize
 * data, and saves the result as a PDF. The constructor picks the template from the record's status
 * unless a report object is passed in. Then generar loads 41 report parameters and the
 * DSetRetencion, DSetImpuestoRetencion and DSetPremios data sources into that object. After that,
 * save or saveAsync writes the file, and getUrlPdf reads back the report object's PDF URL. The
 * report object is shared by every method and is released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias;
using Common.Utilerias.CadenaOriginalExtractor;
using Microsoft.Reporting.WinForms;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V20
{
    public class PDFCompletoV20Premios : IPDF, IDisposable
    {
        private readonly RetencionModel _retencion;

        /// <summary>
        /// Configuraciones utilizadas para los PDF's
        /// </summary>
        private readonly Configuracion _configuracion;

        /// <summary>
        /// Power para el llenado y generacion del pdf
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;

        public PDFCompletoV20Premios(RetencionModel retencion, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _retencion = retencion;
            _configuracion = configuracion;
            // selectPlantilla reads _retencion and _configuracion, so both fields must be assigned
            // before this call.
            _localReportPDF = selectPlantilla(localReportPDF);
        }
        public void generar()
        {
            // The "imagen" parameter carries the logo URI from URILogoPDF, which the template can
            // only show if it is allowed to load external images.
            _localReportPDF.isExternalImages(true);
            // Clearing first makes a repeated generar call start from an empty set of data sources
            // instead of adding a second copy of each.
            _localReportPDF.clearDataSource();

            // Parameters go first: addParametros rethrows its errors, so a failure there stops
            // generar before any data source is added. The three data-source methods log their
            // errors and let generar continue.
            addParametros();
            addDataSourceRetencion();
            addDataSourceImpuestosRetecion();

            addDataSourcePremios();
        }

        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            // When a report object is injected, no template path is built and that object is
            // returned unchanged.
            string plantilla = "";
            if (localReportPDF == null)
            {
                // The status is compared in lower case, so "Vigente" and "VIGENTE" both match. A
                // null status matches neither branch and gets the default template below.
                if (_retencion.Estatus?.ToLower() == "vigente")
                {
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionDividendosVigente.rdlc");
                }
                else if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Cancelado\\VersionImpresaCompletaV20Cancelado.rdlc");
                }
                else
                {
                    // Default case, if status is neither "vigente" nor "cancelado"
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionDividendosVigente.rdlc");
                }

                localReportPDF = new LocalReportPDF(plantilla);
            }
            return localReportPDF;
        }

        private void addParametros()
        {
            try
            {
                // The array has exactly 41 slots (indices 0 to 40), and every slot is filled
                // below. Adding a parameter means enlarging the array.
                var reportParameters = new ReportParameter[41];
                reportParameters[0] = new ReportParameter("lugarExpedicion", NullUtil.selectStringNull(_retencion.LugarExpedicion));
                reportParameters[1] = new ReportParameter("nombreEmisor", NullUtil.selectStringNull(_retencion.RazonSocialEmisor));
                reportParameters[2] = new ReportParameter("rfcEmisor", NullUtil.selectStringNull(_retencion.RFC_Emisor));


                reportParameters[3] = new ReportParameter("regimenFiscalEmisor", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor?.RegimenFiscal)));
                // The original string of the fiscal stamp is extracted from the document at
                // _retencion.URL, using the XSLT folder and the record's version.
                reportParameters[4] = new ReportParameter("cadenaOriginal",
                    CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL));
                reportParameters[5] = new ReportParameter("selloEmisor", NullUtil.selectStringNull(_retencion.Sello));
                reportParameters[6] = new ReportParameter("selloSAT", NullUtil.selectStringNull(_retencion?.TimbreFiscal?.SelloSAT));
                // For a cancelled record, fechaDescarga shows the cancellation date. For any other
                // status, it shows the time the PDF is generated.
                if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    // Both strings are the year-1 default date as printed by two different culture
                    // formats, one 24-hour and one Spanish 12-hour. An unset date printed in any
                    // other format fails both tests and reaches the else branch as a date.
                    if (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m.")
                    {
                        reportParameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(""));
                    }
                    else
                    {
                        reportParameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(_retencion?.FechaCancelacion));
                    }
                }
                else
                {
                    // This uses local time in a 24-hour day/month/year format, e.g. 5 March 2024
                    // at 14:07:09 becomes "05/03/2024 14:07:09".
                    reportParameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
                }

                // TotalesRetencion is dereferenced here without a null check, so it must be set
                // before generar runs. The total is written out in words as Mexican pesos.
                reportParameters[8] = new ReportParameter("montoTotalTexto",
                    ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN")));

                reportParameters[9] = new ReportParameter("version", _retencion.Version);
                reportParameters[10] = new ReportParameter("tipo", "Retención");
                reportParameters[11] = new ReportParameter("curp", NullUtil.selectStringNull(_retencion.Receptor?.CurpR));
                reportParameters[12] = new ReportParameter("folioFiscal", NullUtil.selectStringNull(_retencion.UUID));
                // Like the checks above, this call uses a null-conditional, so a null Estatus
                // gives an empty value.
                reportParameters[13] = new ReportParameter("validezSello", NullUtil.selectStringNull(_retencion.Estatus?.ToUpper()));
                reportParameters[14] = new ReportParameter("folio", NullUtil.selectStringNull(_retencion.Folio));

                reportParameters[15] = new ReportParameter("numeroCertificacion", NullUtil.selectStringNull(_retencion.NoCertificado));
                reportParameters[16] = new ReportParameter("cerSAT", NullUtil.selectStringNull(_retencion.TimbreFiscal?.NumeroCertificadoSAT));
                // If TimbreFiscal is null, the whole expression is null, including the formatted
                // date.
                reportParameters[17] = new ReportParameter("fechaExpedicion", NullUtil.selectStringNull(_retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")));

                reportParameters[18] = new ReportParameter("fechaEmision", NullUtil.selectStringNull(_retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss")));

                reportParameters[19] = new ReportParameter("rfcReceptor", NullUtil.selectStringNull(_retencion.RFC_Receptor));
                reportParameters[20] = new ReportParameter("nombreReceptor", NullUtil.selectStringNull(_retencion.RazonSocialReceptor));
                reportParameters[21] = new ReportParameter("nacionalidad", NullUtil.selectStringNull(_retencion.Receptor?.NacionalidadR));


                // The period's month values are turned into month names by CFDIUtil before being
                // passed to the template.
                reportParameters[22] = new ReportParameter("mesInicial", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesIni)));
                // The month name goes through selectStringNull, like mesInicial above.
                reportParameters[23] = new ReportParameter("mesFinal", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesFin)));
                reportParameters[24] = new ReportParameter("ejercicio", NullUtil.selectStringNull(_retencion.Periodo?.Ejercicio));

                reportParameters[25] = new ReportParameter("domicilioFiscalReceptor", NullUtil.selectStringNull(_retencion.Receptor?.DomicilioFiscalReceptor));

                reportParameters[26] = new ReportParameter("imagen", NullUtil.selectStringNull(_retencion.URILogoPDF));


                // The QR content is built from the record at this point, by addQr.
                reportParameters[27] = new ReportParameter("imagenQR", NullUtil.selectStringNull(addQr()));
                // The retention key is translated through CFDIUtil, while the description below is
                // passed as stored.
                reportParameters[28] = new ReportParameter("cveRetenc", CFDIUtil.convertClavePagoRetencionUtil(_retencion?.CveRetenc));
                reportParameters[29] = new ReportParameter("descRetenc", _retencion?.DescRetenc);

                reportParameters[30] = new ReportParameter("montoTotOperacion", _retencion.TotalesRetencion.MontoTotOperacion.ToString());
                reportParameters[31] = new ReportParameter("montoTotGrav", _retencion?.TotalesRetencion.MontoTotGrav.ToString());
                reportParameters[32] = new ReportParameter("montoTotExent", _retencion?.TotalesRetencion.MontoTotExent.ToString());
                reportParameters[33] = new ReportParameter("montoTotRet", _retencion?.TotalesRetencion.MontoTotRet.ToString());

                reportParameters[34] = new ReportParameter("utilidadBimestral", _retencion?.TotalesRetencion.UtilidadBimestral.ToString());
                reportParameters[35] = new ReportParameter("isrCorrespondiente", _retencion?.TotalesRetencion.ISRCorrespondiente.ToString());

                // These four parameters get fixed values. The per-tax values reach the report
                // through the DSetImpuestoRetencion data source instead.
                reportParameters[36] = new ReportParameter("baseRet", "0");
                reportParameters[37] = new ReportParameter("tipoPagoRet", "");
                reportParameters[38] = new ReportParameter("montoRet", "0");
                reportParameters[39] = new ReportParameter("impuestoRet", "");

                // The same UUID as folioFiscal, but passed without selectStringNull, so a null
                // UUID stays null here.
                reportParameters[40] = new ReportParameter("uuid", _retencion?.UUID);
                _localReportPDF.addParameters(reportParameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void addDataSourceImpuestosRetecion()
        {
            try
            {
                // Builds the tax rows for the report. With no taxes, an empty list is still added,
                // so the DSetImpuestoRetencion data source always exists for the template.
                var impuestoList = new List<TotalesRetencionImpuestoRetenidoModel>();

                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                {
                    foreach (var item in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        // The converted text is written back into the record's own items, not into
                        // copies, so after generar the model holds the translated payment type and
                        // tax names.
                        item.TipoPagoRet = CFDIUtil.convertTipoPagoRetencionUtil(item.TipoPagoRet);
                        item.ImpuestoRet = CFDIUtil.convertTipoImpuestoRetencionUtil(item.ImpuestoRet);
                        impuestoList.Add(item);
                    }
                }


                _localReportPDF.addDataSource(
                    new ReportDataSource("DSetImpuestoRetencion", impuestoList)
                );
            }
            catch (Exception err)
            {
                // Errors are logged at the LOG_INFO level and swallowed, so the report is built
                // without this data source.
                LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + err.Message, TipoLog.LOG_INFO);
            }
        }
        private string addQr()
        {
            string strCodigoQr = "";
            // Gathers the identifying fields of the record for the QR. Receptor-based fields are
            // null when the record has no Receptor.
            var data = new ParametrosQr()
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
            strCodigoQr = QRUtil.QRCadena(data);
            return strCodigoQr;
        }
        private void addDataSourceRetencion()
        {
            // The record is wrapped in a one-item list, so the template sees DSetRetencion as a
            // single row.
            var retencionModel = new List<RetencionModel>();
            try
            {
                retencionModel.Add(_retencion);
                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", retencionModel)
                );
            }
            catch (Exception err)
            {
                LoggerService.LogError("Error guardar DataSource Retencion |  Error: " + err.Message, TipoLog.LOG_INFO);
            }

        }
        private void addDataSourcePremios()
        {
            try
            {
                // Premios on the record is a single PremioModel, so this list has one row when it
                // is set and none when it is null.
                var Premios = new List<PremioModel>();

                if (_retencion.Premios != null)
                {
                    Premios.Add(_retencion.Premios);
                }

                _localReportPDF.addDataSource(
                    new ReportDataSource("DSetPremios", Premios)
                );
            }
            catch (Exception err)
            {
                LoggerService.LogError("Error guardar la información global en el DSetPremios |  Error: " + err.Message, TipoLog.LOG_INFO);
            }
        }
        public void save(string path)
        {
            // Only null is rejected; an empty path is passed on to the report object.
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            // Writes out whatever generar loaded into the report object, so generar should be
            // called first.
            _localReportPDF.save(path);
        }
        public async Task saveAsync(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            // Same null check as save, with the write awaited asynchronously.
            await _localReportPDF.saveAsync(path);
        }
        /// <summary>
        /// The report object is disposed even when it was injected through the constructor, so the
        /// caller must not use it after this.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Asks the report object for its PDF URL; this class stores no URL of its own.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
