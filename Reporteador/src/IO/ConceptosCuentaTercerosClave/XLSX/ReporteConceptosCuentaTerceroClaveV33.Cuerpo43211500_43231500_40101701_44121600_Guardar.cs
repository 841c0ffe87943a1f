/*
 * Fills the data rows of an Excel concepts report, saves the workbook and releases what the report
 * holds. Each of the four createBody methods sorts its own row set by Comprobante.Fecha, newest
 * first, and writes one 25-column row per item through _workbookManager, including tax columns
 * derived from the concept's transferred taxes. The methods share the row cursor fila, which each
 * call advances, so calling them one after another stacks their sections down the same sheet. They
 * also share the shading field BGcOLOR, which is never reset between calls. save writes the file
 * to a path, and Dispose, meant to come last, drops row sets, disposes the workbook manager and
 * forces a garbage collection.
 */
using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros.Especializado;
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
        /// Writes one row per item of _body43211500, starting one row below the current fila and
        /// leaving fila on the row after the last one written. Comprobante and
        /// Comprobante.TimbreFiscal are read without null checks, so each item must carry both. A
        /// null Concepto or AerolineaModel only makes the matching cell values null.
        /// </summary>
        private void createBody43211500()
        {
            // Moves past the row fila was left on. On an empty _body43211500 this single step is
            // the only change this method makes to fila.
            fila++;
            int i = 1;
            int j = 1;
            int count = 0;
            string UUID1 = "";
            // cont drives the periodic progress log below, total counts rows already written, and
            // cant holds the full item count that total is logged against.
            int cont = 0;
            int total = 0;
            int cant = 0;

            // cant is taken before sorting. Sorting does not change the number of items, so it
            // stays valid as the denominator for the progress lines.
            cant = _body43211500.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            // The sorted query replaces the field, so later readers of _body43211500 also see the
            // newest-first order. OrderByDescending is stable, so items with an equal Fecha keep
            // their incoming order.
            _body43211500 = _body43211500.OrderByDescending(x => x.Comprobante.Fecha); ;
            foreach (ParametrosConceptosClave43211500 resultado in _body43211500)
            {
                // The shade flips only when the UUID differs from the previous row's, so
                // consecutive rows of one comprobante share a shade. For example, UUIDs A, A, B
                // give a flip, no flip, then a flip.
                if (UUID1 != resultado.Comprobante.UUID)
                {
                    UUID1 = resultado.Comprobante.UUID;
                    count = count + 1;
                    // Toggles between the two RGB values. Any other current value, such as the
                    // field's value before the first toggle, falls to the else branch and becomes
                    // (192, 211, 255).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Gives the whole sheet row a solid white fill before any of its cells are
                // written. The Status and Tipo cells written next get their own background
                // colours.
                BGColor(fila, resultado.Comprobante.Status, resultado.Comprobante.Tipo);
                // The column index restarts at 1 for every row, and each write is followed by i++.
                // This yields 25 columns in a fixed order, with UUID in 1, concept Importe in 18
                // and the TUA value in 25, which must line up with the report's header.
                i = 1;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.UUID);
                i++;
                // Both the issue date and the stamp date go through dateFormatMXNullToDateTime.
                // TimbreFiscal is dereferenced directly, so a comprobante without it cannot be
                // written.
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.Fecha));
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                // The Status cell gets black text on a background that BGColorStatus picks from
                // the status value itself.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                     resultado.Comprobante.Status,
                    System.Drawing.Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Status, true));
                i++;
                // This column shows the converted TipoComprobante text but takes its colour from
                // Comprobante.Tipo, which is a different field.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                    CFDIUtil.convertTipoComprobante(resultado.Comprobante.TipoComprobante),
                    Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Tipo, true));

                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Folio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.Moneda));
                i++;
                // TipoCambio goes through the same convertMoneda call as Moneda in the column
                // before it.
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.TipoCambio));
                i++;
                // From here on, concept fields use ?., so a row without a Concepto still gets all
                // its comprobante columns and passes null for the concept ones.
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Descripcion);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Unidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.NumeroIdentificacion);
                i++;
                // The unit value and Importe use the numeric setter, unlike the text columns
                // before them.
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.Importe);
                i++;

                // The tax figures restart at zero for every row. Tasa is fixed at 0.16 and
                // ImpuestoType at "IVA" whatever taxes the concept actually lists.
                Double totalImpuestosTrasladados = 0.00;
                String ImpuestoType = "IVA";
                Double Tasa =  0.16;
                Double ImpuestoAntecedente = 0.00;
                Double ImporteAntecedente = 0.00;
                // Kept nullable so that a missing Concepto or Importe stays distinguishable until
                // GetValueOrDefault turns it into 0 below.
                Double? importeTotalConcepto = resultado.Concepto?.Importe;
                // With no Concepto or no tax list, both totalImpuestosTrasladados and
                // ImpuestoAntecedente stay at 0.00.
                if (resultado.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = resultado.Concepto.ConceptoImpuestosTrasladados;
                    // An empty list also gives zero: the loop is skipped and 0 / 0.16 is 0.
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item in impuesto)
                        {
                            // Only non-exempt entries are summed. The test trims and lowercases,
                            // so "Exento" and " EXENTO " are both skipped, and TipoFactor must be
                            // non-null. For example, an entry of 16.00 and an exempt entry of 5.00
                            // sum to 16.00.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                                totalImpuestosTrasladados = totalImpuestosTrasladados + item.Importe;
                        }
                    }

                    // Divides the summed tax by the fixed rate to get a base amount: 16.00 / 0.16
                    // = 100.00. This is double arithmetic, so some results may carry
                    // floating-point rounding.
                    ImpuestoAntecedente = totalImpuestosTrasladados / Tasa;
                }

                // A missing Concepto or Importe counts as 0. For
                // example, an Importe of 100.00 plus 16.00 of tax gives 116.00.
                ImporteAntecedente = totalImpuestosTrasladados + importeTotalConcepto.GetValueOrDefault();


                // Columns 19 to 23 hold, in order: the summed tax, the literal "IVA", the rate
                // 0.16, the derived base, and the importe plus tax.
                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuestosTrasladados);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoType);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, Tasa);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoAntecedente);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImporteAntecedente);
                i++;
                // Column 24 holds the literal label "TUA" and column 25 holds AerolineaModel's TUA
                // value, which is null when AerolineaModel is missing.
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado?.AerolineaModel?.TUA);
                i++;
                // Leaves fila on the next free row. A following createBody call adds one more
                // before writing.
                fila++;
                j++;

                // cont is checked before it is incremented, so the first progress line comes on
                // the 52nd row with total 51. After the reset, a line comes every 51 rows, at rows
                // 103, 154 and so on.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++;
                total++;
            }

            // Logged once per call, after the loop, even when the set was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Uses the same row layout, shading rule and tax derivation as createBody43211500, applied
        /// to _body43231500. Only the source field and the item type differ, so a column change
        /// must be made in every createBody method to keep the sections aligned.
        /// </summary>
        private void createBody43231500()
        {
            // Steps one row past wherever the previous section or header left fila.
            fila++;
            int i = 1;
            int j = 1;
            int count = 0;
            string UUID1 = "";
            int cont = 0;
            int total = 0;
            int cant = 0;

            // Counted before sorting, as in the other createBody methods, for the progress lines.
            cant = _body43231500.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            // Newest Fecha first. The ordered query replaces the field.
            _body43231500 = _body43231500.OrderByDescending(x => x.Comprobante.Fecha); ;
            foreach (ParametrosConceptosClave43231500 resultado in _body43231500)
            {
                // BGcOLOR carries over from any earlier section, so this section's first shade
                // depends on where the previous one ended.
                if (UUID1 != resultado.Comprobante.UUID)
                {
                    UUID1 = resultado.Comprobante.UUID;
                    count = count + 1;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Whole-row white fill first, then the cells.
                BGColor(fila, resultado.Comprobante.Status, resultado.Comprobante.Tipo);
                i = 1;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.UUID);
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.Fecha));
                i++;
                // TimbreFiscal must be present, as the access has no ?..
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                     resultado.Comprobante.Status,
                    System.Drawing.Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Status, true));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                    CFDIUtil.convertTipoComprobante(resultado.Comprobante.TipoComprobante),
                    Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Tipo, true));

                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Folio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.Moneda));
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.TipoCambio));
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Descripcion);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Unidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.NumeroIdentificacion);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.Importe);
                i++;

                Double totalImpuestosTrasladados = 0.00;
                String ImpuestoType = "IVA";
                Double Tasa = 0.16;
                Double ImpuestoAntecedente = 0.00;
                Double ImporteAntecedente = 0.00;
                Double? importeTotalConcepto = resultado.Concepto?.Importe;
                // Example: a single 8.00 non-exempt tax gives totalImpuestosTrasladados 8.00 and
                // ImpuestoAntecedente 8.00 / 0.16 = 50.00.
                if (resultado.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = resultado.Concepto.ConceptoImpuestosTrasladados;
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item in impuesto)
                        {
                            // Exempt entries, matched case- and space-insensitively, add nothing.
                            // TipoFactor must be non-null.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                                totalImpuestosTrasladados = totalImpuestosTrasladados + item.Importe;
                        }
                    }

                    ImpuestoAntecedente = totalImpuestosTrasladados / Tasa;
                }

                // A null Concepto or Importe counts as 0. For example, 50.00 + 8.00 gives 58.00.
                ImporteAntecedente = totalImpuestosTrasladados + importeTotalConcepto.GetValueOrDefault();


                // Derived tax columns 19 to 23, in the same order as the other sections.
                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuestosTrasladados);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoType);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, Tasa);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoAntecedente);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImporteAntecedente);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                // A null AerolineaModel gives a null TUA cell.
                _workbookManager.setCellValueBorderNumber(fila, i, resultado?.AerolineaModel?.TUA);
                i++;
                // fila ends one row past this item.
                fila++;
                j++;

                // Progress lines start at row 52 and then come every 51 rows.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++;
                total++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes the _body40101701 section with the same 25-column layout and tax derivation as
        /// the other createBody methods, advancing the shared fila.
        /// </summary>
        private void createBody40101701()
        {
            // Skips past the current row before the first item; with no items, fila still moves by
            // one.
            fila++;
            int i = 1;
            int j = 1;
            int count = 0;
            string UUID1 = "";
            int cont = 0;
            int total = 0;
            int cant = 0;

            cant = _body40101701.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            // Sorted newest first. Items with equal Fecha keep their incoming order.
            _body40101701 = _body40101701.OrderByDescending(x => x.Comprobante.Fecha); ;
            foreach (ParametrosConceptosClave40101701 resultado in _body40101701)
            {
                // The shade changes only when the UUID changes from the previous row.
                if (UUID1 != resultado.Comprobante.UUID)
                {
                    UUID1 = resultado.Comprobante.UUID;
                    count = count + 1;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Solid white row fill, then per-cell colours for Status and Tipo.
                BGColor(fila, resultado.Comprobante.Status, resultado.Comprobante.Tipo);
                i = 1;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.UUID);
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.Fecha));
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                     resultado.Comprobante.Status,
                    System.Drawing.Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Status, true));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                    CFDIUtil.convertTipoComprobante(resultado.Comprobante.TipoComprobante),
                    Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Tipo, true));

                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Folio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.Moneda));
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.TipoCambio));
                i++;
                // Concept columns tolerate a null Concepto through ?..
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Descripcion);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Unidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.NumeroIdentificacion);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.Importe);
                i++;

                Double totalImpuestosTrasladados = 0.00;
                String ImpuestoType = "IVA";
                Double Tasa = 0.16;
                Double ImpuestoAntecedente = 0.00;
                Double ImporteAntecedente = 0.00;
                // Example: 32.00 of non-exempt tax gives a base of 32.00 / 0.16 = 200.00 in column
                // 22.
                Double? importeTotalConcepto = resultado.Concepto?.Importe;
                if (resultado.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = resultado.Concepto.ConceptoImpuestosTrasladados;
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item in impuesto)
                        {
                            // Trimmed, lowercase comparison. Only non-exempt amounts are added.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                                totalImpuestosTrasladados = totalImpuestosTrasladados + item.Importe;
                        }
                    }

                    ImpuestoAntecedente = totalImpuestosTrasladados / Tasa;
                }

                // A null Importe counts as 0. For example, 200.00 + 32.00 = 232.00.
                ImporteAntecedente = totalImpuestosTrasladados + importeTotalConcepto.GetValueOrDefault();


                // Columns 19 to 23, matching the other sections.
                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuestosTrasladados);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoType);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, Tasa);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoAntecedente);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImporteAntecedente);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado?.AerolineaModel?.TUA);
                i++;
                // fila ends on the next free row.
                fila++;
                j++;

                // Progress is logged first at row 52, then every 51 rows, with total being the
                // number of rows already written.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++;
                total++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes the _body44121600 section exactly as the other createBody methods do: sort newest
        /// first, shade per UUID change, 25 columns, derived tax values, and fila advanced past the
        /// section.
        /// </summary>
        private void createBody44121600()
        {
            // Starts one row below the current fila.
            fila++;
            int i = 1;
            int j = 1;
            int count = 0;
            string UUID1 = "";
            int cont = 0;
            int total = 0;
            int cant = 0;

            cant = _body44121600.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            // The ordered query replaces the field.
            _body44121600 = _body44121600.OrderByDescending(x => x.Comprobante.Fecha); ;
            foreach (ParametrosConceptosClave44121600 resultado in _body44121600)
            {
                // Rows of one UUID that sit next to each other keep one shade.
                if (UUID1 != resultado.Comprobante.UUID)
                {
                    UUID1 = resultado.Comprobante.UUID;
                    count = count + 1;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // White solid fill for the whole row before its cells.
                BGColor(fila, resultado.Comprobante.Status, resultado.Comprobante.Tipo);
                i = 1;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.UUID);
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.Fecha));
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(resultado.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                     resultado.Comprobante.Status,
                    System.Drawing.Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Status, true));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i,
                    CFDIUtil.convertTipoComprobante(resultado.Comprobante.TipoComprobante),
                    Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(resultado.Comprobante.Tipo, true));

                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Comprobante.Folio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.Moneda));
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(resultado.Comprobante.TipoCambio));
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Descripcion);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Unidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, resultado.Concepto?.NumeroIdentificacion);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado.Concepto?.Importe);
                i++;

                Double totalImpuestosTrasladados = 0.00;
                String ImpuestoType = "IVA";
                Double Tasa = 0.16;
                Double ImpuestoAntecedente = 0.00;
                Double ImporteAntecedente = 0.00;
                // Null when Concepto or its Importe is missing; it counts as 0 only in the sum
                // below.
                Double? importeTotalConcepto = resultado.Concepto?.Importe;
                if (resultado.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuesto = resultado.Concepto.ConceptoImpuestosTrasladados;
                    if (impuesto.Count() > 0)
                    {
                        foreach (var item in impuesto)
                        {
                            // Entries whose TipoFactor reads "exento" after trimming and
                            // lowercasing are left out.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                                totalImpuestosTrasladados = totalImpuestosTrasladados + item.Importe;
                        }
                    }

                    // Example: 4.80 of tax divided by 0.16 gives about 30.00, subject to double
                    // rounding.
                    ImpuestoAntecedente = totalImpuestosTrasladados / Tasa;
                }

                // A missing Importe counts as 0. For example, 30.00 + 4.80 = 34.80.
                ImporteAntecedente = totalImpuestosTrasladados + importeTotalConcepto.GetValueOrDefault();


                // Tax columns 19 to 23.
                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuestosTrasladados);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoType);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, Tasa);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImpuestoAntecedente);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, ImporteAntecedente);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, resultado?.AerolineaModel?.TUA);
                i++;
                // Moves to the next free row.
                fila++;
                j++;

                // Progress is logged at row 52, then every 51 rows.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + cant.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++;
                total++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Paints row number row of the current worksheet with a solid white fill. The fill is
        /// white whatever status and tipo hold. Each createBody method calls it once per data row
        /// before writing that row's cells.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // EPPlus needs a fill pattern set before it accepts a background colour, hence this
            // order.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.White);
        }
        /// <summary>
        /// Writes the workbook to path and returns this so calls can be chained. A failure is
        /// caught and only its message is logged, and this is returned in either case, so the
        /// caller cannot tell from the return value whether the file was written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // Reached only when the save call returned without throwing.
                LoggerService.LogInfo("Guardando el reporte: " + path, Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos terceros 3.3 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return this;
        }
        /// <summary>
        /// Releases the report: the _body78111502, _body80141628 and _body90111501 fields end up
        /// null and _workbookManager is disposed. It then waits for pending finalizers and forces a
        /// collection of generations 0 through 2. ToList runs on each field before it is nulled, so
        /// the fields must still be non-null. Dispose must therefore run once, after save.
        /// </summary>
        public void Dispose()
        {
            _body78111502.ToList().Clear();
            _body78111502 = null;
            _body80141628.ToList().Clear();
            _body80141628 = null;
            _body90111501.ToList().Clear();
            _body90111501 = null;
            _workbookManager.Dispose();
            // Waiting first lets finalizers already queued finish before the full collection that
            // follows.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
