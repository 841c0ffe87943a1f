/*
 * Builds one Excel worksheet that lists CFDI 4.0 comprobantes with their transferred and withheld
 * tax breakdown, peso conversions and a block of per-type totals, and saves it to a path. create
 * takes the list from the builder, styles header row 1, writes one row per comprobante from row 2
 * down, then writes the column headers, and last the totals block below the data. The headers come
 * after the rows because the row loop decides whether the three fiscal-legend columns exist. While
 * rows are written, two kinds of running totals build up: per status and type in instance fields,
 * in both original currency and pesos, and overall subtotal, discount and total in an
 * OperacionesFinal accumulator. save writes the workbook through the IReporteadorEPPlus manager,
 * and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Completo;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;

namespace Reporteador.src.IO.Completo_desglosado_IVA_Trasladado.XLSX
{
    /// <summary>
    /// Implementación del reporte Completo Versión 4.0
    /// </summary>
    public class ReporterCompletoDesglosadoIVATrasladadoV40 : IReporteCompleto
    {
        /// <summary>
        /// Encapsulahmiento del objeto principal para writear la plantilla de excel
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Body del reporte
        /// </summary>
        private List<ParametrosReporteCompletoDesglosadoIVATrasladado> _body;

        /// <summary>
        /// Acumulador de los importes globales del reporte
        /// </summary>
        private OperacionesFinal _operacionesFinal;

        /// <summary>
        /// Constructor del reporter V40
        /// </summary>
        public ReporterCompletoDesglosadoIVATrasladadoV40(IReporteadorEPPlus workBookManager = null)
        {
            // With no manager passed, a new ExcelPackageManager is created, so the parameterless
            // form works on its own while callers can still inject another IReporteadorEPPlus.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            // The accumulator starts empty and createBody feeds it once per row; its global values
            // are read back by the importeGlobal methods.
            _operacionesFinal = new OperacionesFinal();
        }

        /// <summary>
        /// Operaciones para reporte Total de Ingresos
        /// </summary>
        private double _totalIngresos = 0.00;

        /// <summary>
        /// Operaciones para reporte Total de Egresos
        /// </summary>
        private double _totalEgresos = 0.00;


        /// <summary>
        /// Operaciones para reporte Total de Nominas
        /// </summary>
        private double _totalNominas = 0.00;

        /// <summary>
        /// Operaciones para reporte Total de Cancelados
        /// </summary>
        private double _totalCancelados = 0.00;


        /// <summary>
        /// Operaciones para reporte Total del Total Final.
        /// </summary>
        private double _totalFinal = 0.00;

        /// <summary>
        /// Operaciones para reporte Total de Ingresos PESOS
        /// </summary>
        private double _totalPesosIngresos = 0.00;

        /// <summary>
        /// Operaciones para reporte Total de Egresos PESOS
        /// </summary>
        private double _totalPesosEgresos = 0.00;

        /// <summary>
        /// Operaciones para reporte Total de Nominas PESOS
        /// </summary>
        private double _totalPesosNominas = 0.00;

        /// <summary>
        /// Operaciones para reporte Total de Traslados PESOS
        /// </summary>
        private double _totalPesosTraslados = 0.00;

        /// <summary>
        /// Operaciones para reporte Total de Cancelados PESOS
        /// </summary>
        private double _totalPesosCancelados = 0.00;

        /// <summary>
        /// Operaciones para reporte Total del Total Final PESOS.
        /// </summary>
        private double _totalPesosFinal = 0.00;

        /// <summary>
        /// Shared row cursor. Row 1 holds the headers, so data starts at 2; createBody advances it
        /// once per comprobante and create then passes it, one past the last data row, to
        /// importesTotalesFinal.
        /// </summary>
        private int fila = 2;

        /// <summary>
        /// Dark grey used both for the header row fill and for the N° cell of every data row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        public List<string> _headers { get; }

        /// <summary>
        /// Metodo para crear el reporte
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any failure while building is logged with its message and rethrown unchanged, so the
            // caller still sees the original exception.
            try
            {
                // The list is kept in a field because createBody reads it, and createBody later
                // replaces it with a sorted copy.
                _body = body.ParametrosReporteCompletoDesglosadoIVATrasladado;
                // init has to run before any getWorksheet call below, since every style and cell
                // write goes through the worksheet it prepares.
                _workbookManager.init("Reporte completo Versión 4.0");
                LoggerService.LogInfo("Iniciando el reporte completo Versión 4.0");

                // Row 1 is styled as a whole before any cell is written: solid dark fill and a
                // white 12-point font, so the header cells written later by creteHeaders show
                // white on grey.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // Order matters: createBody must run first because it sets _isLeyendasFiscal,
                // which creteHeaders reads to decide on the legend columns, and it leaves fila one
                // past the last data row. Example: with 3 comprobantes, rows 2 to 4 are written,
                // fila ends at 5 and the totals block starts at row 9.
                createBody();
                creteHeaders();
                importesTotalesFinal(fila);
            }
            catch (Exception err)
            {
                LoggerService.LogError("Error en el reporte completo Versión 4.0 | " + err.Message);
                throw;
            }
            // The instance is returned only when the sheet was built completely, so calls can be
            // chained.
            return this;
        }

        /// <summary>
        /// Metodo para crear los headers del reporte
        /// </summary>
        private void creteHeaders()
        {
            // Each pair first formats column indice (width, horizontal alignment and, for amount
            // columns, number format) and then writes the header there; the value
            // setCellValueHeader returns becomes the column of the next pair, so this order must
            // match the order of cell writes in createBody.
            var indice = 1;
            // Column 1 (N°) is narrow and uses a white font, matching the white-on-grey row
            // numbers that createBody writes.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(indice, 5, ExcelHorizontalAlignment.Left, Color.White);
            indice = _workbookManager.setCellValueHeader(indice, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 45, ExcelHorizontalAlignment.Left);
            indice = _workbookManager.setCellValueHeader(indice, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 35, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 35, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 35, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 45, ExcelHorizontalAlignment.Left);
            indice = _workbookManager.setCellValueHeader(indice, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Domicilio Fiscal Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 45, ExcelHorizontalAlignment.Left);
            indice = _workbookManager.setCellValueHeader(indice, "Régimen Fiscal Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 45, ExcelHorizontalAlignment.Left);
            indice = _workbookManager.setCellValueHeader(indice, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 45, ExcelHorizontalAlignment.Left);
            indice = _workbookManager.setCellValueHeader(indice, "Régimen Fiscal Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 20, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 20, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 15, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 20, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 40, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 35, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 30, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 20, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 45, ExcelHorizontalAlignment.Left);
            indice = _workbookManager.setCellValueHeader(indice, "Descripción");
            // From here on most format calls add a number format, since the columns from 27 on
            // hold amounts; this call formats column 27, where the next header, Total Trasladado
            // Base IVA Exento, lands.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado Base IVA Exento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado Base IVA 0%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);

            // The 8% and 16% groups each take two columns, the tax amount first and then its base,
            // in the same order createBody writes TotalTrasladadoIVAOcho and then ivaOcho.
            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado IVA 8%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado Base IVA 8%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);


            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado IVA 16%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado Base IVA 16%");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 30, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 25, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 25, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 25, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 20, ExcelHorizontalAlignment.Center);

            // Moneda and Tipo de Cambio appear a second time here, next to the peso columns,
            // mirroring the repeated writes in createBody.
            indice = _workbookManager.setCellValueHeader(indice, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 25, ExcelHorizontalAlignment.Center);
            indice = _workbookManager.setCellValueHeader(indice, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 25, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 25, ExcelHorizontalAlignment.Right);

            indice = _workbookManager.setCellValueHeader(indice, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(indice, 25, ExcelHorizontalAlignment.Right);
            indice = _workbookManager.setCellValueHeader(indice, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 30, ExcelHorizontalAlignment.Center);

            // Fecha Cancelación is the last fixed column, 48; its width was set by the format call
            // that follows the Total Pesos header.
            indice = _workbookManager.setCellValueHeader(indice, "Fecha Cancelación");

            // createBody sets this flag when at least one comprobante has LeyendasFiscales, so the
            // three legend headers appear for the whole sheet or not at all; rows without legends
            // leave those cells empty.
            if (_isLeyendasFiscal )
            {
                // Formats column 49, where Disposición fiscal is written, keeping the same
                // format-then-header order.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 50, ExcelHorizontalAlignment.Center);

                indice = _workbookManager.setCellValueHeader(indice, "Disposición fiscal");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 20, ExcelHorizontalAlignment.Center);

                indice = _workbookManager.setCellValueHeader(indice, "Norma");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(indice, 70, ExcelHorizontalAlignment.Center);

                indice = _workbookManager.setCellValueHeader(indice, "Texto leyenda");
            }
        }

        /// <summary>
        /// Metodo  para crear el cuerpo del reporte
        /// </summary>
        private void createBody()
        {
            // indice is the column cursor, reset to 1 for each row; noFila is the visible number
            // in column 1; itemsCount and numeroFilasTotales drive the progress log.
            var indice = 1;
            var noFila = 1;
            var itemsCount = 0;
            var length = 0;
            var numeroFilasTotales = 0;

            // length is taken before sorting and is used only in log messages.
            length = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo V40 total: " + length);
            // Each progress message is sent twice, the second time through the overload that takes
            // a TipoLog.
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo V40 total: " + length, TipoLog.LOG_INFO);
            // Rows are written in descending Comprobante.Fecha order, so N° 1 is the comprobante
            // with the greatest Fecha value; the sorted copy replaces _body.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            foreach (var item in _body)
            {
                double subTotalPesos = 0;
                double descuentoPesos = 0;
                double importePesos = 0;
                // Subtotal, discount and total are each converted to pesos by the same helper,
                // given the comprobante's UUID, Moneda and TipoCambio; the converted amounts feed
                // the peso columns, the peso accumulators and totalesPesos.
                subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                importePesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);

                // indice restarts at 1 so each row begins in column 1; every write below is
                // followed by indice++, which keeps each value under the header built at the same
                // position in creteHeaders.
                indice = 1;
                // The row fill is chosen from status and type before any cell is written; see
                // BGColor.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                // The N° cell gets white text on the header grey instead of the row's status
                // color.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, indice, noFila.ToString(), Color.White, RGB_COLOR_HEADER);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.UUID);
                indice++;
                // The emission date goes through DatetimeUtils before it is written.
                _workbookManager.setCellValueBorder(fila, indice, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));
                indice++;
                // Fecha Timbrado is read from TimbreFiscal and turned into text by
                // FechaCancelacionUtil.
                _workbookManager.setCellValueBorder(fila, indice, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Movimiento);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Version);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Receptor?.RFC);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Receptor?.Nombre);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                indice++;
                // Coded values (régimen fiscal, tipo de comprobante, método and forma de pago,
                // moneda, uso CFDI) go through CFDIUtil converters instead of being written raw.
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor?.RegimenFiscalReceptor));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Emisor?.RFC);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Emisor?.Nombre);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.PacCertificador);
                indice++;
                // Status is written as stored; BGColor, totales and totalesPesos read the same
                // value.
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Status);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Serie);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Folio);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.LugarExpedicion);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item?.Comprobante?.CondicionesPago);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item?.Comprobante.TipoCambio);
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item.Comprobante?.Descripcion);
                indice++;
                // From column 27 on, amounts go through setCellValueBorderNumber so they are
                // written as numbers.
                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalTrasladadoIVAExento);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalTrasladadoIVACero);
                indice++;

                // ivaOcho is the Base of the first transferred tax whose TasaCouta text contains
                // "8" and whose Impuesto is "IVA" or "002"; with no match, FirstOrDefault yields
                // the default value of Base.
                var ivaOcho = item.Comprobante.ImpuestosTrasladados.Where(p => p.TasaCouta.Contains("8") && (p.Impuesto == "IVA" || p.Impuesto == "002")).Select(p => p.Base).FirstOrDefault();


                // The 8% tax amount comes from the TotalTrasladadoIVAOcho field on the
                // comprobante, while the base in the next column comes from the lookup above.
                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalTrasladadoIVAOcho);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, ivaOcho);
                indice++;

                // Same lookup as ivaOcho, matching "16". Only the first matching traslado is
                // taken, so a comprobante with several such lines shows one base.
                var ivaDieciseis = item.Comprobante.ImpuestosTrasladados.Where(p => p.TasaCouta.Contains("16") && (p.Impuesto == "IVA" || p.Impuesto == "002")).Select(p => p.Base).FirstOrDefault();

                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalTrasladadoIVADieciseis);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, ivaDieciseis);
                indice++;

                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalTrasladadoIVA);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalTrasladadoIEPS);
                indice++;

                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalRetenidoIVA);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalRetenidoIEPS);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalRetenidoISR);
                indice++;

                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalTrasladado);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.TotalRetenidos);
                indice++;

                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.SubTotal);
                indice++;
                // Subtotal, discount and total are each written and also added to
                // _operacionesFinal, in original currency here and in pesos further down.
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);

                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante?.ComprobanteModell?.Descuento);
                indice++;
                _operacionesFinal.addDescuento(item.Comprobante?.ComprobanteModell?.Descuento);

                _workbookManager.setCellValueBorderNumber(fila, indice, item.Comprobante.Total);
                indice++;
                _operacionesFinal.addImporteTotal(item.Comprobante.Total);

                // Moneda and TipoCambio are written again next to the peso columns, matching the
                // second pair of headers.
                _workbookManager.setCellValueBorder(fila, indice, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                indice++;
                _workbookManager.setCellValueBorder(fila, indice, item?.Comprobante.TipoCambio);
                indice++;
                _workbookManager.setCellValueBorderNumber(fila, indice, subTotalPesos);
                indice++;
                _operacionesFinal.addSubtotalPesos(subTotalPesos);

                _workbookManager.setCellValueBorderNumber(fila, indice, descuentoPesos);
                indice++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);

                _workbookManager.setCellValueBorderNumber(fila, indice, importePesos);
                indice++;
                _operacionesFinal.addImporteTotalPesos(importePesos);

                // Fecha Cancelación goes through FechaCancelacionUtil before being written in
                // column 48.
                _workbookManager.setCellValueBorder(fila, indice, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                indice++;

                // Legend cells are written only when the comprobante has LeyendasFiscales, and
                // then the flag creteHeaders reads is set; the three cells hold the disposición,
                // norma and texto values joined by the helpers on LeyendasFiscales.
                if (item.Comprobante.LeyendasFiscales != null)
                {
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, indice, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    indice++;

                    _workbookManager.setCellValueBorder(fila, indice, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    indice++;

                    _workbookManager.setCellValueBorder(fila, indice, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    indice++;
                }

                // The per-type totals take the original Total, while totalesPesos gets the
                // converted importePesos.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, importePesos);

                //variable para wrreitear las filas del excel en el tamaño correcto
                fila++;
                //contador para en en N° del reporte
                noFila++;
                // Progress is logged every 51 rows: itemsCount is checked before it is
                // incremented, so the first message comes on the 52nd row and reports 51 done,
                // then the counter restarts.
                if (itemsCount > 50)
                {
                    // numeroFilasTotales counts rows written so far and length is the total, so
                    // the message reads as progress.
                    LoggerService.LogInfo("total: " + numeroFilasTotales + " - " + length);
                    LoggerService.LogInfo("total: " + numeroFilasTotales + " - " + length, Common.src.Enum.TipoLog.LOG_INFO);
                    //reinicio el contador para volver a logear
                    itemsCount = 0;
                }
                itemsCount++;
                numeroFilasTotales++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 4.0");
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Metodo para saber los totales del reporte
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {

            // Status is lower-cased so "Vigente" and "VIGENTE" both match; tipoComprobante is
            // compared as is, so only uppercase "I", "E" and "N" count.
            status = status.ToLower();

            // Vigente, sin_estatus and empty statuses are active: their importe goes to ingresos,
            // egresos or nóminas by type, and other types add nothing. Cancelled ones go to
            // _totalCancelados whatever their type; any other status adds nothing.
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos = _totalIngresos + importe;
                }

                if (tipoComprobante == "E")
                {
                    _totalEgresos = _totalEgresos + importe;
                }

                if (tipoComprobante == "N")
                {
                    _totalNominas = _totalNominas + importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalCancelados = _totalCancelados + importe;
            }
            // The final total is rebuilt from the three running sums after each call, leaving
            // cancelled amounts out. Example: vigente I 1000, E 200 and N 300 plus a cancelled I
            // 500 give a final of 500 and cancelados of 500.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }

        /// <summary>
        /// Metodo para hacer las operaciones de totales en pesos
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            // Same rules as totales, applied to the peso amount and kept in the peso fields.
            status = status.ToLower();

            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos = _totalPesosIngresos + importe;
                }

                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos = _totalPesosEgresos + importe;
                }

                if (tipoComprobante == "N")
                {
                    _totalPesosNominas = _totalPesosNominas + importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalPesosCancelados = _totalPesosCancelados + importe;
            }
            // Example: ingresos of 1000 pesos and egresos of 150 pesos leave _totalPesosFinal at
            // 850.
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;
        }

        /// <summary>
        /// Ejecucion de los metodos para sacar los totales finales
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            // The totals block starts four rows below filaa, the first free row after the data.
            // Labels go in column 3 with values in column 4, and peso labels in column 6 with
            // values in column 7; each of the five lines (ingresos, egresos, nóminas, cancelados,
            // final) shares one row for both currencies.
            var indece = filaa + 4;
            int col = 3, colPesos = 6;
            // Fill shared by the first four total lines.
            var colorTotal = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, col, "TOTAL INGRESOS :", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, 4, _totalIngresos, Color.Black, colorTotal);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, colPesos, "TOTAL INGRESOS PESOS :", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, colPesos + 1, _totalPesosIngresos, Color.Black, colorTotal);
            indece++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, col, "TOTAL EGRESOS :", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, 4, _totalEgresos, Color.Black, colorTotal);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, colPesos, "TOTAL EGRESOS PESOS:", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, colPesos + 1, _totalPesosEgresos, Color.Black, colorTotal);
            indece++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, col, "TOTAL NOMINAS :", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, 4, _totalNominas, Color.Black, colorTotal);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, colPesos, "TOTAL NOMINAS PESOS:", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, colPesos + 1, _totalPesosNominas, Color.Black, colorTotal);
            indece++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, col, "TOTAL CANCELADOS :", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, 4, _totalCancelados, Color.Black, colorTotal);


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, colPesos, "TOTAL CANCELADOS PESOS:", Color.Black, colorTotal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, colPesos + 1, _totalPesosCancelados, Color.Black, colorTotal);
            indece++;

            // The final line uses a different fill from the four lines above so it stands apart.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, col, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indece, colPesos, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indece, colPesos + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));
            indece++;
        }

        /// <summary>
        /// Pinta las fila de la fila actual de acuerdo al tipo de reporte
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // XColorExcelPackageUtils picks the color from status and type, and the whole
            // worksheet row gets a solid fill, so the cells written afterwards in that row show
            // it.
            var BGColor = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGColor);
        }

        /// <summary>
        /// Escribe el reporte en el path pasado
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // Save failures are logged and rethrown; the caller gets the instance back only on
                // success.
                _workbookManager.save(path);

                // The log line comes after save returns, so it records only saves that did not
                // throw.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception err)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 4.0 | " + err.Message);
                throw;
            }


            return this;
        }

        /// <summary>
        /// Metodo para crear los importes globales
        /// Subtotal
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            // Writes OperacionesFinal.SubtotalGlobal into row filaa at fixed column 32, white text
            // on black.
            var bgColorResult = Color.FromArgb(226, 219, 218);
            var indice = 32;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, indice, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Metodo para crear los importes globales
        /// descuento
        /// </summary>
        private void importeGlobalDescuento(int filaa)
        {
            // Writes DescuentoGlobal into row filaa at fixed column 33, white text on black.
            var bgColorResult = Color.FromArgb(226, 219, 218);
            var indice = 33;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, indice, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Metodo para crear los importes globales
        /// Importe Total
        /// </summary>
        private void importeGlobalImporte(int filaa)
        {
            // Writes ImporteGlobal into row filaa at fixed column 34, white text on black.
            var bgColorResult = Color.FromArgb(226, 219, 218);
            var indice = 34;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, indice, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Metodo para crear los importes globales
        /// SubTotal en pesos
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            // Writes SubtotalPesosGlobal into row filaa at fixed column 37, white text on black.
            var bgColorResult = Color.FromArgb(226, 219, 218);
            var indice = 37;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, indice, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Metodo para crear los importes globales
        /// Descuento en pesos
        /// </summary>
        private void importeGlobalDescuentoPesos(int filaa)
        {
            // Writes DescuentoPesosGlobal into row filaa at fixed column 38, white text on black.
            var bgColorResult = Color.FromArgb(226, 219, 218);
            var indice = 38;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, indice, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Metodo para crear los importes globales
        /// Importe en pesos
        /// </summary>
        private void importeGlobalImportePesos(int filaa)
        {
            // Writes ImportePesosGlobal into row filaa at fixed column 39, white text on black.
            var bgColorResult = Color.FromArgb(226, 219, 218);
            var indice = 39;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, indice, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Written by createBody and read by creteHeaders; it never goes back to false, so it
        /// reflects every row this instance has written.
        /// </summary>
        bool _isLeyendasFiscal = false;

        public void Dispose()
        {
            // Drops the row list, disposes the workbook manager, then waits for pending finalizers
            // and forces a generation-2 collection.
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
