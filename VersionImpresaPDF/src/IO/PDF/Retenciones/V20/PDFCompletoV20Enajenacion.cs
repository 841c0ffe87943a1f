/*
 * Builds the printable PDF for a 2.0 withholding record that carries an "Enajenacion" section by
 * filling an RDLC local report. The constructor picks the template from the record's status unless
 * a report object is passed in. generar clears the report's data sources, then adds the parameter
 * set and three data sources. save, saveAsync and getUrlPdf only forward to the wrapped report, so
 * generar has to run first for the output to hold any data. The one wrapped report is shared by
 * every method and released by Dispose.
 */
using Common;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.Utilerias;
using Common.Loggin;
using Microsoft.Reporting.WinForms;
using System;
using System.IO;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Utilerias.CFDI;
using Common.Utilerias.CadenaOriginalExtractor;
using Common.src.Utilerias;

namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V20
{
    public class PDFCompletoV20Enajenacion : IPDF, IDisposable
    {
        #region Atributos Locales      
        /// <summary>
        /// Record read by every step; addDataSourceImpuestosRetecion also writes converted text
        /// back into its tax items.
        /// </summary>
        private readonly RetencionModel _retencion;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Report that receives parameters and data sources and does the saving; either supplied by
        /// the caller or built by selectPlantilla.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;
        #endregion

        #region Constructors      
        public PDFCompletoV20Enajenacion(RetencionModel retencion, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _retencion = retencion;
            _configuracion = configuracion;
            // selectPlantilla reads _retencion and _configuracion, so both assignments must come
            // before this call.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        public void generar()
        {
            // Set first, ahead of the "imagen" parameter, which carries the logo URI.
            _localReportPDF.isExternalImages(true);
            // Clearing before adding means a second call starts from no sources instead of adding
            // the same source names again.
            _localReportPDF.clearDataSource();
                        
            // addParametros rethrows its errors and stops generar, while the three data-source
            // methods log and carry on, leaving the report without that set.
            addParametros();
            addDataSourceRetencion();
            addDataSourceEnajenacion();
            addDataSourceImpuestosRetecion();
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// Returns a supplied report unchanged; otherwise the status is lowercased, so "CANCELADO"
        /// picks the cancelled template, and "vigente", null or any other value picks the in-force
        /// template.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string path = "";

            if (localReportPDF is null)
            {
                // A null Estatus gives null through ?., matches neither branch and falls to the
                // final else.
                if (_retencion.Estatus?.ToLower() == "vigente")
                {
                    path = Path.Combine(_configuracion.Storage.PathPlantillas, @"Retenciones\2.0\Vigente\VersionImpresaRetencionEnajenacionVigente.rdlc");
                }
                else if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    path = Path.Combine(_configuracion.Storage.PathPlantillas, @"Retenciones\2.0\Cancelado\VersionImpresaRetencionEnajenacionCancelado.rdlc");
                }
                else
                {
                    path = Path.Combine(_configuracion.Storage.PathPlantillas, @"Retenciones\2.0\Vigente\VersionImpresaRetencionEnajenacionVigente.rdlc");
                }

                // A report created here is owned by this object and released in Dispose.
                localReportPDF = new LocalReportPDF(path);
            }

            return localReportPDF;
        }

        private void addParametros()
        {
            try
            {
                // Each name must match a parameter declared in the RDLC template. For
                // fechaDescarga, a cancelled record shows FechaCancelacion unless its text is the
                // default date in either of the two formats checked, which shows empty; any other
                // status shows the current time as dd/MM/yyyy HH:mm:ss. montoTotalTexto spells
                // MontoTotOperacion out in words for MXN. baseRet, tipoPagoRet, montoRet and
                // impuestoRet are fixed at 0 or empty; the per-tax rows go through the
                // DSetImpuestoRetencion source.
                ReportParameter[] parameters =
                {
                    new ReportParameter("lugarExpedicion",NullUtil.selectStringNull(_retencion.LugarExpedicion)),
                    new ReportParameter("nombreEmisor",NullUtil.selectStringNull(_retencion.RazonSocialEmisor)),
                    new ReportParameter("rfcEmisor",NullUtil.selectStringNull(_retencion.RFC_Emisor)),
                    new ReportParameter("regimenFiscalEmisor",NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor?.RegimenFiscal))),
                    new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL)),
                    new ReportParameter("selloEmisor",NullUtil.selectStringNull(_retencion.Sello)),
                    new ReportParameter("selloSAT",NullUtil.selectStringNull(_retencion?.TimbreFiscal?.SelloSAT)),
                    (_retencion.Estatus?.ToLower() == "cancelado") ? (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m." ? new ReportParameter("fechaDescarga",NullUtil.selectStringNull("")) : new ReportParameter("fechaDescarga",NullUtil.selectStringNull(_retencion?.FechaCancelacion))) : new ReportParameter("fechaDescarga",NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"))),
                    new ReportParameter("montoTotalTexto",ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion,ConvertidorMonedaLetra.convertir("MXN"))),
                    new ReportParameter("version",_retencion.Version),
                    new ReportParameter("tipo","Retención"),
                    new ReportParameter("curp",NullUtil.selectStringNull(_retencion.Receptor?.CurpR)),
                    new ReportParameter("folioFiscal",NullUtil.selectStringNull(_retencion.UUID)),
                    new ReportParameter("validezSello",NullUtil.selectStringNull(_retencion.Estatus?.ToUpper())),
                    new ReportParameter("folio",NullUtil.selectStringNull(_retencion.Folio)),
                    new ReportParameter("numeroCertificacion",NullUtil.selectStringNull(_retencion.NoCertificado)),
                    new ReportParameter("cerSAT",NullUtil.selectStringNull(_retencion.TimbreFiscal?.NumeroCertificadoSAT)),
                    new ReportParameter("fechaExpedicion",NullUtil.selectStringNull(_retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss"))),
                    new ReportParameter("fechaEmision",NullUtil.selectStringNull(_retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss"))),
                    new ReportParameter("rfcReceptor",NullUtil.selectStringNull(_retencion.RFC_Receptor)),
                    new ReportParameter("nombreReceptor",NullUtil.selectStringNull(_retencion.RazonSocialReceptor)),
                    new ReportParameter("nacionalidad",NullUtil.selectStringNull(_retencion.Receptor?.NacionalidadR)),
                    new ReportParameter("mesInicial",NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesIni))),
                    new ReportParameter("mesFinal",NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesFin))),
                    new ReportParameter("ejercicio",NullUtil.selectStringNull(_retencion.Periodo?.Ejercicio)),
                    new ReportParameter("domicilioFiscalReceptor",NullUtil.selectStringNull(_retencion.Receptor?.DomicilioFiscalReceptor)),
                    new ReportParameter("imagen",NullUtil.selectStringNull(_retencion.URILogoPDF)),
                    new ReportParameter("imagenQR",NullUtil.selectStringNull(addQr())),
                    new ReportParameter("cveRetenc",CFDIUtil.convertClavePagoRetencionUtil(_retencion?.CveRetenc)),
                    new ReportParameter("descRetenc",_retencion?.DescRetenc),
                    new ReportParameter("montoTotOperacion",_retencion.TotalesRetencion.MontoTotOperacion.ToString()),
                    new ReportParameter("montoTotGrav",_retencion?.TotalesRetencion.MontoTotGrav.ToString()),
                    new ReportParameter("montoTotExent",_retencion?.TotalesRetencion.MontoTotExent.ToString()),
                    new ReportParameter("montoTotRet",_retencion?.TotalesRetencion.MontoTotRet.ToString()),
                    new ReportParameter("utilidadBimestral",_retencion?.TotalesRetencion.UtilidadBimestral.ToString()),
                    new ReportParameter("isrCorrespondiente",_retencion?.TotalesRetencion.ISRCorrespondiente.ToString()),              
                    new ReportParameter("baseRet",0.ToString()),
                    new ReportParameter("tipoPagoRet", ""),
                    new ReportParameter("montoRet",0.ToString()),
                    new ReportParameter("impuestoRet", ""),
                    new ReportParameter("uuid", _retencion?.UUID),
                    new ReportParameter("nacionalidadReceptor", NullUtil.selectStringNull(_retencion.Receptor?.NacionalidadR)),
                };

                _localReportPDF.addParameters(parameters);
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace; the catch adds nothing else.
                throw;
            }
        }

        /// <summary>
        /// Turns each withheld tax's payment-type and tax codes into display text for the
        /// "DSetImpuestoRetencion" dataset. The converted values are written into the model's own
        /// items, so a second generar call passes the already converted text back through the
        /// converters.
        /// </summary>
        private void addDataSourceImpuestosRetecion()
        {
            try
            {
                List<Common.src.Model.Retencion.TotalesRetencionImpuestoRetenidoModel> impuestos = new List<Common.src.Model.Retencion.TotalesRetencionImpuestoRetenidoModel>();
                // With no tax list an empty source is still registered, so the template's dataset
                // exists with zero rows.
                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                {
                    foreach (var impuesto in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        impuesto.TipoPagoRet = CFDIUtil.convertTipoPagoRetencionUtil(impuesto.TipoPagoRet);
                        impuesto.ImpuestoRet = CFDIUtil.convertTipoImpuestoRetencionUtil(impuesto.ImpuestoRet);
                        impuestos.Add(impuesto);
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetImpuestoRetencion", impuestos));

            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so generar goes on to completion without this
                // dataset.
                LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Gathers emitter and receiver RFCs, seal, UUID, total, version, receiver nationality and
        /// tax registration number. QRUtil.QRCadena turns them into the text passed as the
        /// "imagenQR" parameter.
        /// </summary>
        private string addQr()
        {
            string qr = "";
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

            qr = QRUtil.QRCadena(parametrosQr);
            return qr;
        }

        /// <summary>
        /// Wraps the record itself as a one-row source, so the template can bind fields straight
        /// off RetencionModel.
        /// </summary>
        private void addDataSourceRetencion()
        {
            List<RetencionModel> retencions = new List<RetencionModel>();
            
            try
            {
                retencions.Add(_retencion);
                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", retencions));
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the other data sources, leaving "DSetRetencion"
                // unregistered.
                LoggerService.LogError("Error guardar DataSource Retencion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        
        /// <summary>
        /// Supplies the Enajenacion section as a one-row source, or zero rows when the record has
        /// none.
        /// </summary>
        private void addDataSourceEnajenacion()
        {
            try
            {
                List<Common.src.Model.Retencion.EnajenacionModel> enajenacions = new List<Common.src.Model.Retencion.EnajenacionModel>();
                // Registering an empty list rather than skipping keeps "DSetEnajenacion" defined
                // for the template.
                if (_retencion.Enajenacion != null)
                {
                    enajenacions.Add(_retencion.Enajenacion);

                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetEnajenacion", enajenacions));

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar la información global en el DSetEnajenacion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }

        }
        #endregion

        #region Metodos Publico
        /// <summary>
        /// Only null is rejected here; an empty or invalid path is passed on to the wrapped report.
        /// </summary>
        public void save(string path)
        {
            if (path is null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            _localReportPDF.save(path);
        }
        /// <summary>
        /// Same check as save, then awaits the wrapped report's asynchronous save.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path is null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            await _localReportPDF.saveAsync(path);
        }
        /// <summary>
        /// Releases the wrapped report whether it was built in selectPlantilla or supplied by the
        /// caller.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();            
        }

        /// <summary>
        /// Returns what the wrapped report reports as the PDF location; meaningful only after a
        /// save.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }        
        #endregion
    }
}
