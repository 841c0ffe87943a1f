/*
 * Writes four sections of spreadsheet rows, one for each of the collections _body90151701,
 * _body82101801, _body90151602 and _body78111500. Each row shows one comprobante's header fields,
 * one of its concepts, derived tax figures and a TUA value. The four methods have the same shape.
 * Each advances the shared row cursor fila, sorts its collection newest-first by
 * Comprobante.Fecha, fills 25 columns of the current row through _workbookManager, then moves fila
 * down. The class fields fila and BGcOLOR carry over between calls, so where a section starts and
 * which shade it opens with depend on what ran before. The tax columns sum the concept's
 * non-exempt transferred taxes, divide that sum by a fixed 0.16 for the base, and add the
 * concept's Importe for the total.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using System;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        #region Creacion de cuerpo

        /// <summary>
        /// Writes the _body90151701 rows. On return, fila is the first row below the last data row,
        /// so a later writer can continue from there. An empty collection still advances fila by
        /// one, logs a count of 0 and writes the closing message.
        /// </summary>
        private void createBody90151701()
        {
            // Moves down one row before the first data row. Because these methods end with fila
            // already one row past their last data row, this leaves one blank row between
            // consecutive sections written this way.
            fila = fila + 1;

            int indexColumn = 1;
            // Holds the previous row's UUID, so the shading flips only when a new comprobante
            // starts and not on every concept line.
            String oldUUID= "";

            // current counts rows since the last progress message; all counts every row written so
            // far.
            int current = 0;
            int all = 0;
            int rows_available = 0;

            // The count is taken before the sort below and is used only in the log messages.
            rows_available = _body90151701.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString(), TipoLog.LOG_INFO);

            // Replaces the field with a newest-first sequence, so the field stays sorted after
            // this method. OrderByDescending is stable: rows with equal Fecha keep their input
            // order. Two comprobantes sharing a date can therefore still interleave, and the
            // shading then flips at each switch.
            _body90151701 = _body90151701.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var column in _body90151701)
            {

                // Only the previous row is compared. UUIDs A, A, B, A give shades s, s, t, s,
                // because the return to A counts as a new comprobante.
                if (oldUUID != column.Comprobante.UUID)
                {
                    oldUUID = column.Comprobante.UUID;

                    // Anything other than the blue shade, including whatever value BGcOLOR holds
                    // before any flip, turns into blue. Blue turns into the peach shade.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, column.Comprobante.Status, column.Comprobante.Tipo);

                // Columns are fixed by position: 1–18 are comprobante and concept fields, 19–23
                // the derived tax figures, 24–25 the TUA label and value. Inserting a column
                // shifts every later increment.
                indexColumn = 1;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.UUID);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.Fecha));

                indexColumn++;
                // Comprobante and TimbreFiscal are dereferenced without ?., so each item must
                // carry both. Only Concepto and its members tolerate null.
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.TimbreFiscal.FechaTimbrado));

                indexColumn++;
                // The status cell and the type cell get black text on a background that
                // XColorExcelPackageUtils.BGColorStatus picks. The type cell shows the converted
                // TipoComprobante but takes its color from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn, column.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Status, true));

                indexColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn, CFDIUtil.convertTipoComprobante(column.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Tipo, true));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Serie);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Folio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.Moneda));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.TipoCambio));

                indexColumn++;
                // When Concepto is null, this cell and the following concept cells receive null
                // instead of throwing.
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveProductoServicio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Descripcion);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.PorCuentaTerceroModel?.RFC);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveUnidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Unidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Cantidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.NumeroIdentificacion);

                indexColumn++;
                // ValorUnitario and Importe go through the numeric setter, unlike Cantidad above,
                // which uses the plain setter.
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.ValorUnitario);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.Importe);


                indexColumn++;
                // Every non-exempt transferred tax is added to TotalIva, whatever its tax kind,
                // and the base is worked back from the fixed 0.16 rate. Example: a 16.00 tax plus
                // an exempt one, with Importe 100, gives TotalIva 16, baseIva 100 and totalgen
                // 116.
                double TotalIva = 0;
                String im = "IVA";
                double coti = 0.16;
                double baseIva = 0;
                double totalgen = 0;
                // imp is null when Concepto or its Importe is missing, and then counts as 0 in
                // the total.
                double? imp = column.Concepto?.Importe;
                if (column.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var imtras = column.Concepto.ConceptoImpuestosTrasladados;
                    // This check only skips the loop. An empty list still reaches the division and
                    // gives 0 / 0.16 = 0.
                    if (imtras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel rr in imtras)
                        {
                            // The factor is trimmed and lower-cased before the comparison, so "
                            // Exento" and "EXENTO" are both skipped. Any other factor is summed.
                            if (rr.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TotalIva += rr.Importe;
                            }
                        }
                    }
                    // The base is set only when the tax list exists, otherwise it stays 0. With a
                    // list, summed taxes of 8 give 8 / 0.16 = 50.
                    baseIva = TotalIva / coti;
                }
                totalgen = TotalIva + (imp ?? 0);


                _workbookManager.setCellValueBorderNumber(fila, indexColumn, TotalIva);

                indexColumn++;
                // The label "IVA" and the rate 0.16 are written on every row as constants next to
                // the computed figures.
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, im);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, coti);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, baseIva);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, totalgen);

                indexColumn++;
                // A literal "TUA" label, then the TUA value. A missing AerolineaModel leaves the
                // value cell null.
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, "TUA");

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column?.AerolineaModel?.TUA);

                // This leaves indexColumn at 26, which nothing uses before the next row resets it
                // to 1.
                indexColumn++;

                // After the last row, fila points one row past the data.
                fila = fila + 1;

                // current is checked before it is incremented. The first progress message comes on
                // the 52nd row and reports all = 51. Later messages come every 51 rows: the 103rd
                // row reports 102.
                if (current > 50)
                {
                        LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + all.ToString() + " - " + rows_available.ToString());
                        LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + all.ToString() + " - " + rows_available.ToString(), TipoLog.LOG_INFO);

                    current = 0;
                }
                current++;
                all++;

            }
            // This text is the same in all four methods, so the log does not say which section
            // finished.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

        /// <summary>
        /// Writes the _body82101801 rows with the same layout, sort, shading and tax derivation as
        /// createBody90151701; only the source collection differs. A column change must be made in
        /// all four methods to keep the sections aligned.
        /// </summary>
        private void createBody82101801()
        {
            // One row down before the first data row, so a section that follows another one
            // written this way is separated from it by a blank row.
            fila = fila + 1;

            int indexColumn = 1;
            String oldUUID = "";

            int current = 0;
            int all = 0;
            int rows_available = 0;

            // The count feeds only the log lines, which carry the same tag as the other three
            // sections.
            rows_available = _body82101801.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString(), TipoLog.LOG_INFO);

            // The sorted sequence is stored back into the field. The stable ordering keeps items
            // with equal Fecha in their input order.
            _body82101801 = _body82101801.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var column in _body82101801)
            {

                // A UUID different from the previous row flips BGcOLOR. Because BGcOLOR is a
                // field, the first flip here starts from the shade the previous section ended on.
                if (oldUUID != column.Comprobante.UUID)
                {
                    oldUUID = column.Comprobante.UUID;

                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, column.Comprobante.Status, column.Comprobante.Tipo);

                indexColumn = 1;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.UUID);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.Fecha));

                indexColumn++;
                // A null TimbreFiscal throws here, since only Concepto is accessed with ?.
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.TimbreFiscal.FechaTimbrado));

                indexColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn, column.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Status, true));

                indexColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn,CFDIUtil.convertTipoComprobante(column.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Tipo, true));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Serie);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Folio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.Moneda));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.TipoCambio));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveProductoServicio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Descripcion);

                indexColumn++;
                // The RFC cell is null when either Concepto or its PorCuentaTerceroModel is
                // missing.
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.PorCuentaTerceroModel?.RFC);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveUnidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Unidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Cantidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.NumeroIdentificacion);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.ValorUnitario);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.Importe);


                indexColumn++;
                // Same derivation as above. Exempt taxes are skipped, the base is TotalIva / 0.16,
                // and the total is TotalIva + Importe. A missing Importe counts as 0.
                double TotalIva = 0;
                String im = "IVA";
                double coti = 0.16;
                double baseIva = 0;
                double totalgen = 0;
                double? imp = column.Concepto?.Importe;
                if (column.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var imtras = column.Concepto.ConceptoImpuestosTrasladados;
                    // With an empty list the loop does nothing, TotalIva stays 0 and the division
                    // below still yields 0.
                    if (imtras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel rr in imtras)
                        {
                            // The factor is compared after Trim and ToLower, so case and
                            // surrounding spaces do not matter. Every non-exempt factor is summed.
                            if (rr.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TotalIva += rr.Importe;
                            }
                        }
                    }
                    // Example: a single 32.00 non-exempt tax gives a base of 32 / 0.16 = 200.
                    baseIva = TotalIva / coti;
                }
                totalgen = TotalIva + (imp ?? 0);


                _workbookManager.setCellValueBorderNumber(fila, indexColumn, TotalIva);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, im);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, coti);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, baseIva);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, totalgen);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, "TUA");

                indexColumn++;
                // The value comes from AerolineaModel on the row item, not from the concept, and
                // is null when that model is absent.
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column?.AerolineaModel?.TUA);

                indexColumn++;

                fila = fila + 1;

                // Progress is logged on the 52nd row, then every 51 rows. Each message reports all
                // before the current row is counted.
                if (current > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + all.ToString() + " - " + rows_available.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + all.ToString() + " - " + rows_available.ToString(), TipoLog.LOG_INFO);

                    current = 0;
                }
                current++;
                all++;

            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

        /// <summary>
        /// Writes the _body90151602 rows in the same 25-column layout as the other sections,
        /// continuing from the shared fila and BGcOLOR.
        /// </summary>
        private void createBody90151602()
        {
            // The increment here, together with the one at the end of each row, puts one empty row
            // before this section when it follows another one written this way.
            fila = fila + 1;

            int indexColumn = 1;
            String oldUUID = "";

            int current = 0;
            int all = 0;
            int rows_available = 0;

            rows_available = _body90151602.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString(), TipoLog.LOG_INFO);

            // Newest Fecha first. Equal dates keep their input order, so the concepts of one
            // comprobante stay adjacent if they were adjacent before.
            _body90151602 = _body90151602.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var column in _body90151602)
            {

                // A new UUID toggles the shade between the blue and peach values. Repeated UUIDs
                // keep the shade.
                if (oldUUID != column.Comprobante.UUID)
                {
                    oldUUID = column.Comprobante.UUID;

                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, column.Comprobante.Status, column.Comprobante.Tipo);

                indexColumn = 1;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.UUID);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.Fecha));

                indexColumn++;
                // Both date cells go through the same DatetimeUtils conversion.
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.TimbreFiscal.FechaTimbrado));

                indexColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn, column.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Status, true));

                indexColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn, CFDIUtil.convertTipoComprobante(column.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Tipo, true));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Serie);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Folio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.Moneda));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.TipoCambio));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveProductoServicio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Descripcion);

                indexColumn++;
                // The RFC of the third party comes from the concept's PorCuentaTerceroModel and is
                // null if either level is missing.
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.PorCuentaTerceroModel?.RFC);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveUnidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Unidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Cantidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.NumeroIdentificacion);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.ValorUnitario);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.Importe);


                indexColumn++;
                // TotalIva collects every non-exempt transferred tax of this concept, the base
                // divides it by the fixed 0.16, and the total adds the concept's Importe.
                double TotalIva = 0;
                String im = "IVA";
                double coti = 0.16;
                double baseIva = 0;
                double totalgen = 0;
                double? imp = column.Concepto?.Importe;
                if (column.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var imtras = column.Concepto.ConceptoImpuestosTrasladados;
                    // This guard only avoids an empty loop. The base below is computed whenever
                    // the list is non-null, even when it is empty.
                    if (imtras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel rr in imtras)
                        {
                            // An entry whose factor reads "exento", ignoring case and spaces, adds
                            // nothing to TotalIva.
                            if (rr.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TotalIva += rr.Importe;
                            }
                        }
                    }
                    // Example: summed taxes of 24 give 24 / 0.16 = 150. Without a tax list the
                    // base stays 0.
                    baseIva = TotalIva / coti;
                }
                // A missing Importe counts as 0.
                totalgen = TotalIva + (imp ?? 0);


                _workbookManager.setCellValueBorderNumber(fila, indexColumn, TotalIva);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, im);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, coti);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, baseIva);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, totalgen);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, "TUA");

                indexColumn++;
                // The value cell is null whenever the row has no AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column?.AerolineaModel?.TUA);

                indexColumn++;

                fila = fila + 1;

                // The check runs before current++. The 52nd row logs total 51, and after the reset
                // the 103rd row logs 102.
                if (current > 50)
                {
                        LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + all.ToString() + " - " + rows_available.ToString());
                        LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + all.ToString() + " - " + rows_available.ToString(), TipoLog.LOG_INFO);

                    current = 0;
                }
                current++;
                all++;

            }

            // Written once after the loop, including when the collection was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

        /// <summary>
        /// Writes the _body78111500 rows. It is a copy of the other three writers apart from the
        /// source collection, and it leaves fila one row below its last data row.
        /// </summary>
        private void createBody78111500()
        {
            // Skips one row down. An empty collection still moves fila by this one row.
            fila = fila + 1;

            int indexColumn = 1;
            String oldUUID = "";

            int current = 0;
            int all = 0;
            int rows_available = 0;

            rows_available = _body78111500.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + rows_available.ToString(), TipoLog.LOG_INFO);

            // The field keeps the newest-first order after this method returns. Rows with equal
            // Fecha retain their input order.
            _body78111500 = _body78111500.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var column in _body78111500)
            {

                if (oldUUID != column.Comprobante.UUID)
                {
                    oldUUID = column.Comprobante.UUID;

                    // Blue becomes peach; any other value becomes blue. The shade carries over
                    // from the previous section through the field.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, column.Comprobante.Status, column.Comprobante.Tipo);

                indexColumn = 1;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.UUID);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.Fecha));

                indexColumn++;
                // TimbreFiscal must be present on every item, because it is read without a null
                // check.
                _workbookManager.setCellValueBorder(fila, indexColumn, DatetimeUtils.dateFormatMXNullToDateTime(column.Comprobante.TimbreFiscal.FechaTimbrado));

                indexColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn, column.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Status, true));

                indexColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indexColumn, CFDIUtil.convertTipoComprobante(column.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(column.Comprobante.Tipo, true));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Serie);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Comprobante.Folio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.Moneda));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, CFDIUtil.convertMoneda(column.Comprobante.TipoCambio));

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveProductoServicio);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Descripcion);

                indexColumn++;
                // This cell and the other concept cells write null rather than throwing when
                // Concepto is missing.
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.PorCuentaTerceroModel?.RFC);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.ClaveUnidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Unidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.Cantidad);

                indexColumn++;
                _workbookManager.setCellValueBorder(fila, indexColumn, column.Concepto?.NumeroIdentificacion);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.ValorUnitario);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column.Concepto?.Importe);


                indexColumn++;
                // Exempt taxes are excluded. The base is TotalIva / 0.16, or 0 when there is no
                // tax list. The total is TotalIva + Importe, a missing Importe counting as 0.
                double TotalIva = 0;
                String im = "IVA";
                double coti = 0.16;
                double baseIva = 0;
                double totalgen = 0;
                double? imp = column.Concepto?.Importe;
                // A null Concepto also skips this block, so its row shows 0 for TotalIva and
                // baseIva, and the total is 0.
                if (column.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var imtras = column.Concepto.ConceptoImpuestosTrasladados;
                    if (imtras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel rr in imtras)
                        {
                            // Exempt entries are skipped after Trim and ToLower, so "Exento" and "
                            // EXENTO " match alike.
                            if (rr.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TotalIva += rr.Importe;
                            }
                        }
                    }
                    baseIva = TotalIva / coti;
                }
                totalgen = TotalIva + (imp ?? 0);


                _workbookManager.setCellValueBorderNumber(fila, indexColumn, TotalIva);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, im);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, coti);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, baseIva);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, totalgen);

                indexColumn++;
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, "TUA");

                indexColumn++;
                // The TUA value is null when AerolineaModel is absent.
                _workbookManager.setCellValueBorderNumber(fila, indexColumn, column?.AerolineaModel?.TUA);

                indexColumn++;

                fila = fila + 1;

                // The first message comes on the 52nd row, reporting 51 rows done, then one every
                // 51 rows.
                if (current > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + all.ToString() + " - " + rows_available.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + all.ToString() + " - " + rows_available.ToString(), TipoLog.LOG_INFO);

                    current = 0;
                }
                current++;
                all++;

            }
            // The closing message is identical to those of the other three sections.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }

        #endregion
    }
}
