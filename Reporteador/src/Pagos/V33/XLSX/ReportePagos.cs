/*
 * Builds an Excel worksheet of version 3.3 payment receipts through an injected workbook manager,
 * one row per record, and saves it to a path. create styles row 1, gets the related-document
 * count, writes the headers and then the body. The headers are a fixed set followed by that many
 * repeated ten-column related-document blocks. The body sorts the records by receipt date, newest
 * first, and numbers each adjacent run of records that share a UUID as one receipt, filling those
 * rows with a color that alternates between runs. countMaxDocumentoRelacionado, _body and BGcOLOR
 * are state shared between the header and body steps, so create must run before save, and Dispose
 * releases the workbook manager.
 */
namespace Reporteador.src.Pagos.V33.XLSX
{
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
    using Reporteador.src.Utils;
    using OfficeOpenXml.Style;

    /// <summary>
    /// Esta clase manipula las salidas de ReporteadorEPPlus
    /// </summary>
    public class ReportePagos : IReporter, IDisposable
    {
        /// <summary>
        /// Manejador de excel
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Body
        /// </summary>
        private ParametrosReporteBuilder _body;
        /// <summary>
        /// Contador de Documento relacionado
        /// </summary>
        private int countMaxDocumentoRelacionado;
        /// <summary>
        /// Headers de las columnas
        /// </summary>
        public List<string> _headers { get; }

        /// <summary>
        /// Color de fondo rgb
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Fill color of the current UUID run. It starts as the default Color value, which differs
        /// from the blue (192, 211, 255), so the first run in createBody is blue and later runs
        /// alternate with the peach (255, 237, 215); BGColor reads it for every row.
        /// </summary>
        private Color BGcOLOR;

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="workBookManager"></param>
        public ReportePagos(IReporteadorEPPlus workBookManager = null)
        {
            // A null argument makes the class build its own ExcelPackageManager, so callers may
            // inject any IReporteadorEPPlus or pass nothing.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Crea el reporte
        /// </summary>
        /// <param name="body">Body parametros</param>
        /// <returns>Reporteador</returns>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any failure while building is logged and rethrown, so the caller never gets a
            // partial workbook back.
            try
            {
                // The body is kept in a field because createBody reads and re-sorts its
                // ParametrosReportePagos list after this method hands off control.
                _body = body;
                // init has to come first: every getWorksheet call below and in the helpers works
                // on the sheet it opens.
                _workbookManager.init("Pagos Versión 3.3");
                LoggerService.LogInfo("Iniciando el reporte pagos Versión 3.3", TipoLog.LOG_INFO);
                // The whole of row 1 gets a solid dark fill, white font and size 12 before any
                // header is written, so the header cells written next show on that style.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // Computed once, before the headers and the body, because both read it: headers
                // add this many related-document blocks, and the body pads every row to the same
                // number of blocks so data stays under its own header.
                countMaxDocumentoRelacionado = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionados(_body.ParametrosReportePagos);
                // Headers go before the body so that column widths, alignments and number formats
                // set per column are already in place when the data cells are written.
                creteHeaders();
                createBody();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte pagos | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }

            // Returning this lets a caller chain save right after create.
            return this;
        }

        /// <summary>
        /// Crea los headers en el excel
        /// </summary>
        private void creteHeaders()
        {
            // Each pair of calls sets the width and alignment of column col, then writes the
            // header into that same column. The header call's return value becomes col for the
            // next pair, so a format always lands on the column its following header fills. Adding
            // or moving a header here means moving the matching cell in createBody too, since both
            // walk the columns in the same order.
            int col = 1;
            // The first two columns are narrow, left-aligned and gray-fonted; createBody fills
            // them with the row counter and the receipt-group number.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N° Comprobante");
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
            col = _workbookManager.setCellValueHeader(col, "Descripción");
            // The Subtotal, Descuento and Importe columns get a number format and right alignment,
            // matching the setCellValueBorderNumber calls that write SubTotal, Descuento and Total
            // in the body.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de cambio Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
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
            // One block of ten headers is written per possible related document, each suffixed
            // with its block number. With a count of 2 the headers run "... 1" for the first ten
            // columns and "... 2" for the next ten; with 0 no block is added.
            if (countMaxDocumentoRelacionado > 0)
            {
                // recorrido is the 1-based block number used as the header suffix, always one more
                // than i.
                int recorrido = 1;
                for (int i = 0; i < countMaxDocumentoRelacionado; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    // Only the first header of each block gets a green border, marking where a new
                    // related document's ten columns begin.
                    col = _workbookManager.setCellValueHeaderBorderColor(col, "Doc.Rel - IDDocumentoRelacionado " + recorrido, Color.Green);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Serie " + recorrido);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Folio " + recorrido);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Moneda " + recorrido);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Tipo de cambio " + recorrido);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Método de pago " + recorrido);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Número de parcialidad " + recorrido);
                    // The three amount columns of each block get a number format, matching the
                    // three setCellValueBorderNumber calls per related document in createBody.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe saldo anterior " + recorrido);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe Pagado " + recorrido);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right);
                    col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe saldo insoluto " + recorrido);
                    recorrido++;
                }
            }
        }

        /// <summary>
        /// Crea el body en el excel
        /// </summary>
        private void createBody()
        {
            // row starts at 2 under the header row. n is the running row number shown in column 1
            // and count the receipt-group number in column 2. countDR holds the current record's
            // related-document count. count2, count3 and count4 drive the progress log.
            int row = 2, col = 1, n = 1, countDR = 0, count = 0, count2 = 0, count4 = 0, count3=0;
            string UUIDComprabente = "";
            // count3 is the total record count, used only in the log lines.
            count3= _body.ParametrosReportePagos.Count(); // Count de todals las operaciones
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte de pagos v33 total: " + count3, TipoLog.LOG_INFO);
            // Sorts records by Comprobante.Fecha, newest first, and stores the sorted list back on
            // _body. A record whose Comprobante is null would make this sort throw before any row
            // is written.
            _body.ParametrosReportePagos = _body.ParametrosReportePagos.OrderByDescending(x => x.Comprobante.Fecha).ToList<ParametrosReportePagos>();
            foreach (ParametrosReportePagos r in _body.ParametrosReportePagos)
            {
                // Every record starts again at column 1, so each row is laid out independently of
                // the one above.
                col = 1;
                // A new group starts only when the UUID differs from the previous record's. UUIDs
                // A, A, B, A give group numbers 1, 1, 2, 3 and colors blue, blue, peach, blue,
                // because only adjacent records are grouped.
                if (UUIDComprabente != r.Comprobante.UUID)
                {
                    UUIDComprabente = r.Comprobante.UUID;
                    count += 1;
                    // Swapping between the two colors on each UUID change makes neighbouring
                    // groups look different, whatever the group count.
                    if(BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                    
                }
                // The whole row is filled with the group color before its cells are written; cells
                // written afterwards with their own background, as in columns 1, 2 and 14, show
                // that color instead.
                BGColor(row, r.Comprobante.Status, r.Comprobante.TipoComprobante);

                // Column 1 holds n, the 1-based row number, styled like the header with white text
                // on the header gray.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, n.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                // Column 2 holds count, so all rows of one UUID run show the same receipt number.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, count.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.UUID);
                col++;
                // Both dates go through dateFormatMXNullToDateTime; the stamp date is read with
                // null-conditional access, so a missing TimbreFiscal passes null instead of
                // throwing.
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(r.Comprobante.Fecha));
                col++;
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(r.Comprobante?.TimbreFiscal?.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Version);
                col++;
                // Receptor and Emisor are read with null-conditional access, so a missing party
                // gives null values in these cells, while Comprobante itself must not be null.
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Receptor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Emisor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertRegimenFiscalUtil(r.Comprobante.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.PacCertificador);
                col++;
                // The status cell gets black text and a background picked by
                // XColorExcelPackageUtils.BGColorStatus from the status value, instead of the
                // row's group color.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, r.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(r.Comprobante.Status, true));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertTipoComprobante(r.Comprobante.TipoComprobante));
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Serie);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Folio);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMetodoPago(r.Comprobante.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(r.Comprobante.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.CondicionesPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(r.Comprobante.Moneda));
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Receptor?.UsoCFDI);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Comprobante.Descripcion);
                col++;
                // SubTotal, Descuento and Total are written as numbers into the columns given a
                // number format in creteHeaders.
                _workbookManager.setCellValueBorderNumber(row, col, r.Comprobante.SubTotal);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, r.Comprobante.Descuento);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, r.Comprobante.Total);
                col++;
                // Every Pago field is read with null-conditional access, so a record without a
                // Pago still gets all the fixed columns written, with null values.
                _workbookManager.setCellValueBorder(row, col, r.Pago?.FechaPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(r.Pago?.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(r.Pago?.Moneda));
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.TipoCambio);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, r.Pago?.Monto);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.NumeroOperacion);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.RFCEmisorCuentaOrdinaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.NombreBancoOrdinarioExterior);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.CuentaOrdenante);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.RFCEmisorCuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.CuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.TipoCadenaPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.CertificadoPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.CadenaPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, r.Pago?.SelloPago);
                col++;
                // After the 43 fixed columns written above, the related-document blocks start at
                // column 44. Block k starts at column 44 + 10 × (k − 1), so with two blocks the
                // row runs to column 63.
                if (r.Pago?.DocumentoRelacionados != null)
                {
                    if (r.Pago?.DocumentoRelacionados.Count > 0)
                    {
                        // countDR is set only on this path and is read right after, to work out
                        // how many empty blocks to add.
                        countDR = r.Pago.DocumentoRelacionados.Count;

                        // Each related document fills ten adjacent cells in the same order as its
                        // header block: seven text values, then three amounts as numbers.
                        foreach (DocumentoRelacionadoModel c in r.Pago?.DocumentoRelacionados)
                        {
                            _workbookManager.setCellValueBorder(row, col, c.IdDocumento);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, c.Serie);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, c.Folio);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, c.Moneda);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, c.TipoCambio);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, c.MetodoPago);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, c.NumeroParcialidad);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, c.ImporteSaldoAnterior);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, c.ImportePagado);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, c.ImporteSaldoInsoluto);
                            col++;
                        }

                        // n2 is the number of blocks this record lacks compared with
                        // countMaxDocumentoRelacionado. For a maximum of 3 and one related
                        // document, n2 is 2 and two empty blocks follow. If countDR were larger
                        // than the maximum, n2 would be negative and the loop would add nothing.
                        var n2 = countMaxDocumentoRelacionado - countDR;

                        for (var i = 0; i < n2; i++)
                        {
                            // An empty block has seven empty strings and three zero amounts, so
                            // padded cells keep the border and number format of a real block.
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

                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;

                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;

                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                        }
                    }
                }
                else
                {
                    // With no related-document list at all, the row gets
                    // countMaxDocumentoRelacionado empty blocks, ten cells each, so its width
                    // matches the header row.
                    if (countMaxDocumentoRelacionado != 0)
                    {
                        for (var i = 0; i < countMaxDocumentoRelacionado; i++)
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

                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;

                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;

                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                        }
                    }
                }
                // Moves to the next sheet row and the next row number, once per record.
                row++;
                n++;
                // Progress is logged from inside the loop: count2 reaches 51 on the 52nd record,
                // which logs count4 = 51 and then restarts count2 at 1. Later logs come every 51
                // records, showing 102, 153 and so on against count3.
                if (count2 > 50)
                {
                    LoggerService.LogInfo("total: " + count4 + " - " + count3, TipoLog.LOG_INFO);
                    count2 = 0;
                }
                count2 += 1;
                count4 += 1;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de pagos de la versión 3.3", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Fills the entire worksheet row with the current BGcOLOR using a solid pattern, so it has
        /// to be called after the group color is updated for this record. The status and tipo
        /// arguments do not affect the color.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var myRow = _workbookManager.getWorksheet().Row(row);
            myRow.Style.Fill.PatternType = ExcelFillStyle.Solid;
            myRow.Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }

        /// <summary>
        /// Guarda el excel
        /// </summary>
        /// <param name="path">Ruta absoluta donde se guarda</param>
        /// <returns>Instancia del reporte</returns>
        public IReporter save(string path)
        {
            // Save errors are logged and rethrown. The success message is logged only after
            // save returns.
            try
            {
                // The success message is built from the same path that was passed to the manager.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Pagos Versión 3.3 | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }

            return this;
        }

        public void Dispose()
        {
            // The workbook manager is released first, then the finalizer wait and the generation 2
            // collection run.
            _workbookManager.Dispose();
            // Waits for pending finalizers, then GC.Collect(2) forces a blocking collection of
            // generations 0 through 2.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
