/*
 * Builds an EPPlus worksheet of payment receipts in which every entry of the builder's
 * ParametrosReportePagos list becomes one row under a styled header row. A caller runs create,
 * then save, then Dispose. create stores the builder, opens the sheet through the workbook
 * manager, computes five repeat counts from the list, and then calls creteHeaders followed by
 * createBody. Those counts live in fields that both writers read, so the header and every body row
 * reserve the same number of columns for payment withholdings, payment transfers, and each related
 * document with its own withholdings and transfers. Rows missing some of those items are padded
 * with blank or zero cells, and consecutive rows with the same UUID share a receipt number and a
 * background colour.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;

using OfficeOpenXml;
using OfficeOpenXml.Style;

using Reporteador.src.Parametros;
using Reporteador.src.Utils;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Pagos.XLSX.Columna
{
    /// <summary>
    /// Builds one worksheet of payment receipts, one row per entry in the input list. The header
    /// and the body are written by separate loops, so both must produce the same number of columns
    /// in the same order for each variable block. Those blocks are payment withholdings, payment
    /// transfers and related documents.
    /// </summary>
    public class ReportePagosTodos : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell value, style, column format and the final save go through this object.
        /// Dispose disposes it whether it was passed in or created by the constructor, so a caller
        /// that supplies its own manager cannot use it after this report is disposed.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        public List<string> _headers { get; }
        /// <summary>
        /// Assigned in create and read by createBody. createBody reassigns its
        /// ParametrosReportePagos property with a sorted list, so the builder object handed to
        /// create holds the reordered list once create returns.
        /// </summary>
        private ParametrosReporteBuilder _body;

        /// <summary>
        /// The number of five-column withholding slots reserved inside every related document
        /// group. It is one figure for the whole sheet, so all document groups in all rows have the
        /// same width. create overwrites the initial 0 before any writing starts.
        /// </summary>
        int countMaxDocumentoRelacionadoRetenciones = 0;
        /// <summary>
        /// The number of related document groups written after the fixed trailing columns. It has
        /// no initializer and so starts at 0 until create sets it. With 0, the header writes no
        /// groups and the null-document padding loop in createBody writes nothing.
        /// </summary>
        int countMaxDocumentoRelacionado;

        /// <summary>
        /// A dark grey-blue used for the whole header row fill and again as the background of the
        /// first two cells of every body row.
        /// </summary>
        Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Only createBody writes this field and only BGColor reads it, so BGColor paints whatever
        /// shade createBody chose for the receipt of the current row.
        /// </summary>
        private System.Drawing.Color BGcOLOR;

        //Traslados
        private int countMaxDocumentoRelacionadoTraslados = 0;//Doc traslados
        /// <summary>
        /// Each unit reserves five columns in the payment transfer block, placed right after the
        /// payment withholding block.
        /// </summary>
        private int countMaxPagoTrasladosP = 0;//Pago traslados
        /// <summary>
        /// Each unit reserves two columns, amount and tax, in the first variable block, which
        /// starts at column 26.
        /// </summary>
        private int countMaxPagoRetencionesP = 0;//Retenciones Pago
        private bool _traslados;//Doc Traslados
        private bool _retenciones;//Doc Retenciones
        private bool _trasladosP;//Pago Traslados
        private bool _retencionesP;//Pago Retenciones

        /// <summary>
        /// With no manager supplied, a new ExcelPackageManager is created. This instance then owns
        /// it and disposes it in Dispose.
        /// </summary>
        public ReportePagosTodos(IReporteadorEPPlus workBookManager = null)
        {
            // Nothing else is prepared here. The worksheet does not exist until create calls init,
            // so getWorksheet and save must not be reached before create.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Any exception is logged and rethrown, so the caller never gets a partly written sheet
        /// back.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Stored before anything else because the five count calls below and createBody
                // both read the list through this field rather than through the parameter.
                _body = body;
                // init must run before any getWorksheet call, because the row 1 styling that
                // follows and every header and body write use the sheet it prepares. The name
                // passed here is "Pagos Todas".
                _workbookManager.init("Pagos Todas");
                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte pagos de todas las versiones");

                // Styles the whole first row, not only the cells that get headers. Body rows start
                // at row 2.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(System.Drawing.Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The five maxima must be computed before creteHeaders and createBody. Both size
                // their repeated column groups from these fields.
                countMaxDocumentoRelacionado = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionados(this._body.ParametrosReportePagos);
                countMaxPagoRetencionesP = ReportePagoUtil.selectMaxCountPagoRetencionesP(this._body.ParametrosReportePagos);
                countMaxPagoTrasladosP = ReportePagoUtil.selectMaxCountPagoTrasladadsP(this._body.ParametrosReportePagos);
                // The related-document withholding and transfer counts are single figures for the
                // whole input, not per document. Every document group therefore gets 12 + 5 × this
                // count + 5 × the transfer count columns, whether or not that document has any
                // taxes.
                countMaxDocumentoRelacionadoRetenciones = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDR(this._body.ParametrosReportePagos);
                countMaxDocumentoRelacionadoTraslados = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDR(this._body.ParametrosReportePagos);
                // Headers go first because each setCellValueHeader call returns the next free
                // column. The body then relies on the same column sequence.
                creteHeaders();

                // Runs only after creteHeaders has finished with the same five counts in the
                // fields. If it throws partway, the rows already written stay in the package, and
                // the catch below logs and rethrows.
                createBody();
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged. The exception object itself, with its stack trace,
                // goes on to the caller through the rethrow.
                LoggerService.LogError("Error en el reporte pagos | " + ex.Message, TipoLog.LOG_INFO);
                // A bare throw keeps the original stack trace, which rethrowing ex would reset to
                // this method.
                throw;
            }


            // Returning the instance lets a caller chain save(path) directly onto create(body).
            return this;
        }

        /// <summary>
        /// Writes row 1 and sets each column's width and alignment as it goes. Each call writes at
        /// col and returns the column that follows.
        /// </summary>
        private void creteHeaders()
        {
            // EPPlus numbers columns from 1, and createBody also starts each row at col = 1. The
            // two counters must walk the same sequence from here.
            int col = 1;
            // The format for a column is applied just before its header, at the same col value.
            // Swapping the pair would format the wrong column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, System.Drawing.Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N°");
            // Column 2 gets the same narrow grey format as column 1. In the body both cells hold
            // counters drawn on the header colour: the running row number and the receipt number.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, System.Drawing.Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N° Comprobante");
            // The UUID column is 45 wide with no alignment call, unlike most of its neighbours.
            // The body fills it with Comprobante.UUID, the value that also drives the receipt
            // grouping.
            _workbookManager.setCellValueColFormatToWith(col, 45);
            col = _workbookManager.setCellValueHeader(col, "UUID");
            // Both date columns are centred. The body fills them through
            // DatetimeUtils.dateFormatMXNullToDateTime, once with Comprobante.Fecha and once with
            // the stamp date.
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
            _workbookManager.setCellValueColFormatToWith(col, 45);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWith(col, 45);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "PACCertificador");
            // Estatus is column 14. It is the one cell of the leading block whose background the
            // body sets per value, through XColorExcelPackageUtils.BGColorStatus.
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
            // This label appears twice in the header. Here it is the comprobante's payment form,
            // and again as the 16th column of the trailing block for the payment's form. Code that
            // looks columns up by header text cannot tell the two apart.
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            // Tipo de Cambio and Moneda here are comprobante-level values. The payment-level pair
            // comes later under Moneda Pago and Tipo de cambio Pago.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWith(col, 45);
            // Descripción is the 25th fixed column, so col returns as 26 here. createBody also
            // writes exactly 25 cells before its payment blocks, which puts both at column 26.
            col = _workbookManager.setCellValueHeader(col, "Descripción");

            // Each payment withholding adds 2 columns, for amount and tax. With a maximum of 3, 6
            // columns are added here and the body must fill exactly 6.
            if (countMaxPagoRetencionesP > 0)
            {
                // Kept apart from i so the labels are numbered from 1. The first pass writes "Pago
                // - Importe Retención 1" and "Pago - Impuesto Retención 1".
                int countRetencionesP = 1;
                for (int i = 0; i < countMaxPagoRetencionesP; i++)
                {
                    // Numeric columns use the FormatNumber variant with a null format and right
                    // alignment. The body writes into them through setCellValueBorderNumber, both
                    // for real amounts and for blank padding.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Pago - Importe Retención " + countRetencionesP.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Pago - Impuesto Retención " + countRetencionesP.ToString());

                    countRetencionesP++;
                }
            }

            // Each payment transfer adds 5 columns. With a maximum of 2, 10 columns are added.
            if (countMaxPagoTrasladosP > 0)
            {
                // Numbered from 1 like the withholding labels. With a maximum of 2, the labels run
                // from "Pago - Base Traslado 1" to "Pago - TasaOCuota Traslado 2".
                int countTrasladosP = 1;
                for (int i = 0; i < countMaxPagoTrasladosP; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    // The five labels come in the order Base, Tipo Factor, Importe, Impuesto,
                    // TasaOCuota. This is the exact order in which createBody writes Base,
                    // TipoFactor, Importe, Impuesto and TasaCouta for each payment transfer.
                    col = _workbookManager.setCellValueHeader(col, "Pago - Base Traslado " + countTrasladosP.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Pago - Tipo Factor Traslado " + countTrasladosP.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Pago - Importe Traslado " + countTrasladosP.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Pago - Impuesto Traslado " + countTrasladosP.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Pago - TasaOCuota Traslado " + countTrasladosP.ToString());
                    countTrasladosP++;
                }
            }

            // The 29 fixed trailing columns start here, after both payment blocks. With maxima of
            // 3 withholdings and 2 transfers, the blocks fill columns 26 to 41. This header then
            // lands in column 42, Sello de Pago in column 70, and the first related document group
            // starts at column 71.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenciones IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenciones ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenciones IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total TrasladosBase IVA 16");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Traslados Impuesto IVA 16");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Traslados Base IVA 8");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Traslados Impuesto IVA 8");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Traslados Base IVA 0");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Traslados Impuesto IVA 0");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            // The totals run ten columns: three withholding totals, three base and tax pairs for
            // the IVA rates, and one exempt base with no tax column. The body writes the same ten
            // Totales fields in this order.
            col = _workbookManager.setCellValueHeader(col, "Total Traslados Base IVA Exento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Monto Total Pagos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            // In the body this column, headed Importe, receives Comprobante.Total. The two columns
            // before it receive SubTotal and Descuento.
            col = _workbookManager.setCellValueHeader(col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            // A centred text column. The body writes Pago.FechaPago as it is, without the date
            // conversion used for the two dates in the leading block.
            col = _workbookManager.setCellValueHeader(col, "Fecha de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de cambio Pago");
            // Monto is the only payment-level value in this stretch written through the number
            // writer. Tipo de cambio Pago, just before it, is written as text.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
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
            // The last of the 29 trailing columns. After this call col points at the first column
            // of the first related document group, or past the sheet's last column if
            // countMaxDocumentoRelacionado is 0.
            col = _workbookManager.setCellValueHeader(col, "Sello de Pago");

            //headers de documentos relacionados se ajusta dependiendo  el maximo whili de pagos relacionados 
            if (countMaxDocumentoRelacionado > 0)
            {
                // The 1-based document number used in every label of a group. It is incremented
                // only after both nested tax loops, so those inner labels carry their parent
                // document's number.
                int countDoctoRelacionado = 1;
                for (int i = 0; i < countMaxDocumentoRelacionado; i++)
                {
                    // Each group is 12 fixed columns plus 5 per withholding slot and 5 per
                    // transfer slot. With slot maxima of 1 and 2 a group is 27 columns wide, so
                    // three groups starting at column 71 end at column 151.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    // Only the first column of each related document group gets a green border.
                    // This marks where each group starts.
                    col = _workbookManager.setCellValueHeaderBorderColor(col, "Doc.Rel - IDDocumentoRelacionado " + countDoctoRelacionado.ToString(), Color.Green);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Serie " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Folio " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Equivalencia " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Objeto de Impuesto " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Moneda " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Tipo de cambio " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Método de pago " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Número de parcialidad " + countDoctoRelacionado.ToString());
                    // The last three of the 12 fixed group columns are amounts and are
                    // right-aligned with number format. The nine before them are centred text.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe saldo anterior " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe Pagado " + countDoctoRelacionado.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe saldo insoluto " + countDoctoRelacionado.ToString());                    
                    //Header docto relacionado retenciones
                    if (countMaxDocumentoRelacionadoRetenciones > 0)
                    {
                        // Restarts at 1 for each document. The second document's first withholding
                        // is therefore labelled "Doc.Rel - Base Retención 2-1".
                        int countDoctoRelacionadoRetenciones = 1;
                        for (int j = 0; j < countMaxDocumentoRelacionadoRetenciones; j++)
                        {
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            // Labels follow Base, Tipo Factor, Importe, Impuesto, TasaOCuota.
                            // createBody writes BaseDR, TipoFactorDR, ImporteDR, ImpuestoDR and
                            // TasaOCuotaDR in that order, and its padding writes five cells per
                            // slot to match.
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Base Retención " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoRetenciones.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Tipo Factor Retención " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoRetenciones.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe Retención " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoRetenciones.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Impuesto Retención " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoRetenciones.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - TasaOCuota Retención " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoRetenciones.ToString());
                            countDoctoRelacionadoRetenciones++;
                        }
                    }
                    //Header docto relacionado traslados
                    if (countMaxDocumentoRelacionadoTraslados > 0)
                    {
                        // Restarts at 1 per document, as the withholding counter does. Transfer
                        // slots always follow all withholding slots inside a group, and the body
                        // keeps the same order.
                        int countDoctoRelacionadoTraslados = 1;
                        for (int j = 0; j < countMaxDocumentoRelacionadoTraslados; j++)
                        {
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Base Traslado " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoTraslados.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Tipo Factor Traslado " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoTraslados.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe Traslado " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoTraslados.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Impuesto Traslado " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoTraslados.ToString());
                            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - TasaOCuota Traslado " + countDoctoRelacionado.ToString() + "-" + countDoctoRelacionadoTraslados.ToString());
                            countDoctoRelacionadoTraslados++;
                        }
                    }
                    // Advanced once per group, after the header has spent exactly 12 + 5 ×
                    // withholding slots + 5 × transfer slots columns on this document.
                    countDoctoRelacionado++;
                }
            }
        }

        /// <summary>
        /// Writes one row per input entry, starting at row 2. The column order must match
        /// creteHeaders exactly.
        /// </summary>
        private void createBody()
        {
            // rowExcel is the sheet row, rowCount is the running row number shown in column 1, and
            // countP counts runs of consecutive rows that share a UUID.
            int rowExcel = 2;
            // Declared here but reset to 1 at the top of each row. Every branch in the loop then
            // advances it cell by cell.
            int col = 1;
            // Starts one below rowExcel, and both grow together at the end of each row, so
            // rowCount is always rowExcel − 1. Row 2 of the sheet shows 1 in column 1.
            int rowCount = 1;
            // Lives outside the loop but is assigned in each row's document branch before that
            // branch reads it. No value from an earlier row enters the padding calculation.
            int maxDoctoRel = 0;
            // Counts receipts, not rows. For UUIDs A, A, B, A in sorted order, column 2 shows 1,
            // 1, 2, 3, because the second A run is not adjacent to the first.
            int countP = 0;
            // Starts empty, so the first entry always counts as a new receipt, as long as its UUID
            // is not empty.
            string oldDoc = "";
            // The number of rows already finished, reported by the progress log.
            int cont = 0;
            // Counts rows since the last progress message. It is reset to 0 when a message is
            // written.
            int rowsD = 0;
            // Holds the input size for the start message and the progress messages. It sizes
            // nothing in the sheet.
            int countPN = 0;




            // The count is taken before the sort. The sort yields a list with the same number of
            // entries, so the figure stays valid for the progress log.
            countPN = _body.ParametrosReportePagos.Count();
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte de pagos de todas las versiones total: " + countPN.ToString());
            // Sorts newest first by Comprobante.Fecha and replaces the list held by _body. Rows of
            // the same receipt share a colour and a number in column 2 only while they stay
            // adjacent after this sort.
            _body.ParametrosReportePagos = _body.ParametrosReportePagos.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            // Iterates the newly sorted list that now sits in _body, not the list the builder held
            // before create.
            foreach (ParametrosReportePagos item in _body.ParametrosReportePagos)
            {
                col = 1;

                // A change of UUID starts a new receipt. It increments countP and switches the row
                // colour.
                if (oldDoc != item.Comprobante.UUID)
                {
                    oldDoc = item.Comprobante.UUID;
                    countP++;

                    // BGcOLOR starts as the default Color, which matches neither value, so the
                    // first receipt gets the blue shade. After that the colours alternate per
                    // receipt.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        // The colour flips only on a UUID change. All rows of one consecutive
                        // receipt run keep the shade picked on their first row, and the next run
                        // gets the other shade.
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Fills the whole row with the current receipt colour before any cells are
                // written. Cells written afterwards with their own colours, such as the first two
                // cells and the status cell, take precedence over it.
                BGColor(rowExcel, item.Comprobante.Status, item.Comprobante.TipoComprobante);

                // Columns 1 and 2 use the header colours so the row and receipt numbers stand out
                // from the data.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowExcel, col, rowCount.ToString(),System.Drawing.Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowExcel, col, countP.ToString(),System.Drawing.Color.White, RGB_COLOR_HEADER);
                col++;
                // Column 3 holds the same UUID that was compared against oldDoc above to decide
                // the receipt number in column 2.
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.UUID);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col++;
                // The null-conditional chain hands null to the formatter when the comprobante has
                // no TimbreFiscal, instead of failing on the missing object.
                _workbookManager.setCellValueBorder(rowExcel, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.TimbreFiscal?.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Version);
                col++;
                // Receptor?. passes null for both receptor cells when there is no receptor, and
                // the two Emisor?. reads that follow do the same. Comprobante itself is read
                // without a null check throughout.
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Receptor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Emisor?.Nombre);
                col++;
                // The regime code is not written as stored. The cell gets whatever
                // CFDIUtil.convertRegimenFiscalUtil returns, including for a null code when Emisor
                // is missing.
                _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.PacCertificador);
                col++;
                // The status cell gets a background chosen from the status text, on top of the row
                // colour.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowExcel, col, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                col++;
                // TipoComprobante, MetodoPago, FormaPago and Moneda go through CFDIUtil
                // converters. Serie, Folio, LugarExpedicion, CondicionesPago, TipoCambio and
                // UsoCFDI are written as stored.
                _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante));
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Serie);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Folio);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.CondicionesPago);
                col++;
                // Written through the text writer, not the number writer, so this exchange rate
                // keeps the plain text handling of its centred column.
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Receptor?.UsoCFDI);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Comprobante.Descripcion);
                // After this increment col is 26 for every row, the column where creteHeaders put
                // the first payment withholding label.
                col++;

                // Every branch below must advance col by the same amount as the header. That
                // amount is 2 × countMaxPagoRetencionesP, then 5 × countMaxPagoTrasladosP. A short
                // count here shifts every later column of the row.
                if (item.Pago.ImpuestosPago != null)
                {
                    //Datos de la retención pago
                    if (item.Pago.ImpuestosPago.PagoImpuestosRetenidos.Count > 0)
                    {
                        // This flag is a field and is never reset. Rows without ImpuestosPago
                        // still get the withholding blanks in the else branch below.
                        _retencionesP = true;
                        var countRetP = item.Pago.ImpuestosPago.PagoImpuestosRetenidos.Count();
                        foreach (var itemRetencionP in item.Pago.ImpuestosPago.PagoImpuestosRetenidos)
                        {
                            // Importe then Impuesto, the same order as the header pair "Pago -
                            // Importe Retención n" and "Pago - Impuesto Retención n".
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemRetencionP.Importe);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemRetencionP.Impuesto);
                            col++;
                        }

                        // Pads up to the maximum. If this row has 1 withholding and the maximum is
                        // 3, 2 pairs of blanks are written. A negative difference writes nothing.
                        var countCycleDifRetP = countMaxPagoRetencionesP - countRetP;
                        for (int i = 0; i < countCycleDifRetP; i++)
                        {
                            // Blank padding goes through the same number writer as real amounts,
                            // with an empty string as the value.
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                        }
                    }
                    else
                    {
                        // Reached when ImpuestosPago exists but holds no withholdings. The whole
                        // block, 2 × countMaxPagoRetencionesP cells, is left blank.
                        for (int i = 0; i < countMaxPagoRetencionesP; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                        }
                    }

                    //Datos de traslados pago 
                    var countTraslPcount = item.Pago.ImpuestosPago.PagoImpuestosTrasladados.Count();
                    if (countTraslPcount > 0)
                    {
                        var countTraslP = item.Pago.ImpuestosPago.PagoImpuestosTrasladados.Count();
                        // Like _retencionesP, this stays true for all later rows once set.
                        _trasladosP = true;
                        foreach (var itemTrasladoP in item.Pago.ImpuestosPago.PagoImpuestosTrasladados)
                        {
                            // The cell order Base, TipoFactor, Importe, Impuesto, TasaCouta
                            // mirrors the five transfer labels in the header.
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTrasladoP.Base);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTrasladoP.TipoFactor);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTrasladoP.Importe);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTrasladoP.Impuesto);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTrasladoP.TasaCouta);
                            col++;
                        }

                        // With 1 transfer and a maximum of 2, one pass writes five blanks. With 2
                        // transfers the difference is 0 and the loop is skipped.
                        var countCycleDifTP = countMaxPagoTrasladosP - countTraslP;
                        for (int i = 0; i < countCycleDifTP; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                        }
                    }
                    else
                    {
                        // ImpuestosPago exists but has no transfers, so the full 5 ×
                        // countMaxPagoTrasladosP blank cells keep the trailing columns in place.
                        for (int i = 0; i < countMaxPagoTrasladosP; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                        }
                    }
                }
                else
                {
                    //cuando es el comprobante de ingreso regular
                    if (countMaxPagoRetencionesP > 0)
                    {
                        // Without ImpuestosPago both payment blocks are blanked in full. With
                        // maxima of 3 and 2 that is 6 + 10 = 16 cells, moving col from 26 to 42.
                        for (int i = 0; i < countMaxPagoRetencionesP; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                        }
                    }

                    if (countMaxPagoTrasladosP > 0)
                    {
                        for (int i = 0; i < countMaxPagoTrasladosP; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                            col++;
                        }
                    }
                }


                // From here on the fixed trailing columns follow. The related document groups come
                // after them.
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalRetencionesIVA);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalRetencionesISR);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalRetencionesIEPS);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalTrasladosBaseIVA16);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalTrasladosImpuestoIVA16);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalTrasladosBaseIVA8);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalTrasladosImpuestoIVA8);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalTrasladosBaseIVA0);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalTrasladosImpuestoIVA0);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.TotalTrasladosBaseIVAExento);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Totales?.MontoTotalPagos);
                col++;
                // SubTotal, Descuento and Total come from the comprobante, not the payment. They
                // sit between the payment totals and the payment detail columns.
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Comprobante.SubTotal);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Comprobante.Descuento);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Comprobante.Total);
                col++;
                // FechaPago is written as stored. Only the two leading dates go through the date
                // helper.
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.FechaPago);
                col++;
                // The payment's form and currency pass through the same CFDIUtil converters as the
                // comprobante-level fields in the leading block.
                _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertFormaPagoUtil(item.Pago?.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertMoneda(item.Pago?.Moneda));
                col++;
                // Like the comprobante's TipoCambio, this rate is written as text. Monto, right
                // after it, uses the number writer.
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.TipoCambio);
                col++;
                _workbookManager.setCellValueBorderNumber(rowExcel, col, item.Pago?.Monto);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.NumeroOperacion);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.RFCEmisorCuentaOrdinaria);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.NombreBancoOrdinarioExterior);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.CuentaOrdenante);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.RFCEmisorCuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.CuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.TipoCadenaPago);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.CertificadoPago);
                col++;
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.CadenaPago);
                col++;
                // The 29th trailing cell. The increment after it leaves col on the first related
                // document column, 71 in the example used for the header.
                _workbookManager.setCellValueBorder(rowExcel, col, item.Pago?.SelloPago);
                col++;
                //si la variable dovtorales es distinta a null y hay por lo menos un pago
                if (item.Pago?.DocumentoRelacionados != null)
                {
                    // Only documents actually present are written here. The groups for the
                    // shortfall up to countMaxDocumentoRelacionado are added after the foreach.
                    if (item.Pago?.DocumentoRelacionados.Count > 0)
                    {
                        // Holds this row's document count, used below to work out how many empty
                        // document groups to add.
                        maxDoctoRel = item.Pago.DocumentoRelacionados.Count;
                        // Each pass writes one full group: 12 fixed cells, then 5 ×
                        // countMaxDocumentoRelacionadoRetenciones withholding cells, then 5 ×
                        // countMaxDocumentoRelacionadoTraslados transfer cells, counting blanks.
                        foreach (var itemDoctoRel in item.Pago?.DocumentoRelacionados)
                        {
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.IdDocumento);
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.Serie);
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.Folio);
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.EquivalenciaDR);
                            col++;
                            // Of the document's fields, only ObjetoImpDR goes through a CFDIUtil
                            // converter. The document's Moneda and MetodoPago are written as
                            // stored, unlike the comprobante and payment fields of the same kind.
                            _workbookManager.setCellValueBorder(rowExcel, col, CFDIUtil.convertObjetoImpuestoUtil(itemDoctoRel.ObjetoImpDR));
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.Moneda);
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.TipoCambio);
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.MetodoPago);
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, itemDoctoRel.NumeroParcialidad);
                            col++;
                            // The three saldo and payment amounts use the number writer, matching
                            // the right-aligned, number-formatted header columns of the group.
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemDoctoRel.ImporteSaldoAnterior);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemDoctoRel.ImportePagado);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, itemDoctoRel.ImporteSaldoInsoluto);
                            col++;

                            //Lleno datos donde existan retenciones
                            if (itemDoctoRel.PagoRetencionDR.Count() > 0)
                            {
                                // This field stays true once any related document has had
                                // withholdings. The padding written for rows without related
                                // documents does not depend on it.
                                _retenciones = true;
                                var countRetDR = itemDoctoRel.PagoRetencionDR.Count();
                                foreach (var itemRetenciones in itemDoctoRel.PagoRetencionDR)
                                {
                                    // BaseDR, TipoFactorDR, ImporteDR, ImpuestoDR, TasaOCuotaDR:
                                    // five cells per withholding, in the order of the header
                                    // labels "Doc.Rel - … Retención n-m".
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemRetenciones.BaseDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemRetenciones.TipoFactorDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemRetenciones.ImporteDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemRetenciones.ImpuestoDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemRetenciones.TasaOCuotaDR);
                                    col++;
                                }
                                // Example: a document with 1 withholding and a maximum of 3 gets 2
                                // × 5 = 10 blank cells.
                                var countCycleDifRetDR = countMaxDocumentoRelacionadoRetenciones - countRetDR;
                                for (int i = 0; i < countCycleDifRetDR; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                }
                            }
                            else
                            {
                                // A document with no withholdings still reserves every withholding
                                // slot, 5 × countMaxDocumentoRelacionadoRetenciones blank cells,
                                // so its transfer cells stay under the transfer headers.
                                for (int i = 0; i < countMaxDocumentoRelacionadoRetenciones; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                }
                            }

                            //Lleno datos donde existan traslados
                            if (itemDoctoRel.PagoTrasladadoDR.Count() > 0)
                            {
                                // Counted before the loop. The padding below uses this figure to
                                // fill the remaining transfer slots of this document.
                                var countTrasDR = itemDoctoRel.PagoTrasladadoDR.Count();
                                // This field stays true once any related document has had
                                // transfers.
                                _traslados = true;
                                foreach (var itemTraslados in itemDoctoRel.PagoTrasladadoDR)
                                {
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTraslados.BaseDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTraslados.TipoFactorDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTraslados.ImporteDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTraslados.ImpuestoDR);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, itemTraslados.TasaOCuotaDR);
                                    col++;
                                }
                                // With 2 transfers and a maximum of 2, nothing is padded. With 1
                                // transfer, five blanks follow.
                                var countCycleDifTraslDR = countMaxDocumentoRelacionadoTraslados - countTrasDR;
                                for (int i = 0; i < countCycleDifTraslDR; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                }
                            }
                            else
                            {
                                // The document has no transfers, so all 5 ×
                                // countMaxDocumentoRelacionadoTraslados cells are left blank
                                // before the next document group begins.
                                for (int i = 0; i < countMaxDocumentoRelacionadoTraslados; i++)
                                {
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, "");
                                    col++;
                                }
                            }
                        }

                        //Este ciclo se encarga de agregar el número necesario de campos para los documentos relacionados
                        var cycleDifDR = countMaxDocumentoRelacionado - maxDoctoRel;

                        // With 3 documents and a maximum of 5, 2 full groups are written. A
                        // negative difference writes nothing.
                        for (int i = 0; i < cycleDifDR; i++)
                        {
                            // A padding group writes 9 empty text cells, then 0 into the three
                            // amount columns and into every tax slot. Missing taxes inside a real
                            // document get empty strings instead of zeros.
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            // The three zeros fall under the saldo anterior, importe pagado and
                            // saldo insoluto headers of the padded group.
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                            col++;
                            // Five zeros per withholding slot, then five per transfer slot below.
                            // These counts match what creteHeaders added to each group.
                            if (countMaxDocumentoRelacionadoRetenciones > 0)
                            {
                                for (int j = 0; j < countMaxDocumentoRelacionadoRetenciones; j++)
                                {
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                }
                            }
                            if (countMaxDocumentoRelacionadoTraslados > 0)
                            {
                                for (int j = 0; j < countMaxDocumentoRelacionadoTraslados; j++)
                                {
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                    _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                    col++;
                                }
                            }
                        }

                    }
                }
                else
                {
                    // DocumentoRelacionados is null, so every group is written as padding. With 3
                    // groups of 27 columns that is 81 cells, the same width a row with real
                    // documents reaches.
                    if (countMaxDocumentoRelacionado > 0)
                    {
                        for (int i = 0; i < countMaxDocumentoRelacionado; i++)
                        {
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(rowExcel, col, "");
                            col++;
                            // Same cell sequence as the padding loop above: nine empty text cells,
                            // three zeros for the amounts, then five zeros per withholding slot
                            // and per transfer slot.
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                            col++;
                            _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                            col++;
                            //el número varía dependiendo del máximo de traslados y retenciones
                            for (int j = 0; j < countMaxDocumentoRelacionadoRetenciones; j++)
                            {
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                            }
                            // Transfer slots follow the withholding slots here too, keeping the
                            // zeros under the transfer headers of each group.
                            for (int j = 0; j < countMaxDocumentoRelacionadoTraslados; j++)
                            {
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                                _workbookManager.setCellValueBorderNumber(rowExcel, col, 0);
                                col++;
                            }
                        }
                    }
                }
                // Both counters move once per input entry. No row is skipped and no entry writes
                // more than one sheet row.
                rowExcel++;
                rowCount++;
                // Logs progress about every 51 rows. cont holds the number of rows written so far.
                if (rowsD > 50)
                {
                    // rowsD is checked before it is incremented, so the first message comes after
                    // the 52nd row and reports cont as 51. Later messages come every 51 rows after
                    // that.
                    Common.Loggin.LoggerService.LogInfo("total: " + cont.ToString() + " - " + countPN);
                    rowsD = 0;
                }
                rowsD++;
                cont++;
            }
            // Logged only when the loop finishes. An exception inside the loop skips it and
            // surfaces through the catch in create.
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte pagos todas las versiones");

        }

        /// <summary>
        /// Fills the entire sheet row with the current receipt colour. The status and tipo
        /// arguments do not change the result.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // Row(row).Style sets the fill for the whole sheet row. The pattern must be Solid for
            // the background colour set on the next step to show.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            // Reads BGcOLOR as createBody left it for the current receipt. status and tipo take no
            // part in the colour.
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
                // Nothing here checks that create has run. init is called only in create, so save
                // relies on create having prepared the package.
                _workbookManager.save(path);
                // Logged only after the save call returns, so this message appears only for a save
                // that did not throw.
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Pagos de todas las versiones | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }


            // Returning the instance allows create(body).save(path) to be written as one chain
            // before Dispose.
            return this;
        }

        /// <summary>
        /// Disposes the workbook manager, then waits for finalizers and forces a full collection.
        /// This releases the package's memory as soon as the report is done.
        /// </summary>
        public void Dispose()
        {
            // Disposes the manager even when it came from the caller. Neither save nor create
            // should be called on this instance afterwards.
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
