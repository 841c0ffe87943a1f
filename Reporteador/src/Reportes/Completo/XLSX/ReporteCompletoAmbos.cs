/*
 * Builds an Excel worksheet that lists CFDI comprobantes of versions 3.2, 3.3 and 4.0, one row per
 * comprobante, followed by a block of totals. create drives the run: it styles row 1, writes the
 * data rows from the builder's list sorted newest first, then writes the headers, then places the
 * totals below the last data row. save writes the workbook to a path, and Dispose releases the
 * workbook manager. The instance keeps state shared across these steps: the next row index,
 * running totals per comprobante type and status, and a flag that decides whether three legend
 * columns get headers. Headers are written after the body because that flag is only known once
 * every row has been seen.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;

using OfficeOpenXml.Style;

using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.Reportes.Completo.XLSX
{
    /// <summary>
    /// Each data row and the header row share one fixed column layout, from N° through Lista Negra.
    /// Three legend columns follow only when at least one comprobante carries LeyendasFiscales.
    /// Totals keep state in fields and are never reset, so one instance produces one report.
    /// </summary>
    public class ReporteCompletoAmbos : IReporteCompleto
    {
        /// <summary>
        /// Every cell write, column format, row style and the final save go through this manager,
        /// and Dispose releases it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        public List<string> _headers { get; }
        /// <summary>
        /// Holds the builder's list until createBody replaces it with a copy sorted by
        /// Comprobante.Fecha descending. After create it holds the rows in the same order they
        /// appear on the sheet.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// createBody sets this to true as soon as one row has LeyendasFiscales, and nothing sets
        /// it back to false. creteHeaders reads it afterwards to decide whether the three legend
        /// headers are added.
        /// </summary>
        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// The running sums below accumulate Comprobante.Total one row at a time in totales and are
        /// printed by importesTotalesFinal. They start at zero and nothing resets them.
        /// </summary>
        private double _totalIngresos = 0.0;
        private double _totalEgresos = 0.0;
        private double _totalTraslados = 0.0;
        private double _totalCancelados = 0.0;
        /// <summary>
        /// Recomputed after every row as ingresos minus egresos minus nominas; traslados and
        /// cancelados never enter it.
        /// </summary>
        private double _totalFinal = 0.0;
        private double _totalNominas = 0.0;
        /// <summary>
        /// Next sheet row to write. Row 1 holds the headers, so data starts at 2. After createBody
        /// it points one past the last data row, and importesTotalesFinal positions the totals
        /// relative to it.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Dark fill used for the whole header row and for the N° cell of every data row; white
        /// text is paired with it in both places.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        public ReporteCompletoAmbos(IReporteadorEPPlus workBookManager = null)
        {
            // A caller may inject its own IReporteadorEPPlus; without one, an ExcelPackageManager
            // is created here.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Any exception is logged and rethrown, so a caller does not go on to save a workbook that
        /// was only partly written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosReporteCompleto;
                // init has to run before any getWorksheet call below, since every later style and
                // cell write goes to the sheet it prepares.
                _workbookManager.init("Reporte Completo Todos");
                LoggerService.LogInfo("Iniciando el reporte completo versión 3.2, 3.3 y 4.0");
                LoggerService.LogInfo("Iniciando el reporte completo versión 3.2, 3.3 y 4.0", TipoLog.LOG_CONSOLE);

                // EPPlus needs a fill pattern before a background color can be set, so Solid is
                // assigned first. Styling the whole of row 1 here means the header cells written
                // later pick up the dark fill and white 12-point font.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The body goes first because it sets _isLeyendasFiscal, which creteHeaders needs.
                // The totals go last because they are placed from the final value of fila; for
                // example, 3 comprobantes leave fila at 5.
                createBody();
                creteHeaders();
                importesTotalesFinal(fila);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte completo Versión 3.2, 3.3 y 4.0 | " + e.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Each pair first formats a column (width, horizontal alignment, and for amounts a number
        /// format), then writes its header. setCellValueHeader returns the next column index, which
        /// is how col advances. The order here must match the order of cell writes in createBody
        /// exactly, or values end up under the wrong header.
        /// </summary>
        private void creteHeaders()
        {
            var col = 1;

            // The N° column also gets a gray font color, unlike the rest.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 10, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 55, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Domicilio Fiscal Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Uso CFDI");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 55, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Exportación");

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

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Método de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 55, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Descripción");

            // From here to Importe the amount columns use the number-format variant and right
            // alignment, matching the setCellValueBorderNumber writes for the same positions in
            // createBody.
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

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Motivo de Descuento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Motivo Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "UUID Sustitución");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 60, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Cancelable");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Estatus Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Factura Global");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Periodicidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Meses");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Año");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Lista Negra");

            // These three headers exist only if createBody met at least one comprobante with
            // LeyendasFiscales. Rows without legends simply leave these trailing cells empty.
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
        /// Writes one sheet row per comprobante, starting at fila and advancing it by one per item.
        /// Each row gets a background color from its status and type, a running number in the first
        /// column, and then one cell per header in creteHeaders order. After each row, its Total is
        /// added to the running sums, and progress is logged about every fifty rows.
        /// </summary>
        private void createBody()
        {
            var col = 1;
            // Visible sequence number in the N° column, starting at 1, independent of the sheet
            // row (which starts at 2).
            var numFila = 1;
            var cont = 0;
            var total = 0;
            var totalC = 0;
            totalC = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas total: " + totalC.ToString());
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas total: " + totalC.ToString(), TipoLog.LOG_CONSOLE);
            // Sorting newest first also replaces _body, so the field and the sheet agree on order.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            foreach (var item in _body)
            {
                col = 1;
                // Comprobante and TimbreFiscal are dereferenced directly here, so each item must
                // have both. The null-conditional accesses further down do not protect this line.
                var verifTimbrado = FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);
                // The fill is applied to the whole row before its cells are written.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                // The running number is written as text in the header colors so it stands out from
                // the row's status color.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, "" + numFila + "", Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.UUID);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Fecha);
                col++;
                // When the timbrado date formats to null or empty and a FechaCertificado string
                // exists, that certificate date is shown in the Fecha Timbrado column instead.
                if ((verifTimbrado == null || verifTimbrado == "") && item?.Comprobante?.FechaCertificado != null)
                {
                    // DateTime.Parse throws FormatException on a string it cannot read. That
                    // exception leaves createBody and is logged and rethrown by create.
                    _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionToString(DateTime.Parse(item?.Comprobante?.FechaCertificado)));
                    col++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, col, verifTimbrado);
                    col++;
                }
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Version);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Receptor?.Nombre);
                col++;
                // Régimen fiscal, uso CFDI, exportación, tipo, método and forma de pago, and
                // moneda codes go through CFDIUtil converters rather than being written raw.
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor?.RegimenFiscalReceptor));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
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
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Status);
                col++;
                // From here on Comprobante is again dereferenced without null checks.
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Serie);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Folio);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.CondicionesPago);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante.Descripcion);
                col++;
                // Tax amounts, subtotal, discount and total go through the number writer so they
                // take the numeric format set on their columns.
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
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.ComprobanteModell?.MotivoDescuento);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.ComprobanteModell?.Descuento);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.Total);
                col++;
                // The cancellation date uses the same formatting helper as the timbrado date.
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                col++;
                // Each cancellation field is read from the Comprobante first; only when it is null
                // is the value from ComprobanteModell used.
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.Motivo ?? item.Comprobante?.ComprobanteModell?.Motivo);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.UUIDSutitucion ?? item.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.Cancelable ?? item.Comprobante?.ComprobanteModell?.Cancelable);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.EstatusCancelacion ?? item.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                col++;
                // Factura Global depends on the version. A 4.0 comprobante shows Si when
                // InformacionGlobal is present and No when it is not. Any other version gets an
                // empty cell, so the column still advances.
                if (item?.Comprobante?.InformacionGlobal != null && item?.Comprobante?.Version == "4.0")
                {
                    _workbookManager.setCellValueBorder(fila, col, "Si");
                    col++;
                }
                else if (item?.Comprobante?.InformacionGlobal == null && item?.Comprobante?.Version == "4.0")
                {
                    _workbookManager.setCellValueBorder(fila, col, "No");
                    col++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, col, "");
                    col++;
                }
                // The periodicity, months and year cells are always written, even without
                // InformacionGlobal, so Lista Negra and the legends stay under their headers.
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante?.InformacionGlobal?.Periodicidad));
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMesesUtil(item.Comprobante?.InformacionGlobal?.Meses));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.InformacionGlobal?.Ano);
                col++;
                // Lista Negra reads No when IsBlackList is "2", null, empty or whitespace; any
                // other value, for example "1", reads Si.
                if ((item.Comprobante.IsBlackList == "2") || string.IsNullOrWhiteSpace(item.Comprobante.IsBlackList))
                {
                    _workbookManager.setCellValueBorder(fila, col, "No");
                    col++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, col, "Si");
                    col++;
                }
                // Only rows with legends write these three extra cells. Since they are the last
                // columns, rows without them just end one column earlier.
                if (item.Comprobante.LeyendasFiscales != null)
                {
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    col++;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    col++;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    col++;
                }
                // Status and TipoComprobante must be non-null here; see totales.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                fila++;
                numFila++;
                // cont is tested before it is incremented, so the first message comes on the 52nd
                // row and then one every 51 rows. The logged count lags by one, because total is
                // incremented after the check: the first message reports 51 although 52 rows are
                // written.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Total: " + total.ToString() + " - " + totalC.ToString());
                    LoggerService.LogInfo("Total: " + total.ToString() + " - " + totalC.ToString(), TipoLog.LOG_CONSOLE);
                    cont = 0;
                }
                cont++;
                total++;
            }
        }

        /// <summary>
        /// Adds one comprobante's amount to the matching running sum and refreshes _totalFinal.
        /// Status is compared case-insensitively, because it is lowercased first. Type codes are
        /// compared exactly: "I", "E", "T" and "N" only.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            // ToLower throws on a null status, and that exception travels up through createBody to
            // create.
            status = status.ToLower();
            // Only vigente or sin_estatus comprobantes are split by type. A vigente comprobante
            // whose type is none of I, E, T or N changes no sum.
            if (status == "vigente" || status == "sin_estatus")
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
                if (tipoComprobante == "N")
                {
                    _totalNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                // Cancelled comprobantes of any type go into this single sum, whatever their type.
                _totalCancelados += importe;
            }
            // Example: ingresos 1000, egresos 200 and nominas 300 give a final total of 500.
            // Traslados and cancelados are shown but not subtracted.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }

        /// <summary>
        /// Writes six label/value pairs, with labels in column 3 and amounts in column 4, starting
        /// two rows below filaa so one blank row separates them from the data. Example: 10
        /// comprobantes fill rows 2 to 11, filaa is 12, and the block occupies rows 14 to 19.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            var numFila = filaa + 2;
            var col = 3;
            var COLOR = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(numFila, col, "TOTAL INGRESOS :", Color.Black, COLOR);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(numFila, col + 1, _totalIngresos, Color.Black, COLOR);
            numFila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(numFila, col, "TOTAL EGRESOS :", Color.Black, COLOR);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(numFila, col + 1, _totalEgresos, Color.Black, COLOR);
            numFila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(numFila, col, "TOTAL NOMINAS :", Color.Black, COLOR);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(numFila, col + 1, _totalNominas, Color.Black, COLOR);
            numFila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(numFila, col, "TOTAL TRASLADOS :", Color.Black, COLOR);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(numFila, col + 1, _totalTraslados, Color.Black, COLOR);
            numFila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(numFila, col, "TOTAL CANCELADOS :", Color.Black, COLOR);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(numFila, col + 1, _totalCancelados, Color.Black, COLOR);
            numFila++;
            // TOTAL FINAL uses its own fill color so the result row differs from the five rows
            // above it.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(numFila, col, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(numFila, col + 1, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));
            numFila++;
        }

        /// <summary>
        /// Picks the row color from the comprobante's status and type through
        /// XColorExcelPackageUtils and fills the whole row with it. As with the header, the Solid
        /// pattern is set before the color.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color rgb_color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            this._workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(rgb_color);
        }

        public void Dispose()
        {
            // Releases the workbook manager; the instance is not usable for writing or saving
            // afterwards.
            _workbookManager.Dispose();
        }

        /// <summary>
        /// Any save error is logged and rethrown; on success the instance is returned.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // This log line is reached only when save returned without an exception.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 3.2, 3.3 y 4.0| " + e.Message);
                throw;
            }

            return this;
        }
    }
}
