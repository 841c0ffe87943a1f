/*
 * Builds an Excel sheet of payment receipts, with one row per input item, through an injected
 * workbook manager built on EPPlus. create names the sheet and styles row 1, creteHeaders writes
 * the column headers, and createBody sorts the items by receipt date. createBody then writes each
 * item's receipt fields, payment totals and related-document fields. It also writes computed VAT,
 * retention and "No objeto" amounts, first in the document's currency and then converted to pesos.
 * The calcular methods filter a related document's transfer or retention lines by tax code, rate
 * text and factor, and sum their bases or amounts. createBody adds those sums into instance fields
 * that it zeroes for every row, then writes them out before moving to the next row.
 */
using OfficeOpenXml.Style;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Linq;
using Reporteador.src.Parametros;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias;
using Common.src.Enum;
using Common.src.Model.Pago;
using Common.Loggin;
using System.Drawing;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.Pagos.XLSX.Especializado
{
    /// <summary>
    /// Implements IReporter by returning itself from create and save, so calls can be chained, and
    /// IDisposable by releasing the workbook manager. Its fields hold running state for one report.
    /// The fill colour and _baseIVACero are never reset, so a second create on the same instance
    /// starts from the values the first one left behind.
    /// </summary>
    public class ReportePagosFilaTodasEspecializado : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell write, style change, save and dispose goes through this manager. getWorksheet
        /// is used for direct EPPlus styling where the manager offers no helper.
        /// </summary>
        private readonly Reporteador.src.IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Set by create and read only by createBody, which also replaces its
        /// ParametrosReportePagos list with a sorted copy.
        /// </summary>
        private ParametrosReporteBuilder _body;
        int countMaxDocumentoRelacionado, countMaxDocumentoRelacionadoRetencion, countMaxDocumentoRelacionadoTraslado;
        bool _traslados, _retenciones;

        /// <summary>
        /// Current row fill. createBody switches it on each new receipt UUID and BGColor applies it
        /// to the row. It is also passed to the status colour helper, so the status cell's colour
        /// can depend on it.
        /// </summary>
        Color BGcOLOR;

        /// <summary>
        /// Dark fill used for header row 1 and as the background of the N° and N° Comprobante cells
        /// in every body row, both of which get white text.
        /// </summary>
        Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Applied to every computed amount cell. For example, 1234567.5 shows as 1,234,567.50, 0.5
        /// as 0.50 and 0 as 0.00, because the last digit before the decimal point is a required 0.
        /// </summary>
        string NUMBER_FORMAT = "###,###,##0.00";

        //totales para las retenciones
        double _total_Retenidos_IVA_DR = 0, _total_Retenidos_ISR_DR = 0;


        //traslado - retencion
        double _total_Retencion_BaseDR = 0;
        string? _retencion_tipoFactorDR;
        double _total_Retencion_ImporteDR = 0;
        string? _retencion_impuestoDR;
        double _total_Retencion_TasaOCuotaDR = 0;
        //totales para los traslados
        double _total_Traslado_BaseDR = 0;
        string? _traslado_tipoFactorDR;
        double _total_Traslado_ImporteDR = 0;
        string? _traslado_impuestoDR;
        double _total_Traslado_TasaOCuotaDR = 0;

        //traslados 
        double _totalIVACero = 0, _total_BaseIVAExento = 0, _total_BaseIVACero = 0, _totalIVAOcho = 0, _totalIVADieciseis = 0, _total_BaseIVAOcho = 0, _total_BaseIVADieciseis = 0, _baseIVACero = 0;

        public List<string> _headers { get; }

        /// <summary>
        /// Building the object only stores the manager. Nothing is written until create runs, and
        /// save and Dispose act on this same manager.
        /// </summary>
        public ReportePagosFilaTodasEspecializado(IReporteadorEPPlus workBookManager = null)
        {
            // With no manager given, a new ExcelPackageManager is created, so tests can inject a
            // substitute.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Any exception is logged and rethrown, so callers never get a partial sheet back.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body;
                // Names the sheet before any styling or writing. Each later getWorksheet call in
                // this class targets the sheet this call sets up.
                _workbookManager.init("Pagos Especializado");
                LoggerService.LogInfo($"Iniciando el reporte pagos especializados", TipoLog.LOG_INFO);

                // Row 1 is styled as the header row before the headers are written into it.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid; //Set Pattern for the background to Solid
                // Header row look: dark background from RGB_COLOR_HEADER, white 12-point text.
                // These are row-level styles, so every header cell written afterwards in row 1
                // picks them up.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // Headers must come first. They fill row 1 and set each column's width, alignment
                // and number format, and createBody starts writing at row 2 on that layout.
                creteHeaders();
                // createBody walks the whole list in one pass. An exception on any item leaves the
                // rows before it written and jumps to the catch below.
                createBody();
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace. The bare throw on the next line
                // keeps the original stack for the caller.
                LoggerService.LogError($"Error en el reporte pagos | {ex.Message}", TipoLog.LOG_INFO);
                // Rethrowing with throw; rather than throw ex keeps the original stack trace. save
                // is then not reached through a chained create(...).save(...) call.
                throw;
            }
            // Returning the same instance lets a caller chain save directly after create.
            return this;
        }
        /// <summary>
        /// Writes one header per column and formats that column in the same pass. The header text
        /// and the body's write order in createBody are two parallel lists that must stay aligned
        /// one to one.
        /// </summary>
        private void creteHeaders()
        {
            // EPPlus columns are 1-based, so the first header lands in column A.
            int columnIndex = 1;


            // Formats column 1 before its header is written: width 5, left aligned, grey text. It
            // is the narrow row-number column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(columnIndex, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            // setCellValueHeader returns the next column index. Each width or alignment call
            // applies to the column the following header lands in.
            columnIndex = _workbookManager.setCellValueHeader(columnIndex, "N°");
            // Same narrow grey formatting for column 2, which holds the receipt number shared by
            // all rows of one UUID.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(columnIndex, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            columnIndex = _workbookManager.setCellValueHeader(columnIndex, "N° Comprobante");
            // Width 45 for the UUID column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 45, ExcelHorizontalAlignment.Left);
            columnIndex = _workbookManager.setCellValueHeader(columnIndex, "UUID");
            // This format goes to the related-document ID column. The header there is written with
            // a green border through setCellValueHeaderBorderColor to set it apart from the other
            // headers.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 40, ExcelHorizontalAlignment.Center);
            // The returned index points at the next column, which receives the related document's
            // payment method.
            columnIndex = _workbookManager.setCellValueHeaderBorderColor(columnIndex, "Doc.Rel - IDDocumentoRelacionado", Color.Green);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 40, ExcelHorizontalAlignment.Center);
            columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Metodo de Pago - DocumentoRelacionado");
            // The FormatNumber variant is used for numeric columns. They are right aligned, unlike
            // the centred or left-aligned text columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
            // This column repeats the payment's MontoTotalPagos on every row that belongs to that
            // payment.
            columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Monto Total Pagos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 25, ExcelHorizontalAlignment.Right);
           // Monto is the individual payment's amount, as opposed to the total of all payments in
           // the previous column.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Monto");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "RFC Emisor");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 45, ExcelHorizontalAlignment.Left);
           // The body writes the receiver's Nombre under this header and the issuer's RFC in the
           // column before it. The issuer's name comes later under "Razón Social Emisor".
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Razón Social Receptor");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Fecha de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Fecha Emisión");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Fecha timbrado");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Movimiento");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 20, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Versión");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "RFC Receptor");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 45, ExcelHorizontalAlignment.Left);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Razón Social Emisor");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 45, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Régimen Fiscal");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "PACCertificador");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 20, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Estatus");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 20, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Tipo de Comprobante");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 15, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Serie");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 20, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Folio");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Lugar Expedición");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 40, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Método de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           // This is the receipt's own payment form. A second "Forma de Pago" column later holds
           // the payment's form, so both headers share the same text.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Forma de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 30, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Condiciones de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Tipo de Cambio");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 20, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Moneda");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Uso CFDI");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 45, ExcelHorizontalAlignment.Left);
           // Descripción is the last text column of the receipt block. From here until the
           // payment-detail headers, every column gets the number format variant.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Descripción");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 30, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado IVA");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 30, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado IEPS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 30, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenido IVA");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 30, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenido IEPS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 30, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenido ISR");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 30, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Impuestos Trasladados");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 30, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Impuestos Retenidos");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Left);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Motivo de Descuento");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 25, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Subtotal");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 25, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Descuento");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 25, ExcelHorizontalAlignment.Right);
           // The body fills the column headed Importe with the receipt's Total field.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Importe");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           
           // Starts the block taken from the payment's Totales node. It runs to the base IVA
           // exento total, nine columns later.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Retenciones IVA");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Retenciones ISR");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           // This header belongs to the same Totales group even though its text lacks the "Totales
           // |" prefix. The body writes Pago.Totales.TotalRetencionesIEPS here.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenciones IEPS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total TrasladosBase IVA 16");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Traslados Impuesto IVA 16");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Traslados Base IVA 8");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Traslados Impuesto IVA 8");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Traslados Base IVA 0");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Traslados Impuesto IVA 0");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Totales | Total Traslados Base IVA Exento");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 45, ExcelHorizontalAlignment.Center);
           // Second "Forma de Pago" header, filled from item.Pago.FormaPago rather than from the
           // receipt.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Forma de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Moneda Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Tipo de cambio Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Número de Operación");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "RFC Emisor Cuenta Ordinaria");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Nombre Banco Ordinario Exterior");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Cuenta Ordenante");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "RFC Emisor Cuenta Beneficiario");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Cuenta beneficiario");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Tipo de Cadena de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           // Certificate, chain and seal of the payment are written as raw text. The widths here
           // only limit what shows in the cell, not what is stored.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Certificado de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Cadena de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 25, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Sello de Pago");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);


           // Start of the related-document block, filled from item.Pago.DocumentoRelacionado. Rows
           // without a related document get empty cells here.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Serie ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Folio ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
            
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Equivalencia ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Objeto de Impuesto ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Moneda ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Tipo de cambio ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columnIndex, 35, ExcelHorizontalAlignment.Center);
           // The partial-payment number column is given number formatting and right alignment.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Número de parcialidad ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Importe saldo anterior ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Importe Pagado ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Doc.Rel - Importe saldo insoluto ");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           // From here the columns hold values computed in createBody in the related document's
           // currency: exento base, 0% base, 8% base and tax, 16% base and tax, retained VAT,
           // retained ISR and "No objeto".
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Traslados Base IVA Exento");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado Base IVA 0%");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado Base IVA 8%");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado IVA 8%");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado Base IVA 16%");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado IVA 16%");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenido IVA");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenido ISR");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "No objeto");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);

           // The last nine columns repeat the previous nine in the same order, each converted to
           // pesos with the payment's currency and exchange rate.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Traslados Base IVA Exento | PESOS)");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 40, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado Base IVA 0% | PESOS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 40, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado Base IVA 8% | PESOS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);           
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado IVA 8% | PESOS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 40, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado Base IVA 16% | PESOS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 40, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Trasladado IVA 16% | PESOS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenido IVA | PESOS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "Total Retenido ISR | PESOS");
           _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columnIndex, 35, ExcelHorizontalAlignment.Right);
           // The index returned by the last header is not used further. No trailing column is
           // formatted beyond this one.
           columnIndex = _workbookManager.setCellValueHeader(columnIndex, "No objeto | PESOS");
        }

        /// <summary>
        /// Walks the items in descending receipt-date order and writes one sheet row per item. It
        /// numbers rows and receipts, alternates fills per receipt UUID, and computes the tax
        /// columns from the related document's transfer and retention lines. Tax sums are kept in
        /// instance fields shared with the calcular methods, so this method must zero them before
        /// each row.
        /// </summary>
        private void createBody()
        {
            // row starts at 2 because row 1 holds the headers. idRow is the column cursor and
            // restarts at 1 for every item.
            int row = 2, idRow = 1, noFila = 1, noComprobante = 0;
            // countTotal and countEscritos feed only the progress log. countLog is the batch
            // counter that decides when to log.
            int countTotal = 0, countLog = 0, countEscritos = 0;
            string uuid = "";
            // Counted before sorting. The sort only reorders the list, so the count is the same
            // afterwards.
            countTotal = _body.ParametrosReportePagos.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de pagos especializado", TipoLog.LOG_INFO);

            //ordenar por fecha del comprobante
            _body.ParametrosReportePagos = _body.ParametrosReportePagos.OrderByDescending(x => x?.Comprobante?.Fecha).ToList();

            // Iterates the sorted list, which is also stored back on the builder, so the caller's
            // parameters object sees the new order after create returns. LINQ's OrderByDescending
            // is stable, so items with the same Fecha keep their input order. The UUID grouping
            // below needs all rows of one receipt to be next to each other after this sort.
            foreach (var item in _body.ParametrosReportePagos)
            {
                // Every idRow++ below must follow the column order written in creteHeaders.
                // Adding, removing or reordering one write shifts all later cells under the wrong
                // header.
                idRow = 1;

                // Per-row peso values and remainder start at 0. They are written as 0 whenever
                // their calculation block is skipped.
                double _totalIVAExento = 0, _totalIVACero = 0, _totalTrasladoIVAOcho = 0, _impuestoTrasladado8 = 0, _totalTrasladoIVADieciseis = 0, _impuestoTrasladado16 = 0, _impuestoRetenidoIVA = 0, _impuestoRetenidoISR = 0, No_Objeto = 0, No_ObjetoPesos = 0;


                // Consecutive rows of the same receipt share a UUID. Only a change of UUID
                // advances the receipt counter and flips the row colour, so all rows of one
                // receipt get the same number and colour.
                if (uuid != item.Comprobante.UUID)
                {
                    if (uuid != null)
                    {
                        // Remembers the current receipt so that following rows with the same UUID
                        // skip this block.
                        uuid = item.Comprobante.UUID;
                        // noComprobante starts at 0, so the first receipt gets number 1. A receipt
                        // that appears again after a different UUID in between is counted as a new
                        // one.
                        noComprobante += 1;
                        // Alternates between two fills per receipt. BGcOLOR starts as the default
                        // Color, which equals neither fill, so the first receipt always gets the
                        // blue one.
                        if (BGcOLOR == Color.FromArgb(192, 211, 255))
                        {
                            // Switches to the other fill when the previous receipt used the first
                            // one, so neighbouring receipts always differ.
                            BGcOLOR = Color.FromArgb(255, 237, 215);
                        }
                        else
                        {
                            // Reached for the first receipt and whenever the previous receipt had
                            // the second fill.
                            BGcOLOR = Color.FromArgb(192, 211, 255);
                        }
                    }
                }

                // The row fill is applied before any cell is written. Cells later given their own
                // background (N°, N° Comprobante and Estatus) override it, and the rest keep the
                // receipt colour.
                BGColor(row, item.Comprobante.Status, item.Comprobante.TipoComprobante);


                ///******** Generales ******** 

                //N°
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, idRow, noFila.ToString(), Color.White, RGB_COLOR_HEADER);
                //N° Comprobante
                idRow++;
                // Receipt number shared by all rows of the same UUID. The N° column before it
                // counts individual rows.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, idRow, noComprobante.ToString(), Color.White, RGB_COLOR_HEADER);
                //UUID
                idRow++;
                // UUID is written without a null-conditional on Comprobante, so every item is
                // expected to carry a receipt.
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.UUID);
                //Doc. Rel - IdDocumentoRelacionado
                idRow++;
                // Null-conditionals pass null through when the payment or its related document is
                // missing, leaving the cell without a value.
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.DocumentoRelacionado?.IdDocumento);
                //Doc. Rel - MetodoPago
                idRow++;
                // The related document's payment method goes through CFDIUtil.convertMetodoPago,
                // the same converter used for the receipt's own method further on.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertMetodoPago(item?.Pago?.DocumentoRelacionado?.MetodoPago));
                //Monto Total Pagos (Es el monto de todos los pagos)
                idRow++;
                // Taken from the payment's Totales node, so every row of the same payment repeats
                // the same figure.
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.MontoTotalPagos);
                //Monto
                idRow++;
                // The number writer is used here and for the other amounts so the column's numeric
                // format applies to the cell.
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Monto);
                //RFC Emisor
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Emisor?.RFC);
                //Razon Social Receptor
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Receptor?.Nombre);
                //Fecha de Pago
                idRow++;
                // FechaPago is written as stored, while the two dates that follow go through
                // DatetimeUtils.dateFormatMXNullToDateTime first.
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.FechaPago);
                //Fecha emisión
                idRow++;
                // Emission date passed through the date helper, whose name indicates it handles
                // null values.
                _workbookManager.setCellValueBorder(row, idRow, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                //Fecha timbrado
                idRow++;
                // Stamping date read from the fiscal stamp node. A missing stamp gives null, which
                // is handed to the helper.
                _workbookManager.setCellValueBorder(row, idRow, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.TimbreFiscal?.FechaTimbrado));
                //Movimiento
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Movimiento);
                //Versión
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Version);
                //RFC Receptor
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Receptor?.RFC);
                //Razon Social Emisor
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Emisor?.Nombre);
                //Régimen Fiscal
                idRow++;
                
                // The issuer's tax regime code is converted through CFDIUtil before it is written.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                //PACCertificador
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.PacCertificador);
                //Estatus
                idRow++;
                // Only the status cell takes a colour derived from the status. The rest of the row
                // keeps the receipt colour set by BGColor.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, idRow, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatusEspecializado(item.Comprobante.Status, BGcOLOR, true));
                //Tipo comprobante
                idRow++;
                // Receipt type code converted through CFDIUtil, like the regime and payment codes.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante));
                //Serie
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Serie);
                //Folio
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Folio);
                //Lugar de Expedición
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.LugarExpedicion);
                //Metodo de pago
                idRow++;
                // Receipt-level payment method, distinct from the related document's method
                // written in column 5.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                //Forma de pago
                idRow++;
                // Receipt-level payment form. The payment's own form is written later with the
                // same converter.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                //Condiciones de pago
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.CondicionesPago);
                //Tipo de cambio
                idRow++;
                // TipoCambio is written as stored, without conversion or number formatting by this
                // class.
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.TipoCambio);
                //Monea
                idRow++;
                // Currency code converted through CFDIUtil.convertMoneda. The related document's
                // currency further on is written raw.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                //Uso CDFI
                idRow++;
                // UsoCFDI is written as the raw code, unlike the other coded fields in this block.
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Receptor?.UsoCFDI);
                //Descripción
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Comprobante.Descripcion);
                //Total Trasladado IVA
                idRow++;
                // Receipt-level tax totals from here to TotalRetenidos. All rows of the same
                // receipt repeat these values.
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.TotalTrasladadoIVA);
                //Total Trasladado IEPS
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.TotalTrasladadoIEPS);
                //Total Retenido IVA
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.TotalRetenidoIVA);
                //Ttoal Retenido IEPS
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.TotalRetenidoIEPS);
                //Total Retenido ISR
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.TotalRetenidoISR);
                //Toal Imuestos Trasladados
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.TotalTrasladado);
                // Total Retenidos
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.TotalRetenidos);
                //Motivos de descuento
                idRow++;
                // MotivoDescuento is written through the number writer, into the left-aligned
                // column formatted for it.
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante?.MotivoDescuento);
                //SubTotal
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.SubTotal);
                //Descuento
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.Descuento);
                //Total
                idRow++;
                // The receipt's Total goes under the header "Importe".
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Comprobante.Total);
                //**Propios de pagos sacado de pago junto con total retenciones iva, isr y ieps
                //echo total retenciones iva
                idRow++;
                //Total Retenido IVA

                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalRetencionesIVA);
                //Total Retenido ISR
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalRetencionesISR);
                //Total Retenciones IEPS
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalRetencionesIEPS);
                //Total Traslados Base IVA 16
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalTrasladosBaseIVA16);
                //Totales | Total Traslados Impuesto IVA 16
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalTrasladosImpuestoIVA16);
                //Totales | Total Traslados Base IVA 8
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalTrasladosBaseIVA8);
                //Totales | Total Traslados Impuestos IVA 8
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalTrasladosImpuestoIVA8);
                //Totales | Total Traslados Base IVA 0
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalTrasladosBaseIVA0);
                //Totales | Total Traslados Impuesto IVA 0
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalTrasladosImpuestoIVA0);
                //Totales | Total Traslados Base IVA Exento
                idRow++;
                // Last value of the Totales block. The following columns hold the payment's
                // identifying and banking fields.
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.Totales?.TotalTrasladosBaseIVAExento);
                //Forma de pago
                idRow++;
                // Payment-level FormaPago, converted with the same helper as the receipt's.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertFormaPagoUtil(item.Pago?.FormaPago));
                //Moneda Pago
                idRow++;
                // Payment currency, converted for display. The peso conversions below use the raw
                // item.Pago.Moneda, not this text.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertMoneda(item.Pago?.Moneda));
                //Tipo de cambio Pago
                idRow++;
                // Raw payment exchange rate, the same value later handed to OperacionMonedaPesos
                // for the peso columns.
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.TipoCambio);
                //Numero de operación
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.NumeroOperacion);
                //RFC Emisor Cuenta Ordinaria
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.RFCEmisorCuentaOrdinaria);
                //Nombre Banco Ordinario Exterior
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.NombreBancoOrdinarioExterior);
                //Cuenta Ordenante
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.CuentaOrdenante);
                //RFC Emisor Cuenta Beneficiario
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.RFCEmisorCuentaBeneficiaria);
                //Cuenta beneficiario
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.CuentaBeneficiaria);
                //Tipo de Cadena de Pago
                idRow++;
                // TipoCadenaPago, certificate, chain and seal are copied as text with no
                // conversion.
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.TipoCadenaPago);
                //Certificado de Pago
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.CertificadoPago);
                //Cadena de Pago
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.CadenaPago);
                //Sello de Pago
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.SelloPago);

                //Doc .Rel - Serie
                idRow++;
                // Related-document fields start here. Each uses ?. on both Pago and
                // DocumentoRelacionado, so a missing node leaves these cells empty.
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.DocumentoRelacionado?.Serie);
                //Doc .Rel - Folio
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.DocumentoRelacionado?.Folio);
                //Doc .Rel - Equivalenica
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.DocumentoRelacionado?.EquivalenciaDR);
                //Doc .Rel - Objeto Impuesto
                idRow++;
                // Tax-object code converted through CFDIUtil.convertObjetoImpuestoUtil.
                _workbookManager.setCellValueBorder(row, idRow, CFDIUtil.convertObjetoImpuestoUtil(item.Pago?.DocumentoRelacionado?.ObjetoImpDR));
                //Doc .Rel - Moneda
                idRow++;
                // The related document's currency is written raw, while the payment currency above
                // goes through convertMoneda.
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.DocumentoRelacionado?.Moneda);
                //Doc .Rel - Tipo de Cambio
                idRow++;
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.DocumentoRelacionado?.TipoCambio);
                //Doc .Rel - Número de parcialidad
                idRow++;
                // Written with the text writer even though its column was given number formatting.
                _workbookManager.setCellValueBorder(row, idRow, item.Pago?.DocumentoRelacionado?.NumeroParcialidad);
                //Doc .Rel - Importe saldo anterior
                idRow++;
                // Balance before, amount paid and balance after come straight from the related
                // document. ImportePagado is also the starting point of the "No objeto"
                // calculation.
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.DocumentoRelacionado?.ImporteSaldoAnterior);
                //Doc .Rel - Importe Pagado
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.DocumentoRelacionado?.ImportePagado);
                //Doc .Rel - Importe saldo insoluto
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, item.Pago?.DocumentoRelacionado?.ImporteSaldoInsoluto);

                // Zeroes every shared total before the null check. An item without a related
                // document therefore writes 0 in all computed columns instead of the previous
                // row's amounts.
                _total_BaseIVACero = _total_BaseIVAExento = _totalIVAOcho = _totalIVADieciseis = _total_BaseIVAOcho = _total_BaseIVADieciseis = _total_Retenidos_IVA_DR = _total_Retenidos_ISR_DR = 0;
                // The whole calculation is skipped when there is no related document. The locals
                // then stay 0 and the fields keep the zeros set just above.
                if (item?.Pago?.DocumentoRelacionado is not null)
                {
                    // Pago is already known to be non-null here, because the outer check reached
                    // through it.
                    if (item?.Pago is not null)
                    {
                            // These totals are instance fields that the calc methods add onto with
                            // +=. They must be zeroed per row or the previous row's amounts would
                            // carry into this one.
                            _total_BaseIVACero = 0;
                            _total_BaseIVAExento = 0;
                            _totalIVAOcho = 0;
                            _totalIVADieciseis = 0;
                            _total_BaseIVAOcho = 0;
                            _total_BaseIVADieciseis = 0;

                        // The peso conversions only happen when there are transferred taxes.
                        // Otherwise the per-row locals keep the 0 they were declared with.
                        if (item.Pago.DocumentoRelacionado.PagoTrasladadoDR.Count() > 0)
                        {
                            // Each calcular call gets its own ToList copy of the transfer lines.
                            // The methods only read the list, except for the shared _baseIVACero
                            // field.
                            _total_BaseIVACero += calcularBaseTrasladadoIVACero(item.Pago.DocumentoRelacionado.PagoTrasladadoDR.ToList());
                            // The exento base is matched by factor, independently of the rate
                            // text. A zero-rate line with factor exento lands here and not in the
                            // 0% base.
                            _total_BaseIVAExento += calcularBaseTrasladadoIVACeroExento(item.Pago.DocumentoRelacionado.PagoTrasladadoDR.ToList());
                            // 8% and 16% tax amounts come from ImporteDR. The two calls after this
                            // one take bases from BaseDR using the same rate lists.
                            _totalIVAOcho += calcularImpuestoTrasladadoIVAOcho(item.Pago.DocumentoRelacionado.PagoTrasladadoDR.ToList());
                            _totalIVADieciseis += calcularImpuestoTrasladadoIVADieciseis(item.Pago.DocumentoRelacionado.PagoTrasladadoDR.ToList());

                            // Example: a line with rate text 0.08, tax code 002, base 1,000 and
                            // amount 80 adds 1,000 here and 80 to _totalIVAOcho.
                            _total_BaseIVAOcho += calcularBaseTrasladadoIVAOcho(item.Pago.DocumentoRelacionado.PagoTrasladadoDR.ToList());
                            _total_BaseIVADieciseis += calcularBaseTrasladadoIVADieciseis(item.Pago.DocumentoRelacionado.PagoTrasladadoDR.ToList());

                            // Each amount is converted with the payment's currency and exchange
                            // rate, not those of the related document.
                            _totalIVAExento = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _total_BaseIVAExento);
                            // Assigns the local _totalIVACero declared at the top of the loop,
                            // which is the value written in the peso 0% column.
                            _totalIVACero = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _total_BaseIVACero);
                            _totalTrasladoIVAOcho = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _total_BaseIVAOcho);
                            _impuestoTrasladado8 = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _totalIVAOcho);
                            _totalTrasladoIVADieciseis = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _total_BaseIVADieciseis);
                            // The six converted values fill six of the nine peso columns. The
                            // retention and "No objeto" peso columns are set separately below.
                            _impuestoTrasladado16 = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _totalIVADieciseis);
                        }



                        // Same reset for the retention totals. The calculations below add onto
                        // them.
                        _total_Retenidos_IVA_DR = 0;
                        // Both retention totals are zeroed again here, although the combined reset
                        // earlier in the row already cleared them.
                        _total_Retenidos_ISR_DR = 0;

                        // Retentions are only summed when the related document has retention
                        // lines. Otherwise both retention columns and their peso versions write 0.
                        if (item.Pago.DocumentoRelacionado.PagoRetencionDR.Count() > 0)
                        {
                           
                            // Sums ImporteDR of the lines whose tax code is exactly 002. Example:
                            // lines (002, 106.67) and (001, 100) give 106.67 here and 100 on the
                            // next line.
                            _total_Retenidos_IVA_DR += calcularImpuestoRetenidoIVA(item.Pago.DocumentoRelacionado.PagoRetencionDR.ToList());
                            _total_Retenidos_ISR_DR += calcularImpuestoRetenidoISR(item.Pago.DocumentoRelacionado.PagoRetencionDR.ToList());
                            


                            // Converts the retained VAT with the payment's currency and rate, like
                            // the transfer amounts.
                            _impuestoRetenidoIVA = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _total_Retenidos_IVA_DR);
                            _impuestoRetenidoISR = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, _total_Retenidos_ISR_DR);
                        }


                        // Uses the document-currency totals computed above. It must run after both
                        // the transfer and the retention blocks.
                        No_Objeto = calcular_No_Objeto(item.Pago.DocumentoRelacionado.ImportePagado, _total_BaseIVAExento, _total_BaseIVACero, _total_BaseIVAOcho, _totalIVAOcho, _total_BaseIVADieciseis, _totalIVADieciseis, _total_Retenidos_IVA_DR, _total_Retenidos_ISR_DR);

                        // Only computed on this path, so items without a related document write 0
                        // in the "No objeto | PESOS" column.
                        No_ObjetoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Pago?.UUID, item?.Pago?.Moneda, item?.Pago?.TipoCambio, No_Objeto);
                    }
                    else
                    {
                        // With no payment the remainder is 0 - 0 = 0.
                        No_Objeto = calcular_No_Objeto(0, 0, 0, 0, 0, 0, 0, 0, 0);
                    }

                    }

                //echo Total Traslados Base IVA Exento
                idRow++;
                // The explicit number format overrides whatever the manager set, so these cells
                // always show two decimals with thousands separators.
                _workbookManager.setCellValueBorderNumber(row, idRow, _total_BaseIVAExento);
                // Forces NUMBER_FORMAT on the exento base cell right after writing it. The same
                // two-step pattern repeats for each of the eighteen computed columns.
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //echo Total Trasladado Base IVA 0
                idRow++;
                // The 0% base written here is the same document-currency sum that was passed to
                // calcular_No_Objeto.
                _workbookManager.setCellValueBorderNumber(row, idRow, _total_BaseIVACero);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //echo Total Trasladado Base IVA 8
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, _total_BaseIVAOcho);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //echo Total Trasladado IVA 8
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, _totalIVAOcho);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //echo Total Trasladado Base IVA 16
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, _total_BaseIVADieciseis);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //echo Total Tarsladado IVA 16
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, _totalIVADieciseis);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //echo Total Retenido IVA
                idRow++;
                // The shared field written here holds the last row's value. It was zeroed for this
                // row, so it is 0 when the row has no retentions.
                _workbookManager.setCellValueBorderNumber(row, idRow, _total_Retenidos_IVA_DR);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //echo Total Retenido ISR
                idRow++;
                _workbookManager.setCellValueBorderNumber(row, idRow, _total_Retenidos_ISR_DR);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                //No objeto
                idRow++;
                // Document-currency remainder from calcular_No_Objeto, 0 when the row had no
                // related document.
                _workbookManager.setCellValueBorderNumber(row, idRow, No_Objeto);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;

                // The peso columns follow the same order as the nine document-currency columns
                // above, so each peso value sits exactly nine columns to the right of its source.
                idRow++;//Base IVA Exento en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _totalIVAExento);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                idRow++;//Base IVA 0 en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _totalIVACero);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                idRow++;//Base IVA 8 en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _totalTrasladoIVAOcho);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                idRow++;//IVA 8 en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _impuestoTrasladado8);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                idRow++;//Base IVA 16 en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _totalTrasladoIVADieciseis);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                idRow++;//IVA 16 en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _impuestoTrasladado16);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                idRow++;//Retenido IVA en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _impuestoRetenidoIVA);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                idRow++;//Retenido ISR en pesos
                _workbookManager.setCellValueBorderNumber(row, idRow, _impuestoRetenidoISR);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;

                idRow++;//No objeto en pesos
                // Last cell of the row. idRow now equals the column of the last header.
                _workbookManager.setCellValueBorderNumber(row, idRow, No_ObjetoPesos);
                _workbookManager.getWorksheet().Cells[row, idRow].Style.Numberformat.Format = NUMBER_FORMAT;
                // row and noFila advance together, so noFila is always row - 1. Example: the third
                // item goes to row 4 with N° 3.
                row++;
                noFila++;

                // Both counters count written rows. countEscritos is the running total shown in
                // the log.
                countLog++;
                countEscritos++;
                // countLog resets only after exceeding 50, so progress is logged every 51 rows.
                if (countLog > 50)
                {
                    // Logs written and total counts, for example "total: 51 - 200" after the first
                    // batch of a 200-item report.
                    LoggerService.LogInfo($"total: {countEscritos}" + " - " + $"{countTotal}", TipoLog.LOG_INFO);
                    // Resetting to 0 means the next log comes after another 51 rows, at 102, 153
                    // and so on.
                    countLog = 0;
                }
                }
                // Logged once after the loop, also when the list is empty. In that case the sheet
                // holds only the header row.
                LoggerService.LogInfo($"Se termino de generar el reporte de pagos de la versión 3.3 y 4.0", TipoLog.LOG_INFO);
        }




        /// <summary>
        /// Remainder of the paid amount not covered by any taxed base. Each base is added with its
        /// VAT, and retentions are subtracted from that sum, so they raise the remainder. Example:
        /// paid 1,160, base 16% 1,000, VAT 16% 160, no retentions gives 1,160 - 1,160 = 0. With 100
        /// of VAT withheld it gives 1,160 - (1,160 - 100) = 100.
        /// </summary>
        public double calcular_No_Objeto(double importePagado, double Total_Trasladado_Base_IVA_Exento, double Total_Trasladado_Base_IVA_0, double Total_Trasladado_Base_IVA_8, double Total_Trasladado_IVA_8, double Total_Trasladado_Base_IVA_16, double Total_Trasladado_IVA_16, double Total_Retenido_Base_IVA, double Total_Retenido_Base_ISR)
        {
            // The variable is overwritten on the next statement. Its 0 start plays no part in the
            // result.
            double No_Objeto = 0;

            // Retentions go inside the parenthesis with a minus, so they count as part of the
            // covered amount. Changing the sign or the grouping changes every "No objeto" cell.
            No_Objeto = importePagado - (Total_Trasladado_Base_IVA_Exento + Total_Trasladado_Base_IVA_0 + Total_Trasladado_Base_IVA_8 +
                                        Total_Trasladado_IVA_8 + Total_Trasladado_Base_IVA_16 + Total_Trasladado_IVA_16 - (Total_Retenido_Base_IVA + Total_Retenido_Base_ISR));
            // The result can be negative when the taxed bases and tax exceed the paid amount.
            // Example: paid 1,000, base 16% 1,000 and VAT 160 gives -160.
            return No_Objeto;
        }



        /// <summary>
        /// Returns the summed BaseDR of zero-rate, non-exento lines with tax code 002. Example:
        /// lines (rate 0, 002, Tasa, base 500) and (rate 0, 002, Exento, base 300) return 500. The
        /// second line is counted by calcularBaseTrasladadoIVACeroExento instead.
        /// </summary>
        public double calcularBaseTrasladadoIVACero(List<PagoTrasladosDRModel> impuestosTrasladados)
        {
            // Local sum, so each call starts at 0 no matter what earlier calls returned.
            double _impuesto = 0;

            foreach (var item in impuestosTrasladados)
            {
                // Zero rate matches only when the rate's text form is exactly "0", the tax code is
                // "002" after trimming and lower-casing, and the factor is not exento. It returns
                // the summed BaseDR and also adds each BaseDR into the _baseIVACero field.
                if ((item.TasaOCuotaDR.ToString() == "0" && item.ImpuestoDR?.Trim().ToLower() == "002") && (item.TipoFactorDR?.Trim().ToLower() != "exento"))
                {

                    // This local sum is what the method returns to createBody.
                    _impuesto += item.BaseDR;
                    // _baseIVACero is only ever added to, here, and never reset, so it holds the
                    // zero-rate bases of every row processed since the object was created.
                    _baseIVACero += item.BaseDR;
                }
            }

            // Returns 0 for an empty list or when no line matches.
            return _impuesto;           
        }
        
        /// <summary>
        /// Sums the bases of exento lines for tax 002 without looking at the rate. Example: lines
        /// (Exento, 002, base 300) and (Tasa, 002, base 1,000) return 300.
        /// </summary>
        public double calcularBaseTrasladadoIVACeroExento(List<PagoTrasladosDRModel> impuestosTrasladados)
        {
            // Starts at 0, so an empty list returns 0.
            double _impuesto = 0;

            foreach (var item in impuestosTrasladados)
            {
                // Matches exento factors for tax "002", case-insensitive and trimmed, and sums
                // their bases. Both fields are dereferenced without a null check, so a null value
                // throws.
                if ((item.TipoFactorDR.Trim().ToLower() == "exento") && (item.ImpuestoDR.Trim().ToLower() == "002"))
                {

                    // BaseDR is used because exento lines carry a base but no tax amount. The
                    // result goes both to the exento column and into calcular_No_Objeto.
                    _impuesto += item.BaseDR;
                }
            }

            return _impuesto;           
        }

        /// <summary>
        /// Sums the retained amounts (ImporteDR) of lines with tax code 002. createBody passes the
        /// result to calcular_No_Objeto as its retained-VAT argument.
        /// </summary>
        public double calcularImpuestoRetenidoIVA(List<PagoRetencionesDRModel> impuestosRetenidos)
        {
            double _impuesto = 0;

            foreach (var item in impuestosRetenidos)
            {
                // Exact comparison, without trimming or case folding. Codes with spaces around
                // them are not counted.
                if (item.ImpuestoDR == "002")
                {
                    // The amount retained, not the base, is added, even though calcular_No_Objeto
                    // names the parameter that receives it a base.
                    _impuesto += item.ImporteDR;
                }
            }

            return _impuesto;
        }

        /// <summary>
        /// Sums ImporteDR of retention lines with tax code 001. Together with the VAT method it
        /// splits one retention list by code, and codes other than 001 and 002 are counted by
        /// neither.
        /// </summary>
        public double calcularImpuestoRetenidoISR(List<PagoRetencionesDRModel> impuestosRetenidos)
        {
            double _impuesto = 0;

            foreach (var item in impuestosRetenidos)
            {
                // Same exact match as the VAT retention, for code "001".
                if (item.ImpuestoDR == "001")
                {
                    // Example: lines (001, 100) and (001, 50) return 150.
                    _impuesto += item.ImporteDR;
                }
            }

            return _impuesto;
        }


        // Método para calcular el importe del IVA 8 y 16
        public double calcularImpuestoTrasladadoIVAOcho(List<PagoTrasladosDRModel> impuestosTrasladados)
        {
            // Starts at 0, so a list with no 8% line returns 0.
            double _impuesto = 0;

            foreach (var item in impuestosTrasladados)
            {
                // The rate is matched by its string form, not numerically. Only the listed
                // spellings count as 8%, so a value whose ToString gives any other text is left
                // out. The text also depends on the type of TasaOCuotaDR and the current culture.
                if ((item.TasaOCuotaDR.ToString() == "0.000008" || item.TasaOCuotaDR.ToString() == "0.00008" || item.TasaOCuotaDR.ToString() == "0.0008" ||
                                item.TasaOCuotaDR.ToString() == "0.008" || item.TasaOCuotaDR.ToString() == "0.08" || item.TasaOCuotaDR.ToString() == "0.8" ||
                                item.TasaOCuotaDR.ToString() == "0.080" || item.TasaOCuotaDR.ToString() == "0.0800" || item.TasaOCuotaDR.ToString() == "0.08000" ||
                                item.TasaOCuotaDR.ToString() == "0.080000" || item.TasaOCuotaDR.ToString() == ".08"))
                {
                    // Trims and lower-cases the code before comparing, unlike the retention
                    // methods, which compare the raw text.
                    var _importado = item.ImpuestoDR?.Trim().ToLower();

                    // Only tax code "002" counts, with a null code skipped through the
                    // null-conditional.
                    if (_importado == "002")
                    {
                        // Adds the transferred tax amount. Example: rate text 0.08, code 002,
                        // amount 80 adds 80.
                        _impuesto += item.ImporteDR;
                    }
                }
            }

           // The result feeds both the 8% tax column and calcular_No_Objeto.
           return _impuesto;
        }

        /// <summary>
        /// Returns the summed BaseDR of 8% lines with tax code 002. createBody writes it as the 8%
        /// base and passes it to calcular_No_Objeto.
        /// </summary>
        public double calcularBaseTrasladadoIVAOcho(List<PagoTrasladosDRModel> impuestosTrasladados)
        {
            double _impuesto = 0;

            foreach (var item in impuestosTrasladados)
            {
                // Same rate list as the 8% tax amount, but sums BaseDR instead of ImporteDR. The
                // two lists must be kept identical or the base and the tax will disagree.
                if ((item.TasaOCuotaDR.ToString() == "0.000008" || item.TasaOCuotaDR.ToString() == "0.00008" || item.TasaOCuotaDR.ToString() == "0.0008" ||
                                item.TasaOCuotaDR.ToString() == "0.008" || item.TasaOCuotaDR.ToString() == "0.08" || item.TasaOCuotaDR.ToString() == "0.8" ||
                                item.TasaOCuotaDR.ToString() == "0.080" || item.TasaOCuotaDR.ToString() == "0.0800" || item.TasaOCuotaDR.ToString() == "0.08000" ||
                                item.TasaOCuotaDR.ToString() == "0.080000" || item.TasaOCuotaDR.ToString() == ".08"))
                {
                    var _importado = item.ImpuestoDR?.Trim().ToLower();

                    if (_importado == "002")
                    {
                        // Example: rate text 0.08, code 002, base 1,000 adds 1,000 here, while its
                        // 80 of tax goes to calcularImpuestoTrasladadoIVAOcho.
                        _impuesto += item.BaseDR;
                    }
                }
            }

           return _impuesto;
        }
        /// <summary>
        /// Returns the summed ImporteDR of 16% lines with tax code 002. Example: rate text 0.16,
        /// code 002, amount 160 returns 160.
        /// </summary>
        public double calcularImpuestoTrasladadoIVADieciseis(List<PagoTrasladosDRModel> impuestosTrasladados)
        {
            double _impuesto = 0;

            foreach (var item in impuestosTrasladados)
            {
                // String match on the listed spellings of 16%. Other text forms are not counted.
                if ((item.TasaOCuotaDR.ToString() == "0.000016" || item.TasaOCuotaDR.ToString() == "0.00016" || item.TasaOCuotaDR.ToString() == "0.0016" ||
                                item.TasaOCuotaDR.ToString() == "0.016" || item.TasaOCuotaDR.ToString() == "0.16" || item.TasaOCuotaDR.ToString() == "0.160000" ||
                                item.TasaOCuotaDR.ToString() == "0.16000" || item.TasaOCuotaDR.ToString() == "0.1600" || item.TasaOCuotaDR.ToString() == "0.160" ||
                                item.TasaOCuotaDR.ToString() == "0.16" || item.TasaOCuotaDR.ToString() == ".16"))
                {
                    // A null tax code becomes null through ?. and fails the comparison, so the
                    // line is skipped rather than throwing.
                    var _importado = item.ImpuestoDR?.Trim().ToLower();

                    if (_importado == "002")
                    {
                        // Only the tax amount is added. The base of the same line is counted by
                        // calcularBaseTrasladadoIVADieciseis.
                        _impuesto += item.ImporteDR;
                    }
                }
            }

            return _impuesto;
        }

        /// <summary>
        /// Returns the summed BaseDR of 16% lines with tax code 002. Example: lines (0.16, 002,
        /// base 1,000) and (0.16, 002, base 500) return 1,500.
        /// </summary>
        public double calcularBaseTrasladadoIVADieciseis(List<PagoTrasladosDRModel> impuestosTrasladados)
        {
            double _impuesto = 0;

            foreach (var item in impuestosTrasladados)
            {
                // Same rate list as the 16% tax amount, summing BaseDR. Keep both lists in step.
                if ((item.TasaOCuotaDR.ToString() == "0.000016" || item.TasaOCuotaDR.ToString() == "0.00016" || item.TasaOCuotaDR.ToString() == "0.0016" ||
                                item.TasaOCuotaDR.ToString() == "0.016" || item.TasaOCuotaDR.ToString() == "0.16" || item.TasaOCuotaDR.ToString() == "0.160000" ||
                                item.TasaOCuotaDR.ToString() == "0.16000" || item.TasaOCuotaDR.ToString() == "0.1600" || item.TasaOCuotaDR.ToString() == "0.160" ||
                                item.TasaOCuotaDR.ToString() == "0.16" || item.TasaOCuotaDR.ToString() == ".16"))
                {
                    var _importado = item.ImpuestoDR?.Trim().ToLower();

                    if (_importado == "002")
                    {
                        // Base only. Paired with the tax amount, it makes up 1,160 of the paid
                        // amount in the calcular_No_Objeto example.
                        _impuesto += item.BaseDR;
                    }
                }
            }

            return _impuesto;
        }


        //******************** Color de fondo *********************
        public void BGColor(int row, string status, string tipo)
        {
            // Fills the whole row with the current receipt colour. The status and type arguments
            // are not used here.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid; //Set Pattern for the background to Solid

            // The row-level fill covers every cell of the row, including cells past the last
            // written column.
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }

        //******************* Save ********************
        public IReporter save(string path)
        {
            // Failures while saving are logged and not rethrown, so the caller cannot tell from
            // the result whether the file was written.
            try
            {
                // Writes the workbook to the given path through the manager. The log line below
                // runs only after the save returns.
                _workbookManager.save(path);
                // Logged after saving, so this message appears only when the save did not throw.
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_INFO);

            }
            catch (Exception ex)
            {
                // Only the message is logged. Execution continues to the return as if the save had
                // worked.
                LoggerService.LogError($"Error en guardar el reporte Pagos Versión 3.3 y4.0 | {ex.Message}", TipoLog.LOG_INFO);
            }
            // Returns this whether or not the save worked, matching create's chaining style.
            return this;
        }
        public void Dispose()
        {
            // The manager is disposed first, so any worksheet obtained through it must not be used
            // afterwards.
            _workbookManager.Dispose();
            // Forces finalizers and a full collection after releasing the package, to free
            // workbook memory right away.
            GC.WaitForPendingFinalizers();
            // Collects generation 2, the full heap, after the finalizers run.
            GC.Collect(2);
        }
    }
}
