/*
 * Builds a full invoice listing as one Excel worksheet through an IReporteadorEPPlus manager. The
 * sheet gets a styled header row, one row per ParametrosReporteCompleto entry, a row of column
 * grand totals, and a block of totals by movement kind. create drives the sequence. createBody
 * writes each row at the shared row cursor fila and feeds two accumulators: the class's own
 * per-kind fields, through totales and totalesPesos, and an OperacionesFinal instance used for the
 * column totals. Amounts are kept twice, as stated on the invoice and converted to pesos through
 * OperacionMonedaPesos. Nothing resets fila or the sums, so one instance builds one report; save
 * writes it and Dispose releases the manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

namespace Reporteador.src.Completo.V32.XLSX
{
    /// <summary>
    /// Implements IReporteCompleto. create and save both return this instance as IReporter, so a
    /// caller can chain create(...).save(path) and then call Dispose.
    /// </summary>
    public class ReporterCompletoV32 : IReporteCompleto
    {
        /// <summary>
        /// Performs every worksheet write, style and save. It is either passed in or built in the
        /// constructor, and Dispose releases it in both cases.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Rows to write, taken from the builder in create. createBody walks the list in order, so
        /// row order and the N° sequence follow it.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// Column accumulator fed by the add* calls in createBody and read by the importeGlobal*
        /// methods. It is created once in the constructor, so its sums last for the life of the
        /// instance.
        /// </summary>
        private OperacionesFinal _operacionesFinal;
        public List<string> _headers { get; }

        /// <summary>
        /// Worksheet row cursor. Row 1 holds the headers, so data starts at 2. createBody leaves
        /// fila on the first empty row after the data, and importesTotalesFinal and importeGlobal
        /// both use that row as their anchor.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Sums in each invoice's own currency, grouped by status and voucher type in totales.
        /// _totalFinal always holds ingresos minus egresos.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalTraslados = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;

        /// <summary>
        /// Same grouping as the fields above, but totalesPesos feeds these with the peso-converted
        /// total.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosFinal = 0;

        /// <summary>
        /// Dark grey used for the header row fill and for the N° cell of every data row, both with
        /// white text.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        public ReporterCompletoV32(IReporteadorEPPlus workBookManager = null)
        {
            // A null argument gets a default ExcelPackageManager.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }
        /// <summary>
        /// Builds the whole sheet in order: header style, headers, invoice rows, summary, then
        /// grand totals. The totals steps depend on fila and the sums left by createBody, so the
        /// order must stay. Any exception is logged and then rethrown, so a partial sheet is never
        /// returned as complete.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Stored so createBody can iterate it. A null builder fails here, and a null list
                // fails at the Count call in createBody; the catch below logs and rethrows either
                // one.
                _body = body.ParametrosReporteCompleto;
                // init receives the report title and runs before any getWorksheet call below.
                _workbookManager.init("Reporte completo Versión 3.2");

                // Each progress message in this class is logged twice: once to the default log and
                // once with TipoLog.LOG_CONSOLE.
                LoggerService.LogInfo("Iniciando el reporte completo Versión 3.2");
                LoggerService.LogInfo("Iniciando el reporte completo Versión 3.2", TipoLog.LOG_CONSOLE);
                // Row 1 is styled as a whole (solid dark fill, white 12-point font) before the
                // headers are written into it.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                creteHeaders();
                createBody();
                // fila now points at the first empty row after the data. Both totals blocks take
                // it by value, so neither one moves the field.
                importesTotalesFinal(fila);
                importeGlobal(fila);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte completo Versión 3.2 | " + ex.Message);
                // throw; without an argument keeps the original stack trace for the caller.
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the 45 column titles of row 1 from left to right. Each setCellValueHeader call
        /// returns the column for the next title. The format call placed just before a title sets
        /// width, alignment and, in the FormatNumber variants, number format for the column that
        /// title lands in. createBody writes the same fields in the same order, and the
        /// importeGlobal* methods use fixed column numbers, so any title added, removed or moved
        /// here must be mirrored in both places.
        /// </summary>
        private void creteHeaders()
        {
            int colonaC = 1;

            // The first column is narrow (width 5) with white text, matching the N° cells that
            // createBody draws white on dark grey.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(colonaC, 5, ExcelHorizontalAlignment.Left, Color.White);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 45, ExcelHorizontalAlignment.Left);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 35, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 35, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 25, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 35, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 25, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 45, ExcelHorizontalAlignment.Left);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 25, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 45, ExcelHorizontalAlignment.Left);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 45, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 25, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 20, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 20, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 15, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 20, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 25, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 40, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 35, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 30, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 25, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 20, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 45, ExcelHorizontalAlignment.Left);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Descripción");
            // Number formatting starts with the Total Trasladado IVA column that the next call
            // titles.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 30, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 30, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 30, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 30, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 30, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 30, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 25, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 35, ExcelHorizontalAlignment.Left);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 25, ExcelHorizontalAlignment.Right);
            // Two statements share this line: the Motivo de Descuento title, then the format call
            // for the column after it, which receives Descuento.
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Motivo de Descuento"); _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 25, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 20, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 25, ExcelHorizontalAlignment.Center);
            // Moneda and Tipo de Cambio appear a second time here, next to the peso columns, and
            // createBody repeats those values in these columns too.
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 25, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 25, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 25, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 45, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 45, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Numero Cuenta de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 45, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Folio Fiscal Original");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 45, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Serie Folio Fiscal Original");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colonaC, 30, ExcelHorizontalAlignment.Right);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Fecha Folio Fiscal Original");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colonaC, 30, ExcelHorizontalAlignment.Center);
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Monto Folio Fiscal Original");
            // The last two titles, Monto Folio Fiscal Original and Fecha Cancelación, are written
            // with no preceding width or alignment call.
            colonaC = _workbookManager.setCellValueHeader(colonaC, "Fecha Cancelación");
        }


        /// <summary>
        /// Writes one worksheet row per entry of _body, starting at the current fila, and feeds two
        /// sets of sums as it goes. Each entry, its Comprobante, Comprobante.TimbreFiscal and
        /// Comprobante.Status must be non-null, because they are dereferenced without ?. somewhere
        /// below. A failure stops the loop; create logs and rethrows it, and the rows already
        /// written stay in the sheet. An empty list writes no rows and leaves fila at 2.
        /// </summary>
        private void createBody()
        {
            int columnaC = 1;
            // n is the 1-based N° shown in column 1. Both counters start together and advance once
            // per entry, so fila is always n + 1.
            int n = 1;
            // Progress counters: contadorCuenta triggers a log line and is then reset, and
            // contadorGuardado counts the entries finished before the current one.
            int contadorCuenta = 0;
            int TotalCuenta = 0;
            int contadorGuardado = 0;



            // This total is only used in the progress log lines.
            TotalCuenta = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v32 total: " + TotalCuenta.ToString());
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v32 total: " + TotalCuenta.ToString(), TipoLog.LOG_CONSOLE);

            foreach (var item in _body)
            {
                // Reset for each entry so every row starts at column 1. The increments below step
                // through the same columns as the header titles.
                columnaC = 1;
                double subTotalPesos = 0D;
                double descuentoPesos = 0D;
                double totalPesos = 0D;
                // The three peso amounts are computed up front from the invoice's UUID, currency
                // and exchange rate. They are then written into the Subtotal Pesos, Descuento
                // Pesos and Total Pesos cells and added to the peso sums. Descuento and Total go
                // through the same converter as SubTotal.
                subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                totalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);
                // Paints the whole row with a colour chosen from status and voucher type before
                // any cell is set. A cell given its own background, such as the N° cell next,
                // shows that colour instead.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columnaC, n.ToString(), Color.White, RGB_COLOR_HEADER);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.UUID);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Movimiento);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Version);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Receptor?.RFC);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Receptor?.Nombre);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Emisor?.RFC);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Emisor?.Nombre);
                columnaC++;
                // Régimen fiscal, voucher type, payment method, payment form and currency are
                // written as the text returned by CFDIUtil converters, not as the stored codes.
                _workbookManager.setCellValueBorder(fila, columnaC, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.PacCertificador);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Status);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, CFDIUtil.convertTipoComprobante(item.Comprobante?.TipoComprobante));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Serie);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.Folio);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.LugarExpedicion);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, CFDIUtil.convertMetodoPago(item.Comprobante?.MetodoPago));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, CFDIUtil.convertFormaPagoUtil(item.Comprobante?.FormaPago));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.CondicionesPago);
                columnaC++;
                // Tipo de Cambio is written as stored, through setCellValueBorder rather than the
                // numeric setter.
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.TipoCambio);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, CFDIUtil.convertMoneda(item.Comprobante?.Moneda));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item?.Comprobante?.Descripcion);
                columnaC++;
                // From here through Total the cells use setCellValueBorderNumber. The tax amounts
                // are only written, never added to any sum.
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.TotalTrasladadoIVA);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.TotalTrasladadoIEPS);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.TotalRetenidoIVA);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.TotalRetenidoIEPS);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.TotalRetenidoISR);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.TotalTrasladado);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.TotalRetenidos);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.SubTotal);
                columnaC++;
                // SubTotal goes into the sheet and into the accumulator from the same property, so
                // the Subtotal grand total matches the cells above it.
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.ComprobanteModell?.MotivoDescuento);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.ComprobanteModell?.Descuento);
                columnaC++;
                // The Descuento sum takes item.Comprobante.Descuento, while the cell just written
                // takes ComprobanteModell?.Descuento. The Descuento grand total comes from this
                // sum.
                _operacionesFinal.addDescuento(item.Comprobante.Descuento);
                // Total feeds three places: this cell, the Importe grand total, and the per-kind
                // summary through totales below.
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.Total);
                columnaC++;
                _operacionesFinal.addImporteTotal(item.Comprobante.Total);
                _workbookManager.setCellValueBorder(fila, columnaC, CFDIUtil.convertMoneda(item.Comprobante?.Moneda));
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, item.Comprobante?.TipoCambio);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, subTotalPesos);
                columnaC++;
                _operacionesFinal.addSubtotalPesos(subTotalPesos);
                _workbookManager.setCellValueBorderNumber(fila, columnaC, descuentoPesos);
                columnaC++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);
                _workbookManager.setCellValueBorderNumber(fila, columnaC, totalPesos);
                columnaC++;
                _operacionesFinal.addImporteTotalPesos(totalPesos);
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.ComprobanteModell?.NumeroCuentaPago);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.ComprobanteModell?.FolioFiscalOriginal);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.ComprobanteModell?.SerieFolioFiscalOriginal);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.ComprobanteModell?.FechaFolioFiscalOrig);
                columnaC++;
                _workbookManager.setCellValueBorderNumber(fila, columnaC, item.Comprobante.ComprobanteModell?.MontoFolioFiscalOrig);
                columnaC++;
                _workbookManager.setCellValueBorder(fila, columnaC, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                columnaC++;
                // Summary sums: totales receives the invoice-currency Total and totalesPesos the
                // converted total, both grouped by the same status and type rules.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, totalPesos);
                // Both counters advance only after the row is complete, so a failure mid-row
                // leaves fila on the partly written row.
                fila++;
                n++;
                // contadorCuenta is tested before it is incremented. The first progress line
                // therefore appears while handling the 52nd entry and reports 51, because
                // contadorGuardado has not yet counted that entry. After the reset to 0 and the
                // increment to 1, the next line appears 51 entries later and reports 102.
                if (contadorCuenta > 50)
                {
                    LoggerService.LogInfo("total: " + contadorGuardado.ToString() + " - " + TotalCuenta.ToString());
                    LoggerService.LogInfo("total: " + contadorGuardado.ToString() + " - " + TotalCuenta.ToString(), TipoLog.LOG_CONSOLE);
                    contadorCuenta = 0;
                }
                contadorCuenta++;
                contadorGuardado++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.2");
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.2", TipoLog.LOG_CONSOLE);
        }

        /// <summary>
        /// Classifies one amount. Status is matched case-insensitively: vigente or sin_estatus adds
        /// the amount to the bucket for voucher type I, E or T, where the letters are exact and
        /// case-sensitive and any other type adds nothing. cancelado adds it to _totalCancelados
        /// whatever the type, and any other status adds nothing. Example: vigente I 1000, vigente E
        /// 200 and cancelado I 500 give ingresos 1000, egresos 200, cancelados 500 and _totalFinal
        /// 800.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            // A null status throws NullReferenceException here, which create logs and rethrows.
            if (status.ToLower() == "vigente" || status.ToLower() == "sin_estatus")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalEgresos += importe;
                }
                if (tipoComprobante == "T")
                {
                    _totalTraslados += importe;
                }
            }
            else if (status.ToLower() == "cancelado")
            {
                _totalCancelados += importe;
            }

            // Recomputed on every call, so after the last row it holds ingresos minus egresos.
            // Traslados and cancelados never enter it.
            _totalFinal = _totalIngresos - _totalEgresos;
        }

        /// <summary>
        /// Applies the same rules as totales to the peso-converted total and the _totalPesos*
        /// fields. The two methods must change together so the summary's two value columns stay
        /// comparable.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {

            if (status.ToLower() == "vigente" || status.ToLower() == "sin_estatus")
            {
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos += importe;
                }
                if (tipoComprobante == "T")
                {
                    _totalPesosTraslados += importe;
                }
            }
            else if (status.ToLower() == "cancelado")
            {
                _totalPesosCancelados += importe;
            }
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos;
        }


        /// <summary>
        /// Writes the five-row summary starting two rows below filaa. Labels go in column 3 with
        /// values in column 4, and peso labels go in column 6 with values in column 7. With 10
        /// entries, data fills rows 2–11 and filaa is 12. The summary then occupies rows 14–18,
        /// leaving row 13 blank under the grand-totals row that importeGlobal writes at row 12.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            // The local fila shadows the field, so the increments below move only this block's
            // cursor.
            int fila = filaa + 2;
            int columna = 3;
            int columna2 = 6;
            // Light grey fill for the first four summary rows; the TOTAL FINAL row uses a separate
            // colour.
            Color _BgColor = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL INGRESOS :", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna + 1), _totalIngresos, Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna2, "TOTAL INGRESOS PESOS :", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna2 + 1), _totalPesosIngresos, Color.Black, _BgColor);
            fila++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL EGRESOS :", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna + 1), _totalEgresos, Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna2, "TOTAL EGRESOS PESOS:", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna2 + 1), _totalPesosEgresos, Color.Black, _BgColor);
            fila++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL TRASLADOS :", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna + 1), _totalTraslados, Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna2, "TOTAL TRASLADOS PESOS:", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna2 + 1), _totalPesosTraslados, Color.Black, _BgColor);
            fila++;


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL CANCELADOS :", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna + 1), _totalCancelados, Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna2, "TOTAL CANCELADOS PESOS:", Color.Black, _BgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna2 + 1),_totalPesosCancelados, Color.Black, _BgColor);
            fila++;

            // The TOTAL FINAL values are ingresos minus egresos as left by totales and
            // totalesPesos.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna + 1), _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna2, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, (columna2 + 1), _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));
            fila++;
        }



        /// <summary>
        /// Writes the column grand totals from _operacionesFinal into row fila, directly under the
        /// last data row, each under its own header: Subtotal 31, Descuento 33, Importe 34,
        /// Subtotal Pesos 37, Descuento Pesos 38, Total Pesos 39. These column numbers are fixed
        /// and must follow any change to the header order.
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
        /// Grand-total cells are written white on black, which sets them apart from the grey
        /// summary block.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            Color _BgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 31, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
        }
        private void importeGlobalDescuento(int filaa)
        {
            Color _BgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
        }
        private void importeGlobalImporte(int filaa)
        {
            Color _BgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
        }
        /// <summary>
        /// The three peso grand totals read the sums fed from the converted amounts in createBody.
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            Color _BgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }
        private void importeGlobalDescuentoPesos(int filaa)
        {
            Color _BgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
        }
        private void importeGlobalImportePesos(int filaa)
        {
            Color _BgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }


        /// <summary>
        /// Public helper that fills a whole worksheet row with the colour XColorExcelPackageUtils
        /// picks for the given status and type. createBody calls it once per data row before
        /// writing any cell.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color BGColor = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGColor);
        }

        /// <summary>
        /// Drops the row list and disposes the workbook manager, including one passed to the
        /// constructor. It then waits for pending finalizers and forces a full collection. _body is
        /// null afterwards.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Save errors are logged and then rethrown; on success this returns the same instance.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The path is logged only after the manager's save returns without error.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 3.3 | " + e.Message);
                throw;
            }
            return this;
        }
    }
}
