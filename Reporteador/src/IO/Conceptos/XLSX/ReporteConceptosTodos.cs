/*
 * Builds a single-sheet spreadsheet report with one row per tax line item and one column per
 * field, with variable-width blocks of transferred and retained tax columns. create writes the
 * data rows first and the header row last. The header loops need the largest tax-list sizes, and
 * createBody only finds those while it writes the rows. All cell writing and styling goes through
 * IReporteadorEPPlus, which the class holds from construction until Dispose. Callers chain
 * create(...), save(path) and then Dispose.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporteador.src.IO.Conceptos.XLSX
{
    /// <summary>
    /// Keeps report state in instance fields that are not reset between calls. Each instance should
    /// therefore build one report and then be disposed.
    /// </summary>
    public class ReporteConceptosTodos : Reporteador.src.Conceptos.IReporteConceptos
    {
        /// <summary>
        /// Owns the workbook; Dispose releases it. Each setCellValueHeader call returns a column
        /// number, and the next formatting and header calls use that number.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Replaced in createBody by a list sorted by date, so the rows follow that order, not the
        /// caller's order.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;

        /// <summary>
        /// Set from ReporteConceptosUtil at the start of createBody. It is the number of
        /// five-column retained-tax groups that each row is padded up to.
        /// </summary>
        private int countMaxRetenido;
        private int countMaxTrasladado;
        /// <summary>
        /// Largest transferred-tax list size seen while writing rows. creteHeaders uses it as the
        /// number of transferred header groups, so it must be filled before headers are written.
        /// </summary>
        private double totalImpuestoTrasladado = 0;
        private double totalImpuestoRetenido = 0;

        /// <summary>
        /// Band colour for the current run of rows with the same UUID. createBody switches it
        /// between two values at each UUID change. It starts at (255,237,215), so the first run
        /// gets (192,211,255).
        /// </summary>
        private System.Drawing.Color BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
        /// <summary>
        /// Dark fill used for the header row and for the two counter cells at the start of every
        /// data row.
        /// </summary>
        private System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Callers can pass their own IReporteadorEPPlus. If they pass null or nothing, an
        /// ExcelPackageManager is created and owned by this instance.
        /// </summary>
        public ReporteConceptosTodos(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Builds the worksheet from the report parameters. Any exception is logged and rethrown,
        /// so the caller does not go on to save an incomplete sheet.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the concept parameters of the builder are used. A null builder throws here
                // and goes to the catch block, where it is logged and rethrown.
                this._body = body.ParametrosReporteConceptos;
                _workbookManager.init("Reporte Conceptos Todas");

                LoggerService.LogInfo("Iniciando el reporte conceptos todas");
                LoggerService.LogInfo("Iniciando el reporte conceptos todas", TipoLog.LOG_INFO, null);

                // Row 1 is styled before any cell is written. The header text added later by
                // creteHeaders takes on this fill, white font and size 12.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(System.Drawing.Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The body must run before the headers. The header loops read
                // totalImpuestoTrasladado and totalImpuestoRetenido, and only createBody sets
                // them.
                createBody();
                creteHeaders();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte conceptos todas | " + ex.Message);
                throw;
            }

            // Returning this lets a caller chain save right after create.
            return this;
        }

        /// <summary>
        /// Writes row 1 from left to right, starting at column 1. Each formatting call applies to
        /// the column that the next header will take, and the returned column moves things forward.
        /// The fixed part is 34 columns, from N° through Descuento, in the same order that
        /// createBody writes each row.
        /// </summary>
        private void creteHeaders()
        {
            int startColumn = 1;
            // Formats column 1 before the N° header goes there. Like every following pair, the
            // format comes first and the header second.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(startColumn, 5, ExcelHorizontalAlignment.Left, System.Drawing.Color.White);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(startColumn, 5, ExcelHorizontalAlignment.Left, System.Drawing.Color.White);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "N° Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 45, ExcelHorizontalAlignment.Left);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 20, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 45, ExcelHorizontalAlignment.Left);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 45, ExcelHorizontalAlignment.Left);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 45, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 20, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 20, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 15, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 20, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 40, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 30, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 20, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 100, ExcelHorizontalAlignment.Left);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 25, ExcelHorizontalAlignment.Right);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 25, ExcelHorizontalAlignment.Center);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 25, ExcelHorizontalAlignment.Right);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 25, ExcelHorizontalAlignment.Right);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Objeto de Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 25, ExcelHorizontalAlignment.Right);

            startColumn = _workbookManager.setCellValueHeader(startColumn, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 25, ExcelHorizontalAlignment.Right);

            // Descuento has no formatting call of its own, because the Importe formatting call
            // before it already targets this column.
            startColumn = _workbookManager.setCellValueHeader(startColumn, "Descuento");

            // Adds one five-column group for each transferred tax slot, numbered from 1. For
            // example, a value of 2 gives Base 1 through Importe 1 and then Base 2 through Importe
            // 2, which is 10 columns. A value of 0 skips the block.
            if (totalImpuestoTrasladado > 0)
            {
                int c = 1;
                // The loop compares an int to the double field. It runs once for each whole number
                // below the value, so it adds exactly that many groups.
                for (int i = 0; i < totalImpuestoTrasladado; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Trasladado - Base {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Trasladado - Impuesto {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Trasladado - Tipo o Factor {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Trasladado - Tasa o Cuota {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Trasladado - Importe {c}");
                    c++;
                }
            }

            // These two total columns are added whether or not any transferred groups exist. This
            // matches the body, which writes both totals in each transferred branch.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
            startColumn = _workbookManager.setCellValueHeader(startColumn, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
            startColumn = _workbookManager.setCellValueHeader(startColumn, "Total Trasladado IEPS");

            // Does the same for retained taxes, using the same five-column layout and numbering.
            if (totalImpuestoRetenido > 0)
            {
                int c = 1;
                for (int i = 0; i < totalImpuestoRetenido; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Retenido - Base {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Retenido - Impuesto {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Retenido - Tipo o Factor {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(startColumn, 35, ExcelHorizontalAlignment.Center);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Retenido - Tasa o Cuota {c}");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
                    startColumn = _workbookManager.setCellValueHeader(startColumn, $"Retenido - Importe {c}");
                    c++;
                }
            }

            // Three retained totals close the header row: IVA, IEPS and ISR.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
            startColumn = _workbookManager.setCellValueHeader(startColumn, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
            startColumn = _workbookManager.setCellValueHeader(startColumn, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(startColumn, 35, ExcelHorizontalAlignment.Right);
            startColumn = _workbookManager.setCellValueHeader(startColumn, "Total Retenido ISR");
        }

        /// <summary>
        /// Writes one sheet row per item, starting at row 2, left to right, in the same column
        /// order as creteHeaders. Tax lists are padded with filler groups so that later columns
        /// line up across rows. The method also records the largest list sizes for the header pass.
        /// </summary>
        private void createBody()
        {
            // Row 1 is left for the headers that create writes after this method returns.
            int startRow = 2;
            int startColumn1 = 1;
            // Running row number shown in the N° column. It goes up by one for each item.
            int countItem = 1;
            // Holds the transferred count of the most recent item whose list was not null. The
            // value carries over to later items until another non-null list replaces it.
            int totalImpuestoTrasladado_ = 0;
            int totalImpuestoRetenido_ = 0;
            // Counts runs of the same UUID in the sorted order, and is shown as N° Comprobante.
            // For the UUID order A, A, B, A the rows show 1, 1, 2, 3.
            int countItemUUID = 0;
            // Starts empty, so the first item's UUID counts as a change. That change sets the
            // counter to 1 and switches the band colour.
            string uuid_new = "";

            // Both maxima are computed from the unsorted body before any row is written. The
            // padding loops below subtract each row's own count from them.
            this.countMaxRetenido = ReporteConceptosUtil.selectMaxCountConceptosImpuestoRetenidos(this._body);
            this.countMaxTrasladado = ReporteConceptosUtil.selectMaxCountConceptosImpuestoTrasladados(this._body);

            int thread = 0;
            int process = 0;
            int countAll = 0;

            // Count() walks the whole sequence once, only to log the total before sorting.
            countAll = this._body.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte conceptos todas total: {countAll}");
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte conceptos todas total: {countAll}", TipoLog.LOG_INFO, null);

            // OrderByDescending is stable, so items with the same date keep their input order.
            // ToList makes the sorted order fixed, so the loop and Dispose work on the same list.
            this._body = this._body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            foreach (ParametrosReporteConceptos item in _body)
            {
                // The band colour changes only when the UUID differs from the previous row's UUID.
                // Consecutive items of one comprobante share a colour, and a comprobante whose
                // items are not consecutive starts a new band.
                if (uuid_new != item.Comprobante.UUID)
                {
                    uuid_new = item.Comprobante.UUID;
                    countItemUUID = countItemUUID + 1;
                    // Switches between the two band colours. After a (192,211,255) run the colour
                    // becomes (255,237,215); after anything else it becomes (192,211,255).
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                // Fills the whole row with the band colour first. Cells written later with their
                // own background, such as the counters, status and type, then cover it.
                BGColor(startRow, item.Comprobante.Status, item.Comprobante.Tipo);

                // Each row restarts at column 1. From here on each write moves one column to the
                // right, so the order of the statements below must match the header order.
                startColumn1 = 1;

                // N°
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(startRow, startColumn1, countItem.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                startColumn1++;
                // N° Comprobante
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(startRow, startColumn1, countItemUUID.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                startColumn1++;
                // UUID
                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.UUID);
                startColumn1++;

                // The emission and stamp dates go through DatetimeUtils rather than being written
                // as raw values. TimbreFiscal is read without a null check.
                _workbookManager.setCellValueBorder(startRow, startColumn1, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Movimiento);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Version);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Receptor?.RFC);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Receptor?.Nombre);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Emisor?.RFC);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Emisor?.Nombre);
                startColumn1++;

                // Regimen, payment method, payment form, currency and receipt type are passed
                // through CFDIUtil converters before being written, not written as raw codes.
                _workbookManager.setCellValueBorder(startRow, startColumn1, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.PacCertificador);
                startColumn1++;

                // The status and receipt-type cells get a black font on a background picked by
                // XColorExcelPackageUtils from the status or type value. This covers the band
                // colour in these two cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(startRow, startColumn1, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                startColumn1++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(startRow, startColumn1, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Serie);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.Folio);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.LugarExpedicion);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.CondicionesPago);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante.TipoCambio);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                startColumn1++;

                // Receiver fields use null-conditional access, so a missing receiver writes
                // whatever the manager does for a null value, and the column still moves on.
                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Comprobante?.Receptor?.UsoCFDI);
                startColumn1++;

                // Concept fields are null-conditional too, so a row without a concept still fills
                // every fixed column up to Descuento.
                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Concepto?.ClaveProductoServicio);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Concepto?.Descripcion);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Concepto?.ClaveUnidad);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Concepto?.Unidad);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Concepto?.Cantidad);
                startColumn1++;

                _workbookManager.setCellValueBorder(startRow, startColumn1, item.Concepto?.NumeroIdentificacion);
                startColumn1++;

                // Monetary values and the tax-object value use the number-writing call.
                // Identifiers and text above use the plain bordered call.
                _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.ValorUnitario);
                startColumn1++;

                _workbookManager.setCellValueBorderNumber(startRow, startColumn1, CFDIUtil.convertObjetoImpuestoUtil(item.Concepto?.ObjetoImp));
                startColumn1++;

                _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.Importe);
                startColumn1++;

                _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.Descuento);
                startColumn1++;

                // A non-null list (even an empty one) writes its own groups, then filler groups up
                // to countMaxTrasladado, then the IVA and IEPS totals. For example, with a maximum
                // of 3 and one tax, the real group fills columns 35 to 39, two filler groups fill
                // 40 to 49, and the totals fill 50 and 51.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> _conceptoImpuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    // This count is used both for padding and for the transferred maximum that the
                    // header pass reads.
                    totalImpuestoTrasladado_ = _conceptoImpuestosTrasladados.Count();

                    // The braces-free if covers only the foreach. The padding and totals after it
                    // always run for a non-null list.
                    if (_conceptoImpuestosTrasladados.Count() > 0)
                        foreach (ConceptoImpuestoTrasladadoModel item_conceptoImpuestosTrasladados in _conceptoImpuestosTrasladados)
                        {
                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item_conceptoImpuestosTrasladados.Base);
                            startColumn1++;

                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item_conceptoImpuestosTrasladados.Impuesto + "-" + TipoImpuestoUtil.parseValueImpuestoToDescription(item_conceptoImpuestosTrasladados.Impuesto));
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, item_conceptoImpuestosTrasladados.TipoFactor);
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, item_conceptoImpuestosTrasladados.TasaCouta);
                            startColumn1++;

                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item_conceptoImpuestosTrasladados.Importe);
                            startColumn1++;
                        }

                    // A negative distance, when a list is longer than countMaxTrasladado, makes
                    // the padding loop run zero times.
                    int distancia = 0;
                    distancia = this.countMaxTrasladado - totalImpuestoTrasladado_;

                    // Each filler group mirrors the five columns of a real group: zero base, three
                    // empty text cells and a zero amount.
                    for (int i = 0; i < distancia; i++)
                    {
                        _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                        startColumn1++;

                        _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                        startColumn1++;

                        _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                        startColumn1++;

                        _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                        startColumn1++;

                        _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                        startColumn1++;
                    }

                    // Written after the real and filler groups, so these totals land under the
                    // Total Trasladado IVA and IEPS headers whenever the group counts match.
                    _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.TotalTrasladadoIVA);
                    startColumn1++;

                    _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.TotalTrasladoIEPS);
                    startColumn1++;
                }
                else
                {
                    // An item with no transferred-tax list gets only filler groups, followed by
                    // the IVA/IEPS total cells, which are always written to match the header.
                    if (this.countMaxTrasladado != 0)
                    {
                        // Runs once for each transferred slot, with the same five-cell filler as
                        // the padding loop above.
                        for (int i = 0; i < this.countMaxTrasladado; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                            startColumn1++;

                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                            startColumn1++;
                        }
                    }
                    _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.TotalTrasladadoIVA);
                    startColumn1++;

                    _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.TotalTrasladoIEPS);
                    startColumn1++;
                }

                // The retained section follows the same steps: real groups, padding up to
                // countMaxRetenido, and then three totals (IVA, IEPS, ISR).
                if (item.Concepto?.ConceptoImpuestosRetenidos != null)
                {
                    // Copies the list only to count it. The foreach below walks the original list
                    // on the concept.
                    List<ConceptoImpuestoRetenidoModel> conceptoImpuestosRetenidos_ = item.Concepto.ConceptoImpuestosRetenidos.AsParallel().ToList();
                    totalImpuestoRetenido_ = conceptoImpuestosRetenidos_.Count();

                    // As in the transferred branch, the if guards only the foreach. Padding and
                    // totals still run when the list is empty.
                    if (totalImpuestoRetenido_ > 0)
                        foreach (ConceptoImpuestoRetenidoModel item_conceptoImpuestosRetenidos in item.Concepto.ConceptoImpuestosRetenidos)
                        {
                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item_conceptoImpuestosRetenidos.Base);
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, item_conceptoImpuestosRetenidos.Impuesto + "-" + TipoImpuestoUtil.parseValueImpuestoToDescription(item_conceptoImpuestosRetenidos.Impuesto));
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, item_conceptoImpuestosRetenidos.TipoFactor);
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, item_conceptoImpuestosRetenidos.TasaCouta);
                            startColumn1++;

                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item_conceptoImpuestosRetenidos.Importe);
                            startColumn1++;
                        }

                    // With a maximum of 2 and one retained tax, one filler group of five cells
                    // follows the real group.
                    int distancia = 0;
                    distancia = this.countMaxRetenido - totalImpuestoRetenido_;

                    for (int i = 0; i < distancia; i++)
                    {
                        _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                        startColumn1++;

                        _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                        startColumn1++;

                        _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                        startColumn1++;

                        _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                        startColumn1++;

                        _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                        startColumn1++;
                    }

                    // Concept is read here without ?.; this is safe in this branch because the
                    // outer condition already required a non-null retained list.
                    _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto.TotalRetenidoIVA);
                    startColumn1++;

                    _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto.TotalRetenidoIEPS);
                    startColumn1++;

                    _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto.TotalRetenidoISR);
                    startColumn1++;
                }
                else
                {
                    // With no retained list and a maximum of zero, this branch writes nothing. The
                    // row then ends after the transferred totals and has no retained totals.
                    if (this.countMaxRetenido != 0)
                    {
                        for (int i = 0; i < this.countMaxRetenido; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                            startColumn1++;

                            _workbookManager.setCellValueBorder(startRow, startColumn1, "");
                            startColumn1++;

                            _workbookManager.setCellValueBorderNumber(startRow, startColumn1, 0);
                            startColumn1++;
                        }

                        // These totals are written only inside the non-zero check, unlike the
                        // transferred branch, which always writes its totals.
                        _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.TotalRetenidoIVA);
                        startColumn1++;

                        _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.TotalRetenidoIEPS);
                        startColumn1++;

                        _workbookManager.setCellValueBorderNumber(startRow, startColumn1, item.Concepto?.TotalRetenidoISR);
                        startColumn1++;
                    }
                }

                // Raises the transferred maximum that creteHeaders uses for its group count. The
                // field only grows and keeps its value across create calls.
                if (totalImpuestoTrasladado < totalImpuestoTrasladado_)
                {
                    totalImpuestoTrasladado = totalImpuestoTrasladado_;
                }

                // Raises the retained maximum that creteHeaders uses for its retained group count.
                if (totalImpuestoRetenido < totalImpuestoRetenido_)
                {
                    totalImpuestoRetenido = totalImpuestoRetenido_;
                }

                // Moves to the next sheet row and the next N° value. Neither depends on UUID
                // changes.
                startRow += 1;
                countItem += 1;

                // thread is checked before it is incremented, so the first progress line appears
                // on the 52nd item with process = 51. After that one appears every 51 items, and
                // process always equals the number of rows already written.
                if (thread > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte - total: {process} - {countAll}");
                    LoggerService.LogInfo("Generando el reporte" + Environment.NewLine + $"total: {process} - {countAll}", TipoLog.LOG_INFO, null);
                    thread = 0;
                }

                thread++;
                process++;
            }

            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos todas");
        }

        /// <summary>
        /// Fills the whole row with the current BGcOLOR as a solid pattern. The fill depends only
        /// on that field, which createBody sets before each call.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }

        /// <summary>
        /// Save failures are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line runs only after the manager's save returns. A failed save logs an
                // error instead and rethrows.
                _workbookManager.save(path);
                LoggerService.LogInfo($"Guardando el reporte: {path}");
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos todas | " + ex.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Releases the workbook and the row list, then forces a collection. The instance is not
        /// meant to build or save another report after this.
        /// </summary>
        public void Dispose()
        {
            // Sets _body to null, so a later create assigns a new list before anything reads it.
            this._body.ToList().Clear();
            this._body = null;
            _workbookManager.Dispose();
            // Waits for pending finalizers and then forces a generation-2 collection. This blocks
            // the calling thread until both finish.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
