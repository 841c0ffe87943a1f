/*
 * Builds the complete printable version of a version 2.0 withholding certificate by filling a
 * report template with the data of one RetencionModel. The constructor picks a template by the
 * record's status unless a report object is passed in. generar then clears old data sources, adds
 * 41 named parameters, the withheld-tax rows and the record itself as a one-row dataset. save,
 * saveAsync, getUrlPdf and Dispose all pass through to that same report object.
 */
using Common.src.Model;
using Common.src.Model.Configuraciones;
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
    /// Versión impresa completa de la constancia de retenciones v20.
    /// </summary>
    /// <seealso cref="VersionImpresaPDF.Contracts.IPDF" />
    public class PDFCompletoV20 : IPDF
    {

        /// <summary>
        /// The record that supplies every parameter, the QR data and both datasets.
        /// </summary>
        private readonly RetencionModel _retencion;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Either the report object given to the constructor or one built from the template that
        /// selectPlantilla picks.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;

        /// <summary>
        /// Inicializa una nueva instancia de la versión impresa completa de la constancia de retenciones v20 
        /// </summary>
        public PDFCompletoV20(RetencionModel retencion, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _retencion = retencion;
            _configuracion = configuracion;

            // This call has to come after the two assignments above, because selectPlantilla reads
            // _retencion.Estatus and _configuracion.Storage when no report object is supplied.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        /// <summary>
        /// Genera este formato.
        /// </summary>
        public void generar()
        {
            // The report is prepared in this order: clear any data sources left from a previous
            // call, then add the parameters, then the two datasets.
            _localReportPDF.isExternalImages(true);
            _localReportPDF.clearDataSource();
            addParametros();
            addDataSourceImpuestosRetecion();
            addDataSourceRetencion();
        }

        /// <summary>
        /// Seleccion la plantilla.
        /// </summary>
        /// <param name="localReportPDF">The local report PDF.</param>
        /// <returns></returns>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string plantilla = String.Empty;

            // A report object passed in by the caller is used as it is, and no template path is
            // built for it.
            if (localReportPDF == null)
            {
                // The status is matched without regard to case through ToLower. For example,
                // "Cancelado" picks the Cancelado template, while a null status or any other value
                // falls through to the Vigente template.
                if (_retencion.Estatus?.ToLower() == "vigente")
                {
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, Path.Combine(@"Retenciones\2.0\Vigente\", @"VersionImpresaCompletaV20Vigente.rdlc"));
                }
                else if (_retencion.Estatus?.ToLower() == "cancelado") 
                {
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, Path.Combine(@"Retenciones\2.0\Cancelado\", @"VersionImpresaCompletaV20Cancelado.rdlc"));
                }
                else
                {
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, Path.Combine(@"Retenciones\2.0\Vigente\", @"VersionImpresaCompletaV20Vigente.rdlc"));
                }

                // The template path is the storage root joined to a relative path, such as
                // Retenciones\2.0\Vigente\VersionImpresaCompletaV20Vigente.rdlc.
                localReportPDF = new LocalReportPDF(plantilla);
            }

            return localReportPDF;
        }

        #region  "Métodos privados"

        /// <summary>
        /// Añadi los parametro.
        /// </summary>
        private void addParametros()
        {
            try
            {
                // The array holds indexes 0 to 40, and every slot is filled below. Adding a
                // parameter means growing this size and using the next index.
                ReportParameter[] reportParameters = new ReportParameter[41];
                reportParameters[0] = new ReportParameter("lugarExpedicion", _retencion.LugarExpedicion?.ToString());
                reportParameters[1] = new ReportParameter("nombreEmisor", _retencion.RazonSocialEmisor?.ToString());
                reportParameters[2] = new ReportParameter("rfcEmisor", _retencion.RFC_Emisor?.ToString());
                reportParameters[3] = new ReportParameter("regimenFiscalEmisor", CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor.RegimenFiscal));
                // The original string is extracted with the XSLT files found under PathXLST, for
                // this record's version and its URL.
                reportParameters[4] = new ReportParameter("cadenaOriginal", Common.Utilerias.CadenaOriginalExtractor.CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL));
                reportParameters[5] = new ReportParameter("selloEmisor", _retencion.Sello?.ToString());
                reportParameters[6] = new ReportParameter("selloSAT", _retencion?.TimbreFiscal?.SelloSAT?.ToString());
                
                //Se agrega esta validacion para que no muestre la fecha de cancelacion diferente vacio
                if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    // These two strings are the default DateTime as ToString renders it in two
                    // different culture formats. Either one is treated as having no cancellation
                    // date, so an empty value is sent.
                    if (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m.")
                    {
                        reportParameters[7] = new ReportParameter("fechaDescarga", "");
                    }
                    else
                    {
                        reportParameters[7] = new ReportParameter("fechaDescarga", _retencion?.FechaCancelacion.ToString());
                    }

                }
                else
                {
                    // A record that is not cancelled shows the local time at which the PDF is
                    // generated, in dd/MM/yyyy HH:mm:ss format.
                    reportParameters[7] = new ReportParameter("fechaDescarga", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                }
                
                
                // The total operation amount is written out in words, with MXN as the currency.
                reportParameters[8] = new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN")));
                reportParameters[9] = new ReportParameter("version", _retencion.Version);
                reportParameters[10] = new ReportParameter("tipo", "Retención");
                reportParameters[11] = new ReportParameter("curp", _retencion.Receptor?.CurpR?.ToString());
                reportParameters[12] = new ReportParameter("folioFiscal", _retencion.UUID?.ToString());
                // Estatus is read with a null check here, as in the checks above.
                reportParameters[13] = new ReportParameter("validezSello", _retencion.Estatus?.ToString().ToUpper());
                reportParameters[14] = new ReportParameter("folio", _retencion.Folio?.ToString());
                reportParameters[15] = new ReportParameter("numeroCertificacion", _retencion.NoCertificado?.ToString());
                reportParameters[16] = new ReportParameter("cerSAT", _retencion.TimbreFiscal?.NumeroCertificadoSAT?.ToString());
                // If TimbreFiscal is null, the null-conditional makes the whole expression null,
                // so the parameter is sent without a value.
                reportParameters[17] = new ReportParameter("fechaExpedicion", _retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss"));
                reportParameters[18] = new ReportParameter("fechaEmision", _retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss"));
                reportParameters[19] = new ReportParameter("rfcReceptor", _retencion.RFC_Receptor?.ToString());
                reportParameters[20] = new ReportParameter("nombreReceptor", _retencion.RazonSocialReceptor?.ToString());
                reportParameters[21] = new ReportParameter("nacionalidad", _retencion.Receptor?.NacionalidadR?.ToString());
                reportParameters[22] = new ReportParameter("mesInicial", CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesIni));
                reportParameters[23] = new ReportParameter("mesFinal", CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesFin));
                reportParameters[24] = new ReportParameter("ejercicio", _retencion.Periodo?.Ejercicio);
                reportParameters[25] = new ReportParameter("domicilioFiscalReceptor", _retencion.Receptor?.DomicilioFiscalReceptor?.ToString());
                reportParameters[26] = new ReportParameter("imagen", _retencion.URILogoPDF?.ToString());
                // The QR string is built here, while the parameters are being filled, so it
                // reflects the same record.
                reportParameters[27] = new ReportParameter("imagenQR", addQr()?.ToString());
                reportParameters[28] = new ReportParameter("cveRetenc", _retencion?.CveRetenc?.ToString());
                reportParameters[29] = new ReportParameter("descRetenc", _retencion?.DescRetenc?.ToString());
                reportParameters[30] = new ReportParameter("montoTotOperacion", _retencion.TotalesRetencion.MontoTotOperacion.ToString());
                reportParameters[31] = new ReportParameter("montoTotGrav", _retencion?.TotalesRetencion.MontoTotGrav.ToString());
                reportParameters[32] = new ReportParameter("montoTotExent", _retencion?.TotalesRetencion.MontoTotExent.ToString());
                reportParameters[33] = new ReportParameter("montoTotRet", _retencion?.TotalesRetencion.MontoTotRet.ToString());
                reportParameters[34] = new ReportParameter("utilidadBimestral", _retencion?.TotalesRetencion.UtilidadBimestral.ToString());
                reportParameters[35] = new ReportParameter("isrCorrespondiente", _retencion?.TotalesRetencion.ISRCorrespondiente.ToString());
                // These four are always sent as empty strings. The values for each withheld tax
                // reach the report as rows of DSetImpuestoRetencion instead.
                reportParameters[36] = new ReportParameter("baseRet", "");
                reportParameters[37] = new ReportParameter("tipoPagoRet", "");
                reportParameters[38] = new ReportParameter("montoRet", "");
                reportParameters[39] = new ReportParameter("impuestoRet", "");
                reportParameters[40] = new ReportParameter("uuid", _retencion?.UUID);

                _localReportPDF.addParameters(reportParameters);
            }

            catch (Exception)
            {
                // An exception here reaches the caller of generar. The two dataset methods below
                // log their errors and carry on instead.
                throw;
            }
        }

        /// <summary>
        /// Añadi los impuestos retenidos en el data source.
        /// </summary>
        private void addDataSourceImpuestosRetecion()
        {
            try {
                List<TotalesRetencionImpuestoRetenidoModel> datasource = new List<TotalesRetencionImpuestoRetenidoModel>();

                // With no withheld taxes, the loop is skipped and an empty list is still
                // registered, so the template always receives the dataset.
                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                {
                    foreach (TotalesRetencionImpuestoRetenidoModel concepto in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        // The payment type and tax codes are converted to their display text and
                        // written back into the items of _retencion itself, so the model keeps the
                        // converted values afterwards.
                        concepto.TipoPagoRet = CFDIUtil.convertTipoPagoRetencionUtil(concepto.TipoPagoRet);
                        concepto.ImpuestoRet = CFDIUtil.convertTipoImpuestoRetencionUtil(concepto.ImpuestoRet);
                        datasource.Add(concepto);
                    }
                }
                   

                _localReportPDF.addDataSource(new ReportDataSource("DSetImpuestoRetencion", datasource));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + ex.Message, Common.src.Enum.TipoLog.LOG_REPORTE);
            }
        }

        /// <summary>
        /// Añadi Qr.
        /// </summary>
        /// <returns></returns>
        private string addQr()
        {
            string base64QR = "";
            // The QR content is built from the issuer and receiver RFCs, the seal, the UUID, the
            // total and the version, together with the receiver's nationality and tax registration
            // number.
            ParametrosQr parametrosQr = new ParametrosQr()
            {
                RFCEmisor = _retencion?.RFC_Emisor,
                RFCReceptor = _retencion?.RFC_Receptor,
                Sello = _retencion.Sello,
                UUID = _retencion.UUID,
                Total = _retencion.Total,
                Version =  _retencion.Version,
                Nacionalidad = _retencion?.Receptor?.NacionalidadR,
                NumeroRegistroTributario = _retencion?.Receptor?.NumeroRegistroTributario
            };

            base64QR = QRUtil.QRCadena(parametrosQr);

            return base64QR;
        }

        /// <summary>
        /// Añadi data source global.
        /// </summary>
        private void addDataSourceRetencion()
        {
            List<RetencionModel> datasource = new List<RetencionModel>();

            try
            {
                // The record is wrapped in a one-item list so the template can read its fields as
                // a dataset named DSetRetencion.
                datasource.Add(_retencion);

                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", datasource));
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error guardar DataSource Retencion |  Error: " + e.Message, Common.src.Enum.TipoLog.LOG_REPORTE);
            }
        }

        #endregion

        /// <summary>
        /// Guarda este formato.
        /// </summary>
        /// <param name="path">The path.</param>
        public void save(string path)
        {
            // Only null is rejected here, and an empty path goes on to the report object.
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            _localReportPDF.save(path);
        }

        /// <summary>
        /// Guarda de forma asíncrona en este formato.
        /// </summary>
        /// <param name="path">The path.</param>
        public async Task saveAsync(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);
        }


        public void Dispose()
        {
            // Releases the report object, whether it was built here or passed in by the caller.
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Envía la url del pdf.
        /// </summary>
        /// <returns></returns>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
