/*
 * Writes payment receipts to one Excel worksheet, one row per ParametrosReportePagos entry, ending
 * in repeated related-document groups that carry their own withholding and transfer slots. create
 * stores the input, styles row 1, takes five maximum counts over the whole data set from
 * ReportePagoUtil, then calls creteHeaders and createBody. Both read those counts from fields and
 * advance a column counter by position, so each header must line up with the value written under
 * it. BGcOLOR carries the alternating receipt colour from row to row. Callers run create, then
 * save, then Dispose, which releases the manager.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Table;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using Common.src.Model;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Pagos.XLSX.Columna
{
    /// <summary>
    /// Implements IReporter through create and save, and IDisposable through Dispose. The five
    /// maximum counts are reassigned on every create, but BGcOLOR is not reset, so a second create
    /// on the same instance continues the colour alternation from the last receipt of the previous
    /// run.
    /// </summary>
    public class ReportePagosV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell, style, column and save operation goes through this manager. Dispose passes
        /// disposal on to it, so the instance owns the manager for its whole life.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Input of the current report. create assigns it, and createBody later replaces its
        /// ParametrosReportePagos list with a sorted copy.
        /// </summary>
        private ParametrosReporteBuilder _body;
        /// <summary>
        /// Highest number of related documents on any single payment. Headers and body both use it
        /// as the number of document groups per row, so every row has the same group count.
        /// </summary>
        private int countMaxDocumentoRelacionado = 0;
        /// <summary>
        /// Dark grey used for the row 1 fill and as the background of the two numbering cells at
        /// the start of each data row, so those cells read like part of the header.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Current alternating receipt fill. createBody switches it only when the UUID changes, and
        /// BGColor paints the whole row with whatever value it holds at that moment.
        /// </summary>
        private Color BGcOLOR;
        private bool _traslados = false;
        private bool _retenciones = false;
        private bool _trasladosP = false;
        private bool _retencionesP = false;
        /// <summary>
        /// Highest count of transfer entries on any related document. It is the transfer slot count
        /// inside every document group, 5 columns per slot.
        /// </summary>
        private int countMaxDocumentoRelacionadoTraslados = 0;
        /// <summary>
        /// Highest count of withholding entries on any related document. It is the withholding slot
        /// count inside every document group, 5 columns per slot, placed before the transfer slots.
        /// </summary>
        private int countMaxDocumentoRelacionadoRetenciones = 0;
        /// <summary>
        /// Highest count of payment-level transfers. The payment transfer block has this many slots
        /// of 5 columns, placed after the payment withholding block.
        /// </summary>
        private int countMaxPagoTrasladosP = 0;
        /// <summary>
        /// Highest count of payment-level withholdings. The payment withholding block has this many
        /// slots of 2 columns and starts right after the 25 fixed receipt columns.
        /// </summary>
        private int countMaxPagoRetencionesP = 0;
        public List<string> _headers { get; }
        /// <summary>
        /// Construction only chooses the manager. No workbook exists until create calls init, so
        /// create must run before save.
        /// </summary>
        public ReportePagosV40(IReporteadorEPPlus workBookManager = null)
        {
            // When no manager is injected, a new ExcelPackageManager is used. Passing one in
            // allows a different IReporteadorEPPlus.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }
        /// <summary>
        /// Takes the report input, sizes the dynamic columns, then writes headers and body. Any
        /// exception is logged and rethrown, so a failed build is never saved.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Kept in the field because createBody reads the list through _body instead of
                // taking a parameter.
                this._body = body;
                // init comes first because the row 1 styling on the next lines already calls
                // getWorksheet.
                _workbookManager.init("Pagos Versión 4.0");
                LoggerService.LogInfo("Iniciando el reporte pagos Versión 4.0");
                // Row 1 styling is applied to the whole row, so header cells beyond the last
                // column also get the dark fill.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                // EPPlus needs a fill pattern before a background colour can be set, which is why
                // PatternType is assigned on the line above.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                // White text on the dark fill. These row-level settings are in place before
                // creteHeaders writes any header text.
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The maximum counts are taken over the whole data set before any header is
                // written. Every row is then padded to these widths, so a column index means the
                // same field in every row.
                countMaxDocumentoRelacionado = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionados(this._body.ParametrosReportePagos);
                // Each payment withholding slot takes 2 columns, so a maximum of 3 adds 6 columns,
                // columns 26 to 31, right after the fixed receipt columns.
                countMaxPagoRetencionesP = ReportePagoUtil.selectMaxCountPagoRetencionesP(this._body.ParametrosReportePagos);
                // Each payment transfer slot takes 5 columns, placed right after the payment
                // withholding slots. A maximum of 0 leaves the block out of the sheet entirely.
                countMaxPagoTrasladosP = ReportePagoUtil.selectMaxCountPagoTrasladadsP(this._body.ParametrosReportePagos);
                // This count and the next are applied to every document group in every row, so one
                // large value widens all groups, including those of payments with no taxes at all.
                countMaxDocumentoRelacionadoRetenciones = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDR(this._body.ParametrosReportePagos);
                countMaxDocumentoRelacionadoTraslados = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDR(this._body.ParametrosReportePagos);
                //Encabezados
                creteHeaders();
                /* datos en excel */
                createBody();
            }
            catch (Exception e)
            {
                // Only the exception message goes to the log. The bare throw passes the same
                // exception on with its original stack trace.
                LoggerService.LogError("Error en el reporte pagos | " + e.Message);
                throw;
            }
            // Returns the same instance that now holds the built workbook, so the caller can go on
            // to save it.
            return this;
        }
        /// <summary>
        /// Writes row 1 and sets each column's width, alignment and number format.
        /// setCellValueHeader returns the next column, so the call order here is the column order.
        /// createBody must write values in exactly the same order and count.
        /// </summary>
        private void creteHeaders()
        {
            // Worksheet columns are 1-based in EPPlus, so col starts at 1. After the last header
            // it points one past the final column.
            int col = 1;
            // The format call for a column comes before its header, and both use the same col
            // before it is advanced.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            // Filled by createBody with cont, the running row number.
            col = _workbookManager.setCellValueHeader(col, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            // Filled by createBody with rowCount, the receipt number that repeats on every payment
            // row of one UUID.
            col = _workbookManager.setCellValueHeader(col, "N° Comprobante");

            // From UUID onward the plain format call sets width and alignment only; only the first
            // two columns also get a grey font.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal");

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
            // Descripción is column 25, the last fixed receipt column. Every column after it moves
            // with the maximum counts.
            col = _workbookManager.setCellValueHeader(col, "Descripción");

            //PagoImpuestoRetenidoModel
            if (countMaxPagoRetencionesP > 0)
            {
                // colRP only numbers the header labels from 1. col, which tracks the real sheet
                // position, keeps advancing past it.
                int colRP = 1;
                for (int im = 0; im < countMaxPagoRetencionesP; im++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    // Two headers per slot, Importe then Impuesto, in the same order createBody
                    // writes the pair for each PagoImpuestoRetenidoModel.
                    col = _workbookManager.setCellValueHeader(col, $"Pago - Importe Retención {colRP.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Pago - Impuesto Retención {colRP.ToString()}");
                    colRP++;
                }
            }
            //PagoImpuestoTrasladadoModel
            if (countMaxPagoTrasladosP > 0)
            {
                // colTRP numbers the transfer labels from 1, restarting independently of the
                // withholding labels.
                int colTRP = 1;
                for (int imt = 0; imt < countMaxPagoTrasladosP; imt++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    // Five headers per slot in the order Base, Tipo Factor, Importe, Impuesto,
                    // TasaOCuota, the same order createBody writes each
                    // PagoImpuestoTrasladadoModel.
                    col = _workbookManager.setCellValueHeader(col, $"Pago - Base Traslado {colTRP.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Pago - Tipo Factor Traslado {colTRP.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Pago - Importe Traslado {colTRP.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Pago - Impuesto Traslado {colTRP.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Pago - TasaOCuota Traslado {colTRP.ToString()}");
                    colTRP++;
                }
            }

            // The totals start at column 26 + 2×(withholding max) + 5×(transfer max). With maxima
            // 2 and 1 that is 26 + 4 + 5 = 35; with both at 0 it is column 26.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Retenciones IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Retenciones ISR");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Retenciones IEPS");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total TrasladosBase IVA 16");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Traslados Impuesto IVA 16");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Traslados Base IVA 8");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Traslados Impuesto IVA 8");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Traslados Base IVA 0");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Traslados Impuesto IVA 0");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, $"Total Traslados Base IVA Exento");

            //total
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            // Monto Total Pagos is the eleventh and last total column, filled from the payment's
            // Totales like the ten before it.
            col = _workbookManager.setCellValueHeader(col, "Monto Total Pagos");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            // Subtotal, Descuento and Importe are filled from the receipt, not the payment.
            col = _workbookManager.setCellValueHeader(col, "Subtotal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Descuento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            // The column labelled Importe receives Comprobante.Total in createBody.
            col = _workbookManager.setCellValueHeader(col, "Importe");


            /* pagos */
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            // Fifteen payment detail columns follow, from Fecha de Pago to Sello de Pago. Only
            // Monto among them gets a number format.
            col = _workbookManager.setCellValueHeader(col, "Fecha de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de cambio Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            // Monto keeps the number format so that createBody's number writer for the payment
            // amount has a matching column.
            col = _workbookManager.setCellValueHeader(col, "Monto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Número de Operación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor Cuenta Ordinaria");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Nombre Banco Ordinario Exterior");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Cuenta Ordenante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor Cuenta Beneficiario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Cuenta beneficiario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cadena de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Certificado de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Cadena de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Sello de Pago");

            //DocumentoRelacionadoModel
            if (countMaxDocumentoRelacionado > 0)
            {
                // colDr numbers the document groups from 1 and also prefixes every tax slot label
                // inside the group, so labels stay unique across groups.
                int colDr = 1;

                for (int dc = 0; dc < countMaxDocumentoRelacionado; dc++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    // Only the first column of each related-document group gets the green header
                    // border, which marks where each group starts.
                    col = _workbookManager.setCellValueHeaderBorderColor(col, $"Doc.Rel - IDDocumentoRelacionado {colDr.ToString()}", Color.Green);

                    // Each group has twelve base columns, in the order createBody writes
                    // IdDocumento through ImporteSaldoInsoluto.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Serie {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Folio {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Equivalencia {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Objeto de Impuesto {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Moneda {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Tipo de cambio {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Método de pago {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Número de parcialidad {colDr.ToString()}");

                    // The three amount columns are the only ones among the twelve base columns
                    // with a number format. Placeholder groups in createBody write 0 into them
                    // rather than blank.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Importe saldo anterior {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Importe Pagado {colDr.ToString()}");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Importe saldo insoluto {colDr.ToString()}");

                    // Withholding slots sit inside each group, before the transfer slots, so they
                    // repeat once per document group.
                    if (countMaxDocumentoRelacionadoRetenciones > 0)
                    {
                        // colRDR is declared inside the document loop, so its numbering restarts
                        // at 1 for every group.
                        int colRDR = 1;
                        for (int x = 0; x < countMaxDocumentoRelacionadoRetenciones; x++)
                        {
                            //retencion1
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            // Headers are numbered document-slot, for example "2-1" is the first
                            // withholding of the second related document.
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Base Retención {colDr.ToString()}-{colRDR.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Tipo Factor Retención {colDr.ToString()}-{colRDR.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Importe Retención {colDr.ToString()}-{colRDR.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Impuesto Retención {colDr.ToString()}-{colRDR.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - TasaOCuota Retención {colDr.ToString()}-{colRDR.ToString()}");
                            colRDR++;
                        }
                    }

                    // Transfer slots follow the withholding slots within the same group, where
                    // createBody writes them too.
                    if (countMaxDocumentoRelacionadoTraslados > 0)
                    {
                        // colRDT restarts at 1 for every group, like colRDR.
                        int colRDT = 1;
                        for (int x = 0; x < countMaxDocumentoRelacionadoTraslados; x++)
                        {
                            //traslado1
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Base Traslado {colDr.ToString()}-{colRDT.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Tipo Factor Traslado {colDr.ToString()}-{colRDT.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Importe Traslado {colDr.ToString()}-{colRDT.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - Impuesto Traslado {colDr.ToString()}-{colRDT.ToString()}");
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, $"Doc.Rel - TasaOCuota Traslado {colDr.ToString()}-{colRDT.ToString()}");
                            colRDT++;
                        }
                    }
                    // Each group spans 12 + 5×withholding max + 5×transfer max columns. With 1 and
                    // 2 that is 27 columns, so group 2 starts 27 columns after group 1.
                    colDr++;
                }
            }
        }
        /// <summary>
        /// Writes one row per payment starting at row 2, right under the headers. Each section is
        /// padded with blanks up to the maximum counts from create so that later sections stay
        /// under their headers.
        /// </summary>
        private void createBody()
        {
            // Row 1 holds the headers, so data starts at row 2.
            int row = 2;
            int col = 1;
            // cont starts at 1 and goes into the first column of each row.
            int cont = 1;
            // rowCount is raised only when a new UUID starts, so it is the receipt number shown in
            // the second column.
            int rowCount = 0;
            // Number of related documents written on the current row. The padding reads it only
            // after it has been assigned on that same row.
            int countRelacionado = 0;
            string lastUUID = "";
            // count drives the progress log, total counts rows already written and totalCount is
            // the input size printed beside it.
            int count = 0;
            int total = 0;
            int totalCount = 0;

            // Counted before the sort, only for the progress log.
            totalCount = this._body.ParametrosReportePagos.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de pagos de la version 2.0 CFDI 4.0 total: {totalCount.ToString()}");

            // Rows are written newest receipt first by Comprobante.Fecha. Sorting before the loop
            // also keeps rows of the same UUID next to each other when they share a date, which
            // the colour switch below relies on.
            this._body.ParametrosReportePagos = this._body.ParametrosReportePagos.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            // Each entry produces exactly one row. row advances at the end of the iteration, after
            // every section has been written.
            foreach (ParametrosReportePagos feed in this._body.ParametrosReportePagos)
            {
                // col is reset for each row because every section below advances it by position
                // rather than by header lookup.
                col = 1;
                // The colour changes only when the UUID differs from the previous row, so all
                // payment rows of one receipt share one colour and neighbouring receipts
                // alternate. rowCount goes up only here, so it numbers receipts, not rows.
                if (lastUUID != feed.Comprobante.UUID)
                {
                    // Storing the UUID makes a following row with the same UUID skip this block,
                    // so it keeps both the colour and the receipt number.
                    lastUUID = feed.Comprobante.UUID;
                    rowCount++;
                    // BGcOLOR starts as the default Color, which matches neither shade, so the
                    // first receipt always gets the blue shade (192, 211, 255) and the next one
                    // the peach shade (255, 237, 215).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // The row fill is set before the cells are written. The N° columns and the Estatus
                // column then set their own background per cell over it.
                BGColor(row, feed.Comprobante.Status, feed.Comprobante.TipoComprobante);
                // cont counts every written row, while rowCount counts distinct receipts. For
                // example, three payments on receipt A and one on receipt B give cont 1..4 and
                // rowCount 1,1,1,2.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, cont.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, rowCount.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.UUID);
                col++;
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(feed.Comprobante.Fecha));
                col++;
                // Both dates go through DatetimeUtils before writing. FechaTimbrado is read with
                // ?. so a receipt without TimbreFiscal passes null to the converter.
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(feed.Comprobante.TimbreFiscal?.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Version);
                col++;
                // Receptor and Emisor are read with ?., so a missing one passes null for its RFC
                // and name cells.
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Receptor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Emisor?.Nombre);
                col++;
                // Régimen fiscal, tipo de comprobante, método de pago, forma de pago and moneda
                // are converted by CFDIUtil before writing, while serie, folio and condiciones are
                // written as they are.
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertRegimenFiscalUtil(feed.Comprobante.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.PacCertificador);
                col++;
                // Estatus gets black text and a background picked by
                // XColorExcelPackageUtils.BGColorStatus from the status value, which covers the
                // row fill in that cell.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, feed.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(feed.Comprobante.Status, true));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertTipoComprobante(feed.Comprobante.TipoComprobante));
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Serie);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Folio);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMetodoPago(feed.Comprobante.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(feed.Comprobante.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.CondicionesPago);
                col++;
                // TipoCambio goes through the plain writer, and its header column has no number
                // format.
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(feed.Comprobante.Moneda));
                col++;
                // Receptor is read with ?., like the RFC and Nombre lines above, so a receipt
                // with no Receptor gets a blank Uso CFDI cell.
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Receptor?.UsoCFDI);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Comprobante.Descripcion);
                col++;
                // With no ImpuestosPago, both the withholding and transfer blocks are filled with
                // blanks at their full width. This keeps the totals columns aligned.
                if (feed.Pago.ImpuestosPago is not null)
                {
                    /* --------------------------- PagoImpuestoRetenidoModel --------------------- */
                    if (feed.Pago.ImpuestosPago.PagoImpuestosRetenidos.Count > 0)
                    {
                        _retencionesP = true;
                        // c is this payment's withholding count. The padding below subtracts it
                        // from the shared maximum.
                        int c = feed.Pago.ImpuestosPago.PagoImpuestosRetenidos.Count();
                        foreach (PagoImpuestoRetenidoModel pr in feed.Pago.ImpuestosPago.PagoImpuestosRetenidos)
                        {
                            // Each withholding fills 2 cells, Importe then Impuesto, matching the
                            // pair of headers per slot.
                            _workbookManager.setCellValueBorderNumber(row, col, pr.Importe);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, pr.Impuesto);
                            col++;
                        }
                        // Pads the rest of the withholding slots. For example, max 3 with 1
                        // present writes 2 blank pairs. If c were ever above the maximum the
                        // result would be negative and the loop would do nothing.
                        int totalRows = countMaxPagoRetencionesP - c;
                        //fill 
                        for (int i = 0; i < totalRows; i++)
                        {
                            // Blanks go through the number writer so the padded cells keep the
                            // same cell style as filled ones.
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                        }
                    }
                    else
                    {
                        // An empty withholding list gets the full blank width, the same result as
                        // the padding loop with c at 0.
                        for (int i = 0; i < countMaxPagoRetencionesP; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                        }
                    }
                    /* --------------------------- PagoImpuestoTrasladadoModel --------------------- */
                    if (feed.Pago.ImpuestosPago.PagoImpuestosTrasladados.Count() > 0)
                    {
                        // c is this payment's transfer count. Transfers start right after the last
                        // withholding cell, including any padding.
                        int c = feed.Pago.ImpuestosPago.PagoImpuestosTrasladados.Count();
                        _trasladosP = true;
                        foreach (PagoImpuestoTrasladadoModel pr in feed.Pago.ImpuestosPago.PagoImpuestosTrasladados)
                        {
                            // Each transfer fills 5 cells in header order. TasaCouta goes into the
                            // TasaOCuota column.
                            _workbookManager.setCellValueBorderNumber(row, col, pr.Base);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, pr.TipoFactor);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, pr.Importe);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, pr.Impuesto);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, pr.TasaCouta);
                            col++;
                        }

                        // Same padding for transfers, 5 blank cells per missing slot.
                        int totalRows = countMaxPagoTrasladosP - c;
                        //fill 
                        for (int i = 0; i < totalRows; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                        }
                    }
                    else
                    {
                        // An empty transfer list gets 5 blanks for each of the
                        // countMaxPagoTrasladosP slots.
                        for (int i = 0; i < countMaxPagoTrasladosP; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, "");
                            col++;
                        }
                    }
                }
                else
                {
                    // Same widths as the two padded blocks above, written without data.
                    for (int i = 0; i < countMaxPagoRetencionesP; i++)
                    {
                        _workbookManager.setCellValueBorderNumber(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, "");
                        col++;
                    }
                    for (int i = 0; i < countMaxPagoTrasladosP; i++)
                    {
                        _workbookManager.setCellValueBorderNumber(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, "");
                        col++;
                    }
                }
                //totales de retenciones
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalRetencionesIVA);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalRetencionesISR);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalRetencionesIEPS);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalTrasladosBaseIVA16);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalTrasladosImpuestoIVA16);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalTrasladosBaseIVA8);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalTrasladosImpuestoIVA8);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalTrasladosBaseIVA0);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalTrasladosImpuestoIVA0);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.TotalTrasladosBaseIVAExento);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Totales?.MontoTotalPagos);
                col++;
                // SubTotal, Descuento and Total come from the receipt itself, not from the
                // payment. They repeat on every payment row of the same receipt.
                _workbookManager.setCellValueBorderNumber(row, col, feed.Comprobante.SubTotal);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Comprobante.Descuento);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, feed.Comprobante.Total);
                col++;

                // FechaPago is written directly, without the DatetimeUtils conversion used for the
                // receipt dates.
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.FechaPago);
                col++;
                // The payment's FormaPago and Moneda use the same CFDIUtil converters as the
                // receipt columns.
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(feed.Pago?.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(feed.Pago?.Moneda));
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.TipoCambio);
                col++;
                // Monto goes through the number writer to match the number format set on its
                // header column.
                _workbookManager.setCellValueBorderNumber(row, col, feed.Pago?.Monto);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.NumeroOperacion);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.RFCEmisorCuentaOrdinaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.NombreBancoOrdinarioExterior);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.CuentaOrdenante);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.RFCEmisorCuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.CuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.TipoCadenaPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.CertificadoPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.CadenaPago);
                col++;
                // Sello de Pago is the last fixed payment column. The related-document groups
                // start right after it.
                _workbookManager.setCellValueBorder(row, col, feed.Pago?.SelloPago);
                col++;
                /* documentos relacionados */
                if (feed.Pago?.DocumentoRelacionados != null)
                {
                    // A list with documents writes one group per document, each 12 + 5×R + 5×T
                    // cells wide, then adds empty groups up to the maximum.
                    if (feed.Pago?.DocumentoRelacionados.Count > 0)
                    {
                        // Kept in the outer variable so the padding after the loop knows how many
                        // document groups were written.
                        countRelacionado = feed.Pago.DocumentoRelacionados.Count;
                        // Documents are written in list order, so header group 1 is the first
                        // document of the list.
                        foreach (DocumentoRelacionadoModel feedDoc in feed.Pago?.DocumentoRelacionados)
                        {
                            _workbookManager.setCellValueBorder(row, col, feedDoc.IdDocumento);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, feedDoc.Serie);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, feedDoc.Folio);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, feedDoc.EquivalenciaDR);
                            col++;
                            // ObjetoImpDR is converted by CFDIUtil. The other base fields of the
                            // group are written as they are.
                            _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertObjetoImpuestoUtil(feedDoc.ObjetoImpDR));
                            col++;
                            _workbookManager.setCellValueBorder(row, col, feedDoc.Moneda);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, feedDoc.TipoCambio);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, feedDoc.MetodoPago);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, feedDoc.NumeroParcialidad);
                            col++;
                            // The three amounts use the number writer to match the number format
                            // of their header columns.
                            _workbookManager.setCellValueBorderNumber(row, col, feedDoc.ImporteSaldoAnterior);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, feedDoc.ImportePagado);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, feedDoc.ImporteSaldoInsoluto);
                            col++;
                            // PagoRetencionDR and PagoTrasladadoDR are expected to be non-null
                            // lists. Each one is padded to its own maximum, which is the same for
                            // every document group.
                            if (feedDoc.PagoRetencionDR.Count() > 0)
                            {
                                // These flags stay set for the rest of the report once any
                                // document has withholdings or transfers.
                                _retenciones = true;
                                // c is this document's withholding count, compared against the
                                // shared per-document maximum below.
                                int c = feedDoc.PagoRetencionDR.Count();
                                foreach (PagoRetencionesDRModel r in feedDoc.PagoRetencionDR)
                                {
                                    // Each withholding of the document fills 5 cells in header
                                    // order: Base, Tipo Factor, Importe, Impuesto, TasaOCuota.
                                    _workbookManager.setCellValueBorderNumber(row, col, r.BaseDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, r.TipoFactorDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, r.ImporteDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, r.ImpuestoDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, r.TasaOCuotaDR);
                                    col++;
                                }
                                // Pads the withholding slots of this document. For example, max 2
                                // with 0 present takes the else branch and writes 10 blanks.
                                int totalRows = countMaxDocumentoRelacionadoRetenciones - c;
                                //fill 
                                for (int i = 0; i < totalRows; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                }
                            }
                            else
                            {
                                // An empty withholding list gets blanks for every slot, 5 cells
                                // each.
                                for (int i = 0; i < countMaxDocumentoRelacionadoRetenciones; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                }
                            }
                            /* traslado */
                            if (feedDoc.PagoTrasladadoDR.Count() > 0)
                            {
                                // c is this document's transfer count. Transfers follow the
                                // withholdings of the same document.
                                int c = feedDoc.PagoTrasladadoDR.Count();
                                _traslados = true;
                                foreach (PagoTrasladosDRModel t in feedDoc.PagoTrasladadoDR)
                                {
                                    // Each transfer fills 5 cells in the same order as the
                                    // withholding slots.
                                    _workbookManager.setCellValueBorderNumber(row, col, t.BaseDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, t.TipoFactorDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, t.ImporteDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, t.ImpuestoDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, t.TasaOCuotaDR);
                                    col++;
                                }
                                // For example, max 3 with 1 present pads 2 slots, which is 10
                                // blank cells.
                                int totalRows = countMaxDocumentoRelacionadoTraslados - c;
                                //fill 
                                for (int i = 0; i < totalRows; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                }
                            }
                            else
                            {
                                // An empty transfer list gets blanks for every slot, 5 cells each.
                                for (int i = 0; i < countMaxDocumentoRelacionadoTraslados; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, "");
                                    col++;
                                }
                            }
                        }

                        // Adds empty document groups up to countMaxDocumentoRelacionado. Amounts
                        // in these groups are written as 0 instead of blank.
                        int totalRowsDocumentosRelacionados = countMaxDocumentoRelacionado - countRelacionado;
                        // For example, max 3 with 2 documents written adds one empty group of 12 +
                        // 5×R + 5×T cells.
                        for (int i = 0; i < totalRowsDocumentosRelacionados; i++)
                        {
                            // The first nine base fields of an empty group are blank text cells,
                            // like IdDocumento through NumeroParcialidad in a real group.
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            // The three amounts are 0 in empty groups, while real groups with
                            // missing values get blanks.
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            // Empty groups repeat the same withholding and transfer slot counts as
                            // the header, 5 cells per slot.
                            if (countMaxDocumentoRelacionadoRetenciones > 0)
                            {
                                // Empty-group withholding slots hold zeros, 5 per slot, in the
                                // same positions as real withholdings.
                                for (int j = 0; j < countMaxDocumentoRelacionadoRetenciones; j++)
                                {
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                }
                            }

                            if (countMaxDocumentoRelacionadoTraslados > 0)
                            {
                                // Empty-group transfer slots hold zeros as well, after the
                                // withholding zeros.
                                for (int j = 0; j < countMaxDocumentoRelacionadoTraslados; j++)
                                {
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(row, col, 0);
                                    col++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Rows whose payment has no related-document list get placeholder groups. The
                    // number of tax cells in each group follows the header slot counts.
                    if (countMaxDocumentoRelacionado != 0)
                    {
                        // For example, with max 2, R 1 and T 1, this writes 2 × (12 + 5 + 5) = 44
                        // cells for the row.
                        for (int i = 0; i < countMaxDocumentoRelacionado; i++)
                        {
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            // The three amounts are 0, as in the padding groups of rows that do
                            // have documents.
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            // There is no > 0 check here, but a maximum of 0 makes the loop run
                            // zero times, so the result matches the guarded loops above.
                            for (int j = 0; j < countMaxDocumentoRelacionadoRetenciones; j++)
                            {
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                            }

                            // Transfer zeros follow the withholding zeros of the same placeholder
                            // group.
                            for (int j = 0; j < countMaxDocumentoRelacionadoTraslados; j++)
                            {
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(row, col, 0);
                                col++;
                            }
                        }
                    }
                }
                // row and cont advance once per payment, after every column of the row has been
                // written.
                row++;
                // cont advances once per row, unlike rowCount, which waits for a new UUID.
                cont++;
                //total
                if (count > 50)
                {
                    LoggerService.LogInfo($"total: {total.ToString()} - {totalCount.ToString()}");
                    count = 0;
                }
                count++;
                // total is the number of rows already written when the log line reads it.
                total++;
            }
            // Logged after the loop ends, so it appears only when every row was written without an
            // exception.
            LoggerService.LogInfo($"Se termino de generar el reporte pagos de la version 2.0 CFDI 4.0");
        }
        /// <summary>
        /// status and tipo are not read. The whole row takes the current alternating receipt
        /// colour.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            // BGcOLOR is read here, not changed, so a call outside createBody paints the row with
            // the colour left by the last receipt.
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);

        }
        /// <summary>
        /// Errors while saving are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The save goes through the manager, which holds the package built by create.
                _workbookManager.save(path);
                // The log line runs only after the manager returns without an exception, so it
                // records files that were written.
                LoggerService.LogInfo($"Guardando el reporte: {path}");
            }
            catch (Exception e)
            {
                // Only the message is logged; the bare throw passes the same exception on with its
                // original stack trace.
                LoggerService.LogError("Error en guardar el reporte Pagos Versión 4.0 | " + e.Message);
                throw;
            }
            return this;
        }
        /// <summary>
        /// Disposes the package, then waits for finalizers and forces a full collection to release
        /// the workbook memory right away.
        /// </summary>
        public void Dispose()
        {
            // The manager is disposed first, so the collection that follows can reclaim the
            // package it held.
            this._workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            // Collect(2) collects generation 2 and all younger generations, which is a full
            // blocking collection.
            GC.Collect(2);
        }
    }
}
