/*
 * Writes the body rows of a spreadsheet report of invoice line items, with one method per product
 * key group, and also saves and disposes the report. Each createBody method reads its own
 * collection field and sorts it by comprobante date, newest first. It then writes one row per item
 * into 25 columns through the shared _workbookManager, starting one row below the shared fila
 * field and leaving fila on the row after its last. For each row, the non-exempt transferred tax
 * amounts are summed, and a base and a total are derived from them using a fixed 0.16 rate.
 * Progress goes to the logger in batches, save reports failures only through the log, and Dispose
 * releases collections and the workbook manager before forcing a garbage collection.
 */
using System;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros.Especializado;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter
    {
        /// <summary>
        /// Writes one row per element of _body43211500. The other three createBody methods repeat
        /// this body step for step with their own collection and parameter type, so a column change
        /// made here leaves those sections out of step unless it is repeated there.
        /// </summary>
        private void createBody43211500()
        {

            // fila is shared with the rest of the class. This advance starts writing one row below
            // where fila stood on entry, and the loop below leaves fila on the first row after the
            // last one written.
            fila += 1;
            // numero is the 1-based column being written and is reset to 1 for each item. count
            // starts at 1 and rises once per row. grupo counts runs of consecutive rows that share
            // a UUID.
            int numero = 1, count = 1, grupo = 0;
            // uuid holds the UUID of the previous row, so a change can be detected in the loop.
            string uuid = "";

            // numeroArchivosProcesar is the total to process, numeroArchivosProcesados the number
            // of rows finished so far, and process the number of rows since the last progress
            // message.
            int numeroArchivosProcesar = 0;
            int numeroArchivosProcesados = 0;
            int process = 0;

            #region Body

            // Count() enumerates the unsorted sequence once, so the total is taken before the sort
            // is attached to the field.
            numeroArchivosProcesar = _body43211500.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}", TipoLog.LOG_CONSOLE);

            // OrderByDescending is lazy and stable. The field now holds a sorted view that is
            // evaluated when the foreach starts, and items with equal Fecha keep their source
            // order, so the lines of one comprobante stay in their relative order.
            _body43211500 = _body43211500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave43211500 item in _body43211500)
            {
                // Only consecutive rows are compared, so a UUID that comes back after a different
                // one starts a fresh run. For UUIDs A, A, B, A, grupo ends at 3 and BGcOLOR flips
                // three times.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    grupo += 1;

                    // If BGcOLOR already holds the first ARGB value, it switches to the second.
                    // Any other value, including whatever it started with, becomes the first.
                    // Successive runs therefore alternate between the two.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255)) //rgb(192 211 255)
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                // Called before any cell of the row is written. The whole row gets its fill first,
                // and the status and type cells then receive their own background from
                // BGColorStatus.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                #region Columns of the parameters

                // Each write is followed by numero++, so the order of the blocks below is the
                // column order. The layout is 1 UUID, 2 Fecha, 3 FechaTimbrado, 4 Status, 5 type,
                // 6 Serie, 7 Folio, 8 Moneda, 9 TipoCambio, 10 to 18 the Concepto fields, 19 to 23
                // the tax columns, and 24 and 25 the TUA label and value.
                numero = 1;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.UUID);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                numero++;

                // Comprobante and its TimbreFiscal are read without null checks, so every item
                // needs both.
                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                numero++;

                // Status and type are the two columns written with an explicit black font and a
                // background chosen by BGColorStatus from the Status or the Tipo value.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                numero++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Serie);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Folio);
                numero++;


                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                numero++;


                // From here on the Concepto fields use ?., so an item without a Concepto passes
                // null for these cells instead of throwing. For column 12, the same applies when
                // PorCuentaTerceroModel is missing.
                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveProductoServicio);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Descripcion);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.PorCuentaTerceroModel?.RFC);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveUnidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Unidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Cantidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.NumeroIdentificacion);
                numero++;

                // Unit value and Importe go through the setCellValueBorderNumber variant, while
                // the columns before them use setCellValueBorder.
                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.ValorUnitario);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.Importe);
                numero++;

                // These values are declared inside the loop, so every row starts from a zero tax
                // sum and a zero Base, and nothing carries over from the previous item.
                double TrasladosIVAImporte= 0.00;
                String ImpuestosTrasladosImpuesto = "IVA";
                // The rate is fixed at 0.16 and the tax name at "IVA" for every row, whatever rate
                // or tax the item's traslados carry. Both are written to columns 21 and 20, and
                // the rate is also the divisor for Base.
                double ImpuestosTrasladosTasaOCuota = .16;
                double Base = 0.00;
                double Total = 0.00; 
                // Null when the item has no Concepto or the Concepto has no Importe.
                double? Importe = item.Concepto?.Importe;
                

              
                // With no Concepto or no traslado list, this block is skipped and both the tax sum
                // and Base stay 0.
                if(item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var ListConceptoImpuestoTrasladadoModel = item.Concepto.ConceptoImpuestosTrasladados;
                    // This guard only skips the loop. An empty list still reaches the Base
                    // division, which gives 0 / 0.16 = 0.
                    if (ListConceptoImpuestoTrasladadoModel.Count() > 0)
                    {
                        foreach (var items in ListConceptoImpuestoTrasladadoModel)
                        {
                            // TipoFactor is trimmed and lower-cased before the comparison, so "
                            // Exento " and "EXENTO" are skipped too, and each entry needs a
                            // non-null TipoFactor for the call to succeed. Every other factor adds
                            // its Importe.
                            if (items.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TrasladosIVAImporte += items.Importe;
                            }
                        }
                    }
                    // Base is back-computed from the summed tax rather than read from the
                    // traslados. With traslado amounts of 16.00 (Tasa) and 5.00 (Exento), the sum
                    // is 16.00 and Base is 16.00 / 0.16, which is 100 up to double rounding.
                    Base = TrasladosIVAImporte / ImpuestosTrasladosTasaOCuota;
                }

                // Total is the line Importe plus the non-exempt tax. For example, 100.00 + 16.00 =
                // 116.00. A missing Concepto or Importe counts as 0.
                Total = TrasladosIVAImporte + Importe.GetValueOrDefault();

                // Columns 19 to 23, in order, are the summed tax, the "IVA" label, the fixed rate,
                // Base and Total.
                _workbookManager.setCellValueBorderNumber(fila, numero, TrasladosIVAImporte);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosImpuesto);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosTasaOCuota);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Base);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Total);
                numero++;

                // Column 24 always holds the text "TUA" as a label for the value in column 25.
                _workbookManager.setCellValueBorderNumber(fila, numero, "TUA");
                numero++;

                // Null when the item has no AerolineaModel. The cell then gets whatever
                // setCellValueBorderNumber writes for null.
                _workbookManager.setCellValueBorderNumber(fila, numero, item?.AerolineaModel?.TUA);
                numero++;
                
                #endregion

                // Moves to the next worksheet row only after all 25 columns are written, so each
                // item occupies exactly one row.
                fila += 1;
                count += 1;

                // process is checked before it is incremented. The first message therefore comes
                // on the 52nd item and reports 51 finished rows. Later ones come on every 51st
                // item after that (items 103, 154, and so on), each reporting the rows finished
                // before the current one.
                if (process > 50)
                {
                    // The first call goes to the default log target. The second, with the same
                    // figures split by a line break, goes to the console.
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}");
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}",TipoLog.LOG_CONSOLE);
                    process = 0;
                }
                process += 1;
                numeroArchivosProcesados += 1;
            }

            #endregion

            // Logged after the loop whether or not any rows were written. An empty collection
            // writes nothing here but has still advanced fila by one on entry.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Writes the rows for _body43231500 with the same 25-column layout, tax calculation and
        /// progress logging as createBody43211500.
        /// </summary>
        private void createBody43231500()
        {

            // If fila is not changed between calls, running this right after another createBody
            // method starts this section two rows below that method's last written row, leaving
            // one empty row.
            fila += 1;
            int numero = 1, count = 1, grupo = 0;
            string uuid = "";

            int numeroArchivosProcesar = 0;
            int numeroArchivosProcesados = 0;
            int process = 0;

            #region Body

            numeroArchivosProcesar = _body43231500.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}", TipoLog.LOG_CONSOLE);

            // Replaces the field with the lazily sorted sequence, newest Fecha first. The Count()
            // above ran on the unsorted one.
            _body43231500 = _body43231500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave43231500 item in _body43231500)
            {
                // One BGcOLOR flip and one grupo step per change of UUID between consecutive rows,
                // as in createBody43211500.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    grupo += 1;

                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255)) //rgb(192 211 255)
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                // The row-wide fill is applied before the cells, so the status and type cells can
                // carry their own background.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                #region Columns of the parameters

                numero = 1;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.UUID);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                numero++;

                // Needs a non-null Comprobante and TimbreFiscal on every item.
                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                numero++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                numero++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Serie);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Folio);
                numero++;


                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                numero++;


                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveProductoServicio);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Descripcion);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.PorCuentaTerceroModel?.RFC);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveUnidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Unidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Cantidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.NumeroIdentificacion);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.ValorUnitario);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.Importe);
                numero++;

                double TrasladosIVAImporte = 0.00;
                String ImpuestosTrasladosImpuesto = "IVA";
                double ImpuestosTrasladosTasaOCuota = .16;
                double Base = 0.00;
                double Total = 0.00;
                // Tax sum, Base and Total start from zero for every row, and Importe is null
                // without a Concepto.
                double? Importe = item.Concepto?.Importe;



                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var ListConceptoImpuestoTrasladadoModel = item.Concepto.ConceptoImpuestosTrasladados;
                    if (ListConceptoImpuestoTrasladadoModel.Count() > 0)
                    {
                        foreach (var items in ListConceptoImpuestoTrasladadoModel)
                        {
                            // Entries whose trimmed, lower-cased TipoFactor is "exento" add
                            // nothing. All others add their Importe.
                            if (items.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TrasladosIVAImporte += items.Importe;
                            }
                        }
                    }
                    // Base is derived from the tax sum at the fixed rate, for example 32.00 /
                    // 0.16, which is about 200. It stays 0 when there is no traslado list.
                    Base = TrasladosIVAImporte / ImpuestosTrasladosTasaOCuota;
                }

                // A missing Concepto or Importe counts as 0. Total equals Importe plus the
                // non-exempt tax.
                Total = TrasladosIVAImporte + Importe.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, numero, TrasladosIVAImporte);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosImpuesto);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosTasaOCuota);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Base);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Total);
                numero++;

                // A literal label column, followed by the TUA value or null.
                _workbookManager.setCellValueBorderNumber(fila, numero, "TUA");
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item?.AerolineaModel?.TUA);
                numero++;

                #endregion

                fila += 1;
                count += 1;

                // Progress messages come on items 52, 103, 154 and so on.
                if (process > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}");
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}", TipoLog.LOG_CONSOLE);
                    process = 0;
                }
                process += 1;
                numeroArchivosProcesados += 1;
            }

            #endregion

            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// A third copy of the row writer, over _body40101701 and ParametrosConceptosClave40101701
        /// items, with the same columns and tax rules.
        /// </summary>
        private void createBody40101701()
        {

            // Advances the shared fila before the first row of this section.
            fila += 1;
            int numero = 1, count = 1, grupo = 0;
            string uuid = "";

            int numeroArchivosProcesar = 0;
            int numeroArchivosProcesados = 0;
            int process = 0;

            #region Body

            numeroArchivosProcesar = _body40101701.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}", TipoLog.LOG_CONSOLE);

            // Newest Fecha first. Ties keep their source order because the sort is stable.
            _body40101701 = _body40101701.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave40101701 item in _body40101701)
            {
                // A new run begins whenever the UUID differs from the previous row's.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    grupo += 1;

                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255)) //rgb(192 211 255)
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                // Fills the whole row before its cells are written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                #region Columns of the parameters

                // numero restarts at column 1 for every item.
                numero = 1;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.UUID);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                numero++;

                // TimbreFiscal must be present, because it is dereferenced directly.
                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                numero++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                numero++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Serie);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Folio);
                numero++;


                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                numero++;


                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveProductoServicio);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Descripcion);
                numero++;

                // Null if either Concepto or its PorCuentaTerceroModel is absent.
                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.PorCuentaTerceroModel?.RFC);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveUnidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Unidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Cantidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.NumeroIdentificacion);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.ValorUnitario);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.Importe);
                numero++;

                double TrasladosIVAImporte = 0.00;
                String ImpuestosTrasladosImpuesto = "IVA";
                double ImpuestosTrasladosTasaOCuota = .16;
                double Base = 0.00;
                double Total = 0.00;
                // Null when there is no Concepto or no Importe.
                double? Importe = item.Concepto?.Importe;



                // Without a traslado list, the tax sum and Base remain 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var ListConceptoImpuestoTrasladadoModel = item.Concepto.ConceptoImpuestosTrasladados;
                    if (ListConceptoImpuestoTrasladadoModel.Count() > 0)
                    {
                        foreach (var items in ListConceptoImpuestoTrasladadoModel)
                        {
                            // Case-insensitive match on the trimmed factor. Exempt entries are
                            // left out of the sum.
                            if (items.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TrasladosIVAImporte += items.Importe;
                            }
                        }
                    }
                    // For example, a tax sum of 8.00 gives Base 8.00 / 0.16, which is about 50.
                    Base = TrasladosIVAImporte / ImpuestosTrasladosTasaOCuota;
                }

                // A missing Concepto or Importe counts as 0.
                Total = TrasladosIVAImporte + Importe.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, numero, TrasladosIVAImporte);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosImpuesto);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosTasaOCuota);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Base);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Total);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, "TUA");
                numero++;

                // Null without an AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, numero, item?.AerolineaModel?.TUA);
                numero++;

                #endregion

                // One worksheet row per item.
                fila += 1;
                count += 1;

                // Logs first after 51 finished rows, then after every further 51.
                if (process > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}");
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}", TipoLog.LOG_CONSOLE);
                    process = 0;
                }
                process += 1;
                numeroArchivosProcesados += 1;
            }

            #endregion

            // Runs even when the collection was empty.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// The fourth copy of the row writer, over _body44121600 and
        /// ParametrosConceptosClave44121600 items, with the same 25 columns and tax rules.
        /// </summary>
        private void createBody44121600()
        {

            // Advances the shared fila, as each createBody method does on entry.
            fila += 1;
            int numero = 1, count = 1, grupo = 0;
            string uuid = "";

            int numeroArchivosProcesar = 0;
            int numeroArchivosProcesados = 0;
            int process = 0;

            #region Body

            // The total is counted on the sequence before the sort is attached.
            numeroArchivosProcesar = _body44121600.Count();
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}");
            LoggerService.LogInfo($"Reporte de conceptos | clave 78111502 | {numeroArchivosProcesar.ToString()}", TipoLog.LOG_CONSOLE);

            // Items are sorted by comprobante date, newest first.
            _body44121600 = _body44121600.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave44121600 item in _body44121600)
            {
                // A UUID that reappears after a different one counts as a new run.
                if (uuid != item.Comprobante.UUID)
                {
                    uuid = item.Comprobante.UUID;
                    grupo += 1;

                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255)) //rgb(192 211 255)
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                // The row fill is set first, and cells 4 and 5 override it with their own
                // background.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                #region Columns of the parameters

                numero = 1;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.UUID);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                numero++;

                // Comprobante and TimbreFiscal must not be null.
                _workbookManager.setCellValueBorder(fila, numero, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                numero++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                numero++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numero, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Serie);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Comprobante.Folio);
                numero++;


                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                numero++;


                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveProductoServicio);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Descripcion);
                numero++;

                // The RFC comes from PorCuentaTerceroModel and is null when that model or the
                // Concepto is missing.
                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.PorCuentaTerceroModel?.RFC);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.ClaveUnidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Unidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.Cantidad);
                numero++;

                _workbookManager.setCellValueBorder(fila, numero, item.Concepto?.NumeroIdentificacion);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.ValorUnitario);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item.Concepto?.Importe);
                numero++;

                double TrasladosIVAImporte = 0.00;
                String ImpuestosTrasladosImpuesto = "IVA";
                double ImpuestosTrasladosTasaOCuota = .16;
                double Base = 0.00;
                double Total = 0.00;
                // Null without a Concepto or Importe.
                double? Importe = item.Concepto?.Importe;



                // The tax sum and Base stay 0 when there is no traslado list.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var ListConceptoImpuestoTrasladadoModel = item.Concepto.ConceptoImpuestosTrasladados;
                    if (ListConceptoImpuestoTrasladadoModel.Count() > 0)
                    {
                        foreach (var items in ListConceptoImpuestoTrasladadoModel)
                        {
                            // Each entry needs a non-null TipoFactor. Any factor other than
                            // "exento" adds its Importe.
                            if (items.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TrasladosIVAImporte += items.Importe;
                            }
                        }
                    }
                    // Derived at the fixed 0.16 rate. An empty list gives 0.
                    Base = TrasladosIVAImporte / ImpuestosTrasladosTasaOCuota;
                }

                // Line Importe plus tax. A missing Importe counts as 0.
                Total = TrasladosIVAImporte + Importe.GetValueOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, numero, TrasladosIVAImporte);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosImpuesto);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, ImpuestosTrasladosTasaOCuota);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Base);
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, Total);
                numero++;

                // Label column 24, followed by the TUA value in column 25.
                _workbookManager.setCellValueBorderNumber(fila, numero, "TUA");
                numero++;

                _workbookManager.setCellValueBorderNumber(fila, numero, item?.AerolineaModel?.TUA);
                numero++;

                #endregion

                // Moves to the next worksheet row after all columns are written.
                fila += 1;
                count += 1;

                // Checked before process is incremented, so messages come on items 52, 103, 154
                // and so on.
                if (process > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 |  - total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}");
                    LoggerService.LogInfo($"Generando el reporte | clave 78111502 | {Environment.NewLine}total: {numeroArchivosProcesados.ToString()} - {numeroArchivosProcesar.ToString()}", TipoLog.LOG_CONSOLE);
                    process = 0;
                }
                process += 1;
                numeroArchivosProcesados += 1;
            }

            #endregion

            // Logged once after the loop.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }

        /// <summary>
        /// Paints the whole row with a solid white background
        /// </summary>
        /// <param name="row">row where change the color</param>
        /// <param name="status">comprobante status</param>
        /// <param name="tipo">comprobante type</param>
        public void BGColor(int row, string status, string tipo)
        {
            // Styles the whole worksheet row through getWorksheet().Row(row), and the status and
            // tipo arguments do not change the fill. EPPlus requires a pattern type before it
            // accepts a background color, so Solid is set first.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.White);
        }

        /// <summary>
        /// Saves through _workbookManager and returns this so that calls can be chained. Any
        /// exception from the save is caught and logged, so the caller gets this back either way
        /// and cannot tell from the return value whether the file was written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // Logged only when the save call returned without throwing.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the log.
                LoggerService.LogError("Error en generar el reporte de conceptos terceros 3.3 | " + ex.Message);
            }
            return this;
        }

        public void Dispose()
        {
            // Each of these three collection fields is set to null after its Clear call, so the
            // reporter no longer refers to those sequences, and reading these fields after Dispose
            // meets null.
            _body78111502.ToList().Clear();
            _body78111502 = null;
            _body80141628.ToList().Clear();
            _body80141628 = null;
            _body90111501.ToList().Clear();
            _body90111501 = null;

            // The workbook manager is disposed before the forced collection runs.
            _workbookManager.Dispose();
            // WaitForPendingFinalizers blocks until the queued finalizers have run, and then
            // Collect(2) collects generations 0 through 2.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
