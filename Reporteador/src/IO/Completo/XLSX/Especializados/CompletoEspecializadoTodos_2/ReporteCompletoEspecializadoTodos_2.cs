/*
 * Turns the list of CFDI invoice records from a ParametrosReporteCompleto builder into one Excel
 * worksheet through an IReporteadorEPPlus workbook manager. create styles row 1, then createBody
 * sorts the records and writes one row per invoice from row 2 down. While writing, createBody
 * tints each row and feeds the running totals through totales. creteHeaders then writes the 48
 * column titles, or 51 when any invoice carries fiscal legends, and importesTotalesFinal puts a
 * summary block under the data. The steps share state through instance fields (the next free row
 * fila, the totals and _isLeyendasFiscal), so they must run in that order; save then writes the
 * file and Dispose releases the manager.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using OfficeOpenXml.Style;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using OfficeOpenXml;
using Common.src.Utilerias.CFDI;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializadoTodos_2
{
    public class ReporteCompletoEspecializadoTodos_2 : Reporteador.src.Completo.IReporteCompleto
    {

        /// <summary>
        /// Owns the workbook for the whole life of this object: every write, the save and Dispose
        /// all go through it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Set by create from the builder, then replaced in createBody by a sorted copy.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// Becomes true once createBody meets any invoice with LeyendasFiscales, and nothing shown
        /// resets it to false; creteHeaders reads it to decide whether to add the three legend
        /// columns.
        /// </summary>
        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// Shared by the header row fill and the N° cell of every data row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);  
        /// <summary>
        /// The running totals below are only added to, by totales, one invoice at a time, and
        /// importesTotalesFinal reads them once at the end.
        /// </summary>
        private double _totalIngresos = 0.0;
        private double _totalEgresos = 0.0;
        private double _totalTraslados = 0.0;
        private double _totalCancelados = 0.0;
        /// <summary>
        /// Not summed directly: totales recomputes it after each invoice from the income, expense
        /// and payroll totals.
        /// </summary>
        private double _totalFinal = 0.0;
        private double _totalNominas = 0.0;
        /// <summary>
        /// The next worksheet row to write. It starts at 2 because row 1 holds the headers, and
        /// after createBody it points one past the last invoice row.
        /// </summary>
        private int fila = 2;

        public List<string> _headers { get; }

        /// <summary>
        /// Passing null, or no argument, makes the report create its own ExcelPackageManager.
        /// </summary>
        public ReporteCompletoEspecializadoTodos_2(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Fills the worksheet and returns this same object so save can be chained. Any exception
        /// is logged to file and rethrown, so the caller does not save whatever rows were written
        /// before the failure.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Keeps a reference to the builder's list; createBody later swaps it for a sorted
                // copy, so the caller's list keeps its order.
                _body = body.ParametrosReporteCompleto;
                // init runs first, since every later step reaches the sheet through getWorksheet;
                // the text is the worksheet name.
                _workbookManager.init("Reporte Completo Todos");

                //escribimos en bitacora
                LoggerService.LogInfo("Iniciando el reporte completo versión 3.2, 3.3 y 4.0", TipoLog.LOG_INFO);
                // The same message goes to both log targets, the LOG_INFO one and the console.
                LoggerService.LogInfo("Iniciando el reporte completo versión 3.2, 3.3 y 4.0", TipoLog.LOG_CONSOLE);

                // Styles the whole of row 1 before any header text exists, so the dark fill, white
                // 12-point font applies to every header cell written later.
                this._workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                this._workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The body must be written before the headers. createBody is what sets
                // _isLeyendasFiscal, so running creteHeaders first would leave any legend data in
                // columns 49 to 51 without titles.
                this.createBody();
                this.creteHeaders(); 
                // fila now points one past the last invoice row, which places the totals block
                // below the data.
                this.importesTotalesFinal(fila);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte completo Versión 3.2, 3.3 y 4.0 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Each column is a pair of calls: set the column's width and alignment, then write its
        /// title in row 1. The index returned by setCellValueHeader becomes the next column. The
        /// order here must match the order of cells in createBody. For example, column 39 is
        /// Importe in both, and column 48 is Año in both.
        /// </summary>
        private void creteHeaders()
        {
            int colum = 1;

            // The N° column is narrow (width 5) and is the only one with its own font colour,
            // gray.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(colum, 5, ExcelHorizontalAlignment.Left, Color.Gray);  // noFila
            colum = this._workbookManager.setCellValueHeader(colum, "N°");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);  // UUID
            colum = this._workbookManager.setCellValueHeader(colum, "UUID");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);  // fecha Emisión
            colum = this._workbookManager.setCellValueHeader(colum, "Fecha Emisión");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);  // fecha Timbrado
            colum = this._workbookManager.setCellValueHeader(colum, "Fecha Timbrado");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, ExcelHorizontalAlignment.Center);  // Movimiento
            colum = this._workbookManager.setCellValueHeader(colum, "Movimiento");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 10, ExcelHorizontalAlignment.Center);  // version
            colum = this._workbookManager.setCellValueHeader(colum, "Versión");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // RFC Receptor
            colum = this._workbookManager.setCellValueHeader(colum, "RFC Receptor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 55, ExcelHorizontalAlignment.Left);  // razon social Receptor
            colum = this._workbookManager.setCellValueHeader(colum, "Razón Social Receptor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);  // regimen fiscal receptor
            colum = this._workbookManager.setCellValueHeader(colum, "Régimen Fiscal Receptor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);  // Doimicilio Fiscal Receptor
            colum = this._workbookManager.setCellValueHeader(colum, "Domicilio Fiscal Receptor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);  // Uso del CFDI
            colum = this._workbookManager.setCellValueHeader(colum, "Uso CFDI");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // RFC Emisor
            colum = this._workbookManager.setCellValueHeader(colum, "RFC Emisor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 55, ExcelHorizontalAlignment.Left);  // razon social emisor
            colum = this._workbookManager.setCellValueHeader(colum, "Razón Social Emisor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);  // regimen fiscal emisor
            colum = this._workbookManager.setCellValueHeader(colum, "Régimen Fiscal Emisor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // exportacion
            colum = this._workbookManager.setCellValueHeader(colum, "Exportación");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);  // Pac Certificador
            colum = this._workbookManager.setCellValueHeader(colum, "PACCertificador");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // Estatus
            colum = this._workbookManager.setCellValueHeader(colum, "Estatus");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // tipo
            colum = this._workbookManager.setCellValueHeader(colum, "TIPO");

            // Two adjacent type columns: in createBody column 18 gets the raw TipoComprobante code
            // and column 19 gets its text from CFDIUtil.convertTipoComprobante.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // tipo
            colum = this._workbookManager.setCellValueHeader(colum, "Tipo de Comprobante");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, ExcelHorizontalAlignment.Center);  // serie
            colum = this._workbookManager.setCellValueHeader(colum, "Serie");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // folio
            colum = this._workbookManager.setCellValueHeader(colum, "Folio");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);  // C=lugar expedición
            colum = this._workbookManager.setCellValueHeader(colum, "Lugar Expedición");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, ExcelHorizontalAlignment.Left);  // meetodo de pago
            colum = this._workbookManager.setCellValueHeader(colum, "Método de Pago");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Left);  // Forma de Pago
            colum = this._workbookManager.setCellValueHeader(colum, "Forma de Pago");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 30, ExcelHorizontalAlignment.Center);  // condiciones de Pago
            colum = this._workbookManager.setCellValueHeader(colum, "Condiciones de Pago");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);  // Tipo de Cambio
            colum = this._workbookManager.setCellValueHeader(colum, "Tipo de Cambio");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // Moneda
            colum = this._workbookManager.setCellValueHeader(colum, "Moneda");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 55, ExcelHorizontalAlignment.Left);  // Descripción
            colum = this._workbookManager.setCellValueHeader(colum, "Descripción");

            // From here to Importe, every column except Motivo de Descuento gets number
            // formatting, right-aligned, with a null format argument passed to the manager.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);  // Total Trasladado IVA
            colum = this._workbookManager.setCellValueHeader(colum, "Total Trasladado IVA");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);  // Total Trasladado IEPS
            colum = this._workbookManager.setCellValueHeader(colum, "Total Trasladado IEPS");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);  // Total Retenido IVA
            colum = this._workbookManager.setCellValueHeader(colum, "Total Retenido IVA");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);  // Total Retenido IEPS
            colum = this._workbookManager.setCellValueHeader(colum, "Total Retenido IEPS");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);  // Total Retenido ISR
            colum = this._workbookManager.setCellValueHeader(colum, "Total Retenido ISR");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);  // Total Impuestos Trasladados
            colum = this._workbookManager.setCellValueHeader(colum, "Total Impuestos Trasladados");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right, null);  // Total Impuestos Retenidos
            colum = this._workbookManager.setCellValueHeader(colum, "Total Impuestos Retenidos");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right, null);  // SubTotal
            colum = this._workbookManager.setCellValueHeader(colum, "Subtotal");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Left);  // motivo descuento
            colum = this._workbookManager.setCellValueHeader(colum, "Motivo de Descuento");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right, null);  // descuento
            colum = this._workbookManager.setCellValueHeader(colum, "Descuento");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right, null);  // Total
            colum = this._workbookManager.setCellValueHeader(colum, "Importe");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);  // Fecha Cancelacion
            colum = this._workbookManager.setCellValueHeader(colum, "Cancelación");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, ExcelHorizontalAlignment.Center);  // Mortivo Cancelacion
            colum = this._workbookManager.setCellValueHeader(colum, "Motivo Cancelación");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, ExcelHorizontalAlignment.Center);  // UUID Sustitución
            colum = this._workbookManager.setCellValueHeader(colum, "UUID Sustitución");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 60, ExcelHorizontalAlignment.Center);  // Cancelable
            colum = this._workbookManager.setCellValueHeader(colum, "Cancelable");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, ExcelHorizontalAlignment.Center);  // Esatus Cancelación
            colum = this._workbookManager.setCellValueHeader(colum, "Estatus Cancelación");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // Factura Global
            colum = this._workbookManager.setCellValueHeader(colum, "Factura Global");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, ExcelHorizontalAlignment.Center);  // Periodicidad
            colum = this._workbookManager.setCellValueHeader(colum, "Periodicidad");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, ExcelHorizontalAlignment.Center);  // Meses
            colum = this._workbookManager.setCellValueHeader(colum, "Meses");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, ExcelHorizontalAlignment.Center);  // Año
            colum = this._workbookManager.setCellValueHeader(colum, "Año");

            // These three titles are added only when createBody found legends on at least one
            // invoice. Without them, columns 49 to 51 stay untitled and empty.
            if (_isLeyendasFiscal)
            {
                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 50, ExcelHorizontalAlignment.Center);  // disposicion fiscal
                colum = this._workbookManager.setCellValueHeader(colum, "Disposición fiscal");

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);  // Norma
                colum = this._workbookManager.setCellValueHeader(colum, "Norma");

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 70, ExcelHorizontalAlignment.Center);  // texto leyenda
                colum = this._workbookManager.setCellValueHeader(colum, "Texto leyenda");
            }
        }

        /// <summary>
        /// Writes one worksheet row per invoice. Inside the loop, row counts cells across one
        /// invoice (columns 1 to 48, or 51), while the field fila moves down one sheet row per
        /// invoice.
        /// </summary>
        private void createBody()
        {
            int row = 1;
            // Running number shown in the N° column. It follows the sorted order, not the order
            // the builder supplied.
            int noFila = 1;
            // countLog throttles progress logging; procesados counts invoices already written.
            int countLog = 0;
            int procesados = 0;
            int countTotal;

            // The count is taken before sorting; sorting does not change it.
            countTotal = _body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas total: " + countTotal, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas total: " + countTotal, TipoLog.LOG_CONSOLE);
            // Sorts by Comprobante.Fecha using its default descending ordering, and stores the
            // result as a new list. An empty list skips the loop, leaving fila at 2.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            foreach (ParametrosReporteCompleto item in _body)
            {
                // Resets the cell counter so that each invoice starts again at column 1.
                row = 1;
                // Every item must have a Comprobante with a TimbreFiscal: this line dereferences
                // both directly, and an exception here leaves create through its log-and-rethrow
                // handler.
                string fch = FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);

                //ASIGNAR COLORES AL BG Y FON
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);

                // The N° cell gets white text on the header colour instead of the row tint.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, row, noFila.ToString(), Color.White, RGB_COLOR_HEADER);  // noFila
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.UUID);  // UUID
                row++;
                 _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Fecha);  // FECHA CRETACION
                row++;
                // Column 4 (Fecha Timbrado) normally shows the stamping date. When that comes back
                // as null or empty and FechaCertificado is present, the certificate date is parsed
                // and shown instead. DateTime.Parse throws FormatException on text it cannot read,
                // and create logs and rethrows it.
                if ((fch == "" || fch == null) && item?.Comprobante?.FechaCertificado != null)
                {                   
                    _workbookManager.setCellValueBorder(fila, row, FechaCancelacionUtil.verifcarFechaCancelacionToString(DateTime.Parse(item?.Comprobante?.FechaCertificado)));
                    row++;
                }else
                {
                    _workbookManager.setCellValueBorder(fila, row, fch);
                    row++;
                }
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Movimiento);  // Movimiento
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Version);  // Versión
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Receptor?.RFC);  // RFC RECEPTOR
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Receptor?.Nombre);  // RAZON SOCIAL RECEPTOR
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor?.RegimenFiscalReceptor));  // REGIMEN FISCAL RECEPTOR
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Receptor?.DomicilioFiscalReceptor);  // DOMICILIO FISCAL RECEPTOR
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));  // USO CFDI
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Emisor?.RFC);  // RFC EMISOR
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Emisor?.Nombre);  // RAZON SOCIAL EMISOR
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));  // Régimen fiscal Emisor
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertExportacionUtil(item.Comprobante?.ComprobanteModell?.Exportacion));  // Exportacion
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.PacCertificador);  // PacCertificador
                row++;
                // Column 17 shows the raw status string; the same value chose the row tint and
                // decides which total the invoice joins.
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.Status);  // ESTATUS
                row++;
                _workbookManager.setCellValueBorder(fila, row, item?.Comprobante?.TipoComprobante);  // TIPO DE COMPROBANTE
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante));  // TIPO DE COMPROBANTE
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante.Serie);  // Serie
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante.Folio);  // Folio
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante.LugarExpedicion);  // Lugar expedición
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));  // Método de Pago
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));  // Forma de Pago
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante.CondicionesPago);  // Condiciones de Pago
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante.TipoCambio);  // Tipo de Cambio
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertMoneda(item.Comprobante.Moneda));  // Moneda
                row++;
                // Line breaks in the description are turned into spaces so that the text stays on
                // one line in its cell.
                _workbookManager.setCellValueBorder(fila, row, item?.Comprobante?.Descripcion?.Replace("\n", " "));  // Descripción
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.TotalTrasladadoIVA);  // Total Trasladado IVA
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.TotalTrasladadoIEPS);  // Total Trasladado IEPS
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.TotalRetenidoIVA);  // Total Retenido IVA
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.TotalRetenidoIEPS);  // Total Retenido IEPS
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.TotalRetenidoISR);  // Total Retenido ISR
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.TotalTrasladado);  // Total Impuestos Trasladados
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.TotalRetenidos);  // Total Impuestos Retenidos
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.SubTotal);  // SubTotal
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante?.ComprobanteModell?.MotivoDescuento);  //Motivo de Descuento
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante?.ComprobanteModell?.Descuento);  //Descuento
                row++;
                // Column 39 (Importe) shows the invoice Total, the same amount that totales adds
                // up below.
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante.Total);  // Total
                row++;
                _workbookManager.setCellValueBorder(fila, row, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));  // Fecha Cancelacion
                row++;
                // The four cancellation fields prefer the value on Comprobante and use the one on
                // ComprobanteModell only when the first is null.
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante?.Motivo ?? item.Comprobante?.ComprobanteModell?.Motivo);  // Motivo Cancelacion
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante?.UUIDSutitucion ?? item.Comprobante?.ComprobanteModell?.UUIDSutitucion);  // UUID Sustitución
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante?.Cancelable ?? item.Comprobante?.ComprobanteModell?.Cancelable);  // Cancelable
                row++;
                _workbookManager.setCellValueBorderNumber(fila, row, item.Comprobante?.EstatusCancelacion ?? item.Comprobante?.ComprobanteModell?.EstatusCancelacion);  // Estatus Cancelacion
                row++;

                // Factura Global is "Si" for a 4.0 invoice that has InformacionGlobal and "No" for
                // a 4.0 invoice without it. Any other version gets an empty cell, for example
                // "3.3" with or without InformacionGlobal. Every branch still moves row on by one,
                // so the later columns stay aligned.
                if (item?.Comprobante?.InformacionGlobal != null && item?.Comprobante?.Version == "4.0"){
                    _workbookManager.setCellValueBorder(fila, row, "Si");
                    row++;
                }else if (item?.Comprobante?.InformacionGlobal == null && item?.Comprobante?.Version == "4.0")
                {
                    _workbookManager.setCellValueBorder(fila, row, "No");
                    row++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, row, "");
                    row++;
                }
                // When there is no InformacionGlobal, each of these three receives null, so its
                // column is filled with whatever the converter or the manager makes of null.
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante?.InformacionGlobal?.Periodicidad));  // Factura GLobal -> Periodicidad
                row++;
                _workbookManager.setCellValueBorder(fila, row, CFDIUtil.convertMesesUtil(item.Comprobante?.InformacionGlobal?.Meses));  // Factura Global -> Meses
                row++;
                _workbookManager.setCellValueBorder(fila, row, item.Comprobante?.InformacionGlobal?.Ano);  // Factura Global -> Año
                row++;

                // Legend cells are written only for invoices that have them. One such invoice is
                // enough to switch on the three extra headers, and rows without legends leave
                // columns 49 to 51 blank.
                if (item.Comprobante.LeyendasFiscales != null)
                {
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, row, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());  // Leyenadas Fiscales-> Disposicion Fiscal
                    row++;
                    _workbookManager.setCellValueBorder(fila, row, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());  // Leyenadas Fiscales-> Norma
                    row++;
                    _workbookManager.setCellValueBorder(fila, row, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());  // Leyenadas Fiscales-> TextoLeyenda
                    row++;
                }        
                // Status must not be null here, since totales calls ToLower on it.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                fila++;
                noFila++;

                // Progress is logged about every fifty invoices. Because countLog is checked before
                // it is incremented, the first log comes at the 52nd invoice, then every 51 after
                // that.
                if (countLog > 50)
                {
                    // procesados is logged before it is incremented, so the first message shows 51
                    // while 52 rows have been written.
                    LoggerService.LogInfo("Total: " + procesados + " - " + countTotal, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Total: " + procesados + " - " + countTotal, TipoLog.LOG_CONSOLE);
                    countLog = 0;
                }
                countLog++;
                procesados++;
            }

        }

        private void totales(string status, string tipoComprobante, double importe)
        {
            if((status.ToLower() == "vigente" || status.ToLower() == "sin_estatus"))
            {
                if(tipoComprobante == "I")
                {
                    _totalIngresos = _totalIngresos + importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalEgresos = _totalEgresos + importe;
                }
                if (tipoComprobante == "T")
                {
                    _totalTraslados = _totalTraslados + importe;
                }
                if (tipoComprobante == "N")
                {
                    _totalNominas = _totalNominas + importe;
                }
            }
            else if(status.ToLower() == "cancelado")
            {
                _totalCancelados = _totalCancelados + importe;
            }
            _totalFinal = _totalIngresos  - _totalEgresos- _totalNominas;
        }

        /// <summary>
        /// Here colu is the sheet row and column the label column: labels go in column 3 and
        /// amounts in column 4. With three invoices, the data sits in rows 2 to 4 and filaa is 5.
        /// The block therefore starts at row 7, after two blank rows, and its six lines fill rows 7
        /// to 12. With no invoices, the block starts at row 4 and every amount is 0.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            int colu = filaa + 2;
            int column = 3;
            Color color = Color.FromArgb(226, 219, 218);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(colu, column, "TOTAL INGRESOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(colu, 4, _totalIngresos, Color.Black, color, null);
            colu++;
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(colu, column, "TOTAL EGRESOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(colu, 4, _totalEgresos, Color.Black, color, null);
            colu++;
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(colu, column, "TOTAL NOMINAS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(colu, 4, _totalNominas, Color.Black, color, null);
            colu++;
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(colu, column, "TOTAL TRASLADOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(colu, 4, _totalTraslados, Color.Black, color, null);
            colu++;
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(colu, column, "TOTAL CANCELADOS :", Color.Black, color);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(colu, 4, _totalCancelados, Color.Black, color, null);
            colu++;
            // The TOTAL FINAL line uses a different fill from the other five, on both its label
            // and its amount.
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(colu, column, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(colu, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            colu++;
        }

        /// <summary>
        /// Applies a solid fill in the colour that XColorExcelPackageUtils picks for this status
        /// and type pair to the whole sheet row. createBody calls it before writing the row's
        /// cells.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            this._workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }
        /// <summary>
        /// Releases the workbook manager, which owns the package; nothing shown guards against
        /// using this report afterwards.
        /// </summary>
        public void Dispose()=>_workbookManager.Dispose();


        /// <summary>
        /// Save failures are logged to file and rethrown, so the caller learns that the file was
        /// not written.
        /// </summary>
        public IReporter save(string path)
        {
            try 
            {
                this._workbookManager.save(path);
                // Logged only after save returns, so this message means the write completed.
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 3.2, 3.3 y 4.0| " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }
    }
}
