/*
 * Writes related-CFDI items for version 3.3 into one Excel worksheet through an IReporteadorEPPlus
 * manager. create styles row 1 and calls createBody, which sorts the items by Comprobante.Fecha
 * descending and writes one row per item from row 2 on. It then calls creteHeaders, which fills
 * row 1 with the fixed headers and one header per related-UUID slot. The two passes share _body
 * and countMaxCFDIRelacionado. create returns this so save(path) can follow, and Dispose releases
 * the manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Reporteador.src.Utils;
using Common.src.Utilerias;
using Reporteador.src.Parametros;

namespace Reporteador.src.CFDIRelacionado.V33.XSLX
{
    public class ReporteCFDIRelacionadosV33
        : CDIRelacinados.IReporteCFDIRelacionados
    {
        /// <summary>
        /// All worksheet reads, writes and styling go through this manager, and Dispose disposes
        /// it, so save must come before Dispose.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// The rows to write. createBody replaces this list with a copy sorted by
        /// Comprobante.Fecha, and Dispose sets it to null.
        /// </summary>
        private List<ParametrosReporteCFDIRelacionados> _body;
        private readonly System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);
        public List<string> _headers { get; }
        /// <summary>
        /// The number of related-UUID columns after Tipo Relación. createBody sets it and
        /// creteHeaders reads it, and it is used to pad shorter rows so every data row reaches the
        /// same last column.
        /// </summary>
        private int countMaxCFDIRelacionado = 0;
        /// <summary>
        /// When no manager is passed, a new ExcelPackageManager is used.
        /// </summary>
        public ReporteCFDIRelacionadosV33(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }
        /// <summary>
        /// The body must be written before the headers, because createBody sets
        /// countMaxCFDIRelacionado and creteHeaders uses it to decide how many related-id header
        /// columns to add. Any exception is logged and rethrown, so the caller does not save a
        /// partial sheet.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Holds the builder's list reference until createBody replaces it with a sorted
                // copy.
                _body = body.ParametrosReporteCFDIRelacionados;
                // The sheet name is given to the manager before any of the styling or cell writes
                // below.
                _workbookManager.init(sheetName: "CFDIRelacionado V3.3");
                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte CFDIRelacionado V3.3", TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte CFDIRelacionado V3.3", TipoLog.LOG_INFO);

                // Creamos el encabezado de la tabla en el reporte
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                // The header fill colour is RGB_COLOR_HEADER, which also paints the
                // row-number cell of every data row.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                // Row 1 gets white 12-point text on the header colour. BGColor styles only rows
                // from 2 on, so this row style is not overwritten by the body pass.
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                createBody();
                creteHeaders();
            }
            catch (Exception e)
            {
                // Only the message is logged, and the bare throw keeps the original exception and
                // its stack trace for the caller.
                LoggerService.LogError($"Error en el reporte CFDiRelacionados Versión 3.3 | {e.Message}", TipoLog.LOG_INFO);
                throw;
            }
            // Returning this lets the caller chain save after create.
            return this;
        }

        /// <summary>
        /// Writes row 1 from left to right. Each setCellValueHeader result becomes the column for
        /// the next format-and-header pair, so the order of these pairs must match the write order
        /// in createBody. Reordering the pairs moves the columns. The 35 fixed headers end with
        /// Tipo Relación in column 35, and the related-UUID headers start at column 36.
        /// </summary>
        private void creteHeaders()
        {
            //Establecemos el ancho y alineación de la celda 
            int start = 1;
            // The N° column is narrow and its format uses white text, matching the row numbers
            // that createBody writes on the header colour.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(start, 5, ExcelHorizontalAlignment.Left, Color.White);
            start = _workbookManager.setCellValueHeader(start, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 45, ExcelHorizontalAlignment.Left);
            start = _workbookManager.setCellValueHeader(start, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 20, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 45, ExcelHorizontalAlignment.Left);
            start = _workbookManager.setCellValueHeader(start, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 45, ExcelHorizontalAlignment.Left);
            start = _workbookManager.setCellValueHeader(start, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 45, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Régimen fiscal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "PACCertificador");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 20, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 20, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Tipo de Comprobante");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 15, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Serie");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 20, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Folio");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Lugar Expedición");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Método de Pago");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Forma de Pago");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 30, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Condiciones de Pago");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Tipo de Cambio");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 20, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Moneda");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = _workbookManager.setCellValueHeader(start, "Uso CFDI");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 45, ExcelHorizontalAlignment.Left);
            start = _workbookManager.setCellValueHeader(start, "Descripción");



            // From here through Importe (columns 25 to 34), the columns get a number format and
            // right alignment; createBody writes them with setCellValueBorderNumber.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 30, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Total Trasladado IVA");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 30, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Total Trasladado IEPS");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 30, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Total Retenido IVA");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 30, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Total Retenido IEPS");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 30, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Total Retenido ISR");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 30, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Total Impuestos Trasladados");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 30, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Total Impuestos Retenidos");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 25, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Subtotal");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 25, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Descuento");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 25, ExcelHorizontalAlignment.Right);
            start = _workbookManager.setCellValueHeader(start, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 55, ExcelHorizontalAlignment.Center);
            // Tipo Relación gets a green-bordered header, which sets it apart from the
            // blue-bordered related-UUID headers that follow.
            start = _workbookManager.setCellValueHeaderBorderColor(start, "Tipo Relación", Color.Green);



            // Adds one header per related slot, numbered from 1. For example, with
            // countMaxCFDIRelacionado = 3 this adds "CFDIRelacionado - UUID Relacionado 1", 2 and
            // 3 in columns 36 to 38. With 0, nothing is added and the last header is Tipo
            // Relación.
            if (countMaxCFDIRelacionado > 0)
            {
                var count = 1;
                for (int i = 0; i < countMaxCFDIRelacionado; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
                    start = _workbookManager.setCellValueHeaderBorderColor(start, $"CFDIRelacionado - UUID Relacionado {count}", Color.FromArgb(54, 96, 146));
                    count++;
                }
            }
        }

        /// <summary>
        /// Writes one row per item using a running cell index, in the same column order as
        /// creteHeaders. Each write is followed by cell++, so removing or adding one write shifts
        /// every later column. It also sets countMaxCFDIRelacionado before any row is written, and
        /// creteHeaders depends on that value afterwards.
        /// </summary>
        private void createBody()
        {
            // Row 1 is reserved for the headers, so data starts at row 2.
            var fila = 2;
            var cell = 1;
            // count is the 1-based number shown in column N°, and it follows the sorted order, not
            // the input order.
            int count = 1;
            // debugComplentoNomina counts the rows since the last progress log, and debugtotal
            // counts all rows written so far.
            int debugComplentoNomina = 0;
            int debugtotal = 0;
            int totalSave = 0;
            // This is read before the loop so that every row can be padded to the same number of
            // related-UUID cells.
            countMaxCFDIRelacionado = ReporteCFDIRelacionadosUtil.selectMaxCountCFDIRelacionadosCFDIRelacionado(_body);
            totalSave = _body.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de cfdiRelacionados v33 total: {totalSave}", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de cfdiRelacionados v33 total: {totalSave}", TipoLog.LOG_INFO);
            // The rows are sorted by Comprobante.Fecha in descending order, and the sorted copy
            // replaces _body before writing.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            foreach (var item in _body)
            {
                // The column index restarts at 1 for every row.
                cell = 1;


                // The whole row is first filled with the status colour. The cell colours set below
                // for N° and Tipo de Comprobante are applied on top of that fill.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                // Column 1 holds the row number, in white on the header colour, so it reads as a
                // row label.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, (count).ToString(), Color.White, RGB_COLOR_HEADER);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.UUID);
                cell++;
                // The emission date is passed through DatetimeUtils.dateFormatMXNullToDateTime,
                // while the stamping date in the next cell is written as stored.
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cell++;
                // A comprobante without TimbreFiscal passes null for the stamping date. The
                // Receptor and Emisor fields below use ?. in the same way.
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.TimbreFiscal?.FechaTimbrado);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Movimiento);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Version);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Receptor?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Receptor?.Nombre);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Emisor?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Emisor?.Nombre);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Emisor?.RegimenFiscal);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.PacCertificador);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Status);
                cell++;
                // Column 14 is coloured from Comprobante.Tipo via BGColorTipoReport, with black
                // text, over the row's status fill.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, (item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorTipoReport(item.Comprobante.Tipo));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Serie);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Folio);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.LugarExpedicion);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.MetodoPago);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.FormaPago);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.CondicionesPago);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.TipoCambio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Moneda);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante?.Receptor?.UsoCFDI);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Descripcion);
                cell++;
                // Columns 25 to 34 hold amounts written with the number variant, which matches the
                // numeric format set on those header columns.
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.TotalTrasladadoIVA);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.TotalTrasladadoIEPS);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.TotalRetenidoIVA);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.TotalRetenidoIEPS);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.TotalRetenidoISR);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.TotalTrasladado);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.TotalRetenidos);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.SubTotal);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.Descuento);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, item.Comprobante.Total);
                cell++;

                // This is column 35, and it gets null when the item has no CFDIRelacionados.
                _workbookManager.setCellValueBorder(fila, cell, item.CFDIRelacionados?.TipoRelacion);
                cell++;

                // There are three cases: a non-null list with entries writes its UUIDs and is then
                // padded, a non-null empty list writes nothing more, and a null list writes
                // countMaxCFDIRelacionado zeros.
                if (item.CFDIRelacionados?.CFDIRelacionado != null)
                {

                    // With a non-null but empty list, both writing and padding are skipped, so
                    // this row's related-UUID cells are left unwritten.
                    if (item.CFDIRelacionados.CFDIRelacionado.Count > 0)
                    {
                        var tamaño = item.CFDIRelacionados.CFDIRelacionado.Count;
                        foreach (var x in item.CFDIRelacionados.CFDIRelacionado)
                        {
                            _workbookManager.setCellValueBorder(fila, cell, x.UUIDRelacionado);
                            cell++;
                        }
                        // For example, if the maximum is 3 and this item has 1 UUID, 2 empty cells
                        // follow and the row ends at column 38 like the others. If the difference
                        // were negative, the loop below would not run.
                        var diferenciaUUIDRelacionado = countMaxCFDIRelacionado - tamaño;

                        for (int i = 0; i < diferenciaUUIDRelacionado; i++)
                        {
                            _workbookManager.setCellValueBorder(fila, cell, "");
                            cell++;

                        }
                    }
                }
                else
                {
                    // With no related list, each related column gets the number 0 rather than an
                    // empty string.
                    if(countMaxCFDIRelacionado != 0)
                    {
                        for (int i = 0; i < countMaxCFDIRelacionado; i++)
                        {
                            _workbookManager.setCellValueBorder(fila, cell, 0);
                            cell++;
                        }
                    }
                }

                fila++;
                count++;
                // The counter is checked before it is incremented. So the first progress log comes
                // on the 52nd row with debugtotal = 51, and later logs come every 51 rows
                // (debugtotal 102, 153, ...).
                if (debugComplentoNomina > 50)
                {
                    LoggerService.LogInfo($"total: {debugtotal} - {totalSave}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"total: {debugtotal} - {totalSave}", TipoLog.LOG_INFO);
                    debugComplentoNomina = 0;
                }
                debugComplentoNomina++;
                debugtotal++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte de cfdiRelacionados de la versión 3.3", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Se termino de generar el reporte de cfdiRelacionados de la versión 3.3", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Sets a solid fill across the whole row, in a colour that
        /// XColorExcelPackageUtils.BGColorStatus picks from status with false as its second
        /// argument.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var rgbColor = Utils.XColorExcelPackageUtils.BGColorStatus(status, false);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(rgbColor);
        }
        /// <summary>
        /// Save errors are logged and rethrown, so the caller learns of a failed write.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The path is logged only after the manager's save returns, so a failed write
                // produces the error log below instead.
                _workbookManager.save(path);
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en guardar el reporte CFDiRelacionados Versión 3.3 | {e.Message}", TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Requires create to have run, since _body is used first. It then sets the row list to
        /// null, disposes the workbook manager, waits for pending finalizers and forces a garbage
        /// collection.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
