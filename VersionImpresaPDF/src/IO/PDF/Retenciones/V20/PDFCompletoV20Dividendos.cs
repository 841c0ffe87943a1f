/*
*
* El código PDFCompletoV20Dividendos.cs representa la versión impresa del PDF para retenciones 2.0 en su modalidad Dividendos.
* Este nos devuelve un objeto del tipo Stream, el cual es la representacion del archivo PDF.
*
*/

using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using VersionImpresaPDF.Contracts;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using Common.src.Model.Configuraciones;
using Common.Utilerias.CadenaOriginalExtractor;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V20
{
    /// <summary>
    /// 
    ///   Generador del PDF de las retenciones modalidad: Dividendos.
    /// 
    /// </summary>
    /// <param name="retencion">
    ///   - Objeto de tipo Common.src.Model.RetencionModel
    ///   - Representacion del XML en memoria.
    /// </param>
    public class PDFCompletoV20Dividendos : IPDF, IDisposable
    {
        /// <summary>
        /// The retention model the report is built from; the data-source steps write converted
        /// description text back into its tax items and dividend record, so callers holding the
        /// same instance see those changed values afterwards.
        /// </summary>
        private readonly RetencionModel _retencion;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// The report engine that receives every parameter and data source, and is used for saving
        /// and for the download URL; this class disposes it, including one supplied by the caller.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;

        public PDFCompletoV20Dividendos(RetencionModel retencion, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _retencion = retencion;
            _configuracion = configuracion;
            // Runs last in the constructor because selectPlantilla reads _retencion and
            // _configuracion, which must already be assigned at that point.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        /// <summary>
        /// Fills the report and must be called before save, saveAsync or getUrlPdf for the output
        /// to carry this retention's data. External images are enabled and earlier data sources
        /// cleared before anything is added, then parameters go in first and the three data sources
        /// (DSetRetencion, DSetImpuestoRetencion, DSetDividendos) follow.
        /// </summary>
        public void generar()
        {
            _localReportPDF.isExternalImages(true);
            _localReportPDF.clearDataSource();
            addParametros();
            addDataSourceRetencion();
            addDataSourceImpuestosRetecion();
            addDataSourceDividendos();
        }

        /// <summary>
        /// An engine passed by the caller is returned unchanged and no template path is built.
        /// Otherwise the template is picked from Estatus, ignoring case: "Cancelado" becomes
        /// "cancelado" and selects the cancelled template, while "Vigente", any other text or a
        /// null Estatus (the ?. yields null and neither comparison matches) selects the current
        /// template.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            var path = "";
            if (localReportPDF == null)
            {
                if(_retencion.Estatus?.ToLower() == "vigente")
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionDividendosVigente.rdlc");
                }
                else if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Cancelado\\VersionImpresaRetencionDividendosCancelado.rdlc");
                }
                else
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionDividendosVigente.rdlc");
                }
                // The chosen path is combined with the configured template folder, so that folder
                // must be set whenever no engine is supplied.
                localReportPDF = new LocalReportPDF(path);
            }
            return localReportPDF;
        }

        /// <summary>
        /// Builds every report parameter in a single array. Nullable values go through
        /// NullUtil.selectStringNull, and catalogue codes such as the fiscal regime, months and
        /// retention key are turned into readable text through CFDIUtil. Any exception is rethrown
        /// unchanged, so a failure here stops generar, unlike the data-source steps, which only
        /// log.
        /// </summary>
        private void addParametros()
        {
            try
            {
                // TotalesRetencion is dereferenced without a null check in montoTotalTexto and
                // montoTotOperacion, so it must be present or this array throws. The QR text is
                // produced by addQr while the array is built. The trailing numbers on each entry
                // are kept as they stand.
                ReportParameter[] reportParameters = new ReportParameter[] {
                    new ReportParameter("lugarExpedicion", NullUtil.selectStringNull(_retencion.LugarExpedicion)),       //1
                    new ReportParameter("nombreEmisor", NullUtil.selectStringNull(_retencion.RazonSocialEmisor)),        //2
                    new ReportParameter("rfcEmisor", NullUtil.selectStringNull(_retencion.RFC_Emisor)),                  //4
                    new ReportParameter("regimenFiscalEmisor", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor?.RegimenFiscal))), //7
                    new ReportParameter("cadenaOriginal",CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST,_retencion.Version, _retencion.URL)),    //8
                    new ReportParameter("selloEmisor", NullUtil.selectStringNull(_retencion.Sello)),                      //9
                    new ReportParameter("selloSAT",NullUtil.selectStringNull(_retencion?.TimbreFiscal?.SelloSAT)),      //10
                    _retencion.Estatus?.ToLower() == "cancelado" ? _retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m." ? new ReportParameter("fechaDescarga", NullUtil.selectStringNull("")) : new ReportParameter("fechaDescarga", NullUtil.selectStringNull(_retencion?.FechaCancelacion)) : new ReportParameter("fechaDescarga", NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"))),     //11
                    new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN"))), //13
                    new ReportParameter("version", _retencion.Version),         //14
                    new ReportParameter("tipo", "Retención"),                                                     //15
                    new ReportParameter("curp", NullUtil.selectStringNull(_retencion.Receptor?.CurpR)),                //17
                    new ReportParameter("folioFiscal", NullUtil.selectStringNull(_retencion.UUID)),                    //18
                    new ReportParameter("validezSello", NullUtil.selectStringNull(_retencion.Estatus?.ToUpper())),                 //19
                    new ReportParameter("folio", NullUtil.selectStringNull(_retencion.Folio)),                            //20
                    new ReportParameter("numeroCertificacion", NullUtil.selectStringNull(_retencion.NoCertificado)),      //21
                    new ReportParameter("cerSAT", NullUtil.selectStringNull(_retencion.TimbreFiscal?.NumeroCertificadoSAT)),//24
                    new ReportParameter("fechaExpedicion", NullUtil.selectStringNull(_retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss"))),    //25
                    new ReportParameter("fechaEmision", NullUtil.selectStringNull(_retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss"))),                             //26

                    //-----------------------Datos del reseptor-----------------------
                    new ReportParameter("rfcReceptor", NullUtil.selectStringNull(_retencion.RFC_Receptor)),                 //27
                    new ReportParameter("nombreReceptor", NullUtil.selectStringNull(_retencion.RazonSocialReceptor)),       //28
                    new ReportParameter("nacionalidad", NullUtil.selectStringNull(_retencion.Receptor?.NacionalidadR)),        //32

                    new ReportParameter("mesInicial", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesIni))),                       //33
                    new ReportParameter("mesFinal", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesFin))),                      //34
                    new ReportParameter("ejercicio", NullUtil.selectStringNull(_retencion.Periodo?.Ejercicio)),                       //45

                    new ReportParameter("domicilioFiscalReceptor", NullUtil.selectStringNull(_retencion.Receptor?.DomicilioFiscalReceptor)),       //52
                    new ReportParameter("imagen", NullUtil.selectStringNull(_retencion.URILogoPDF)),                     //55
                    new ReportParameter("imagenQR", NullUtil.selectStringNull(addQr())),                                 //56

                    //------------------------- totales de la retencion ------------------------------
                    new ReportParameter("cveRetenc", CFDIUtil.convertClavePagoRetencionUtil(_retencion?.CveRetenc)),     //59
                    new ReportParameter("descRetenc", _retencion?.DescRetenc),                                           //60
                    new ReportParameter("montoTotOperacion",_retencion.TotalesRetencion.MontoTotOperacion.ToString()),                             //65
                    new ReportParameter("montoTotGrav",_retencion?.TotalesRetencion.MontoTotGrav.ToString()),   //66
                    new ReportParameter("montoTotExent",_retencion?.TotalesRetencion.MontoTotExent.ToString()),  //67
                    new ReportParameter("montoTotRet",_retencion?.TotalesRetencion.MontoTotRet.ToString()),  //68

                    new ReportParameter("utilidadBimestral",_retencion?.TotalesRetencion.UtilidadBimestral.ToString()),  //69
                    new ReportParameter("isrCorrespondiente",_retencion?.TotalesRetencion.ISRCorrespondiente.ToString()),  //71

                    //-------------------- retencion 2.0
                    new ReportParameter("baseRet","0"),    //76
                    new ReportParameter("tipoPagoRet",""),   //77
                    new ReportParameter("montoRet","0"),  //78
                    new ReportParameter("impuestoRet",""),  //79

                    new ReportParameter("uuid", _retencion?.UUID),
                };
                // All parameters are handed over in one call, after the whole array has been built
                // successfully.
                _localReportPDF.addParameters(reportParameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Turns each retained tax's payment-type and tax codes into text through CFDIUtil and
        /// collects the items into a list. If ImpuestosRetenidos is null, an empty list is still
        /// registered, so the report gets the DSetImpuestoRetencion source with zero rows. The
        /// baseRet, tipoPagoRet, montoRet and impuestoRet parameters are fixed placeholders, and
        /// these items are passed to the report as this data source.
        /// </summary>
        private void addDataSourceImpuestosRetecion()
        {
            try
            {
                List<Common.src.Model.Retencion.TotalesRetencionImpuestoRetenidoModel> impuestos = new List<Common.src.Model.Retencion.TotalesRetencionImpuestoRetenidoModel>();
                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                {
                    foreach (var item in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        // This overwrites the model's own item and does not copy it; calling
                        // generar a second time on the same model would feed the already-converted
                        // text back into the converter.
                        item.TipoPagoRet = CFDIUtil.convertTipoPagoRetencionUtil(item.TipoPagoRet);
                        item.ImpuestoRet = CFDIUtil.convertTipoImpuestoRetencionUtil(item.ImpuestoRet);
                        impuestos.Add(item);
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetImpuestoRetencion", impuestos));
            }
            catch (Exception error)
            {
                // An error is logged and not rethrown, so generation goes on and this data source
                // may be missing from the report.
                LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + error.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Gathers the emitter and receiver RFCs, seal, UUID, total, version, nationality and tax
        /// registration number from the model and passes them to QRUtil.QRCadena. The string it
        /// returns becomes the imagenQR parameter.
        /// </summary>
        private string addQr()
        {
            var qrCode = "";
            ParametrosQr parametrosQr = new ParametrosQr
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
            qrCode = QRUtil.QRCadena(parametrosQr);
            return qrCode;
        }

        /// <summary>
        /// The report data source needs a collection, so the single retention is wrapped in a
        /// one-item list and the report sees exactly one row. A failure is logged and swallowed.
        /// </summary>
        private void addDataSourceRetencion()
        {
            List<RetencionModel> _retenciones = new List<RetencionModel>();
            try
            {
                _retenciones.Add(_retencion);
                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", _retenciones));
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error guardar DataSource Retencion |  Error: " + error.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Converts the dividend type code (CveTipDivOUtil) to its description and stores it back
        /// on the model before adding the record as the only row. When Dividendos is null, an empty
        /// list is registered, so DSetDividendos exists with zero rows.
        /// </summary>
        private void addDataSourceDividendos()
        {
            try
            {
                List<Common.src.Model.Retencion.DividendoModel> dividendos = new List<Common.src.Model.Retencion.DividendoModel>();
                if(_retencion.Dividendos != null)
                {
                    // The code is converted through ToString, so whatever value the model holds is
                    // sent to CFDIUtil as text; the converted text then replaces that value on the
                    // model.
                    var cveTipDivOUtil = CFDIUtil.convertClaveTipoDividendoUtilidadDistribUtil(_retencion?.Dividendos.CveTipDivOUtil.ToString());
                    _retencion.Dividendos.CveTipDivOUtil = cveTipDivOUtil;
                    dividendos.Add(_retencion.Dividendos);
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetDividendos", dividendos));
            }
            catch (Exception error)
            {
                // A failure is logged and not rethrown, so the PDF is still produced without
                // dividend data.
                LoggerService.LogError("Error guardar la información global en el DSetDividendos |  Error: " + error.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// 
        /// Guarda el archivo PDF en disco.
        /// 
        /// </summary>
        /// <param name="path">
        ///   - String
        ///   - Ruta en donde se guardar el archivo.
        /// </param>
        public void save(string path)
        {
            // Only a null path is rejected here; an empty or invalid path goes straight to the
            // report engine and fails there, if it fails at all.
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            _localReportPDF.save(path);
        }

        /// <summary>
        /// 
        ///   Guarda el archivo PDF en disco de manera asincrona.
        /// 
        /// </summary>
        /// <param name="path">
        /// - String
        /// - Ruta en donde se guardar el archivo.
        /// </param>
        public async Task saveAsync(string path)
        {
            // Same null check as save; the asynchronous write is awaited, so engine errors surface
            // on the returned task.
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// 
        ///   Libera los recursos de la memoria del Objeto PDFCompletoV20Dividendos.
        /// 
        /// </summary>
        public void Dispose()
        {
            // Disposes the engine even when it came from the caller through the constructor, so
            // the caller must not reuse that engine after disposing this object.
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// 
        ///   Retorna la URL de descarga del PDF.
        ///   
        /// </summary>
        /// <returns>
        ///   - String
        ///   - URL de descarga | download.
        /// </returns>
        public string getUrlPdf()
        {
            // Delegates straight to the report engine; the result depends on how that engine
            // produces or stores the PDF.
            return _localReportPDF.getURLpdf();
        }
    }
}
