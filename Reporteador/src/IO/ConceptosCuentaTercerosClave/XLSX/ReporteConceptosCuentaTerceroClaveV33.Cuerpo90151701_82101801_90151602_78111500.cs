/*
 * Writes the detail rows of a concepts report into a shared workbook, one method per record
 * collection, and the four methods differ only in which field and row type they read. Each method
 * moves the shared row cursor fila down one row, sorts its records newest Fecha first, and writes
 * 25 cells per record: the invoice data from Comprobante, the line data from Concepto, a derived
 * tax block, and a TUA pair. The tax block adds up the Importe of every transferred tax that is
 * not exempt and derives the Base, Importe and Total cells from that sum. fila and BGcOLOR are
 * fields that carry over between calls, so each method starts at the row and color the previous
 * writer left, and the call order decides where each block lands.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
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
        /// Writes one row per record of _body90151701 and leaves fila on the first row after the
        /// last record. An empty collection still moves fila down by one and writes only the two
        /// count logs and the closing log.
        /// </summary>
        private void createBody90151701()
        {
            // Moves the shared cursor off the row where the previous writer stopped, so the first
            // record gets a row of its own.
            fila++;
            // Column cursor. It is reset to 1 for every record and is 26 once the 25 cells of a
            // row have been written.
            int i1 = 1;
            int contadorRegistro = 1;
            int noHoja = 0;
            // Holds the UUID of the record written just before. Comparing against it marks where
            // one invoice's rows stop and the next invoice's rows start.
            string UUIDAgrupado = "";

            // contador counts the records already written, contadorLog counts the records since
            // the last progress log, and contadorArchivos holds the total that each progress
            // message reports.
            int contador = 0;
            int contadorLog = 0;
            int contadorArchivos = 0;

            // Count() reads the whole collection once before the sort, so the total reflects the
            // unsorted input.
            contadorArchivos = _body90151701.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);

            // Replaces the field with its records ordered by Comprobante.Fecha, newest first.
            // Later code that reads the field sees this order.
            _body90151701 = _body90151701.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave90151701 row in _body90151701)
            {

                // The test is against the previous record only. Rows of one invoice toggle the
                // color once only while they sit next to each other, and an invoice whose rows are
                // split by another invoice toggles again.
                if (UUIDAgrupado != row.Comprobante.UUID)
                {
                    UUIDAgrupado = row.Comprobante.UUID;
                    noHoja++;

                    // Swaps between the two fill colors. Any other starting value, such as one
                    // left by other code, switches to (192, 211, 255). The value carries into the
                    // next record and the next method call.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }

                }
                // Called once per record, before any of its cells are written, with this row's
                // Status and Tipo.
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                i1 = 1;

                // Columns 1 to 9 come from Comprobante, and rows of the same invoice repeat them.
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.UUID); i1++;
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado)); i1++;
                // Column 4 takes both its text and its fill from Status.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, row.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true)); i1++;
                // Column 5 shows the converted TipoComprobante but takes its fill from the
                // separate Tipo property.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Serie); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Folio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.Moneda)); i1++;
                // TipoCambio goes through the same convertMoneda call that Moneda uses.
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio)); i1++;


                // A null Concepto leaves these cells empty, and counts as 0 in the Total step below.
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveProductoServicio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Descripcion); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.PorCuentaTerceroModel?.RFC); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveUnidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Unidad); i1++;
                // Cantidad and NumeroIdentificacion use the plain setter, and only ValorUnitario
                // and Importe in columns 17 and 18 use the numeric one.
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Cantidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.NumeroIdentificacion); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.ValorUnitario); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.Importe); i1++;


                #region impuestos
                // aux2basi is the sum of the Importe of the non-exempt transferred taxes. It is
                // written under Base and feeds both Importe and Total.
                Double aux2basi = 0;
                // impuesto and tasa are fixed for every row, "IVA" and 0.16, whatever the tax
                // records themselves contain.
                String impuesto = "IVA";
                Double tasa = 0.16;
                // iva stays 0 unless the transferred tax list exists.
                Double iva = 0;
                Double aux2impi = 0;

                // This is nullable because of the ?. chain and is read only when Total is
                // computed.
                var aux2imp = row.Concepto?.Importe;

                // A null Concepto or a null list skips the whole block, so Base, Importe and Total
                // come out 0, 0 and the line Importe.
                if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestosTras = row.Concepto?.ConceptoImpuestosTrasladados;

                    // An empty list skips the loop, but the division below still runs and gives 0.
                    if (impuestosTras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel imp in impuestosTras)
                        {
                            // The compare ignores surrounding spaces and case, so "Exento" and "
                            // EXENTO " are both left out. Every other factor value is added.
                            if (imp.TipoFactor.Trim().ToLower() != "exento")
                            {
                                aux2basi = aux2basi + imp.Importe;
                            }
                        }
                    }
                    // Divides the summed tax by the fixed rate. For example, taxes of 8.00 and
                    // 1.60 sum to 9.60, and 9.60 / 0.16 gives about 60.00 in the Importe column.
                    iva = aux2basi / tasa;
                }

                // A null Concepto gives a null aux2imp, counted as 0. For example, Importe 100.00
                // with Base 16.00 gives a Total of 116.00.
                aux2impi = aux2basi + aux2imp.GetValueOrDefault();



                //Base
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2basi); i1++;
                //Impuesto
                _workbookManager.setCellValueBorderNumber(fila, i1, impuesto); i1++;
                //Tasa
                _workbookManager.setCellValueBorderNumber(fila, i1, tasa); i1++;
                //Importe
                _workbookManager.setCellValueBorderNumber(fila, i1, iva); i1++;
                //Total
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2impi); i1++;
                //TUA

                _workbookManager.setCellValueBorderNumber(fila, i1, "TUA"); i1++;
                // Column 25 holds the TUA of AerolineaModel, right after the literal "TUA" label
                // in column 24. A missing AerolineaModel leaves the cell null.
                _workbookManager.setCellValueBorderNumber(fila, i1, row?.AerolineaModel?.TUA); i1++;
                #endregion


                // Moves to the next row once all 25 cells are written, so each record takes
                // exactly one row.
                fila++;

                contadorRegistro++;

                // contadorLog is still 0 when the first record is checked, so the first progress
                // log comes on record 52 and reports 51. After each reset the next one comes 51
                // records later, on record 103 reporting 102.
                if (contadorLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    contadorLog = 0;
                }

                contadorLog++;
                contador++;

            }

            // Runs once after the loop, even when the collection was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Does the same as createBody90151701 for _body82101801, with the same 25-column layout,
        /// so both blocks stay aligned under one header. It moves fila down first and leaves it
        /// after its last row.
        /// </summary>
        private void createBody82101801()
        {
            fila++;
            int i1 = 1;
            int contadorRegistro = 1;
            int noHoja = 0;
            string UUIDAgrupado = "";

            int contador = 0;
            int contadorLog = 0;
            int contadorArchivos = 0;

            // Counted before the sort, and the total is reused in every progress message below.
            contadorArchivos = _body82101801.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);

            // The field is replaced by the copy sorted newest Fecha first.
            _body82101801 = _body82101801.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave82101801 row in _body82101801)
            {

                // The color changes only when the UUID differs from the record just written.
                if (UUIDAgrupado != row.Comprobante.UUID)
                {
                    UUIDAgrupado = row.Comprobante.UUID;
                    noHoja++;

                    // BGcOLOR continues from whatever the previous method call left, so this block
                    // may start on either color.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }

                }
                // Applied before the cells of this row, using Status and Tipo.
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                i1 = 1;

                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.UUID); i1++;
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado)); i1++;
                // Status gives both the text and the fill here, while the next cell takes its fill
                // from Tipo.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, row.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true)); i1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Serie); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Folio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.Moneda)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio)); i1++;


                // The line cells, columns 10 to 18, go blank when Concepto is null.
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveProductoServicio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Descripcion); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.PorCuentaTerceroModel?.RFC); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveUnidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Unidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Cantidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.NumeroIdentificacion); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.ValorUnitario); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.Importe); i1++;

                #region impuestos
                // The tax block is rebuilt for every record, so nothing carries from one row to
                // the next.
                Double aux2basi = 0;
                String impuesto = "IVA";
                Double tasa = 0.16;
                Double iva = 0;
                Double aux2impi = 0;

                var aux2imp = row.Concepto?.Importe;

                // With no transferred tax list, Base and the derived Importe stay 0.
                if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestosTras = row.Concepto?.ConceptoImpuestosTrasladados;

                    if (impuestosTras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel imp in impuestosTras)
                        {
                            // Exempt taxes are skipped whatever their case or surrounding spaces.
                            if (imp.TipoFactor.Trim().ToLower() != "exento")
                            {
                                aux2basi = aux2basi + imp.Importe;
                            }
                        }
                    }
                    // For example, a single non-exempt tax of 16.00 gives about 100.00 here.
                    iva = aux2basi / tasa;
                }

                // A null Concepto counts as 0. For example, Importe 50.00 plus Base 8.00 gives a
                // Total of 58.00.
                aux2impi = aux2basi + aux2imp.GetValueOrDefault();



                //Base
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2basi); i1++;
                //Impuesto
                _workbookManager.setCellValueBorderNumber(fila, i1, impuesto); i1++;
                //Tasa
                _workbookManager.setCellValueBorderNumber(fila, i1, tasa); i1++;
                //Importe
                _workbookManager.setCellValueBorderNumber(fila, i1, iva); i1++;
                //Total
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2impi); i1++;
                //TUA

                _workbookManager.setCellValueBorderNumber(fila, i1, "TUA"); i1++;
                // The TUA value may be null when the record has no AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, i1, row?.AerolineaModel?.TUA); i1++;
                #endregion

                fila++;

                contadorRegistro++;

                // Logs progress every 51 records, first at record 52, and the counter is reset
                // after each log.
                if (contadorLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    contadorLog = 0;
                }

                contadorLog++;
                contador++;

            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes the rows of _body90151602 in the same order and layout as the other two methods,
        /// continuing from the shared fila and BGcOLOR.
        /// </summary>
        private void createBody90151602()
        {
            fila++;
            int i1 = 1;
            int contadorRegistro = 1;
            int noHoja = 0;
            string UUIDAgrupado = "";

            int contador = 0;
            int contadorLog = 0;
            int contadorArchivos = 0;

            // Reads the full count up front for the progress messages.
            contadorArchivos = _body90151602.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);

            // Sorted newest first by invoice date before any row is written.
            _body90151602 = _body90151602.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave90151602 row in _body90151602)
            {

                // A change of UUID from the previous record flips the fill color.
                if (UUIDAgrupado != row.Comprobante.UUID)
                {
                    UUIDAgrupado = row.Comprobante.UUID;
                    noHoja++;

                    // Flips between the two colors. Any other current value moves to (192, 211,
                    // 255).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }

                }
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                i1 = 1;

                // Columns 1 to 9, the invoice fields, are repeated on every line of that invoice.
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.UUID); i1++;
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado)); i1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, row.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true)); i1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Serie); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Folio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.Moneda)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio)); i1++;


                // Columns 10 to 18 hold the line data, and each one tolerates a null Concepto.
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveProductoServicio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Descripcion); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.PorCuentaTerceroModel?.RFC); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveUnidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Unidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Cantidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.NumeroIdentificacion); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.ValorUnitario); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.Importe); i1++;

                #region impuestos
                // Only aux2basi depends on the data. The tax name and rate are constants.
                Double aux2basi = 0;
                String impuesto = "IVA";
                Double tasa = 0.16;
                Double iva = 0;
                Double aux2impi = 0;

                var aux2imp = row.Concepto?.Importe;

                // The division below runs only inside this branch, so a missing list leaves the
                // derived Importe at 0.
                if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestosTras = row.Concepto?.ConceptoImpuestosTrasladados;

                    if (impuestosTras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel imp in impuestosTras)
                        {
                            // Only a factor that reads as exento after trimming and lowercasing is
                            // excluded from the sum.
                            if (imp.TipoFactor.Trim().ToLower() != "exento")
                            {
                                aux2basi = aux2basi + imp.Importe;
                            }
                        }
                    }
                    // For example, 4.80 of non-exempt tax gives about 30.00.
                    iva = aux2basi / tasa;
                }

                // For example, a line Importe of 30.00 with a summed tax of 4.80 gives a Total of
                // 34.80.
                aux2impi = aux2basi + aux2imp.GetValueOrDefault();



                //Base
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2basi); i1++;
                //Impuesto
                _workbookManager.setCellValueBorderNumber(fila, i1, impuesto); i1++;
                //Tasa
                _workbookManager.setCellValueBorderNumber(fila, i1, tasa); i1++;
                //Importe
                _workbookManager.setCellValueBorderNumber(fila, i1, iva); i1++;
                //Total
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2impi); i1++;
                //TUA

                _workbookManager.setCellValueBorderNumber(fila, i1, "TUA"); i1++;
                // The TUA label and value fill the last two columns, 24 and 25.
                _workbookManager.setCellValueBorderNumber(fila, i1, row?.AerolineaModel?.TUA); i1++;
                #endregion

                fila++;

                contadorRegistro++;

                // Progress is logged on records 52, 103, 154 and so on.
                if (contadorLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    contadorLog = 0;
                }

                contadorLog++;
                contador++;

            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes the rows of _body78111500 with the same steps and columns as the other three
        /// methods. It is one row past where fila stood at the start and ends on the first free
        /// row.
        /// </summary>
        private void createBody78111500()
        {
            fila++;
            int i1 = 1;
            int contadorRegistro = 1;
            int noHoja = 0;
            string UUIDAgrupado = "";

            int contador = 0;
            int contadorLog = 0;
            int contadorArchivos = 0;

            // The total shown in the progress logs comes from this single pass over the unsorted
            // collection.
            contadorArchivos = _body78111500.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + contadorArchivos.ToString(), TipoLog.LOG_INFO);

            // After this line the field holds the records in descending Fecha order.
            _body78111500 = _body78111500.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (ParametrosConceptosClave78111500 row in _body78111500)
            {

                // Records of one invoice share a fill color only while they are adjacent after the
                // sort.
                if (UUIDAgrupado != row.Comprobante.UUID)
                {
                    UUIDAgrupado = row.Comprobante.UUID;
                    noHoja++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }

                }
                // Status and Tipo of this record are passed before its cells are written.
                BGColor(fila, row.Comprobante.Status, row.Comprobante.Tipo);
                i1 = 1;

                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.UUID); i1++;
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.Fecha)); i1++;
                // The stamping date comes from TimbreFiscal and is formatted the same way as
                // Fecha.
                _workbookManager.setCellValueBorder(fila, i1, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante.TimbreFiscal.FechaTimbrado)); i1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, row.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Status, true)); i1++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i1, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(row.Comprobante.Tipo, true)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Serie); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Comprobante.Folio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.Moneda)); i1++;
                _workbookManager.setCellValueBorder(fila, i1, CFDIUtil.convertMoneda(row.Comprobante.TipoCambio)); i1++;


                // Line-level cells start at column 10.
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveProductoServicio); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Descripcion); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.PorCuentaTerceroModel?.RFC); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.ClaveUnidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Unidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.Cantidad); i1++;
                _workbookManager.setCellValueBorder(fila, i1, row.Concepto?.NumeroIdentificacion); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.ValorUnitario); i1++;
                _workbookManager.setCellValueBorderNumber(fila, i1, row.Concepto?.Importe); i1++;

                #region impuestos
                // The fixed rate 0.16 is both written to the Tasa column and used as the divisor
                // for the derived Importe.
                Double aux2basi = 0;
                String impuesto = "IVA";
                Double tasa = 0.16;
                Double iva = 0;
                Double aux2impi = 0;

                var aux2imp = row.Concepto?.Importe;

                // Both a null Concepto and a null list fall through with every tax value at 0.
                if (row.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var impuestosTras = row.Concepto?.ConceptoImpuestosTrasladados;

                    if (impuestosTras.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel imp in impuestosTras)
                        {
                            // Each non-exempt tax record adds its Importe, so a line with two
                            // taxed entries sums both.
                            if (imp.TipoFactor.Trim().ToLower() != "exento")
                            {
                                aux2basi = aux2basi + imp.Importe;
                            }
                        }
                    }
                    // For example, a summed tax of 3.20 gives about 20.00 in the Importe column.
                    iva = aux2basi / tasa;
                }

                // For example, a line Importe of 20.00 plus 3.20 gives a Total of 23.20, and a
                // null Concepto gives 0.
                aux2impi = aux2basi + aux2imp.GetValueOrDefault();



                //Base
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2basi); i1++;
                //Impuesto
                _workbookManager.setCellValueBorderNumber(fila, i1, impuesto); i1++;
                //Tasa
                _workbookManager.setCellValueBorderNumber(fila, i1, tasa); i1++;
                //Importe
                _workbookManager.setCellValueBorderNumber(fila, i1, iva); i1++;
                //Total
                _workbookManager.setCellValueBorderNumber(fila, i1, aux2impi); i1++;
                //TUA

                _workbookManager.setCellValueBorderNumber(fila, i1, "TUA"); i1++;
                // Null when the record carries no AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, i1, row?.AerolineaModel?.TUA); i1++;
                #endregion

                // Each record takes exactly one row, so fila ends one past the last record.
                fila++;

                contadorRegistro++;

                // The first log is on record 52 and later ones follow every 51 records.
                if (contadorLog > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + " - total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + System.Environment.NewLine + "total: " + contador.ToString() + " - " + contadorArchivos, TipoLog.LOG_INFO);
                    contadorLog = 0;
                }

                contadorLog++;
                contador++;

            }

            // Logged once after the last row, also when there were no records.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", TipoLog.LOG_INFO);
        }
    }
}
