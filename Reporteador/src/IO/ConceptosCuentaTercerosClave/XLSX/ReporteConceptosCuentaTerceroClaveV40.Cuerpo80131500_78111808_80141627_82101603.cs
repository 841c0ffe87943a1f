/*
 * Writes the data rows of a spreadsheet report of invoice concepts, with one method for each
 * product key group. The methods belong to a partial class that owns the workbook manager, the row
 * cursor fila, the shared color BGcOLOR and the _body sequences. Each method sorts its sequence by
 * Fecha, descending, and then writes 25 bordered cells on one row for every item. A row holds
 * invoice data, concept data, a tax block computed from the concept's transferred taxes, and a
 * closing "TUA" label with its value. Because fila carries across calls, each body continues below
 * whatever was written before it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using ClosedXML.Excel;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Fills rows for the _body80131500 items. It starts one row below the current fila and
        /// leaves fila on the row after the last one written. On an empty sequence it still moves
        /// fila once and writes the three log lines.
        /// </summary>
        private void createBody80131500()
        {
            // Steps off the row fila pointed at, so the first data row is fila + 1. Because each
            // body leaves fila on its next free row, calling another body method afterwards leaves
            // one empty row between the two bodies.
            fila++;
            int indexcoulmn = 1;
            // Holds the UUID of the previous row, so the color flips only when a different
            // comprobante begins.
            String uuid = "";
            // cc counts rows since the last progress message, nR counts rows written so far, and
            // count is the size of the sequence used in those messages.
            int cc = 0;
            int nR = 0;
            int count = 0;
            // Count() runs over the unsorted sequence before the sort, so the source is enumerated
            // here and again by the loop.
            count = _body80131500.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | "+count);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_CONSOLE);

            // The sorted sequence replaces the field. OrderByDescending is a stable sort, so items
            // with equal Fecha keep their input order.
            _body80131500 = _body80131500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave80131500 item in _body80131500)
            {
                // A new UUID swaps BGcOLOR between the two fixed RGB colors, and repeated UUIDs
                // keep it. Example: if BGcOLOR starts as anything but (192, 211, 255), UUIDs A, A,
                // B, C get (192, 211, 255), (192, 211, 255), (255, 237, 215), (192, 211, 255).
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Runs once per row, after BGcOLOR has been updated for this item's UUID and
                // before any cell of the row is written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                // The column index restarts at 1 for each row and every write advances it, so
                // columns run from 1 to 25 in the order below. Inserting or removing a cell shifts
                // every later column.
                indexcoulmn = 1;
                // Comprobante and its TimbreFiscal are read without null checks, unlike Concepto,
                // so every item is expected to carry both.
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.UUID); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado)); indexcoulmn++;
                // Columns 4 and 5 get black text and a background from BGColorStatus. Column 4
                // takes it from Status and column 5 from Tipo, while its text comes from
                // TipoComprobante.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true)); indexcoulmn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Serie); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Folio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.Moneda)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio)); indexcoulmn++;
                // From here on Concepto is read with ?., so a missing concept passes null to these
                // cells instead of throwing.
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveProductoServicio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Descripcion); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.PorCuentaTerceroModel?.RFC); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveUnidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Unidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Cantidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.NumeroIdentificacion); indexcoulmn++;
                // Unit value and amount, columns 17 and 18, go through the numeric writer.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.ValorUnitario); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.Importe); indexcoulmn++;
                // Tax block: tipoImpuesto and porcentaje are fixed values and are not read from
                // the tax entries. impuesto and subtotal stay 0 unless a transferred-tax list
                // exists.
                double impuesto = 0;
                String tipoImpuesto = "IVA";
                double porcentaje = 0.16;
                double subtotal = 0;
                double total = 0;
                // Kept as a nullable value so that the total below can fall back to 0.
                var importeConcepto = item.Concepto?.Importe;
                // Runs only when both the concept and its transferred-tax list exist. subtotal is
                // then set even for an empty list, where it is 0 / 0.16 = 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var cit = item.Concepto.ConceptoImpuestosTrasladados;
                    if (cit.Count() > 0)
                    {
                        foreach (var i in cit)
                        {
                            // An entry whose TipoFactor reads "exento" after trimming and
                            // lowercasing, such as " Exento", adds nothing, and every other entry
                            // adds its Importe. Example: entries of 10 and 6 with other factors
                            // plus 5 exento give impuesto 16.
                            if (i.TipoFactor.Trim().ToLower() != "exento")
                            {
                                impuesto += i.Importe;
                            }

                        }
                    }
                    // Derives the base from the tax at the fixed rate: impuesto 16 gives subtotal
                    // 16 / 0.16 = 100. This does not depend on the concept's own Importe.
                    subtotal = impuesto / porcentaje;
                }
                // A missing Concepto or Importe counts as 0. Example: Importe 100 + impuesto 16 =
                // total 116.
                total = impuesto + importeConcepto.GetValueOrDefault();
                // Columns 19 to 23 hold the tax, the tax name, the rate, the derived subtotal and
                // the total, in that order.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, impuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, tipoImpuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, porcentaje); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, subtotal); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, total); indexcoulmn++;
                // Column 24 always holds the literal label "TUA". Column 25 holds the item's
                // AerolineaModel TUA value, which is null when the model is missing.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, "TUA"); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item?.AerolineaModel?.TUA); indexcoulmn++;
                // Moves to the next row only after all 25 cells are written, so when the loop ends
                // fila is one past the last data row.
                fila++;
                // cc is checked before it is incremented, so the first progress message comes on
                // the 52nd row with nR = 51. After the reset to 0 and the increment to 1, the next
                // message comes on row 103 with nR = 102.
                if (cc > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + nR + " - " + count);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + nR + " - " + count, TipoLog.LOG_CONSOLE);
                    cc = 0;
                }
                cc++;
                nR++;
            }
            // Written once after the loop, also when the sequence was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

        /// <summary>
        /// Fills rows for the _body78111808 items with the same 25-column layout, tax arithmetic,
        /// coloring and progress logging as createBody80131500. It continues from the shared fila
        /// and leaves it one past its last row.
        /// </summary>
        private void createBody78111808()
        {
            // Starts on the row after fila, so any earlier body stays untouched.
            fila++;
            int indexcoulmn = 1;
            String uuid = "";
            int cc = 0;
            int nR = 0;
            int count = 0;
            // Counts the unsorted sequence before the sort replaces it below.
            count = _body78111808.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_CONSOLE);

            // Sorted by Fecha, descending; items with equal Fecha keep their input order.
            _body78111808 = _body78111808.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave78111808 item in _body78111808)
            {
                // The color toggles only on a UUID change, so consecutive rows of one comprobante
                // share a color.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Must run before the cells are written, once per row.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                indexcoulmn = 1;
                // Comprobante and TimbreFiscal are expected to be present because they are read
                // without ?.
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.UUID); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado)); indexcoulmn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true)); indexcoulmn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Serie); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Folio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.Moneda)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio)); indexcoulmn++;
                // Concept cells fall back to null when Concepto is missing.
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveProductoServicio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Descripcion); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.PorCuentaTerceroModel?.RFC); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveUnidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Unidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Cantidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.NumeroIdentificacion); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.ValorUnitario); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.Importe); indexcoulmn++;
                // Same fixed "IVA" name and 0.16 rate as the other bodies, whatever the tax
                // entries hold.
                double impuesto = 0;
                String tipoImpuesto = "IVA";
                double porcentaje = 0.16;
                double subtotal = 0;
                double total = 0;
                var importeConcepto = item.Concepto?.Importe;
                // With a null Concepto or a null tax list, impuesto and subtotal remain 0 and the
                // total equals the concept amount or 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var cit = item.Concepto.ConceptoImpuestosTrasladados;
                    if (cit.Count() > 0)
                    {
                        foreach (var i in cit)
                        {
                            // Only exento entries are skipped. Example: taxes of 16 and 4 add up
                            // to impuesto 20.
                            if (i.TipoFactor.Trim().ToLower() != "exento")
                            {
                                impuesto += i.Importe;
                            }

                        }
                    }
                    // With impuesto 20, subtotal is 20 / 0.16 = 125.
                    subtotal = impuesto / porcentaje;
                }
                // A missing Concepto or Importe counts as 0.
                total = impuesto + importeConcepto.GetValueOrDefault();
                // The tax block occupies columns 19 to 23 and must stay in this order to match the
                // other bodies.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, impuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, tipoImpuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, porcentaje); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, subtotal); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, total); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, "TUA"); indexcoulmn++;
                // Column 25 is null when AerolineaModel is missing.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item?.AerolineaModel?.TUA); indexcoulmn++;
                // Leaves fila one past the row just written.
                fila++;
                // Same cadence as the first body: the first message on row 52, then every 51 rows.
                if (cc > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + nR + " - " + count);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + nR + " - " + count, TipoLog.LOG_CONSOLE);
                    cc = 0;
                }
                cc++;
                nR++;
            }
            // Logged after the last row, or right away for an empty sequence.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

        /// <summary>
        /// Fills rows for the _body80141627 items. It writes the same columns and computes the same
        /// taxes as the other bodies, continuing the shared row cursor fila.
        /// </summary>
        private void createBody80141627()
        {
            // Moves past the current row before writing, which puts one empty row after a
            // preceding body.
            fila++;
            int indexcoulmn = 1;
            String uuid = "";
            int cc = 0;
            int nR = 0;
            int count = 0;
            // The total reported in the progress messages is taken here, before sorting.
            count = _body80141627.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_CONSOLE);

            // The field is replaced by its sorted form, by Fecha, descending.
            _body80141627 = _body80141627.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave80141627 item in _body80141627)
            {
                // Flips between the two fixed colors on each new UUID.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Applied per row before that row's cells, after the color toggle.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                // Each row starts again at column 1.
                indexcoulmn = 1;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.UUID); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado)); indexcoulmn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true)); indexcoulmn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Serie); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Folio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.Moneda)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio)); indexcoulmn++;
                // Null-conditional reads keep rows without a concept from throwing.
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveProductoServicio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Descripcion); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.PorCuentaTerceroModel?.RFC); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveUnidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Unidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Cantidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.NumeroIdentificacion); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.ValorUnitario); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.Importe); indexcoulmn++;
                // The tax accumulators reset for every item, so no amount carries from one row to
                // the next.
                double impuesto = 0;
                String tipoImpuesto = "IVA";
                double porcentaje = 0.16;
                double subtotal = 0;
                double total = 0;
                var importeConcepto = item.Concepto?.Importe;
                // The tax loop and the subtotal run only when the transferred-tax list is present.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var cit = item.Concepto.ConceptoImpuestosTrasladados;
                    if (cit.Count() > 0)
                    {
                        foreach (var i in cit)
                        {
                            // Trimming and lowercasing let "EXENTO" and "Exento " match as well.
                            if (i.TipoFactor.Trim().ToLower() != "exento")
                            {
                                impuesto += i.Importe;
                            }

                        }
                    }
                    // Example: impuesto 8 gives subtotal 8 / 0.16 = 50.
                    subtotal = impuesto / porcentaje;
                }
                // A missing Concepto or Importe counts as 0.
                total = impuesto + importeConcepto.GetValueOrDefault();
                // Columns 19 to 23 hold tax, name, rate, subtotal and total.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, impuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, tipoImpuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, porcentaje); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, subtotal); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, total); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, "TUA"); indexcoulmn++;
                // The item itself is read with ?., so a missing airline model yields null here.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item?.AerolineaModel?.TUA); indexcoulmn++;
                fila++;
                // Periodic progress output, the first at row 52 and then every 51 rows.
                if (cc > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + nR + " - " + count);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + nR + " - " + count, TipoLog.LOG_CONSOLE);
                    cc = 0;
                }
                cc++;
                nR++;
            }
            // Marks the end of this body in the log.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

        /// <summary>
        /// Fills rows for the _body82101603 items, following the same steps as the other three
        /// bodies. It shares fila and BGcOLOR with them, so the call order decides where rows land
        /// and which color a body starts with.
        /// </summary>
        private void createBody82101603()
        {
            // The first row of this body is fila + 1.
            fila++;
            int indexcoulmn = 1;
            String uuid = "";
            int cc = 0;
            int nR = 0;
            int count = 0;
            // Measured on the unsorted sequence, which is enumerated again by the loop.
            count = _body82101603.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_CONSOLE);

            // Sorted by Fecha, descending, and stored back into the field.
            _body82101603 = _body82101603.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave82101603 item in _body82101603)
            {
                // BGcOLOR continues from whatever color the previous body left it with.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Row styling comes before the cell writes.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                indexcoulmn = 1;
                // Comprobante fields are read directly and must be present.
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.UUID); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado)); indexcoulmn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true)); indexcoulmn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexcoulmn, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Serie); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Comprobante.Folio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.Moneda)); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio)); indexcoulmn++;
                // Concept columns receive null when Concepto is missing.
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveProductoServicio); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Descripcion); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.PorCuentaTerceroModel?.RFC); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.ClaveUnidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Unidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.Cantidad); indexcoulmn++;
                _workbookManager.setCellValueBorder(fila, indexcoulmn, item.Concepto?.NumeroIdentificacion); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.ValorUnitario); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item.Concepto?.Importe); indexcoulmn++;
                double impuesto = 0;
                String tipoImpuesto = "IVA";
                double porcentaje = 0.16;
                double subtotal = 0;
                double total = 0;
                var importeConcepto = item.Concepto?.Importe;
                // No list means no tax: impuesto and subtotal stay 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var cit = item.Concepto.ConceptoImpuestosTrasladados;
                    if (cit.Count() > 0)
                    {
                        foreach (var i in cit)
                        {
                            // Exento entries are left out of the sum.
                            if (i.TipoFactor.Trim().ToLower() != "exento")
                            {
                                impuesto += i.Importe;
                            }

                        }
                    }
                    // Example: impuesto 1.6 gives subtotal 1.6 / 0.16 = 10.
                    subtotal = impuesto / porcentaje;
                }
                // A missing Concepto or Importe counts as 0.
                total = impuesto + importeConcepto.GetValueOrDefault();
                // Tax block in columns 19 to 23, in the same order as the other bodies.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, impuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, tipoImpuesto); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, porcentaje); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, subtotal); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, total); indexcoulmn++;
                // Fixed "TUA" label in column 24, with the value in column 25.
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, "TUA"); indexcoulmn++;
                _workbookManager.setCellValueBorderNumber(fila, indexcoulmn, item?.AerolineaModel?.TUA); indexcoulmn++;
                // fila ends one past the last row written by this body.
                fila++;
                // The first message comes on row 52 with nR = 51, and later ones every 51 rows.
                if (cc > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + nR + " - " + count);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + nR + " - " + count, TipoLog.LOG_CONSOLE);
                    cc = 0;
                }
                cc++;
                nR++;
            }
            // Logged after the loop, even when no rows were written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

    }
}
