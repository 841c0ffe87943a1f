/*
 * Writes the data rows of a spreadsheet report of invoice concepts, one block of rows per
 * collection (_body90121800, _body1010101, _body80101508, _body56101700), each filled by its own
 * method with the same steps. Each method sorts its collection newest invoice date first and
 * writes one 25-column row per record through _workbookManager, advancing the shared row cursor
 * fila as it goes. Rows of the same invoice UUID get the same tone in the shared BGcOLOR field,
 * which flips between two colors each time the UUID changes. Besides the copied invoice and
 * concept fields, each row carries derived numbers: the sum of non-exempt transferred taxes, a
 * fixed 0.16 rate, a base back-computed from that sum, and a line total. Because fila and BGcOLOR
 * are instance fields that are never reset here, blocks written by successive calls stack down the
 * sheet and the color alternation carries over from one block to the next.
 */
using ClosedXML.Excel;
using Common.Loggin;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.src.Enum;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        #region Body Conceptos con clave 90121800
        /// <summary>
        /// Writes one row per record of _body90121800, starting one row below the current fila and
        /// leaving fila on the row just after the last record written. With an empty collection
        /// only the initial increment and the log lines happen.
        /// </summary>
        private void createBody90121800()
        {
            // Moves past whatever row was written last before this block starts, so consecutive
            // blocks never overwrite each other's last row.
            fila++;
            int columna = 1;
            int lp = 1;
            int uno = 0;
            string uuid = "";
            int p = 0;
            int z = 0;
            int t = 0;
            // Counted before the reordering below, so t is the total that the progress lines
            // compare z against.
            t = _body90121800.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);

            // Replaces the field with a lazily evaluated query; the sort actually runs when the
            // foreach enumerates it. LINQ ordering is stable, so records with equal Fecha keep
            // their input order, and lines of one invoice stay together only if they were adjacent
            // in the input.
            _body90121800 = (from s in _body90121800 orderby s.Comprobante.Fecha descending select s);
            foreach (var comprobante in _body90121800)
            {
                // uuid starts empty, so the first record always counts as a new invoice and
                // triggers a color flip.
                if (uuid != comprobante.Comprobante.UUID)
                {
                    uuid = comprobante.Comprobante.UUID;
                    uno++;
                    // Two-tone toggle: any color other than the light blue, including the field's
                    // value before the first flip, turns into light blue, and light blue turns
                    // into the peach tone. Three invoices in a row starting from light blue give
                    // peach, light blue, peach.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Runs after the toggle, so the row's styling call sees the color already chosen
                // for this invoice. Comprobante is dereferenced without ?., so every record must
                // carry one.
                BGColor(fila, comprobante.Comprobante.Status, comprobante.Comprobante.Tipo);

                // Columns are written in a fixed order from 1 to 25: invoice fields in 1 to 9,
                // concept fields in 10 to 18, derived tax and total values in 19 to 23, and the
                // "TUA" label and value in 24 and 25. Inserting a column shifts every later one.
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.Fecha));
                columna++;
                // TimbreFiscal is read directly, not with ?., so a record without a stamp object
                // throws here and stops the whole block.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                // Status and type cells get a black font and a fill chosen from the status or
                // type, overriding the row tone for those two cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, comprobante.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(comprobante.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.TipoCambio));
                columna++;
                // From here on the concept is read with ?., so a record without a Concepto still
                // gets a row, with null written into these cells instead of throwing.
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveProductoServicio);
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Descripcion);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.NumeroIdentificacion);
                columna++;
                // Unit value and amount use the numeric setter, unlike the text-style setter used
                // for the preceding columns.
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.ValorUnitario);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.Importe);
                columna++;

                // Fresh per row: totalT accumulates the row's transferred taxes and nameTrans
                // holds the base derived from them; both stay 0 when the concept has no tax list.
                double totalT = 0, nameTrans = 0;
                string impuestoTrasladadoName = "IVA";
                double tasa = 0.16;/// 16/100;
                double total;
                // Kept nullable so a missing concept or amount contributes 0 to the total below
                // instead of making it null.
                double? importe = comprobante.Concepto?.Importe;
                // A null tax list skips the whole block, leaving totalT and nameTrans at 0; an
                // empty list enters it but also ends with both at 0, since 0 / 0.16 is 0.
                if (comprobante.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> ConceptosTrasladados = comprobante.Concepto.ConceptoImpuestosTrasladados;
                    if (ConceptosTrasladados.Count() > 0)
                    {
                        foreach (var itemTraslados in ConceptosTrasladados)
                        {
                            // The match ignores surrounding spaces and letter case, so "Exento"
                            // and " EXENTO " are both left out of the sum; every other factor type
                            // is added.
                            if (itemTraslados.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalT = totalT + itemTraslados.Importe;
                            }
                        }
                    }
                    // Back-computes a base from the summed tax at the fixed 0.16 rate, whatever
                    // rate the individual taxes carried. Example: taxes of 100 and 60 give totalT
                    // = 160 and nameTrans = 160 / 0.16 = 1000.
                    nameTrans = totalT / tasa;
                }
                // Line total is tax plus the concept amount. Example: Importe 1000 with 160 of
                // non-exempt tax gives total = 1160; with no concept it is just totalT.
                total = totalT + (importe ?? 0);
                // Columns 19 to 23 in order: tax sum, tax label, rate, derived base, line total.
                _workbookManager.setCellValueBorderNumber(fila, columna, totalT);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTrasladadoName);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, tasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, nameTrans);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                // Both the record and its AerolineaModel are read with ?., so records without that
                // model leave a null in the last column.
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante?.AerolineaModel?.TUA);
                columna++;
                // One sheet row per record; several concepts of the same invoice therefore take
                // several rows sharing one tone.
                fila++;
                lp++;
                // p is checked before it is incremented, so the first progress line is written on
                // the 52nd record, with z = 51 rows done, and after the reset to 0 and the
                // increment below, every 51 records after that.
                if (p > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    p = 0;
                }
                p++;
                // z counts rows already written, so at a progress line it lags the current record
                // by one.
                z++;
            }
            // Logged after the loop ends, including when the collection was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);
        }

        #endregion

        #region Body Conceptos con clave 01010101
        /// <summary>
        /// Same row layout and derivations as the block for _body90121800, applied to _body1010101
        /// and written below the previous block.
        /// </summary>
        private void createBody1010101()
        {
            // Leaves one row between the last row written before this call and this block's first
            // record.
            fila++;
            int columna = 1;
            int lp = 1;
            int uno = 0;
            string uuid = "";
            int p = 0;
            int z = 0;
            int t = 0;
            // Taken from the unsorted collection; sorting does not change the count, so t stays
            // valid as the progress total.
            t = _body1010101.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);

            // The field now holds the sorted query; enumerating it again later would sort again,
            // newest Fecha first.
            _body1010101 = (from s in _body1010101 orderby s.Comprobante.Fecha descending select s);
            foreach (var comprobante in _body1010101)
            {
                // A change of UUID between consecutive records marks a new invoice; lines of one
                // invoice that are not adjacent after sorting flip the color each time they
                // reappear.
                if (uuid != comprobante.Comprobante.UUID)
                {
                    uuid = comprobante.Comprobante.UUID;
                    uno++;
                    // BGcOLOR keeps its value from the previous block, so this block's first
                    // invoice takes the tone opposite to the last invoice written before it.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Receives the row index before any cell of the row is written, together with the
                // invoice status and type.
                BGColor(fila, comprobante.Comprobante.Status, comprobante.Comprobante.Tipo);

                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.Fecha));
                columna++;
                // Requires the stamp object on every record; a missing one throws and ends this
                // block part-way.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, comprobante.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(comprobante.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.TipoCambio));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveProductoServicio);
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Descripcion);
                columna++;
                // Reaches the third-party RFC through two ?. steps, so a concept without that
                // model writes null here.
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.NumeroIdentificacion);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.ValorUnitario);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.Importe);
                columna++;

                double totalT = 0, nameTrans = 0;
                string impuestoTrasladadoName = "IVA";
                // The rate is fixed for every row and written as-is into column 21.
                double tasa = 0.16;/// 16/100;
                double total;
                double? importe = comprobante.Concepto?.Importe;
                // Example with only exempt taxes: the list is non-empty, but every entry is
                // skipped, so totalT = 0, nameTrans = 0 and total equals the concept amount.
                if (comprobante.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> ConceptosTrasladados = comprobante.Concepto.ConceptoImpuestosTrasladados;
                    if (ConceptosTrasladados.Count() > 0)
                    {
                        foreach (var itemTraslados in ConceptosTrasladados)
                        {
                            // Each entry's TipoFactor is trimmed and lowered before the
                            // comparison, so it must not be null.
                            if (itemTraslados.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalT = totalT + itemTraslados.Importe;
                            }
                        }
                    }
                    // Example: a single non-exempt tax of 48 gives nameTrans = 48 / 0.16 = 300.
                    nameTrans = totalT / tasa;
                }
                // Example: Importe 300 plus totalT 48 gives total = 348.
                total = totalT + (importe ?? 0);
                _workbookManager.setCellValueBorderNumber(fila, columna, totalT);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTrasladadoName);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, tasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, nameTrans);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante?.AerolineaModel?.TUA);
                columna++;
                // Advancing fila per record is what leaves the shared cursor on the first free row
                // when the loop ends.
                fila++;
                lp++;
                // With 120 records the progress lines appear at the 52nd and 103rd records, with z
                // = 51 and z = 102.
                if (p > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    p = 0;
                }
                p++;
                z++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);
        }

        #endregion

        #region Body Conceptos con clave 80101508
        /// <summary>
        /// Writes the block for _body80101508 with the same 25 columns and the same tax and total
        /// derivations, continuing from the current fila and color.
        /// </summary>
        private void createBody80101508()
        {
            // The increment happens even when the collection is empty, so an empty block still
            // consumes one row.
            fila++;
            int columna = 1;
            int lp = 1;
            int uno = 0;
            string uuid = "";
            int p = 0;
            int z = 0;
            int t = 0;
            // Counts the records before the ordered query replaces the field.
            t = _body80101508.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);

            // Newest invoice date first; records with equal dates keep their input order.
            _body80101508 = (from s in _body80101508 orderby s.Comprobante.Fecha descending select s);
            foreach (var comprobante in _body80101508)
            {
                // Only the UUID is compared, so two different invoices with the same UUID value
                // would share one tone.
                if (uuid != comprobante.Comprobante.UUID)
                {
                    uuid = comprobante.Comprobante.UUID;
                    uno++;
                    // Colors are compared by their ARGB components; the two tones are fixed here
                    // and do not depend on status or type.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, comprobante.Comprobante.Status, comprobante.Comprobante.Tipo);

                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.Fecha));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                // The status fill comes from the status text and the type fill from Tipo, while
                // the displayed type text comes from TipoComprobante.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, comprobante.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(comprobante.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.TipoCambio));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveProductoServicio);
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Descripcion);
                columna++;
                // Null-tolerant like the other concept columns, so records lacking a concept still
                // produce a complete 25-column row.
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.NumeroIdentificacion);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.ValorUnitario);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.Importe);
                columna++;

                double totalT = 0, nameTrans = 0;
                string impuestoTrasladadoName = "IVA";
                // Same fixed rate as in the other blocks; the per-tax rates in the list are not
                // read.
                double tasa = 0.16;/// 16/100;
                double total;
                double? importe = comprobante.Concepto?.Importe;
                if (comprobante.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> ConceptosTrasladados = comprobante.Concepto.ConceptoImpuestosTrasladados;
                    if (ConceptosTrasladados.Count() > 0)
                    {
                        foreach (var itemTraslados in ConceptosTrasladados)
                        {
                            // Entries whose trimmed, lower-cased factor is anything other than
                            // "exento" are summed, including any unexpected factor text.
                            if (itemTraslados.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalT = totalT + itemTraslados.Importe;
                            }
                        }
                    }
                    // Example: taxes of 16 and 8 sum to 24, giving nameTrans = 24 / 0.16 = 150.
                    nameTrans = totalT / tasa;
                }
                // Example: Importe 150 with totalT 24 gives total = 174; if the concept is
                // missing, importe is null and total = 24.
                total = totalT + (importe ?? 0);
                _workbookManager.setCellValueBorderNumber(fila, columna, totalT);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTrasladadoName);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, tasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, nameTrans);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante?.AerolineaModel?.TUA);
                columna++;
                fila++;
                lp++;
                // The counter restarts from 0 after each progress line, so the spacing is 51
                // records after the first one at the 52nd.
                if (p > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    p = 0;
                }
                p++;
                z++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);
        }

        #endregion

        #region Body Conceptos con clave 56101700
        /// <summary>
        /// Writes the block for _body56101700 below everything already written, with the same row
        /// layout, sorting and color alternation.
        /// </summary>
        private void createBody56101700()
        {
            // Starts the block one row below the current cursor.
            fila++;
            int columna = 1;
            int lp = 1;
            int uno = 0;
            string uuid = "";
            int p = 0;
            int z = 0;
            int t = 0;
            // t is used only in the log lines that report progress.
            t = _body56101700.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + t, Common.src.Enum.TipoLog.LOG_INFO);

            // Sorting happens on enumeration, after the count has been taken.
            _body56101700 = (from s in _body56101700 orderby s.Comprobante.Fecha descending select s);
            foreach (var comprobante in _body56101700)
            {
                // The first record always differs from the empty start value, so the tone flips at
                // least once whenever the collection is non-empty.
                if (uuid != comprobante.Comprobante.UUID)
                {
                    uuid = comprobante.Comprobante.UUID;
                    uno++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Runs after the tone for this invoice is settled, so all lines of one invoice see
                // the same value.
                BGColor(fila, comprobante.Comprobante.Status, comprobante.Comprobante.Tipo);

                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.Fecha));
                columna++;
                // Both dates go through the same formatting helper; the stamp date requires a
                // non-null TimbreFiscal.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, comprobante.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(comprobante.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(comprobante.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(comprobante.Comprobante.TipoCambio));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveProductoServicio);
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Descripcion);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, comprobante.Concepto?.NumeroIdentificacion);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.ValorUnitario);
                columna++;
                // This amount is reused below as importe for the line total.
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante.Concepto?.Importe);
                columna++;

                double totalT = 0, nameTrans = 0;
                string impuestoTrasladadoName = "IVA";
                // Every row gets 0.16 in column 21 regardless of the concept's taxes.
                double tasa = 0.16;/// 16/100;
                double total;
                double? importe = comprobante.Concepto?.Importe;
                if (comprobante.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> ConceptosTrasladados = comprobante.Concepto.ConceptoImpuestosTrasladados;
                    if (ConceptosTrasladados.Count() > 0)
                    {
                        foreach (var itemTraslados in ConceptosTrasladados)
                        {
                            // Comparison is on trimmed, lower-cased text, so case and padding in
                            // TipoFactor do not change which entries are summed.
                            if (itemTraslados.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalT = totalT + itemTraslados.Importe;
                            }
                        }
                    }
                    // Example: a tax sum of 0.16 gives nameTrans = 1; a sum of 0 always gives 0.
                    nameTrans = totalT / tasa;
                }
                // Example: Importe 500 with taxes of 80 (non-exempt) and 0 (exempt) gives totalT =
                // 80 and total = 580.
                total = totalT + (importe ?? 0);
                _workbookManager.setCellValueBorderNumber(fila, columna, totalT);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTrasladadoName);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, tasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, nameTrans);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, comprobante?.AerolineaModel?.TUA);
                columna++;
                // After the last record fila points to the first empty row below this block.
                fila++;
                lp++;
                // Progress lines report z completed rows against t total, first at the 52nd
                // record.
                if (p > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + z + " - " + t, Common.src.Enum.TipoLog.LOG_INFO);
                    p = 0;
                }
                p++;
                z++;
            }
            // Logged once per call, after the last row of this block.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);
        }

        #endregion
    }
}
