/*
 * Writes four blocks of worksheet rows, one for each of the `_body83111501`, `_body83111507`,
 * `_body84101700` and `_body81112501` collections, using the same steps for each. Each method
 * moves the shared row cursor `fila` down one row, sorts its collection by comprobante date from
 * newest to oldest, then writes one 25-column row per item. A row holds comprobante data, concept
 * data, tax totals summed from the concept's transferred taxes, and a TUA value. All four methods
 * share `fila`, `BGcOLOR` and `_workbookManager` with the rest of the partial class, so each block
 * starts where the previous one ended and the order of the calls sets the order of the blocks in
 * the sheet. Progress is logged every 51 rows and once at the end.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using System;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Writes the `_body83111501` rows starting one row below `fila` and leaves `fila` on the
        /// row after the last one written. Example: with `fila` 10 on entry and 3 items, rows 11,
        /// 12 and 13 are written and `fila` is 14 on exit. An empty collection writes nothing but
        /// still moves `fila` on by one.
        /// </summary>
        private void createBody83111501()
        {
            // The row at `fila` on entry is skipped, which leaves one blank row between this block
            // and whatever was written before it.
            fila = fila + (1);
            int posICol = 1;
            int posJRow = 1;

            int i = 0;
            String id = "";
            int seekLog = 0;
            int total = 0;
            int totalF = 0;

            // Counted before sorting. The value is used only in the log messages, as the expected
            // total.
            totalF = _body83111501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);

            // The field is replaced by the date-descending query, so any later enumeration of the
            // field also sees this order. LINQ sorting is stable, so items with the same Fecha
            // keep their incoming order. Every item needs a non-null Comprobante, or the key
            // selector throws.
            _body83111501 = _body83111501.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var temp in _body83111501)
            {
                // `id` starts empty, so the first row toggles the color unless its UUID is empty.
                // Example: UUIDs A, A, B, A toggle on the first, third and fourth rows. The two A
                // rows at the start share a color, and the later A gets a new one because it is
                // not adjacent.
                if (id != temp.Comprobante.UUID)
                {
                    id = temp.Comprobante.UUID;
                    i++;

                    // Only the exact blue value is switched to orange. Any other value, including
                    // one left by an earlier block, becomes blue.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called for every row, not only when the UUID changes, and before any cell of the
                // row is written.
                BGColor(fila, temp.Comprobante.Status, temp.Comprobante.Tipo);

                // Resetting the column to 1 and then incrementing it before each write ties every
                // column number to the order of these calls. Adding or removing one write shifts
                // every later column by one.
                posICol = 1;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.UUID);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.Fecha));

                posICol++;
                // TimbreFiscal is read without a null check, so a comprobante without it throws
                // here.
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.TimbreFiscal.FechaTimbrado));


                posICol++;
                // Columns 4 and 5 get black text and a background that BGColorStatus picks. Column
                // 4 is colored by Status. Column 5 shows the converted TipoComprobante but is
                // colored by the Tipo property.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, (temp.Comprobante.Status), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Status, true));

                posICol++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, CFDIUtil.convertTipoComprobante(temp.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Tipo, true));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Serie);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Folio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.Moneda));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.TipoCambio));

                posICol++;
                // Columns 10 to 18 read the concept through `?.`, so a row with a null Concepto
                // passes null to each write instead of throwing.
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveProductoServicio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Descripcion);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.PorCuentaTerceroModel?.RFC);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveUnidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Unidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Cantidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.NumeroIdentificacion);

                posICol++;
                // The unit value and the amount go through the numeric write variant. The text
                // fields before them use setCellValueBorder.
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.ValorUnitario);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.Importe);


                // TRASLADO DE IVA
                Double ivaTotal = 0;
                String IVAI = "IVA";
                Double IVAR = 0.16;
                Double potenIva = 0;
                // Subtotal + IVA
                Double IvaRet = 0;

                // A null concept or a null amount gives null here, and it counts as 0 when added
                // at the end.
                Double? Importe = temp.Concepto?.Importe;

                // These totals are declared inside the loop, so each row starts again from zero
                // and from the 0.16 default rate.
                if (temp.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var IMPTraslado = temp.Concepto.ConceptoImpuestosTrasladados;

                    // TipoFactor is trimmed without a null check, so every tax line must have one.
                    if (IMPTraslado.Count() > 0)
                        foreach (ConceptoImpuestoTrasladadoModel impTras in (IMPTraslado))
                        {
                            // Tax lines whose factor type is "exento", after trimming and ignoring
                            // case, are left out of the total. Every other factor type is added to it.
                            if (impTras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                // Every non-exempt line is added here, whether its tax is IVA or
                                // not.
                                IvaRet = IvaRet + (impTras.Importe);
                                // Only IVA lines give the IVA amount, its base and its rate.
                                if (impTras.Impuesto == "002" || impTras.Impuesto == "IVA")
                                {
                                    ivaTotal = ivaTotal + (impTras.Importe);
                                    potenIva = potenIva + (impTras.Base);
                                    // If there are several IVA lines, the rate of the last one
                                    // wins; the rates are not averaged. Example: IVA lines at 0.16
                                    // and then 0.08 give 0.08.
                                    IVAR = Convert.ToDouble(impTras.TasaCouta);
                                }
                            }
                        }
                }

                // Example: amount 1000, one IVA line with base 1000 and amount 160 at 0.16, and
                // one "003" line with amount 80. This gives ivaTotal 160, potenIva 1000, IVAR 0.16
                // and IvaRet 1240. An exempt line would add nothing to any of them.
                IvaRet = IvaRet + (Importe ?? 0);

                posICol++;
                // Columns 19 to 23 hold the IVA amount, the label, the rate, the IVA base and the
                // amount plus all non-exempt taxes, in that order.
                _workbookManager.setCellValueBorderNumber(fila, posICol, ivaTotal);

                posICol++;
                // A text label and the rate are written to their own columns on every row; the
                // rate is 0.16 unless an IVA line gave its own.
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAI);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAR);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, potenIva);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IvaRet);

                posICol++;
                // Column 24 always holds the text "TUA". Column 25 holds the airline model's TUA,
                // or null when the item has no airline model.
                _workbookManager.setCellValueBorderNumber(fila, posICol, "TUA");

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp?.AerolineaModel?.TUA);

                // Moving to the next row here is what leaves `fila` one row past the block when
                // the loop ends.
                fila++;
                posJRow++;

                // The count is checked before it is incremented, so the first message comes on the
                // 52nd row with a total of 51. After the reset, the counter restarts at 1, so a
                // message follows every 51 rows: totals 51, 102, 153.
                if (seekLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    seekLog = 0;
                }
                seekLog++;
                total++;
            }

            // Logged once after the loop, even when the collection was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }



        /// <summary>
        /// Writes the `_body83111507` rows with the same columns, coloring and tax totals as
        /// createBody83111501. It starts one row below the current `fila`, so it continues after
        /// any block written before it.
        /// </summary>
        private void createBody83111507()
        {
            fila = fila + (1);
            int posICol = 1;
            int posJRow = 1;

            int i = 0;
            String id = "";
            int seekLog = 0;
            int total = 0;
            int totalF = 0;

            // The count is taken before the sort below and only feeds the log messages.
            totalF = _body83111507.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);

            // Replacing the field with the sorted query means the loop enumerates items newest
            // first. Items with the same date keep their incoming order.
            _body83111507 = _body83111507.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var temp in _body83111507)
            {
                // `BGcOLOR` keeps the value the previous block left, so the first toggle here
                // depends on where that block stopped.
                if (id != temp.Comprobante.UUID)
                {
                    id = temp.Comprobante.UUID;
                    i++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called once per row with the current row, the status and the type, before the
                // cells are filled.
                BGColor(fila, temp.Comprobante.Status, temp.Comprobante.Tipo);

                posICol = 1;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.UUID);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.Fecha));

                posICol++;
                // A null TimbreFiscal throws here, because the stamp date is read without `?.`.
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.TimbreFiscal.FechaTimbrado));


                posICol++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, (temp.Comprobante.Status), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Status, true));

                posICol++;
                // The cell text comes from TipoComprobante through CFDIUtil, while the background
                // is chosen from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, CFDIUtil.convertTipoComprobante(temp.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Tipo, true));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Serie);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Folio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.Moneda));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.TipoCambio));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveProductoServicio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Descripcion);

                posICol++;
                // The third-party RFC is read through two `?.` steps, so either a missing concept
                // or a missing PorCuentaTerceroModel leaves this cell null.
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.PorCuentaTerceroModel?.RFC);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveUnidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Unidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Cantidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.NumeroIdentificacion);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.ValorUnitario);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.Importe);


                // TRASLADO DE IVA
                Double ivaTotal = 0;
                String IVAI = "IVA";
                Double IVAR = 0.16;
                Double potenIva = 0;
                // Subtotal + IVA
                Double IvaRet = 0;

                // The nullable concept amount is kept aside and added only after all tax lines are
                // summed.
                Double? Importe = temp.Concepto?.Importe;

                if (temp.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var IMPTraslado = temp.Concepto.ConceptoImpuestosTrasladados;

                    if (IMPTraslado.Count() > 0)
                        foreach (ConceptoImpuestoTrasladadoModel impTras in (IMPTraslado))
                        {
                            // Lines whose factor type is "exento", after trimming and ignoring
                            // case, are left out of every total.
                            if (impTras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                IvaRet = IvaRet + (impTras.Importe);
                                // Only IVA lines give the IVA amount, its base and its rate.
                                if (impTras.Impuesto == "002" || impTras.Impuesto == "IVA")
                                {
                                    ivaTotal = ivaTotal + (impTras.Importe);
                                    potenIva = potenIva + (impTras.Base);
                                    // Each IVA line overwrites the rate, so the last one read sets
                                    // column 21.
                                    IVAR = Convert.ToDouble(impTras.TasaCouta);
                                }
                            }
                        }
                }

                // IvaRet ends as the concept amount plus every non-exempt transferred tax.
                // Example: 500 plus an IVA line of 80 gives 580.
                IvaRet = IvaRet + (Importe ?? 0);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, ivaTotal);

                posICol++;
                // The "IVA" label goes in column 20 on every row, whether or not the concept had
                // any IVA line.
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAI);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAR);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, potenIva);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IvaRet);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, "TUA");

                posICol++;
                // The `?.` on temp also lets a null item pass through this write, but the earlier
                // reads of `temp.Comprobante` would already have thrown for one.
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp?.AerolineaModel?.TUA);

                // The next item goes on the next row. After the loop, `fila` points just past the
                // last row written.
                fila++;
                posJRow++;

                // Messages come every 51 rows. A block of 51 rows or fewer logs only the start and
                // end messages.
                if (seekLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    seekLog = 0;
                }
                seekLog++;
                total++;
            }

            // Written after the last row, including when nothing was written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }



        /// <summary>
        /// Writes the `_body84101700` rows with the same layout and calculation as the methods
        /// above. Example: `fila` 40 and 2 items give rows 41 and 42 and leave `fila` at 43.
        /// </summary>
        private void createBody84101700()
        {
            fila = fila + (1);
            int posICol = 1;
            int posJRow = 1;

            int i = 0;
            String id = "";
            int seekLog = 0;
            int total = 0;
            int totalF = 0;

            // Counting the collection enumerates it once before the sort. The result is used only
            // for logging.
            totalF = _body84101700.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);

            // The sorted query is stored back into the field. The foreach starts it, and it needs
            // a non-null Comprobante on every item.
            _body84101700 = _body84101700.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var temp in _body84101700)
            {
                // The color flips only when the UUID differs from the previous row's, so adjacent
                // rows of one comprobante share a color.
                if (id != temp.Comprobante.UUID)
                {
                    id = temp.Comprobante.UUID;
                    i++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                BGColor(fila, temp.Comprobante.Status, temp.Comprobante.Tipo);

                // Column numbers restart at 1 for each row. The order of the writes below fixes
                // all 25 columns.
                posICol = 1;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.UUID);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.Fecha));

                posICol++;
                // The stamp date needs a non-null TimbreFiscal.
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.TimbreFiscal.FechaTimbrado));


                posICol++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, (temp.Comprobante.Status), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Status, true));

                posICol++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, CFDIUtil.convertTipoComprobante(temp.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Tipo, true));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Serie);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Folio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.Moneda));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.TipoCambio));

                posICol++;
                // From this column on, a null Concepto gives empty cells instead of an exception.
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveProductoServicio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Descripcion);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.PorCuentaTerceroModel?.RFC);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveUnidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Unidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Cantidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.NumeroIdentificacion);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.ValorUnitario);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.Importe);


                // TRASLADO DE IVA
                Double ivaTotal = 0;
                String IVAI = "IVA";
                Double IVAR = 0.16;
                Double potenIva = 0;
                // Subtotal + IVA
                Double IvaRet = 0;

                // A null concept or amount gives null here, and it counts as zero when added at
                // the end.
                Double? Importe = temp.Concepto?.Importe;

                if (temp.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var IMPTraslado = temp.Concepto.ConceptoImpuestosTrasladados;

                    if (IMPTraslado.Count() > 0)
                        foreach (ConceptoImpuestoTrasladadoModel impTras in (IMPTraslado))
                        {
                            // Exempt lines are skipped after trimming and lowercasing, so "Exento"
                            // and " EXENTO " are also skipped. TipoFactor must not be null.
                            if (impTras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                // Non-IVA taxes count only toward IvaRet, not toward the IVA
                                // amount or base.
                                IvaRet = IvaRet + (impTras.Importe);
                                // Only IVA lines give the IVA amount, its base and its rate.
                                if (impTras.Impuesto == "002" || impTras.Impuesto == "IVA")
                                {
                                    ivaTotal = ivaTotal + (impTras.Importe);
                                    potenIva = potenIva + (impTras.Base);
                                    // The rate stays at its 0.16 default when no non-exempt IVA
                                    // line exists.
                                    IVAR = Convert.ToDouble(impTras.TasaCouta);
                                }
                            }
                        }
                }

                // Example: amount 200 with one exempt IVA line gives ivaTotal 0, potenIva 0, IVAR
                // 0.16 and IvaRet 200.
                IvaRet = IvaRet + (Importe ?? 0);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, ivaTotal);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAI);

                posICol++;
                // The rate is written as a fraction such as 0.16, not as a percentage.
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAR);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, potenIva);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IvaRet);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, "TUA");

                posICol++;
                // The TUA comes from the item's airline model, not from the concept.
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp?.AerolineaModel?.TUA);

                // Moving `fila` on here is what lets the next block continue below this one.
                fila++;
                posJRow++;

                // The counter is reset to 0 and then raised to 1, so the next message comes 51
                // rows later.
                if (seekLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    seekLog = 0;
                }
                seekLog++;
                total++;
            }

            // The closing message is logged once per method, after the loop.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Writes the `_body81112501` rows with the same layout and calculation as the methods
        /// above. It first moves `fila` down one row and leaves it just past the last row written.
        /// </summary>
        private void createBody81112501()
        {
            fila = fila + (1);
            int posICol = 1;
            int posJRow = 1;

            int i = 0;
            String id = "";
            int seekLog = 0;
            int total = 0;
            int totalF = 0;

            // Enumerates the collection once for the log count, before the sorted query replaces
            // the field.
            totalF = _body81112501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalF, TipoLog.LOG_INFO);

            // The sort is by comprobante date, newest first, and items with equal dates keep their
            // incoming order.
            _body81112501 = _body81112501.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var temp in _body81112501)
            {
                // Rows from one comprobante share a color only when they are adjacent after the
                // sort.
                if (id != temp.Comprobante.UUID)
                {
                    id = temp.Comprobante.UUID;
                    i++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Runs for every row, before its cells are written.
                BGColor(fila, temp.Comprobante.Status, temp.Comprobante.Tipo);

                posICol = 1;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.UUID);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.Fecha));

                posICol++;
                // There is no null check on TimbreFiscal, so it must be present on every
                // comprobante.
                _workbookManager.setCellValueBorder(fila, posICol, DatetimeUtils.dateFormatMXNullToDateTime(temp.Comprobante.TimbreFiscal.FechaTimbrado));


                posICol++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, (temp.Comprobante.Status), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Status, true));

                posICol++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, posICol, CFDIUtil.convertTipoComprobante(temp.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(temp.Comprobante.Tipo, true));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Serie);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Comprobante.Folio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.Moneda));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, CFDIUtil.convertMoneda(temp.Comprobante.TipoCambio));

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveProductoServicio);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Descripcion);

                posICol++;
                // A missing concept or third-party model leaves the RFC cell null.
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.PorCuentaTerceroModel?.RFC);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.ClaveUnidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Unidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.Cantidad);

                posICol++;
                _workbookManager.setCellValueBorder(fila, posICol, temp.Concepto?.NumeroIdentificacion);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.ValorUnitario);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp.Concepto?.Importe);


                // TRASLADO DE IVA
                Double ivaTotal = 0;
                String IVAI = "IVA";
                Double IVAR = 0.16;
                Double potenIva = 0;
                // Subtotal + IVA
                Double IvaRet = 0;

                // Null when there is no concept or no amount; it is treated as 0 below.
                Double? Importe = temp.Concepto?.Importe;

                if (temp.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var IMPTraslado = temp.Concepto.ConceptoImpuestosTrasladados;

                    if (IMPTraslado.Count() > 0)
                        foreach (ConceptoImpuestoTrasladadoModel impTras in (IMPTraslado))
                        {
                            // Only non-exempt lines reach the totals. Exempt amounts never appear
                            // in columns 19, 22 or 23.
                            if (impTras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                IvaRet = IvaRet + (impTras.Importe);
                                // Only IVA lines give the IVA amount, its base and its rate.
                                if (impTras.Impuesto == "002" || impTras.Impuesto == "IVA")
                                {
                                    ivaTotal = ivaTotal + (impTras.Importe);
                                    potenIva = potenIva + (impTras.Base);
                                    // The converted TasaCouta of the last IVA line replaces the
                                    // default rate.
                                    IVAR = Convert.ToDouble(impTras.TasaCouta);
                                }
                            }
                        }
                }

                // Example: amount 300, IVA 48 on base 300, and IEPS 24 give IvaRet 372 and
                // ivaTotal 48.
                IvaRet = IvaRet + (Importe ?? 0);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, ivaTotal);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAI);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IVAR);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, potenIva);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, IvaRet);

                posICol++;
                _workbookManager.setCellValueBorderNumber(fila, posICol, "TUA");

                posICol++;
                // Column 25 stays null for items without an airline model.
                _workbookManager.setCellValueBorderNumber(fila, posICol, temp?.AerolineaModel?.TUA);

                // After the loop, `fila` points to the first row below this block.
                fila++;
                posJRow++;

                // Progress is logged with the rows written so far and the count taken before the
                // sort.
                if (seekLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + totalF, TipoLog.LOG_INFO);
                    seekLog = 0;
                }
                seekLog++;
                total++;
            }

            // Logged once when the block is finished, even when it was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
    }
}
