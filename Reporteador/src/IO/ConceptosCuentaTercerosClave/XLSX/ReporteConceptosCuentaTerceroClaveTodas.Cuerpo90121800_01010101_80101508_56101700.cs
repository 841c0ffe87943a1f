/*
 * Writes the detail rows of a spreadsheet report for four separate collections of concept records,
 * one method per collection, each producing the same 25-column row layout. Each method sorts its
 * collection newest first by Comprobante.Fecha, then walks it writing comprobante fields, concept
 * fields and a computed transferred-tax block through _workbookManager at the shared row cursor
 * fila. The fields fila and BGcOLOR carry over between calls, so where a section starts and which
 * shade it alternates from depend on what ran before it. Progress is logged in batches to the
 * default log and to the console.
 */
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using CsvHelper;
using Reporteador.src.Utils;
using System;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Writes one row per record of _body90121800, starting one row below the current fila and
        /// leaving fila just past the last row written. It returns nothing; its results are the
        /// cells set on _workbookManager and the advanced cursor.
        /// </summary>
        private void createBody90121800()
        {
            // Moves the shared cursor before writing. When a previous section's loop has left fila
            // just past its last row, this leaves one empty row between sections.
            fila++;
            var col = 1;
            var fil = 1;
            var reeg = 0;
            var aux = "";
            var in50 = 0;
            var total = 0;
            var total_2 = 0;

            // Counting enumerates the collection once before it is sorted. The count is used only
            // as the denominator in the progress logs.
            total_2 = _body90121800.Count();
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}");
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}", TipoLog.LOG_CONSOLE);
            // Replaces the field with the sorted sequence, so this loop and any later reader of
            // _body90121800 see the newest comprobantes first. The ordering is stable, so records
            // with equal Fecha keep their incoming order.
            _body90121800 = _body90121800.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body90121800)
            {
                // aux holds the previous row's UUID, so the shade flips only when the comprobante
                // changes. Consecutive concepts of one comprobante share a shade, and the next
                // comprobante gets the other one. Example: UUIDs A, A, B give shades X, X, Y,
                // where X is the opposite of whatever BGcOLOR held on entry.
                if (aux != item.Comprobante.UUID)
                {
                    aux = item.Comprobante.UUID;
                    reeg += 1;
                    // Toggles between two fixed shades. Any value other than (192, 211, 255),
                    // including whatever the field held before its first use, moves to (192, 211,
                    // 255); that shade moves to (255, 237, 215).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // BGColor receives the row together with the comprobante's Status and Tipo before
                // any cell of the row is written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                // In columns 1 to 18, col is advanced before each write. After the reset the first
                // write lands in column 1, and the concept's Importe ends in column 18.
                col = 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.UUID);
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                // The status cell and the type cell both take a black font. Their backgrounds come
                // from BGColorStatus, given Status and Tipo respectively, with the same true flag.
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Serie);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Folio);
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Conepto
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveProductoServicio);
                // Concept fields use null-conditional access, so a missing Concepto yields null
                // values for these cells instead of failing at this point.
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Descripcion);
                // RFC comes from the nested third-party model. It is null when either Concepto or
                // PorCuentaTerceroModel is absent.
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.PorCuentaTerceroModel?.RFC);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveUnidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Unidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Cantidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.NumeroIdentificacion);
                // ValorUnitario and Importe go through the numeric setter, unlike the cells before
                // them.
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.ValorUnitario);
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.Importe);
                // This increment moves col to 19, the first column of the tax block. From here on
                // each write uses col first and increments it afterwards, so the block fills
                // columns 19 to 25. The rate is fixed at 0.16 for every row; the traslados' own
                // rates are not read.
                col += 1; double Importe = 0; var IV = "IVA"; double tasa = 0.16; double base_ = 0; double totalConcepto = 0; double importeconcepto = 0;
                // Importe is the concept's amount as a double. It is used only in the row total
                // below.
                Importe = (double)item.Concepto?.Importe;
                // Comprueba si hay impuestos
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = item.Concepto.ConceptoImpuestosTrasladados;
                    // Comprobar si la lista tiene al menos un impuesto
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item1 in impuesto)
                        {
                            // A traslado is skipped when its TipoFactor, trimmed and lower-cased,
                            // equals "exento", so "EXENTO" and " Exento" are skipped too. Every
                            // other factor type adds its Importe. Example: traslados of 16 (Tasa)
                            // and 0 (Exento) give importeconcepto 16.
                            if (item1.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeconcepto += item1.Importe;
                            }
                        }
                    }
                    // The base is backed out of the summed tax at the fixed rate, so 16 / 0.16
                    // gives 100. With an empty list it is 0 / 0.16 = 0. With a null list this line
                    // is skipped and the base stays at 0.
                    base_ = importeconcepto / tasa;
                }
                // The row total is the summed tax plus the concept amount: 16 + 100 = 116. With no
                // traslados it equals Importe alone.
                totalConcepto = importeconcepto + (double)Importe;
                _workbookManager.setCellValueBorderNumber(fila, col, importeconcepto); col += 1;//Total_16
                // The labels "IVA" and "TUA" are passed as strings to the same numeric setter used
                // for the amounts.
                _workbookManager.setCellValueBorderNumber(fila, col, IV); col += 1;//IVA
                _workbookManager.setCellValueBorderNumber(fila, col, tasa); col += 1;//Tasa
                _workbookManager.setCellValueBorderNumber(fila, col, base_); col += 1;//Base
                _workbookManager.setCellValueBorderNumber(fila, col, totalConcepto); col += 1;//Importe + IVA
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA"); col += 1;//Tipo de tasa
                // Column 25 takes TUA from the record's AerolineaModel and is null when that model
                // is absent.
                _workbookManager.setCellValueBorderNumber(fila, col, item?.AerolineaModel?.TUA); col += 1;//Tasa de ingreso

                // After the last record this leaves fila one past the final written row. The next
                // section's starting increment builds on that value.
                fila += 1;
                fil += 1;
                //Logger
                if (in50 > 50)
                {
                    // in50 counts rows since the last log and is checked before it is incremented.
                    // The first progress entry therefore fires on the 52nd row, with total 51.
                    // Later entries come every 51 rows, with totals 102, 153 and so on. Each batch
                    // writes one entry to the default log and one to the console.
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        $"" +
                        $" - total: " +
                        $"" +
                        $"{total.ToString()} - {total_2}");
                    // The console entry carries the same counts but splits the message across two
                    // lines.
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}" +
                                                        $"total: {total} - {total_2}",
                                                        TipoLog.LOG_CONSOLE);
                    in50 = 0;
                }
                // total is incremented after the check, so each logged total is one less than the
                // rows already written, counting the current one.
                in50 += 1;
                total += 1;
            }
            // Completion goes only to the default log, with no console entry.
            Common.Loggin.LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Follows the same steps and 25-column layout as createBody90121800 for _body1010101. It
        /// continues from whatever fila and BGcOLOR the previous caller left.
        /// </summary>
        private void createBody1010101()
        {
            // Advances past the row the previous section ended on; when that section ended
            // normally, this leaves a blank separator row.
            fila++;
            var col = 1;
            var fil = 1;
            var reeg = 0;
            var aux = "";
            var in50 = 0;
            var total = 0;
            var total_2 = 0;

            // Enumerates _body1010101 once for the progress denominator, before sorting.
            total_2 = _body1010101.Count();
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}");
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}", TipoLog.LOG_CONSOLE);
            // Reassigns the field to the newest-first ordering, which any later reader of
            // _body1010101 also sees.
            _body1010101 = _body1010101.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body1010101)
            {
                if (aux != item.Comprobante.UUID)
                {
                    aux = item.Comprobante.UUID;
                    reeg += 1;
                    // Because BGcOLOR is a field, this section's first comprobante takes the shade
                    // opposite to the last one used by whatever ran before.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                col = 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.UUID);
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Serie);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Folio);
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Conepto
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveProductoServicio);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Descripcion);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.PorCuentaTerceroModel?.RFC);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveUnidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Unidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Cantidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.NumeroIdentificacion);
                // Unit value and amount use the numeric setter; the tax block starts in column 19
                // after the next increment.
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.ValorUnitario);
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.Importe);
                col += 1; double Importe = 0; var IV = "IVA"; double tasa = 0.16; double base_ = 0; double totalConcepto = 0; double importeconcepto = 0;
                Importe = (double)item.Concepto?.Importe;
                // Comprueba si hay impuestos
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = item.Concepto.ConceptoImpuestosTrasladados;
                    // Comprobar si la lista tiene al menos un impuesto
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item1 in impuesto)
                        {
                            // Case- and space-insensitive exempt check. Example: traslados 8
                            // (Tasa) and 3 (Exento) sum to 8.
                            if (item1.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeconcepto += item1.Importe;
                            }
                        }
                    }
                    // From the example above, 8 / 0.16 = 50; an empty list gives 0, and a null
                    // list leaves base_ at 0.
                    base_ = importeconcepto / tasa;
                }
                // With Importe 50, the row total is 8 + 50 = 58.
                totalConcepto = importeconcepto + (double)Importe;
                _workbookManager.setCellValueBorderNumber(fila, col, importeconcepto); col += 1;//Total_16
                _workbookManager.setCellValueBorderNumber(fila, col, IV); col += 1;//IVA
                _workbookManager.setCellValueBorderNumber(fila, col, tasa); col += 1;//Tasa
                _workbookManager.setCellValueBorderNumber(fila, col, base_); col += 1;//Base
                _workbookManager.setCellValueBorderNumber(fila, col, totalConcepto); col += 1;//Importe + IVA
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA"); col += 1;//Tipo de tasa
                _workbookManager.setCellValueBorderNumber(fila, col, item?.AerolineaModel?.TUA); col += 1;//Tasa de ingreso

                fila += 1;
                fil += 1;
                //Logger
                if (in50 > 50)
                {
                    // Same batching as the first section: the first entry fires on the 52nd row,
                    // then every 51 rows, measured within this section only because in50 and total
                    // are locals.
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        $"" +
                        $" - total: " +
                        $"" +
                        $"{total.ToString()} - {total_2}");
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}" +
                                                        $"total: {total} - {total_2}",
                                                        TipoLog.LOG_CONSOLE);
                    in50 = 0;
                }
                in50 += 1;
                total += 1;
            }
            // The completion message goes to the default log only.
            Common.Loggin.LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Applies the same row-building steps to _body80101508, appending below the rows already
        /// written by any earlier section.
        /// </summary>
        private void createBody80101508()
        {
            // Starting increment of the shared cursor; the blank row depends on where fila was
            // left.
            fila++;
            var col = 1;
            var fil = 1;
            var reeg = 0;
            var aux = "";
            var in50 = 0;
            var total = 0;
            var total_2 = 0;

            total_2 = _body80101508.Count();
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}");
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}", TipoLog.LOG_CONSOLE);
            // Sorting is stable and newest first; the field keeps the sorted sequence afterwards.
            _body80101508 = _body80101508.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body80101508)
            {
                if (aux != item.Comprobante.UUID)
                {
                    aux = item.Comprobante.UUID;
                    // The shade changes whenever this row's UUID differs from the one before it.
                    // Rows are not regrouped by UUID, so the same comprobante can reappear later
                    // with a new shade if other records come between.
                    reeg += 1;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                col = 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.UUID);
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Serie);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Folio);
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Conepto
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveProductoServicio);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Descripcion);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.PorCuentaTerceroModel?.RFC);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveUnidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Unidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Cantidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.NumeroIdentificacion);
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.ValorUnitario);
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.Importe);
                col += 1; double Importe = 0; var IV = "IVA"; double tasa = 0.16; double base_ = 0; double totalConcepto = 0; double importeconcepto = 0;
                // The cast reads the concept amount used only for the total in column 23.
                Importe = (double)item.Concepto?.Importe;
                // Comprueba si hay impuestos
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = item.Concepto.ConceptoImpuestosTrasladados;
                    // Comprobar si la lista tiene al menos un impuesto
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item1 in impuesto)
                        {
                            // Example: two Tasa traslados of 4.8 and 1.6 add up to 6.4; exempt
                            // ones add nothing.
                            if (item1.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeconcepto += item1.Importe;
                            }
                        }
                    }
                    // 6.4 / 0.16 = 40, written to column 22 as the base.
                    base_ = importeconcepto / tasa;
                }
                // With Importe 40, the row total is 6.4 + 40 = 46.4.
                totalConcepto = importeconcepto + (double)Importe;
                _workbookManager.setCellValueBorderNumber(fila, col, importeconcepto); col += 1;//Total_16
                _workbookManager.setCellValueBorderNumber(fila, col, IV); col += 1;//IVA
                _workbookManager.setCellValueBorderNumber(fila, col, tasa); col += 1;//Tasa
                _workbookManager.setCellValueBorderNumber(fila, col, base_); col += 1;//Base
                _workbookManager.setCellValueBorderNumber(fila, col, totalConcepto); col += 1;//Importe + IVA
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA"); col += 1;//Tipo de tasa
                // The last write leaves col at 26, but col is reset to 1 at the start of the next
                // row.
                _workbookManager.setCellValueBorderNumber(fila, col, item?.AerolineaModel?.TUA); col += 1;//Tasa de ingreso

                fila += 1;
                fil += 1;
                //Logger
                if (in50 > 50)
                {
                    // Progress counts restart at zero for this section.
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        $"" +
                        $" - total: " +
                        $"" +
                        $"{total.ToString()} - {total_2}");
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}" +
                                                        $"total: {total} - {total_2}",
                                                        TipoLog.LOG_CONSOLE);
                    in50 = 0;
                }
                in50 += 1;
                total += 1;
            }
            // The completion message goes to the default log only.
            Common.Loggin.LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Applies the same row layout and steps to _body56101700, using the shared fila and
        /// BGcOLOR as left by earlier work.
        /// </summary>
        private void createBody56101700()
        {
            fila++;
            var col = 1;
            var fil = 1;
            var reeg = 0;
            var aux = "";
            var in50 = 0;
            var total = 0;
            var total_2 = 0;

            // The progress denominator is taken before sorting.
            total_2 = _body56101700.Count();
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}");
            Common.Loggin.LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total_2}", TipoLog.LOG_CONSOLE);
            // Newest comprobantes come first, and the field keeps that order afterwards.
            _body56101700 = _body56101700.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body56101700)
            {
                if (aux != item.Comprobante.UUID)
                {
                    aux = item.Comprobante.UUID;
                    reeg += 1;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Per-row styling by status and type is applied before the cells are filled.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                col = 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.UUID);
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col += 1; _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                col += 1; _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Serie);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Folio);
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col += 1; _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Conepto
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveProductoServicio);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Descripcion);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.PorCuentaTerceroModel?.RFC);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.ClaveUnidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Unidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.Cantidad);
                col += 1; _workbookManager.setCellValueBorder(fila, col, item.Concepto?.NumeroIdentificacion);
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.ValorUnitario);
                col += 1; _workbookManager.setCellValueBorderNumber(fila, col, item.Concepto?.Importe);
                col += 1; double Importe = 0; var IV = "IVA"; double tasa = 0.16; double base_ = 0; double totalConcepto = 0; double importeconcepto = 0;
                // When ConceptoImpuestosTrasladados is null, the whole tax block below falls back
                // to zeros, except the fixed labels, the fixed rate and TUA.
                Importe = (double)item.Concepto?.Importe;
                // Comprueba si hay impuestos
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = item.Concepto.ConceptoImpuestosTrasladados;
                    // Comprobar si la lista tiene al menos un impuesto
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item1 in impuesto)
                        {
                            // Only non-exempt traslados add to the tax sum.
                            if (item1.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeconcepto += item1.Importe;
                            }
                        }
                    }
                    // Computed only when the list is present. For example, a null list gives tax 0
                    // and base 0, so the total in column 23 equals Importe.
                    base_ = importeconcepto / tasa;
                }
                totalConcepto = importeconcepto + (double)Importe;
                _workbookManager.setCellValueBorderNumber(fila, col, importeconcepto); col += 1;//Total_16
                _workbookManager.setCellValueBorderNumber(fila, col, IV); col += 1;//IVA
                _workbookManager.setCellValueBorderNumber(fila, col, tasa); col += 1;//Tasa
                _workbookManager.setCellValueBorderNumber(fila, col, base_); col += 1;//Base
                _workbookManager.setCellValueBorderNumber(fila, col, totalConcepto); col += 1;//Importe + IVA
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA"); col += 1;//Tipo de tasa
                // TUA from AerolineaModel lands in column 25, the last column of the layout.
                _workbookManager.setCellValueBorderNumber(fila, col, item?.AerolineaModel?.TUA); col += 1;//Tasa de ingreso

                fila += 1;
                fil += 1;
                //Logger
                if (in50 > 50)
                {
                    // Batched progress logging, identical to the other sections, counting this
                    // section's rows only.
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        $"" +
                        $" - total: " +
                        $"" +
                        $"{total.ToString()} - {total_2}");
                    Common.Loggin.LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}" +
                                                        $"total: {total} - {total_2}",
                                                        TipoLog.LOG_CONSOLE);
                    in50 = 0;
                }
                in50 += 1;
                total += 1;
            }
            // The completion message for the last of the four bodies goes to the default log only.
            Common.Loggin.LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
    }
}
