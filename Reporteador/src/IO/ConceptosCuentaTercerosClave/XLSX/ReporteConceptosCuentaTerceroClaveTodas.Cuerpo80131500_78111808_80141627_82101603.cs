/*
 * Fills worksheet rows, one per concept item, from four item collections kept in fields of the
 * partial class, each written by its own method with the same 25-column layout. The methods share
 * the row cursor fila, the alternating color field BGcOLOR and _workbookManager, so each call
 * continues from where fila stood on entry, and the calling order decides where each block lands.
 * For every item a method writes the comprobante columns, then the concept columns, then a tax
 * block summed from the non-exempt transferred taxes, and finally a TUA label and value. Each
 * method sorts its collection newest first by comprobante date and stores the sorted sequence back
 * into its field. It logs progress at totals 51, 102, 153 and so on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Loggin;
using Reporteador.src.IO;
using System.Data;
using Reporteador.src.Parametros;
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using Common.src.Model;
using Common.src.Utilerias;
using Negocio;
using System.Drawing;
using ClosedXML;
using Reporteador.src.Utils;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {


        /// <summary>
        /// Writes one row per item of _body80131500, starting one row below the fila value on
        /// entry, and leaves fila on the row after the last one written. Columns 1 to 9 come from
        /// the comprobante, 10 to 18 from the concept, 19 to 23 form the tax block, and 24 and 25
        /// hold the TUA label and value.
        /// </summary>
        private void createBody80131500()
        {
            // fila is shared by all four methods. If another body method ran just before, its fila
            // already points past its last row, so this increment leaves one empty row between the
            // two blocks.
            fila++;
            int column = 1;
            int numero_fila = 1;
            int rowspan = 0;
            string comprobante = "";
            int avance_loggin = 0;
            var total = 0;
            var totaltotal = 0;
            // Counted before sorting; the count is used only in the log lines as the expected
            // total.
            totaltotal = _body80131500.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString(), TipoLog.LOG_INFO);
            // Reassigning the field keeps the sorted order for anything that reads the field
            // afterwards. The sort key reads item.Comprobante, so every item must have a
            // Comprobante.
            _body80131500 = _body80131500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body80131500)
            {
                // The color flips only when the UUID differs from the previous row's, so
                // consecutive rows of one comprobante keep one color.
                if (comprobante != item.Comprobante.UUID)
                {
                    comprobante = item.Comprobante.UUID;
                    rowspan++;
                    // Two-state toggle: any value other than (192, 211, 255), including whatever
                    // BGcOLOR held before this method, becomes (192, 211, 255), and that value
                    // becomes (255, 237, 215). Example: UUIDs A, A, B, A flip three times, so the
                    // last A row gets the first A's color again as a new block.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called for every row after the toggle, with the row index and the comprobante's
                // Status and Tipo, before any cell of the row is written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                column = 1;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);

                column++;
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));

                column++;
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));

                column++;
                // The Status cell gets a black font and a background that BGColorStatus picks from
                // the same Status value.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));

                column++;
                // The displayed text comes from TipoComprobante through convertTipoComprobante,
                // while the background comes from the separate Tipo property.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);

                column++;
                // Moneda here and TipoCambio in the next column both pass through convertMoneda.
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));

                column++;
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));

                column++;
                // Concept columns use ?., so a missing Concepto, or a missing
                // PorCuentaTerceroModel for the RFC, leaves those cells null instead of throwing.
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);

                column++;
                // ValorUnitario and Importe go through the numeric setter; Cantidad above goes
                // through the plain one.
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);

                // column is now 19, the first column of the tax block.
                column++;

                double Impuesto = 0;
                string impuestodesc = "IVA";
                double impuestopor = 0.16;
                double impuestocalculado = 0;
                double Importe = 0;

                // Read once here; the sum below adds it to the tax after the transfer lines are
                // totalled.
                Double? ImporteO = item.Concepto?.Importe;

                // If the concept has no transfer list, Impuesto and impuestocalculado both stay 0.
                // An empty list also ends with both at 0, because 0 / 0.16 is 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impurestostrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impurestostrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestostrasladado in impurestostrasladados)
                        {
                            // Trim and ToLower make the check ignore case and spacing, so "Exento"
                            // and " EXENTO " are both skipped. Example: transfers of 16 (Tasa) and
                            // 0 (Exento) give Impuesto = 16.
                            if (impuestostrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                Impuesto += impuestostrasladado.Importe;
                            }
                        }
                    }
                    // Divides the summed tax by the fixed 0.16 rate to get the base that tax
                    // implies. Example: Impuesto 16 gives 100, and a concept whose taxes are all
                    // exempt gives 0.
                    impuestocalculado = Impuesto / impuestopor;
                }
                // A missing Concepto or Importe counts as 0.
                Importe = Impuesto + ImporteO.GetValueOrDefault();

                // Column 19: the summed non-exempt transferred tax for this concept.
                _workbookManager.setCellValueBorderNumber(fila, column, Impuesto);

                column++;
                // Columns 20 and 21 always hold the fixed label "IVA" and the rate 0.16, whatever
                // TipoFactor or rate the transfer lines carry.
                _workbookManager.setCellValueBorderNumber(fila, column, impuestodesc);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestopor);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestocalculado);

                column++;
                // Column 23: concept Importe plus tax. Example: Importe 100 with taxes of 16 gives
                // 116.
                _workbookManager.setCellValueBorderNumber(fila, column, Importe);

                column++;
                // Columns 24 and 25 hold a fixed "TUA" label, then the TUA of AerolineaModel,
                // which is null when the item has no AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);

                
                // Leaves column at 26; nothing is written there, and column is reset to 1 on the
                // next item.
                column++;

                // fila now points at the row after the one just written, where the next item, or
                // the next body method, starts.
                fila++;
                numero_fila++;

                // avance_loggin counts rows since the last progress message. It is checked before
                // it is incremented, so the first message comes on the 52nd item with total = 51,
                // then every 51 items after that (102, 153, ...).
                if (avance_loggin > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + total.ToString() + " - " + totaltotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totaltotal.ToString(), TipoLog.LOG_INFO);
                    avance_loggin = 0;
                }
                avance_loggin++;
                // total counts items already written, so when logged it lags the item being
                // processed by one.
                total++;
            }
            // Logged once after the loop, also when the collection was empty; in that case no rows
            // were written and only fila moved by one.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Same row layout and shared state as createBody80131500, applied to _body78111808. It
        /// moves fila the same way, so its block starts one row below where fila stood on entry.
        /// </summary>
        private void createBody78111808()
        {
            fila++;
            int column = 1;
            int numero_fila = 1;
            int rowspan = 0;
            string comprobante = "";
            int avance_loggin = 0;
            var total = 0;
            var totaltotal = 0;
            // Count enumerates the unsorted sequence and feeds only the logged expected total.
            totaltotal = _body78111808.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString(), TipoLog.LOG_INFO);
            // Sorted newest first by Comprobante.Fecha and stored back into _body78111808, so
            // later reads of the field see this order.
            _body78111808 = _body78111808.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body78111808)
            {
                // New-comprobante test: only a change of UUID against the previous row flips
                // BGcOLOR, so rows of one comprobante that sort together stay one color.
                if (comprobante != item.Comprobante.UUID)
                {
                    comprobante = item.Comprobante.UUID;
                    rowspan++;
                    // BGcOLOR is a class field and is not reset here, so the color sequence
                    // continues from where the previous body method left it.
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

                column = 1;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);

                column++;
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));

                column++;
                // item.Comprobante.TimbreFiscal is dereferenced without ?., so each item needs a
                // TimbreFiscal; the date helper receives only FechaTimbrado.
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));

                column++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));

                column++;
                // Text from TipoComprobante, background from Tipo, both with a black font.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);

                column++;
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));

                column++;
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);

                column++;
                // Column 12: RFC from PorCuentaTerceroModel, null when either the concept or that
                // model is missing.
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);

                column++;

                // Tax values are declared fresh for each item, so one concept's taxes never carry
                // into the next row.
                double Impuesto = 0;
                string impuestodesc = "IVA";
                double impuestopor = 0.16;
                double impuestocalculado = 0;
                double Importe = 0;

                Double? ImporteO = item.Concepto?.Importe;

                // The null check covers both a missing Concepto and a missing transfer list.
                // Either way the tax block writes 0, "IVA", 0.16, 0 and then the concept Importe
                // alone.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impurestostrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impurestostrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestostrasladado in impurestostrasladados)
                        {
                            // Only TipoFactor decides exclusion; an exempt line's Importe is never
                            // added, whatever its value.
                            if (impuestostrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                Impuesto += impuestostrasladado.Importe;
                            }
                        }
                    }
                    // Implied base = tax / 0.16. Example: two non-exempt transfers of 20 and 12
                    // sum to 32, giving 200.
                    impuestocalculado = Impuesto / impuestopor;
                }
                // A missing concept or Importe counts as 0. For example, 200 + 32 = 232.
                Importe = Impuesto + ImporteO.GetValueOrDefault();

                // Column 19 holds the summed tax; column 23 below holds Impuesto plus the concept
                // Importe.
                _workbookManager.setCellValueBorderNumber(fila, column, Impuesto);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestodesc);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestopor);

                column++;
                // Column 22: the implied base. It matches the concept Importe only when the taxes
                // really are 16% of it.
                _workbookManager.setCellValueBorderNumber(fila, column, impuestocalculado);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, Importe);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                
                column++;
                // Column 25: the TUA value, null when the item has no AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);

                // column ends at 26 unused; fila then moves to the next row.
                column++;
                fila++;
                numero_fila++;

                // Same throttle as the other methods: with 120 items, messages appear at totals 51
                // and 102 only.
                if (avance_loggin > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + total.ToString() + " - " + totaltotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totaltotal.ToString(), TipoLog.LOG_INFO);
                    avance_loggin = 0;
                }
                avance_loggin++;
                total++;
            }
            // Closing message, logged even when _body78111808 was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Writes _body80141627 with the identical 25-column layout; among the four methods only
        /// the source collection differs.
        /// </summary>
        private void createBody80141627()
        {
            // Advances the shared fila first. With fila at 10 on entry, the first row of this
            // block is 11, and after 3 items fila ends at 14.
            fila++;
            int column = 1;
            int numero_fila = 1;
            int rowspan = 0;
            string comprobante = "";
            int avance_loggin = 0;
            var total = 0;
            var totaltotal = 0;
            totaltotal = _body80141627.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString(), TipoLog.LOG_INFO);
            // The sort reads Comprobante.Fecha for every item, so no item may lack a Comprobante.
            _body80141627 = _body80141627.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body80141627)
            {
                // Storing the UUID here lets the next row compare against this one.
                if (comprobante != item.Comprobante.UUID)
                {
                    comprobante = item.Comprobante.UUID;
                    rowspan++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Row-level styling runs first; the Status and Tipo cells below then set their own
                // background colors.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                column = 1;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);

                column++;
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));

                column++;
                // Column 3: stamp date from TimbreFiscal, formatted by the same helper as the
                // comprobante date in column 2.
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));

                column++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));

                column++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);

                column++;
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));

                column++;
                // Column 9 shows TipoCambio after convertMoneda, the same conversion used for
                // Moneda in column 8.
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);

                // Moves to column 19 before the tax values are computed, so the tax block begins
                // there.
                column++;

                double Impuesto = 0;
                string impuestodesc = "IVA";
                double impuestopor = 0.16;
                double impuestocalculado = 0;
                double Importe = 0;

                // Nullable copy of the concept Importe; it is still null at this point when
                // Concepto is missing.
                Double? ImporteO = item.Concepto?.Importe;

                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impurestostrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    // Count() > 0 only skips the loop; the division below still runs for an empty
                    // list and gives 0.
                    if (impurestostrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestostrasladado in impurestostrasladados)
                        {
                            // Example: a single transfer with TipoFactor "Exento" leaves Impuesto
                            // at 0, and the row shows a base of 0.
                            if (impuestostrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                Impuesto += impuestostrasladado.Importe;
                            }
                        }
                    }
                    // Worked case: Impuesto 1.60 gives 1.60 / 0.16 = 10.
                    impuestocalculado = Impuesto / impuestopor;
                }
                // A null amount counts as 0.
                Importe = Impuesto + ImporteO.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, column, Impuesto);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestodesc);

                column++;
                // Column 21: the constant 0.16, which is also the divisor used for column 22.
                _workbookManager.setCellValueBorderNumber(fila, column, impuestopor);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestocalculado);

                column++;
                // Column 23: concept Importe plus summed tax.
                _workbookManager.setCellValueBorderNumber(fila, column, Importe);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                
                column++;
                // Column 25: TUA of the item's AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);

                column++;
                fila++;
                numero_fila++;

                // Logs progress every 51 items after the first 51; total in the message counts
                // finished rows.
                if (avance_loggin > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + total.ToString() + " - " + totaltotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totaltotal.ToString(), TipoLog.LOG_INFO);
                    avance_loggin = 0;
                }
                avance_loggin++;
                total++;
            }
            // Completion message. The block may have zero rows, in which case only fila moved by
            // one.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Writer for _body82101603 with the same layout. If it is called right after another body
        /// method, its block starts one empty row below that block, because each method begins with
        /// fila++ and ends with fila past its last row.
        /// </summary>
        private void createBody82101603()
        {
            fila++;
            int column = 1;
            int numero_fila = 1;
            int rowspan = 0;
            string comprobante = "";
            int avance_loggin = 0;
            var total = 0;
            var totaltotal = 0;
            totaltotal = _body82101603.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totaltotal.ToString(), TipoLog.LOG_INFO);
            // Newest comprobante first; the sorted sequence replaces the field's value.
            _body82101603 = _body82101603.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body82101603)
            {
                if (comprobante != item.Comprobante.UUID)
                {
                    // Example: rows with UUIDs A, A, B, C flip BGcOLOR three times, at the first
                    // A, at B and at C.
                    comprobante = item.Comprobante.UUID;
                    rowspan++;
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

                column = 1;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);

                column++;
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));

                column++;
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));

                column++;
                // Status cell: black text on the color that BGColorStatus gives for Status.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));

                column++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);

                column++;
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));

                column++;
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);

                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);

                column++;
                // Column 17: ValorUnitario through the numeric setter, null when Concepto is
                // missing.
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);

                column++;

                double Impuesto = 0;
                string impuestodesc = "IVA";
                double impuestopor = 0.16;
                double impuestocalculado = 0;
                double Importe = 0;

                Double? ImporteO = item.Concepto?.Importe;

                // With Concepto null, ?. makes this check false, so the next line reads
                // item.Concepto only when both the concept and its list are present.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impurestostrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impurestostrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestostrasladado in impurestostrasladados)
                        {
                            // TipoFactor is trimmed and lowercased before the compare, so spacing
                            // and case do not matter.
                            if (impuestostrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                Impuesto += impuestostrasladado.Importe;
                            }
                        }
                    }
                    // Base implied by the tax at the fixed 16% rate, written to column 22.
                    impuestocalculado = Impuesto / impuestopor;
                }
                // A null concept amount counts as 0. Example: 10 + 1.60 = 11.60.
                Importe = Impuesto + ImporteO.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, column, Impuesto);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestodesc);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestopor);

                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, impuestocalculado);

                column++;
                // Column 23: the tax-inclusive amount computed above.
                _workbookManager.setCellValueBorderNumber(fila, column, Importe);

                column++;
                // Column 24 holds the fixed text "TUA", and column 25 holds its value.
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);

                column++;
                // Moves fila past the row just written; column is left at 26 and reset to 1 on the
                // next item.
                fila++;
                numero_fila++;

                // Checked before incrementing, so a 52-item collection logs progress once, at
                // total 51, and a 51-item one never logs progress.
                if (avance_loggin > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + total.ToString() + " - " + totaltotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totaltotal.ToString(), TipoLog.LOG_INFO);
                    avance_loggin = 0;
                }
                avance_loggin++;
                total++;
            }
            // Final message after all items of _body82101603, logged also when there were none.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
    }
}
