/*
 * Writes the detail rows of a spreadsheet report for four product/service key groups, with one
 * method per collection (_body90121800, _body1010101, _body80101508 and _body56101700). Each
 * method sorts its collection by Comprobante.Fecha descending and writes 25 positional columns per
 * item through _workbookManager at the shared row cursor fila. Each row also gets computed tax,
 * subtotal and total cells built from the concept's transferred taxes. The BGcOLOR field
 * alternates each time the comprobante UUID changes, and it persists between the methods. Each
 * method advances fila once on entry and once per row, so if two of them run back to back, one row
 * is left empty between their sections.
 */
using Common;
using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.src.Enum;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Writes one spreadsheet row per item of _body90121800, newest Fecha first, and logs
        /// progress every 51 rows. Every Comprobante, and its TimbreFiscal, is dereferenced without
        /// a null check, so each item must carry them; only Concepto and AerolineaModel members are
        /// read through ?. and yield null cells when missing.
        /// </summary>
        private void createBody90121800()
        {

            // fila is a class-level cursor shared with the other writers. Incrementing it first
            // puts the first data row one below where fila pointed on entry.
            fila++;
            int i = 1, j = 1, k = 0;
            // auxUUID holds the previous row's UUID. It lives outside the loop, so consecutive
            // rows of one comprobante keep the same color band.
            string auxUUID = "";
            // auxcount counts rows already written and feeds the progress log. finecho counts rows
            // since the last progress log.
            int auxcount = 0, finecho = 0;
            int total = 0;

            // The count is taken before sorting. Count() enumerates the sequence once and the
            // foreach enumerates it again, this time through the ordering.
            total = _body90121800.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);

            // The field itself is replaced by the ordered sequence, so anything that later
            // enumerates _body90121800 also sees newest-first order. OrderByDescending is stable,
            // so rows with equal Fecha keep their incoming order.
            _body90121800 = _body90121800.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave90121800 node in _body90121800)
            {
                // Only the immediately preceding row is compared. Two rows of the same UUID that
                // are separated by another comprobante's row therefore land in different color
                // bands.
                if (auxUUID != node.Comprobante.UUID)
                {
                    auxUUID = node.Comprobante.UUID;
                    k++;
                    // Any color other than this blue, including whatever BGcOLOR holds on first
                    // use, switches to blue. After the first change of UUID, the bands alternate
                    // blue, orange, blue.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215); // Color naranja claro
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255); // Color azul claro
                    }
                }
                // This runs after the toggle, so BGcOLOR already reflects the current comprobante
                // when BGColor is called for this row.
                BGColor(fila, node.Comprobante.Status, node.Comprobante.Tipo);

                // Columns are positional: i restarts at 1 and goes up after each write. Inserting
                // or removing a write shifts every later column by one.
                i = 1;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.UUID);
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.Fecha));
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                // The Status cell (column 4) gets its background from BGColorStatus keyed on
                // Status. The next cell (column 5) uses the same helper keyed on Tipo, while its
                // text comes from TipoComprobante.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, node.Comprobante.Status, Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Status, true));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, CFDIUtil.convertTipoComprobante(node.Comprobante.TipoComprobante), Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Tipo, true));
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Folio);
                i++;
                // Moneda and TipoCambio (columns 8 and 9) both pass through convertMoneda before
                // being written.
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.Moneda));
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.TipoCambio));
                i++;
                // When Concepto is null, columns 10 to 18 all receive null through the
                // null-conditional reads.
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Descripcion);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Unidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.NumeroIdentificacion);
                i++;
                // ValorUnitario and Importe (columns 17 and 18) go through the numeric setter,
                // unlike the text columns before them.
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.Importe);
                i++;

                // These values are reset for every row. impuestoValue is the fixed 0.16 that is
                // written after the "IVA" label and is also the divisor for subtotal.
                double totalImpuesto = 0, impuestoValue = 0.16, subtotal = 0, total2 = 0;
                double? _importe = node.Concepto?.Importe;
                // With a null tax list, totalImpuesto and subtotal both stay 0, so total2 equals
                // Importe alone.
                if (node.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impuestos = node.Concepto?.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {

                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel impuestoParams in impuestos)
                        {
                            // Trim and ToLower make " Exento" or "EXENTO" count as exempt, and
                            // exempt entries add nothing. TipoFactor must not be null here.
                            if (!impuestoParams.TipoFactor.Trim().ToLower().Equals("exento"))
                            {
                                totalImpuesto+= impuestoParams.Importe;
                            }
                        }
                    }
                    // subtotal is derived from the tax sum rather than from Importe. For example,
                    // taxes of 10.00 and 6.00 give 16.00 / 0.16 = 100.00. An empty list gives 0 /
                    // 0.16 = 0.
                    subtotal = totalImpuesto / impuestoValue;
                }
                // A missing Concepto counts as an Importe of 0. For
                // example, an Importe of 100.00 with tax 16.00 gives 116.00.
                total2 = totalImpuesto + _importe.GetValueOrDefault();

                // Columns 19 to 25 hold, in order: tax sum, the "IVA" label, the 0.16 rate,
                // subtotal, total2, the "TUA" label and the TUA value.
                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuesto);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "IVA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, impuestoValue);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, subtotal);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, total2);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                // The ?. reads write a null cell when AerolineaModel is missing.
                _workbookManager.setCellValueBorderNumber(fila, i, node?.AerolineaModel?.TUA);
                i++;


                // Moving fila after the writes leaves it one past the last written row when the
                // loop ends.
                fila++;
                j++;


                // finecho holds the number of rows written since the last reset, so the first log
                // fires on the 52nd row with auxcount 51. After the reset it fires again every 51
                // rows, on rows 103, 154 and so on.
                if (finecho > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {auxcount} - {total}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: " + auxcount + " - " + total, TipoLog.LOG_INFO);

                    finecho = 0;
                }

                finecho++;
                auxcount++;
            }
            // Logged once after the loop, even when the collection was empty and no row was
            // written.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Writes _body1010101 the same way: same 25-column layout, same newest-first order, same
        /// tax arithmetic and same progress logging as the method above.
        /// </summary>
        private void createBody1010101()
        {

            // When this runs right after another writer, this increment leaves one empty row
            // between the two sections.
            fila++;
            int i = 1, j = 1, k = 0;
            string auxUUID = "";
            int auxcount = 0, finecho = 0;
            int total = 0;

            total = _body1010101.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);

            // The field is reassigned to the sorted view, just as in the other writers.
            _body1010101 = _body1010101.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave01010101 node in _body1010101)
            {
                if (auxUUID != node.Comprobante.UUID)
                {
                    auxUUID = node.Comprobante.UUID;
                    k++;
                    // BGcOLOR is not reset here, so this section's first band continues the
                    // alternation from where the previous section ended.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215); // Color naranja claro
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255); // Color azul claro
                    }
                }
                // The row styling call receives this row's Status and Tipo together with the
                // freshly toggled BGcOLOR.
                BGColor(fila, node.Comprobante.Status, node.Comprobante.Tipo);

                i = 1;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.UUID);
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.Fecha));
                i++;
                // TimbreFiscal is read without ?., so a comprobante lacking it stops the whole
                // section at this row.
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, node.Comprobante.Status, Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Status, true));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, CFDIUtil.convertTipoComprobante(node.Comprobante.TipoComprobante), Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Tipo, true));
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Folio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.Moneda));
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.TipoCambio));
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Descripcion);
                i++;
                // RFC comes from the concept's PorCuentaTerceroModel and is written as null when
                // either it or Concepto is missing.
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Unidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.NumeroIdentificacion);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.Importe);
                i++;

                double totalImpuesto = 0, impuestoValue = 0.16, subtotal = 0, total2 = 0;
                double? _importe = node.Concepto?.Importe;
                // Only this null check guards the sum. A non-null but empty list skips the loop
                // and yields a subtotal of 0.
                if (node.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impuestos = node.Concepto?.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {

                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel impuestoParams in impuestos)
                        {
                            // TipoFactor values other than the exempt one, whatever their
                            // spelling, are all summed.
                            if (!impuestoParams.TipoFactor.Trim().ToLower().Equals("exento"))
                            {
                                totalImpuesto += impuestoParams.Importe;
                            }
                        }
                    }
                    // For example, a single 8.00 tax gives a subtotal of 8.00 / 0.16 = 50.00.
                    subtotal = totalImpuesto / impuestoValue;
                }
                // A missing Concepto counts as an Importe of 0.
                total2 = totalImpuesto + _importe.GetValueOrDefault();

                // totalImpuesto goes to column 19, right after Importe in column 18.
                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuesto);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "IVA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, impuestoValue);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, subtotal);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, total2);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node?.AerolineaModel?.TUA);
                i++;


                fila++;
                j++;


                // Progress logging uses the same 51-row cadence, counted afresh for this
                // collection.
                if (finecho > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {auxcount} - {total}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: " + auxcount + " - " + total, TipoLog.LOG_INFO);

                    finecho = 0;
                }

                finecho++;
                auxcount++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Writes _body80101508 with the layout, ordering, coloring and totals of the other
        /// writers; only the source collection and its item type differ.
        /// </summary>
        private void createBody80101508()
        {

            // This moves the shared cursor before the first row of this section is written.
            fila++;
            int i = 1, j = 1, k = 0;
            string auxUUID = "";
            int auxcount = 0, finecho = 0;
            int total = 0;

            // Counting and then sorting enumerates the source twice, so the source must be
            // re-enumerable.
            total = _body80101508.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);

            _body80101508 = _body80101508.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave80101508 node in _body80101508)
            {
                // A change of UUID flips the band; repeated UUIDs in a row keep the current color.
                if (auxUUID != node.Comprobante.UUID)
                {
                    auxUUID = node.Comprobante.UUID;
                    k++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215); // Color naranja claro
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255); // Color azul claro
                    }
                }
                BGColor(fila, node.Comprobante.Status, node.Comprobante.Tipo);

                i = 1;
                // Column 1 is the UUID, which is also the key that drives the color bands.
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.UUID);
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.Fecha));
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, node.Comprobante.Status, Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Status, true));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, CFDIUtil.convertTipoComprobante(node.Comprobante.TipoComprobante), Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Tipo, true));
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Folio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.Moneda));
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.TipoCambio));
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Descripcion);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Unidad);
                i++;
                // Cantidad and NumeroIdentificacion go through the plain setter, unlike
                // ValorUnitario and Importe.
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.NumeroIdentificacion);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.Importe);
                i++;

                double totalImpuesto = 0, impuestoValue = 0.16, subtotal = 0, total2 = 0;
                // _importe stays nullable here, and GetValueOrDefault turns it into 0 only when
                // total2 is computed.
                double? _importe = node.Concepto?.Importe;
                if (node.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impuestos = node.Concepto?.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {

                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel impuestoParams in impuestos)
                        {
                            // Exempt detection ignores case and surrounding spaces.
                            if (!impuestoParams.TipoFactor.Trim().ToLower().Equals("exento"))
                            {
                                totalImpuesto += impuestoParams.Importe;
                            }
                        }
                    }
                    // With transfers of 16.00 and an exempt 0.00, the sum is 16.00 and the
                    // subtotal is 100.00.
                    subtotal = totalImpuesto / impuestoValue;
                }
                // A missing Concepto counts as an Importe of 0.
                total2 = totalImpuesto + _importe.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuesto);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "IVA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, impuestoValue);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, subtotal);
                i++;
                // total2 adds the tax sum to Importe, for example 100.00 + 16.00 = 116.00.
                _workbookManager.setCellValueBorderNumber(fila, i, total2);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node?.AerolineaModel?.TUA);
                i++;


                // fila ends one past this section's last row.
                fila++;
                j++;


                // After the check, finecho restarts at 0 and immediately becomes 1, which keeps
                // the 51-row spacing.
                if (finecho > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {auxcount} - {total}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: " + auxcount + " - " + total, TipoLog.LOG_INFO);

                    finecho = 0;
                }

                finecho++;
                auxcount++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes _body56101700 with the same row layout, color banding, tax totals and progress
        /// logging as the other three writers.
        /// </summary>
        private void createBody56101700()
        {

            // This leaves one row below whatever fila pointed at on entry before writing.
            fila++;
            int i = 1, j = 1, k = 0;
            string auxUUID = "";
            int auxcount = 0, finecho = 0;
            int total = 0;

            total = _body56101700.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {total}", TipoLog.LOG_INFO);

            // Sorting by Fecha descending puts the most recent comprobantes at the top of this
            // section.
            _body56101700 = _body56101700.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave56101700 node in _body56101700)
            {
                // Banding compares UUIDs only between consecutive rows after the sort.
                if (auxUUID != node.Comprobante.UUID)
                {
                    auxUUID = node.Comprobante.UUID;
                    k++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215); // Color naranja claro
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255); // Color azul claro
                    }
                }
                BGColor(fila, node.Comprobante.Status, node.Comprobante.Tipo);

                i = 1;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.UUID);
                i++;
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.Fecha));
                i++;
                // FechaTimbrado, like Fecha, passes through dateFormatMXNullToDateTime before it
                // is written.
                _workbookManager.setCellValueBorder(fila, i, DatetimeUtils.dateFormatMXNullToDateTime(node.Comprobante.TimbreFiscal.FechaTimbrado));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, node.Comprobante.Status, Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Status, true));
                i++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i, CFDIUtil.convertTipoComprobante(node.Comprobante.TipoComprobante), Color.Black, Utils.XColorExcelPackageUtils.BGColorStatus(node.Comprobante.Tipo, true));
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Serie);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Comprobante.Folio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.Moneda));
                i++;
                _workbookManager.setCellValueBorder(fila, i, CFDIUtil.convertMoneda(node.Comprobante.TipoCambio));
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveProductoServicio);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Descripcion);
                i++;
                // The ?. chain writes null rather than failing when Concepto or
                // PorCuentaTerceroModel is null.
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.PorCuentaTerceroModel?.RFC);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.ClaveUnidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Unidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.Cantidad);
                i++;
                _workbookManager.setCellValueBorder(fila, i, node.Concepto?.NumeroIdentificacion);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.ValorUnitario);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, node.Concepto?.Importe);
                i++;

                double totalImpuesto = 0, impuestoValue = 0.16, subtotal = 0, total2 = 0;
                double? _importe = node.Concepto?.Importe;
                // A null Concepto also makes this check false, so the tax cells get 0 and total2
                // gets 0.
                if (node.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impuestos = node.Concepto?.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {

                        foreach (Common.src.Model.ConceptoImpuestoTrasladadoModel impuestoParams in impuestos)
                        {
                            // Each non-exempt transfer adds its Importe to totalImpuesto.
                            if (!impuestoParams.TipoFactor.Trim().ToLower().Equals("exento"))
                            {
                                totalImpuesto += impuestoParams.Importe;
                            }
                        }
                    }
                    // subtotal is computed only when the list exists; otherwise it keeps its 0
                    // default.
                    subtotal = totalImpuesto / impuestoValue;
                }
                // A missing Concepto counts as an Importe of 0.
                total2 = totalImpuesto + _importe.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, i, totalImpuesto);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "IVA");
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, impuestoValue);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, subtotal);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, total2);
                i++;
                _workbookManager.setCellValueBorderNumber(fila, i, "TUA");
                i++;
                // The TUA cell is the 25th and last column of the row.
                _workbookManager.setCellValueBorderNumber(fila, i, node?.AerolineaModel?.TUA);
                i++;


                fila++;
                j++;


                // This section logs at its 52nd row, then every 51 rows after that.
                if (finecho > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {auxcount} - {total}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: " + auxcount + " - " + total, TipoLog.LOG_INFO);

                    finecho = 0;
                }

                finecho++;
                auxcount++;
            }
            // This completion message is the same text the other three writers log.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
    }
}
