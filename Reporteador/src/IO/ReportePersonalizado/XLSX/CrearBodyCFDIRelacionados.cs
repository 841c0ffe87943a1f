/*
 * Writes one spreadsheet row for each related CFDI of each comprobante into the workbook held by
 * the injected IReporteadorEPPlus, then stores that workbook as XLSX or converts it to CSV. The
 * constructor keeps the workbook manager, the comprobante entries and a dictionary whose value
 * order decides which fields are written and in which columns. create runs
 * createBodyCFDIRelacionados, and save must be called after it so the rows reach disk. Writing
 * starts at row 2 and the row cursor is the fila field, so a second write continues below the
 * first. In every written row, column 1 holds a running comprobante number and each selected field
 * goes to column 2 plus that field's position among the dictionary values.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Negocio;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public class CrearBodyCFDIRelacionados : IReporter
    {
        /// <summary>
        /// Provides the worksheet, the cell writers and saving. It is used for every write and for
        /// the final save, and this class never disposes it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Comprobante entries with their related-CFDI set. createBodyCFDIRelacionados replaces it
        /// with a list sorted by date, newest first.
        /// </summary>
        private IEnumerable<ParametrosReporteCFDIRelacionados> _body;
        /// <summary>
        /// Excel accounting number format with a dollar sign. 1234.5 shows as "$ 1,234.50",
        /// negatives are shown in parentheses and zero as a dash. Only the Descuento cell gets this
        /// format here.
        /// </summary>
        private string NUMBER_FORMAT = "_(\"$\"* #,##0.00_);_(\"$\"* \\(#,##0.00\\);_(\"$\"* \"-\"??_);_(@_)";
        /// <summary>
        /// Dark gray (65, 71, 72) used as the background of the counter cell in column 1, with
        /// white text on top.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Column selection. Only the values are read, never the keys. A field is written only if
        /// its display name appears among the values, and its position there sets its column
        /// offset.
        /// </summary>
        private Dictionary<int, string> DictListaColulumnas = new Dictionary<int, string>();
        /// <summary>
        /// Next worksheet row to write. It starts at 2 and is never reset, so every call to
        /// createBodyCFDIRelacionados appends below the rows already written.
        /// </summary>
        private int fila = 2;
        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        public List<string> ListaColumnasTodasSeleccionadasFinal = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        public List<string> ListaColumnasCFDIRelacionadosSeleccionadas = new List<string>();

        /// <summary>
        /// Copied from the builder in the constructor. save reads it to choose CSV conversion or a
        /// plain XLSX save.
        /// </summary>
        public TipoFormatoReporte _TipoFormatoReporte;
        public ParametrosReporteBuilder _bodyReporte;

        /// <summary>
        /// The references are stored as given. bodyReporte must not be null, because its
        /// TipoFormatoReporte is read right away. bodyCFDIRelacionados may be null or empty, in
        /// which case no rows are written.
        /// </summary>
        public CrearBodyCFDIRelacionados(IReporteadorEPPlus workbookManager, ParametrosReporteBuilder bodyReporte, IEnumerable<ParametrosReporteCFDIRelacionados> bodyCFDIRelacionados, Dictionary<int, string> dictListaColulumnas)
        {
            _workbookManager = workbookManager;
            _bodyReporte = bodyReporte;
            // Read once here. save uses this copy, not the builder.
            _TipoFormatoReporte = _bodyReporte.TipoFormatoReporte;
            _body = bodyCFDIRelacionados;
            DictListaColulumnas = dictListaColulumnas;
        }

        /// <summary>
        /// IReporter entry: writes the related-CFDI body built from the constructor's data.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // The body argument is not read. The rows come only from the collections stored by the
            // constructor.
            createBodyCFDIRelacionados();
            // Returns the same instance so the caller can go straight on to save.
            return this;
        }

        /// <summary>
        /// Releases nothing; the workbook manager belongs to the custom report that passed it in.
        /// </summary>
        public void Dispose()
        {
        }

        // Metodo para crear el body del reporte y llenar el archivo excel
        public void createBodyCFDIRelacionados()
        {
            // Columna is reset to 1 for each row. index, percent, Total and procesados only feed
            // the progress logging.
            var Columna = 1;
            int index = 1;
            int percent = 0;
            var Total = 0;
            var procesados = 0;
            int Conteos = 0;
            // On a null or empty collection nothing is written, and fila stays where it was.
            if (_body != null && _body.Count() > 0)
            {
                // Sorts newest first by Comprobante.Fecha and turns the result into a list. All
                // later indexing and counting run on this ordered copy.
                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
                var uuidAnterior = "";
                for (int i = 0; i < _body.Count(); i++)
                {
                    // Takes the i-th entry of the sorted collection. Each entry pairs one
                    // comprobante with its set of related CFDI.
                    ParametrosReporteCFDIRelacionados newcfdiRelacionadosimpTraslados = _body.ToList()[i];
                  
                    // The number in column 1 goes up only when the UUID differs from the previous
                    // entry. For UUIDs A, A, B in that order, the numbers are 1, 1, 2. Equal UUIDs
                    // that are not next to each other after the date sort get separate numbers.
                    if (uuidAnterior != newcfdiRelacionadosimpTraslados.Comprobante.UUID)
                    {
                        uuidAnterior = newcfdiRelacionadosimpTraslados.Comprobante.UUID;
                        Conteos = Conteos + 1;
                    }
                    // An entry with no related set writes no row, but the counter above has
                    // already moved on. If the second of three comprobantes has no related CFDI,
                    // column 1 shows 1 and then 3.
                    if (newcfdiRelacionadosimpTraslados.CFDIRelacionados?.CFDIRelacionado != null)
                    {
                        // Writes one row for each related CFDI. A comprobante with three related
                        // UUIDs gives three rows that repeat its fields and differ in the related
                        // UUID column.
                        for (int cfdiIndex = 0; cfdiIndex < newcfdiRelacionadosimpTraslados.CFDIRelacionados.CFDIRelacionado.Count; cfdiIndex++)
                        {
                            CFDIRelacionadoModel cfdiRelacionado = newcfdiRelacionadosimpTraslados.CFDIRelacionados.CFDIRelacionado.ToList()[cfdiIndex];
                            // These two messages are logged for every row written. Total stays 0
                            // until the first entry finishes and then holds the entry count.
                            LoggerService.LogInfo("Se iniciará  la escritura en el reporte personalizado: " + Total.ToString(), TipoLog.LOG_INFO);
                            LoggerService.LogInfo(string.Format("Generando el reporte personalizado | Total: {0}- {1}", Conteos, Total.ToString()), TipoLog.LOG_INFO);
                           
                            // This value is computed for every row but never written. It is left
                            // null when TimbreFiscal is missing.
                            string FechaCancelacion = newcfdiRelacionadosimpTraslados.Comprobante.TimbreFiscal == null ? null : FechaCancelacionUtil.verifcarFechaCancelacionToString(newcfdiRelacionadosimpTraslados.Comprobante.TimbreFiscal.FechaTimbrado);
                            // Every row starts again at column 1, the counter column.
                            Columna = 1;
                            // The row fill is set before the counter cell is written, so the
                            // counter cell then gets its own colors on top.
                            BGColor(fila, newcfdiRelacionadosimpTraslados.Comprobante.Status, newcfdiRelacionadosimpTraslados.Comprobante.Tipo);

                            // The counter cell gets white text on the dark header color, unlike
                            // the other cells in the row.
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, Columna, Conteos.ToString(), Color.White, RGB_COLOR_HEADER);
                            // Columna is now 2, the base that every selected field's position is
                            // added to.
                            Columna += 1;

                            // Field-to-column mapping used by every block below. If the dictionary
                            // values are ["Folio", "UUID"], Folio goes to column 2 + 0 = 2 and
                            // UUID to column 2 + 1 = 3. A name that is not among the values is
                            // skipped and its column is never used.
                            if (DictListaColulumnas.ContainsValue("UUID"))
                            {
                                // Array.IndexOf returns the first match, so a name listed twice
                                // fills only its first column.
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                                // With a null Comprobante, the null-conditional access passes null
                                // to the writer instead of throwing.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.UUID);
                                // Resizes the column to its content after every row. The
                                // Certificado, Sello, Descripción and money columns below are not
                                // auto-fitted.
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                                // Two-level null-conditional access, so a comprobante without
                                // TimbreFiscal writes null.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("NoCertificado"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.NumeroCertificado);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Certificado"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                                // Certificate and seal text are written without resizing their
                                // columns.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Certificado);
                            }
                            if (DictListaColulumnas.ContainsValue("Sello"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Sello);
                            }
                            if (DictListaColulumnas.ContainsValue("Confirmación"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Confirmacion);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Emisor?.FacAtrAdquirente);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Folio"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Folio);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                // The date is passed to setCellValueBorder as it comes from the
                                // model, not as formatted text.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Fecha);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TimbreFiscal.FechaTimbrado);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Movimiento"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Movimiento);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Versión"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Version);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Receptor.RFC);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Receptor.Nombre);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                                // The raw regime code goes to CFDIUtil.convertRegimenFiscalUtil,
                                // and its return value is what lands in the cell.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertRegimenFiscalUtil(newcfdiRelacionadosimpTraslados.Comprobante?.Receptor.RegimenFiscalReceptor));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Receptor.DomicilioFiscalReceptor);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                                // Same pattern: the stored UsoCFDI value is passed through
                                // CFDIUtil.convertUsoCFDIUtil before it is written.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertUsoCFDIUtil(newcfdiRelacionadosimpTraslados.Comprobante?.Receptor.UsoCFDI));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Emisor.RFC);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Emisor.Nombre);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertRegimenFiscalUtil(newcfdiRelacionadosimpTraslados.Comprobante?.Emisor.RegimenFiscal));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Exportación"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertExportacionUtil(newcfdiRelacionadosimpTraslados.Comprobante?.Exportacion));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("PACCertificador"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.PacCertificador);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Estatus"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Status);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                                // The comprobante type is written through
                                // CFDIUtil.convertTipoComprobante, not as stored.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertTipoComprobante(newcfdiRelacionadosimpTraslados.Comprobante?.TipoComprobante));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Serie"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Serie);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.LugarExpedicion);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Método de Pago"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                                // Payment method and payment form below each go through their own
                                // CFDIUtil converter.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertMetodoPago(newcfdiRelacionadosimpTraslados.Comprobante?.MetodoPago));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertFormaPagoUtil(newcfdiRelacionadosimpTraslados.Comprobante?.FormaPago));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.CondicionesPago);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Moneda"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertMoneda(newcfdiRelacionadosimpTraslados.Comprobante?.Moneda));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                                // The exchange rate goes through the text writer, not the numeric
                                // writer that the money fields below use.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TipoCambio);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Descripción"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Descripcion);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                                // The tax and amount totals use setCellValueBorderNumber, so they
                                // stay numeric cells instead of text.
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TotalTrasladadoIVA);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TotalTrasladadoIEPS);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TotalRetenidoIVA);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TotalRetenidoIEPS);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TotalRetenidoISR);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TotalTrasladado);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.TotalRetenidos);
                            }
                            if (DictListaColulumnas.ContainsValue("SubTotal"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.SubTotal);
                            }
                            if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.MotivoDescuento);
                            }
                            if (DictListaColulumnas.ContainsValue("Descuento"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Descuento);
                                // Only Descuento gets the accounting format set directly on its
                                // cell here.
                                _workbookManager.getWorksheet().Cells[fila, Columna + SelectedIndex].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Total"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                                _workbookManager.setCellValueBorderNumber(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Total);
                            }
                            // ===== Factura Global ====//
                            if (DictListaColulumnas.ContainsValue("Factura Global"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                                // Global invoice status is checked only for Version exactly "4.0".
                                // For 4.0 it writes "Si" when InformacionGlobal is present and
                                // "No" when it is missing. Any other version, including 3.3, gets
                                // an empty cell.
                                if (newcfdiRelacionadosimpTraslados?.Comprobante?.InformacionGlobal != null && newcfdiRelacionadosimpTraslados?.Comprobante?.Version == "4.0")
                                {
                                    _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, "Si");
                                }
                                else if (newcfdiRelacionadosimpTraslados?.Comprobante?.InformacionGlobal == null && newcfdiRelacionadosimpTraslados?.Comprobante?.Version == "4.0")
                                {
                                    _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, "No");
                                }
                                else
                                {
                                    _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, "");
                                }
                            }
                            if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                                // With no InformacionGlobal, null is passed to the periodicity
                                // converter, and the same holds for months and year below.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(newcfdiRelacionadosimpTraslados.Comprobante?.InformacionGlobal?.Periodicidad));
                            }
                            if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertMesesUtil(newcfdiRelacionadosimpTraslados.Comprobante?.InformacionGlobal?.Meses));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.InformacionGlobal?.Ano);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                                // Takes UUIDSutitucion from the comprobante and, if that is null,
                                // from its nested ComprobanteModell. The next three cancellation
                                // fields use the same fallback.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.UUIDSutitucion ?? newcfdiRelacionadosimpTraslados.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Motivo ?? newcfdiRelacionadosimpTraslados.Comprobante?.ComprobanteModell?.Motivo);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Cancelable"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.Cancelable ?? newcfdiRelacionadosimpTraslados.Comprobante?.ComprobanteModell?.Cancelable);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, newcfdiRelacionadosimpTraslados.Comprobante?.EstatusCancelacion ?? newcfdiRelacionadosimpTraslados.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                                // Uses the comprobante's own FechaCancelacion, formatted by
                                // FechaCancelacionUtil. It does not read Comprobante through a
                                // null-conditional.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, FechaCancelacionUtil.verifcarFechaCancelacionToString(newcfdiRelacionadosimpTraslados.Comprobante.FechaCancelacion));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("CFDI Relacionados | Tipo Relación"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "CFDI Relacionados | Tipo Relación");
                                // The relation type belongs to the whole related set, so every row
                                // of one comprobante shows the same value.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, CFDIUtil.convertTipoRelacionUtil(newcfdiRelacionadosimpTraslados.CFDIRelacionados?.TipoRelacion));
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("CFDI Relacionados | UUID"))
                            {
                                int SelectedIndex = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "CFDI Relacionados | UUID");
                                // The only field taken from the current related entry. It is what
                                // makes the rows of one comprobante differ.
                                _workbookManager.setCellValueBorder(fila, Columna + SelectedIndex, cfdiRelacionado?.UUIDRelacionado);
                                _workbookManager.getWorksheet().Column(SelectedIndex + Columna).AutoFit();
                            }

                            // Moves to the next row after each related CFDI. Comprobantes without
                            // related entries do not advance it.
                            fila++;
                        }
                    }
                    index++;
                    // The entry count, used only in the progress messages.
                    Total = _body.Count();
                    // percent is tested before it is incremented. The first progress line appears
                    // at the 5002nd entry, with procesados = 5001, and after that about every 5001
                    // entries.
                    if (percent > 5000)
                    {
                        LoggerService.LogInfo("Total: " + procesados + " - " + Total, TipoLog.LOG_INFO);
                        percent = 0;
                    }
                    percent++;
                    procesados++;
                }
            }
        }

        // METODO PARA PONER EL COLOR DE FONDO DE LA FILA
        public void BGColor(int row, string status, string tipo)
        {
            // The whole row gets a solid white fill. The status and tipo arguments do not affect
            // the color.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(Color.White);
        }

        // GUARDAR REPORTE PERSONALIZADO
        public IReporter save(string path)
        {
            try
            {
                // CSV output goes through ConvertXlsxToCsvUtil with the workbook manager. Any
                // other format is saved directly as a workbook.
                if (TipoFormatoReporte.CSV == _TipoFormatoReporte)
                {
                    ConvertXlsxToCsvUtil.convertToCSV(path, _workbookManager);
                }
                else
                {
                    _workbookManager.save(path);
                }
                // Logged only after the save or conversion returns without an exception.
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
                
            }
            catch (Exception ex)
            {
                // The error is logged with the exception message, and then `throw;` rethrows the
                // same exception with its stack trace, so the caller still sees the failure.
                LoggerService.LogError("Error en guardar el reporte personalizado| " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            // Returns the same instance, so calls can be chained the same way as create.
            return this;
        }
    }
   
    
}
