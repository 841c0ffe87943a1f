/*
 * Writes a list of CFDI vouchers and the UUIDs of their related invoices into one spreadsheet
 * through an IReporteadorEPPlus workbook manager, with one row per voucher under a styled header
 * row. A caller runs create, then save with a path, then Dispose; create and save return the same
 * instance, so the calls can be chained. Inside create, createBody sorts the rows and writes them
 * from row 2 while storing the largest related-invoice count in a field. creteHeaders then reads
 * that field to size row 1. The fixed part of each row spans 35 columns, so related UUIDs start at
 * column 36.
 */
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Reporteador.src.CDIRelacinados;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.CDIRelacinados._4._0.XLSX
{
    /// <summary>
    /// Its fields carry state from create through save and Dispose: the input rows, the workbook
    /// manager and the largest related-invoice count.
    /// </summary>
    class ReporteCFDIRelacionadosV40 : IReporteCFDIRelacionados
    {
        public List<string> _headers { get; }
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Dark fill used by the header row and also by the running-number cell of every body row,
        /// so column 1 reads as part of the header band.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Set by create from the builder, replaced in createBody by a copy sorted by date, and set
        /// to null in Dispose.
        /// </summary>
        private List<ParametrosReporteCFDIRelacionados> _body;
        /// <summary>
        /// Largest number of related UUIDs on any row, 0 until createBody runs; it sizes both the
        /// extra header columns and the per-row padding, so it must not change between createBody
        /// and creteHeaders.
        /// </summary>
        int countMaxCFDIRelacionado = 0;
        /// <summary>
        /// When no workbook manager is given, a new ExcelPackageManager is created, so the
        /// parameter only needs to be passed to substitute another implementation.
        /// </summary>
        public ReporteCFDIRelacionadosV40(IReporteadorEPPlus workBookManager = null)
        {
            // The manager is kept for the object's whole life and is disposed in Dispose, whether
            // it was passed in or created here.
            _workbookManager = workBookManager == null ? new ExcelPackageManager() : workBookManager;
        }
        /// <summary>
        /// Builds the whole sheet from body.ParametrosReporteCFDIRelacionados. Any exception is
        /// logged and rethrown, so the caller never gets a partly written sheet back.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the related-invoice parameter list of the builder is used; the field keeps
                // it for createBody to sort and write.
                this._body = body.ParametrosReporteCFDIRelacionados;
                // init runs before any getWorksheet call, because the header styling just below
                // and every cell write go through the worksheet that the manager holds.
                _workbookManager.init("CFDIRelacionado V3.3");
                LoggerService.LogInfo("Iniciando el reporte CFDIRelacionado V4.0", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Iniciando el reporte CFDIRelacionado V4.0", TipoLog.LOG_INFO);

                // Row 1 is styled as the header band with a dark fill, white 12-point text, before
                // the header cells are written.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                createBody();
                // Headers are written after the body because their column count depends on the
                // maximum number of related invoices found while writing the body.
                creteHeaders();

            }
            catch (Exception e)
            {
                // The bare throw hands the original exception and its stack trace to the caller
                // once the message has been logged.
                Common.Loggin.LoggerService.LogError("Error en el reporte CFDiRelacionados Versión 4.0 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            // Returning the same instance lets a caller chain save directly after create.
            return this;
        }

        /// <summary>
        /// Se crean los headers del reporte
        /// </summary>
        private void creteHeaders()
        {
            // Each setCellValueHeader call returns the next column index. The column format must
            // be set on counter before the header is written there, and this order must match the
            // cell order in createBody.
            int counter = 1;
            // Column 1 gets a white font at width 5 to match the running numbers, which createBody
            // writes in white on the header colour.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(counter, 5, ExcelHorizontalAlignment.Left, Color.White);
            // With counter starting at 1, the 35 fixed headers fill columns 1 to 35, from N° to
            // Tipo Relación, in the same order as the 35 fixed cells createBody writes per row.
            counter = _workbookManager.setCellValueHeader(counter, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Régimen fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 15, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 40, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 30, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "Descripción");
            // From here the ten money columns 25 to 34, Total Trasladado IVA through Importe, get
            // a number format and right alignment, matching the setCellValueBorderNumber calls in
            // createBody.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Importe");
            // Column 35, Tipo Relación, is the last fixed column and gets a green header border;
            // the related-UUID columns start right after it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 55, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeaderBorderColor(counter, "Tipo Relación", Color.Green);

            // Adds one header per related-invoice slot, numbered from 1, each 40 wide with a blue
            // border, after the green "Tipo Relación" column.
            if (countMaxCFDIRelacionado > 0)
            {
                // count is the 1-based label shown in the header and always equals j + 1; with a
                // maximum of 3, the headers end in 1, 2 and 3 and cover columns 36 to 38.
                int count = 1;
                for (int j = 0; j < countMaxCFDIRelacionado; j++)
                {
                    // Each pass formats the column at counter, then writes the numbered header
                    // there, which moves counter one column to the right.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 40, ExcelHorizontalAlignment.Center);
                    counter = _workbookManager.setCellValueHeaderBorderColor(counter, "CFDIRelacionado - UUID Relacionado " + count, ColorTranslator.FromHtml("#366092"));
                    count++;
                }
            }

        }
        private void createBody()
        {
            // Row 1 is kept for the headers, so data starts at row 2 and rowIndex always equals
            // counter + 1.
            int rowIndex = 2;
            int colIndex = 1;
            // Running number written in column 1; it counts rows in sorted order, starting at 1.
            int counter = 1;
            // Related count of the current row; it is only reassigned when the row has a non-empty
            // list, and the padding below subtracts it from the maximum.
            int rowIndexcountMaxCFDIRelacionado = 0;
            // countSave paces the progress log and recordCount counts finished rows; both are
            // incremented only after the log check.
            int countSave = 0;
            int cfdiRelacionadoSize = 0;
            int recordCount = 0;
            // This must run before creteHeaders, which reads countMaxCFDIRelacionado to decide how
            // many related-invoice header columns to add. The same value drives the padding below,
            // so header and body columns stay aligned.
            countMaxCFDIRelacionado = ReporteCFDIRelacionadosUtil.selectMaxCountCFDIRelacionadosCFDIRelacionado(_body);
            // Total row count, used only in the log messages.
            cfdiRelacionadoSize = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte de cfdiRelacionados V40 total: " + cfdiRelacionadoSize, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte de cfdiRelacionados V40 total: " + cfdiRelacionadoSize, TipoLog.LOG_INFO);
            // Rows are written newest first by Comprobante.Fecha, so the running number in column
            // 1 follows that order rather than the input order.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            // The loop walks the sorted copy now held in _body; each iteration writes exactly one
            // row and advances rowIndex and counter by one.
            foreach (ParametrosReporteCFDIRelacionados row in _body)
            {
                // colIndex restarts at 1, so each row writes from the first column no matter how
                // many related cells the previous row used.
                colIndex = 1;
                // The whole row is filled with the status colour before any cell is written. The
                // number cell and the voucher-type cell are then given their own background, which
                // overrides the row colour for those two cells.
                BGColor(rowIndex, row.Comprobante.Status, row.Comprobante.Tipo);
                // counter is passed as text rather than as a number, in white on the same colour
                // as the header band.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowIndex, colIndex, counter.ToString(), Color.White, RGB_COLOR_HEADER);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.UUID);
                colIndex = colIndex + 1;
                // The voucher date goes through DatetimeUtils before it is written, while the
                // stamp date in the next column is passed as it stands.
                _workbookManager.setCellValueBorder(rowIndex, colIndex, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha));
                colIndex = colIndex + 1;
                // Null-conditional access passes null for the stamp date when TimbreFiscal is
                // missing instead of throwing; Receptor and Emisor below are read the same way.
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.TimbreFiscal?.FechaTimbrado);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Movimiento);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Version);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Receptor?.RFC);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Receptor?.Nombre);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Emisor?.RFC);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Emisor?.Nombre);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Emisor?.RegimenFiscal);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.PacCertificador);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Status);
                colIndex = colIndex + 1;
                // Column 14 shows TipoComprobante in black on a background that BGColorTipoReport
                // picks from Tipo, overriding the status fill that BGColor put on the row.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowIndex, colIndex, row.Comprobante.TipoComprobante, Color.Black, XColorExcelPackageUtils.BGColorTipoReport(row.Comprobante.Tipo));
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Serie);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Folio);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.LugarExpedicion);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.MetodoPago);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.FormaPago);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.CondicionesPago);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.TipoCambio);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Moneda);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante?.Receptor?.UsoCFDI);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.Comprobante.Descripcion);
                colIndex = colIndex + 1;
                // Columns 25 to 34 use setCellValueBorderNumber, in the same order as the numeric
                // headers, from TotalTrasladadoIVA through Total.
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.TotalTrasladadoIVA);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.TotalTrasladadoIEPS);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.TotalRetenidoIVA);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.TotalRetenidoIEPS);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.TotalRetenidoISR);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.TotalTrasladado);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.TotalRetenidos);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.SubTotal);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.Descuento);
                colIndex = colIndex + 1;
                _workbookManager.setCellValueBorderNumber(rowIndex, colIndex, row.Comprobante.Total);
                colIndex = colIndex + 1;
                // Tipo Relación goes in column 35 and is null when the row has no CFDIRelacionados
                // object.
                _workbookManager.setCellValueBorder(rowIndex, colIndex, row.CFDIRelacionados?.TipoRelacion);
                colIndex = colIndex + 1;
                // A null CFDIRelacionados and a null list both fall to the else branch, because
                // the null-conditional yields null in either case.
                if (row.CFDIRelacionados?.CFDIRelacionado != null)
                {
                    if (row.CFDIRelacionados.CFDIRelacionado.Count > 0)
                    {
                        rowIndexcountMaxCFDIRelacionado = row.CFDIRelacionados.CFDIRelacionado.Count;
                        foreach (CFDIRelacionadoModel item in row.CFDIRelacionados.CFDIRelacionado)
                        {

                            // UUIDs are written in list order, one per column from column 36 on.
                            _workbookManager.setCellValueBorder(rowIndex, colIndex, item.UUIDRelacionado);
                            colIndex = colIndex + 1;
                        }

                        // The shortfall pads this row with empty cells so every row spans the same
                        // number of related-invoice columns as the header; with a maximum of 3 and
                        // 1 related invoice, two blank cells follow.
                        int countLessRelacionados = countMaxCFDIRelacionado - rowIndexcountMaxCFDIRelacionado;
                        // When the row already holds the maximum, the shortfall is 0 and no
                        // padding is written.
                        for (int j = 0; j < countLessRelacionados; j++)
                        {
                            _workbookManager.setCellValueBorder(rowIndex, colIndex, "");
                            colIndex = colIndex + 1;
                        }
                    }
                }
                else if (countMaxCFDIRelacionado != 0)
                {
                    // A row with no related-invoice list gets countMaxCFDIRelacionado cells
                    // holding 0 instead of blanks, so its width still matches the header. A row
                    // whose list exists but is empty gets neither zeros nor blanks and ends after
                    // the relation-type column.
                    for (int j = 0; j < countMaxCFDIRelacionado; j++)
                    {
                        // The integer 0 is written here, unlike the empty strings used for padding
                        // in the branch above.
                        _workbookManager.setCellValueBorder(rowIndex, colIndex, 0);
                        colIndex = colIndex + 1;
                    }
                }
                // Both counters advance together, only after every cell of the row has been
                // written.
                rowIndex = rowIndex + 1;
                counter = counter + 1;
                // Progress is logged once every 52 rows, because countSave is reset to 0 and then
                // incremented, so it has to pass 50 again before the next log.
                if (countSave > 50)
                {
                    // On the 52nd row the check sees countSave at 51 and logs recordCount as 51,
                    // because both counters are incremented only after this check.
                    LoggerService.LogInfo("total: " + recordCount + " - " + cfdiRelacionadoSize, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("total: " + recordCount + " - " + cfdiRelacionadoSize, TipoLog.LOG_INFO);
                    countSave = 0;
                }
                countSave++;
                recordCount++;

            }
            // This is logged after the last row and before creteHeaders runs in create.
            LoggerService.LogInfo("Se termino de generar el reporte de cfdiRelacionados de la versión 4.0", TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se termino de generar el reporte de cfdiRelacionados de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Only status decides the fill colour here; tipo is accepted but is not used by this
        /// method.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // The colour comes from BGColorStatus, based on status alone.
            var bgColor = XColorExcelPackageUtils.BGColorStatus(status);
            // The fill covers the whole row, so cells later written with their own background, as
            // in columns 1 and 14, override it.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(bgColor);
        }

        /// <summary>
        /// Save errors are logged and rethrown, so callers learn that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The path is passed unchanged to the manager; the info log runs only after save
                // returns, so a failed save logs only the error.
                _workbookManager.save(path);
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar el reporte CFDiRelacionados Versión 4.0 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Releases the row list and the workbook manager, then waits for finalizers and forces a
        /// full collection.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            // The manager is disposed here even when the caller supplied it, so it must not be
            // used again after Dispose.
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
