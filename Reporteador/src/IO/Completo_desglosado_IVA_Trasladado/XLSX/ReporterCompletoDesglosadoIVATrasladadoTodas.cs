/*
 * Builds an Excel sheet of CFDI comprobantes, one row each, with the parties, payment data, the
 * tax breakdown by IVA rate, and amounts both as issued and converted to pesos, followed by a
 * block of totals. create runs the whole job through the injected or default IReporteadorEPPlus.
 * It styles row 1, writes the data rows from row 2 down, then writes the header texts and column
 * formats, and finally places the totals block below the last row. The data pass is where
 * _isLeyendasFiscal, fila and the running totals change, so the headers and the totals block must
 * follow it. save writes the workbook to disk, and Dispose releases the manager.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Completo;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo_desglosado_IVA_Trasladado.XLSX
{
    /// <summary>
    /// Holds the state of one report run: the sorted input list, the next free row, and the running
    /// totals that createBody fills and importesTotalesFinal reads.
    /// </summary>
    public class ReporterCompletoDesglosadoIVATrasladadoTodas : IReporteCompleto
    {
        /// <summary>
        /// Performs every cell, style and file operation; the class itself only reaches the
        /// worksheet through getWorksheet, for row-level styles.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Input comprobantes; createBody replaces this list with a copy sorted by Fecha, newest
        /// first.
        /// </summary>
        private List<ParametrosReporteCompletoDesglosadoIVATrasladado> _body;
        public List<string> _headers { get; }
        /// <summary>
        /// Running sums of Total per category in each comprobante's own currency, fed by totales;
        /// see that method for which status and type go where.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;
        /// <summary>
        /// The same categories summed from the peso-converted total, fed by totalesPesos.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;
        /// <summary>
        /// Accumulates subtotal, discount and total sums, in original and peso amounts, for every
        /// row whatever its status or type; the importeGlobal helpers read these sums.
        /// </summary>
        private OperacionesFinal _operacionesFinal;
        /// <summary>
        /// Next row to write. It starts at 2 because row 1 holds the headers, and after createBody
        /// it is the first row below the data, which importesTotalesFinal uses as its base. Neither
        /// fila nor the totals are reset in create, so a second create on the same instance writes
        /// further down and adds to the earlier sums.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Dark fill shared by the header row and by each data row's number cell in column 1.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Turned on by createBody as soon as any comprobante carries LeyendasFiscales;
        /// creteHeaders reads it to decide whether columns 49 to 51 get headers.
        /// </summary>
        private bool _isLeyendasFiscal = false;
        public ReporterCompletoDesglosadoIVATrasladadoTodas(IReporteadorEPPlus workBookManager = null)
        {
            // With no manager passed, an ExcelPackageManager is created here. Dispose disposes
            // whichever manager is held, including one passed in.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }
        /// <summary>
        /// Builds the whole sheet in one call and returns this so save can be chained. Any
        /// exception is logged and rethrown, so a partly written sheet is not returned as
        /// complete.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the IVA-trasladado list is taken from the builder, and it must not be null,
                // since createBody counts and sorts it.
                this._body = body.ParametrosReporteCompletoDesglosadoIVATrasladado;
                // Sets up the workbook and its sheet under this name; the row styling that follows
                // works on that sheet.
                _workbookManager.init("Reporte completo todas las versiones");
                LoggerService.LogInfo("Iniciando el reporte completo todas las versiones", TipoLog.LOG_INFO);
                // Row 1 gets the dark RGB_COLOR_HEADER fill with white 12-point text,
                // before any header text exists.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // createBody must run before creteHeaders because only the data pass learns
                // whether any comprobante has fiscal legends, which decides whether the three
                // legend headers are written. importesTotalesFinal runs last because it needs fila
                // pointing below the final data row and the sums already complete.
                createBody();
                creteHeaders();
                importesTotalesFinal(fila);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte completo Versión 3.3 | " + ex.Message, TipoLog.LOG_INFO);
                // The bare throw keeps the original stack trace, and the instance is not handed
                // back to the caller.
                throw;
            }
            return this;
        }
        /// <summary>
        /// Writes the header texts in row 1 and sets each column's width and alignment, adding a
        /// number format for amount columns. Each format call comes just before the header it
        /// belongs to and uses the same col; the code takes the value returned by
        /// setCellValueHeader as the column for the next pair. The header order must match the
        /// write order in createBody column for column: 48 fixed columns, plus 49 to 51 for
        /// legends.
        /// </summary>
        void creteHeaders()
        {

            var col = 1;

            // Column 1, the row-number column, is narrow with a white font, matching the
            // white-on-dark number cells that createBody writes there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.White);

            col = _workbookManager.setCellValueHeader(col, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Domicilio Fiscal Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Descripción");
            // From column 27, the IVA Exento base, through column 42, Importe, each format call
            // also sets a number format and right alignment, matching the setCellValueBorderNumber
            // writes in createBody.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA Exento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA 0%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA 8%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA 8%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA 16%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA 16%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Importe");
            // Columns 43 and 44 repeat Moneda and Tipo de Cambio next to the peso columns 45 to
            // 47, which use the number format again.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");
            // The legend columns get headers only when at least one row had legends; rows without
            // legends leave those cells empty.
            if (_isLeyendasFiscal)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Disposición fiscal");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Norma");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 70, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Texto leyenda");
            }
        }
        /// <summary>
        /// Sorts the input by Fecha, newest first, then writes one row per comprobante starting at
        /// fila. Each row fills 48 columns, plus three more when legends exist. Each row also feeds
        /// the running totals: _operacionesFinal receives every subtotal, discount and total, while
        /// totales and totalesPesos sort the Total into category sums by status and type.
        /// </summary>
        void createBody()
        {
            var col = 1;
            // index is the 1-based number shown in column 1; it follows the sorted order, not the
            // input order.
            int index = 1;
            // cont counts rows since the last progress log; totalGlobal counts the rows already
            // finished.
            int cont = 0;
            int totalGlobal = 0;
            int total = 0;
            total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas las versiones total: " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas las versiones total: " + total, TipoLog.LOG_INFO);
            // Sorting happens after total is taken, and the count is the same either way.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            foreach (var comprobante in _body)
            {
                double subTotalPesos = 0;
                double descuentoPesos = 0;
                double totalPesos = 0;
                // The three peso amounts go through the same conversion helper with this row's
                // UUID, Moneda and TipoCambio; only the amount passed differs.
                subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(comprobante?.Comprobante?.UUID, comprobante?.Comprobante?.Moneda, comprobante?.Comprobante?.TipoCambio, comprobante.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(comprobante?.Comprobante?.UUID, comprobante?.Comprobante?.Moneda, comprobante?.Comprobante?.TipoCambio, comprobante.Comprobante.Descuento);
                totalPesos = OperacionMonedaPesos.convertirSubTotalPesos(comprobante?.Comprobante?.UUID, comprobante?.Comprobante?.Moneda, comprobante?.Comprobante?.TipoCambio, comprobante.Comprobante.Total);
                // col goes back to 1 for each row, so every row uses the same column layout as the
                // headers.
                col = 1;
                // The whole-row fill, chosen from status and type, is applied before any cell of
                // the row is written; column 1 then gets its own dark fill.
                BGColor(fila, comprobante.Comprobante?.Status, comprobante.Comprobante?.TipoComprobante);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, index.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.UUID);
                col++;
                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante?.Fecha));
                col++;
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobante.Comprobante.TimbreFiscal.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Version);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Receptor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(comprobante.Comprobante?.Receptor?.RegimenFiscalReceptor));
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Emisor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(comprobante.Comprobante?.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.PacCertificador);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Status);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertTipoComprobante(comprobante?.Comprobante?.TipoComprobante));
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Serie);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Folio);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMetodoPago(comprobante?.Comprobante?.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertFormaPagoUtil(comprobante?.Comprobante?.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante?.Comprobante?.CondicionesPago);
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante?.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(comprobante?.Comprobante?.Moneda));
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertUsoCFDIUtil(comprobante.Comprobante?.Receptor?.UsoCFDI));
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante?.Descripcion);
                col++;
                // Columns 27 to 42 hold amounts written as numbers, to match the number format
                // that creteHeaders sets on them.
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalTrasladadoIVAExento);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalTrasladadoIVACero);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalTrasladadoIVAOcho);
                col++;
                // The 8% base is not a stored field. It takes the Base of the first traslado whose
                // Impuesto is "IVA" or "002" and whose TasaCouta text contains "8", for example
                // "0.080000". When nothing matches, FirstOrDefault yields the default of Base's
                // type.
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.ImpuestosTrasladados.Where(p => p.TasaCouta.Contains("8") && (p.Impuesto == "IVA" || p.Impuesto == "002")).Select(p => p.Base).FirstOrDefault());
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalTrasladadoIVADieciseis);
                col++;
                // Same search for the 16% base, matching TasaCouta text that contains "16", for
                // example "0.160000".
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.ImpuestosTrasladados.Where(p => p.TasaCouta.Contains("16") && (p.Impuesto == "IVA" || p.Impuesto == "002")).Select(p => p.Base).FirstOrDefault());
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalTrasladadoIVA);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalTrasladadoIEPS);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalRetenidoIVA);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalRetenidoIEPS);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalRetenidoISR);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalTrasladado);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.TotalRetenidos);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.SubTotal);
                col++;
                // The global sums are fed as each amount is written, so every row counts once
                // whatever its status or type.
                _operacionesFinal.addSubtotal(comprobante.Comprobante.SubTotal);
                // Descuento is read through ComprobanteModell with null propagation, so a missing
                // model passes null to both the cell and addDescuento.
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante?.ComprobanteModell?.Descuento);
                col++;
                _operacionesFinal.addDescuento(comprobante.Comprobante?.ComprobanteModell?.Descuento);
                _workbookManager.setCellValueBorderNumber(fila, col, comprobante.Comprobante.Total);
                col++;
                _operacionesFinal.addImporteTotal(comprobante.Comprobante.Total);
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(comprobante?.Comprobante?.Moneda));
                col++;
                _workbookManager.setCellValueBorder(fila, col, comprobante?.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, subTotalPesos);
                col++;
                _operacionesFinal.addSubtotalPesos(subTotalPesos);
                _workbookManager.setCellValueBorderNumber(fila, col, descuentoPesos);
                col++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);
                _workbookManager.setCellValueBorderNumber(fila, col, totalPesos);
                col++;
                _operacionesFinal.addImporteTotalPesos(totalPesos);
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(comprobante?.Comprobante?.FechaCancelacion));
                col++;
                // Legend cells go into columns 49 to 51 only for comprobantes that have
                // LeyendasFiscales. Once any row turns on the flag, it stays on for the rest of
                // the run.
                if (comprobante.Comprobante.LeyendasFiscales != null)
                {
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    col++;
                    _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    col++;
                    _workbookManager.setCellValueBorder(fila, col, comprobante.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    col++;
                }
                // The category sums use Total in the original currency; totalesPesos applies the
                // same status and type to the converted totalPesos.
                totales(comprobante.Comprobante.Status, comprobante.Comprobante.TipoComprobante, comprobante.Comprobante.Total);
                totalesPesos(comprobante.Comprobante.Status, comprobante.Comprobante.TipoComprobante, totalPesos);
                // fila advances only once the row is complete, so after the loop it points at the
                // first empty row below the data.
                fila++;
                index++;
                // cont is checked before it is incremented. The first progress line comes while
                // the 52nd row is being finished and reports 51, and later lines follow every 51
                // rows, so row 103 reports 102.
                if (cont > 50)
                {
                    LoggerService.LogInfo("total: " + totalGlobal.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("total: " + totalGlobal.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    cont = 0;
                }
                cont++;
                totalGlobal++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo de todas las versiones", TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se termino de generar el reporte completo de todas las versiones", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Adds importe to one category sum, chosen by status and type, then recomputes
        /// _totalFinal. status must not be null because it is lowercased directly; tipoComprobante
        /// is compared case-sensitively. A vigente, sin_estatus or empty status goes to ingresos,
        /// egresos or nominas for types I, E or N, and any other type is left out. A cancelado
        /// status goes to cancelados whatever the type; any other status adds nothing. Example:
        /// vigente I 1000, vigente E 200, sin_estatus N 300 and cancelado I 500 give a final of
        /// 1000 - 200 - 300 = 500 and cancelados of 500.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();

            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos += importe;
                }

                if (tipoComprobante == "E")
                {
                    _totalEgresos += importe;
                }
                if (tipoComprobante == "N")
                {
                    _totalNominas += importe;
                }

            }
            else if (status == "cancelado")
            {
                _totalCancelados += importe;
            }
            // Cancelled amounts never enter _totalFinal. It is rebuilt from the three sums on each
            // call, so it is current after every row.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }
        /// <summary>
        /// Mirrors totales with the same status and type rules, applied to the peso-converted
        /// total. The two must change together so that the original and peso columns of the totals
        /// block count the same rows.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();

            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos += importe;
                }

                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos += importe;
                }
                if (tipoComprobante == "N")
                {
                    _totalPesosNominas += importe;
                }

            }
            else if (status == "cancelado")
            {
                _totalPesosCancelados += importe;
            }
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;
        }
        /// <summary>
        /// Writes five label and value pairs below the data: original-currency totals in columns 3
        /// and 4, peso totals in columns 6 and 7. The first pair sits at filaa + 4, leaving four
        /// empty rows after the data. With 10 comprobantes in rows 2 to 11, filaa is 12 and the
        /// block fills rows 16 to 20, from ingresos to final. It reads the sums left by createBody,
        /// so it must run after it.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            var TOTAL_INGRESOS_VALUE = filaa + 4;
            var TOTAL_INGRESOS_BASE_IVA_SCA_1 = 3;
            var TOTAL_INGRESOS_BASE_IVA_SCA_2 = 4;
            // Fill for the ingresos, egresos, nominas and cancelados rows; the final row uses its
            // own fill.
            Color _colorBackGround = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1, "TOTAL INGRESOS :", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2, _totalIngresos, Color.Black, _colorBackGround);
            // Peso label and value are offset three columns to the right, landing in columns 6 and
            // 7.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1 + 3, "TOTAL INGRESOS PESOS :", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2 + 3, _totalPesosIngresos, Color.Black, _colorBackGround);
            TOTAL_INGRESOS_VALUE++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1, "TOTAL EGRESOS :", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2, _totalEgresos, Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1 + 3, "TOTAL EGRESOS PESOS:", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2 + 3, _totalPesosEgresos, Color.Black, _colorBackGround);
            TOTAL_INGRESOS_VALUE++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1, "TOTAL NOMINAS :", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2, _totalNominas, Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1 + 3, "TOTAL NOMINAS PESOS:", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2 + 3, _totalPesosNominas, Color.Black, _colorBackGround);
            TOTAL_INGRESOS_VALUE++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1, "TOTAL CANCELADOS :", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2, _totalCancelados, Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1 + 3, "TOTAL CANCELADOS PESOS:", Color.Black, _colorBackGround);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2 + 3, _totalPesosCancelados, Color.Black, _colorBackGround);
            TOTAL_INGRESOS_VALUE++;
            // TOTAL FINAL is ingresos minus egresos minus nominas; cancelled amounts appear on
            // their own row and are not subtracted.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_1 + 3, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(TOTAL_INGRESOS_VALUE, TOTAL_INGRESOS_BASE_IVA_SCA_2 + 3, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));
            TOTAL_INGRESOS_VALUE++;
        }
        /// <summary>
        /// Sets a solid fill on the whole worksheet row, using the colour XColorExcelPackageUtils
        /// picks from status and type. createBody calls it before writing that row's cells.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {

            var color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            // In EPPlus the pattern type must be Solid for the background colour set next to show.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);

        }
        /// <summary>
        /// Writes the workbook to path. Failures are logged and rethrown, so the caller gets this
        /// back only when the file was written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line comes after the write, so it appears only for files that were
                // saved.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Completo de todas las versiones | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }
        /// <summary>
        /// Writes the global subtotal into column 32 of row filaa. The importeGlobal* helpers below
        /// follow the same pattern for columns 33 to 39.
        /// </summary>
        void importeGlobalSubTotal(int filaa)
        {
            Color _colorBackGround = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
        }
        void importeGlobalDescuento(int filaa)
        {
            Color _colorBackGround = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
        }
        void importeGlobalImporte(int filaa)
        {
            Color _colorBackGround = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
        }
        void importeGlobalSubTotalPesos(int filaa)
        {
            Color _colorBackGround = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }
        void importeGlobalDescuentoPesos(int filaa)
        {
            Color _colorBackGround = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
        }
        void importeGlobalImportePesos(int filaa)
        {
            Color _colorBackGround = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }
        /// <summary>
        /// Drops the body list and disposes the held workbook manager, whether it was passed in or
        /// created in the constructor, then waits for pending finalizers and forces a generation 2
        /// collection. _body must already be set, so call it after create.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
