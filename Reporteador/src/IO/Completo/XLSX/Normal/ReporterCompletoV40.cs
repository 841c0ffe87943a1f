/*
 * Builds one Excel worksheet of comprobante records, with one row per record across 50 fixed
 * columns plus three optional legend columns, followed by a block of totals. create stores the
 * records and styles row 1. It then writes the data rows through createBody, the headers through
 * creteHeaders, and the totals through importesTotalesFinal. Headers come after the body because
 * only createBody finds out whether any record has fiscal legends. For each row, createBody
 * converts subtotal, discount and total to pesos and adds amounts to an OperacionesFinal
 * accumulator and to the status-based running totals kept by totales and totalesPesos. The row
 * cursor fila, the legend flag and every total are instance fields, initialized only when the
 * instance is created.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo.XLSX.Normal
{
    /// <summary>
    /// Counters and totals are never reset after construction, so a second create on the same
    /// instance continues from the previous fila and adds to the previous totals.
    /// </summary>
    public class ReporterCompletoV40 : IReporteCompleto
    {
        /// <summary>
        /// All cell writes, row styling and saving go through this manager, and Dispose releases
        /// it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Holds the builder's list until createBody replaces it with a copy sorted by
        /// Comprobante.Fecha, largest first.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// Collects subtotal, discount and total sums in the record currency and in pesos as rows
        /// are written; the importeGlobal methods read its Global properties.
        /// </summary>
        private OperacionesFinal _operacionesFinal;
        public List<string> _headers { get; }
        /// <summary>
        /// These running totals use each record's own Comprobante.Total and are grouped by status
        /// and type in totales; the Pesos fields below are filled by totalesPesos from the
        /// converted total.
        /// </summary>
        private double _totalIngresos = 0;

        private double _totalEgresos = 0;

        private double _totalNominas = 0;

        private double _totalCancelados = 0;

        /// <summary>
        /// Recomputed after every row as ingresos minus egresos minus nominas, so cancelled amounts
        /// never enter it.
        /// </summary>
        private double _totalFinal = 0;

        private double _totalPesosIngresos = 0;

        private double _totalPesosEgresos = 0;

        private double _totalPesosTraslados = 0;

        /// <summary>
        /// This is the cancelled-invoice total in pesos.
        /// </summary>
        private double _totalPesosCancelados = 0;

        private double _totalPesosNominas = 0;

        /// <summary>
        /// Same rule as _totalFinal, applied to the pesos totals.
        /// </summary>
        private double _totalPesosFinal = 0;

        /// <summary>
        /// Next worksheet row to write. It starts at 2 because row 1 holds the headers. After
        /// createBody it points one past the last data row, and importesTotalesFinal places the
        /// totals from there.
        /// </summary>
        private int fila = 2;

        /// <summary>
        /// Dark grey used as the fill of row 1 and of each data row's N° cell.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// createBody sets this when any record has fiscal legends, and creteHeaders reads it to
        /// decide whether to add the three legend headers, which is why creteHeaders must run after
        /// createBody.
        /// </summary>
        private bool _isLeyendasFiscal = false;

        private bool _isInformacionGlobal = false;

        /// <summary>
        /// A null argument falls back to a new ExcelPackageManager, so the parameterless call still
        /// has a manager.
        /// </summary>
        public ReporterCompletoV40(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }

        /// <summary>
        /// All worksheet writing happens inside one try block. Any exception is logged and
        /// rethrown, so a partly written sheet is never returned as complete.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {

            try
            {
                // The builder's list is stored as is; createBody later swaps it for a sorted copy.
                _body = body.ParametrosReporteCompleto;
                // Every later styling call and write goes through the manager's worksheet, so init
                // comes before all of them.
                _workbookManager.init("Reporte completo Versión 4.0");
                LoggerService.LogInfo($"Iniciando el reporte completo Versión 4.0", TipoLog.LOG_INFO);

                // Styling is applied to the whole of row 1, so the solid fill and white 12-point
                // font cover every header cell, whether creteHeaders ends at column 50 or 53.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The body is written before the headers because createBody sets
                // _isLeyendasFiscal. Swapping these two calls would leave legend data in columns
                // 51 to 53 with no headers.
                createBody();
                creteHeaders();
                // At this point fila is one past the last data row, and the totals block is
                // positioned relative to it.
                importesTotalesFinal(fila);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte completo Versión  4.0 | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }


        /// <summary>
        /// Writes headers from column 1 to 50, plus 51 to 53 when _isLeyendasFiscal is set. For
        /// each column, width and horizontal alignment are set first, then the header text, and the
        /// value returned by setCellValueHeader becomes the next column. The order must match the
        /// cell order in createBody, because neither method names columns explicitly.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;
            //Write an header
            //id
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N°");


            //uuid
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");


            //fecha
            _workbookManager.
                setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");

            //fecha
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión (Corta)");

            //fecha
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Timbrado");

            //Movimiento
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Versión");

            //receptor rfc
            _workbookManager.
                setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");
            _workbookManager.
                setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Receptor");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Domicilio Fiscal Receptor");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Emisor");

            //Exportacion
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Exportación");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "PACCertificador");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Estatus");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Comprobante");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Serie");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Folio");


            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Lugar Expedición");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Método de Pago");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Uso CFDI");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Descripción");

            // From Total Trasladado IVA through Importe, and again for the three Pesos columns,
            // the column also gets a number format for the amounts createBody writes with
            // setCellValueBorderNumber.
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IVA");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IEPS");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido ISR");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Trasladados");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Importe");

            // This second Moneda and Tipo de Cambio pair, columns 39 and 40, sits beside the pesos
            // amounts; createBody writes the same values here as in columns 25 and 26.
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal Pesos");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento Pesos");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Pesos");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Motivo Cancelación");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "UUID Sustitución");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Factura Global");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Periodicidad");


            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Meses");

            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Año");


            // The legend headers appear once for the whole sheet if any row had legends; rows
            // without legends leave columns 51 to 53 empty.
            if (_isLeyendasFiscal)
            {
                _workbookManager
                    .setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Disposición fiscal");


                _workbookManager
                    .setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Norma");


                _workbookManager
                    .setCellValueColFormatToWithAndAlignmenHorizontal(col, 70, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Texto leyenda");
            }
        }


        /// <summary>
        /// Writes one row per record, starting at fila, in descending Fecha order, and numbers them
        /// 1, 2, 3 in that order. Cells go left to right by bumping col, and each row also feeds
        /// _operacionesFinal and the running totals. Example: three records fill rows 2, 3 and 4
        /// and leave fila at 5.
        /// </summary>
        private void createBody()
        {
            int col = 1;
            int consecutivo = 1;
            // indice and acumulador only drive the progress log near the end of the loop.
            var indice = 0;
            int acumulador = 0;
            int total = 0;
            // total is the record count and appears only in log messages.
            total = _body.Count();

            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte completo V40 total: {total}",
                TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte completo V40 total: {total}",
                TipoLog.LOG_INFO);

            //  ordenar por fechas 
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            foreach (ParametrosReporteCompleto item in _body)
            {
                var convertSubTotalPesos = 0.0;
                var convertDescuentoPesos = 0.0;
                var convertImportePesos = 0.0;

                // The same helper converts subtotal, discount and total to pesos from the record's
                // Moneda and TipoCambio, with the UUID passed along. The results are used for the
                // Pesos cells, the pesos sums and totalesPesos.
                convertSubTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);

                convertDescuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);

                convertImportePesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);
                //id
                col = 1;
                // The row fill is set for the whole row before its cells are written, with its
                // colour taken from status and type.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                // The N° cell then overrides the row fill with white on the header grey and shows
                // the 1-based position in the sorted list.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, consecutivo.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;

                //uuid
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.UUID);
                col++;

                //fecha de emision
                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));
                col++;

                //fecha de emision
                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTimeShort(item.Comprobante?.Fecha));
                col++;


                //fecha Timbre Fiscal
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col++;

                //Movimiento
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Movimiento);
                col++;
                //Version
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Version);
                col++;

                //receptor rfc
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Receptor?.RFC);
                col++;


                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Receptor?.Nombre);
                col++;

                // Régimen, exportación, tipo, método and forma de pago, moneda and uso codes pass
                // through CFDIUtil converters before they are written; RFCs, names, domicilio,
                // serie and folio are written as stored.
                _workbookManager
                    .setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor?.RegimenFiscalReceptor));
                col++;

                _workbookManager
                    .setCellValueBorder(fila, col, item.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                col++;

                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Emisor?.RFC);
                col++;


                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Emisor?.Nombre);
                col++;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                col++;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertExportacionUtil(item.Comprobante?.ComprobanteModell?.Exportacion));
                col++;


                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.PacCertificador);
                col++;


                //status
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Status);
                col++;

                // Only the displayed type is converted; totales later compares the raw
                // TipoComprobante code against "I", "E" and "N".
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante));
                col++;

                //serie
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Serie);
                col++;

                //folio
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Folio);
                col++;

                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.LugarExpedicion);
                col++;

                //Motodo de Pago
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                col++;

                //forma de pago
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                col++;

                //Condiciones de pago
                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.CondicionesPago);
                col++;

                //tipo de cambio
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.TipoCambio);
                col++;

                //moneda
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                col++;

                _workbookManager
                   .setCellValueBorder(fila, col, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                col++;

                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Descripcion);
                col++;

                // Tax and amount columns 29 to 38 are written with setCellValueBorderNumber,
                // matching the number-formatted columns set in creteHeaders.
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalTrasladadoIVA);
                col++;

                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalTrasladadoIEPS);
                col++;

                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidoIVA);
                col++;

                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidoIEPS);
                col++;

                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidoISR);
                col++;

                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalTrasladado);
                col++;

                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidos);
                col++;

                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.SubTotal);
                col++;

                // Each sum is added right after the cell showing the same amount: Subtotal from
                // Comprobante.SubTotal, Descuento from ComprobanteModell.Descuento, and Importe
                // from Comprobante.Total.
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.ComprobanteModell?.Descuento);
                col++;

                _operacionesFinal.addDescuento(item.Comprobante?.ComprobanteModell?.Descuento);
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.Total);
                col++;

                _operacionesFinal.addImporteTotal(item.Comprobante.Total);
                // Moneda and Tipo de Cambio are written again here, in columns 39 and 40, beside
                // the pesos amounts.
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                col++;

                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.TipoCambio);
                col++;

                // Pesos columns 41 to 43 show the values converted at the top of the loop, and
                // each value is also added to its matching pesos sum.
                _workbookManager.setCellValueBorderNumber(fila, col, convertSubTotalPesos);
                col++;

                _operacionesFinal.addSubtotalPesos(convertSubTotalPesos);

                _workbookManager.setCellValueBorderNumber(fila, col, convertDescuentoPesos);
                col++;

                _operacionesFinal.addDescuentoPesos(convertDescuentoPesos);

                _workbookManager.setCellValueBorderNumber(fila, col, convertImportePesos);
                col++;

                _operacionesFinal.addImporteTotalPesos(convertImportePesos);


                // Cancellation date, motive and substitution UUID fill columns 44 to 46.
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                col++;

                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.ComprobanteModell?.Motivo);
                col++;

                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                col++;

                //Informacion Global
                if (item?.Comprobante?.InformacionGlobal != null)
                {
                    // Factura Global is "Si" whenever InformacionGlobal is present and "No"
                    // otherwise; col advances by one on either branch, so later columns stay
                    // aligned.
                    _workbookManager.setCellValueBorder(fila, col, "Si");
                    col++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, col, "No");
                    col++;
                }
                //Informacion Global
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante.InformacionGlobal?.Periodicidad));
                col++;
                // Meses and Año, like Periodicidad, read InformacionGlobal through ?., so a record
                // without it still writes columns 48 to 50, and any legend cells stay at 51 to 53.
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMesesUtil(item.Comprobante.InformacionGlobal?.Meses));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.InformacionGlobal?.Ano);
                col++;


                if (item.Comprobante.LeyendasFiscales != null)
                {
                    // One record with legends is enough to turn on the legend headers for the
                    // whole sheet; the flag is never cleared here.
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    col++;

                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    col++;

                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    col++;
                }
                // The record-currency totals take Comprobante.Total, and the pesos totals take the
                // converted total; both follow the same status and type rules.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, convertImportePesos);
                // fila advances once per record, so after the loop it is one past the last data
                // row.
                fila += 1;
                consecutivo++;
                // Because the check comes before the increment and acumulador resets to 0,
                // progress is logged when indice is 51, 101, 151 and so on, that is, every 50 rows
                // after the first 51.
                if (acumulador > 50)
                {
                    LoggerService.LogInfo($"total: {indice} - {total}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"total: {indice} - {total}", TipoLog.LOG_INFO);
                    acumulador = 0;
                }
                acumulador++;
                indice++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte completo de la versión  4.0",
                TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Se termino de generar el reporte completo de la versión  4.0",
                TipoLog.LOG_INFO);
        }


        /// <summary>
        /// Adds importe to one bucket chosen by status and type. status is lower-cased first, so
        /// "Vigente" and "VIGENTE" both count, and it must not be null. Active means "vigente",
        /// "sin_estatus" or empty, and among active records only the exact types "I", "E" and "N"
        /// add anything. Cancelled records add to _totalCancelados whatever their type, and any
        /// other status adds nothing.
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
            // Example: active I 1000, E 200 and N 300 plus a cancelled I 500 give _totalFinal 1000
            // - 200 - 300 = 500 and _totalCancelados 500.
            _totalFinal = (_totalIngresos - _totalEgresos) - _totalNominas;
        }

        /// <summary>
        /// Applies the same rules as totales to the pesos amount, updating only the Pesos fields.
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
            // As in totales, cancelled pesos are reported separately and stay out of the final
            // pesos figure.
            _totalPesosFinal = (_totalPesosIngresos - _totalPesosEgresos) - _totalPesosNominas;
        }
        /// <summary>
        /// Writes a five-row totals block starting four rows below filaa. Record-currency labels go
        /// in column 3 with values in 4, and pesos labels go in column 6 with values in 7. Example:
        /// ten records fill rows 2 to 11, fila is 12, so the block covers rows 16 to 20 and rows 12
        /// to 15 stay empty. With no records, the block covers rows 6 to 10 and every value is 0.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            int fil = filaa + 4;
            int col = 3;

            int col2 = 6;

            // Ingresoso
            Color colorToLeftSide = Color.FromArgb(226, 219, 218);
            // The ingresos, egresos, nominas and cancelados rows share this light fill; only the
            // final row below uses a different fill.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col, "TOTAL INGRESOS :", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col + 1, _totalIngresos, Color.Black, colorToLeftSide);
            //pesos 
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col2, "TOTAL INGRESOS PESOS :", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col2 + 1, _totalPesosIngresos, Color.Black, colorToLeftSide);

            fil++;

            //				//Egreso

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col, "TOTAL EGRESOS :", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col + 1, _totalEgresos, Color.Black, colorToLeftSide);
            //pesos
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col2, "TOTAL EGRESOS PESOS:", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col2 + 1, _totalPesosEgresos, Color.Black, colorToLeftSide);
            fil++;
            //Nominas

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col, "TOTAL NOMINAS :", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col + 1, _totalNominas, Color.Black, colorToLeftSide);
            //pesos
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col2, "TOTAL NOMINAS PESOS:", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col2 + 1, _totalPesosNominas, Color.Black, colorToLeftSide);

            fil++;
            //				//Cancelados
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col, "TOTAL CANCELADOS :", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col + 1, _totalCancelados, Color.Black, colorToLeftSide);
            //pesos
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col2, "TOTAL CANCELADOS PESOS:", Color.Black, colorToLeftSide);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col2 + 1, _totalPesosCancelados, Color.Black, colorToLeftSide);

            fil++;

            //				//Finales
            Color backgroundAquamarine = Color.FromArgb(209, 104, 226);
            // The final row shows ingresos minus egresos minus nominas as accumulated by totales,
            // so cancelled amounts are not subtracted here.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col, "TOTAL FINAL :", Color.Black, backgroundAquamarine);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col + 1, _totalFinal, Color.Black, backgroundAquamarine);
            //pesosFinal
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fil, col2, "TOTAL FINAL PESOS:", Color.Black, backgroundAquamarine);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fil, col2 + 1, _totalPesosFinal, Color.Black, backgroundAquamarine);
            fil++;


        }

        /// <summary>
        /// Fills the whole row with a solid colour that XColorExcelPackageUtils picks from the
        /// record's status and type. Cells written afterwards can set their own colours on top, as
        /// the N° cell does.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }

        /// <summary>
        /// Save failures are logged and rethrown; on success the caller gets this instance back.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // The log line runs only after save returns, so it appears only for a save that
                // did not throw.
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_INFO);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión  4.0 | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the six _operacionesFinal sums into one row: subtotal, discount and total in
        /// columns 32 to 34, then the pesos versions in columns 37 to 39.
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
        /// Only the cell at the given row is written.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            Color colorToLeftSide = Color.FromArgb(226, 219, 218);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);


        }
        /// <summary>
        /// Writes the accumulated discount into column 33 of the given row, white on black.
        /// </summary>
        private void importeGlobalDescuento(int filaa)
        {
            Color colorToLeftSide = Color.FromArgb(226, 219, 218);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);


        }

        /// <summary>
        /// Writes the accumulated total into column 34 of the given row, white on black.
        /// </summary>
        private void importeGlobalImporte(int filaa)
        {
            Color colorToLeftSide = Color.FromArgb(226, 219, 218);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);


        }


        /// <summary>
        /// Writes the accumulated pesos subtotal into column 37 of the given row, white on black.
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            Color colorToLeftSide = Color.FromArgb(226, 219, 218);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);


        }
        /// <summary>
        /// Writes the accumulated pesos discount into column 38 of the given row, white on black.
        /// </summary>
        private void importeGlobalDescuentoPesos(int filaa)
        {
            Color colorToLeftSide = Color.FromArgb(226, 219, 218);
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);


        }

        /// <summary>
        /// Writes the accumulated pesos total into column 39 of the given row, white on black.
        /// </summary>
        private void importeGlobalImportePesos(int filaa)
        {
            Color colorToLeftSide = Color.FromArgb(226, 219, 218);

            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);


        }



        /// <summary>
        /// Drops the record list, disposes the workbook manager (?. skips it when null), then waits
        /// for pending finalizers and forces a generation 2 collection.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager?.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
