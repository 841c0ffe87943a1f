/*
 * Builds an Excel workbook of payment receipts. Each receipt becomes one summary row, followed by
 * one row per related payment document and one row per related CFDI, in a single worksheet. The
 * call to create stores the parameters, styles row 1 and writes every body row from row 2 down. It
 * then adds a color legend below the data and writes the header titles and column formats last.
 * The row cursor, the running row number and the current receipt type are fields shared by the row
 * writers, so each call continues where the previous one stopped. The call to save writes the
 * file, and Dispose releases the workbook manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Reportes;
using Reporteador.src.Reportes.ComprobantesPagos;
using Reporteador.src.Utils;

namespace Reporteador.src.Reportes.ComprobantesPagos.XLSX
{

    /// <summary>
    /// Report writer for payment receipts. The intended order is create, then save, then Dispose,
    /// since create fills the sheet that save persists and Dispose drops both the data and the
    /// manager.
    /// </summary>
    public class ReporteComprobantePagosXLSX : IReporter, IDisposable
    {
        /// <summary>
        /// Spreadsheet wrapper that every cell, row style and save goes through, so output can be
        /// redirected by injecting another implementation.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Receipts to print. createBody replaces this list with a copy sorted by Fecha, newest
        /// first, before writing.
        /// </summary>
        private List<ParametrosComprobanteModel> _body;
        private ParametrosReporteBuilder _parametrosReportePagos;
        private String _tipoComprobante;
        /// <summary>
        /// _fila is the next sheet row to write and starts at 2 because row 1 holds the headers.
        /// _columna is reset to 1 at the start of every row. _count is the running row number shown
        /// in column 1, is shared by all three row kinds and is never reset.
        /// </summary>
        private int _columna = 1, _fila = 2, _count = 1;
        /// <summary>
        /// Dark gray used for the header row fill and for the two numbering columns of every body
        /// row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        private Color RGB_COLOR_PAGOS = XColorExcelPackageUtils.XLCOLOR_PAGO;
        private Color RGB_COLOR_CFDI_RELACIONADOS = XColorExcelPackageUtils.XLColor_EGRESO;
        private Color RGB_COLOR_FONT = Color.Black;
        /// <summary>
        /// Receipt group number shown in column 2. It is reset to 1 by createBody and advanced once
        /// per receipt, so every child row carries the same number as its parent.
        /// </summary>
        private int _countComprobante = 1;

        /// <summary>
        /// A null argument falls back to a new ExcelPackageManager, so callers may omit the manager
        /// entirely.
        /// </summary>
        public ReporteComprobantePagosXLSX(IReporteadorEPPlus workBookManager = null)
        {
            this._workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Returns this so a caller can chain save after it. Any exception is logged and rethrown
        /// with its original stack, which leaves the sheet partly written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                this._parametrosReportePagos = body;
                this._body = body.ParametrosReporteComprobantePagos;
                // The worksheet must be initialized here before any row or cell is touched, since
                // every later step calls getWorksheet.
                _workbookManager.init("Recepción de Pagos");

                LoggerService.LogInfo("Iniciando el reporte de ComprobantePagos en xlsx", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Iniciando el reporte de ComprobantePagos en xlsx", TipoLog.LOG_INFO);

                // Gives row 1 a solid dark fill with white 12-point text. This is done before the
                // body so the header titles written at the end land on an already styled row.
                this._workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                this._workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;


                // The body is written before the headers. Headers go to fixed row 1 and do not
                // depend on _fila, so this order does not shift any data.
                createBody();
                creteHeaders();
            }
            catch(Exception e)
            {
                LoggerService.LogError("Error en el reporte ComprobantePagos | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Writes the 23 column titles in row 1 and sets each column's width, alignment and number
        /// format. The value returned by setCellValueHeader becomes the column for the next title,
        /// so the order of these calls must match the cell order used by the three row writers.
        /// </summary>
        void creteHeaders() {
            int _columns = 1;
            // The first two columns are narrow and use white font to match the dark numbering
            // cells in the body.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(_columns, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White); _columns = _workbookManager.setCellValueHeader(_columns, "N° Consecutivo");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(_columns, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White); _columns = _workbookManager.setCellValueHeader(_columns, "N° Comprobante relacionado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left); _columns = _workbookManager.setCellValueHeader(_columns, "UUID Padre");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "RFC Receptor");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Razón Social Receptor");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "RFC Emisor");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Razón Social Emisor");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Estatus");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Serie");
           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Folio");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Método de Pago");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Forma de Pago");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Condiones de Pago");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Fecha de Pago");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Fecha de Emisión");
            
            // Subtotal, Total and Total Pagado get number formatting and right alignment. These
            // are the columns the row writers fill with the numeric setters.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right); _columns = _workbookManager.setCellValueHeader(_columns, "Subtotal");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right); _columns = _workbookManager.setCellValueHeader(_columns, "Total");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Moneda");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Tipo de Cambio");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Tipo de Comprobante");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center); _columns = _workbookManager.setCellValueHeader(_columns, "Estado del Pago");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(_columns, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right); _columns = _workbookManager.setCellValueHeader(_columns, "Total Pagado");

        }

        /// <summary>
        /// Drives the body: it sorts the receipts, writes each one with its children, logs progress
        /// and then draws the color legend beneath the last data row.
        /// </summary>
        void createBody() {
            this._countComprobante = 1;
            // count tracks receipts since the last progress log, total counts receipts already
            // finished, and total_count is the size of the input.
            int count = 0, total = 0, total_count = 0;
            total_count = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte comprobante-pagos v33 total: " + total_count, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte comprobante-pagos v33 total: " + total_count, TipoLog.LOG_INFO);

            /** Order By Desc **/
            this._body = _body.OrderByDescending(x => x.ComprobantePagosModel.Fecha).ToList();

            // An empty list writes no rows. _fila stays at 2, and the legend then starts at row 4.
            foreach (ParametrosComprobanteModel parameter in _body)
            {

                // When filtering by payment date is on, only the payment documents are filtered.
                // The receipt row and its related CFDIs are written even if no document falls in
                // the range.
                if (_parametrosReportePagos.IsFechaPago)
                {
                    List<ComprobanteDocumentoRelacionadoResult> documento_relacionado = parameter.ComprobantePagosModel.DocumentosRelacionados;
                    // The range is inclusive from midnight of FechaPagoDesde to 23:59:59 of
                    // FechaPagoHasta. For example, a Hasta value of 10:30 on some day is widened
                    // to the end of that day, so documents paid later that same day still match.
                    List<ComprobanteDocumentoRelacionadoResult> results =  documento_relacionado.Where(x => x.FechaPago >= _parametrosReportePagos.FechaPagoDesde.Date.AddHours(+0).AddMinutes(0).AddSeconds(0) && x.FechaPago <= _parametrosReportePagos.FechaPagoHasta.Date.AddHours(+23).AddMinutes(59).AddSeconds(59)).ToList();
                    // The receipt row has to come first, because it sets _tipoComprobante, which
                    // the child rows reuse for their Estado del Pago cell.
                    createBodyComprobantePagos(parameter.ComprobantePagosModel, _countComprobante);
                    createBodyDocumentoRelacionado(results, _countComprobante);
                    createBodyCFDIRelacionado(parameter.ComprobantePagosModel.CFDIRelacionados, _countComprobante);
                }
                else
                {
                    createBodyComprobantePagos(parameter.ComprobantePagosModel, _countComprobante);
                    createBodyDocumentoRelacionado(parameter.ComprobantePagosModel.DocumentosRelacionados, _countComprobante);
                    createBodyCFDIRelacionado(parameter.ComprobantePagosModel.CFDIRelacionados, _countComprobante);
                }

                // count is checked before it is incremented. The first progress line appears while
                // handling the 52nd receipt and shows total as 51. After that count restarts at 1,
                // and a line appears every 51 receipts.
                if (count > 50)
                {
                    LoggerService.LogInfo("total: " + total + " - " + total_count, TipoLog.LOG_INFO);
                    count = 0;
                }

                _countComprobante++;
                count++;
                total++;
            }

            // Runs after the loop because the legend's position is derived from _fila, the first
            // free row after all data.
            detalleColores();
            LoggerService.LogInfo("Se termino de generar el reporte de comprobante-pagos", TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se termino de generar el reporte de comprobante-pagos", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Draws an eight-entry legend, with the label in column 3 and a color swatch in column 4.
        /// It starts two rows below the next free row, which leaves one blank row after the data.
        /// For example, if data ends at row 4, _fila is 5 and the legend fills rows 7 to 14.
        /// </summary>
        void detalleColores() {
            int fila = this._fila + 2;
            int _columns = 3;
            Color bgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR VIGENTE:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, XColorExcelPackageUtils.XLCOLOR_VIGENTE);
            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR CANCELADO:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, XColorExcelPackageUtils.XLCOLOR_CANCELADO);

            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR ESTADO SIN PAGOS:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, Color.Red);

            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR ESTADO PARCIALMENTE PAGADO:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, Color.FromArgb(217, 141, 0));

            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR ESTADO PAGADO:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, Color.Lime);

            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR ESTADO EXCEDENTE DE PAGO: ", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, Color.Blue);

            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR TIPO COMPROBANTE PAGO: ", Color.Black, bgColor);
            // These last two swatches reuse the same fields that fill the payment-document rows
            // and the related-CFDI rows, so changing a field changes both the rows and the legend.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, RGB_COLOR_PAGOS);

            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns, "COLOR TIPO COMPROBANTE CFDIRELACIONADO: ", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, _columns + 1, "", Color.Black, RGB_COLOR_CFDI_RELACIONADOS);

            fila++;

        }
        /// <summary>
        /// Writes one receipt summary row at _fila in header column order, then moves _fila and
        /// _count to the next row. Column 15 (Fecha de Pago) is left blank here, since payment
        /// dates only appear on document rows.
        /// </summary>
        void createBodyComprobantePagos(ComprobantePagosModel parametro, int countComprobante)
        {
            this._columna = 1;
            // Gives the row a solid white base fill. The cells written next set their own borders
            // and colors.
            this.BGColor(this._fila);
            // Stores the receipt type so the document and CFDI rows that follow under this receipt
            // show the same Estado del Pago text and colors.
            this._tipoComprobante = parametro.TipoComprobantePago;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, _count.ToString(), Color.White, this.RGB_COLOR_HEADER);
            _columna++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, countComprobante.ToString(), Color.White, this.RGB_COLOR_HEADER);
            _columna++;
            // The receipt's own UUID goes into both the UUID Padre and UUID columns. Child rows
            // instead put the related identifier in the first and the parent's in the second.
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.UUID); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.UUID); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.RFCReceptor); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.RazonSocialReceptor); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.RFCEmisor); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.RazonSocialEmisor); _columna++;

            // The status cell is colored from the status value itself, not with a fixed color, in
            // all three row kinds.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, parametro.Status, Color.Black, XColorExcelPackageUtils.BGColorStatusSinIsColorVigente(parametro.Status)); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.Serie); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.Folio); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, CFDIUtil.convertMetodoPago(parametro.MetodoPago)); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, CFDIUtil.convertFormaPagoUtil(parametro.FormaPago)); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.CondicionPago); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, ""); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, DatetimeUtils.dateFormatMXNullToDateTime(parametro.Fecha)); _columna++;
            _workbookManager.setCellValueBorderNumber(_fila, _columna, parametro.Subtotal); _columna++;
            _workbookManager.setCellValueBorderNumber(_fila, _columna, parametro.Total); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.Moneda); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, parametro.TipoCambio); _columna++;
            _workbookManager.setCellValueBorder(_fila, _columna, CFDIUtil.convertTipoComprobante(parametro.TipoComprobante)); _columna++;
            // Estado del Pago joins the group number and the parsed receipt type; for group 3 the
            // text starts with "3 - ". Its font and fill are both chosen from the type.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, countComprobante + " - " + Common.src.Enum.TipoComprobantePagoParse.ParseTipoComprobanteNumeroToString(_tipoComprobante), TipoComprobantePagoParse.selectFontColor(_tipoComprobante), TipoComprobantePagoParse.selectTipoComprobantePagoNumerColor(_tipoComprobante)); _columna++;

            // For the receipt row, the Total Pagado column repeats the receipt total.
            _workbookManager.setCellValueBorderNumber(_fila, _columna, parametro.Total); _columna++;

            this._fila++;
            this._count++;
        }
        /// <summary>
        /// Writes one row per related CFDI directly below the current position, filled with
        /// RGB_COLOR_CFDI_RELACIONADOS. A null list writes nothing and leaves _fila unchanged.
        /// </summary>
        void createBodyCFDIRelacionado(List<ComprobanteCFDIRelacionadoResult> cfdiRelacionados, int countComprobante)
        {
            if (cfdiRelacionados != null)
            {
                foreach (ComprobanteCFDIRelacionadoResult c in cfdiRelacionados)
                {

                    this._columna = 1;
                    this.BGColor(this._fila);

                    // The numbering cells use the shared _count and the parent's group number, so
                    // related rows stay visually grouped under their receipt.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, _count.ToString(), Color.White, this.RGB_COLOR_HEADER);
                    _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, countComprobante.ToString(), Color.White, this.RGB_COLOR_HEADER);
                    _columna++;

                    // Column 3 holds the related CFDI's UUID and column 4 the parent receipt's
                    // UUID, matching the UUID Padre and UUID headers.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.UUIDCFDIRelacionado, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.UUIDComprobante, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.RFCReceptor, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.RazonSocialReceptor, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.RFCEmisor, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.RazonSocialEmisor, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;

                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.Status, Color.Black, XColorExcelPackageUtils.BGColorStatusSinIsColorVigente(c.Status)); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.Serie, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.Folio, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, CFDIUtil.convertMetodoPago(c.MetodoPago), this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, CFDIUtil.convertFormaPagoUtil(c.FormaPago), this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.CondicionPago, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    // Column 15 (Fecha de Pago) is left blank for related CFDIs, keeping the
                    // following cells aligned with their headers.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, "", this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, DatetimeUtils.dateFormatMXNullToDateTime(c.Fecha), this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(_fila, _columna, c.Subtotal, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(_fila, _columna, c.Total, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.Moneda, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, c.TipoCambio, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, CFDIUtil.convertTipoComprobante(c.TipoComprobante), this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;
                    // Uses _tipoComprobante left by the preceding receipt row, not a value of the
                    // related CFDI.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, countComprobante + " - " + Common.src.Enum.TipoComprobantePagoParse.ParseTipoComprobanteNumeroToString(_tipoComprobante), TipoComprobantePagoParse.selectFontColor(_tipoComprobante), TipoComprobantePagoParse.selectTipoComprobantePagoNumerColor(_tipoComprobante)); _columna++;
                    // Total Pagado shows the related CFDI's total.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(_fila, _columna, c.Total, this.RGB_COLOR_FONT, this.RGB_COLOR_CFDI_RELACIONADOS); _columna++;

                    this._fila++;
                    this._count++;
                }
            }

        }
        /// <summary>
        /// Writes one row per payment document, filled with RGB_COLOR_PAGOS, after the receipt row
        /// and before the related CFDIs. A null list writes nothing.
        /// </summary>
        void createBodyDocumentoRelacionado(List<ComprobanteDocumentoRelacionadoResult> documentosRelacionados, int countComprobante)
        {
            if (documentosRelacionados != null)
            {
                foreach (ComprobanteDocumentoRelacionadoResult d in documentosRelacionados)
                {
                    this._columna = 1;
                    this.BGColor(this._fila);
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, _count.ToString(), Color.White, this.RGB_COLOR_HEADER);
                    _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, countComprobante.ToString(), Color.White, this.RGB_COLOR_HEADER);
                    _columna++;

                    // Column 3 holds the related document's UUID, and column 4 holds the receipt
                    // it belongs to.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.UUIDDocumentoRelacionado, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.UUIDComprobante, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.RFCReceptor, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.NombreReceptor, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.RFCEmisor, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.NombreEmisor, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.Status, Color.Black, XColorExcelPackageUtils.BGColorStatusSinIsColorVigente(d.Status)); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.Serie, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.Folio, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, CFDIUtil.convertMetodoPago(d.MetodoPago), this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, CFDIUtil.convertFormaPagoUtil(d.FormaPago), this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.CondicionesPago, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    // This row kind fills both date columns: the payment date in column 15 and the
                    // document's own date in column 16.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, DatetimeUtils.dateFormatMXNullToDateTime(d.FechaPago), this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, DatetimeUtils.dateFormatMXNullToDateTime(d.Fecha), this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(_fila, _columna, d.Subtotal, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(_fila, _columna, d.Total, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.Moneda, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, d.TipoCambio, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, CFDIUtil.convertTipoComprobante(d.TipoComprobante), this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, countComprobante + " - " + Common.src.Enum.TipoComprobantePagoParse.ParseTipoComprobanteNumeroToString(_tipoComprobante), TipoComprobantePagoParse.selectFontColor(_tipoComprobante), TipoComprobantePagoParse.selectTipoComprobantePagoNumerColor(_tipoComprobante)); _columna++;
                    // Total Pagado shows the amount paid on this document (ImportePagado), not the
                    // document's total.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(_fila, _columna, d.ImportePagado, this.RGB_COLOR_FONT, this.RGB_COLOR_PAGOS); _columna++;
                    this._fila++;
                    this._count++;
                }
            }
        }
        /// <summary>
        /// Applies a solid white fill to the whole row at the given index before its cells are
        /// written.
        /// </summary>
        void BGColor(int row) {
            Color bgColor = Color.White;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(bgColor);
        }
        /// <summary>
        /// Fills the whole row at fila with solid blue. Only the row index is used.
        /// </summary>
        public void BGColorDocumentoCFDIRelacionadoFilaYColumna(int fila, int columna)
        {
            Color bgColor = Color.Blue;
            this._workbookManager.getWorksheet().Row(fila).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(fila).Style.Fill.BackgroundColor.SetColor(bgColor);
        }

        /// <summary>
        /// Drops the receipt list and disposes the workbook manager. It then waits for pending
        /// finalizers and requests a generation 2 collection. After this, create and save are not
        /// usable, because _body is null and the manager is disposed.
        /// </summary>
        public void Dispose()
        {
            this._body.ToList().Clear();
            this._body = null;
            this._workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }

        /// <summary>
        /// A save failure is logged and rethrown, so callers learn that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line follows the save, so it is written only when saving succeeded.
                this._workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {

                LoggerService.LogError("Error en generar el reporte de comprobantePago | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }
    }
}
