/*
 * Writes the data rows of an Excel report of concept records through _workbookManager, with one
 * private method for each record set (_body25101503, _body80141601, _body43211507, _body78111802).
 * Each method sorts its records by Comprobante.Fecha, newest first, and writes one 25-column row
 * per record. A row holds comprobante fields, then concept fields, then a VAT total, a fixed 0.16
 * rate, a base derived from those two, a final amount and a TUA value. The methods share the fila
 * row cursor and the BGcOLOR field. So each method starts one row below where the previous call
 * left fila, and continues its colour alternation. Record counts and progress go to LoggerService.
 */
using Common.Loggin;
using System;
using System.Collections.Generic;
using System.Linq;
using Reporteador.src.Utils;
using System.Drawing;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.src.Model;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Writes _body25101503 starting one row below fila. On return, fila is the row after the
        /// last record, so a createBody method called next places its rows below these. An empty
        /// sequence writes no cells but still moves fila down one row and logs a count of 0.
        /// </summary>
        private void createBody25101503()
        {
            // ++fila already stores the new value, so the assignment moves the cursor by exactly
            // one row, not two.
            fila = ++fila;
            int col = 1, index = 1;
            int reg = 0;
            string uuid = "";
            int forceFlush = 0;
            int total = 0;
            int totalRegistros = 0;
            // Count() enumerates the sequence once, and the foreach enumerates the sorted sequence
            // again, so a deferred query behind the field is evaluated twice.
            totalRegistros = _body25101503.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString());
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString(), TipoLog.LOG_INFO);
            // Enumerable.OrderByDescending is a stable sort, so records with the same Fecha keep
            // their input order. The result is assigned back to the field, so any later reader of
            // _body25101503 gets the sorted sequence.
            _body25101503 = _body25101503.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var cr in _body25101503)
            {
                // The colour flips only when the UUID differs from the previous record's. Adjacent
                // records from one comprobante therefore share a colour, and the same UUID
                // appearing again after a different one flips it again.
                if (uuid != cr.Comprobante.UUID)
                {
                    uuid = cr.Comprobante.UUID;
                    reg = ++reg;
                    // A current value of (192, 211, 255) becomes (255, 237, 215); any other value,
                    // including one never set, becomes (192, 211, 255). BGcOLOR is a field, so the
                    // first comprobante here gets the opposite of the colour the previous method
                    // ended on.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Called for every row before any of its cells are written, and after BGcOLOR has
                // been updated for a new UUID.
                BGColor(this.fila, cr.Comprobante.Status, cr.Comprobante.Tipo);
                // col restarts at 1 for each record and moves one column per cell. Columns 1 to 9
                // hold comprobante data, 10 to 18 concept data, 19 to 23 tax values, and 24 to 25
                // the TUA label and value, leaving col at 26. Inserting a cell here shifts every
                // later column.
                col = 1;
                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.UUID);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.Fecha));
                col = ++col;


                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.TimbreFiscal.FechaTimbrado));
                col = ++col;

                // Black text on a background that XColorExcelPackageUtils.BGColorStatus picks from
                // the Status value.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, cr.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Status, true));
                col = ++col;

                // The text comes from TipoComprobante via CFDIUtil.convertTipoComprobante, while
                // the background is picked from the separate Tipo field, so changing one does not
                // affect the other.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(cr.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Tipo, true));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Serie);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Folio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.Moneda));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.TipoCambio));
                col = ++col;

                // The concept columns use null-conditional access, so a record without Concepto
                // writes empty cells here, and its subTotal counts as 0 further down.
                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveProductoServicio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Descripcion);
                col = ++col;
                // Both links use ?., so a concept without PorCuentaTerceroModel writes null into
                // column 12 instead of throwing.
                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.PorCuentaTerceroModel?.RFC);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveUnidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Unidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Cantidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.NumeroIdentificacion);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.ValorUnitario);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.Importe);
                col = ++col;
                // importeiva accumulates from 0.00. The tax name and rate are constants, so every
                // row shows IVA and 0.16 in columns 20 and 21, whatever factor types its taxes
                // carry.
                double importeiva = 0.00; string impuestoIVA = "IVA"; double importecIVA = 0.16;
                double basegravable = 0.00, importeFinal = 0.00; double? subTotal = cr.Concepto?.Importe;


                // With no Concepto, or a null tax list, importeiva and basegravable stay 0.00.
                // Columns 19 and 22 then show 0, and the final amount is just the line amount.
                if (cr.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impuestoTrasladados = cr.Concepto.ConceptoImpuestosTrasladados;
                    // For an empty list the loop is skipped, but basegravable is still set, to 0 /
                    // 0.16 = 0.
                    if (impuestoTrasladados.Count() > 0)
                    {
                        foreach (var Tras in impuestoTrasladados)
                        {
                            // The factor is trimmed and lowercased before the comparison, so
                            // "Exento" and " EXENTO " are both left out, and every other factor
                            // adds its Importe. Example: a traslado of 16.00 with factor Tasa plus
                            // an Exento entry gives importeiva 16.00.
                            if (Tras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeiva += Tras.Importe;
                            }

                        }
                    }
                    // The base is derived from the summed tax at the fixed 0.16 rate, not read
                    // from the traslados. For example, 16.00 / 0.16 = 100.00, and two traslados of
                    // 16.00 and 8.00 give 24.00 / 0.16 = 150.00.
                    basegravable = importeiva / importecIVA;
                }
                // subTotal is null whenever Concepto is null, and then counts as 0. The final amount
                // is VAT plus line amount, e.g. 16.00 + 100.00 = 116.00.
                importeFinal = importeiva + subTotal.GetValueOrDefault();

                // Columns 19 to 23 get, in order, the tax sum, the label, the rate, the base and
                // the final amount.
                _workbookManager.setCellValueBorderNumber(fila, col, importeiva);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, impuestoIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importecIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, basegravable);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importeFinal);
                col = ++col;
                // Column 24 always gets the literal label, and column 25 the TUA of
                // AerolineaModel. A record without AerolineaModel passes null.
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA");
                col = ++col;
                _workbookManager.setCellValueBorderNumber(fila, col, cr?.AerolineaModel?.TUA);
                col = ++col;

                // Each record takes exactly one row, so after the loop fila is the row just below
                // the last record written.
                this.fila = ++this.fila;
                index = ++index;
                // The test runs before forceFlush is incremented. So the first progress message
                // comes at the 52nd record (total 51), and later ones every 51 records (103rd
                // record, total 102). forceFlush drives only this logging.
                if (forceFlush > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        " - total: " + total.ToString() + " - " + totalRegistros.ToString());
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " + Environment.NewLine +
                        "total: " + total.ToString() + " - " + totalRegistros.ToString(), TipoLog.LOG_INFO);
                    forceFlush = 0;
                }
                forceFlush = ++forceFlush;
                // total counts records already finished, so each progress message reports one less
                // than the position of the record being written.
                total++;
            }
            // Written after the loop for any count, including zero.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Writes _body80141601 with the same layout and amounts as createBody25101503. It
        /// continues from the fila and BGcOLOR that the previous call left, and an empty sequence
        /// still advances fila by one.
        /// </summary>
        private void createBody80141601()
        {
            fila = ++fila;
            int col = 1, index = 1;
            int reg = 0;
            string uuid = "";
            int forceFlush = 0;
            int total = 0;
            int totalRegistros = 0;
            totalRegistros = _body80141601.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString());
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString(), TipoLog.LOG_INFO);
            // Stable descending sort on Fecha, stored back into the field. The count logged above
            // was taken before sorting and covers the same records.
            _body80141601 = _body80141601.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var cr in _body80141601)
            {
                if (uuid != cr.Comprobante.UUID)
                {
                    uuid = cr.Comprobante.UUID;
                    reg = ++reg;
                    // Toggles the shared BGcOLOR between (192, 211, 255) and (255, 237, 215) on
                    // each UUID change, so consecutive records of one comprobante keep the same
                    // value.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(this.fila, cr.Comprobante.Status, cr.Comprobante.Tipo);
                col = 1;
                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.UUID);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.Fecha));
                col = ++col;


                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.TimbreFiscal.FechaTimbrado));
                col = ++col;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, cr.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Status, true));
                col = ++col;

                // The text comes from TipoComprobante, while the colour comes from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(cr.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Tipo, true));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Serie);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Folio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.Moneda));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.TipoCambio));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveProductoServicio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Descripcion);
                col = ++col;
                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.PorCuentaTerceroModel?.RFC);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveUnidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Unidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Cantidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.NumeroIdentificacion);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.ValorUnitario);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.Importe);
                col = ++col;
                double importeiva = 0.00; string impuestoIVA = "IVA"; double importecIVA = 0.16;
                // subTotal is a double? because Concepto may be null. It feeds only the final
                // amount, not the base.
                double basegravable = 0.00, importeFinal = 0.00; double? subTotal = cr.Concepto?.Importe;


                if (cr.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impuestoTrasladados = cr.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestoTrasladados.Count() > 0)
                    {
                        foreach (var Tras in impuestoTrasladados)
                        {
                            // Case and surrounding spaces are ignored when matching exento.
                            // Amounts of every other factor are added together, whatever rate they
                            // use.
                            if (Tras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeiva += Tras.Importe;
                            }

                        }
                    }
                    // With 32.00 of non-exempt tax, column 22 gets 32.00 / 0.16 = 200.00. This
                    // equals the line amount only when the tax really is 16% of it.
                    basegravable = importeiva / importecIVA;
                }
                // A null Concepto counts as 0 at this point. Otherwise the result is VAT
                // plus line amount, e.g. 32.00 + 200.00 = 232.00.
                importeFinal = importeiva + subTotal.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, col, importeiva);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, impuestoIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importecIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, basegravable);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importeFinal);
                col = ++col;
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA");
                col = ++col;
                // Column 25 gets null when the record has no AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, col, cr?.AerolineaModel?.TUA);
                col = ++col;

                this.fila = ++this.fila;
                index = ++index;
                // Progress messages appear at the 52nd record and then every 51 records, reporting
                // total against the count taken before the loop.
                if (forceFlush > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        " - total: " + total.ToString() + " - " + totalRegistros.ToString());
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " + Environment.NewLine +
                        "total: " + total.ToString() + " - " + totalRegistros.ToString(), TipoLog.LOG_INFO);
                    forceFlush = 0;
                }
                forceFlush = ++forceFlush;
                total++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Writes _body43211507 below the current fila using the same layout and calculations. Its
        /// first row colour depends on the BGcOLOR that the other methods left.
        /// </summary>
        private void createBody43211507()
        {
            fila = ++fila;
            int col = 1, index = 1;
            int reg = 0;
            string uuid = "";
            int forceFlush = 0;
            int total = 0;
            int totalRegistros = 0;
            totalRegistros = _body43211507.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString());
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString(), TipoLog.LOG_INFO);
            // Newest Fecha first. Equal dates keep their input order, and the field now holds the
            // sorted sequence.
            _body43211507 = _body43211507.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var cr in _body43211507)
            {
                if (uuid != cr.Comprobante.UUID)
                {
                    uuid = cr.Comprobante.UUID;
                    reg = ++reg;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Row colouring receives the Status and Tipo of the comprobante whose row is about
                // to be written.
                BGColor(this.fila, cr.Comprobante.Status, cr.Comprobante.Tipo);
                col = 1;
                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.UUID);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.Fecha));
                col = ++col;


                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.TimbreFiscal.FechaTimbrado));
                col = ++col;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, cr.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Status, true));
                col = ++col;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(cr.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Tipo, true));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Serie);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Folio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.Moneda));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.TipoCambio));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveProductoServicio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Descripcion);
                col = ++col;
                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.PorCuentaTerceroModel?.RFC);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveUnidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Unidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Cantidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.NumeroIdentificacion);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.ValorUnitario);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.Importe);
                col = ++col;
                double importeiva = 0.00; string impuestoIVA = "IVA"; double importecIVA = 0.16;
                // Both double locals start at 0.00 and stay there unless a tax list is present.
                double basegravable = 0.00, importeFinal = 0.00; double? subTotal = cr.Concepto?.Importe;


                if (cr.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impuestoTrasladados = cr.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestoTrasladados.Count() > 0)
                    {
                        foreach (var Tras in impuestoTrasladados)
                        {
                            if (Tras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeiva += Tras.Importe;
                            }

                        }
                    }
                    // Example: traslados of 8.00 (Tasa) and an Exento entry sum to 8.00, giving a
                    // base of 8.00 / 0.16 = 50.00.
                    basegravable = importeiva / importecIVA;
                }
                // A null Concepto counts as 0 here. Otherwise the result is VAT plus line
                // amount, e.g. 8.00 + 50.00 = 58.00.
                importeFinal = importeiva + subTotal.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, col, importeiva);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, impuestoIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importecIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, basegravable);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importeFinal);
                col = ++col;
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA");
                col = ++col;
                // The TUA value in column 25 may be null, while the label in column 24 is always
                // written.
                _workbookManager.setCellValueBorderNumber(fila, col, cr?.AerolineaModel?.TUA);
                col = ++col;

                this.fila = ++this.fila;
                index = ++index;
                // The first progress message comes at record 52 (total 51), then one every 51
                // records.
                if (forceFlush > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        " - total: " + total.ToString() + " - " + totalRegistros.ToString());
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " + Environment.NewLine +
                        "total: " + total.ToString() + " - " + totalRegistros.ToString(), TipoLog.LOG_INFO);
                    forceFlush = 0;
                }
                forceFlush = ++forceFlush;
                total++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Writes _body78111802 in the same layout. As with the others, fila ends one row below its
        /// last record, and BGcOLOR keeps the colour of its last comprobante.
        /// </summary>
        private void createBody78111802()
        {
            fila = ++fila;
            int col = 1, index = 1;
            int reg = 0;
            string uuid = "";
            int forceFlush = 0;
            int total = 0;
            int totalRegistros = 0;
            totalRegistros = _body78111802.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString());
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | " + totalRegistros.ToString(), TipoLog.LOG_INFO);
            // Sorted newest first and stored back, so the foreach and any later reader see this
            // order.
            _body78111802 = _body78111802.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var cr in _body78111802)
            {
                if (uuid != cr.Comprobante.UUID)
                {
                    uuid = cr.Comprobante.UUID;
                    reg = ++reg;
                    // A new UUID flips the colour; a value other than (192, 211, 255) always moves
                    // to (192, 211, 255).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(this.fila, cr.Comprobante.Status, cr.Comprobante.Tipo);
                col = 1;
                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.UUID);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.Fecha));
                col = ++col;


                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(cr.Comprobante.TimbreFiscal.FechaTimbrado));
                col = ++col;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, cr.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Status, true));
                col = ++col;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, CFDIUtil.convertTipoComprobante(cr.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(cr.Comprobante.Tipo, true));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Serie);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Comprobante.Folio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.Moneda));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(cr.Comprobante.TipoCambio));
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveProductoServicio);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Descripcion);
                col = ++col;
                // A missing PorCuentaTerceroModel leaves column 12 null.
                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.PorCuentaTerceroModel?.RFC);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.ClaveUnidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Unidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.Cantidad);
                col = ++col;

                _workbookManager.setCellValueBorder(fila, col, cr.Concepto?.NumeroIdentificacion);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.ValorUnitario);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, cr.Concepto?.Importe);
                col = ++col;
                double importeiva = 0.00; string impuestoIVA = "IVA"; double importecIVA = 0.16;
                double basegravable = 0.00, importeFinal = 0.00; double? subTotal = cr.Concepto?.Importe;


                if (cr.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impuestoTrasladados = cr.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestoTrasladados.Count() > 0)
                    {
                        foreach (var Tras in impuestoTrasladados)
                        {
                            // Only entries whose trimmed, lowercased factor is exento are skipped.
                            if (Tras.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeiva += Tras.Importe;
                            }

                        }
                    }
                    // Example: one traslado of 4.80 with factor Tasa gives importeiva 4.80 and a
                    // base of 4.80 / 0.16, which is 30.00 up to double rounding.
                    basegravable = importeiva / importecIVA;
                }
                // A null Concepto counts as 0. For example, 4.80 + 30.00 = 34.80.
                importeFinal = importeiva + subTotal.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, col, importeiva);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, impuestoIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importecIVA);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, basegravable);
                col = ++col;

                _workbookManager.setCellValueBorderNumber(fila, col, importeFinal);
                col = ++col;
                _workbookManager.setCellValueBorderNumber(fila, col, "TUA");
                col = ++col;
                _workbookManager.setCellValueBorderNumber(fila, col, cr?.AerolineaModel?.TUA);
                col = ++col;

                this.fila = ++this.fila;
                index = ++index;
                // Progress is logged at the 52nd record, then every 51 records after it.
                if (forceFlush > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " +
                        " - total: " + total.ToString() + " - " + totalRegistros.ToString());
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | " + Environment.NewLine +
                        "total: " + total.ToString() + " - " + totalRegistros.ToString(), TipoLog.LOG_INFO);
                    forceFlush = 0;
                }
                forceFlush = ++forceFlush;
                total++;
            }
            // Logged once the loop ends, also for an empty sequence.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
    }
}
