/*
 * Writes four blocks of rows into an Excel worksheet, one per collection: _body90151701,
 * _body82101801, _body90151602 and _body78111500, with one row per concept item. The four methods
 * share the same 25-column layout and the same logic, and differ only in the collection they read.
 * They all move the shared row cursor fila, so calling them one after another stacks their blocks
 * downward with a blank row between consecutive blocks. They also share BGcOLOR, which flips
 * between two colors whenever the comprobante UUID changes; it is never reset here, so the banding
 * carries over from one block to the next.
 */
using System.Linq;
using System.Drawing;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using System.Data.SqlTypes;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, System.IDisposable
    {
        /// <summary>
        /// Writes one row per item of _body90151701, newest Fecha first, starting one row below
        /// fila. It leaves fila one past the last row written so the next block can continue below.
        /// An empty collection writes nothing, but fila still moves down by one and the zero count
        /// is logged.
        /// </summary>
        private void createBody90151701()
        {
            // Skips one row before writing: when fila already points one past the previous block,
            // the blocks end up separated by a blank row.
            fila++;
            int column = 1;
            int folio = 1;
            int uuidBG = 0;
            // Holds the previous row's UUID. Because it starts empty, the first item with a
            // non-empty UUID counts as a change and flips the band color.
            string uuid = "";
            // count is the number of rows since the last progress message; total is the number of
            // rows written so far in this block.
            int count = 0;
            int total = 0;
            int totalInicial = 0;

            // Count enumerates the collection once before sorting, which gives the denominator
            // shown in the progress messages.
            totalInicial = _body90151701.Count();
            // Each message is written twice: once through the default log and once with
            // LOG_CONSOLE so it also reaches the console.
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString());
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);

            // The field is replaced by the date-descending sequence, so anything that reads
            // _body90151701 after this call sees it in that order. OrderByDescending is stable, so
            // items with equal Fecha keep their incoming order, and concepts of one comprobante
            // that arrive together stay together.
            _body90151701 = _body90151701.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body90151701)
            {
                // Banding: each time the UUID differs from the previous row's, BGcOLOR flips, so
                // consecutive rows of one comprobante share a shade. Example: UUIDs A, A, B, A
                // give shades X, X, Y, X, because only the change counts, not whether A was seen
                // before.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    uuidBG += 1;
                    // Any value other than (192, 211, 255), including whatever BGcOLOR held before
                    // the first toggle, falls to the else branch and becomes (192, 211, 255).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called after the band toggle for this row, so BGcOLOR already holds the shade
                // for the current comprobante when the row, Status and Tipo are passed in.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                // The column restarts at 1 for every row, and each write below is followed by
                // column++. The layout is positional: adding or removing a write shifts every
                // later column by one.
                column = 1;

                // UUID
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);
                column++;

                // FechaEmisión
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                column++;

                // FechaTimbrado
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                column++;

                // E/S
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                column++;

                // Tipo de Comprobante
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                column++;

                // Serie
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);
                column++;

                // Folio
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);
                column++;

                // Moneda
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                column++;

                // T.C.
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                column++;

                // ClaveProductoServicio
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);
                column++;
                // Descripcion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);
                column++;
                // RFC
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);
                column++;
                // ClaveUnidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);
                column++;
                // Unidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);
                column++;
                // Cantidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);
                column++;
                // NumeroIdentificacion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);
                column++;
                // ValorUnitario
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);
                column++;
                // Importe
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);
                column++;
                // Importe de impuesto trasladado
                double importeDeImpuestoTrasladado = 0;
                // tipo de impuesto
                string tipoDeImpuesto = "IVA";
                // Base de importe de impuesto
                double BaseImporte = 0.16;
                // Cantidad base de importe de impuesto
                double CantidadBaseImporte = 0;
                // total
                double total_1 = 0;
                // Has a value only when Concepto is not null. A row whose Concepto is null counts
                // as an Importe of 0 further down.
                var importe_impuesto = item.Concepto?.Importe;
                // The null-conditional check skips the whole tax block both when Concepto is null
                // and when its transferred-tax collection is null.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = item.Concepto.ConceptoImpuestosTrasladados;
                    // An empty collection skips the loop and leaves the sum at 0, so the division
                    // below yields 0.
                    if (impuestos.Count() > 0)
                    {
                        foreach (var impuesto in impuestos)
                        {
                            // Trim and ToLower make the exempt check ignore case and surrounding
                            // spaces, so "Exento" and " EXENTO " are both left out of the sum.
                            // Every other TipoFactor adds its Importe.
                            if (impuesto.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeDeImpuestoTrasladado += impuesto.Importe;
                            }
                        }
                    }
                    // Back-computes the base from the tax sum. Example: a summed tax of 16 gives
                    // 16 / 0.16 = 100. The value stays 0 when the concept has no transferred-tax
                    // collection.
                    CantidadBaseImporte = importeDeImpuestoTrasladado / BaseImporte;

                }
                // Total is the summed tax plus the concept Importe, with a null Importe counted as
                // 0. Example: an Importe of 100 with one non-exempt tax of 16 gives 116. If
                // Concepto is null, the total is 0.
                total_1 = importeDeImpuestoTrasladado + importe_impuesto.GetValueOrDefault();


                // Importe de impuesto trasladado
                _workbookManager.setCellValueBorderNumber(fila, column, importeDeImpuestoTrasladado);
                column++;
                // tipo de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, tipoDeImpuesto);
                column++;
                // Base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, BaseImporte);
                column++;
                // Cantidad base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, CantidadBaseImporte);
                column++;
                // total gral concepto
                _workbookManager.setCellValueBorderNumber(fila, column, total_1);
                column++;
                // TUA
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                column++;
                // TUA importe
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);
                column++;

                // Moves to the next sheet row. After the last item, fila is one past the final
                // row, which is where the next createBody call starts.
                fila++;
                folio++;
                // Progress is logged every 51 rows. count is checked before it is incremented, so
                // the first message fires on the 52nd item with total = 51, the next on the 103rd
                // with total = 102. A block of 51 items or fewer logs no progress line.
                if (count > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalInicial.ToString());
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + total.ToString() + " - " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
                    // count is reset to 0, and the count++ below then makes it 1, which is why
                    // later messages come 51 rows apart.
                    count = 0;
                }
                count++;
                total++;
            }
            // Written only to the default log, with no console copy, once the loop ends, including
            // for an empty collection.
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }


        /// <summary>
        /// Applies the same row layout, banding, tax derivation and progress logging as
        /// createBody90151701 to _body82101801, continuing from wherever fila was left by the
        /// previous block.
        /// </summary>
        private void createBody82101801()
        {
            // This leaves one blank row between this block and whatever was written before it.
            fila++;
            int column = 1;
            int folio = 1;
            int uuidBG = 0;
            string uuid = "";
            int count = 0;
            int total = 0;
            int totalInicial = 0;

            // The count is taken before sorting; it is the denominator in every progress message
            // of this block.
            totalInicial = _body82101801.Count();
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString());
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);

            // _body82101801 is reassigned to its date-descending order, so later readers of this
            // field see the sorted sequence.
            _body82101801 = _body82101801.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body82101801)
            {
                // BGcOLOR keeps whatever the previous block left in it. Because uuid starts empty,
                // the first comprobante here takes the opposite shade of the last one above.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    uuidBG += 1;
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

                // The column restarts at 1 each row. The order of the writes below must match the
                // order used by the other three methods for the blocks to line up.
                column = 1;

                // UUID
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);
                column++;

                // FechaEmisión
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                column++;

                // FechaTimbrado
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                column++;

                // E/S
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                column++;

                // Tipo de Comprobante
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                column++;

                // Serie
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);
                column++;

                // Folio
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);
                column++;

                // Moneda
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                column++;

                // T.C.
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                column++;

                // ClaveProductoServicio
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);
                column++;
                // Descripcion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);
                column++;
                // RFC
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);
                column++;
                // ClaveUnidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);
                column++;
                // Unidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);
                column++;
                // Cantidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);
                column++;
                // NumeroIdentificacion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);
                column++;
                // ValorUnitario
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);
                column++;
                // Importe
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);
                column++;
                // Importe de impuesto trasladado
                double importeDeImpuestoTrasladado = 0;
                // tipo de impuesto
                string tipoDeImpuesto = "IVA";
                // Base de importe de impuesto
                double BaseImporte = 0.16;
                // Cantidad base de importe de impuesto
                double CantidadBaseImporte = 0;
                // total
                double total_1 = 0;
                // Null when Concepto is null, and counted as 0 below.
                var importe_impuesto = item.Concepto?.Importe;
                // Same tax derivation as above: with no Concepto or no collection, the tax, the
                // base and the added tax all stay 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        foreach (var impuesto in impuestos)
                        {
                            // Exempt entries are excluded whatever their case or padding. Example:
                            // an "Exento" entry of 0 and a "Tasa" entry of 16 sum to 16.
                            if (impuesto.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeDeImpuestoTrasladado += impuesto.Importe;
                            }
                        }
                    }
                    // Example: a summed tax of 8 gives a computed base of 8 / 0.16 = 50.
                    CantidadBaseImporte = importeDeImpuestoTrasladado / BaseImporte;

                }
                // Example: an Importe of 250 with non-exempt taxes of 16 and 24 gives a tax sum of
                // 40, a computed base of 250 and a total of 290.
                total_1 = importeDeImpuestoTrasladado + importe_impuesto.GetValueOrDefault();


                // Importe de impuesto trasladado
                _workbookManager.setCellValueBorderNumber(fila, column, importeDeImpuestoTrasladado);
                column++;
                // tipo de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, tipoDeImpuesto);
                column++;
                // Base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, BaseImporte);
                column++;
                // Cantidad base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, CantidadBaseImporte);
                column++;
                // total gral concepto
                _workbookManager.setCellValueBorderNumber(fila, column, total_1);
                column++;
                // TUA
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                column++;
                // TUA importe
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);
                column++;

                // Advancing here keeps fila one past the last written row when the loop ends.
                fila++;
                folio++;
                // The same 51-row progress cadence as in the first block: the first message comes
                // on the 52nd item, showing total 51 of totalInicial.
                if (count > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalInicial.ToString());
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + total.ToString() + " - " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
                    count = 0;
                }
                count++;
                total++;
            }
            // Logged once after the loop, to the default log only.
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Repeats the same row-writing procedure for _body90151602: it skips a row, sorts by Fecha
        /// descending, bands by UUID change and writes the same 25 columns per item.
        /// </summary>
        private void createBody90151602()
        {
            // fila is shared with the other blocks; this increment is what separates this block
            // from the one above it.
            fila++;
            int column = 1;
            int folio = 1;
            int uuidBG = 0;
            string uuid = "";
            int count = 0;
            int total = 0;
            int totalInicial = 0;

            // The count is taken on the unsorted collection; the sorted sequence assigned below
            // has the same items.
            totalInicial = _body90151602.Count();
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString());
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);

            // After this line, _body90151602 holds the sorted sequence, not the original one.
            _body90151602 = _body90151602.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body90151602)
            {
                // The shade flips only when the UUID differs from the immediately preceding row.
                // The band state continues from the earlier blocks through the shared BGcOLOR
                // field.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    uuidBG += 1;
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

                // Writes are positional from column 1, one column per value, up to column 25.
                column = 1;

                // UUID
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);
                column++;

                // FechaEmisión
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                column++;

                // FechaTimbrado
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                column++;

                // E/S
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                column++;

                // Tipo de Comprobante
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                column++;

                // Serie
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);
                column++;

                // Folio
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);
                column++;

                // Moneda
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                column++;

                // T.C.
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                column++;

                // ClaveProductoServicio
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);
                column++;
                // Descripcion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);
                column++;
                // RFC
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);
                column++;
                // ClaveUnidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);
                column++;
                // Unidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);
                column++;
                // Cantidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);
                column++;
                // NumeroIdentificacion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);
                column++;
                // ValorUnitario
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);
                column++;
                // Importe
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);
                column++;
                // Importe de impuesto trasladado
                double importeDeImpuestoTrasladado = 0;
                // tipo de impuesto
                string tipoDeImpuesto = "IVA";
                // Base de importe de impuesto
                double BaseImporte = 0.16;
                // Cantidad base de importe de impuesto
                double CantidadBaseImporte = 0;
                // total
                double total_1 = 0;
                // Null when Concepto is absent, and counted as 0 below.
                var importe_impuesto = item.Concepto?.Importe;
                // Rows whose Concepto is null skip this block and end with every derived value at
                // 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        foreach (var impuesto in impuestos)
                        {
                            // Only entries whose trimmed, lower-cased TipoFactor is not "exento"
                            // contribute their Importe to the sum.
                            if (impuesto.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeDeImpuestoTrasladado += impuesto.Importe;
                            }
                        }
                    }
                    // The base is the tax sum divided by 0.16. Example: 32 gives 200. An empty
                    // collection gives 0 / 0.16 = 0.
                    CantidadBaseImporte = importeDeImpuestoTrasladado / BaseImporte;

                }
                // A null Importe counts as 0. Example: an Importe of 200 with a tax sum of 32
                // gives a total of 232.
                total_1 = importeDeImpuestoTrasladado + importe_impuesto.GetValueOrDefault();


                // Importe de impuesto trasladado
                _workbookManager.setCellValueBorderNumber(fila, column, importeDeImpuestoTrasladado);
                column++;
                // tipo de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, tipoDeImpuesto);
                column++;
                // Base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, BaseImporte);
                column++;
                // Cantidad base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, CantidadBaseImporte);
                column++;
                // total gral concepto
                _workbookManager.setCellValueBorderNumber(fila, column, total_1);
                column++;
                // TUA
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                column++;
                // TUA importe
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);
                column++;

                // Leaves fila one past this row; after the last item, that is where the next
                // block's leading increment starts from.
                fila++;
                folio++;
                // count is checked before it is incremented, so progress lines appear at items 52,
                // 103, 154 and so on.
                if (count > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalInicial.ToString());
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + total.ToString() + " - " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
                    count = 0;
                }
                count++;
                total++;
            }
            // The closing message is not sent to the console, unlike the count and progress
            // messages.
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Writes the rows for _body78111500 with the same layout and derivations as the other
        /// three methods. It ends with fila one past its last row and BGcOLOR holding the last
        /// band's shade.
        /// </summary>
        private void createBody78111500()
        {
            // Skips one row, so this block starts below the previous one with a blank row in
            // between.
            fila++;
            int column = 1;
            int folio = 1;
            int uuidBG = 0;
            string uuid = "";
            int count = 0;
            int total = 0;
            int totalInicial = 0;

            // The item count before sorting, used as the "of N" figure in the progress lines.
            totalInicial = _body78111500.Count();
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString());
            Common.Loggin.LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);

            // Reassigning the field means later code sees _body78111500 in Fecha-descending order.
            _body78111500 = _body78111500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body78111500)
            {
                // The first item always flips the shade when its UUID is non-empty, because uuid
                // starts as an empty string.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    uuidBG += 1;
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

                // Each row begins at column 1. The writes must stay in the same order as in the
                // other methods so the columns agree across blocks.
                column = 1;

                // UUID
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.UUID);
                column++;

                // FechaEmisión
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                column++;

                // FechaTimbrado
                _workbookManager.setCellValueBorder(fila, column, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                column++;

                // E/S
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                column++;

                // Tipo de Comprobante
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                column++;

                // Serie
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Serie);
                column++;

                // Folio
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.Folio);
                column++;

                // Moneda
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                column++;

                // T.C.
                _workbookManager.setCellValueBorder(fila, column, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                column++;

                // ClaveProductoServicio
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveProductoServicio);
                column++;
                // Descripcion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Descripcion);
                column++;
                // RFC
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.PorCuentaTerceroModel?.RFC);
                column++;
                // ClaveUnidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.ClaveUnidad);
                column++;
                // Unidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Unidad);
                column++;
                // Cantidad
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.Cantidad);
                column++;
                // NumeroIdentificacion
                _workbookManager.setCellValueBorder(fila, column, item.Concepto?.NumeroIdentificacion);
                column++;
                // ValorUnitario
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.ValorUnitario);
                column++;
                // Importe
                _workbookManager.setCellValueBorderNumber(fila, column, item.Concepto?.Importe);
                column++;
                // Importe de impuesto trasladado
                double importeDeImpuestoTrasladado = 0;
                // tipo de impuesto
                string tipoDeImpuesto = "IVA";
                // Base de importe de impuesto
                double BaseImporte = 0.16;
                // Cantidad base de importe de impuesto
                double CantidadBaseImporte = 0;
                // total
                double total_1 = 0;
                // Null when Concepto is null, and counted as 0 below.
                var importe_impuesto = item.Concepto?.Importe;
                // A row reaches the summing loop only when both Concepto and its transferred-tax
                // collection are non-null.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestos = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        foreach (var impuesto in impuestos)
                        {
                            // Case- and space-insensitive exempt filter. Example: entries " exento
                            // " 5 and "Tasa" 48 sum to 48.
                            if (impuesto.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeDeImpuestoTrasladado += impuesto.Importe;
                            }
                        }
                    }
                    // Example: a summed tax of 48 gives a computed base of 48 / 0.16 = 300.
                    CantidadBaseImporte = importeDeImpuestoTrasladado / BaseImporte;

                }
                // Example: an Importe of 300 with a tax sum of 48 gives a total of 348. A missing
                // Concepto gives 0.
                total_1 = importeDeImpuestoTrasladado + importe_impuesto.GetValueOrDefault();


                // Importe de impuesto trasladado
                _workbookManager.setCellValueBorderNumber(fila, column, importeDeImpuestoTrasladado);
                column++;
                // tipo de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, tipoDeImpuesto);
                column++;
                // Base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, BaseImporte);
                column++;
                // Cantidad base de impuesto
                _workbookManager.setCellValueBorderNumber(fila, column, CantidadBaseImporte);
                column++;
                // total gral concepto
                _workbookManager.setCellValueBorderNumber(fila, column, total_1);
                column++;
                // TUA
                _workbookManager.setCellValueBorderNumber(fila, column, "TUA");
                column++;
                // TUA importe
                _workbookManager.setCellValueBorderNumber(fila, column, item?.AerolineaModel?.TUA);
                column++;

                // After the final item, fila points one past the last row of this block.
                fila++;
                folio++;
                // Same cadence as the other blocks: the first progress line comes at the 52nd
                // item, then every 51 rows after that.
                if (count > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalInicial.ToString());
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + total.ToString() + " - " + totalInicial.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
                    count = 0;
                }
                count++;
                total++;
            }
            // A final completion message is written to the default log after the loop, even when
            // the collection was empty.
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
    }
}
