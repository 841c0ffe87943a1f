/*
 * Writes the detail rows of four report sections into the workbook, one method each for the
 * collection fields _body83111501, _body83111507, _body84101700 and _body81112501, and the four
 * follow identical steps. Each method sorts its collection newest first by comprobante date. It
 * then writes one 25-column row per item through _workbookManager: comprobante data, concept data,
 * IVA figures and a total built from the concept's transferred taxes, and an airline TUA cell. All
 * four read and change the class fields fila (the current worksheet row) and BGcOLOR (the group
 * color). Each call therefore starts from wherever the previous writer left fila and continues
 * that writer's color alternation. The order in which callers invoke these methods decides where
 * each section lands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Reporteador.src.Utils;
using Common.src.Utilerias;
using Reporteador.src.Parametros;
using Common.src.Model;
using OfficeOpenXml;
using Common.src.Utilerias.CFDI;
using Common.Loggin;
using Common.src.Enum;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Writes the rows of _body83111501, starting one row below the fila value on entry. It
        /// leaves fila on the row just after the last one written, so an empty collection still
        /// advances fila by exactly one.
        /// </summary>
        private void createBody83111501()
        {
            // The row fila pointed at on entry is left untouched: with fila at 4, the first item
            // is written to row 5.
            fila += 1;

            //conceptos
            int columna = 1;
            int noConcecutivo = 1;
            int noConcecutivoComprobante = 0;
            string comprobanteActual = "";
            // cont counts rows since the last progress message, cont2 counts all rows so far, and
            // count holds the collection size used in those messages.
            int cont = 0;
            int cont2 = 0;
            int count = 0;

            // count is taken before sorting; reordering does not change the number of items.
            count = _body83111501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);

            // Stores the newest-first ordering back into the field, so any later reader of
            // _body83111501 sees it sorted. OrderByDescending is stable: items with equal Fecha
            // keep their earlier relative order, so concepts of one comprobante that were adjacent
            // and share its date stay adjacent.
            _body83111501 = _body83111501.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var item in _body83111501)
            {
                // A new color group starts whenever the UUID differs from the previous row's, so
                // colors alternate by consecutive runs rather than by distinct UUIDs. A UUID that
                // reappears after a different one is treated as a new group.
                if (comprobanteActual != item.Comprobante.UUID)
                {
                    comprobanteActual = item.Comprobante.UUID;
                    noConcecutivoComprobante += 1;

                    // Toggles the shared BGcOLOR between (192,211,255) and (255,237,215). Any
                    // value other than the first, including what an earlier call left behind,
                    // switches to (192,211,255).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    else
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                }

                // Row styling is applied before any cell of the row is written, based on the row
                // number and the comprobante's Status and Tipo.
                this.BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                // Cells are addressed through the columna cursor, which each write advances by
                // one. Adding or removing a write shifts every later column, including the tax and
                // TUA cells.
                columna = 1;

                // Columns 1 to 9 come from item.Comprobante. It and its TimbreFiscal are
                // dereferenced without null checks, so both must be present for every item.
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                // The status and type cells get black text and a fill from
                // XColorExcelPackageUtils.BGColorStatus. The type cell shows the converted
                // TipoComprobante, but its fill is chosen from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                columna++;
                // Columns 10 to 18 read the concept through null-conditional access, so a missing
                // Concepto or PorCuentaTerceroModel passes null to the writer instead of throwing.
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                columna++;
                // ValorUnitario and Importe go through the numeric writer, unlike the cells before
                // them.
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);
                columna++;

                // Per-row tax figures: trasladoImporte and baseImpuesto collect IVA only, while
                // total collects every non-exempt transferred tax plus the concept amount.
                double trasladoImporte = 0;
                string impuesto = "IVA";
                // The rate shows 16 percent unless an IVA entry below carries its own rate.
                double impuestoTasa = 0.16;//16%
                double baseImpuesto = 0;
                double total = 0;
                // The concept amount is captured here and added to total after the tax loop. Total
                // is therefore amount plus taxes even when there are no taxes, and a null Concepto
                // or Importe contributes 0.
                double? conceptoTrasladoImporte = item.Concepto?.Importe;

                // With no concept or no transferred-tax list the block is skipped. The IVA amount
                // and base stay 0, the rate stays 0.16, and total equals the concept amount alone.
                if (item.Concepto == null || item.Concepto?.ConceptoImpuestosTrasladados == null)
                {
                }
                else
                {
                    var conceptoImpuestosTrasladado = item.Concepto?.ConceptoImpuestosTrasladados;

                    // An empty list ends the same way as a missing one, because the loop body
                    // never runs.
                    if (conceptoImpuestosTrasladado.Count() > 0)
                    {
                        // Each entry's TipoFactor must be non-null, since it is trimmed before the
                        // comparison.
                        foreach (var traslado in conceptoImpuestosTrasladado)
                        {
                            // The factor type is trimmed and lower-cased before the comparison, so
                            // "Exento", " EXENTO " and "exento" are all skipped. Any other factor
                            // type adds its amount to the total.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                // Every non-exempt entry adds to total whatever its tax, so a
                                // non-IVA entry raises total without touching the IVA columns.
                                // Example: Importe 1000, an IVA entry of 160 (base 1000, rate
                                // 0.16) and a non-IVA entry of 80 give IVA 160, base 1000, rate
                                // 0.16 and total 1240.
                                total += traslado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (traslado.Impuesto == "002" || traslado.Impuesto == "IVA")
                                {
                                    // An exempt IVA entry is already filtered out above, so it
                                    // neither changes the rate nor adds its base.
                                    trasladoImporte += traslado.Importe;
                                    baseImpuesto += traslado.Base;
                                    // Each IVA entry overwrites the rate, so with several IVA
                                    // entries the amounts and bases are summed but only the last
                                    // entry's rate is shown.
                                    impuestoTasa = Convert.ToDouble(traslado.TasaCouta);
                                }
                            }
                        }
                    }
                }

                total += conceptoTrasladoImporte.GetValueOrDefault();

                // Columns 19 to 23 hold the IVA amount, the fixed label IVA, the rate, the IVA
                // base and the total. The label never varies, even when a row's only taxes were
                // non-IVA.
                _workbookManager.setCellValueBorderNumber(fila, columna, trasladoImporte);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, baseImpuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                // Columns 24 and 25 pair the fixed text TUA with item.AerolineaModel.TUA. When
                // AerolineaModel is null, the value cell receives null.
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);
                columna++;

                // After the last item, fila sits one below the last written row, which is where
                // the next writer begins counting.
                fila += 1;
                noConcecutivo += 1;

                // cont is checked before it is incremented, so the first progress message fires on
                // the 52nd row and then on every 51st row after it (rows 103, 154, ...). At those
                // moments cont2 reads 51, 102, ..., one less than the rows already written.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++; cont2 ++;
            }

            // Logged once per call, including when the collection is empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Same steps and 25-column layout as createBody83111501, applied to _body83111507. Its
        /// rows start one row below wherever the previous writer left fila.
        /// </summary>
        private void createBody83111507()
        {
            fila += 1;

            //conceptos
            int columna = 1;
            int noConcecutivo = 1;
            int noConcecutivoComprobante = 0;
            string comprobanteActual = "";
            int cont = 0;
            int cont2 = 0;
            int count = 0;

            count = _body83111507.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);

            // The sorted query replaces _body83111507 before the loop enumerates it.
            _body83111507 = _body83111507.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var item in _body83111507)
            {
                // BGcOLOR is not reset at the start of this method. The first group's color is the
                // opposite of the color the previous call's last group used.
                if (comprobanteActual != item.Comprobante.UUID)
                {
                    comprobanteActual = item.Comprobante.UUID;
                    noConcecutivoComprobante += 1;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    else
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                }

                this.BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                columna = 1;

                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);
                columna++;

                double trasladoImporte = 0;
                string impuesto = "IVA";
                // Default rate for rows whose concept has no non-exempt IVA entry, including rows
                // that carry only exempt entries or only other taxes.
                double impuestoTasa = 0.16;//16%
                double baseImpuesto = 0;
                double total = 0;
                double? conceptoTrasladoImporte = item.Concepto?.Importe;

                if (item.Concepto == null || item.Concepto?.ConceptoImpuestosTrasladados == null)
                {
                }
                else
                {
                    var conceptoImpuestosTrasladado = item.Concepto?.ConceptoImpuestosTrasladados;

                    if (conceptoImpuestosTrasladado.Count() > 0)
                    {
                        foreach (var traslado in conceptoImpuestosTrasladado)
                        {
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                total += traslado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (traslado.Impuesto == "002" || traslado.Impuesto == "IVA")
                                {
                                    trasladoImporte += traslado.Importe;
                                    baseImpuesto += traslado.Base;
                                    impuestoTasa = Convert.ToDouble(traslado.TasaCouta);
                                }
                            }
                        }
                    }
                }

                // For a concept with Importe 500 and no transferred taxes, total is 500 and
                // columns 19 to 22 show 0, IVA, 0.16 and 0.
                total += conceptoTrasladoImporte.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, columna, trasladoImporte);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, baseImpuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);
                columna++;

                fila += 1;
                noConcecutivo += 1;

                // The counters are local, so progress numbering restarts at every method call,
                // while fila keeps growing across calls.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++; cont2++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Third writer, for _body84101700, with the same layout. Its rows are appended after those
        /// of any earlier writer through the shared fila.
        /// </summary>
        private void createBody84101700()
        {
            fila += 1;

            //conceptos
            int columna = 1;
            int noConcecutivo = 1;
            int noConcecutivoComprobante = 0;
            string comprobanteActual = "";
            int cont = 0;
            int cont2 = 0;
            int count = 0;

            count = _body84101700.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);

            _body84101700 = _body84101700.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var item in _body84101700)
            {
                if (comprobanteActual != item.Comprobante.UUID)
                {
                    comprobanteActual = item.Comprobante.UUID;
                    noConcecutivoComprobante += 1;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    else
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                }

                // Called once per concept row, so a comprobante with three concepts has its
                // styling applied to three consecutive rows.
                this.BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                columna = 1;

                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);
                columna++;

                double trasladoImporte = 0;
                string impuesto = "IVA";
                double impuestoTasa = 0.16;//16%
                double baseImpuesto = 0;
                double total = 0;
                double? conceptoTrasladoImporte = item.Concepto?.Importe;

                // The second test is reached only when Concepto is non-null, so the else branch
                // always sees a concept with a non-null list.
                if (item.Concepto == null || item.Concepto?.ConceptoImpuestosTrasladados == null)
                {
                }
                else
                {
                    var conceptoImpuestosTrasladado = item.Concepto?.ConceptoImpuestosTrasladados;

                    if (conceptoImpuestosTrasladado.Count() > 0)
                    {
                        foreach (var traslado in conceptoImpuestosTrasladado)
                        {
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                // Example: a concept whose only entry is an IVA entry with
                                // TipoFactor Exento leaves trasladoImporte 0, base 0 and rate
                                // 0.16, and total equals the concept amount.
                                total += traslado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (traslado.Impuesto == "002" || traslado.Impuesto == "IVA")
                                {
                                    trasladoImporte += traslado.Importe;
                                    baseImpuesto += traslado.Base;
                                    impuestoTasa = Convert.ToDouble(traslado.TasaCouta);
                                }
                            }
                        }
                    }
                }

                total += conceptoTrasladoImporte.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, columna, trasladoImporte);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, baseImpuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);
                columna++;

                // fila is the only position that outlives the row. columna is reset for the next
                // item, and the tax figures are redeclared inside the loop.
                fila += 1;
                noConcecutivo += 1;

                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++; cont2++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Fourth writer, for _body81112501, with the same steps as the other three. Because it
        /// moves fila and flips BGcOLOR like them, calling it before or after another writer
        /// changes where its rows land and which color its first group takes.
        /// </summary>
        private void createBody81112501()
        {
            fila += 1;

            //conceptos
            int columna = 1;
            int noConcecutivo = 1;
            int noConcecutivoComprobante = 0;
            string comprobanteActual = "";
            int cont = 0;
            int cont2 = 0;
            int count = 0;

            count = _body81112501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + count, TipoLog.LOG_INFO);

            // Sorting by date can interleave items of different comprobantes that share a date
            // only if they were already interleaved; items with different dates are fully
            // reordered.
            _body81112501 = _body81112501.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var item in _body81112501)
            {
                if (comprobanteActual != item.Comprobante.UUID)
                {
                    comprobanteActual = item.Comprobante.UUID;
                    noConcecutivoComprobante += 1;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    else
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                }

                // Styling for the row is applied using this item's own Status and Tipo,
                // independent of the group color toggle just above.
                this.BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                columna = 1;

                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);
                columna++;

                double trasladoImporte = 0;
                string impuesto = "IVA";
                double impuestoTasa = 0.16;//16%
                double baseImpuesto = 0;
                double total = 0;
                double? conceptoTrasladoImporte = item.Concepto?.Importe;

                if (item.Concepto == null || item.Concepto?.ConceptoImpuestosTrasladados == null)
                {
                }
                else
                {
                    var conceptoImpuestosTrasladado = item.Concepto?.ConceptoImpuestosTrasladados;

                    if (conceptoImpuestosTrasladado.Count() > 0)
                    {
                        foreach (var traslado in conceptoImpuestosTrasladado)
                        {
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                total += traslado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (traslado.Impuesto == "002" || traslado.Impuesto == "IVA")
                                {
                                    // IVA amounts and bases add up across entries: two IVA entries
                                    // of 80 each report 160, with their two bases added together.
                                    trasladoImporte += traslado.Importe;
                                    baseImpuesto += traslado.Base;
                                    impuestoTasa = Convert.ToDouble(traslado.TasaCouta);
                                }
                            }
                        }
                    }
                }

                // Added last, so the total is the concept amount plus the sum of the non-exempt
                // taxes gathered above.
                total += conceptoTrasladoImporte.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, columna, trasladoImporte);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, impuestoTasa);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, baseImpuesto);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                // The final write of the row leaves columna at 26, but the cursor is reset to 1
                // before the next item.
                _workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);
                columna++;

                fila += 1;
                noConcecutivo += 1;

                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + cont2.ToString() + " - " + count.ToString(), TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++; cont2++;
            }

            // On return fila points at the row after the last item, ready for whatever the caller
            // writes next.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }
    }
}
