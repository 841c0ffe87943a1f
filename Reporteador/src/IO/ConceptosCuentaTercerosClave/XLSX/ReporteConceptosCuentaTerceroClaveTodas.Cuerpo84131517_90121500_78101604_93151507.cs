/*
 * Four private methods write data rows into a workbook through _workbookManager, each reading its
 * own collection field (_body84131517, _body90121500, _body78101604 or _body93151507) of items
 * that pair a Comprobante with one Concepto. Each method sorts its collection by Fecha, newest
 * first, and writes one 25-column row per item: document fields, line-item fields, a computed VAT
 * block and a TUA value. The methods share the row cursor fila and the band colour BGcOLOR with
 * the rest of the partial class. Each starts one row below where fila was left and leaves fila one
 * row past its last data row. BGcOLOR flips whenever the UUID changes between consecutive rows,
 * and progress is logged in batches while rows are written.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Common.src.Utilerias.DatetimeUtils;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        #region Body clave 84131517

        /// <summary>
        /// Writes one row per item of _body84131517. With an empty collection it only moves fila
        /// down by one and logs the zero count. On return fila points at the first free row below
        /// the data, so a following writer can continue from there.
        /// </summary>
        private void createBody84131517()
        {

            // Moves off the row the cursor currently points at, so the first data row goes on the
            // next row.
            fila++;

            // number is the 1-based column cursor. It is reset to 1 for every row and advanced
            // after each cell, so the 25 cells of a row fill columns 1 to 25.
            int number = 1;
            int num = 1;
            int _countDocTemp = 0;
            // _UUIDTemp holds the UUID of the previous row, so a change of document can be
            // detected.
            string _UUIDTemp = "";

            // _totalCache counts rows since the last progress message, and _total counts all rows
            // written so far.
            int _totalCache = 0;
            int _total = 0;
            int _totalDocuments = 0;

            // The count is taken before sorting. Count() enumerates the sequence once, and sorting
            // does not change how many items there are.
            _totalDocuments = _body84131517.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}", TipoLog.LOG_INFO);
            // The sorted sequence replaces the field itself. OrderByDescending is deferred, so the
            // sort runs when the foreach below enumerates it. The sort is stable, so items with
            // equal Fecha keep their earlier relative order.
            this._body84131517 = this._body84131517.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave84131517 item in _body84131517)
            {
                // A UUID that differs from the row above starts a new colour band, and adjacent
                // rows of the same document keep one colour.
                if (_UUIDTemp != item.Comprobante.UUID)
                {
                    _UUIDTemp = item.Comprobante.UUID;
                    _countDocTemp++;

                    // Toggles between the two colours. If BGcOLOR holds any other value, including
                    // one left by earlier code, the next band gets (192, 211, 255).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // BGColor gets the row together with the document's Status and Tipo, and it runs
                // before any value is written to that row.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                number = 1;

                // Columns 1 to 9 come from the Comprobante: UUID, Fecha, FechaTimbrado, Status,
                // type, Serie, Folio, Moneda and TipoCambio.
                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.UUID);
                number++;

                // Both dates pass through dateFormatMXNullToDateTime from the statically imported
                // DatetimeUtils. Comprobante and its TimbreFiscal are dereferenced without a null
                // check, so both must be present.
                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                number++;
                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                number++;
                // In the status cell the text is black and the background comes from BGColorStatus
                // for that status.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, item.Comprobante.Status, Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                number++;

                // The type cell shows the converted TipoComprobante, but its background comes from
                // Comprobante.Tipo, the same value passed to BGColor above.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                number++;

                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Serie);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Folio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                number++;
                // convertMoneda is applied to TipoCambio as well as to Moneda.
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                number++;
                // Columns 10 to 18 come from the Concepto. Every access is null-conditional, so a
                // missing Concepto passes null to the cell writer instead of throwing.
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveProductoServicio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Descripcion);
                number++;
                // The RFC is read through Concepto.PorCuentaTerceroModel, and a null at either
                // step yields null.
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.PorCuentaTerceroModel?.RFC);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveUnidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Unidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Cantidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.NumeroIdentificacion);
                number++;
                // ValorUnitario and Importe go through the numeric writer, unlike the text cells
                // before them, including Cantidad.
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.ValorUnitario);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.Importe);
                number++;

                // The VAT block fills columns 19 to 23: the summed tax amount, the label "IVA",
                // the fixed rate 0.16, a base derived from the amount, and the amount plus
                // Importe.
                double importeIva = 0;
                string tasaIva = "IVA";
                double tasaIvaporce = 0.16;
                double baseIva = 0;
                double totalMasIva = 0;
                double? importeConcepto_to = item.Concepto?.Importe;
                IList<ConceptoImpuestoTrasladadoModel> ConceptoImpuestosTrasladados = item.Concepto?.ConceptoImpuestosTrasladados;
                // With no tax list, importeIva and baseIva both stay 0. An empty list gives the
                // same result, because 0 / 0.16 is 0.
                if (ConceptoImpuestosTrasladados != null)
                {
                    if (ConceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel iterator in ConceptoImpuestosTrasladados)
                        {
                            // Entries whose TipoFactor, trimmed and lower-cased, equals "exento"
                            // are skipped, so " Exento " is skipped too. Every other factor is
                            // added whatever its rate. Example: a Tasa entry of 16 and an Exento
                            // entry of 5 sum to 16.
                            if (iterator.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeIva = importeIva + iterator.Importe;
                            }
                        }
                    }
                    // The base is recovered by dividing the summed amount by the fixed 0.16, not
                    // by each entry's own rate. Example: importeIva 32 gives baseIva 200.
                    baseIva = importeIva / tasaIvaporce;
                }
                // A missing Concepto or Importe counts as 0. Example: Importe 100 with one "Tasa"
                // tax of 16 gives totalMasIva 116.
                totalMasIva = importeIva + importeConcepto_to.GetValueOrDefault();
                // The rate column always gets 0.16 and the label column "IVA", whatever the
                // traslados contain.
                _workbookManager.setCellValueBorderNumber(fila, number, importeIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIvaporce);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, baseIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, totalMasIva);
                number++;
                // Column 24 holds the literal label "TUA" and column 25 holds AerolineaModel.TUA,
                // which is null when AerolineaModel is missing.
                _workbookManager.setCellValueBorderNumber(fila, number, "TUA");
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item?.AerolineaModel?.TUA);
                number++;
                // Advancing fila after each row keeps the cursor on the next free row, both for
                // the next item and for code that runs after this method.
                fila++;

                num++;

                // _totalCache is checked before it is incremented. So the first message comes on
                // the 52nd item and reports 51 rows, and the next on the 103rd item reporting 102,
                // then every 51 items after that.
                if (_totalCache > 50)
                {
                    // Each progress message is logged twice, once through the plain LogInfo
                    // overload and once with TipoLog.LOG_INFO. _total counts only the rows before
                    // the current one.
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + _total.ToString() + " - " + _totalDocuments.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + $"total: " + _total.ToString() + " - " + _totalDocuments.ToString(), TipoLog.LOG_INFO);
                    _totalCache = 0;
                }
                _totalCache++;
                _total++;
            }

            // Logged once after the loop, also when no rows were written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");

        }

        #endregion

        #region Body clave 90121500

        /// <summary>
        /// Writes _body90121500 with the same 25-column layout, colour banding and cursor handling
        /// as createBody84131517. fila moves one row down before the first item and ends one row
        /// past the last.
        /// </summary>
        private void createBody90121500()
        {

            fila++;

            int number = 1;
            int num = 1;
            int _countDocTemp = 0;
            string _UUIDTemp = "";

            int _totalCache = 0;
            int _total = 0;
            int _totalDocuments = 0;

            // _totalDocuments only feeds the log messages and does not bound the loop.
            _totalDocuments = _body90121500.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}", TipoLog.LOG_INFO);
            // Rows of one document end up adjacent after this sort only if they were already
            // adjacent among the items sharing their Fecha.
            this._body90121500 = this._body90121500.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave90121500 item in _body90121500)
            {
                // A UUID that reappears after another document starts a fresh band, which may get
                // the other colour.
                if (_UUIDTemp != item.Comprobante.UUID)
                {
                    _UUIDTemp = item.Comprobante.UUID;
                    _countDocTemp++;

                    // Example: if BGcOLOR is (192, 211, 255) when a new UUID arrives, it becomes
                    // (255, 237, 215), and the next new UUID turns it back.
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

                // The column cursor is reset here, so every row starts in column 1 whatever the
                // previous row wrote.
                number = 1;

                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.UUID);
                number++;

                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                number++;
                // Like the date in column 2, the stamp date is formatted by
                // dateFormatMXNullToDateTime. TimbreFiscal must be non-null here.
                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                number++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, item.Comprobante.Status, Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                number++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                number++;

                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Serie);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Folio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                number++;
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveProductoServicio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Descripcion);
                number++;
                // The RFC cell gets null if either the Concepto or its PorCuentaTerceroModel is
                // missing.
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.PorCuentaTerceroModel?.RFC);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveUnidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Unidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Cantidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.NumeroIdentificacion);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.ValorUnitario);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.Importe);
                number++;

                // The tax values are recomputed from scratch for each item, and nothing carries
                // over between rows.
                double importeIva = 0;
                string tasaIva = "IVA";
                double tasaIvaporce = 0.16;
                double baseIva = 0;
                double totalMasIva = 0;
                double? importeConcepto_to = item.Concepto?.Importe;
                IList<ConceptoImpuestoTrasladadoModel> ConceptoImpuestosTrasladados = item.Concepto?.ConceptoImpuestosTrasladados;
                if (ConceptoImpuestosTrasladados != null)
                {
                    if (ConceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel iterator in ConceptoImpuestosTrasladados)
                        {
                            // Example: traslados of 16 (Tasa) and 8 (Cuota) add up to 24, because
                            // only "exento" is left out.
                            if (iterator.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeIva = importeIva + iterator.Importe;
                            }
                        }
                    }
                    // Example: importeIva 24 gives baseIva 150, because the divisor stays 0.16
                    // whatever rates the entries had.
                    baseIva = importeIva / tasaIvaporce;
                }
                // A missing Concepto.Importe counts as 0. Example: Importe 200
                // plus VAT 32 gives 232.
                totalMasIva = importeIva + importeConcepto_to.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, number, importeIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIvaporce);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, baseIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, totalMasIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, "TUA");
                number++;
                // item itself is accessed null-conditionally here, so a null AerolineaModel or a
                // null item writes null into column 25.
                _workbookManager.setCellValueBorderNumber(fila, number, item?.AerolineaModel?.TUA);
                number++;
                fila++;

                num++;

                // Progress uses the same batching as the first writer: the first message on item
                // 52, then every 51 items.
                if (_totalCache > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + _total.ToString() + " - " + _totalDocuments.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + $"total: " + _total.ToString() + " - " + _totalDocuments.ToString(), TipoLog.LOG_INFO);
                    _totalCache = 0;
                }
                _totalCache++;
                _total++;
            }

            // The closing message is the same for all four writers.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");

        }

        #endregion

        #region Body clave 78101604

        /// <summary>
        /// Writes _body78101604 row by row in the shared layout. It reads and updates the shared
        /// fila and BGcOLOR, so its output position and first band colour depend on what ran
        /// before.
        /// </summary>
        private void createBody78101604()
        {

            fila++;

            int number = 1;
            int num = 1;
            int _countDocTemp = 0;
            string _UUIDTemp = "";

            int _totalCache = 0;
            int _total = 0;
            int _totalDocuments = 0;

            // Counting a deferred sequence enumerates it, and the foreach below enumerates it
            // again, now sorted.
            _totalDocuments = _body78101604.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}", TipoLog.LOG_INFO);
            // Reassigning the field means a later enumeration of _body78101604 sees the sorted
            // order.
            this._body78101604 = this._body78101604.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave78101604 item in _body78101604)
            {
                // _UUIDTemp starts fresh in every writer, but BGcOLOR does not, so the first band
                // here continues the alternation from earlier sections.
                if (_UUIDTemp != item.Comprobante.UUID)
                {
                    _UUIDTemp = item.Comprobante.UUID;
                    _countDocTemp++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Row-level colouring comes first, and the status and type cells then set their
                // own backgrounds over it.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                number = 1;

                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.UUID);
                number++;

                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                number++;
                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                number++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, item.Comprobante.Status, Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                number++;

                // The type cell's text comes from convertTipoComprobante, while its colour comes
                // from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                number++;

                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Serie);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Folio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                number++;
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveProductoServicio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Descripcion);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.PorCuentaTerceroModel?.RFC);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveUnidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Unidad);
                number++;
                // Cantidad goes through the text writer, while the two monetary columns that
                // follow use the numeric writer.
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Cantidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.NumeroIdentificacion);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.ValorUnitario);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.Importe);
                number++;

                double importeIva = 0;
                string tasaIva = "IVA";
                double tasaIvaporce = 0.16;
                double baseIva = 0;
                double totalMasIva = 0;
                double? importeConcepto_to = item.Concepto?.Importe;
                // The tax list is read through Concepto, so a missing Concepto means no list, and
                // importeIva and baseIva stay 0.
                IList<ConceptoImpuestoTrasladadoModel> ConceptoImpuestosTrasladados = item.Concepto?.ConceptoImpuestosTrasladados;
                if (ConceptoImpuestosTrasladados != null)
                {
                    if (ConceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel iterator in ConceptoImpuestosTrasladados)
                        {
                            // The comparison is case-insensitive only through ToLower, and
                            // surrounding spaces are removed by Trim before comparing.
                            if (iterator.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeIva = importeIva + iterator.Importe;
                            }
                        }
                    }
                    // Example: importeIva 8 gives baseIva 50.
                    baseIva = importeIva / tasaIvaporce;
                }
                // A missing Concepto.Importe counts as 0. Example: 50 + 8 = 58.
                totalMasIva = importeIva + importeConcepto_to.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, number, importeIva);
                number++;
                // "IVA" and 0.16 go to columns 20 and 21 unchanged for every row.
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIvaporce);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, baseIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, totalMasIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, "TUA");
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item?.AerolineaModel?.TUA);
                number++;
                // The next item, or the next writer, starts on the row below.
                fila++;

                num++;

                // Example: 120 items produce messages at items 52 and 103, reporting 51 and 102.
                if (_totalCache > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + _total.ToString() + " - " + _totalDocuments.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + $"total: " + _total.ToString() + " - " + _totalDocuments.ToString(), TipoLog.LOG_INFO);
                    _totalCache = 0;
                }
                _totalCache++;
                _total++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");

        }

        #endregion

        #region Body clave 93151507

        /// <summary>
        /// Writes _body93151507 in the same 25-column layout as the other three writers. With an
        /// empty collection fila still moves down one row and both log lines report 0.
        /// </summary>
        private void createBody93151507()
        {

            fila++;

            int number = 1;
            int num = 1;
            int _countDocTemp = 0;
            string _UUIDTemp = "";

            int _totalCache = 0;
            int _total = 0;
            int _totalDocuments = 0;

            // Only logging uses this count, and it is logged twice through the two LogInfo
            // overloads.
            _totalDocuments = _body93151507.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {_totalDocuments.ToString()}", TipoLog.LOG_INFO);
            // The newest Fecha is written first. Equal dates keep the order they had in the
            // collection.
            this._body93151507 = this._body93151507.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave93151507 item in _body93151507)
            {
                // Every change of UUID also increments _countDocTemp.
                if (_UUIDTemp != item.Comprobante.UUID)
                {
                    _UUIDTemp = item.Comprobante.UUID;
                    _countDocTemp++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // BGColor is called once per row, before the first cell of that row is written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                number = 1;

                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.UUID);
                number++;

                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                number++;
                _workbookManager.setCellValueBorder(fila, number, dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                number++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, item.Comprobante.Status, Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                number++;

                // Converted type text, with a background chosen from Comprobante.Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, number, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                number++;

                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Serie);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Comprobante.Folio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                number++;
                _workbookManager.setCellValueBorder(fila, number, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveProductoServicio);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Descripcion);
                number++;
                // Columns 10 to 18 follow the same Concepto mapping as the other writers, each
                // null-conditional.
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.PorCuentaTerceroModel?.RFC);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.ClaveUnidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Unidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.Cantidad);
                number++;
                _workbookManager.setCellValueBorder(fila, number, item.Concepto?.NumeroIdentificacion);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.ValorUnitario);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item.Concepto?.Importe);
                number++;

                double importeIva = 0;
                string tasaIva = "IVA";
                double tasaIvaporce = 0.16;
                double baseIva = 0;
                double totalMasIva = 0;
                double? importeConcepto_to = item.Concepto?.Importe;
                // A null list skips both the sum and the base division.
                IList<ConceptoImpuestoTrasladadoModel> ConceptoImpuestosTrasladados = item.Concepto?.ConceptoImpuestosTrasladados;
                if (ConceptoImpuestosTrasladados != null)
                {
                    if (ConceptoImpuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel iterator in ConceptoImpuestosTrasladados)
                        {
                            // Example: entries of 4 (Tasa) and 3 (Exento) give importeIva 4.
                            if (iterator.TipoFactor.Trim().ToLower() != "exento")
                            {
                                importeIva = importeIva + iterator.Importe;
                            }
                        }
                    }
                    // Example: importeIva 4 gives baseIva 25.
                    baseIva = importeIva / tasaIvaporce;
                }
                // A missing Concepto.Importe counts as 0. Example: 25 + 4 = 29.
                totalMasIva = importeIva + importeConcepto_to.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, number, importeIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, tasaIvaporce);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, baseIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, totalMasIva);
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, "TUA");
                number++;
                _workbookManager.setCellValueBorderNumber(fila, number, item?.AerolineaModel?.TUA);
                number++;
                // After the last item, fila points at the row just below the final data row.
                fila++;

                num++;

                // The log shows rows written before the current one, against the total counted
                // before sorting.
                if (_totalCache > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + _total.ToString() + " - " + _totalDocuments.ToString());
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + $"total: " + _total.ToString() + " - " + _totalDocuments.ToString(), TipoLog.LOG_INFO);
                    _totalCache = 0;
                }
                _totalCache++;
                _total++;
            }

            // Logged after the loop ends, whether or not any rows were written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");

        }

        #endregion

    }
}
