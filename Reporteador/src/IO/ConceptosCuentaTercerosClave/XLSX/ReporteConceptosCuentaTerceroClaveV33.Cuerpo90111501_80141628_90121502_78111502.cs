/*
 * Writes the detail rows of a worksheet report, one row per concept item, for four separate item
 * collections held by the partial class, one method per collection. Each method logs the
 * collection size, replaces the collection field with a query ordered by Comprobante.Fecha from
 * newest to oldest, and walks it, writing cells left to right through _workbookManager at the row
 * held in the shared fila cursor. The first eighteen columns carry the same voucher and concept
 * fields in every method. The trailing columns hold tax figures derived from the concept's
 * non-exempt transferred tax amounts, and their count and formulas differ per method. Because fila
 * is advanced as rows are written, these methods and any other writers of the class produce rows
 * in the order they are called, and two of the methods also flip the shared BGcOLOR field whenever
 * the UUID changes between neighbouring rows.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado;
using Reporteador.src.Utils;
using System;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Writes one row per element of _body90111501, newest Fecha first, with 24 columns: 18
        /// shared voucher and concept columns followed by six tax columns. On return fila points
        /// one row past the last written row. With an empty collection the only effect on fila is
        /// the initial increment.
        /// </summary>
        private void createBody90111501()
        {
            // Moves the cursor off the row it held on entry, so the first item lands on the
            // following row.
            fila++;

            int columna = 1;
            int contador = 1;
            int checarIguales = 0;
            // Holds the UUID of the previous row so that a change of voucher between neighbouring
            // rows can be detected.
            string checarUUID = "";
            // logger counts rows since the last progress message, loggerActual counts rows
            // finished so far, and loggerTotal holds the collection size used in the messages.
            int logger = 0;
            int loggerActual = 0;
            int loggerTotal = 0;

            // Count() enumerates the collection once on its own, before the loop enumerates it
            // again through the ordered query.
            loggerTotal = _body90111501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 90111501 | " + loggerTotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 90111501 | " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
            // The field itself is replaced, so later readers of _body90111501 also see this order.
            // OrderByDescending is stable, so items with equal Fecha keep their incoming relative
            // order.
            _body90111501 = _body90111501.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave90111501 parametro in _body90111501)
            {
                // Only a change relative to the immediately previous row counts, so rows of one
                // voucher form one group only while they stay adjacent after sorting.
                if (checarUUID != parametro.Comprobante.UUID)
                {
                    checarUUID = parametro.Comprobante.UUID;
                    checarIguales++;

                    // Alternates BGcOLOR at each new UUID: the first color switches to the second,
                    // and any other value becomes the first. Example: UUIDs A, A, B with BGcOLOR
                    // starting at neither color give first, first, second.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called once per row with the current row, status and type, after BGcOLOR has
                // been settled for this row.
                BGColor(fila, parametro.Comprobante.Status, parametro.Comprobante.Tipo);

                // Reset to 1 for every row. The increments below fix each field's column position,
                // so adding or removing a write shifts every later column by one.
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.Fecha));

                columna++;
                // Comprobante and TimbreFiscal are dereferenced without ?., so both must be
                // non-null or this row throws.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                // Status and voucher-type cells get black text and a background from
                // BGColorStatus. The type cell shows the converted TipoComprobante, but its color
                // is chosen from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, parametro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Status, true));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(parametro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Tipo, true));
                // The increment sits after the write here, which still places Serie at column 6.
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.TipoCambio));

                columna++;
                // Concept fields use ?., so an item with no Concepto writes null into columns 10
                // to 18 instead of throwing. The RFC also tolerates a missing
                // PorCuentaTerceroModel.
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.NumeroIdentificacion);

                columna++;
                // Unit value and amount go through the numeric setter, unlike the text-style
                // writes before them.
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.Importe);

                // The catch rethrows with throw;, which keeps the original stack trace. An
                // exception here leaves this row's tax cells partly or wholly unwritten and ends
                // the method, so later items get no rows.
                try
                {
                    double sumaImportes = 0;
                    string TipoTrasladado = "IVA";
                    // Fixed 16% rate used to back-calculate a base from the tax amounts. It is not
                    // read from the traslados.
                    double porcentaje = 0.16;
                    double subTotal = 0;
                    double porcentaje2 = 0;

                    // With no traslados collection, sumaImportes and subTotal both stay 0.
                    if (parametro.Concepto?.ConceptoImpuestosTrasladados != null)
                    {
                        var traslados = parametro.Concepto.ConceptoImpuestosTrasladados;
                        if (traslados.Count() > 0)
                        {
                            foreach (var item in traslados)
                            {
                                // Entries whose TipoFactor, trimmed and lowercased, equals
                                // "exento" are skipped, so " Exento " is skipped too. A null
                                // TipoFactor throws here.
                                if (item.TipoFactor.Trim().ToLower() != "exento")
                                {
                                    sumaImportes += item.Importe;
                                }
                            }
                        }
                        // Base recovered from the tax at 16%. Example: traslados of 16 and 8 plus
                        // one exempt entry give sumaImportes 24 and subTotal 24 / 0.16 = 150. With
                        // an empty collection this yields 0.
                        subTotal = sumaImportes / porcentaje;
                    }

                    // The part of the concept amount not covered by the derived base. Continuing
                    // the example, Importe 200 gives 200 - 150 = 50. Concepto is dereferenced
                    // without ?. here, so a missing concept throws at this point.
                    var totalImporte = parametro.Concepto.Importe - subTotal;
                    if (subTotal != 0)
                    {
                        porcentaje2 = Convert.ToInt32((totalImporte / subTotal) * 100);
                    }
                    // Because subTotal cancels against totalImporte, this equals sumaImportes +
                    // Importe up to floating-point rounding. The example gives 24 + 150 + 50 =
                    // 224.
                    var total = sumaImportes + subTotal + totalImporte;

                    // Six tax columns, 19 to 24: tax sum, the literal "IVA", the 0.16 rate as a
                    // fraction, derived base, remainder, and total. The type and rate are the same
                    // on every row, whatever the traslados hold.
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, sumaImportes);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, TipoTrasladado);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, porcentaje);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, subTotal);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, totalImporte);
                    columna++;
                    _workbookManager.setCellValueBorderNumber(fila, columna, total);
                }
                catch (Exception)
                {

                    throw;
                }



                // The shared row cursor advances only after all cells are written, so a row that
                // throws leaves fila pointing at it.
                fila++;
                contador++;

                // logger is tested before it is incremented. The first progress message comes
                // while writing the 52nd row and reports loggerActual as 51. After the reset, each
                // further message comes 51 rows later.
                if (logger > 50)
                {
                    // Each progress message goes through both LogInfo overloads, like the count
                    // logged before the loop.
                    LoggerService.LogInfo("Generando el reporte | clave 90111501 | - total: " + loggerActual.ToString() + " - " + loggerTotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 90111501 |" + Environment.NewLine + "total: " + loggerActual.ToString() + " - " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
                    logger = 0;
                }
                logger++;
                loggerActual++;
            }

            // Logged once per call, even when the collection was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Same ordering, cursor handling and first eighteen columns as createBody90111501, applied
        /// to _body80141628, but with five tax columns and no tax try block. The total is the tax
        /// plus the derived base and does not use the concept's Importe.
        /// </summary>
        private void createBody80141628()
        {
            fila++;

            int columna = 1;
            int contador = 1;
            int checarIguales = 0;
            string checarUUID = "";
            int logger = 0;
            int loggerActual = 0;
            int loggerTotal = 0;

            loggerTotal = _body80141628.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 80141628 | " + loggerTotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 80141628 | " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
            _body80141628 = _body80141628.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave80141628 parametro in _body80141628)
            {
                // The UUID is tracked, but this method leaves BGcOLOR unchanged for every row.
                if (checarUUID != parametro.Comprobante.UUID)
                {
                    checarUUID = parametro.Comprobante.UUID;
                    checarIguales++;
                }

                // BGColor still runs per row, with BGcOLOR as left by earlier code.
                BGColor(fila, parametro.Comprobante.Status, parametro.Comprobante.Tipo);

                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.Fecha));

                columna++;
                // As above, a null Comprobante or TimbreFiscal throws here, while the concept
                // columns below tolerate a null Concepto.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, parametro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Status, true));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(parametro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Tipo, true));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.TipoCambio));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.NumeroIdentificacion);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.Importe);

                // This tax block has no try, so an exception here propagates straight out of the
                // method and fila stays on the failing row.
                double sumaImportes = 0;
                string TipoTrasladado = "IVA";
                double porcentaje = 0.16;
                double subTotal = 0;


                if (parametro.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var traslados = parametro.Concepto.ConceptoImpuestosTrasladados;
                    if (traslados.Count() > 0)
                    {
                        foreach (var item in traslados)
                        {
                            // Same exclusion as before: trimmed, lowercased "exento" entries are
                            // skipped, and a null TipoFactor throws.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                            {
                                sumaImportes += item.Importe;
                            }
                        }
                    }
                    // Same 0.16 back-calculation: a single non-exempt traslado of 16 gives
                    // subTotal 100. With no traslados collection, both values stay 0.
                    subTotal = sumaImportes / porcentaje;
                }

                // Tax plus base; the example gives 16 + 100 = 116, whatever the concept's Importe
                // is.
                var total = sumaImportes + subTotal;

                // Five tax columns, 19 to 23: tax sum, "IVA", 0.16, derived base, and total, with
                // no remainder column.
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, sumaImportes);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TipoTrasladado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, porcentaje);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, subTotal);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);



                // Advances the shared cursor once per written row, so the next writer starts right
                // after this row.
                fila++;
                contador++;

                // Same cadence as in createBody90111501: the first message comes on the 52nd row,
                // then one every 51 rows.
                if (logger > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 80141628 | - total: " + loggerActual.ToString() + " - " + loggerTotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 80141628 |" + Environment.NewLine + "total: " + loggerActual.ToString() + " - " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
                    logger = 0;
                }
                logger++;
                loggerActual++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Identical in layout and formulas to createBody80141628, applied to _body90121502. Only
        /// the collection, element type and log text differ, and BGcOLOR is not changed here
        /// either.
        /// </summary>
        private void createBody90121502()
        {
            fila++;

            int columna = 1;
            int contador = 1;
            int checarIguales = 0;
            string checarUUID = "";
            int logger = 0;
            int loggerActual = 0;
            int loggerTotal = 0;

            loggerTotal = _body90121502.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 90121502 | " + loggerTotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 90121502 | " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
            // Replaces the field with the date-descending query, so later readers of _body90121502
            // see the same order.
            _body90121502 = _body90121502.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave90121502 parametro in _body90121502)
            {
                if (checarUUID != parametro.Comprobante.UUID)
                {
                    checarUUID = parametro.Comprobante.UUID;
                    checarIguales++;
                }

                BGColor(fila, parametro.Comprobante.Status, parametro.Comprobante.Tipo);

                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.Fecha));

                columna++;
                // Comprobante and TimbreFiscal must be non-null here. Concept columns below use ?.
                // and write null for a missing concept.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, parametro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Status, true));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(parametro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Tipo, true));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.TipoCambio));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.NumeroIdentificacion);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.Importe);

                // Tax figures are computed per row with the fixed 0.16 rate, outside any try
                // block.
                double sumaImportes = 0;
                string TipoTrasladado = "IVA";
                double porcentaje = 0.16;
                double subTotal = 0;


                if (parametro.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var traslados = parametro.Concepto.ConceptoImpuestosTrasladados;
                    if (traslados.Count() > 0)
                    {
                        foreach (var item in traslados)
                        {
                            // Trimmed, lowercased "exento" entries are skipped from the sum. A
                            // null TipoFactor throws and ends the method.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                            {
                                sumaImportes += item.Importe;
                            }
                        }
                    }
                    // Base back-calculated at 16%. Traslados of 8 and 4 give sumaImportes 12 and
                    // subTotal 75.
                    subTotal = sumaImportes / porcentaje;
                }

                // Tax plus derived base, so the example gives 12 + 75 = 87.
                var total = sumaImportes + subTotal;

                // Columns 19 to 23 hold tax sum, "IVA", 0.16, base, and total, matching
                // createBody80141628.
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, sumaImportes);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TipoTrasladado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, porcentaje);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, subTotal);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);

                fila++;
                contador++;

                // Progress is logged on the 52nd row and every 51 rows after.
                if (logger > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 90121502 | - total: " + loggerActual.ToString() + " - " + loggerTotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 90121502 |" + Environment.NewLine + "total: " + loggerActual.ToString() + " - " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
                    logger = 0;
                }
                logger++;
                loggerActual++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Same fixed columns and BGcOLOR alternation as createBody90111501, applied to
        /// _body78111502. The total adds the tax to the concept's Importe instead of the derived
        /// base. Two extra columns carry the literal "TUA" and the item's TUA value, giving seven
        /// trailing columns.
        /// </summary>
        private void createBody78111502()
        {
            fila++;

            int columna = 1;
            int contador = 1;
            int checarIguales = 0;
            string checarUUID = "";
            int logger = 0;
            int loggerActual = 0;
            int loggerTotal = 0;

            loggerTotal = _body78111502.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + loggerTotal.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
            _body78111502 = _body78111502.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave78111502 parametro in _body78111502)
            {
                if (checarUUID != parametro.Comprobante.UUID)
                {
                    checarUUID = parametro.Comprobante.UUID;
                    checarIguales++;

                    // Same two-color toggle at each UUID change as in createBody90111501, so
                    // neighbouring vouchers alternate between the two colors.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }



                BGColor(fila, parametro.Comprobante.Status, parametro.Comprobante.Tipo);

                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.UUID);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.Fecha));

                columna++;
                // A null Comprobante or TimbreFiscal throws here, before any concept cell is
                // written.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Comprobante.TimbreFiscal.FechaTimbrado));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, parametro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Status, true));

                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(parametro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(parametro.Comprobante.Tipo, true));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Serie);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Comprobante.Folio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(parametro.Comprobante.TipoCambio));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveProductoServicio);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Descripcion);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.PorCuentaTerceroModel?.RFC);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.ClaveUnidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Unidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.Cantidad);

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, parametro.Concepto?.NumeroIdentificacion);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.ValorUnitario);

                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro.Concepto?.Importe);

                double sumaImportes = 0;
                string TipoTrasladado = "IVA";
                double porcentaje = 0.16;
                double subTotal = 0;
                // Holds the concept's Importe, or null when the item has no Concepto.
                double? BaseComision;

                BaseComision = parametro.Concepto?.Importe;

                if (parametro.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var traslados = parametro.Concepto.ConceptoImpuestosTrasladados;
                    if (traslados.Count() > 0)
                    {
                        foreach (var item in traslados)
                        {
                            // Non-exempt amounts only; the comparison is trimmed and lowercase. A
                            // null TipoFactor throws.
                            if (item.TipoFactor.Trim().ToLower() != "exento")
                            {
                                sumaImportes += item.Importe;
                            }
                        }
                    }
                    // subTotal is still computed and written, but it does not feed total in this
                    // method.
                    subTotal = sumaImportes / porcentaje;
                }

                // GetValueOrDefault turns a null base into 0, so an item without a concept totals
                // just its tax. Example: Importe 500 with a traslado of 80 gives total 580, while
                // subTotal shows 80 / 0.16 = 500.
                var total = sumaImportes + BaseComision.GetValueOrDefault();

                // Columns 19 to 25: tax sum, "IVA", 0.16, derived base, total, the label "TUA",
                // then the TUA value.
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, sumaImportes);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TipoTrasladado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, porcentaje);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, subTotal);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, total);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                columna++;
                // The ?. chain writes null when the item has no AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, columna, parametro?.AerolineaModel?.TUA);

                // The cursor advances after the last of the 25 columns is written.
                fila++;
                contador++;

                // Progress logging follows the same 52nd-row, then every-51-rows cadence as the
                // other methods.
                if (logger > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + loggerActual.ToString() + " - " + loggerTotal.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + loggerActual.ToString() + " - " + loggerTotal.ToString(), TipoLog.LOG_INFO, null);
                    logger = 0;
                }
                logger++;
                loggerActual++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
    }

}
