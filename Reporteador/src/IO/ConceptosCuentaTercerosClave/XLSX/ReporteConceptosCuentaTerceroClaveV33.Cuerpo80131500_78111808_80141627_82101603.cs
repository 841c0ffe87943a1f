/*
 * Writes report rows into a workbook from four item sequences held in fields, one private method
 * per sequence, and all four methods run the same steps. Each method moves the shared row cursor
 * fila past its entry row and sorts its sequence by comprobante date, newest first. It then writes
 * one 25-column row per item through _workbookManager and advances fila after each row. The shared
 * BGcOLOR field flips between two colours whenever the UUID differs from the previous row, and its
 * value carries over from one method call to the next. For each row, the concept's non-exempt
 * transferred tax amounts are summed and two base figures are derived from that sum.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using Reporteador.src.Parametros;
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
        /// Writes one row per item of _body80131500. On return, fila points just past the last
        /// written row, so anything written afterwards continues below it.
        /// </summary>
        private void createBody80131500()
        {
            // Advancing before the loop keeps the first item off the row fila pointed to on entry.
            // With an empty sequence, this is the only change to fila.
            fila++;
            //columnas
            int col1 = 1;
            //registros
            int registros = 1;
            int contador2 = 0;
            string uuidmaster = "";
            // Batch counter for progress logging. It is reset once it passes 50; the trace is
            // given at the check inside the loop.
            int cantidadPorLote = 0;
            int totalItems = 0;
            int totalDatos = 0;

            // Count() enumerates the sequence once here, before the sort below enumerates it
            // again, so the logged total comes from the unsorted input.
            totalDatos = _body80131500.Count();
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString());
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString(), TipoLog.LOG_INFO);
            // Replaces the field with a lazy descending sort by Fecha. LINQ's OrderByDescending is
            // stable, so items sharing a Fecha keep their input order. That keeps concepts of one
            // comprobante next to each other only if they arrived next to each other, which the
            // UUID check below relies on.
            _body80131500 = _body80131500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave80131500 cfdi in _body80131500)
            {
                // Only a UUID that differs from the previous row's flips BGcOLOR, so consecutive
                // rows of one comprobante share a colour. Example: UUIDs A, A, B, A flip on the
                // first, third and fourth items, because A coming back after B still counts as a
                // change.
                if (uuidmaster != cfdi.Comprobante.UUID)
                {
                    uuidmaster = cfdi.Comprobante.UUID;
                    contador2++;
                    // If BGcOLOR holds the first colour it becomes the second; any other value,
                    // including whatever it held on entry, becomes the first. So the alternation
                    // continues from where the previous method call left it.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called for every row, not just on a UUID change, with the row index before fila
                // is incremented.
                BGColor(fila, cfdi.Comprobante.Status, cfdi.Comprobante.Tipo);
                // Resetting col1 before the first cell makes every row start at column 1. Each
                // following call writes its cell and then increments col1.
                col1 = 1;

                // Column order: UUID, issue date, stamp date, status, type, serie, folio, moneda
                // and tipo de cambio in 1–9, concept fields in 10–18, tax figures in 19–23 and TUA
                // in 24–25. Adding or removing a call shifts every later column.
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.UUID); col1++;

                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.Fecha)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.TimbreFiscal.FechaTimbrado)); col1++;

                // The status and type cells get a black font and a background from BGColorStatus.
                // The type cell shows the converted TipoComprobante but takes its colour from
                // Comprobante.Tipo, which is a separate property.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, cfdi.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Status, true)); col1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, CFDIUtil.convertTipoComprobante(cfdi.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Tipo, true)); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Serie); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Folio); col1++;

                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.Moneda)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.TipoCambio)); col1++;

                // Concepto may be null. The ?. chain then passes null for this cell and the
                // following concept cells instead of throwing.
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveProductoServicio); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Descripcion); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.PorCuentaTerceroModel?.RFC); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveUnidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Unidad); col1++;
                
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Cantidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.NumeroIdentificacion); col1++;
                // ValorUnitario and Importe go through the Number variant of the setter, unlike
                // the concept fields written above.
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.ValorUnitario); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.Importe); col1++;

                // These are declared fresh for each row, so no tax sum carries over to the next
                // row. TrasladoTotalTasa is written as text, while TrasladoTotalTasa1 is both
                // written and used as the divisor below.
                var TrasladoTotalImporte = 0.0;
                var TrasladoTotalTasa = "IVA";
                var TrasladoTotalTasa1 = 0.16;
                var TrasladoTotalBase = 0.0;
                var TrasladoTotalBase2 = 0.0;

                // If Concepto is null, this is null, and counts as 0 below.
                double? conceptoImporte = cfdi.Concepto?.Importe;
                // This covers both a null Concepto and a null tax collection. In either case the
                // tax sum and TrasladoTotalBase2 stay 0.0.
                if (cfdi.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = cfdi.Concepto.ConceptoImpuestosTrasladados;
                    // An empty collection skips the loop and leaves the sum at 0, so
                    // TrasladoTotalBase2 = 0 / 0.16 = 0.
                    if (impuestos.Count() > 0)
                    {
                        foreach (var item in impuestos)
                        {
                            // TipoFactor is compared after trimming and lowercasing, so " Exento "
                            // is also skipped. Every other value adds its Importe.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TrasladoTotalImporte += item.Importe;
                            }
                        }
                    }

                    // Example: traslados of 16.0 and 4.0, neither exempt, give a sum of 20.0, and
                    // TrasladoTotalBase2 = 20.0 / 0.16 = 125.0.
                    TrasladoTotalBase2 = TrasladoTotalImporte / TrasladoTotalTasa1;
                }

                // Computed even when there are no taxes. With the example above and a concept
                // Importe of 100.0, TrasladoTotalBase = 20.0 + 100.0 = 120.0; with a null Concepto
                // it equals the tax sum alone.
                TrasladoTotalBase = TrasladoTotalImporte + conceptoImporte.GetValueOrDefault();

                // The five tax columns, in order: the summed import, the "IVA" text, 0.16,
                // TrasladoTotalBase2 and TrasladoTotalBase.
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalImporte); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa1); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase2); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase); col1++;

                // The literal label and the TUA value fill the last two columns. A null
                // AerolineaModel passes null for the value.
                _workbookManager.setCellValueBorderNumber(fila, col1, "TUA"); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi?.AerolineaModel?.TUA); col1++;

                // fila is a field shared with the other methods, so after the loop it points just
                // past the last row written.
                fila++;
                registros++;

                // The check runs before the increment, so the counter holds 51 on the 52nd item.
                // That item logs totalItems = 51 and resets the counter. After that the log fires
                // every 51 items: the 103rd item logs 102, and so on. totalItems is logged before
                // it counts the current row.
                if (cantidadPorLote > 50)
                {
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + " - total: " + totalItems.ToString() + " - " + totalDatos.ToString());
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + Environment.NewLine + "total: " + totalItems.ToString() + " - " + totalDatos.ToString(), TipoLog.LOG_INFO);
                    cantidadPorLote = 0;
                }
                cantidadPorLote++;
                totalItems++;
            }
            // Logged after the loop, including when the sequence was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Same steps and the same 25-column layout as createBody80131500, but it reads
        /// _body78111808, and its rows start where the previous writer left fila.
        /// </summary>
        private void createBody78111808()
        {
            // With an empty _body78111808, the only effects are this one-row advance and the log
            // lines.
            fila++;
            //columnas
            int col1 = 1;
            //registros
            int registros = 1;
            int contador2 = 0;
            string uuidmaster = "";
            int cantidadPorLote = 0;
            int totalItems = 0;
            int totalDatos = 0;

            // The total is counted before the sort below replaces the field, so it reflects the
            // unsorted sequence; both enumerations see the same items.
            totalDatos = _body78111808.Count();
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString());
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString(), TipoLog.LOG_INFO);
            // The sequence is sorted newest Fecha first. Ties keep their input order because the
            // sort is stable.
            _body78111808 = _body78111808.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave78111808 cfdi in _body78111808)
            {
                // The previous UUID is tracked per call, starting from "", so the first item is
                // compared against that starting value rather than against the last row of another
                // method.
                if (uuidmaster != cfdi.Comprobante.UUID)
                {
                    uuidmaster = cfdi.Comprobante.UUID;
                    contador2++;
                    // BGcOLOR is not reset at entry. If the previous method ended on the second
                    // colour, the first change here switches back to the first colour.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                BGColor(fila, cfdi.Comprobante.Status, cfdi.Comprobante.Tipo);
                // Every cell call below is paired with col1++. A row therefore ends with col1 at
                // 26, and the next row resets it.
                col1 = 1;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.UUID); col1++;

                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.Fecha)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.TimbreFiscal.FechaTimbrado)); col1++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, cfdi.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Status, true)); col1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, CFDIUtil.convertTipoComprobante(cfdi.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Tipo, true)); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Serie); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Folio); col1++;

                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.Moneda)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.TipoCambio)); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveProductoServicio); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Descripcion); col1++;

                // A missing PorCuentaTerceroModel, or a missing Concepto, writes null into the RFC
                // column.
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.PorCuentaTerceroModel?.RFC); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveUnidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Unidad); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Cantidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.NumeroIdentificacion); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.ValorUnitario); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.Importe); col1++;

                var TrasladoTotalImporte = 0.0;
                var TrasladoTotalTasa = "IVA";
                // 0.16 is the fixed divisor for TrasladoTotalBase2; changing it changes both the
                // written rate column and every derived base.
                var TrasladoTotalTasa1 = 0.16;
                var TrasladoTotalBase = 0.0;
                var TrasladoTotalBase2 = 0.0;

                // Null when Concepto is null, and then counted as 0 below.
                double? conceptoImporte = cfdi.Concepto?.Importe;
                if (cfdi.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = cfdi.Concepto.ConceptoImpuestosTrasladados;
                    // Count() enumerates the collection once for the check, and the foreach
                    // enumerates it again.
                    if (impuestos.Count() > 0)
                    {
                        foreach (var item in impuestos)
                        {
                            // A TipoFactor of "EXENTO" is excluded just like "exento". Entries
                            // with any other factor text are summed regardless of their rate.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TrasladoTotalImporte += item.Importe;
                            }
                        }
                    }

                    // Example: a single non-exempt traslado of 8.0 gives TrasladoTotalBase2 = 8.0
                    // / 0.16 = 50.0.
                    TrasladoTotalBase2 = TrasladoTotalImporte / TrasladoTotalTasa1;
                }

                // Example: with a tax sum of 8.0 and a concept Importe of 50.0, TrasladoTotalBase
                // = 58.0.
                TrasladoTotalBase = TrasladoTotalImporte + conceptoImporte.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalImporte); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa1); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase2); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase); col1++;

                _workbookManager.setCellValueBorderNumber(fila, col1, "TUA"); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi?.AerolineaModel?.TUA); col1++;

                fila++;
                registros++;

                // Example: with 120 items, progress is logged on the 52nd and 103rd items only,
                // showing 51 and 102.
                if (cantidadPorLote > 50)
                {
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + " - total: " + totalItems.ToString() + " - " + totalDatos.ToString());
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + Environment.NewLine + "total: " + totalItems.ToString() + " - " + totalDatos.ToString(), TipoLog.LOG_INFO);
                    cantidadPorLote = 0;
                }
                cantidadPorLote++;
                totalItems++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Same procedure as the two writers above, applied to _body80141627. It continues the
        /// shared row cursor and the colour alternation.
        /// </summary>
        private void createBody80141627()
        {
            fila++;
            //columnas
            int col1 = 1;
            //registros
            int registros = 1;
            int contador2 = 0;
            string uuidmaster = "";
            int cantidadPorLote = 0;
            int totalItems = 0;
            int totalDatos = 0;

            // The total is taken with Count() before the sort, so the input is enumerated twice in
            // all.
            totalDatos = _body80141627.Count();
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString());
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString(), TipoLog.LOG_INFO);
            // After this assignment the field holds the sorted query itself, so later reads of
            // _body80141627 see the sorted order.
            _body80141627 = _body80141627.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave80141627 cfdi in _body80141627)
            {
                // Example: if two different UUIDs share the same Fecha and arrived interleaved as
                // A, B, A, each row flips the colour, because only adjacency is compared.
                if (uuidmaster != cfdi.Comprobante.UUID)
                {
                    uuidmaster = cfdi.Comprobante.UUID;
                    contador2++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called with the current fila before any cell of this row is written.
                BGColor(fila, cfdi.Comprobante.Status, cfdi.Comprobante.Tipo);
                col1 = 1;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.UUID); col1++;

                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.Fecha)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.TimbreFiscal.FechaTimbrado)); col1++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, cfdi.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Status, true)); col1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, CFDIUtil.convertTipoComprobante(cfdi.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Tipo, true)); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Serie); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Folio); col1++;

                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.Moneda)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.TipoCambio)); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveProductoServicio); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Descripcion); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.PorCuentaTerceroModel?.RFC); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveUnidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Unidad); col1++;

                // Cantidad and NumeroIdentificacion go through the plain setter, while
                // ValorUnitario and Importe below use the Number variant.
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Cantidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.NumeroIdentificacion); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.ValorUnitario); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.Importe); col1++;

                var TrasladoTotalImporte = 0.0;
                var TrasladoTotalTasa = "IVA";
                var TrasladoTotalTasa1 = 0.16;
                var TrasladoTotalBase = 0.0;
                var TrasladoTotalBase2 = 0.0;

                // Becomes null when Concepto is null, and then counts as 0 below.
                double? conceptoImporte = cfdi.Concepto?.Importe;
                // Only this branch assigns TrasladoTotalBase2. Without a tax collection it is
                // written as 0.0.
                if (cfdi.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = cfdi.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        foreach (var item in impuestos)
                        {
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                            {
                                // Example: traslados of 16.0 (Tasa) and 0.0 (Exento) sum to 16.0,
                                // since the exempt entry is skipped; TrasladoTotalBase2 is then
                                // 100.0.
                                TrasladoTotalImporte += item.Importe;
                            }
                        }
                    }

                    TrasladoTotalBase2 = TrasladoTotalImporte / TrasladoTotalTasa1;
                }

                // TrasladoTotalBase adds the concept Importe once, on top of the summed traslado
                // imports.
                TrasladoTotalBase = TrasladoTotalImporte + conceptoImporte.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalImporte); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa1); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase2); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase); col1++;

                _workbookManager.setCellValueBorderNumber(fila, col1, "TUA"); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi?.AerolineaModel?.TUA); col1++;

                fila++;
                registros++;

                // cantidadPorLote and totalItems are locals, so batch logging restarts from zero
                // in each of the four methods.
                if (cantidadPorLote > 50)
                {
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + " - total: " + totalItems.ToString() + " - " + totalDatos.ToString());
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + Environment.NewLine + "total: " + totalItems.ToString() + " - " + totalDatos.ToString(), TipoLog.LOG_INFO);
                    cantidadPorLote = 0;
                }
                cantidadPorLote++;
                totalItems++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// The last of the four writers. It writes _body82101603 with the same layout, sort and
        /// colour logic as the others.
        /// </summary>
        private void createBody82101603()
        {
            // As in the other methods, the advance happens even if _body82101603 is empty, leaving
            // a one-row gap.
            fila++;
            //columnas
            int col1 = 1;
            //registros
            int registros = 1;
            int contador2 = 0;
            string uuidmaster = "";
            int cantidadPorLote = 0;
            int totalItems = 0;
            int totalDatos = 0;

            totalDatos = _body82101603.Count();
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString());
            LoggerService.LogInfo("Reporte de conceptos" + " | clave " + "78111502" + " | " + totalDatos.ToString(), TipoLog.LOG_INFO);
            // The sort runs lazily when the foreach below starts, newest Fecha first.
            _body82101603 = _body82101603.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave82101603 cfdi in _body82101603)
            {
                // uuidmaster only remembers the previous row, so a UUID that reappears after
                // another one starts a new colour band.
                if (uuidmaster != cfdi.Comprobante.UUID)
                {
                    uuidmaster = cfdi.Comprobante.UUID;
                    contador2++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Runs before col1 is reset, using the row index that the cells below write to.
                BGColor(fila, cfdi.Comprobante.Status, cfdi.Comprobante.Tipo);
                col1 = 1;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.UUID); col1++;

                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.Fecha)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, DatetimeUtils.dateFormatMXNullToDateTime(cfdi.Comprobante.TimbreFiscal.FechaTimbrado)); col1++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, cfdi.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Status, true)); col1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col1, CFDIUtil.convertTipoComprobante(cfdi.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cfdi.Comprobante.Tipo, true)); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Serie); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Comprobante.Folio); col1++;

                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.Moneda)); col1++;
                _workbookManager.setCellValueBorder(fila, col1, CFDIUtil.convertMoneda(cfdi.Comprobante.TipoCambio)); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveProductoServicio); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Descripcion); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.PorCuentaTerceroModel?.RFC); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.ClaveUnidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Unidad); col1++;

                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.Cantidad); col1++;
                _workbookManager.setCellValueBorder(fila, col1, cfdi.Concepto?.NumeroIdentificacion); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.ValorUnitario); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi.Concepto?.Importe); col1++;

                var TrasladoTotalImporte = 0.0;
                var TrasladoTotalTasa = "IVA";
                var TrasladoTotalTasa1 = 0.16;
                var TrasladoTotalBase = 0.0;
                var TrasladoTotalBase2 = 0.0;

                // Null Concepto gives null here, counted as 0 below.
                double? conceptoImporte = cfdi.Concepto?.Importe;
                // If Concepto is null, the ?. check stops here, so the direct cfdi.Concepto access
                // inside the block is reached only when both Concepto and its tax collection are
                // present.
                if (cfdi.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = cfdi.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        foreach (var item in impuestos)
                        {
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TrasladoTotalImporte += item.Importe;
                            }
                        }
                    }

                    // Example: non-exempt traslados of 1.6 and 3.2 sum to 4.8, giving
                    // TrasladoTotalBase2 = 4.8 / 0.16 = 30.0.
                    TrasladoTotalBase2 = TrasladoTotalImporte / TrasladoTotalTasa1;
                }

                // Example: with a tax sum of 4.8 and a concept Importe of 30.0, TrasladoTotalBase
                // = 34.8.
                TrasladoTotalBase = TrasladoTotalImporte + conceptoImporte.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalImporte); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalTasa1); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase2); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, TrasladoTotalBase); col1++;

                _workbookManager.setCellValueBorderNumber(fila, col1, "TUA"); col1++;
                _workbookManager.setCellValueBorderNumber(fila, col1, cfdi?.AerolineaModel?.TUA); col1++;

                // After the last item, fila points just past the final written row, where any
                // later writer would continue.
                fila++;
                registros++;

                // Progress logging uses the same batch rule as the other methods, firing on the
                // 52nd item and then every 51 items.
                if (cantidadPorLote > 50)
                {
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + " - total: " + totalItems.ToString() + " - " + totalDatos.ToString());
                    LoggerService.LogInfo("Generando el reporte" + " | clave " + "78111502" + " | " + Environment.NewLine + "total: " + totalItems.ToString() + " - " + totalDatos.ToString(), TipoLog.LOG_INFO);
                    cantidadPorLote = 0;
                }
                cantidadPorLote++;
                totalItems++;
            }
            // Closes this method's log sequence. It runs once, after the loop, even for an empty
            // input.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
    }
}
