/*
 * Writes the body rows of the third-party concepts XLSX report for four product keys, one method
 * per key, each reading its own _body… sequence and writing one spreadsheet row per record. All
 * four share the row cursor fila, the band colour BGcOLOR and _workbookManager with the rest of
 * the partial class, so each method starts where the previous writer left fila and leaves it on
 * the first unused row. Each record is ordered by comprobante date, banded by colour whenever the
 * UUID changes, written across 25 columns, and given a tax block derived from its transferred
 * taxes. Progress is logged in batches as rows are written.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Utilerias;
using OfficeOpenXml;
using System.Drawing;
using Reporteador.src.Utils;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Common.src.Model;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Writes one row per record of _body25101503, newest Fecha first, starting one row below
        /// the current fila and leaving fila on the row after the last record; the sequence field
        /// is replaced by its sorted form as a side effect.
        /// </summary>
        private void createBody25101503()
        {
            // Skips one row before writing; if fila is 5 on entry, the first record lands on row
            // 6.
            fila++;
            int EnumerableCell = 1;
            int i = 1;
            int count = 0;
            String lstUUID = "";
            int total_value = 0;
            int total = 0;
            int totalCount = 0;
            // Count() enumerates the unsorted sequence once, only to feed the log lines and the
            // progress messages below.
            totalCount = _body25101503.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_INFO, null);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);

            // OrderByDescending is stable, so records with the same Fecha keep their incoming
            // order; rows of one comprobante share its Fecha and stay together unless another
            // comprobante with the same Fecha was interleaved with them.
            _body25101503 = _body25101503.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var registro in _body25101503)
            {
                // The band colour flips only when the UUID differs from the previous row, so all
                // consecutive rows of one comprobante share a colour; lstUUID starts empty, so the
                // first record always flips it.
                if (lstUUID != registro.Comprobante.UUID)
                {
                    lstUUID = registro.Comprobante.UUID;
                    count++;
                    // Two fixed colours alternate: whichever one BGcOLOR currently holds is
                    // swapped for the other, and any other starting value falls into the else
                    // branch.
                    if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        this.BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        this.BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // BGcOLOR is already updated for this record before BGColor is called with the
                // row, status and type.
                this.BGColor(fila, registro.Comprobante.Status, registro.Comprobante.Tipo);


                // Column index restarts at 1 for every row; the cells run in a fixed order up to
                // column 25, so inserting a column here shifts every later one.
                EnumerableCell = 1;

                // Comprobante and its TimbreFiscal are dereferenced without null checks, so each
                // record must carry both; Concepto fields below use ?. and write null when
                // Concepto is absent.
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.UUID);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.Fecha));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.TimbreFiscal.FechaTimbrado));
                EnumerableCell++;
                // Status and type cells get black text and a background chosen by
                // XColorExcelPackageUtils.BGColorStatus from the status or Tipo value.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, registro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Status, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, CFDIUtil.convertTipoComprobante(registro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Tipo, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Serie);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Folio);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.Moneda));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.TipoCambio));
                EnumerableCell++;
                // Columns 10 to 16 hold concept data; a missing Concepto leaves all of them, and
                // ValorUnitario and Importe after them, with null values.
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveProductoServicio);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Descripcion);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.PorCuentaTerceroModel?.RFC); // Concepto --- RFC
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveUnidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Unidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Cantidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.NumeroIdentificacion);
                EnumerableCell++;
                // Columns 17 and 18 use the numeric setter for unit value and line amount.
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.ValorUnitario);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.Importe);
                EnumerableCell++;

                // CALCULO DH IMPUESTO - IVA, TASA, IMPORTE
                double iva = 0;
                string impuesto = "IVA";
                double tasa_iva = 0.16;
                double base_iva = 0;
                double total_Concepy = 0;
                // Importe is kept nullable here and turned into 0 only when the line total is
                // computed.
                double? importe = registro.Concepto?.Importe;


                // With no transferred-tax list, iva and base_iva both stay 0.
                if (registro.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impuestos = registro.Concepto.ConceptoImpuestosTrasladados;
                    // An empty list skips the loop; iva stays 0 and base_iva becomes 0 / 0.16 = 0.
                    if (impuestos.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestos_traslado in impuestos)
                        {
                            // Every transferred tax whose TipoFactor is not "exento" (case and
                            // surrounding spaces ignored) is added, whatever its kind; TipoFactor
                            // must be non-null because Trim is called on it directly.
                            if (impuestos_traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva = iva + impuestos_traslado.Importe;
                            }
                        }

                    }

                    // The base is derived back from the summed tax at a fixed 16 %, not read from
                    // the tax entries; iva 16.00 gives base 16.00 / 0.16 = 100.00.
                    base_iva = iva / tasa_iva;
                }

                // Line total is tax plus line amount; with iva 16.00 and Importe 100.00 this gives
                // 116.00, and a null Importe counts as 0.
                total_Concepy = iva + importe.GetValueOrDefault();

                // Columns 19 to 23 are, in order: tax sum, the literal "IVA", the rate 0.16,
                // derived base and line total.
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, impuesto);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, tasa_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, base_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, total_Concepy);
                EnumerableCell++;
                // Columns 24 and 25 are the literal "TUA" label and the record's AerolineaModel
                // TUA value, null when AerolineaModel is missing.
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, "TUA");
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro?.AerolineaModel?.TUA);
                EnumerableCell++;

                // fila moves to the next row only after all 25 cells are written, so the next
                // record or the next writer never overwrites this one.
                fila++;
                i++;

                // total_value is checked before it is incremented, so the first progress log fires
                // on the 52nd record reporting total 51, and later ones every 51 records (total
                // 102, 153, …).
                if (total_value > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_INFO, null);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);
                    total_value = 0;
                }
                // Both counters advance after the check; total is the number of records already
                // written before the current one.
                total_value++;
                total++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO, null);
        }

        /// <summary>
        /// Same row layout and tax block as createBody25101503, fed from _body80141601; it starts
        /// one row below wherever the previous writer left fila.
        /// </summary>
        private void createBody80141601()
        {
            // The blank row skipped here separates this block from the rows written before it.
            fila++;
            int EnumerableCell = 1;
            int i = 1;
            int count = 0;
            String lstUUID = "";
            int total_value = 0;
            int total = 0;
            int totalCount = 0;
            // Counted on the unsorted sequence, before the field is replaced by its sorted form.
            totalCount = _body80141601.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_INFO, null);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);

            // Newest comprobante date first; the reassigned field is a lazy query, so it is
            // enumerated again by the foreach.
            _body80141601 = _body80141601.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var registro in _body80141601)
            {
                // Colour banding carries on from the BGcOLOR value left by earlier writers, so the
                // first comprobante here takes the opposite of the last band written before it.
                if (lstUUID != registro.Comprobante.UUID)
                {
                    lstUUID = registro.Comprobante.UUID;
                    count++;
                    if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        this.BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        this.BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Called once per row with the row index, after the band colour for this record is
                // settled.
                this.BGColor(fila, registro.Comprobante.Status, registro.Comprobante.Tipo);


                // Reset so the first cell of every row is column 1.
                EnumerableCell = 1;

                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.UUID);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.Fecha));
                EnumerableCell++;
                // FechaTimbrado requires a non-null TimbreFiscal on every comprobante.
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.TimbreFiscal.FechaTimbrado));
                EnumerableCell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, registro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Status, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, CFDIUtil.convertTipoComprobante(registro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Tipo, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Serie);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Folio);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.Moneda));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.TipoCambio));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveProductoServicio);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Descripcion);
                EnumerableCell++;
                // Third-party RFC comes from the concept's PorCuentaTerceroModel; either being
                // null leaves the cell empty.
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.PorCuentaTerceroModel?.RFC); // Concepto --- RFC
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveUnidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Unidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Cantidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.NumeroIdentificacion);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.ValorUnitario);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.Importe);
                EnumerableCell++;

                // CALCULO DH IMPUESTO - IVA, TASA, IMPORTE
                double iva = 0;
                string impuesto = "IVA";
                double tasa_iva = 0.16;
                double base_iva = 0;
                double total_Concepy = 0;
                // Kept as nullable double; a missing Concepto or Importe becomes 0 in the total
                // below.
                double? importe = registro.Concepto?.Importe;


                if (registro.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impuestos = registro.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        // Only non-exempt transferred taxes are summed into iva; exempt entries
                        // add nothing.
                        foreach (ConceptoImpuestoTrasladadoModel impuestos_traslado in impuestos) {
                            if (impuestos_traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva = iva + impuestos_traslado.Importe;
                            }
                        }
  
                    }

                    // Base at the fixed rate: iva 8.00 gives 8.00 / 0.16 = 50.00.
                    base_iva = iva / tasa_iva;
                }

                // Example: iva 8.00 and Importe 50.00 give a line total of 58.00.
                total_Concepy = iva + importe.GetValueOrDefault();

                // Columns 19 to 25 follow the same order as in createBody25101503.
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, impuesto);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, tasa_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, base_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, total_Concepy);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, "TUA");
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro?.AerolineaModel?.TUA);
                EnumerableCell++;

                // Advance to the next row; after the loop fila points to the first unused row.
                fila++;
                i++;

                // Progress is logged to both the info log and the console each time the batch
                // counter passes 50.
                if (total_value > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_INFO, null);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);
                    total_value = 0;
                }
                total_value++;
                total++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO, null);
        }

        /// <summary>
        /// Writes the rows of _body43211507 with the same 25-column layout, banding, tax block and
        /// progress logging as the other body writers.
        /// </summary>
        private void createBody43211507()
        {
            // Leaves one row empty above this block's first record.
            fila++;
            int EnumerableCell = 1;
            int i = 1;
            int count = 0;
            String lstUUID = "";
            int total_value = 0;
            int total = 0;
            int totalCount = 0;
            // A null _body43211507 would throw here, before any row is written.
            totalCount = _body43211507.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_INFO, null);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);

            // Sorting replaces the field's contents with the date-descending query over the same
            // records.
            _body43211507 = _body43211507.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var registro in _body43211507)
            {
                // A UUID change starts a new colour band; repeated UUIDs keep the band.
                if (lstUUID != registro.Comprobante.UUID)
                {
                    lstUUID = registro.Comprobante.UUID;
                    count++;
                    if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        this.BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        this.BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Row-level formatting is applied before the cell values are written.
                this.BGColor(fila, registro.Comprobante.Status, registro.Comprobante.Tipo);


                EnumerableCell = 1;

                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.UUID);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.Fecha));
                EnumerableCell++;
                // Fecha and FechaTimbrado both go through DatetimeUtils.dateFormatMXNullToDateTime
                // before being written to columns 2 and 3.
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.TimbreFiscal.FechaTimbrado));
                EnumerableCell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, registro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Status, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, CFDIUtil.convertTipoComprobante(registro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Tipo, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Serie);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Folio);
                EnumerableCell++;
                // Moneda and TipoCambio are both passed through CFDIUtil.convertMoneda for columns
                // 8 and 9.
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.Moneda));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.TipoCambio));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveProductoServicio);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Descripcion);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.PorCuentaTerceroModel?.RFC); // Concepto --- RFC
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveUnidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Unidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Cantidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.NumeroIdentificacion);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.ValorUnitario);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.Importe);
                EnumerableCell++;

                // CALCULO DH IMPUESTO - IVA, TASA, IMPORTE
                double iva = 0;
                string impuesto = "IVA";
                double tasa_iva = 0.16;
                double base_iva = 0;
                double total_Concepy = 0;
                double? importe = registro.Concepto?.Importe;


                // A null Concepto short-circuits the ?. check, so the block is skipped and iva
                // stays 0.
                if (registro.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> impuestos = registro.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestos_traslado in impuestos)
                        {
                            // A TipoFactor of " Exento " also matches after trimming and
                            // lowercasing and is left out of the sum.
                            if (impuestos_traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva = iva + impuestos_traslado.Importe;
                            }
                        }

                    }

                    // With two non-exempt taxes of 10.00 and 6.00, iva is 16.00 and the base is
                    // 100.00.
                    base_iva = iva / tasa_iva;
                }

                // Uses the nullable Importe read before the tax block, with 0 when it is absent.
                total_Concepy = iva + importe.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, impuesto);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, tasa_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, base_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, total_Concepy);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, "TUA");
                EnumerableCell++;
                // The null-conditional on registro does not protect earlier cells, which already
                // dereference registro.Comprobante.
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro?.AerolineaModel?.TUA);
                EnumerableCell++;

                // One row per record; nothing here merges rows of the same comprobante.
                fila++;
                i++;

                // Logs when the batch counter exceeds 50, then restarts it at 0; the increment
                // below brings it to 1.
                if (total_value > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_INFO, null);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);
                    total_value = 0;
                }
                total_value++;
                total++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO, null);
        }

        /// <summary>
        /// Writes the rows of _body78111802 in the same layout as the other three body writers,
        /// continuing from the shared fila and BGcOLOR.
        /// </summary>
        private void createBody78111802()
        {
            // One blank row before the first record, as in each body writer.
            fila++;
            int EnumerableCell = 1;
            int i = 1;
            int count = 0;
            String lstUUID = "";
            int total_value = 0;
            int total = 0;
            int totalCount = 0;
            // Only drives the log lines; an empty sequence writes no rows and leaves fila one past
            // its entry value.
            totalCount = _body78111802.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_INFO, null);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);

            // Date-descending order; ties keep their incoming order.
            _body78111802 = _body78111802.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var registro in _body78111802)
            {
                // lstUUID is local, so banding comparisons restart with each method while BGcOLOR
                // itself carries over.
                if (lstUUID != registro.Comprobante.UUID)
                {
                    lstUUID = registro.Comprobante.UUID;
                    count++;
                    if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        this.BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        this.BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // The shared BGcOLOR is already set for this comprobante when the row formatting
                // runs.
                this.BGColor(fila, registro.Comprobante.Status, registro.Comprobante.Tipo);


                EnumerableCell = 1;

                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.UUID);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.Fecha));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, DatetimeUtils.dateFormatMXNullToDateTime(registro.Comprobante.TimbreFiscal.FechaTimbrado));
                EnumerableCell++;
                // Status and type share the same background lookup helper, each with its own
                // value.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, registro.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Status, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, EnumerableCell, CFDIUtil.convertTipoComprobante(registro.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(registro.Comprobante.Tipo, true));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Serie);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Comprobante.Folio);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.Moneda));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, CFDIUtil.convertMoneda(registro.Comprobante.TipoCambio));
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveProductoServicio);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Descripcion);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.PorCuentaTerceroModel?.RFC); // Concepto --- RFC
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.ClaveUnidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Unidad);
                EnumerableCell++;
                // Quantity goes through setCellValueBorder rather than the numeric setter used for
                // columns 17 and 18.
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.Cantidad);
                EnumerableCell++;
                _workbookManager.setCellValueBorder(fila, EnumerableCell, registro.Concepto?.NumeroIdentificacion);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.ValorUnitario);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro.Concepto?.Importe);
                EnumerableCell++;

                // CALCULO DH IMPUESTO - IVA, TASA, IMPORTE
                double iva = 0;
                string impuesto = "IVA";
                double tasa_iva = 0.16;
                double base_iva = 0;
                double total_Concepy = 0;
                double? importe = registro.Concepto?.Importe;


                if (registro.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    // Not null at this point because the check above already went through
                    // Concepto.
                    IList<ConceptoImpuestoTrasladadoModel> impuestos = registro.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestos.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestos_traslado in impuestos)
                        {
                            // Any non-exempt entry counts toward iva, whatever its kind.
                            if (impuestos_traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                iva = iva + impuestos_traslado.Importe;
                            }
                        }

                    }

                    // A list whose entries are all exempt gives iva 0 and base 0.
                    base_iva = iva / tasa_iva;
                }

                // Total is iva plus Importe; iva 0 and Importe 250.00 give 250.00.
                total_Concepy = iva + importe.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, impuesto);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, tasa_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, base_iva);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, total_Concepy);
                EnumerableCell++;
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, "TUA");
                EnumerableCell++;
                // Last of the 25 columns; EnumerableCell ends at 26 and is reset on the next
                // record.
                _workbookManager.setCellValueBorderNumber(fila, EnumerableCell, registro?.AerolineaModel?.TUA);
                EnumerableCell++;

                // After the final record fila is the first row any later writer may use.
                fila++;
                i++;

                if (total_value > 50)
                {
                    // The console variant of the progress message puts a line break before the
                    // running total.
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_INFO, null);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total.ToString() + " - " + totalCount.ToString(), TipoLog.LOG_CONSOLE, null);
                    total_value = 0;
                }
                total_value++;
                total++;
            }
            // Written only to the info log once every record in the sequence has been written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO, null);
        }
    }
}
