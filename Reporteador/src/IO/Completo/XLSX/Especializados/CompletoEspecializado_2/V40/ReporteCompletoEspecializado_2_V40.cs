/*
 * Builds a single Excel worksheet listing CFDI receipts, one row per receipt, followed by a block
 * of category totals. create styles row 1 as the header band, writes the receipts sorted by issue
 * date newest first, then writes the header labels, then the totals. The header comes last because
 * createBody sets _isLeyendasFiscal, which decides whether the header gets the three legend
 * columns. The shared counter fila carries the next free row from createBody to
 * importesTotalesFinal. Running totals in each receipt's own currency and in pesos build up row by
 * row through totales and totalesPesos. The expected order of calls is create, then save, then
 * Dispose.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Negocio;
using Reporteador.src.Impl;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Reporteador.src.Parametros;
using OfficeOpenXml;
using System.Data;
using Reporteador.src.Completo;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_2.V40
{
    /// <summary>
    /// Holds all report state in instance fields (totals, row counter, flags, body), so a fresh
    /// instance is needed for each report; a second call to create would keep adding to the same
    /// totals and rows.
    /// </summary>
    public class ReporteCompletoEspecializado_2_V40 : IReporteCompleto
    {
        /// <summary>
        /// Every cell write, style change and the final save go through this wrapper around the
        /// EPPlus package; nothing here touches the file directly.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Receipts to print; createBody replaces it with a copy sorted by issue date, so after
        /// create it no longer refers to the caller's list.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        public List<string> _headers { get; }
        /// <summary>
        /// Collects sums of subtotal, discount and total, in original currency and in pesos, as
        /// each row is written; the importeGlobal helpers read these sums.
        /// </summary>
        private readonly OperacionesFinal _operacionesFinal;

        /// <summary>
        /// Totals in each receipt's own currency, split by receipt type; totales fills them and
        /// importesTotalesFinal prints them.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;

        /// <summary>
        /// Peso counterparts of the totals above; totalesPesos fills them from the converted row
        /// total.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;

        /// <summary>
        /// Dark grey used for the header band and again as the background of each row-number cell,
        /// so column 1 reads as part of the header styling.
        /// </summary>
        private readonly System.Drawing.Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Next worksheet row to write; it starts at 2 because row 1 holds the headers. After
        /// createBody it is one past the last data row, e.g. 3 receipts fill rows 2 to 4 and leave
        /// fila at 5.
        /// </summary>
        int fila = 2;

        /// <summary>
        /// Becomes true once any receipt carries fiscal legends and never resets; creteHeaders
        /// reads it to add the three legend headers.
        /// </summary>
        private bool _isLeyendasFiscal = false;
        private bool _isInformacionGlobal = false;

        /// <summary>
        /// Inicializar con constructor opcional
        /// </summary>
        /// <param name="workBookManager"></param>
        public ReporteCompletoEspecializado_2_V40(IReporteadorEPPlus workBookManager = null)
        { 
            // When no manager is injected, a default ExcelPackageManager is created, so callers
            // can pass another IReporteadorEPPlus implementation in its place.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            // Started empty for each report; its sums grow only through the add calls in
            // createBody.
            _operacionesFinal = new OperacionesFinal();
        }

        /// <summary>
        /// Writes the rows, then the headers, then the totals block. Any exception is logged and
        /// rethrown, so the caller does not go on to save a sheet that is only partly written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // A null parameter list makes _body null, and createBody's Count then throws; the
                // catch below logs that and rethrows.
                _body = body.ParametrosReporteCompleto; 

                // init has to run before any getWorksheet call, since the row-1 styling and every
                // later write act on the sheet it sets up.
                _workbookManager.init("Reporte completo especializado 2 Versión 4.0");

                LoggerService.LogInfo("Iniciando el reporte completo especializado 2  Versión 4.0");

                // The fill, font colour and size are set on all of row 1 in advance, so the header
                // cells that creteHeaders writes later take this style.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // createBody must run before creteHeaders: only after every row is written does
                // _isLeyendasFiscal show whether any receipt had legends.
                createBody();
                creteHeaders();

                // fila is now one past the last data row; importesTotalesFinal places the totals
                // block four rows below it.
                importesTotalesFinal(fila);

                 
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte completo especializado 2  Versión  4.0 | " + ex.Message);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

           // Returns itself so the caller can chain save.
           return this;
        }

        /// <summary>
        /// Writes the labels across row 1. The format call before each label sets width and
        /// alignment for the column about to be labelled, and the value that setCellValueHeader
        /// returns becomes the column for the next format call and label. The order of labels must
        /// match the write order in createBody, where UUID is column 2, Subtotal 37 and Año 51.
        /// </summary>
        private void creteHeaders()
        {
            int numCol = 1;

            // Column 1 gets white font to match the white row numbers that createBody writes on
            // the dark background.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(
                numCol, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            // The returned value replaces numCol, so each label's position depends on every label
            // before it; adding or removing one header shifts every later header.
            numCol = _workbookManager.setCellValueHeader(numCol, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            numCol = _workbookManager.setCellValueHeader(numCol, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Fecha Emisión (Corta)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            // From here the labels run receiver RFC, name, tax regime and fiscal address, then
            // issuer RFC, name and regime, the same order as columns 8 to 14 in createBody.
            numCol = _workbookManager.setCellValueHeader(numCol, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            numCol = _workbookManager.setCellValueHeader(numCol, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Régimen Fiscal Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Domicilio Fiscal Receptor"); 
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            numCol = _workbookManager.setCellValueHeader(numCol, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Régimen Fiscal Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            numCol = _workbookManager.setCellValueHeader(numCol, "Exportación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            numCol = _workbookManager.setCellValueHeader(numCol, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            // TIPO labels the raw type code (column 18), and Tipo de Comprobante labels its
            // converted text (column 19).
            numCol = _workbookManager.setCellValueHeader(numCol, "TIPO");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 15,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 40,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            // Tipo de Cambio and Moneda appear twice in the header: once among the general fields
            // and again next to the peso amounts, as the body writes both values twice.
            numCol = _workbookManager.setCellValueHeader(numCol, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            numCol = _workbookManager.setCellValueHeader(numCol, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(numCol, 30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            // The tax amount headers from here to Total Impuestos Retenidos get the number format
            // and right alignment, matching the setCellValueBorderNumber writes in columns 30 to
            // 36.
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Trasladado IVA");
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(numCol, 30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Trasladado IEPS");
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(numCol, 30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Retenido IVA");
            _workbookManager
                .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(numCol, 30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Retenido IEPS");
            _workbookManager
               .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(numCol, 30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            // The peso columns (Subtotal, Descuento and Total in pesos) follow the repeated
            // currency and rate, so each converted amount sits beside the rate used for it.
            numCol = _workbookManager.setCellValueHeader(numCol, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numCol, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            numCol = _workbookManager.setCellValueHeader(numCol, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Fecha Cancelación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 50,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Motivo Cancelación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 40,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "UUID Sustitución");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Factura Global");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Periodicidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            numCol = _workbookManager.setCellValueHeader(numCol, "Meses");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            // Año is the last of the fixed columns (51); the legend headers follow only under the
            // flag below.
            numCol = _workbookManager.setCellValueHeader(numCol, "Año");

            // Legend headers are added when at least one receipt had legends; rows without legends
            // leave columns 52 to 54 empty beneath these headers.
            if (_isLeyendasFiscal) {

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 50,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                numCol = _workbookManager.setCellValueHeader(numCol, "Disposición fiscal");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                numCol = _workbookManager.setCellValueHeader(numCol, "Norma");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(numCol, 70,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                numCol = _workbookManager.setCellValueHeader(numCol, "Texto leyenda");
            }
        }

        /// <summary>
        /// Writes one row per receipt starting at fila, adds each receipt's amounts to the running
        /// totals, and leaves fila one past the last row. Columns 1 to 51 are written for every
        /// receipt and 52 to 54 only for receipts with legends.
        /// </summary>
        private void createBody()
        {
            int numCol = 1;
            // Row number shown in column 1; it counts from 1 after sorting, so it gives a
            // receipt's place by date, not its place in the input list.
            int rowNumber = 1;
            // skip and nreg drive the progress logging at the end of the loop; total is only used
            // in those log messages.
            int skip = 0;
            int nreg = 0;
            int total = 0;

            // Count on a null list throws, which create logs and rethrows.
            total = _body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo especializado 2  V40 total: " + total.ToString());
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo especializado 2  V40 total: " + total.ToString(), TipoLog.LOG_INFO);

            //Ordenamiento global de acuerdo con Fecha Emisión DESC
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            foreach (var item in _body)
            {
                double subTotalPesos = 0;
                double descuentoPesos = 0;
                double totalPesos = 0;

                // The same conversion helper handles the three amounts, each with the receipt's
                // UUID, currency and exchange rate. The discount converted here comes from
                // Comprobante.Descuento, while the Descuento cell in column 38 shows
                // ComprobanteModell.Descuento.
                subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                totalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);

                // Reset for every receipt, so each row starts in column 1 whatever the previous
                // row wrote.
                numCol = 1;

                // Colours the whole row by status and type before any cell is written; cells
                // written with their own background, such as column 1, override that colour.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);

                // Column 1 takes the row number in white on the header colour, so it stands out
                // from the status colour of the rest of the row.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numCol, rowNumber.ToString(), Color.White, RGB_COLOR_HEADER);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.UUID);
                numCol++;
                // Columns 3 and 4 both come from Fecha, as full and short date formats through
                // DatetimeUtils.
                _workbookManager.setCellValueBorder(fila, numCol, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, DatetimeUtils.dateFormatMXNullToDateTimeShort(item.Comprobante?.Fecha));
                numCol++;
                // The stamping date is read through TimbreFiscal without a null guard, so a
                // receipt lacking TimbreFiscal throws and stops the whole report.
                _workbookManager.setCellValueBorder(fila, numCol, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado));                
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Movimiento);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Version);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Receptor?.RFC);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Receptor?.Nombre);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor?.RegimenFiscalReceptor));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Emisor?.RFC);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Emisor?.Nombre);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertExportacionUtil(item.Comprobante?.ComprobanteModell?.Exportacion));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.PacCertificador);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Status);
                numCol++;

                // Column 18 holds the raw type code, the same value that totales and totalesPesos
                // compare against I, E and N; column 19 shows its converted text.
                _workbookManager.setCellValueBorder(fila, numCol, item?.Comprobante?.TipoComprobante);
                numCol++;
                
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante));
                numCol++;
 
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Serie);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.Folio);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante?.LugarExpedicion);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item?.Comprobante?.CondicionesPago);
                numCol++;

                // Exchange rate and currency land in columns 26 and 27 here, and again in 40 and
                // 41 next to the amounts.
                _workbookManager.setCellValueBorder(fila, numCol, item?.Comprobante.TipoCambio);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                numCol++;
                 

                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                numCol++;
                // Only line feeds become spaces, which keeps the description on one line in the
                // cell; any carriage returns stay in the text.
                _workbookManager.setCellValueBorder(fila, numCol, item?.Comprobante?.Descripcion?.Replace("\n", " "));
                numCol++;

                // Tax amounts fill columns 30 to 36 through the numeric writer, so Excel can sum
                // them.
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.TotalTrasladadoIVA);
                numCol++;
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.TotalTrasladadoIEPS);
                numCol++;
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.TotalRetenidoIVA);
                numCol++;
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.TotalRetenidoIEPS);
                numCol++;
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.TotalRetenidoISR);
                numCol++;
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.TotalTrasladado);
                numCol++;
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.TotalRetenidos);
                numCol++;
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.SubTotal);
                numCol++;

                // Each sum is added right after its cell is written, so the OperacionesFinal sums
                // match what appears in the sheet, row by row.
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);

                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante?.ComprobanteModell?.Descuento);
                numCol++;

                // The discount sum in original currency takes the same ComprobanteModell value as
                // the cell, which may be null when ComprobanteModell is missing.
                _operacionesFinal.addDescuento(item.Comprobante?.ComprobanteModell?.Descuento);
                
                _workbookManager.setCellValueBorderNumber(fila, numCol, item.Comprobante.Total);
                numCol++;

                // The original-currency total feeds both this sum and, further down, totales for
                // the per-type totals.
                _operacionesFinal.addImporteTotal(item.Comprobante.Total);

                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));

                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item?.Comprobante.TipoCambio);
                numCol++;

                // Peso amounts go in columns 42 to 44, each also added to its peso sum in
                // OperacionesFinal.
                _workbookManager.setCellValueBorderNumber(fila, numCol, subTotalPesos);
                numCol++;

                _operacionesFinal.addSubtotalPesos(subTotalPesos);

                _workbookManager.setCellValueBorderNumber(fila, numCol, descuentoPesos);
                numCol++;

                _operacionesFinal.addDescuentoPesos(descuentoPesos);

                _workbookManager.setCellValueBorderNumber(fila, numCol, totalPesos);
                numCol++;

                _operacionesFinal.addImporteTotalPesos(totalPesos);

                // Columns 45 to 47 hold the cancellation date, reason and replacing UUID; receipts
                // that were never cancelled pass nulls to these writers.
                _workbookManager.setCellValueBorder(fila, numCol, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item?.Comprobante?.ComprobanteModell?.Motivo);
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item?.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                numCol++;
                
                // Both branches advance numCol by one, so the global-invoice columns that follow
                // stay in place whether or not InformacionGlobal exists.
                if (item?.Comprobante?.InformacionGlobal != null)
                {
                    _workbookManager.setCellValueBorder(fila, numCol, "Si");
                    numCol++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, numCol, "No");
                    numCol++;
                }

                // When InformacionGlobal is null, null goes to the period and month converters and
                // to the year cell, so non-global receipts still fill columns 49 to 51.
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante.InformacionGlobal?.Periodicidad));
                
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, CFDIUtil.convertMesesUtil(item.Comprobante.InformacionGlobal?.Meses));
                numCol++;
                _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante.InformacionGlobal?.Ano);
                numCol++;


                // Legends take columns 52 to 54 only for receipts that carry them. Setting the
                // flag here is what later makes creteHeaders add the matching headers.
                if (item.Comprobante.LeyendasFiscales != null) {
                    _isLeyendasFiscal = true;

                    _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    numCol++;
                    _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    numCol++;
                    _workbookManager.setCellValueBorder(fila, numCol, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    numCol++;
                }

                // Per-type totals use the receipt total in its own currency; the peso totals use
                // the converted totalPesos from the top of the loop. A null Status throws inside
                // both, at ToLower.
                totales(item.Comprobante.Status,item.Comprobante.TipoComprobante,item.Comprobante.Total);

                totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, totalPesos);

                // fila and rowNumber advance together by exactly one per receipt;
                // importesTotalesFinal relies on fila pointing past the last data row.
                fila += 1;
                rowNumber++;

                // Progress is logged when skip passes 50. skip is checked before it is
                // incremented, so the first log comes on the 52nd receipt, showing 51 as nreg, and
                // then every 50 receipts after that.
                if (skip > 50)
                {
                    LoggerService.LogInfo("total: " + nreg.ToString() + " - " + total.ToString());
                    LoggerService.LogInfo("total: " + nreg.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    skip = 0;
                }
                skip++;
                nreg++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte completo especializado 2  de la versión  4.0");
            LoggerService.LogInfo("Se termino de generar el reporte completo especializado 2  de la versión  4.0", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Adds one receipt's amount to the per-type totals. Status is compared in lower case but
        /// the type code is compared exactly, so a lower-case "i" counts nowhere.
        /// </summary>
        private void totales(String status, String tipoComprobante, double importe)
        {

            // A null status throws here, since ToLower is called on it directly.
            status = status.ToLower();

            //Verificamos que sea status sea Vigente o vacio
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                //Ingresos
                if (tipoComprobante == "I")
                {
                    _totalIngresos += importe;
                }
                //Egresos
                if (tipoComprobante == "E")
                {
                    _totalEgresos += importe;
                }
                //Nominas
                if (tipoComprobante == "N")
                {
                    _totalNominas += importe;
                }
            }

            //Verificamos que sea status Cancelado
            if (status == "cancelado")
            {
                _totalCancelados += importe;
            }

            // Recomputed on every call, so after the last receipt it covers all rows. Example:
            // vigente I 1000, E 200, N 300 and a cancelled I 500 give a final 1000 - 200 - 300 =
            // 500, with cancelled 500.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }
        /// <summary>
        /// Same rules as totales, applied to the peso-converted total. Example: a vigente income of
        /// 100 at exchange rate 17, if the helper multiplies by the rate, adds 1700 to
        /// _totalPesosIngresos.
        /// </summary>
        private void totalesPesos(String status, String tipoComprobante, double importe)
        {

            status = status.ToLower();

            //Verificamos que sea status sea Vigente o vacio
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                //Ingresos
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos += importe;
                }
                //Egresos
                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos += importe;
                }
                //Nominas
                if (tipoComprobante == "N")
                {
                    _totalPesosNominas += importe;
                }
            }

            //Verificamos que sea status Cancelado
            if (status == "cancelado")
            {
                _totalPesosCancelados += importe;
            }

            // Like _totalFinal, this is rebuilt from the three peso totals on each call, not added
            // up step by step.
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;
        }
        /// <summary>
        /// Writes five label and value pairs, one per row: income, expense, payroll, cancelled and
        /// final. Original-currency figures sit in columns 3 and 4 and peso figures in columns 6
        /// and 7.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            // Starting four rows past filaa leaves four empty rows after the data. Example: with 3
            // receipts filaa is 5, so the totals fill rows 9 to 13; with no receipts filaa is 2
            // and they fill rows 6 to 10.
            int filaGlobal = filaa + 4;
            int col = 3;
            int col2 = 6;

            // Light grey for the first four total rows; the final row uses a purple fill instead
            // so it stands out.
            Color BG_COLOR_TOTAL = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col, "TOTAL INGRESOS :", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col + 1, _totalIngresos, Color.Black, BG_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col2, "TOTAL INGRESOS PESOS :", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col2 + 1, _totalPesosIngresos, Color.Black, BG_COLOR_TOTAL);

            filaGlobal++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col, "TOTAL EGRESOS :", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col + 1, _totalEgresos, Color.Black, BG_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col2, "TOTAL EGRESOS PESOS:", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col2 + 1, _totalPesosEgresos, Color.Black, BG_COLOR_TOTAL);

            filaGlobal++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col, "TOTAL NOMINAS :", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col + 1, _totalNominas, Color.Black, BG_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col2, "TOTAL NOMINAS PESOS:", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col2 + 1, _totalPesosNominas, Color.Black, BG_COLOR_TOTAL);

            filaGlobal++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col, "TOTAL CANCELADOS :", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col + 1, _totalCancelados, Color.Black, BG_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col2, "TOTAL CANCELADOS PESOS:", Color.Black, BG_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col2 + 1, _totalPesosCancelados, Color.Black, BG_COLOR_TOTAL);

            filaGlobal++;

            // The final row prints _totalFinal and _totalPesosFinal, the net of income minus
            // expense and payroll; cancelled amounts are shown above but not netted in.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col + 1, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaGlobal, col2, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaGlobal, col2 + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));

            filaGlobal++;

        }

        /// <summary>
        /// Picks a fill colour from status and type through XColorExcelPackageUtils and applies it
        /// to the whole row. createBody calls it once per data row before writing cells.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color config = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(config);
        }

        /// <summary>
        /// Save errors are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // create must have run first so the package holds the sheet; the log line runs
                // only if the write succeeded.
                _workbookManager.save(path);
                
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Completo especializado 2  Versión  4.0 | " + ex.Message);
                throw;
            }

            // Returns itself so the caller can chain Dispose.
            return this;
        }

        /// <summary>
        /// Writes the six OperacionesFinal sums into the given row, three in original currency and
        /// three in pesos, each as white text on black.
        /// </summary>
        private void importeGlobal(int fila) {
            importeGlobalSubTotal(fila);
            importeGlobalDescuento(fila);
            importeGlobalImporte(fila);

            importeGlobalSubTotalPesos(fila);
            importeGlobalDescuentoPesos(fila);
            importeGlobalImportePesos(fila);
        }


        /// <summary>
        /// Puts the running subtotal sum from OperacionesFinal in the given row with the number
        /// format.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            System.Drawing.Color BG_COLOR = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);

        }
        /// <summary>
        /// Puts the running sum of the ComprobanteModell discounts into the given row.
        /// </summary>
        private void importeGlobalDescuento(int filaa)
        {
            System.Drawing.Color BG_COLOR = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);

        }
        /// <summary>
        /// Puts the running sum of the receipt totals in original currency into the given row.
        /// </summary>
        private void importeGlobalImporte(int filaa)
        {
            System.Drawing.Color BG_COLOR = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);

        }

        /// <summary>
        /// Puts the sum of the peso-converted subtotals into the given row.
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            System.Drawing.Color BG_COLOR = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);

        }

        /// <summary>
        /// Puts the sum of the peso-converted discounts into the given row.
        /// </summary>
        private void importeGlobalDescuentoPesos(int filaa)
        {
            System.Drawing.Color BG_COLOR = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);

        }

        /// <summary>
        /// Puts the sum of the peso-converted totals into the given row.
        /// </summary>
        private void importeGlobalImportePesos(int filaa)
        {
            System.Drawing.Color BG_COLOR = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);

        }
 

        /// <summary>
        /// Expects create to have run: until then _body is null and the ToList call throws before
        /// the workbook manager is disposed. After this call the instance cannot be saved again.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2); // Forzar la recolección de basura
        }
    }
}
