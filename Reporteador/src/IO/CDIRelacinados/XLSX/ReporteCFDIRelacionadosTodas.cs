/*
 * Builds an Excel worksheet with one row per CFDI record through an IReporteadorEPPlus workbook
 * manager, then saves and releases it. create stores the input list, names the sheet and styles
 * row 1. It then writes the body from row 2, and only after that writes the headers in row 1,
 * because the number of trailing related-UUID columns is found while the body is built. save
 * writes the workbook to a path and Dispose drops the list and the manager, so calls go create,
 * save, Dispose. Rows are tinted by status and padded so every row has the same number of
 * related-UUID cells.
 */
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.CDIRelacinados;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.Loggin;
using System.Drawing;
using Reporteador.src.Parametros;
using OfficeOpenXml.Style;

namespace Reporteador.src.IO.CDIRelacinados.XLSX
{
    /// <summary>
    /// Report writer for the "Todas" sheet; create returns the same instance so save can be chained
    /// on it.
    /// </summary>
    public class ReporteCFDIRelacionadosTodas : IReporteCFDIRelacionados, IDisposable
    {
        /// <summary>
        /// Owns the worksheet for the life of this object; every write and style call goes through
        /// it, and Dispose releases it.
        /// </summary>
        readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Records to write; create assigns it, createBody replaces it with a sorted copy, and
        /// Dispose sets it to null.
        /// </summary>
        private List<ParametrosReporteCFDIRelacionados> _body;
        /// <summary>
        /// Number of related-UUID columns after "Tipo Relación"; set by createBody and read by
        /// creteHeaders, so it is only correct after the body is written.
        /// </summary>
        int countMaxCFDIRelacionado;
        public List<string> _headers { get; }
        /// <summary>
        /// Dark fill shared by the header row and the row-number cells of the body.
        /// </summary>
        Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        public ReporteCFDIRelacionadosTodas(IReporteadorEPPlus workBookManager = null)
        {
            // Uses a new ExcelPackageManager when no manager is passed in.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Builds the whole sheet in memory. Any exception is logged and rethrown, so a caller does
        /// not go on to save() a sheet that is only partly filled.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the ParametrosReporteCFDIRelacionados list of the builder is used by this
                // report.
                this._body = body.ParametrosReporteCFDIRelacionados;
                // The manager must be initialized before getWorksheet is called below.
                _workbookManager.init("CFDIRelacionado Todas");
                LoggerService.LogInfo("Iniciando el reporte CFDIRelacionado Todas", TipoLog.LOG_REPORTE);
                LoggerService.LogInfo("Iniciando el reporte CFDIRelacionado Todas", TipoLog.LOG_REPORTE);

                // Styles the whole of row 1, so the dark fill and white 12-point font also cover
                // any cells past the last header.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // createBody must run before creteHeaders, because it computes
                // countMaxCFDIRelacionado, which sets how many related-UUID header columns are
                // written.
                createBody();
                creteHeaders();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en el reporte CFDiRelacionados Todas | {e.Message}", TipoLog.LOG_REPORTE);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the header cells of row 1 left to right and sets each column's width and
        /// alignment just before its header. Each header call returns the column for the next one,
        /// and the order must match the cell order in createBody: 34 fixed columns up to "Importe",
        /// "Tipo Relación" at column 35, then the related-UUID columns from 36.
        /// </summary>
        private void creteHeaders()
        {
            int colum = 1;
            // Column 1 also gets a white font, matching the white-on-dark row numbers that
            // createBody writes.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(colum, 5, ExcelHorizontalAlignment.Left, Color.White);
            colum = _workbookManager.setCellValueHeader(colum, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Régimen fiscal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "PACCertificador");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Lugar Expedición");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Método de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 30, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Condiciones de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Moneda");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Uso CFDI");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "Descripción");

            // The 11 money columns from "Total Trasladado IVA" to "Importe" are right-aligned and
            // get null as their number format, so any format applied is left to the manager.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Total Trasladado IEPS");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido IEPS");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido ISR");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Total Impuestos Trasladados");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Total Impuestos Retenidos");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Subtotal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Descuento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right, null);
            colum = _workbookManager.setCellValueHeader(colum, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 55, ExcelHorizontalAlignment.Center);

            // "Tipo Relación" and the related-UUID headers use a bordered header call with their
            // own border colors, unlike the plain headers before them.
            colum = _workbookManager.setCellValueHeaderBorderColor(colum, "Tipo Relación", Color.Green);

            // When no record has related CFDIs, no extra columns are added and the sheet ends at
            // "Tipo Relación".
            if (countMaxCFDIRelacionado > 0)
            {
                int i = 1;
                for (int c = 0; c < countMaxCFDIRelacionado; c++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, ExcelHorizontalAlignment.Center);

                    // The headers are numbered from 1, so with a maximum of 3 they read "UUID
                    // Relacionado 1" to "3" in columns 36 to 38.
                    colum = _workbookManager.setCellValueHeaderBorderColor(colum, $"CFDIRelacionado - UUID Relacionado {i}", Color.FromArgb(54, 96, 146));
                    i++;
                }
            }



        }

        /// <summary>
        /// Writes one row per record, starting at row 2 under the header row, and logs progress as
        /// it goes.
        /// </summary>
        private void createBody()
        {
            int row = 2;
            int columna = 1;
            int conteo = 1;
            int countTypeRelacion = 0;
            int conteoMaximo = 0;
            int conteoProceso = 0;
            int cantidadTotalDeRegistros = 0;

            // Read from the unsorted list; the header loop and the padding below both depend on
            // this value.
            countMaxCFDIRelacionado = Reporteador.src.Utils.ReporteCFDIRelacionadosUtil.selectMaxCountCFDIRelacionadosCFDIRelacionado(_body);

            cantidadTotalDeRegistros = _body.Count();

            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de cfdiRelacionados todas total: {cantidadTotalDeRegistros}", TipoLog.LOG_REPORTE);
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de cfdiRelacionados todas total: {cantidadTotalDeRegistros}", TipoLog.LOG_REPORTE);

            // Sorts newest first by Comprobante.Fecha, so the running number in column 1 follows
            // the sorted order, not the input order.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();


            foreach (ParametrosReporteCFDIRelacionados data in _body)
            {
                // Column 1 holds the running row number.
                columna = 1;
                // Fills the whole row with the status color first; the cells for the row number
                // and the voucher type are written afterwards with their own colors, which replace
                // that fill.
                BGColor(row, data.Comprobante.Status, data.Comprobante.Tipo);
                // The row-number cell takes the header colors, white on dark, so it stands out
                // from the status fill.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, columna, conteo.ToString(), Color.White, RGB_COLOR_HEADER);
                columna++;
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.UUID);
                // Only the issue date goes through DatetimeUtils; the stamping date on the next
                // line is written as it is, and stays empty when TimbreFiscal is null.
                _workbookManager.setCellValueBorder(row, columna++, DatetimeUtils.dateFormatMXNullToDateTime(data.Comprobante.Fecha));
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.TimbreFiscal?.FechaTimbrado);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Movimiento);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Version);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Receptor?.RFC);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Receptor?.Nombre);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Emisor?.RFC);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Emisor?.Nombre);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Emisor?.RegimenFiscal);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.PacCertificador);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Status);
                // The voucher-type cell gets a background chosen from Comprobante.Tipo with black
                // text, on top of the status fill.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, columna++, data.Comprobante.TipoComprobante, Color.Black, XColorExcelPackageUtils.BGColorTipoReport(data.Comprobante.Tipo));
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Serie);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Folio);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.LugarExpedicion);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.MetodoPago);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.FormaPago);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.CondicionesPago);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.TipoCambio);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Moneda);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante?.Receptor?.UsoCFDI);
                _workbookManager.setCellValueBorder(row, columna++, data.Comprobante.Descripcion);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.TotalTrasladadoIVA);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.TotalTrasladadoIEPS);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.TotalRetenidoIVA);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.TotalRetenidoIEPS);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.TotalRetenidoISR);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.TotalTrasladado);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.TotalRetenidos);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.SubTotal);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.Descuento);
                _workbookManager.setCellValueBorderNumber(row, columna++, data.Comprobante.Total);
                // Column 35; written as null when the record has no CFDIRelacionados.
                _workbookManager.setCellValueBorder(row, columna++, data.CFDIRelacionados?.TipoRelacion);

                // Three cases: a non-empty list writes its UUIDs and pads, a null list writes
                // zeros, and an empty list writes nothing, leaving those cells unset.
                if (data.CFDIRelacionados?.CFDIRelacionado != null)
                {
                    if (data.CFDIRelacionados.CFDIRelacionado.Count > 0)
                    {
                        countTypeRelacion = data.CFDIRelacionados.CFDIRelacionado.Count;

                        foreach (CFDIRelacionadoModel item in data.CFDIRelacionados.CFDIRelacionado)
                        {
                            _workbookManager.setCellValueBorder(row, columna, item.UUIDRelacionado);
                            columna++;
                        }

                        // Blank cells keep the grid rectangular; with a maximum of 3 and a row
                        // holding 1 UUID, the UUID goes to column 36 and blanks go to 37 and 38.
                        // When the difference is zero or negative, the loop below does not run.
                        int typesMissing = (countMaxCFDIRelacionado - countTypeRelacion);

                        for (int i = 0; i < typesMissing; i++)
                        {
                            _workbookManager.setCellValueBorder(row, columna, "");
                            columna++;
                        }
                    }
                }
                else
                {
                    // A row with no related list gets 0 in each related-UUID column, not blanks.
                    if (countMaxCFDIRelacionado != 0)
                    {
                        for (int i = 0; i < countMaxCFDIRelacionado; i++)
                        {
                            _workbookManager.setCellValueBorder(row, columna, 0);
                            columna++;
                        }
                    }
                }

                row++;
                conteo++;


                // conteoMaximo is checked before it is incremented, so the first progress line
                // comes on the 52nd row, reporting 51, and later lines come every 51 rows after
                // the reset.
                if (conteoMaximo > 50)
                {
                    LoggerService.LogInfo($"total: {conteoProceso} - {cantidadTotalDeRegistros}", TipoLog.LOG_REPORTE);
                    LoggerService.LogInfo($"total: {conteoProceso} - {cantidadTotalDeRegistros}", TipoLog.LOG_REPORTE);
                    conteoMaximo = 0;
                }

                conteoMaximo++;
                conteoProceso++;
            }

            LoggerService.LogInfo($"Se termino de generar el reporte de cfdiRelacionados de la versión todas", TipoLog.LOG_REPORTE);
            LoggerService.LogInfo($"Se termino de generar el reporte de cfdiRelacionados de la versión todas", TipoLog.LOG_REPORTE);
        }

        /// <summary>
        /// Sets a solid row-wide fill from the status color; the tipo parameter is not read here.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color colorResolve = XColorExcelPackageUtils.BGColorStatus(status);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(colorResolve);
        }

        /// <summary>
        /// Save errors are logged and rethrown. The success message is logged only after save
        /// returns without an exception.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The save call comes before the log line, so "Guardando el reporte" appears only
                // when the workbook was actually written.
                _workbookManager.save(path);
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_REPORTE);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en guardar el reporte CFDiRelacionados Todas | {e.Message}", TipoLog.LOG_REPORTE);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Expects create to have run, since it reads _body; after it returns, neither save nor
        /// create can be used on this instance.
        /// </summary>
        public void Dispose()
        {
            this._body.ToList().Clear();
            // Clearing the reference lets the record list be collected.
            this._body = null;

            // Releases the workbook before the forced collection below, so the package is no
            // longer referenced when the collection runs.
            _workbookManager.Dispose();
            // Waits for pending finalizers, then runs a generation-2 collection, which blocks the
            // calling thread until both finish.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
