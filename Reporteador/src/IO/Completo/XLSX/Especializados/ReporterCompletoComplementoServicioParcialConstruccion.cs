/*
 * Builds one Excel worksheet that lists invoices carrying the partial construction services
 * complement, then adds totals below them. create stores the input list, styles row 1, and calls
 * createBody, which writes one row per invoice from row 2 on. createBody also feeds each amount to
 * _operacionesFinal and to the status/type totals. creteHeaders then writes the 43 headers and
 * their column formats. importesTotalesFinal and importeGlobal place the totals using the row
 * index that createBody leaves past the last data row, so they must run after it. save writes the
 * package to disk, and Dispose releases the manager.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Reporteador.src.Completo;
using Reporteador.src.Utils;
using Reporteador.src.Parametros;
using Reporteador.src.Impl;

namespace Reporteador.src.IO.Completo.XLSX.Especializados
{
    /// <summary>
    /// One instance builds one report, because the running totals, _operacionesFinal and the row
    /// pointer are set only at construction and never reset. create and save return the same object
    /// so calls can be chained.
    /// </summary>
    public class ReporterCompletoComplementoServicioParcialConstruccion : IReporteCompleto
    {

        /// <summary>
        /// Every cell write, style change and the final save go through this manager, so a test
        /// double passed to the constructor sees the whole report.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        private List<ParametrosReporteCompleto> _body;
        public List<string> _headers { get; }
        /// <summary>
        /// Accumulates per-column sums while rows are written. importeGlobal later reads them back
        /// as SubtotalGlobal, DescuentoGlobal, ImporteGlobal and their peso counterparts.
        /// </summary>
        private OperacionesFinal _operacionesFinal;
        /// <summary>
        /// These totals add each invoice's Total in its own currency, with no conversion. totales
        /// fills them and importesTotalesFinal prints them in columns 3 and 4.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;
        /// <summary>
        /// Peso counterparts of the totals above, fed by totalesPesos with the converted total and
        /// printed in columns 6 and 7.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;
        /// <summary>
        /// Next worksheet row to write. It starts at 2 because row 1 holds the headers. After
        /// createBody it points at the first empty row, which both totals blocks use as their
        /// anchor.
        /// </summary>
        private int fila = 2;

        /// <summary>
        /// Dark fill shared by the header row and by the N° cell at the start of each data row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        private bool _isLeyendasFiscal = false;
        private bool _isParcialConstruccion = false;

        /// <summary>
        /// Passing null, or nothing, makes the class create its own ExcelPackageManager.
        /// </summary>
        public ReporterCompletoComplementoServicioParcialConstruccion(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }


        //Siempre retorna la interfaz
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any exception is logged here and rethrown, so a half-built sheet is not returned
            // as complete.
            try
            {
                // Only the ParametrosReporteCompleto list of the builder is used. createBody later
                // replaces this field with a copy sorted by date.
                this._body = body.ParametrosReporteCompleto;
                this._workbookManager.init("Reporte completo servicio parcial construcción");
                LoggerService.LogInfo("Iniciando el reporte servicio parcial construcción", TipoLog.LOG_INFO);

                // The whole of row 1 gets a solid dark fill with white 12-point text before any
                // cell is written, so the headers that creteHeaders writes show in that style.
                this._workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                this._workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The body must come first, because it advances fila and fills the totals that the
                // next two calls print. The headers go to fixed cells, so their place in this
                // order does not shift them.
                this.createBody();
                this.creteHeaders();
                // With three invoices, the data sits on rows 2 to 4 and fila is 5. The global sums
                // then go on row 5, and the status summary on rows 9 to 13.
                importesTotalesFinal(fila);
                importeGlobal(fila);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(("Error en el reporte completo del complemento servicio parcial de construcción | " + ex.Message), TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }
        /// <summary>
        /// Writes the 43 column titles. Each title is preceded by a call that sets the width,
        /// alignment and, for amount columns, number format of the column it lands in. The column
        /// index returned by setCellValueHeader is used as the next column, so adding or removing a
        /// title shifts every later column. The body writes its cells in the same 43-column order,
        /// and the global sums use fixed indexes (25, 30, 40, 41, 42, 43), so all three must be
        /// changed together.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;
            // Column 1 (N°) is narrow, and its data cells are written with white text on the
            // header color.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.White);
            col = this._workbookManager.setCellValueHeader(col, "N°");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "UUID");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Fecha Timbrado");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Movimiento");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Versión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "RFC Receptor");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "Razón Social Receptor");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "RFC Emisor");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "Razón Social Emisor");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Régimen Fiscal");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "PACCertificador");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Estatus");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Serie");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Folio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Lugar Expedición");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Método de Pago");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Forma de Pago");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Condiciones de Pago");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Uso CFDI");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "Descripción");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Subtotal");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Trasladado IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Retenido ISR");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Retenido IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Importe");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Fecha Cancelación");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Complemento");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Licencia");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 70, ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Dirección");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Impuestos Trasladados");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Retenido IEPS");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Descuento");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Subtotal Pesos");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Descuento Pesos");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Pesos");
        }



        /// <summary>
        /// Writes one row per invoice. Each amount is converted to pesos first. The row is then
        /// filled left to right with contadorCellXLS, and the amounts are added to
        /// _operacionesFinal and to the status/type totals. With an empty list no row is written
        /// and fila stays at 2.
        /// </summary>
        private void createBody()
        {


            // CONTADORES
            int contadorCellXLS = 1;
            int index = 1;
            int auxIndexPDF = 0;
            int indexP = 0;
            int tamanio = 0;

            tamanio = this._body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo del complemento servicio parcial de construcción total: " + tamanio.ToString(), TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo del complemento servicio parcial de construcción total: " + tamanio.ToString(), TipoLog.LOG_INFO);

            // Sorting by emission date makes the N° column number the invoices in date order.
            // OrderBy keeps the input order for invoices with equal dates.
            this._body = this._body.OrderBy(x => x.Comprobante.Fecha).ToList();
            foreach (ParametrosReporteCompleto comprobante in this._body)
            {

                double subTotal = 0; double descuento = 0; double total = 0;
                // Subtotal, discount and total all go through the same conversion helper with the
                // invoice's currency and exchange rate. The peso columns and the peso totals all
                // use these three values.
                subTotal = Reporteador.src.Utils.OperacionMonedaPesos.convertirSubTotalPesos
                                    (comprobante?.Comprobante?.UUID, comprobante?.Comprobante?.Moneda,
                                    comprobante?.Comprobante?.TipoCambio, comprobante.Comprobante.SubTotal);

                descuento = Reporteador.src.Utils.OperacionMonedaPesos.convertirSubTotalPesos
                                    (comprobante?.Comprobante?.UUID, comprobante?.Comprobante?.Moneda,
                                    comprobante?.Comprobante?.TipoCambio, comprobante.Comprobante.Descuento);

                total = Reporteador.src.Utils.OperacionMonedaPesos.convertirSubTotalPesos
                                    (comprobante?.Comprobante?.UUID, comprobante?.Comprobante?.Moneda,
                                    comprobante?.Comprobante?.TipoCambio, comprobante.Comprobante.Total);

                // RESETEO DEL CONTADOR DE COLUMAS DEL EXCEL
                contadorCellXLS = 1;

                // The fill is set on the whole row before any cell is written, so it reflects this
                // invoice's status and type. The N° cell then sets its own dark background.
                BGColor(fila, comprobante.Comprobante?.Status, comprobante.Comprobante?.TipoComprobante);

                // index is the 1-based record number shown to the user. It is separate from fila,
                // which is the worksheet row and is one higher.
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contadorCellXLS, index.ToString(), Color.White, RGB_COLOR_HEADER);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.UUID);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante?.Fecha));
                contadorCellXLS++;


                // TimbreFiscal is read without a null check, so every invoice must carry one.
                // Otherwise the loop throws and create logs and rethrows the exception.
                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobante.Comprobante.TimbreFiscal.FechaTimbrado));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Movimiento);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Version);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Receptor?.RFC);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Receptor?.Nombre);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Emisor?.RFC);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Emisor?.Nombre);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, CFDIUtil.convertRegimenFiscalUtil(comprobante.Comprobante?.Emisor?.RegimenFiscal));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.PacCertificador);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Status);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, CFDIUtil.convertTipoComprobante(comprobante?.Comprobante?.TipoComprobante));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Serie);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Folio);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.LugarExpedicion);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, CFDIUtil.convertMetodoPago(comprobante?.Comprobante?.MetodoPago));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, CFDIUtil.convertFormaPagoUtil(comprobante?.Comprobante?.FormaPago));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante?.Comprobante?.CondicionesPago);
                contadorCellXLS++;


                // The exchange rate is written as received, without the formatting helpers used
                // for currency or dates. It appears again in column 32.
                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante?.Comprobante.TipoCambio);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, CFDIUtil.convertMoneda(comprobante?.Comprobante?.Moneda));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, CFDIUtil.convertUsoCFDIUtil(comprobante.Comprobante?.Receptor?.UsoCFDI));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante?.Descripcion);
                contadorCellXLS++;

                // Column 25 holds the subtotal in the invoice's currency. The same value is added
                // to the subtotal sum that importeGlobalSubTotal writes under this column.
                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.SubTotal);
                contadorCellXLS++;
                _operacionesFinal.addSubtotal(comprobante.Comprobante.SubTotal);
                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.TotalTrasladadoIVA);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.TotalTrasladadoIEPS);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.TotalRetenidoISR);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.TotalRetenidoIVA);
                contadorCellXLS++;

                // Column 30 holds the total in the invoice's currency, and its sum goes under this
                // column in the global row.
                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.Total);
                contadorCellXLS++;

                _operacionesFinal.addImporteTotal(comprobante.Comprobante.Total);

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, CFDIUtil.convertMoneda(comprobante?.Comprobante?.Moneda));
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante?.Comprobante.TipoCambio);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(comprobante?.Comprobante?.FechaCancelacion));
                contadorCellXLS++;


                // Column 34 always gets the same fixed complement label, whatever the invoice data
                // says.
                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, "SERVICIO PARCIALES CONTRUCCIÓN");
                contadorCellXLS++;

                // ParcialConstruccion is read without a null check for the licence number (column
                // 35) and for Inmueble() (column 36). An invoice without the complement stops the
                // loop, and create logs and rethrows the error.
                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante.ParcialConstruccion.NumeroPerLicoAut);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorder(fila, contadorCellXLS, comprobante.Comprobante.ParcialConstruccion.Inmueble());
                contadorCellXLS++;

                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.TotalTrasladado);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.TotalRetenidos);
                contadorCellXLS++;

                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante.Comprobante.TotalRetenidoIEPS);
                contadorCellXLS++;

                // Column 40 and the discount sum read ComprobanteModell.Descuento through
                // null-conditional access. The peso discount in column 42 converts
                // Comprobante.Descuento instead.
                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, comprobante?.Comprobante?.ComprobanteModell?.Descuento);
                contadorCellXLS++;
                _operacionesFinal.addDescuento(comprobante?.Comprobante?.ComprobanteModell?.Descuento);

                // COLUMNA SUBTOTAL CONVERTIDO A PESOS    
                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, subTotal);
                contadorCellXLS++;
                // Columns 41 to 43 hold the peso subtotal, discount and total computed at the top
                // of the loop. Each is added to its own peso sum so the global row can print it.
                _operacionesFinal.addSubtotalPesos(subTotal);

                // COLUMNA DESCUENTO CONVERTIDO A PESOS 
                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, descuento);
                contadorCellXLS++;
                _operacionesFinal.addDescuentoPesos(descuento);

                // COLUMNA TOTAL PESOS CONVERTIDOS
                this._workbookManager.setCellValueBorderNumber(fila, contadorCellXLS, total);
                contadorCellXLS++;
                _operacionesFinal.addImporteTotalPesos(total);

                // RESUMEN IMPORTES POR ESTATUS
                totales(comprobante.Comprobante.Status, comprobante.Comprobante.TipoComprobante, comprobante.Comprobante.Total);
                // The same invoice feeds both summaries. totales gets the unconverted Total, and
                // totalesPesos gets the converted one, so each summary stays in a single currency
                // basis.
                totalesPesos(comprobante.Comprobante.Status, comprobante.Comprobante.TipoComprobante, total);

                // fila moves to the next worksheet row. When the loop ends it points one past the
                // last invoice, where the totals are anchored.
                fila++; //N° fila del excel
                index++; // # de registro
                // auxIndexPDF is tested before it is incremented, so the first progress line comes
                // after the 52nd row and reports 51. After that a line comes every 51 rows (102,
                // 153, ...). tamanio is the total count.
                if (auxIndexPDF > 50)
                {
                    LoggerService.LogInfo("total: " + indexP.ToString() + " - " + tamanio.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("total: " + indexP.ToString() + " - " + tamanio.ToString(), TipoLog.LOG_INFO);
                    auxIndexPDF = 0;
                }
                auxIndexPDF++;
                indexP++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte completo del complemento servicio parcial de construcción", TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se termino de generar el reporte completo del complemento servicio parcial de construcción", TipoLog.LOG_INFO);
        }
        private void totales(string status, string tipoComprobante, double importe)
        {
            // Status is lower-cased so the match ignores case, but a null status throws here. The
            // type letter is compared as given, so a lower-case "i" is not counted.
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalEgresos += importe;
                }
                if (tipoComprobante == "N")
                {
                    _totalNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalCancelados += importe;
            }
            // The final total is recomputed from scratch on every call, so it always equals the
            // current ingresos minus egresos minus nóminas. Cancelled amounts never enter it.
            _totalFinal = _totalIngresos - (_totalEgresos) - (_totalNominas);
        }

        /// <summary>
        /// Same rules as totales, but it accumulates the peso-converted total into the peso fields.
        /// The two summaries therefore match row for row and differ only by the conversion.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos += importe;
                }
                if (tipoComprobante == "N")
                {
                    _totalPesosNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalPesosCancelados += importe;
            }
            _totalPesosFinal = _totalPesosIngresos - (_totalPesosEgresos) - (_totalPesosNominas);
        }

        /// <summary>
        /// Writes the five-row summary as label/value pairs. Columns 3 and 4 get the totals in each
        /// invoice's own currency, and columns 6 and 7 get the peso totals. The rows are ingresos,
        /// egresos, nóminas, cancelados and final. The first four use a light grey fill, and the
        /// final row uses a purple fill.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {

            // The block starts four rows below the first empty row. With fila 5, rows 6 to 8 stay
            // blank and the summary fills rows 9 to 13.
            int indiceFila = filaa + 4;
            int indiceColumna = 3;
            int columna = 6;

            Color color = Color.FromArgb(226, 219, 218);


            // TOTAL INGRESOS EN DOLARES
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, indiceColumna, "TOTAL INGRESOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (indiceColumna + 1), this._totalIngresos, Color.Black, color, null);
            // TOTAL EN PESOS
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, (columna), "TOTAL INGRESOS PESOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, ((columna + 1)), _totalPesosIngresos, Color.Black, color, null);
            indiceFila++;

            // TOTAL EGRESOS EN DOLARES
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, indiceColumna, "TOTAL EGRESOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, indiceColumna + 1, _totalEgresos, Color.Black, color, null);
            // TOTAL EN PESOS
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, columna, "TOTAL EGRESOS PESOS:", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (columna + 1), _totalPesosEgresos, Color.Black, color, null);
            indiceFila++;

            // TOTAL NOMINAS EN DOLARES
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, indiceColumna, "TOTAL NOMINAS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (indiceColumna + 1), _totalNominas, Color.Black, color, null);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, columna, "TOTAL NOMINAS PESOS:", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (columna + 1), _totalPesosNominas, Color.Black, color, null);
            indiceFila++;

            // TOTAL CANCELADOS EN DOLARES
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, indiceColumna, "TOTAL CANCELADOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (indiceColumna + 1), _totalCancelados, Color.Black, color, null);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, columna, "TOTAL CANCELADOS PESOS:", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (columna + 1), _totalPesosCancelados, Color.Black, color, null);
            indiceFila++;

            // TOTAL FINAL EN DOLARES
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, indiceColumna, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            // These values come from _totalFinal and _totalPesosFinal, which totales and
            // totalesPesos recompute on each call, so they reflect every invoice already written.
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (indiceColumna + 1), _totalFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            // TOTAL FINAL EN PESOS
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(indiceFila, columna, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(indiceFila, (columna + 1), _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            indiceFila++;
        }




        /// <summary>
        /// Fills a whole worksheet row with the color chosen by the helper from the status and
        /// type. createBody calls it once per data row before writing that row's cells.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            this._workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }

        /// <summary>
        /// The success message is logged only after the manager has written the file. Any failure
        /// is logged and rethrown so the caller sees it.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                this._workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(("Error en guardar el reporte Completo Versión 3.3 | " + ex.Message), TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes six sums on the first row below the data, each in the column it totals. Subtotal
        /// goes to 25, importe to 30 and descuento to 40, and the peso subtotal, discount and total
        /// go to 41, 42 and 43. These indexes must follow the column order in creteHeaders and
        /// createBody.
        /// </summary>
        private void importeGlobal(int fila)
        {
            importeGlobalSubTotal(fila);
            importeGlobalDescuento(fila);
            importeGlobalImporte(fila);

            importeGlobalSubTotalPesos(fila);
            importeGlobalDescuentoPesos(fila);
            importeGlobalImportePesos(fila);
        }

        /// <summary>
        /// Each of these helpers writes a single cell. The local color has no effect on the result.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {

            Color color = Color.FromArgb(226, 219, 218);

            // SUBTOTAL IMPORTE GLOBAL
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 25, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black, null);
        }
        private void importeGlobalDescuento(int filaa)
        {

            Color color = Color.FromArgb(226, 219, 218);

            // DESCUENTO GLOBAL
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 40, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalImporte(int filaa)
        {

            Color color = Color.FromArgb(226, 219, 218);

            // IMPORTE GLOBAL
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 30, _operacionesFinal.ImporteGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalSubTotalPesos(int filaa)
        {

            Color color = Color.FromArgb(226, 219, 218);

            // SUBTOTAL IMPORTE GLOBAL PESOS
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 41, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalDescuentoPesos(int filaa)
        {

            Color color = Color.FromArgb(226, 219, 218);

            // DESCUENTO GLOBAL PESOS
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 42, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalImportePesos(int filaa)
        {

            Color color = Color.FromArgb(226, 219, 218);

            // IMPORTE GLOBAL PESOS
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 43, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black, null);
        }



        /// <summary>
        /// Drops the list reference and disposes the workbook manager, then waits for pending
        /// finalizers and forces a generation-2 collection. The instance can't build or save a
        /// report after this.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            // Waiting for finalizers first lets objects freed by them be reclaimed by the
            // collection that follows.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
