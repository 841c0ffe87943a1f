/*
 * Builds the full printable PDF of a CFDI 3.2 comprobante by filling an RDLC report template with
 * the comprobante's data. The constructor picks the template from the comprobante's status, unless
 * a report object is passed in. generar then turns on external images and clears the data sources.
 * After that it loads the report parameters, the concept rows and the totals rows, in that order.
 * save, saveAsync and getUrlPdf hand the filled report to that same report object, so the output
 * only carries the comprobante's data after generar has run. Dispose releases the report object.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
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

namespace VersionImpresaPDF.IO.PDF.Completo.V32.Vigente
{
    public class PDFCompletoV32 : IPDF, IDisposable
    {
        /// <summary>
        /// Report wrapper that every public method delegates to; it is either injected or built
        /// from the selected template path.
        /// </summary>
        private ILocalReportPDF _localReportPDF;
        private ComprobanteModel _comprobante;
        private readonly Configuracion _configuracion;     
        /// <summary>
        /// _comprobante and _configuracion must be assigned before selectPlantilla runs, because it
        /// reads both when no report object is injected.
        /// </summary>
        public PDFCompletoV32(ComprobanteModel comprobante,Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            this._comprobante = comprobante;
            this._configuracion = configuracion;
            this._localReportPDF = this.selectPlantilla(localReportPDF);
        }

        /// <summary>
        /// Implementa toda la logica de informacion en las plantillas de los pdfs así como de los archivos importantes a utlizar
        /// </summary>
        public void generar()
        {
            // Turned on before the parameters are added; those parameters include the logo URI
            // passed as Image.
            this._localReportPDF.isExternalImages(true);
            // Clears the data sources first, so the two data sources added below are the ones
            // present after this call.
            this._localReportPDF.clearDataSource();
            // Only addParametros rethrows, so a failure there stops generar. The two data-source
            // steps only log their errors, so generar still completes even when their rows are
            // missing.
            this.addParametros();
            this.addDataSourceConcepto();
            this.addDataSourceTotalModel();
        }

        /// <summary>
        /// Metodo que selecciona abstrae la plantilla a mostrar, esto se hara de acuerdo al estado del comprobante
        /// </summary>
        /// <param name="localReportPDF"></param>
        /// <returns>ILocalReport</returns>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string path = "";
            // An injected report always wins; the template path is only built when none is given.
            if (localReportPDF == null)
            {
                // Status is compared in lower case, so "CANCELADO" and "Cancelado" both pick the
                // Cancelado folder. A null Status makes the ?. expression null, so it matches
                // neither branch.
                if (this._comprobante.Status?.ToLower() == "vigente")
                {
                    path = Path.Combine(_configuracion.Storage.PathPlantillas, @"3.2\Vigente\VersionImpresaCompleta32.rdlc");
                }
                else if (this._comprobante.Status?.ToLower() == "cancelado")
                {
                    path = Path.Combine(_configuracion.Storage.PathPlantillas, @"3.2\Cancelado\VersionImpresaCompleta32.rdlc");
                }
                else
                {
                    // Any other status, including null or empty, falls back to the Vigente
                    // template.
                    path = Path.Combine(_configuracion.Storage.PathPlantillas, @"3.2\Vigente\VersionImpresaCompleta32.rdlc");
                }
                localReportPDF = new LocalReportPDF(path);
            }
            return localReportPDF;
        }

        /// <summary>
        /// Metodo para abstraer los parametros que se requieren pasar al reporte
        /// </summary>
        private void addParametros()
        {
            try
            {
                // The array size must equal the number of initializer entries, currently 30, so
                // adding or removing a parameter means changing that number too. Each name has to
                // match a parameter declared in the RDLC template. fechaDescarga is the local time
                // when the PDF is generated, not a date from the comprobante. cadenaOriginal is
                // extracted from the XML file at PathFull using the XSLT storage path and the
                // version. validezSello is the status in upper case, so "vigente" becomes
                // "VIGENTE". A missing TimbreFiscal makes fechaCertificacion null rather than
                // throwing.
                this._localReportPDF.addParameters(new ReportParameter[30] {
                    new ReportParameter("lugarExpedicion", this._comprobante.LugarExpedicion),
                    new ReportParameter("nombreEmisor", _comprobante?.Emisor?.Nombre),
                    new ReportParameter("rfcEmisor", this._comprobante.Emisor?.RFC),
                    new ReportParameter("regimenFiscal", CFDIUtil.convertRegimenFiscalUtil(this._comprobante.Emisor?.RegimenFiscal)),
                    new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(this._configuracion.Storage.PathXLST,this._comprobante.Version,this._comprobante.PathFull)),
                    new ReportParameter("selloEmisor", this._comprobante.Sello),
                    new ReportParameter("selloSAT", this._comprobante.TimbreFiscal?.SelloSAT),
                    new ReportParameter("fechaDescarga", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_comprobante.Total, ConvertidorMonedaLetra.convertir(this._comprobante.Moneda))),
                    new ReportParameter("version", this._comprobante.Version),
                    new ReportParameter("tipo", CFDIUtil.convertTipoComprobante(this._comprobante?.TipoComprobante) ?? ""),
                    new ReportParameter("serie", this._comprobante?.Serie),
                    new ReportParameter("folioFiscal", this._comprobante?.UUID),
                    new ReportParameter("validezSello", this._comprobante?.Status?.ToUpper()),
                    new ReportParameter("folio", this._comprobante?.Folio),
                    new ReportParameter("cerNO", this._comprobante?.NumeroCertificado),
                    new ReportParameter("cerSAT", this._comprobante?.TimbreFiscal?.NumeroCertificadoSAT),
                    new ReportParameter("fechaCertificacion", this._comprobante?.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaComprobante", this._comprobante?.Fecha.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("rfcReceptor", this._comprobante.Receptor?.RFC),                    
                    new ReportParameter("nombreReceptor", this._comprobante.Receptor?.Nombre),                    
                    new ReportParameter("metodoPago", CFDIUtil.convertMetodoPago(this._comprobante?.MetodoPago)),
                    new ReportParameter("formaPago", CFDIUtil.convertFormaPagoUtil(this._comprobante?.FormaPago)),
                    new ReportParameter("usoCFDIReceptor",CFDIUtil.convertUsoCFDIUtil(this._comprobante?.Receptor?.UsoCFDI)),
                    new ReportParameter("numRegIdTribReceptor", this._comprobante.Receptor?.NumeroRegistroTributario),
                    new ReportParameter("residenciaFiscalReceptor", this._comprobante.Receptor?.ResidenciaFiscal),                                    
                    new ReportParameter("moneda", CFDIUtil.convertMoneda(this._comprobante?.Moneda)),
                    new ReportParameter("tipoCambio", this._comprobante?.TipoCambio),
                    new ReportParameter("Image", this._comprobante?.URILogoPDF),
                    new ReportParameter("imagenQR",addQr())
                });
            }catch(Exception ex)
            {
                // The error is shown and logged, then rethrown so generar stops and the caller is
                // informed.
                System.Windows.Forms.MessageBox.Show("Error en generar el PDF completo 3.2 | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en generar el PDF completo 3.2 | Mensaje: " + ex.Message);
                throw;
            }
            
        }

        /// <summary>
        /// Metodo para generar el QR CODE como string codebase64
        /// </summary>
        /// <returns>string</returns>
        private string addQr()
        {
            string qr = "";
            // A missing Emisor or Receptor only leaves that RFC null, but _comprobante itself must
            // not be null here. The string built from these values is passed to the report as
            // imagenQR.
            var parm = new ParametrosQr()
            {
                RFCEmisor = this._comprobante?.Emisor?.RFC,
                RFCReceptor = this._comprobante?.Receptor?.RFC,
                Sello = this._comprobante.Sello,
                UUID = this._comprobante.UUID,
                Total = this._comprobante.Total,
                Version = this._comprobante.Version
            };
            qr = QRUtil.QRCadena(parm);
            return qr;
        }

        /// <summary>
        /// Metodo que abstrae la obtencion de información y ademas manda la inicializacion  del datasource concepto
        /// </summary>
        private void addDataSourceConcepto()
        {
            try
            {
                // Copies the concepts into a new List. A null Conceptos throws inside this try and
                // is only logged, so DSetConceptos is never added. An empty collection still adds
                // an empty data source.
                var conceptos = new List<ConceptoModel>();
                foreach (var item in this._comprobante.Conceptos)
                {
                    conceptos.Add(item);
                }
                this._localReportPDF.addDataSource(new ReportDataSource("DSetConceptos",conceptos));
            }catch(Exception ex)
            {
                LoggerService.LogError($"Error guardar los conceptos en el DataSourceConcepto |  Error: {ex.Message}");
            }
            
        }

        /// <summary>
        /// Metodo que abstrae la obtencion de información y ademas manda la inicializacion datasource de TotalModel
        /// </summary>
        public void addDataSourceTotalModel()
        {
            // Every amount starts at zero, so a zero or negative value on the comprobante shows as
            // 0 or leaves its row out.
            double importeTotal = 0.00;
            double importeSubtotal = 0;
            double importeDescuento = 0;
            double importeTotalRetenidos = 0;
            double importeTotalTrasladaods = 0;
            double importeImpLocRetenido = 0;
            double importeImpLocTrasladaods = 0;
            try
            {
                List<TotalModel> total = new List<TotalModel>();

                // A Total that is not positive is shown as 0 in the final Total row.
                if (_comprobante.Total > 0)
                {                       
                        importeTotal = _comprobante.Total;                    
                }
                if (_comprobante.SubTotal > 0)
                {
                    importeSubtotal = this._comprobante.SubTotal;
                }
                // The SubTotal row is always added and always comes first.
                total.Add(new TotalModel() { Descripcion = "SubTotal", Importe = importeSubtotal});

                // The discount rows appear only for a positive Descuento. For example, SubTotal
                // 1000 and Descuento 100 give the rows SubTotal 1000, Descuento 100 and
                // SubTotal-Descuento 900. With Descuento 0, neither discount row is added.
                if (_comprobante.Descuento > 0)
                {                    
                    importeDescuento = this._comprobante.Descuento;
                    total.Add(new TotalModel() { Descripcion = "Descuento", Importe = importeDescuento });

                    double subtotalMinusDesc = 0;
                    subtotalMinusDesc = importeSubtotal - importeDescuento;
                    total.Add(new TotalModel() { Descripcion = "SubTotal-Descuento", Importe = subtotalMinusDesc });
                }

                // The tax rows follow the discount rows, transferred before withheld, and each is
                // added only when its amount is positive.
                if (_comprobante.TotalTrasladado > 0)
                {                    
                    importeTotalTrasladaods = _comprobante.TotalTrasladado;                                       
                    total.Add(new TotalModel() { Descripcion = "Total Trasladados", Importe = importeTotalTrasladaods });
                   
                   
                }

                if (_comprobante.TotalRetenidos > 0)
                {                    
                    importeTotalRetenidos = _comprobante.TotalRetenidos;
                    total.Add(new TotalModel() { Descripcion = "Total Retenidos", Importe = importeTotalRetenidos });
                }

                //ImpuestosLocales
                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados> 0)
                {
                   
                    // ImpuestoLocalModel is read without a null check in the condition above. If
                    // it is null, the exception is caught below and only logged, and
                    // DSetTotalModel is never added.
                    importeImpLocTrasladaods = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    total.Add(new TotalModel() { Descripcion = "Total Impuesto Local Trasladados", Importe = importeImpLocTrasladaods });
                   
                    
                }

                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    
                    importeImpLocRetenido = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    total.Add(new TotalModel() { Descripcion = "Total Impuesto Local Retenidos", Importe = importeImpLocRetenido });
                }                
                // The Total row always comes last. A full list reads: SubTotal, optional discount
                // rows, optional federal tax rows, optional local tax rows, Total.
                total.Add(new TotalModel() { Descripcion = "Total", Importe = importeTotal });
                this._localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", total));
            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error generar los importes del pdf completo v33 |  Error: {ex.Message}");
            }
            
        }

        /// <summary>
        /// Metodo para abstraer el guardado del archvio generado en local
        /// </summary>
        /// <param name="path"></param>
        public void save(string path)
        {

            // Only null is rejected here; an empty string goes on to the report object unchanged.
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            this._localReportPDF.save(path);
        }

        public async Task saveAsync(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            // The same null check as save, made before awaiting the report object's asynchronous
            // save.
            await this._localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// Metodo para disponer de las instancias los métodos non-managed como adaptador para net core
        /// </summary>
        public void Dispose()
        {
            // Disposes the report object even when it was injected through the constructor, so
            // this instance should not be used after Dispose.
            this._localReportPDF.Dispose();
        }

        /// <summary>
        /// Metodo que me retorna un URL que contiene el PDF
        /// </summary>
        /// <returns></returns>
        public string getUrlPdf()
        {
            // Returns whatever URL the report object provides.
            return this._localReportPDF.getURLpdf();
        }        
    }
}
