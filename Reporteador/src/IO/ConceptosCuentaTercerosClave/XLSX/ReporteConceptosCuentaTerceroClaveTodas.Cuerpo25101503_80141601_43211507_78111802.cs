/*
 * Writes the data rows of an Excel report for four concept groups, one private method per group.
 * Each method takes its item sequence, sorts it newest first, and writes 25 cells per item
 * starting one row below the current `fila`. Cells hold invoice data, concept data, an IVA
 * breakdown summed from the concept's transferred taxes, and a TUA value. All four methods share
 * the `fila` row cursor, the `BGcOLOR` alternating color and `_workbookManager` with the rest of
 * the partial class. `fila` is left one past the last written row, so whatever runs next continues
 * from there.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Fills one block of rows from `_body25101503`; the loop body is the same in all four
        /// methods and differs only in the source field and item type.
        /// </summary>
        private void createBody25101503()
        {
            // Moves the cursor off the row `fila` currently points at, so the first data row goes
            // one row below it.
            fila++;
            int cell = 1;
            string uuidActual = "";
            int bloque = 0;
            int procesados = 0;
            int total = 0;
            // `Count()` enumerates the sequence once here, and the `foreach` below enumerates the
            // sorted query again, so the source must be enumerable more than once.
            total = _body25101503.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            // Stores the sorted query back into the field, so later reads of `_body25101503` also
            // see newest-first order; `OrderByDescending` is stable, so items with equal `Fecha`
            // keep their input order.
            _body25101503 = _body25101503.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave25101503 item in _body25101503)
            {
                // Toggles the group color only when the UUID differs from the previous row.
                // Adjacent concepts of one comprobante share a color, and each new UUID flips it;
                // for example, UUIDs A, A, B, A give colors X, X, Y, X. The starting `""` makes
                // the first item always toggle.
                if (uuidActual != item.Comprobante.UUID)
                {
                    uuidActual = item.Comprobante.UUID;
                    // Any value other than the first color, including the field's initial value,
                    // switches to the first color, so the alternation always settles on these two
                    // colors.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Runs after `BGcOLOR` has been updated for this row and before any cell of the
                // row is written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                cell = 1;
                // Column 1; `Comprobante` and its `TimbreFiscal` are dereferenced without null
                // checks, so both must be present on every item.
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.UUID);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cell++;
                // Status and type cells get a black font and a background chosen by
                // `XColorExcelPackageUtils.BGColorStatus` from the status or type value.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                cell++;
                // The cell text comes from `TipoComprobante`, but the background color is chosen
                // from `Tipo`.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Serie);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Folio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cell++;
                // From here on `Concepto` is read with `?.`, so an item without a concept still
                // produces a row with null in these cells instead of throwing.
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveProductoServicio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Descripcion);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveUnidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Unidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Cantidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.NumeroIdentificacion);
                cell++;
                // `ValorUnitario` and `Importe` go through the numeric setter, unlike the text
                // columns above.
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.ValorUnitario);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.Importe);
                cell++;
                // Per-row tax figures; `tasa` is a fixed 0.16 and is not read from the traslados.
                double iva = 0.0;
                string impuesto = "IVA";
                double tasa = 0.16;
                double baseIva = 0.0;
                double importeTotal = 0.0;
                // A null concept or null `Importe` becomes 0 through `GetValueOrDefault` when the
                // total is built below.
                double? importe = item.Concepto?.Importe;
                // The tax block runs only when the traslado list exists. A null list leaves `iva`
                // and `baseIva` at 0, and an empty list also gives `baseIva` 0 / 0.16 = 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> conceptoImpuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (conceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel traslado in conceptoImpuestosTrasladados)
                        {
                            // Each `TipoFactor` must be non-null, because it is trimmed and
                            // lower-cased before the comparison, which makes " Exento" and
                            // "EXENTO" both count as exempt. Exempt traslados are skipped and
                            // every other traslado's `Importe` is added to `iva`.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva += traslado.Importe;
                            }
                        }
                    }
                    // The base is derived from the summed tax at the fixed rate. For example,
                    // traslados of 16.0 (Tasa) and 0 (Exento) give `iva` 16.0 and `baseIva` 16.0 /
                    // 0.16 = 100.0.
                    baseIva = iva / tasa;
                }
                // Continuing the example, an `Importe` of 100.0 gives an `importeTotal` of 16.0 +
                // 100.0 = 116.0; with no concept it equals `iva`.
                importeTotal = iva + importe.GetValueOrDefault();
                // Columns 19 to 23 are tax amount, tax name, rate, base and total, all written
                // with the numeric setter even where the value is a string.
                _workbookManager.setCellValueBorderNumber(fila, cell, iva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, impuesto);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, tasa);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, baseIva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, importeTotal);
                cell++;
                // Column 24 is a fixed label and column 25 is the item's TUA value, or null when
                // `AerolineaModel` is missing.
                _workbookManager.setCellValueBorderNumber(fila, cell, "TUA");
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item?.AerolineaModel?.TUA);
                cell++;
                // Advances to the next row only after all 25 cells are written, so after the loop
                // `fila` sits one past the last data row.
                fila++;
                // Logs progress about every 51 rows. `bloque` is checked before it is incremented,
                // so the first log happens on the 52nd row with `procesados` = 51, then again with
                // 102, 153, and so on.
                if (bloque > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    bloque = 0;
                }
                // Incrementing after the reset makes `bloque` restart at 1, which keeps later logs
                // 51 rows apart.
                bloque++;
                procesados++;
            }
            // Logged once after the loop, including when the sequence was empty and no rows were
            // written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Same row layout and calculations as `createBody25101503`, fed from `_body80141601`.
        /// </summary>
        private void createBody80141601()
        {
            // As in each body method, the row `fila` points to on entry is skipped before writing.
            fila++;
            int cell = 1;
            string uuidActual = "";
            int bloque = 0;
            int procesados = 0;
            int total = 0;
            // Counting enumerates the source before the sorted query is built, so the source is
            // enumerated twice.
            total = _body80141601.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            // Newest comprobantes first; the reassignment replaces the field's value with the
            // ordered query.
            _body80141601 = _body80141601.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave80141601 item in _body80141601)
            {
                // Color groups follow runs of equal UUIDs in sorted order, not all concepts of a
                // UUID wherever they appear.
                if (uuidActual != item.Comprobante.UUID)
                {
                    uuidActual = item.Comprobante.UUID;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // `BGColor` receives the row index together with status and type, before any cell
                // value in the row is set.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                cell = 1;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.UUID);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cell++;
                // Stamp date of the fiscal seal; `TimbreFiscal` must be non-null.
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                cell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Serie);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Folio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveProductoServicio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Descripcion);
                cell++;
                // The null-conditional chain gives null if either the concept or its third-party
                // data is missing.
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveUnidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Unidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Cantidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.NumeroIdentificacion);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.ValorUnitario);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.Importe);
                cell++;
                double iva = 0.0;
                string impuesto = "IVA";
                double tasa = 0.16;
                double baseIva = 0.0;
                double importeTotal = 0.0;
                // Captured before the tax block so a missing concept contributes 0 to the total.
                double? importe = item.Concepto?.Importe;
                // When this list is null the row shows 0 for tax, 0 for base and the bare importe
                // as total.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> conceptoImpuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (conceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel traslado in conceptoImpuestosTrasladados)
                        {
                            // Only the exempt factor is excluded; any other value, such as a rate
                            // or fee factor, is summed.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva += traslado.Importe;
                            }
                        }
                    }
                    // For example, a summed tax of 8.0 yields a base of 8.0 / 0.16 = 50.0.
                    baseIva = iva / tasa;
                }
                // Total equals summed non-exempt tax plus the concept's importe.
                importeTotal = iva + importe.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, cell, iva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, impuesto);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, tasa);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, baseIva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, importeTotal);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, "TUA");
                cell++;
                // The `?.` on `item` has no effect here, because `item` was already dereferenced;
                // only `AerolineaModel` may be null.
                _workbookManager.setCellValueBorderNumber(fila, cell, item?.AerolineaModel?.TUA);
                cell++;
                // Row advance happens once per item, after the last column.
                fila++;
                // Progress logging uses the same 51-row cadence as the other body methods.
                if (bloque > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    bloque = 0;
                }
                bloque++;
                procesados++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Writes the `_body43211507` block with the same 25-column layout and IVA calculation as
        /// the other body methods.
        /// </summary>
        private void createBody43211507()
        {
            // Keeps a one-row gap after whatever row the shared cursor held when this method was
            // called.
            fila++;
            int cell = 1;
            string uuidActual = "";
            int bloque = 0;
            int procesados = 0;
            int total = 0;
            total = _body43211507.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            // Sorting only by `Fecha` means equal dates keep their incoming order, which decides
            // color grouping for ties.
            _body43211507 = _body43211507.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave43211507 item in _body43211507)
            {
                // The first item always differs from `""`, so the color flips at the start of each
                // block, continuing from the previous block's color.
                if (uuidActual != item.Comprobante.UUID)
                {
                    uuidActual = item.Comprobante.UUID;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Row-level coloring is set before the per-cell colors below, which override it
                // for the status and type cells.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                cell = 1;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.UUID);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cell++;
                // Both date columns are converted through
                // `DatetimeUtils.dateFormatMXNullToDateTime`.
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                cell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Serie);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Folio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveProductoServicio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Descripcion);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveUnidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Unidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Cantidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.NumeroIdentificacion);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.ValorUnitario);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.Importe);
                cell++;
                double iva = 0.0;
                string impuesto = "IVA";
                double tasa = 0.16;
                double baseIva = 0.0;
                double importeTotal = 0.0;
                // A null `Importe` is carried as `double?` and replaced by 0 when summed.
                double? importe = item.Concepto?.Importe;
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> conceptoImpuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    // An empty list skips the loop but still reaches the base calculation, which
                    // then yields 0.
                    if (conceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel traslado in conceptoImpuestosTrasladados)
                        {
                            // The comparison is case- and space-insensitive; " exento " counts as
                            // exempt and is not added.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva += traslado.Importe;
                            }
                        }
                    }
                    // Base is the inverse of the fixed 16% rate applied to the summed tax, for
                    // example 32.0 gives 200.0.
                    baseIva = iva / tasa;
                }
                // With no traslado list, total equals the concept's importe alone.
                importeTotal = iva + importe.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, cell, iva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, impuesto);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, tasa);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, baseIva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, importeTotal);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, "TUA");
                cell++;
                // Last column written; `cell` ends at 26 and is reset to 1 on the next item.
                _workbookManager.setCellValueBorderNumber(fila, cell, item?.AerolineaModel?.TUA);
                cell++;
                // Cursor moves once per item, whatever the value of `bloque`.
                fila++;
                // Reset to 0 here and increment to 1 below, so the next log comes 51 rows later.
                if (bloque > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    bloque = 0;
                }
                bloque++;
                procesados++;
            }
            // The completion message is the same for all four blocks and is logged even for an
            // empty sequence.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Last of the four body writers, for `_body78111802`; its columns must stay aligned with
        /// the other three.
        /// </summary>
        private void createBody78111802()
        {
            // Shared cursor step; calling body methods back to back leaves one skipped row between
            // blocks.
            fila++;
            int cell = 1;
            string uuidActual = "";
            int bloque = 0;
            int procesados = 0;
            int total = 0;
            // `total` only feeds the log messages and does not limit the loop.
            total = _body78111802.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            // Later code reading `_body78111802` gets this date-descending query.
            _body78111802 = _body78111802.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave78111802 item in _body78111802)
            {
                // Adjacent rows with the same UUID keep the current color; a change of UUID flips
                // it.
                if (uuidActual != item.Comprobante.UUID)
                {
                    uuidActual = item.Comprobante.UUID;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Called for every row, including rows whose UUID matches the previous one.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                cell = 1;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.UUID);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cell++;
                // Fails with a null reference if a comprobante lacks its fiscal stamp object.
                _workbookManager.setCellValueBorder(fila, cell, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                cell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Serie);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Comprobante.Folio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveProductoServicio);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Descripcion);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.ClaveUnidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Unidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.Cantidad);
                cell++;
                _workbookManager.setCellValueBorder(fila, cell, item.Concepto?.NumeroIdentificacion);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.ValorUnitario);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, item.Concepto?.Importe);
                cell++;
                double iva = 0.0;
                string impuesto = "IVA";
                double tasa = 0.16;
                double baseIva = 0.0;
                double importeTotal = 0.0;
                // Null-safe read; the row still gets tax cells when `Concepto` is null, all of
                // them computed from zeros.
                double? importe = item.Concepto?.Importe;
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> conceptoImpuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (conceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel traslado in conceptoImpuestosTrasladados)
                        {
                            // Non-exempt traslado amounts accumulate in `iva`; with two 16.0
                            // traslados, `iva` becomes 32.0.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva += traslado.Importe;
                            }
                        }
                    }
                    // Runs whenever the list is non-null, even if every traslado was exempt,
                    // giving 0.
                    baseIva = iva / tasa;
                }
                // For the 32.0 example with an `Importe` of 200.0, the total is 232.0.
                importeTotal = iva + importe.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, cell, iva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, impuesto);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, tasa);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, baseIva);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, importeTotal);
                cell++;
                _workbookManager.setCellValueBorderNumber(fila, cell, "TUA");
                cell++;
                // The TUA cell is written from `AerolineaModel` and is null when that model is
                // absent.
                _workbookManager.setCellValueBorderNumber(fila, cell, item?.AerolineaModel?.TUA);
                cell++;
                // After the loop this leaves `fila` on the first row below the block.
                fila++;
                // Both progress messages report rows counted before the current row, not including
                // it.
                if (bloque > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    bloque = 0;
                }
                // `procesados` counts every row written and is what the progress log reports
                // against `total`.
                bloque++;
                procesados++;
            }
            // Logged once when the loop ends, whether or not any rows were written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
    }
}
