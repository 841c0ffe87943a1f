/*
 * Fills four consecutive row blocks of a spreadsheet report, one per product/service key
 * (90111501, 80141628, 90121502, 78111502), each from its own sequence of parameter rows. Every
 * method first logs the row count, re-sorts its sequence by Comprobante.Fecha newest first, and
 * then writes one spreadsheet row per element. Each row holds the same 18 comprobante and concepto
 * columns, followed by tax columns worked out from the concept's transferred taxes. The tax
 * columns differ per key, and the 78111502 block also adds an airline TUA pair. All four methods
 * share the fila row cursor and _workbookManager, so calling them one after another stacks their
 * blocks vertically in the order they are called.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado;
using Reporteador.src.Utils;
using System;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter ,IDisposable
    {
        /// <summary>
        /// Writes the 90111501 block: it alternates the BGcOLOR shade whenever the UUID changes and
        /// ends each row with six tax columns, including an amount-without-IVA figure. This is the
        /// only one of the four methods that wraps the tax part in a try/catch.
        /// </summary>
        private void createBody90111501()
        {
            // Moves the shared cursor down one row before writing, so the first data row lands
            // just below wherever the previous writer left fila.
            fila++;

            int columna = 1;
            int count = 1;

            int test = 0;
            string uuid = "";

            int rengloncont = 0;
            int cont = 0;
            int countAll = 0;

            #region Logs
            // Count() enumerates the unsorted sequence once here, only to feed the log messages;
            // the foreach below enumerates the sorted sequence again.
            countAll = _body90111501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 90111501 | " + countAll.ToString(), TipoLog.LOG_CONSOLE);
            LoggerService.LogInfo("Reporte de conceptos | clave 90111501 | " + countAll.ToString(), TipoLog.LOG_INFO);
            #endregion

            // The field itself is replaced by the descending-by-Fecha query, so any later reader
            // of _body90111501 sees that order too.
            _body90111501 = _body90111501.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave90111501 row in _body90111501)
            {
                // uuid starts empty, so the first row always counts as a new comprobante; after
                // that, only a change from the previous row's UUID triggers this branch.
                if (uuid != row.Comprobante.UUID)
                {
                    uuid = row.Comprobante.UUID;
                    test++;
                    // Flips BGcOLOR between the two shades each time a new UUID appears; any
                    // current value other than the blue one switches to blue, so the very first
                    // row gets blue unless BGcOLOR was already blue.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                // Called for every row with the current row number, status and type, before any
                // cell of that row is written.
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                #region Datos de comprobante
                // Fixed column layout: 1 UUID, 2 Fecha, 3 FechaTimbrado, 4 Status, 5 Tipo, 6
                // Serie, 7 Folio, 8 Moneda, 9 TipoCambio, 10 to 18 concept data; reordering these
                // calls shifts every later column.
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                // The Status cell gets black text on a background chosen by BGColorStatus from the
                // status value itself.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, row.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true));

                columna++;
                // The displayed text comes from TipoComprobante, but the background colour is
                // chosen from the separate Tipo field.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio));

                columna++;
                // The concept cells use ?. so a row whose Concepto is null passes null to the
                // setter instead of throwing here.
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.NumeroIdentificacion);

                columna++;
                // ValorUnitario and Importe go through the numeric setter, unlike the text cells
                // before them.
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.Importe);

                // After this increment columna is 19, the first tax column.
                columna++;
                #endregion

                #region Impuestos 
                // Exceptions from the tax calculation and from writing the tax cells are caught
                // below only so they can be rethrown.
                try
                {
                    double Traslado = 0;
                    string ImpTraslado = "IVA";
                    double decimalIVA = .16;// sirve para obtener el valor de imp sin IVA

                    double ImporteSinIVA;
                    double totalIVA = 0;
                    double porcentajeIVA;
                    double SubTotal;
                    #region Impuestos
                    // Traslado stays 0 and totalIVA stays 0 when Concepto or its transferred-tax
                    // list is null.
                    if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                    {
                        var ConceptoImpuestosTrasladados = row.Concepto.ConceptoImpuestosTrasladados;
                        if (ConceptoImpuestosTrasladados.Count() > 0)
                        {
                            foreach (ConceptoImpuestoTrasladadoModel traslado in ConceptoImpuestosTrasladados)
                            {
                                // Every transferred tax whose TipoFactor, trimmed and lower-cased,
                                // is anything but "exento" adds its Importe to Traslado; exempt
                                // entries are skipped.
                                if (traslado.TipoFactor.Trim().ToLower() != "exento")
                                {
                                    Traslado += traslado.Importe;
                                }
                            }
                        }
                        // Divides the summed tax by 0.16, e.g. Traslado 16 gives totalIVA 100;
                        // this runs even for an empty list, giving 0.
                        totalIVA = Traslado / decimalIVA;
                    }
                    #endregion
                    // Reads Concepto.Importe without ?., e.g. Importe 116 with totalIVA 100 gives
                    // ImporteSinIVA 16; with no taxes, totalIVA is 0 and the whole Importe is
                    // kept.
                    ImporteSinIVA = row.Concepto.Importe - totalIVA;
                    if (totalIVA != 0)
                    {
                        porcentajeIVA = Convert.ToInt32((ImporteSinIVA / totalIVA) * 100);
                    }
                    // Continuing the example: 16 + 100 + 16 gives SubTotal 132.
                    SubTotal = Traslado + totalIVA + ImporteSinIVA;
                    // Writes six tax cells in columns 19 to 24: Traslado, the text "IVA", 0.16,
                    // totalIVA, ImporteSinIVA, SubTotal.
                    _workbookManager.setCellValueBorderNumber(fila, columna, Traslado);
                    columna++;
                    // The text "IVA" goes through the numeric setter, like the numbers around it.
                    _workbookManager.setCellValueBorderNumber(fila, columna, ImpTraslado);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, decimalIVA);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, totalIVA);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, ImporteSinIVA);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, SubTotal);
                    columna++;

                    // fila moves down after each written row, so when the method returns it points
                    // at the row after the last one written.
                    fila++;
                    count++;
                    // rengloncont is checked before it is incremented, so the first progress
                    // message comes on the 52nd row with cont 51, then every 51 rows after that
                    // (cont 102, 153, …).
                    if (rengloncont > 50)
                    {
                        LoggerService.LogInfo("Generando el reporte | clave 90111501 | - total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_CONSOLE);
                        LoggerService.LogInfo("Generando el reporte | clave 90111501 |" + Environment.NewLine + "total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_INFO);
                        rengloncont = 0;
                    }
                    rengloncont++;
                    cont++;
                }
                catch (Exception) 
                {
                    string test3 = row.Comprobante.UUID;
                    // throw; rethrows the original exception with its stack, ending the loop, so
                    // no later rows of this block are written.
                    throw;
                }
                #endregion


            }
            // The completion message goes only to the console log, and its text is the same in all
            // four methods.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_CONSOLE);
        }

        /// <summary>
        /// Writes the 80141628 block with the same 18 leading columns as the 90111501 block but
        /// only five tax columns, no amount-without-IVA figure and no try/catch. BGcOLOR is never
        /// changed here, so it keeps whatever value the earlier code left.
        /// </summary>
        private void createBody80141628()
        {
            // Same cursor step as in the other blocks: the first row lands one below where fila
            // was left.
            fila++;
            int columna = 1;
            int count = 1;

            int test = 0;
            string uuid = "";

            int rengloncont = 0;
            int cont = 0;
            int countAll = 0;
            #region Logs
            countAll = _body80141628.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 80141628 | " + countAll.ToString(), TipoLog.LOG_CONSOLE);
            LoggerService.LogInfo("Reporte de conceptos | clave 80141628 | " + countAll.ToString(), TipoLog.LOG_INFO);
            #endregion

            // Reassigns _body80141628 to the Fecha-descending query after counting it, just as the
            // other blocks do.
            _body80141628 = _body80141628.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var row in _body80141628)
            {
                // The UUID is tracked here, but unlike the 90111501 and 78111502 blocks, a change
                // has no visible effect.
                if (uuid != row.Comprobante.UUID)
                {
                    uuid = row.Comprobante.UUID; 
                    test++;
                }
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                #region Datos de comprobante
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, row.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.NumeroIdentificacion);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.Importe);

                columna++;
                #endregion

                #region Impuestos 
                // Same tax rule as the other blocks: sum the non-"exento" transferred amounts into
                // Traslado, then divide by 0.16.
                double Traslado = 0;
                string ImpTraslado = "IVA";
                double decimalIVA = .16;// sirve para obtener el valor de imp sin IVA

                double totalIVA = 0;
                double SubTotal;
                #region Impuestos
                if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var ConceptoImpuestosTrasladados = row.Concepto.ConceptoImpuestosTrasladados;
                    if (ConceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (var traslado in ConceptoImpuestosTrasladados)
                        {
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                Traslado += traslado.Importe;
                            }
                        }
                    }
                    // For example, Traslado 8 gives totalIVA 50; a null Concepto or tax list
                    // leaves both at 0.
                    totalIVA = Traslado / decimalIVA;
                }
                #endregion
                // SubTotal here is just Traslado plus totalIVA, e.g. 16 + 100 gives 116; the
                // concept Importe does not enter it.
                SubTotal = Traslado + totalIVA;

                // Five tax cells in columns 19 to 23: Traslado, "IVA", 0.16, totalIVA, SubTotal.
                _workbookManager.setCellValueBorderNumber(fila, columna, Traslado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, ImpTraslado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, decimalIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, totalIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, SubTotal);
                columna++;
                #endregion

                fila++;
                count++;
                // Same cadence as the other blocks: first progress log on the 52nd row with cont
                // 51, then every 51 rows.
                if (rengloncont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 80141628 | - total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_CONSOLE);
                    LoggerService.LogInfo("Generando el reporte | clave 80141628 |" + Environment.NewLine + "total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_INFO);
                    rengloncont = 0;
                }
                rengloncont++;
                cont++;

            }
            // Console-only completion message, identical to the other blocks.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_CONSOLE);
        }

        /// <summary>
        /// Writes the 90121502 block with the same steps as the 80141628 block: 18 leading columns,
        /// five tax columns, and no shade toggling.
        /// </summary>
        private void createBody90121502()
        {
            fila++;
            int columna = 1;
            int count = 1;

            int test = 0;
            string uuid = "";

            int rengloncont = 0;
            int cont = 0;
            int countAll = 0;

            #region Logs
            // Row count taken before sorting, used only for the log lines.
            countAll = _body90121502.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 90121502 | " + countAll.ToString(), TipoLog.LOG_CONSOLE);
            LoggerService.LogInfo("Reporte de conceptos | clave 90121502 | " + countAll.ToString(), TipoLog.LOG_INFO);
            #endregion

            // The field now holds the sorted query, newest Fecha first.
            _body90121502 = _body90121502.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var row in _body90121502)
            {
                if (uuid != row.Comprobante.UUID)
                {
                    uuid = row.Comprobante.UUID;
                    test++;
                }
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                #region Datos de comprobante
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, row.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.NumeroIdentificacion);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.Importe);

                columna++;
                #endregion

                #region Impuestos 
                double Traslado = 0;
                string ImpTraslado = "IVA";
                double decimalIVA = .16;// sirve para obtener el valor de imp sin IVA
                double totalIVA = 0;
                double SubTotal;
                #region Impuestos
                // A missing Concepto or tax list skips the sum, so every tax cell below shows 0
                // except the fixed "IVA" and 0.16 cells.
                if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var ConceptoImpuestosTrasladados = row.Concepto.ConceptoImpuestosTrasladados;
                    if (ConceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (var traslado in ConceptoImpuestosTrasladados)
                        {
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                Traslado += traslado.Importe;
                            }
                        }
                    }
                    totalIVA = Traslado / decimalIVA;
                }
                #endregion
                // For example, two taxable traslados of 10 and 6 give Traslado 16, totalIVA 100
                // and SubTotal 116.
                SubTotal = Traslado + totalIVA;

                // Columns 19 to 23, in the same order as the 80141628 block.
                _workbookManager.setCellValueBorderNumber(fila, columna, Traslado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, ImpTraslado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, decimalIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, totalIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, SubTotal);
                columna++;

                #endregion

                fila++;
                count++;
                // Progress logging: cont 51 on the 52nd row, then every 51 rows.
                if (rengloncont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 90121502 | - total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_CONSOLE);
                    LoggerService.LogInfo("Generando el reporte | clave 90121502 |" + Environment.NewLine + "total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_INFO);
                    rengloncont = 0;
                }
                rengloncont++;
                cont++;

            }
            // Console-only completion message.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_CONSOLE);
        }

        /// <summary>
        /// Writes the 78111502 block: it alternates the BGcOLOR shade per UUID like the 90111501
        /// block, builds SubTotal from the concept Importe instead of totalIVA, and appends a "TUA"
        /// label plus the airline TUA value.
        /// </summary>
        private void createBody78111502()
        {
            fila++;
            int columna = 1;
            int count = 1;

            int test = 0;
            string uuid = "";

            int rengloncont = 0;
            int cont = 0;
            int countAll = 0;

            #region Logs
            // Counts the unsorted rows for the start log before the sequence is re-sorted.
            countAll = _body78111502.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + countAll.ToString(), TipoLog.LOG_CONSOLE);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + countAll.ToString(), TipoLog.LOG_INFO);
            #endregion

            // Replaces the field with the Fecha-descending query.
            _body78111502 = _body78111502.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var row in _body78111502)
            {
                // uuid starts empty, so the first row always flips the shade once.
                if (uuid != row.Comprobante.UUID)
                {
                    uuid = row.Comprobante.UUID;
                    test++;
                    // Same two-shade toggle as in the 90111501 block, keyed on a UUID change from
                    // the previous row.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                #region Datos de comprobante
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, row.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, row.Concepto?.NumeroIdentificacion);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, row.Concepto?.Importe);

                columna++;
                #endregion

                #region Impuestos 
                double Traslado = 0;
                string ImpTraslado = "IVA";
                double decimalIVA = .16;// sirve para obtener el valor de imp sin IVA
                double totalIVA = 0;
                double SubTotal;
                // Captured as a nullable value, null when Concepto is null, and then counted as 0
                // below.
                var Importe = row.Concepto?.Importe;

                #region Impuestos
                // Sums the Importe of each transferred tax whose TipoFactor is not "exento",
                // leaving Traslado 0 when the list or Concepto is null.
                if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var ConceptoImpuestosTrasladados = row.Concepto.ConceptoImpuestosTrasladados;
                    if (ConceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (var traslado in ConceptoImpuestosTrasladados)
                        {
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                Traslado += traslado.Importe;
                            }
                        }
                    }
                    // totalIVA is still derived and written to column 22, but it does not feed
                    // SubTotal in this block.
                    totalIVA = (Traslado / decimalIVA);
                }
                #endregion
                // For example, Importe 100 with Traslado 16 gives SubTotal 116.
                SubTotal = Traslado + Importe.GetValueOrDefault();

                // Five tax cells in columns 19 to 23, the same order as the other blocks.
                _workbookManager.setCellValueBorderNumber(fila, columna, Traslado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, ImpTraslado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, decimalIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, totalIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, SubTotal);
                columna++;


                // Column 24 holds the fixed label "TUA", written through the numeric setter.
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                // Column 25 holds the TUA value; the ?. chain passes null when AerolineaModel is
                // null, so this block's rows are two columns wider than the 80141628 and 90121502
                // rows.
                _workbookManager.setCellValueBorderNumber(fila, columna, row?.AerolineaModel?.TUA);
                columna++;

                #endregion

                fila++;
                count++;
                // Same progress cadence: the first log comes on the 52nd row with cont 51, then
                // every 51 rows.
                if (rengloncont > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_CONSOLE);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + cont.ToString() + " - " + countAll.ToString(), TipoLog.LOG_INFO);
                    rengloncont = 0;
                }
                rengloncont++;
                cont++;
            }
            // Console-only completion message, same text as the other three blocks.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_CONSOLE);
        }
    
    }
}
