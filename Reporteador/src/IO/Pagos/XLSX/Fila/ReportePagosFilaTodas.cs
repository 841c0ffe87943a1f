/*
 * Builds an Excel worksheet of payment receipts, with one row for each element of the builder's
 * ParametrosReportePagos list; each row holds the receipt, its payment data and one related
 * document. create stores the builder, prepares the sheet and styles its first row, and measures
 * the largest number of retention and transfer entries on any related document. It then writes the
 * header row and the data rows; save writes the workbook to a path, and Dispose releases the
 * workbook manager. The header and body writers share two maximum counts, which fix how many
 * five-column retention and transfer slots every row gets, and a row color that alternates between
 * receipts. create must run before save, because only create calls init on the workbook manager
 * and fills the sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management.Instrumentation;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.Pagos.XLSX.Fila
{
    /// <summary>
    /// Implements IReporter so that create and save can be chained, since each returns this same
    /// instance; all worksheet work is delegated to the manager held in _workbookManager.
    /// </summary>
    public class ReportePagosFilaTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Every sheet operation in this class goes through this manager. Dispose disposes it even
        /// when the caller passed it in, so an injected manager cannot be reused after this
        /// reporter is disposed.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Set by create and read by createBody, which also replaces its ParametrosReportePagos
        /// list with a copy sorted by date.
        /// </summary>
        private ParametrosReporteBuilder _body;
        private int countMaxDocumentoRelacionado = 0;
        /// <summary>
        /// Largest number of PagoRetencionDR entries on any related document, filled in create.
        /// creteHeaders and createBody both read it, so the header row and each data row reserve
        /// the same number of five-column retention slots.
        /// </summary>
        private int countMaxDocumentoRelacionadoRetencion = 0;
        /// <summary>
        /// Plays the same role as the retention maximum but for PagoTrasladadoDR entries; its slots
        /// come after all retention slots, in the headers and in every row alike.
        /// </summary>
        private int countMaxDocumentoRelacionadoTraslado = 0;

        private bool _traslados = false;
        private bool _retenciones = false;
        /// <summary>
        /// Dark gray used as the fill of row 1 and as the background of the first two cells of each
        /// data row, so the numbering columns match the header row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        public List<string> _headers
        {
            get;
        }

        /// <summary>
        /// Fill color of the current receipt group. It starts as Color.Empty, so for the first
        /// receipt the comparison with the blue fails and the color is set to blue; after that,
        /// each new UUID swaps it between the blue and the orange.
        /// </summary>
        private Color BGcOLOR = Color.Empty;
        /// <summary>
        /// When no manager is given, a new ExcelPackageManager is created; otherwise the caller's
        /// IReporteadorEPPlus implementation is used for all sheet work.
        /// </summary>
        public ReportePagosFilaTodas(IReporteadorEPPlus workBookManager = null)
        {
            this._workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Fills the sheet and returns this instance so that save can be chained onto it. The
        /// maximum counts are computed before the headers because creteHeaders and createBody both
        /// depend on them; if the counts ran later, both fields would still be 0 and no retention
        /// or transfer columns would be produced.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any exception during building is logged and then rethrown, so the caller does not
            // go on to save a workbook that is only partly filled.
            try
            {
                this._body = body;
                // init is called before any getWorksheet access below, and each later step reads
                // or writes the sheet through the manager.
                this._workbookManager.init("Pagos Versión 3.3 y 4.0");
                LoggerService.LogInfo("Iniciando el reporte pagos Versión 3.3 y 4.0");

                // The style is set on the whole of row 1, the row that creteHeaders fills with
                // column titles; data rows start at row 2.
                this._workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                this._workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor
                    .SetColor(RGB_COLOR_HEADER);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                this.countMaxDocumentoRelacionado = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionados(_body.ParametrosReportePagos);
                // The maximums are taken from the list before createBody sorts it, and sorting
                // does not change a maximum.
                this.countMaxDocumentoRelacionadoRetencion = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDR(_body.ParametrosReportePagos);
                this.countMaxDocumentoRelacionadoTraslado = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDR(_body.ParametrosReportePagos);
                creteHeaders();
                createBody();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte pagos | " + ex.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Writes the row 1 titles in exactly the column order that createBody uses for its values,
        /// one column per value. A header added, removed or moved here must be matched there, or
        /// every later column shifts. Each title goes to the column returned by the previous
        /// setCellValueHeader call, and the width or format call just before it targets that same
        /// column.
        /// </summary>
        private void creteHeaders()
        {
            int column = 1;
            // Columns 1 and 2 hold the running row number and the receipt group number, both with
            // width 5, left-aligned and in gray text.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(column, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Gray);
            column = this._workbookManager.setCellValueHeader(column, "N°");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(column, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Gray);
            column = this._workbookManager.setCellValueHeader(column, "N° Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            column = this._workbookManager.setCellValueHeader(column, "UUID");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Fecha timbrado");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Movimiento");
            this._workbookManager.setCellValueColFormatToWith(column, 20);
            column = this._workbookManager.setCellValueHeader(column, "Versión");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "RFC Receptor");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            column = this._workbookManager.setCellValueHeader(column, "Razón Social Receptor");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "RFC Emisor");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            column = this._workbookManager.setCellValueHeader(column, "Razón Social Emisor");
            this._workbookManager.setCellValueColFormatToWith(column, 45);
            column = this._workbookManager.setCellValueHeader(column, "Régimen Fiscal");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "PACCertificador");
            this._workbookManager.setCellValueColFormatToWith(column, 20);
            column = this._workbookManager.setCellValueHeader(column, "Estatus");
            this._workbookManager.setCellValueColFormatToWith(column, 20);
            column = this._workbookManager.setCellValueHeader(column, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWith(column, 15);
            column = this._workbookManager.setCellValueHeader(column, "Serie");
            this._workbookManager.setCellValueColFormatToWith(column, 20);
            column = this._workbookManager.setCellValueHeader(column, "Folio");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Lugar Expedición");
            this._workbookManager.setCellValueColFormatToWith(column, 40);
            column = this._workbookManager.setCellValueHeader(column, "Método de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Forma de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 30);
            column = this._workbookManager.setCellValueHeader(column, "Condiciones de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWith(column, 20);
            column = this._workbookManager.setCellValueHeader(column, "Moneda");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Uso CFDI");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            column = this._workbookManager.setCellValueHeader(column, "Descripción");
            // From Total Retenciones IVA through Importe the columns are right-aligned, and
            // createBody fills them with setCellValueBorderNumber.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,null);
            column = this._workbookManager.setCellValueHeader(column, "Total Retenciones IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Retenciones ISR");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Retenciones IEPS");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total TrasladosBase IVA 16");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Traslados Impuesto IVA 16");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Traslados Base IVA 8");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Traslados Impuesto IVA 8");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Traslados Base IVA 0");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Traslados Impuesto IVA 0");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Total Traslados Base IVA Exento");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Monto Total Pagos");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Subtotal");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Descuento");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            // createBody fills this Importe column with Comprobante.Total.
            column = this._workbookManager.setCellValueHeader(column, "Importe");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Fecha de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Forma de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Moneda");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Tipo de cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Monto");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Número de Operación");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "RFC Emisor Cuenta Ordinaria");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Nombre Banco Ordinario Exterior");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Cuenta Ordenante");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "RFC Emisor Cuenta Beneficiario");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Cuenta beneficiario");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Tipo de Cadena de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Certificado de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Cadena de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 25);
            column = this._workbookManager.setCellValueHeader(column, "Sello de Pago");
            this._workbookManager.setCellValueColFormatToWith(column, 40);
            //---------------------Documento Relacionado
            column = this._workbookManager.setCellValueHeaderBorderColor(column, "Doc.Rel - IDDocumentoRelacionado ", Color.Green);
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Serie ");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Folio ");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Equivalencia ");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Objeto de Impuesto ");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Moneda ");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Tipo de cambio ");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Método de pago ");
            this._workbookManager.setCellValueColFormatToWith(column, 35);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Número de parcialidad ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Importe saldo anterior ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Importe Pagado ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            // This is the last fixed title; the dynamic slots start at the column this call
            // returns.
            column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Importe saldo insoluto ");

            // Adds five titles per retention slot, each ending in the 1-based slot number. With a
            // maximum of 2, the titles run Base, Tipo Factor, Importe, Impuesto and TasaOCuota for
            // slot 1 and then the same five for slot 2, ten columns in all. With a maximum of 0 no
            // retention column is made, and createBody then skips retention data entirely.
            if (countMaxDocumentoRelacionadoRetencion > 0)
            {
                int indexDRRetenciones = 1;
                for (int i = 0; i < countMaxDocumentoRelacionadoRetencion; i++)
                {
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Base Retención -" + indexDRRetenciones.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Tipo Factor Retención -" + indexDRRetenciones.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Importe Retención -" + indexDRRetenciones.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Impuesto Retención -" + indexDRRetenciones.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - TasaOCuota Retención -" + indexDRRetenciones.ToString());
                    indexDRRetenciones++;
                }
            }

            // Transfer slots come after every retention slot, five titles each, in the same field
            // order that createBody writes for each PagoTrasladadoDR entry.
            if (countMaxDocumentoRelacionadoTraslado > 0)
            {
                int indexDRTraslado = 1;
                for (int rel = 0; rel < countMaxDocumentoRelacionadoTraslado; rel++)
                {
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Base Traslado -" + indexDRTraslado.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Tipo Factor Traslado -" + indexDRTraslado.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Importe Traslado -" + indexDRTraslado.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - Impuesto Traslado -" + indexDRTraslado.ToString());
                    this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                    column = this._workbookManager.setCellValueHeader(column, "Doc.Rel - TasaOCuota Traslado -" + indexDRTraslado.ToString());
                    indexDRTraslado++;
                }
            }


        }

        /// <summary>
        /// Writes one data row per element, starting under the header row. Every row first gets 66
        /// fixed cells and then, when the maximums are above zero, its retention slots and its
        /// transfer slots. These are padded with empty cells so that each block has the same width
        /// on every row.
        /// </summary>
        private void createBody()
        {
            // Row 1 holds the titles written by creteHeaders, so data begins at row 2.
            int row = 2;
            int column = 1;
            int index = 1;
            int noComprobante = 0;
            string UUID = "";
            int x = 0;
            int y = 0;
            int countTotal = 0;
            // Counted before the sort and used in the log message below.
            countTotal = this._body.ParametrosReportePagos.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte de pagos V33 y V40 total: " + countTotal.ToString());
            // Rows are written newest first by Comprobante.Fecha. The sorted copy replaces the
            // builder's list, so the caller's builder keeps this order after create returns. LINQ
            // ordering is stable, so rows with equal dates keep their incoming relative order.
            this._body.ParametrosReportePagos = this._body.ParametrosReportePagos.OrderByDescending(r => r.Comprobante.Fecha).ToList();

            // Each element must carry a Comprobante, which is dereferenced without a check from
            // the UUID test on. Grouping relies on rows with the same UUID being adjacent after
            // the sort: a UUID that reappears after a different one counts as a new receipt, with
            // a new group number and the other color.
            foreach (ParametrosReportePagos relation in this._body.ParametrosReportePagos)
            {
                // Each row restarts at column 1; the fixed cells below advance it one at a time
                // until it reaches 67 before the dynamic blocks.
                column = 1;
                // A UUID that differs from the previous row's starts a new receipt group; rows
                // with the same UUID keep the group number and color.
                if (UUID != relation.Comprobante.UUID)
                {
                    UUID = relation.Comprobante.UUID;
                    // noComprobante is the receipt group number written in the second column, while index
                    // is the running row number in the first. For example, three related documents
                    // of one receipt followed by one of another give index 1, 2, 3, 4 and noComprobante 1,
                    // 1, 1, 2.
                    noComprobante++;
                    // Alternates the group fill: blue becomes orange, and anything else, including
                    // the initial Color.Empty, becomes blue. Neighbouring receipts therefore
                    // differ in color, while all rows of one receipt share it.
                    if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        this.BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        this.BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                  
                }
                // Applies the group fill to the whole row before its cells are written; the two
                // numbering cells and the status cell then get their own colors.
                this.BGColor(row, relation.Comprobante.Status, relation.Comprobante.TipoComprobante);


                // Column 1 gets the running index and column 2 the receipt group number, both in
                // white on the header gray.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, index.ToString(), Color.White, RGB_COLOR_HEADER);
                column++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, noComprobante.ToString(), Color.White, RGB_COLOR_HEADER);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.UUID);
                column++;
                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMXNullToDateTime(relation.Comprobante.Fecha));
                column++;
                // TimbreFiscal is reached with ?., so a receipt without it passes null to the same
                // date helper instead of throwing.
                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMXNullToDateTime(relation.Comprobante?.TimbreFiscal?.FechaTimbrado));
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Movimiento);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Version);
                column++;
                // Receptor and Emisor are reached with ?., so a missing party writes null values
                // rather than failing the row.
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Receptor?.RFC);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Receptor?.Nombre);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Emisor?.RFC);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Emisor?.Nombre);
                column++;
                // Catalog codes such as fiscal regime, voucher type, payment method, payment form
                // and currency go through CFDIUtil converters before being written, while text
                // fields such as Serie and Folio are written as stored.
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertRegimenFiscalUtil(relation.Comprobante.Emisor?.RegimenFiscal));
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.PacCertificador);
                column++;
                // The status cell takes its background from XColorExcelPackageUtils.BGColorStatus,
                // chosen by the status text, instead of the group fill.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, relation.Comprobante.Status,
                                Color.Black, XColorExcelPackageUtils.BGColorStatus(relation.Comprobante.Status, true));
                column++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertTipoComprobante(relation.Comprobante.TipoComprobante));
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Serie);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Folio);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.LugarExpedicion);
                column++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMetodoPago(relation.Comprobante.MetodoPago));
                column++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertFormaPagoUtil(relation.Comprobante.FormaPago));
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.CondicionesPago);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.TipoCambio);
                column++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMoneda(relation.Comprobante.Moneda));
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Receptor?.UsoCFDI);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Comprobante.Descripcion);
                column++;
                // The payment totals are reached with ?. through Pago and Totales, so a row
                // without them passes null for each of these eleven numeric cells.
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalRetencionesIVA);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalRetencionesISR);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalRetencionesIEPS);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalTrasladosBaseIVA16);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalTrasladosImpuestoIVA16);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalTrasladosBaseIVA8);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalTrasladosImpuestoIVA8);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalTrasladosBaseIVA0);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalTrasladosImpuestoIVA0);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.TotalTrasladosBaseIVAExento);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Totales?.MontoTotalPagos);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Comprobante.SubTotal);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Comprobante.Descuento);
                column++;
                // Comprobante.Total fills the column titled Importe.
                _workbookManager.setCellValueBorderNumber(row, column, relation.Comprobante.Total);
                column++;
                _workbookManager.setCellValueBorder(row, column, (relation.Pago?.FechaPago));
                column++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertFormaPagoUtil(relation.Pago?.FormaPago));
                column++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMoneda(relation.Pago?.Moneda));
                column++;
                _workbookManager.setCellValueBorder(row, column, (relation.Pago?.TipoCambio));
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago?.Monto);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.NumeroOperacion);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.RFCEmisorCuentaOrdinaria);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.NombreBancoOrdinarioExterior);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.CuentaOrdenante);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.RFCEmisorCuentaBeneficiaria);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.CuentaBeneficiaria);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.TipoCadenaPago);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.CertificadoPago);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.CadenaPago);
                column++;
                // Sello de Pago is fixed column 54; the increment below moves to column 55, the
                // first related-document column.
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.SelloPago);
                column++;
                // Pago and DocumentoRelacionado are dereferenced here without null checks. A row
                // without them throws, and the catch in create logs the error and rethrows it to
                // the caller.
                _workbookManager.setCellValueBorder(row, column, relation.Pago.DocumentoRelacionado.IdDocumento);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago.DocumentoRelacionado.Serie);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago.DocumentoRelacionado.Folio);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago?.DocumentoRelacionado?.EquivalenciaDR);
                column++;
                // ObjetoImpDR is converted through CFDIUtil, while the related document's Moneda
                // and MetodoPago are written as stored.
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertObjetoImpuestoUtil(relation.Pago?.DocumentoRelacionado?.ObjetoImpDR));
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago.DocumentoRelacionado.Moneda);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago.DocumentoRelacionado.TipoCambio);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago.DocumentoRelacionado.MetodoPago);
                column++;
                _workbookManager.setCellValueBorder(row, column, relation.Pago.DocumentoRelacionado.NumeroParcialidad);
                column++;
                // The three amounts are written as numbers in the order saldo anterior, importe
                // pagado, saldo insoluto, matching the last three related-document titles.
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago.DocumentoRelacionado.ImporteSaldoAnterior);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago.DocumentoRelacionado.ImportePagado);
                column++;
                _workbookManager.setCellValueBorderNumber(row, column, relation.Pago.DocumentoRelacionado.ImporteSaldoInsoluto);
                // column is now 67, where the first retention slot begins.
                column++;

                // Retention cells are written only when some related document in the list has at
                // least one retention; otherwise no row reads PagoRetencionDR.
                if (countMaxDocumentoRelacionadoRetencion > 0)
                {
                    _retenciones = true;
                    // countRetencionesDR is this row's own number of retention entries. The padding below uses it
                    // to fill up to the maximum width.
                    var countRetencionesDR = relation.Pago.DocumentoRelacionado.PagoRetencionDR.Count();
                    // Each retention entry fills one slot of five cells, in the same field order
                    // as its titles.
                    foreach (var retractiones in relation.Pago.DocumentoRelacionado.PagoRetencionDR)
                    {
                        _workbookManager.setCellValueBorderNumber(row, column, retractiones.BaseDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, retractiones.TipoFactorDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, retractiones.ImporteDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, retractiones.ImpuestoDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, retractiones.TasaOCuotaDR);
                        column++;
                    }
                    // Pads the unused slots with empty values so that the transfer block starts at
                    // the same column on every row. With a maximum of 3 and one retention here, 5
                    // cells are written and 2 slots, 10 cells, are padded, leaving column at 67 +
                    // 15 = 82. A negative difference makes this loop run zero times.
                    int faltantesRetencionesDR = countMaxDocumentoRelacionadoRetencion - countRetencionesDR;
                    for (int xc = 0; xc < faltantesRetencionesDR; xc++)
                    {
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                    }
                }



                // Transfer slots follow directly after the padded retention block, using the same
                // write and pad steps with the transfer maximum.
                if (countMaxDocumentoRelacionadoTraslado > 0)
                {
                    var countTrasladosDR = relation.Pago.DocumentoRelacionado.PagoTrasladadoDR.Count();
                    _traslados = true;
                    foreach (var traslados in relation.Pago.DocumentoRelacionado.PagoTrasladadoDR)
                    {
                        _workbookManager.setCellValueBorderNumber(row, column, traslados.BaseDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, traslados.TipoFactorDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, traslados.ImporteDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, traslados.ImpuestoDR);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, traslados.TasaOCuotaDR);
                        column++;
                    }
                    // With a maximum of 2 transfers and none on this row, both slots are padded,
                    // ten empty cells in all.
                    int faltantesTrasladosDR = countMaxDocumentoRelacionadoTraslado - countTrasladosDR;
                    for (int xc = 0; xc < faltantesTrasladosDR; xc++)
                    {
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, "");
                        column++;
                    }
                }
                // The row number and the running index both advance once per element, so index
                // always equals row minus 1.
                row++;
                index++;
            }
            if (x > 50)
            {
                Common.Loggin.LoggerService.LogInfo("total: " + y.ToString() + " - " + countTotal.ToString());
                x = 0;
            }
            x++;
            y++;
            // Logged once, after every element has been written.
            LoggerService.LogInfo("Se termino de generar el reporte de pagos de la versión 3.3 y 4.0");
        }

        /// <summary>
        /// Gives the entire worksheet row a solid fill in the color held in BGcOLOR, so it has to
        /// be called after the group color for that row has been decided.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            this._workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor
                .SetColor(this.BGcOLOR);
        }

        /// <summary>
        /// A failed save is logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The success message is logged only after the manager's save returns, so a
                // failure skips it and goes to the catch.
                this._workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Pagos Versión 3.3 y4.0 | " + ex.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Disposes the workbook manager, then blocks until pending finalizers have run and forces
        /// a collection of all generations; any later create or save would use the disposed
        /// manager.
        /// </summary>
        public void Dispose()
        {
            this._workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(GC.MaxGeneration);
        }
    }
}
