/*
 * Builds an Excel sheet of CFDI 3.3 payment data, with one row for each entry in the body's
 * ParametrosReportePagos, through an IReporteadorEPPlus that defaults to ExcelPackageManager.
 * create stores the builder, initializes the workbook and styles row 1, then writes 53 header
 * columns in creteHeaders and the matching data rows in createBody. save writes the workbook to a
 * path, and Dispose releases the manager. create and save both return the same instance, so a
 * caller can chain create(body).save(path) and dispose afterwards. createBody and BGColor share
 * the BGcOLOR field, which switches between two fills each time the UUID changes, so consecutive
 * rows of one comprobante share a shade. Header and body columns match by position, so adding,
 * removing or moving a column in one method needs the same change at the same position in the
 * other.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias;
using OfficeOpenXml.Style;
using OfficeOpenXml;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Data;

namespace Reporteador.src.IO.Pagos.XLSX.Fila
{
    /// <summary>
    /// Reporte de pagos fila
    /// </summary>
    public class ReportePagosFilaV33 : IReporter, IDisposable
    {
        /// <summary>
        /// libreria para la generación del reporte en excel (EPPlus)
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// body de los comprobantes
        /// </summary>
        private ParametrosReporteBuilder _body;

        //Cantidad de columnas
        private int countMaxDocumentoRelacionado = 0;

        /// <summary>
        /// Fill for the current UUID group. It starts as the default Color, so the first group
        /// change sets it to RGB 192,211,255. It is never reset, so a second create on the same
        /// instance continues from the last color used.
        /// </summary>
        private Color BGcOLOR;
        /// <summary>
        /// RGB 65,71,72 fill used for the whole header row and as the background of the two counter
        /// cells in every data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        public List<string> _headers { get; }
        /// <summary>
        /// Omitting the argument or passing null creates an ExcelPackageManager; any other
        /// IReporteadorEPPlus given here is used for every sheet operation instead.
        /// </summary>
        public ReportePagosFilaV33(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Genera el reporte de pagos V3.3 
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any exception in header or body writing is logged with TipoLog.LOG_INFO as its
            // level and rethrown, so a partly written sheet is never saved.
            try
            {
                //propiedades
                _body = body;
                //Inicializamos el archivo de excel
                _workbookManager.init("Pagos Versión 3.3");
                // init must run before the getWorksheet calls below, because they style the sheet
                // that init sets up. The header texts and the data rows come after the styling;
                // the data rows begin at row 2.
                LoggerService.LogInfo("Iniciando el reporte pagos Versión 3.3", TipoLog.LOG_INFO);
                // Row 1 is the header row: the whole row gets a solid RGB 65,71,72 fill and a
                // white 12-point font before any header text is written.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                //Obtendremos el máximo número de elementos que hay en los pagosdocumentorelaconados
                countMaxDocumentoRelacionado = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionados(_body.ParametrosReportePagos);
                //crear Headers
                creteHeaders();
                //Creamos el body
                createBody();
            }
            catch (Exception ex)
            {
                // Only ex.Message goes into the log entry; the bare throw keeps the original
                // exception and stack trace for the caller.
                LoggerService.LogError("Error en el reporte pagos | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            // Returning the instance lets the caller call save directly on the result of create.
            return this;
        }

        /// <summary>
        /// Writes the header cells from left to right, each paired with a column format call made
        /// just before it. The format call targets col, setCellValueHeader writes the text at col,
        /// and its return value becomes col for the next pair. Example: col starts at 1, so width 5
        /// with gray font goes to column 1, "N°" is written there, and the returned column then
        /// gets width 5 and "N° Comprobante".
        /// </summary>
        private void creteHeaders()
        {
            // The first two columns are narrow, left aligned and gray; createBody fills them with
            // the row counter and the group counter.
            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left,Color.Gray);
            // createBody fills this column with agrupador, not with a field of the comprobante, so
            // consecutive rows with the same UUID show the same number.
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
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col,25, ExcelHorizontalAlignment.Center);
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
            // The format calls with a number format come right before Subtotal, Descuento,
            // Importe, Monto and the last three Doc.Rel amounts. These are the same seven
            // positions that createBody writes with setCellValueBorderNumber.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            // createBody writes Comprobante.Total under this header.
            col = _workbookManager.setCellValueHeader(col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de cambio");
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
            col = _workbookManager.setCellValueHeader(col, "Sello de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            // This is the only header written through setCellValueHeaderBorderColor, with
            // Color.Green, at the first column of the related-document block.
            col = _workbookManager.setCellValueHeaderBorderColor(col, "Doc.Rel - IDDocumentoRelacionado ",Color.Green);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Serie ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Folio ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Moneda ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Tipo de cambio ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Método de pago ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Número de parcialidad ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe saldo anterior ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe Pagado ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Doc.Rel - Importe saldo insoluto ");
        }
        /// <summary>
        /// Creamos el body
        /// </summary>
        private void createBody()
        {
            // row starts at 2, under the styled header row, and filaNumero starts at 1, so
            // filaNumero is always row - 1. agrupador counts UUID changes and stays 0 until the
            // first one.
            int row = 2, col = 1, filaNumero = 1, agrupador = 0;
            // Holds the UUID of the previous row and is compared on every pass to decide whether a
            // new group starts.
            string uuidActual = "";
            // total feeds only the start log. An empty list gives 0, the loop below does not run,
            // and the sheet keeps only its header row.
            int total = _body.ParametrosReportePagos.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte de pagos v33 total: " + total.ToString(), TipoLog.LOG_INFO);
            // Sorts with the newest Fecha first and assigns the sorted list back to the caller's
            // builder, which keeps this order after create returns. OrderByDescending is stable,
            // so entries with equal Fecha keep their input order. A null Comprobante in any entry
            // throws when its Fecha is read, and create logs and rethrows that exception.
            _body.ParametrosReportePagos = _body.ParametrosReportePagos.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            foreach (var item in _body.ParametrosReportePagos)
            {
                col = 1;
                // A group starts only when the UUID differs from the previous row's. Example:
                // UUIDs A, A, B, A after sorting give agrupador 1, 1, 2, 3 and fills RGB
                // 192,211,255, the same, RGB 255,237,215, then RGB 192,211,255, because a UUID
                // that comes back after another UUID counts as a new group.
                if (uuidActual != item.Comprobante.UUID)
                {
                    uuidActual = item.Comprobante.UUID;
                    agrupador++;
                    // Switches between the two fills. Any other current value, including the
                    // default before the first group, goes to the else branch.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Fills the whole row with the group color first. The later calls that pass their
                // own background, for the two counter cells and the Estatus cell, give those cells
                // a different color on top of this row fill.
                BGColor(row, item.Comprobante.Status,item.Comprobante.TipoComprobante);
                // Row counter in white on RGB 65,71,72. It goes up by one for each entry, whatever
                // the UUID.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, filaNumero.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, agrupador.ToString(),Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.UUID);
                col++;
                // Fecha is read without a null check and formatted through DatetimeUtils.
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col++;
                // FechaTimbrado is read with null checks, so a comprobante without TimbreFiscal
                // passes null to the same formatter instead of throwing here.
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.TimbreFiscal?.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Version);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Receptor?.Nombre);
                col++;
                // Emisor is read with null checks, so a comprobante without Emisor passes null
                // both here and to convertRegimenFiscalUtil on the next column.
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Emisor?.Nombre);
                col++;
                // Régimen fiscal, tipo de comprobante, método de pago, forma de pago and moneda go
                // through CFDIUtil converters; the other comprobante fields are written as stored.
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.PacCertificador);
                col++;
                // The Estatus cell has black text on a background chosen by
                // XColorExcelPackageUtils.BGColorStatus from the status value.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Serie);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Folio);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.CondicionesPago);
                col++;
                // TipoCambio goes through setCellValueBorder like a text field, not through the
                // numeric writer used for the amounts below.
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col++;
                // Like the other Receptor columns, this line reads Receptor with a null check.
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Receptor?.UsoCFDI);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Descripcion);
                col++;
                // Subtotal, Descuento and Total use the numeric writer and fill the three
                // number-formatted columns set up in creteHeaders.
                _workbookManager.setCellValueBorderNumber(row, col, item.Comprobante.SubTotal);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Comprobante.Descuento);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Comprobante.Total);
                col++;
                // The payment columns read Pago with null checks, so an entry without a Pago
                // passes null to the writers instead of throwing. FechaPago is written as stored,
                // not through DatetimeUtils like the comprobante dates.
                _workbookManager.setCellValueBorder(row, col, item.Pago?.FechaPago);
                col++;
                // The payment's forma de pago and moneda go through the same CFDIUtil converters
                // as the comprobante's.
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(item.Pago?.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(item.Pago?.Moneda));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.TipoCambio);
                col++;
                // Monto is the only payment column written with the numeric writer, matching its
                // number-formatted header column.
                _workbookManager.setCellValueBorderNumber(row, col, item.Pago?.Monto);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.NumeroOperacion);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.RFCEmisorCuentaOrdinaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.NombreBancoOrdinarioExterior);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.CuentaOrdenante);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.RFCEmisorCuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.CuentaBeneficiaria);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.TipoCadenaPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.CertificadoPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.CadenaPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.SelloPago);
                col++;
                // The related-document columns read Pago and DocumentoRelacionado with null
                // checks, like the payment columns above them. Each row holds exactly one related
                // document.
                _workbookManager.setCellValueBorder(row, col, item.Pago?.DocumentoRelacionado?.IdDocumento);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.DocumentoRelacionado?.Serie);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.DocumentoRelacionado?.Folio);
                col++;
                // The related document's Moneda and MetodoPago are written as stored, without the
                // CFDIUtil converters used in the comprobante and payment columns.
                _workbookManager.setCellValueBorder(row, col, item.Pago?.DocumentoRelacionado?.Moneda);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.DocumentoRelacionado?.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.DocumentoRelacionado?.MetodoPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Pago?.DocumentoRelacionado?.NumeroParcialidad);
                col++;
                // The last three amounts use the numeric writer and land in the three
                // number-formatted Doc.Rel columns at the end of the header row.
                _workbookManager.setCellValueBorderNumber(row, col, item.Pago?.DocumentoRelacionado?.ImporteSaldoAnterior);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Pago?.DocumentoRelacionado?.ImportePagado);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Pago?.DocumentoRelacionado?.ImporteSaldoInsoluto);
                col++;
                // row and filaNumero advance together once per entry; col goes back to 1 at the
                // top of the next pass.
                row++;
                filaNumero++;
            }
            // Written after the last entry; if any write throws, this log is skipped and create
            // logs the error.
            LoggerService.LogInfo("Se termino de generar el reporte de pagos de la versión 3.3", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Sets a solid fill on the entire worksheet row using BGcOLOR, so createBody updates that
        /// field for a new UUID before it calls this for the row.
        /// </summary>
        public void BGColor(int row,string status,string tipo)
        {
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }
        /// <summary>
        /// Guardar archivo
        /// </summary>
        /// <param name="path"></param>
        public IReporter save(string path)
        {
            try
            {
                // Writing is delegated to the workbook manager. The info log runs only after that
                // call returns, so a failed save produces only the error entry below.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                // As in create, only ex.Message is logged, and the bare throw passes the original
                // exception on to the caller.
                LoggerService.LogError("Error en guardar el reporte Pagos Versión 3.3 | " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            // Returning the instance keeps the fluent chain going, for example into a using block
            // that ends with Dispose.
            return this;
        }
        /// <summary>
        /// Bloque para liberar recursos
        /// </summary>
        public void Dispose()
        {
            // Disposes the workbook manager first. WaitForPendingFinalizers then blocks until the
            // finalizers already queued have run, and GC.Collect(2) forces a collection of
            // generations 0 through 2.
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
