/*
 * Writes the detail rows of the third-party concepts spreadsheet for four row sets, _body90111501,
 * _body80141628, _body90121502 and _body78111502, each handled by its own private method that
 * writes through _workbookManager. All four share the class-level row cursor fila: each advances
 * it once before starting and once per item, so they must run after whatever wrote the rows above,
 * and each continues below the previous section. Items are sorted by comprobante date, newest
 * first, and each becomes one row: 18 common cells of comprobante and concept data, then a
 * key-specific block of tax columns derived from the concept's non-exempt transferred taxes. Two
 * of the methods also flip the shared BGcOLOR field whenever the UUID changes. All four log the
 * item count up front and a progress line about every 51 rows.
 */
using Aspose.Cells;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {

        /// <summary>
        /// Writes one 24-column row per item in _body90111501: the 18 common cells, then the tax
        /// sum, the IVA label, the rate, a base derived from the tax, the difference between
        /// Importe and that base, and a subtotal. Unlike the other three methods, the tax block
        /// runs inside a try/catch.
        /// </summary>
        private void createBody90111501()
        {
            // Moves off the row fila held on entry, so the first item lands one row below it. On
            // return fila points at the first empty row after the last item, and the next body
            // method's own fila++ leaves one blank row between the two sections.
            fila++;
            var cols = 1;
            int num = 1;
            int num2 = 0;
            string text = "";
            int num3 = 0;
            int num4 = 0;
            int conteo = 0;
            // Count() enumerates the sequence once, before ordering. The value is used only in the
            // log lines as the expected total.
            conteo = _body90111501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 90111501 | " + conteo.ToString());
            LoggerService.LogInfo(message: "Reporte de conceptos | clave 90111501 | " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
            // Replaces the field with a deferred query ordered by Fecha, newest first.
            // OrderByDescending is stable, so items with equal Fecha keep their incoming order.
            // Rows from one comprobante share a Fecha, so they stay adjacent if they arrived
            // adjacent. The field stays reordered after the method returns.
            _body90111501 = _body90111501.OrderByDescending((x) => x.Comprobante.Fecha);
            foreach (var item in _body90111501)
            {
                // A UUID different from the previous row marks the first row of a new comprobante.
                // This holds only while the sort keeps each comprobante's rows consecutive;
                // otherwise the same UUID would open several groups.
                if (text != item.Comprobante.UUID)
                {
                    text = item.Comprobante.UUID;
                    num2++;
                    // Flips the shared BGcOLOR field between two colors at each new comprobante.
                    // Because the field persists across calls, the starting color depends on what
                    // earlier calls left in it, and any value other than the first color switches
                    // to the first color.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                // cols is reset to 1 on every row and each write is followed by cols++, so the
                // layout depends only on statement order: 1 UUID, 2 Fecha, 3 FechaTimbrado, 4
                // Status, 5 type, 6 Serie, 7 Folio, 8 Moneda, 9 TipoCambio, then 10 to 18 the
                // concept fields ending with Importe.
                cols = 1;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.UUID);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cols++;
                // TimbreFiscal is read without a null check, so a comprobante without it raises an
                // exception here, before any tax handling.
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cols++;
                // Columns 4 and 5 get black text on a background from BGColorStatus, which
                // receives Status for column 4 and Tipo for column 5. Column 5 shows
                // TipoComprobante converted by CFDIUtil.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status));
                cols++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Serie);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Folio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cols++;
                // TipoCambio goes through the same convertMoneda helper as Moneda on the line
                // above.
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cols++;
                // From here on Concepto and PorCuentaTerceroModel are read with ?., so a missing
                // concept or third-party node yields null cell values instead of an exception.
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveProductoServicio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Descripcion);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveUnidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Unidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Cantidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.NumeroIdentificacion);
                cols++;
                // ValorUnitario and Importe use the numeric setter; the earlier cells use the
                // plain bordered setter.
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.ValorUnitario);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.Importe);
                cols++;
                // Only the tax block and the counters are inside the try; a failure in the cells
                // above propagates without passing through the catch.
                try
                {
                    double iva = 0;
                    string nombreImpuesto = "IVA";
                    // The rate is fixed at 0.16 and written as-is to column 21, whatever rates the
                    // transferred taxes carry.
                    double tasaIva = 0.16;
                    double impuestoTrasladado = 0;
                    double diferencia = 0;
                    double porcentaje = 0;
                    double subtotalTrasladado = 0;
                    // Sums the Importe of each transferred tax whose TipoFactor is not exento.
                    // With no list, or an empty one, iva stays 0 and so does the derived base.
                    if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                    {
                        IList<ConceptoImpuestoTrasladadoModel>? conceptoImpuestoTrasladado = item.Concepto.ConceptoImpuestosTrasladados;
                        if (conceptoImpuestoTrasladado.Count() > 0)
                        {
                            foreach (var rm in conceptoImpuestoTrasladado)
                            {
                                // The factor is trimmed and lower-cased before comparing, so '
                                // Exento ' and 'EXENTO' are skipped too.
                                if (rm.TipoFactor.Trim().ToLower() != "exento")
                                {
                                    iva += rm.Importe;
                                }
                            }
                        }
                        // Derives a base by dividing the tax sum by 0.16: taxes totalling 16 give
                        // about 100. This runs whenever the list exists, even when it is empty (0
                        // / 0.16 = 0).
                        impuestoTrasladado = iva / tasaIva;
                    }
                    // Reads Concepto.Importe without ?., so a null Concepto throws here and
                    // reaches the catch. Example: Importe 116 against the base of about 100 gives
                    // a difference of about 16.
                    diferencia = item.Concepto.Importe - impuestoTrasladado;
                    if (impuestoTrasladado != 0)
                    {
                        porcentaje = Convert.ToInt32(diferencia / impuestoTrasladado * 100);
                    }
                    // Because diferencia is Importe minus the base, this equals iva + Importe. In
                    // the example it is 16 + 100 + 16 = 132; with no taxes it is just Importe.
                    subtotalTrasladado = iva + impuestoTrasladado + diferencia;
                    // Columns 19 to 24 in order: tax sum, IVA label, rate, derived base,
                    // difference, subtotal. The text label also goes through the numeric setter.
                    _workbookManager.setCellValueBorderNumber(fila, cols, iva);
                    cols++;
                    _workbookManager.setCellValueBorderNumber(fila, cols, nombreImpuesto);
                    cols++;
                    _workbookManager.setCellValueBorderNumber(fila, cols, tasaIva);
                    cols++;
                    _workbookManager.setCellValueBorderNumber(fila, cols, impuestoTrasladado);
                    cols++;
                    _workbookManager.setCellValueBorderNumber(fila, cols, diferencia);
                    cols++;
                    _workbookManager.setCellValueBorderNumber(fila, cols, subtotalTrasladado);
                    cols++;
                    // fila advances only after the whole row is written, so a throw leaves it on
                    // the partly written row.
                    fila++;
                    num++;
                    // num3 is tested before it is incremented, so the first progress line comes on
                    // the 52nd row and shows num4 = 51, the rows finished before it. After the
                    // reset it fires every 51 rows, at rows 103, 154 and so on.
                    if (num3 > 50)
                    {
                        // The same progress goes out twice: once to the default log, and once
                        // tagged LOG_REPORTE with a line break before the totals.
                        LoggerService.LogInfo("Generando el reporte | clave 90111501 | - total: " + num4.ToString() + " - " + conteo.ToString());
                        LoggerService.LogInfo(message: "Generando el reporte | clave 90111501 |" + Environment.NewLine + "total: " + num4.ToString() + " - " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
                        num3 = 0;
                    }
                    num3++;
                    num4++;
                }
                catch (Exception)
                {
                    // throw; rethrows the original exception with its stack trace and ends the
                    // loop. Rows already written stay in the workbook.
                    string? uuid = item.Comprobante.UUID;
                    throw;
                }

            }
            // Logged once after the loop, also when the set was empty, and only to the default log
            // without the LOG_REPORTE tag.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Same cursor handling and 18 common cells as createBody90111501, for _body80141628. The
        /// row ends at column 23 with no difference column, there is no try/catch, and BGcOLOR is
        /// not flipped.
        /// </summary>
        private void createBody80141628()
        {
            fila++;
            var cols = 1;
            int num = 1;
            int num2 = 0;
            string text = "";
            int num3 = 0;
            int num4 = 0;
            int conteo = 0;
            conteo = _body80141628.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 80141628 | " + conteo.ToString());
            LoggerService.LogInfo(message: "Reporte de conceptos | clave 80141628 | " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
            _body80141628 = _body80141628.OrderByDescending((x) => x.Comprobante.Fecha);
            foreach (var item in _body80141628)
            {
                // UUID changes are still tracked, but no color is toggled, so BGcOLOR keeps
                // whatever the previous method left in it.
                if (text != item.Comprobante.UUID)
                {
                    text = item.Comprobante.UUID;
                    num2++;
                }

                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                cols = 1;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.UUID);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cols++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status));
                cols++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Serie);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Folio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveProductoServicio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Descripcion);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveUnidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Unidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Cantidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.NumeroIdentificacion);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.ValorUnitario);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.Importe);
                cols++;
                double iva = 0;
                string nombreImpuesto = "IVA";
                double tasaIva = 0.16;
                double impuestoTrasladado = 0;
                double subtotalTrasladado = 0.0;
                // Same non-exempt tax sum and base derivation as createBody90111501; with no tax
                // list both stay 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel>? conceptoImpuestoTrasladado = item.Concepto.ConceptoImpuestosTrasladados;
                    if (conceptoImpuestoTrasladado.Count() > 0)
                    {
                        foreach (var rm in conceptoImpuestoTrasladado)
                        {
                            if (rm.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva += rm.Importe;
                            }
                        }
                    }
                    impuestoTrasladado = iva / tasaIva;
                }
                // The subtotal here is tax plus derived base, not tax plus Importe: taxes of 16
                // give 16 + about 100, about 116, whatever Importe holds. With no taxes it is 0.
                subtotalTrasladado = iva + impuestoTrasladado;
                // Columns 19 to 23: tax sum, IVA label, rate, derived base, subtotal.
                _workbookManager.setCellValueBorderNumber(fila, cols, iva);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, nombreImpuesto);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, tasaIva);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, impuestoTrasladado);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, subtotalTrasladado);
                cols++;

                fila++;
                num++;
                // Same throttle as the other methods: first line on the 52nd row, then every 51
                // rows.
                if (num3 > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 80141628 | - total: " + num4.ToString() + " - " + conteo.ToString());
                    LoggerService.LogInfo(message: "Generando el reporte | clave 80141628 |" + Environment.NewLine + "total: " + num4.ToString() + " - " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
                    num3 = 0;
                }
                num3++;
                num4++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Same as createBody80141628, for _body90121502: the same 23-column layout and subtotal
        /// rule, no color toggle and no try/catch.
        /// </summary>
        private void createBody90121502()
        {
            fila++;
            var cols = 1;
            int num = 1;
            int num2 = 0;
            string text = "";
            int num3 = 0;
            int num4 = 0;
            int conteo = 0;
            conteo = _body90121502.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 90121502 | " + conteo.ToString());
            LoggerService.LogInfo(message: "Reporte de conceptos | clave 90121502 | " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
            _body90121502 = _body90121502.OrderByDescending((x) => x.Comprobante.Fecha);
            foreach (var item in _body90121502)
            {
                if (text != item.Comprobante.UUID)
                {
                    text = item.Comprobante.UUID;
                    num2++;
                }

                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                cols = 1;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.UUID);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cols++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status));
                cols++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Serie);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Folio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveProductoServicio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Descripcion);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveUnidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Unidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Cantidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.NumeroIdentificacion);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.ValorUnitario);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.Importe);
                cols++;
                double iva = 0;
                string nombreImpuesto = "IVA";
                double tasaIva = 0.16;
                double impuestoTrasladado = 0;
                double subtotalTrasladado = 0.0;
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel>? conceptoImpuestoTrasladado = item.Concepto.ConceptoImpuestosTrasladados;
                    if (conceptoImpuestoTrasladado.Count() > 0)
                    {
                        foreach (var rm in conceptoImpuestoTrasladado)
                        {
                            if (rm.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva += rm.Importe;
                            }
                        }
                    }
                    // Base derived from the summed non-exempt tax divided by 0.16, as in the other
                    // methods.
                    impuestoTrasladado = iva / tasaIva;
                }
                // Tax plus derived base, so a concept without transferred taxes gets a subtotal of
                // 0 rather than its Importe.
                subtotalTrasladado = iva + impuestoTrasladado;
                _workbookManager.setCellValueBorderNumber(fila, cols, iva);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, nombreImpuesto);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, tasaIva);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, impuestoTrasladado);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, subtotalTrasladado);
                cols++;

                fila++;
                num++;
                if (num3 > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 90121502 | - total: " + num4.ToString() + " - " + conteo.ToString());
                    LoggerService.LogInfo(message: "Generando el reporte | clave 90121502 |" + Environment.NewLine + "total: " + num4.ToString() + " - " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
                    num3 = 0;
                }
                num3++;
                num4++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Writes _body78111502 like the other methods, but 25 columns wide. It flips BGcOLOR at
        /// each new UUID, as createBody90111501 does, and adds a TUA label and value from the
        /// item's AerolineaModel after the subtotal.
        /// </summary>
        private void createBody78111502()
        {
            fila++;
            var cols = 1;
            int num = 1;
            int num2 = 0;
            string text = "";
            int num3 = 0;
            int num4 = 0;
            int conteo = 0;
            conteo = _body78111502.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + conteo.ToString());
            LoggerService.LogInfo(message: "Reporte de conceptos | clave 78111502 | " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
            _body78111502 = _body78111502.OrderByDescending((x) => x.Comprobante.Fecha);
            foreach (var item in _body78111502)
            {
                if (text != item.Comprobante.UUID)
                {
                    text = item.Comprobante.UUID;
                    num2++;
                    // Toggles the shared color between the same two values as createBody90111501,
                    // continuing from whatever state earlier calls left.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                cols = 1;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.UUID);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                cols++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status));
                cols++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cols, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Serie);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Comprobante.Folio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveProductoServicio);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Descripcion);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.PorCuentaTerceroModel?.RFC);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.ClaveUnidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Unidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.Cantidad);
                cols++;
                _workbookManager.setCellValueBorder(fila, cols, item.Concepto?.NumeroIdentificacion);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.ValorUnitario);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item.Concepto?.Importe);
                cols++;
                double iva = 0;
                string nombreImpuesto = "IVA";
                double tasaIva = 0.16;
                double impuestoTrasladado = 0;
                // Seeds the subtotal with Importe. Casting the nullable result of ?. to double
                // throws InvalidOperationException when Concepto is null, so null tolerance ends
                // at this line.
                double subtotalTrasladado = (double)item.Concepto?.Importe;
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel>? conceptoImpuestoTrasladado = item.Concepto.ConceptoImpuestosTrasladados;
                    if (conceptoImpuestoTrasladado.Count() > 0)
                    {
                        foreach (var rm in conceptoImpuestoTrasladado)
                        {
                            if (rm.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva += rm.Importe;
                            }
                        }
                    }
                    // The derived base is still computed and written to column 22, but it does not
                    // feed the subtotal in this method.
                    impuestoTrasladado = iva / tasaIva;
                }
                // Subtotal is tax plus Importe: Importe 500 with taxes of 16 gives 516, while
                // column 22 shows the derived base of about 100. With no tax list it is just
                // Importe.
                subtotalTrasladado = iva + subtotalTrasladado;
                _workbookManager.setCellValueBorderNumber(fila, cols, iva);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, nombreImpuesto);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, tasaIva);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, impuestoTrasladado);
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, subtotalTrasladado);
                cols++;
                // Column 24 holds the fixed label TUA and column 25 the TUA value. item?. and
                // AerolineaModel?. make that value null when no airline data is attached.
                _workbookManager.setCellValueBorderNumber(fila, cols, "TUA");
                cols++;
                _workbookManager.setCellValueBorderNumber(fila, cols, item?.AerolineaModel?.TUA);
                cols++;
                fila++;
                num++;
                // Progress line on the 52nd row and then every 51 rows; the default-log message
                // has an extra space before the dash.
                if (num3 > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + num4.ToString() + " - " + conteo.ToString());
                    
                    LoggerService.LogInfo(message: "Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + num4.ToString() + " - " + conteo.ToString(), tipoLog: TipoLog.LOG_REPORTE);
                    num3 = 0;
                }
                num3++;
                num4++;
            }
            // Logged once after the loop, also for an empty set, and only to the default log.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

    }
}
