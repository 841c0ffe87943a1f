/*
 * Writes a one-sheet Excel report of CFDI 3.3 vouchers from the builder's
 * ParametrosReporteCompleto list: one bordered row per voucher, newest first, followed by a block
 * of summed amounts. create runs the steps in a fixed order. It styles row 1, then calls
 * createBody to fill rows from 2 downward while adding to instance totals, then creteHeaders,
 * which needs the leyendas flag that createBody sets. Last comes importesTotalesFinal, which
 * places the totals below the last row using the fila cursor. save writes the workbook to a path
 * and Dispose releases the workbook manager; every cell write goes through IReporteadorEPPlus.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.Completo.V33.XLSX
{
    /// <summary>
    /// The running totals, the row cursor fila and _isLeyendasFiscal get values only from their
    /// initializers and are then advanced by create. A second create on the same instance therefore
    /// continues from the previous last row and adds to the previous totals.
    /// </summary>
    public class ReporterCompletoV33 : IReporteCompleto
    {
        // RGB COLOR
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        // EPPLUS MANAGER
        private readonly IReporteadorEPPlus _workbookManager;

        // LIST BODY DEL REPORTE
        private List<ParametrosReporteCompleto> _body;

        // OPERACIONES FINALES
        private OperacionesFinal _operacionesFinal;

        // HEADER DEL REPORTE
        public List<String> _headers { get; }

        // VARIABLES FINALES DE DATOS
        private double _totalIngresos = 0;
        /// <summary>
        /// These sums hold each voucher's Total in its own currency. totales fills them, and
        /// _totalFinal is rebuilt from ingresos, egresos and nominas after every row, so cancelled
        /// amounts never enter it.
        /// </summary>
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;

        // TOTALES PESOS
        double _totalPesosIngresos = 0;
        /// <summary>
        /// Peso counterparts of the sums above, filled by totalesPesos from each row's converted
        /// total rather than the original-currency Total.
        /// </summary>
        double _totalPesosEgresos = 0;
        double _totalPesosTraslados = 0;
        double _totalPesosCancelados = 0;
        double _totalPesosNominas = 0;
        double _totalPesosFinal = 0;

        // FILA
        int fila = 2;

        // LeyendasFiscales
        private bool _isLeyendasFiscal = false;

        /// <summary>
        /// Any IReporteadorEPPlus can be passed in; the default null makes the report build its own
        /// ExcelPackageManager. _operacionesFinal starts empty and only createBody adds to it.
        /// </summary>
        public ReporterCompletoV33(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }
        /// <summary>
        /// If an exception is raised anywhere here, it is logged and rethrown to the caller, so an
        /// incomplete workbook is never returned as if it were complete.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the ParametrosReporteCompleto list of the builder is used; createBody later
                // replaces this reference with a sorted copy.
                _body = body.ParametrosReporteCompleto;
                // init receives the report title and runs before every getWorksheet call below,
                // including the row-1 styling and all cell writes.
                _workbookManager.init("Reporte completo Versión 3.3");
                LoggerService.LogInfo($"Iniciando el reporte completo Versión 3.3");
                // Row 1 gets a solid dark fill with 12-point white text. EPPlus accepts a
                // background colour only after a fill pattern is set, so PatternType is assigned
                // first.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // createBody must run before creteHeaders because only the body pass sets
                // _isLeyendasFiscal, which decides whether the three leyenda headers are written.
                createBody();
                creteHeaders();
                // fila now points one past the last data row. With 10 vouchers in rows 2 to 11 it
                // is 12, so the totals block starts at row 16.
                importesTotalesFinal(fila);
            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en el reporte completo Versión 3.3 | {ex.Message}");
                // A bare throw rethrows the same exception with its original stack trace after the
                // error entry is logged.
                throw;
            }
            // Returns the same instance so save can be chained after create.
            return this;
        }

        /// <summary>
        /// Before each header, a call sets the width and horizontal alignment of the column about
        /// to receive it, and the FormatNumber variants also set a number format. The index
        /// returned by setCellValueHeader becomes the next column. This sequence therefore has to
        /// stay in the same order as the cells createBody writes: 43 fixed columns plus 3 optional
        /// leyenda columns.
        /// </summary>
        private void creteHeaders()
        {
            var counter = 1;
            // Column 1, the running number, also gets a white font, matching the white-on-dark
            // numbering cells that createBody writes.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(counter, 5, ExcelHorizontalAlignment.Left, Color.White);
            counter = _workbookManager.setCellValueHeader(counter, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Fecha Emisión (Corta)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 15, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 40, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 35, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 30, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 45, ExcelHorizontalAlignment.Left);
            counter = _workbookManager.setCellValueHeader(counter, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 30, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 25, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(counter, 25, ExcelHorizontalAlignment.Right);
            counter = _workbookManager.setCellValueHeader(counter, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 30, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 50, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Fecha Cancelación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 40, ExcelHorizontalAlignment.Center);
            counter = _workbookManager.setCellValueHeader(counter, "Motivo Cancelación");
            counter = _workbookManager.setCellValueHeader(counter, "UUID Sustitución");
            // The leyenda columns 44 to 46 get headers only if at least one voucher had
            // LeyendasFiscales. Rows without them leave those cells empty.
            if (_isLeyendasFiscal)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 50, ExcelHorizontalAlignment.Center);
                counter = _workbookManager.setCellValueHeader(counter, "Disposición fiscal");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 20, ExcelHorizontalAlignment.Center);
                counter = _workbookManager.setCellValueHeader(counter, "Norma");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(counter, 70, ExcelHorizontalAlignment.Center);
                counter = _workbookManager.setCellValueHeader(counter, "Texto leyenda");
            }
        }
        /// <summary>
        /// Writes one row per voucher starting at fila, in descending Fecha order. In the same pass
        /// it feeds each amount into _operacionesFinal and into the status/type totals. Cells are
        /// placed only by the incrementing counter, so the column order here must match
        /// creteHeaders exactly.
        /// </summary>
        private void createBody()
        {
            // Start Column
            var counter = 1;
            // countReport is the 1-based number shown in column N°. It follows the sorted order,
            // so number 1 is the newest voucher.
            var countReport = 1;
            // totalReport counts rows since the last progress log and totalProcesados counts all
            // rows; both are used only in the logging check after each row.
            var totalReport = 0;
            var totalProcesados = 0;
            var tam = 0;
            tam = _body.Count();
            // The same message goes through both LogInfo overloads, once with the default type and
            // once tagged TipoLog.LOG_INFO. The progress and completion messages below follow the
            // same pattern.
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte completo v33 total: {tam.ToString()}");
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte completo v33 total: {tam.ToString()}", TipoLog.LOG_INFO);

            // OrderByDescending builds a new list, so the caller's list keeps its order. LINQ
            // ordering is stable, so vouchers with equal Fecha keep their input order.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            foreach (var item in _body)
            {
                // convertir a pesos
                var subtotalPesos = 0.0;
                var descuentoPesos = 0.0;
                var importePesos = 0.0;
                // All three peso amounts go through the same conversion with the voucher's UUID,
                // Moneda and TipoCambio, and differ only in the amount passed. The results land in
                // columns 38 to 40 and feed both _operacionesFinal and totalesPesos.
                subtotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                importePesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);
                // counter restarts at column 1 for every row. Each write below is followed by
                // counter++, keeping the cell positions in step with the header sequence.
                counter = 1;
                // The row fill is set before the cells, so the colour picked from status and type
                // covers the whole row. Column 1 then overrides it with the dark header fill and
                // white text.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, counter, countReport.ToString(), Color.White, RGB_COLOR_HEADER);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.UUID);
                counter++;
                // Columns 3 and 4 show the same Fecha twice, in the long and short formats
                // produced by DatetimeUtils.
                _workbookManager.setCellValueBorder(fila, counter, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, DatetimeUtils.dateFormatMXNullToDateTimeShort(item.Comprobante?.Fecha));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Movimiento);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Version);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Receptor?.RFC);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Receptor?.Nombre);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Emisor?.RFC);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Emisor?.Nombre);
                counter++;
                // Catalogue codes (regime, voucher type, payment method and form, currency, CFDI
                // use) are written as returned by the CFDIUtil converters.
                _workbookManager.setCellValueBorder(fila, counter, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.PacCertificador);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Status);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Serie);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Folio);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.LugarExpedicion);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item?.Comprobante?.CondicionesPago);
                counter++;
                // TipoCambio and Moneda appear twice per row: here in columns 22 and 23, and again
                // in columns 36 and 37 next to the peso amounts.
                _workbookManager.setCellValueBorder(fila, counter, item?.Comprobante.TipoCambio);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item.Comprobante?.Descripcion);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.TotalTrasladadoIVA);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.TotalTrasladadoIEPS);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.TotalRetenidoIVA);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.TotalRetenidoIEPS);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.TotalRetenidoISR);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.TotalTrasladado);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.TotalRetenidos);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.SubTotal);
                counter++;
                // Each amount written to columns 33 to 35 is also added to _operacionesFinal. Its
                // global values are read back only by the importeGlobal methods.
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);
                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante?.ComprobanteModell?.Descuento);
                counter++;
                _operacionesFinal.addDescuento(item.Comprobante?.ComprobanteModell?.Descuento);

                _workbookManager.setCellValueBorderNumber(fila, counter, item.Comprobante.Total);
                counter++;
                _operacionesFinal.addImporteTotal(item.Comprobante.Total);

                _workbookManager.setCellValueBorder(fila, counter, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item?.Comprobante.TipoCambio);
                counter++;
                _workbookManager.setCellValueBorderNumber(fila, counter, subtotalPesos);
                counter++;
                _operacionesFinal.addSubtotalPesos(subtotalPesos);
                _workbookManager.setCellValueBorderNumber(fila, counter, descuentoPesos);
                counter++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);
                _workbookManager.setCellValueBorderNumber(fila, counter, importePesos);
                counter++;
                _operacionesFinal.addImporteTotalPesos(importePesos);
                // Columns 41 to 43 hold cancellation data: the date as formatted by
                // FechaCancelacionUtil, the reason, and the substituting UUID.
                _workbookManager.setCellValueBorder(fila, counter, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item?.Comprobante?.ComprobanteModell?.Motivo);
                counter++;
                _workbookManager.setCellValueBorder(fila, counter, item?.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                counter++;
                // A non-null LeyendasFiscales adds three cells with its concatenated disposición,
                // norma and texto values. It also sets _isLeyendasFiscal, which stays true for the
                // rest of the run even if later vouchers have none.
                if (item.Comprobante.LeyendasFiscales != null)
                {
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, counter, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    counter++;
                    _workbookManager.setCellValueBorder(fila, counter, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    counter++;
                    _workbookManager.setCellValueBorder(fila, counter, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    counter++;
                }
                // Both total updates receive the row's Status and TipoComprobante. totales gets
                // the original-currency Total and totalesPesos gets the converted importePesos.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, importePesos);
                // fila advances only after the row is complete. At the end of the loop it
                // therefore points one past the last written row, which importesTotalesFinal
                // relies on.
                fila++;
                countReport++;
                // A progress line is logged once more than 50 rows have passed since the last one.
                // The first line reports 51 processed and later lines come every 50 rows (101,
                // 151, ...), so fewer than 52 vouchers produce no progress line.
                if (totalReport > 50)
                {
                    LoggerService.LogInfo($"total: {totalProcesados.ToString()} - {tam.ToString()}");
                    LoggerService.LogInfo($"total: {totalProcesados.ToString()} - {tam.ToString()}", TipoLog.LOG_INFO);
                    totalReport = 0;
                }
                totalReport++;
                totalProcesados++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte completo de la versión 3.3");
            LoggerService.LogInfo($"Se termino de generar el reporte completo de la versión 3.3", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Classifies one voucher by its lower-cased status. For vigente, sin_estatus or an empty
        /// status, the amount goes to ingresos, egresos or nominas for types I, E or N, and any
        /// other type adds nothing. For cancelado, the amount goes to cancelados whatever the type;
        /// any other status is ignored. Status must not be null because ToLower is called on it,
        /// while the type comparison is case-sensitive.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos = _totalIngresos + importe;
                }

                if (tipoComprobante == "E")
                {
                    _totalEgresos = _totalEgresos + importe;
                }

                if (tipoComprobante == "N")
                {
                    _totalNominas = _totalNominas + importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalCancelados = _totalCancelados + importe;
            }

            // The net is rebuilt from the three sums after every call and leaves out cancelled
            // amounts. For example, ingresos 1000, egresos 200 and nominas 300 give 500.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }

        /// <summary>
        /// Applies the same classification as totales to the peso amount and the _totalPesos
        /// fields. The two methods repeat the rules, so a change to one has to be mirrored in the
        /// other for the two halves of the totals block to agree.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos = _totalPesosIngresos + importe;
                }

                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos = _totalPesosEgresos + importe;
                }

                if (tipoComprobante == "N")
                {
                    _totalPesosNominas = _totalPesosNominas + importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalPesosCancelados = _totalPesosCancelados + importe;
            }

            // Like _totalFinal, this is recomputed from the running peso sums on every call, so
            // after the last row it covers all vouchers.
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;
        }

        /// <summary>
        /// Writes a five-row block starting four rows below filaa. Original-currency labels go in
        /// column 3 with sums in column 4, and peso labels go in column 6 with sums in column 7.
        /// With data in rows 2 to 11, filaa is 12, so the block fills rows 16 to 20 and rows 12 to
        /// 15 stay empty.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            var counter = filaa + 4;
            var column = 3;
            var columnsPesos = 6;
            var color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, column, "TOTAL INGRESOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, 4, _totalIngresos, Color.Black, color);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, columnsPesos, "TOTAL INGRESOS PESOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, columnsPesos + 1, _totalPesosIngresos, Color.Black, color);
            counter++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, column, "TOTAL EGRESOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, 4, _totalEgresos, Color.Black, color);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, columnsPesos, "TOTAL EGRESOS PESOS:", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, columnsPesos + 1, _totalPesosEgresos, Color.Black, color);
            counter++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, column, "TOTAL NOMINAS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, 4, _totalNominas, Color.Black, color);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, columnsPesos, "TOTAL NOMINAS PESOS:", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, columnsPesos + 1, _totalPesosNominas, Color.Black, color);
            counter++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, column, "TOTAL CANCELADOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, 4, _totalCancelados, Color.Black, color);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, columnsPesos, "TOTAL CANCELADOS PESOS:", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, columnsPesos + 1, _totalPesosCancelados, Color.Black, color);
            counter++;
            // The TOTAL FINAL row uses a different fill colour from the four rows above it, in
            // both the original-currency and peso halves.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, column, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(counter, columnsPesos, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(counter, columnsPesos + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));
            counter++;
        }

        /// <summary>
        /// Fills the whole worksheet row with the colour that XColorExcelPackageUtils picks from
        /// status and type. createBody passes both through ?., so null can arrive here. The pattern
        /// type is set before the colour for the same EPPlus reason as in create.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var BGColor = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGColor);
        }

        /// <summary>
        /// Like create, this logs any save error and then rethrows it, so callers know when the
        /// save fails.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The success message is logged only after save returns, so a failed save leaves
                // only the error entry.
                _workbookManager.save(path);
                LoggerService.LogInfo($"Guardando el reporte: {path}");
            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en guardar el reporte Completo Versión 3.3 | {ex.Message}");
                throw;
            }
            return this;
        }
        /// <summary>
        /// Writes the global sums from _operacionesFinal as white-on-black numeric cells on a
        /// single row. The original-currency subtotal, discount and total go in columns 32 to 34,
        /// and their peso equivalents in columns 37 to 39.
        /// </summary>
        private void importeGlobal(int fila)
        {
            importeGlobalSubTotal(fila);
            importeGlobalDescuento(fila);
            importeGlobalImporte(fila);

            importeGlobalSubTotalPesos(fila);
            importeGlobalDescuentoPesos(fila);
            importeGlobalImportePesos(fila);
        }

        /// <summary>
        /// Each of these helpers writes one accumulated value. The values cover every voucher only
        /// after createBody has finished adding rows to _operacionesFinal.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
        }
        private void importeGlobalDescuento(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
        }
        private void importeGlobalImporte(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
        }
        private void importeGlobalSubTotalPesos(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }
        private void importeGlobalDescuentoPesos(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
        }
        private void importeGlobalImportePesos(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Disposes the workbook manager, then waits for pending finalizers and forces a
        /// generation-2 collection. _body must be non-null here, because Enumerable.ToList throws
        /// ArgumentNullException on a null source. Calling Dispose before create, or a second time,
        /// therefore throws.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            // _workbookManager is readonly, so once it is disposed this instance has no way to get
            // a new manager.
            _workbookManager.Dispose();
            // Waiting for finalizers before Collect(2) lets the objects whose finalizers just ran
            // be reclaimed in the same full collection.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
