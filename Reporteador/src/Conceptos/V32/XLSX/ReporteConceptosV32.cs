/*
 * Builds an XLSX worksheet with one row per line item (concepto) of CFDI 3.2 comprobantes,
 * repeating the comprobante-level fields on every row. create stores the input, initialises the
 * workbook through the IReporteadorEPPlus manager, styles row 1, writes the body from row 2 and
 * then writes the headers into row 1. save writes the workbook to a path, and Dispose releases the
 * manager, so the calls go create, save, Dispose. Rows are sorted newest first, and consecutive
 * rows that share a UUID form a run that gets one of two alternating shades and a run number in
 * column 2.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.Conceptos.V32.XLSX
{
    public class ReporteConceptosV32 : IReporteConceptos
    {
        /// <summary>
        /// Every write goes through this manager, which holds the package and worksheet. It is
        /// injectable and defaults to ExcelPackageManager.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Set by create and replaced with a sorted list in createBody. Dispose sets it to null.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;

        /// <summary>
        /// Holds the current run shade. It starts at (255, 237, 215), so the first UUID run flips
        /// it to (192, 211, 255), and it flips again at every new UUID. create does not reset it,
        /// so a second create on the same object continues from the last shade.
        /// </summary>
        private Color BGcOLOR = Color.FromArgb(255, 237, 215);
        /// <summary>
        /// Dark fill shared by the header row and the two counter columns, all of which use white
        /// text.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        public ReporteConceptosV32(IReporteadorEPPlus workBookManager = null)
        {
            // A null argument falls back to a new ExcelPackageManager, so callers may omit the
            // manager.
            _workbookManager = (workBookManager is null
                ? new ExcelPackageManager()
                : workBookManager);
        }

        /// <summary>
        /// Errors are logged and rethrown, so no later save writes a sheet that is only partly
        /// written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // createBody reads the input from _body rather than taking it as a parameter, so
                // it must be stored first.
                this._body = body.ParametrosReporteConceptos;

                // The manager is initialised with this title before any getWorksheet call below.
                _workbookManager.init("Reporte conceptos Versión 3.2");

                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.2", TipoLog.LOG_REPORTE);
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.2", TipoLog.LOG_REPORTE);

                // Styles all of row 1, where creteHeaders later writes the titles, with a solid
                // dark fill and a white 12-point font.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The body is written before the headers. Both address cells by absolute row and
                // column, and the headers occupy only row 1, so this order moves no data.
                createBody();
                creteHeaders();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte conceptos Versión 3.2 | " + ex.Message, TipoLog.LOG_REPORTE);
                throw;
            }

            // Returning this lets a caller chain save straight after create.
            return this;
        }

        /// <summary>
        /// Writes the 32 titles across row 1 and sets each column's width, alignment and, for some
        /// numeric columns, a number format. Each format call targets col, and setCellValueHeader
        /// then writes at that same col and returns the column for the next pair. The title order
        /// must therefore match the order in which createBody fills the cells.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;
            // The first two columns are narrow and use white text, matching the dark counter cells
            // that createBody writes there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N° Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            col = _workbookManager.setCellValueHeader(col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            col = _workbookManager.setCellValueHeader(col, "Moneda");
            // From this point the number-formatted, right-aligned columns are Subtotal, Descuento
            // and the first Importe, followed later by Cantidad, Valor Unitario and the last
            // Importe.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            col = _workbookManager.setCellValueHeader(col, "Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Número Identiicación");
            // Width 100, the widest column, is for Descripción.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            col = _workbookManager.setCellValueHeader(col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            // This last title belongs to the concepto's Importe. The earlier Importe column holds
            // the comprobante Total.
            col = _workbookManager.setCellValueHeader(col, "Importe");
        }

        /// <summary>
        /// Writes one worksheet row per item, starting at row 2 because row 1 holds the headers.
        /// cont numbers every row, i numbers each run of same-UUID rows, and cont2 and cont3 drive
        /// the progress log. Example with UUIDs A, A, B in that order after sorting: cont gives 1,
        /// 2, 3 and i gives 1, 1, 2. The shade becomes (192, 211, 255) for A and goes back to (255,
        /// 237, 215) for B.
        /// </summary>
        private void createBody()
        {
            int row = 2;
            int col = 1;
            int cont = 1;
            int i = 0;
            string uuid = "";
            int cont2 = 0;
            int cont3 = 0;

            int total = 0;
            // Count is taken before the sort and is used only in log messages.
            total = _body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos v32 total: " + total, TipoLog.LOG_REPORTE);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos v32 total: " + total, TipoLog.LOG_REPORTE);

            // Sorts newest Fecha first and materialises the result into a list. LINQ's sort is
            // stable, so items with the same Fecha keep their input order, and a comprobante's
            // lines stay adjacent only if they arrive adjacent.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            foreach (ParametrosReporteConceptos item in _body)
            {
                // A new run starts whenever the UUID differs from the previous row's. Lines of one
                // comprobante separated by the sort are numbered and shaded as separate runs.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    i++;

                    // Toggling between the two shades means neighbouring runs never share a color.
                    if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        this.BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        this.BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Fills the whole row with the run shade before the cells are written. The status
                // and type cells below then set their own backgrounds.
                BGColor(row, item.Comprobante.Status, item.Comprobante.Tipo);

                // col restarts at 1 for each row, and the writes below follow the title order in
                // creteHeaders one for one.
                col = 1;
                // Column 1 holds the running row number cont and column 2 the run number i, both
                // in white on the header color.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, cont.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, i.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;

                _workbookManager.setCellValueBorder(row, col, item.Comprobante.UUID);
                col++;
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col++;
                // TimbreFiscal is dereferenced without a null check; a missing stamp throws and
                // create logs and rethrows it.
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Version);
                col++;
                // The null-conditional reads pass null instead of throwing when Receptor or Emisor
                // is missing.
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Receptor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Emisor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.PacCertificador);
                col++;
                // The Status text gets its own background, chosen by
                // XColorExcelPackageUtils.BGColorStatus from that text.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                col++;

                // The shown text comes from TipoComprobante, while the background color is picked
                // from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                col++;

                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Serie);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Folio);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.CondicionesPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col++;

                // The three comprobante amounts go through setCellValueBorderNumber into the
                // number-formatted Subtotal, Descuento and Importe columns.
                _workbookManager.setCellValueBorderNumber(row, col, item.Comprobante.SubTotal);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Comprobante.Descuento);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Comprobante.Total);
                col++;
                // Concepto is read with ?., so an item without a concepto still gets a row, with
                // null passed for its concept cells.
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.Unidad);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.Cantidad);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.NumeroIdentificacion);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.Descripcion);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.ValorUnitario);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.Importe);
                col++;

                // row and cont advance together, and row stays one ahead of cont because data
                // begins at row 2.
                row++;
                cont++;

                // cont2 is checked before it is incremented. So the first log comes after the 52nd
                // row and shows cont3 as 51, and later logs come every 51 rows, showing 102, 153
                // and so on. At each log cont3 is one less than the number of rows written.
                if(cont2 > 50 ){
                    LoggerService.LogInfo("total: " + cont3 + " - " + total, TipoLog.LOG_REPORTE);
                    LoggerService.LogInfo("total: " + cont3 + " - " + total, TipoLog.LOG_REPORTE);
                    cont2 = 0;
                }

                cont2++;
                cont3++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos de la versión 3.2", TipoLog.LOG_REPORTE);
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos de la versión 3.2", TipoLog.LOG_REPORTE);
        }

        private void BGColor(int row, string status, string tipo)
        {
            // Applies a solid fill in the current BGcOLOR to the entire worksheet row.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }

        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            // Disposing the manager releases the workbook, so save has to be called before
            // Dispose.
            _workbookManager.Dispose();

            // Forzar la recolección de elementos no administrados
            GC.WaitForPendingFinalizers();
            // Waiting for finalizers first lets objects they release be reclaimed by the full
            // generation-2 collection that follows.
            GC.Collect(2);
        }

        /// <summary>
        /// Save errors are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line runs only after save returns, so it records a completed write.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_REPORTE);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos 3.2| " + ex.Message, TipoLog.LOG_REPORTE);
                throw;
            }

            return this;
        }
    }
}
