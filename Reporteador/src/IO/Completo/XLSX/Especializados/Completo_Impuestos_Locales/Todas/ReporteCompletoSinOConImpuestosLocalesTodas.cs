/*
 * Builds an EPPlus worksheet of CFDI comprobantes with one row per entry and one column per local
 * transferred and withheld tax header taken from the data. Below the rows it adds a grand-total
 * row and a summary of income, expense, payroll, cancelled and net amounts, both in original
 * currency and in pesos. create drives a fixed sequence. createBody sorts the entries, builds the
 * local tax header lists, writes the rows and accumulates totals in fields and in an
 * OperacionesFinal. creteHeaders then writes the titles from those lists, and importesTotalesFinal
 * and importeGlobal use the row counter fila left past the last data row. Every write goes through
 * the IReporteadorEPPlus manager, which save writes to disk and Dispose releases.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Impuestos_locales;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.Todas
{
    /// <summary>
    /// Per-report state lives in fields: current row, header lists, running totals and the Subtotal
    /// column. create resets none of them, so one instance builds one sheet.
    /// </summary>
    public class ReporteCompletoSinOConImpuestosLocalesTodas : IReporteCompleto, IReporter, IDisposable
    {

        /// <summary>
        /// Every cell, style and save call goes through this manager, and Dispose disposes it even
        /// when it was injected through the constructor.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Filled by createBody. creteHeaders and bodyRetenidos both iterate this list in the same
        /// order, which is what keeps each withheld amount under its own header.
        /// </summary>
        public List<ImpuestoLocalRetenidoModel> ImpuestoLocalRetenidoModelEncabezados { get; set; }
        public List<ImpuestoLocalTrasladadoModel> ImpuestoLocalTrasladadoModelEncabezados { get; set; }
        /// <summary>
        /// Entries to report. createBody replaces it with a copy ordered by Comprobante.Fecha.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// Header counts for the withheld and transferred local tax blocks. When a comprobante has
        /// no matching list, this many zero cells are written so later columns stay aligned.
        /// </summary>
        private int countMaxRetenidos = 0;
        private int countMaxTraslados = 0;
        /// <summary>
        /// Sums subtotal, discount and total, in original currency and in pesos, across all rows.
        /// importeGlobal reads the global values once the body is done.
        /// </summary>
        OperacionesFinal _operacionesFinal;
        private int _numeroColumnaTraslados = 0;
        /// <summary>
        /// With no manager passed, an ExcelPackageManager is created, so callers can inject a
        /// different IReporteadorEPPlus.
        /// </summary>
        public ReporteCompletoSinOConImpuestosLocalesTodas(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }



        #region variables interacambiables para hacer cantidad de impuestos dinamico
        public List<string> _headers{get;}

        /// <summary>
        /// Running totals over each comprobante's own Total, filled by totales. Cancelled amounts
        /// are kept apart and do not enter _totalFinal.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;

        /// <summary>
        /// The same totals, built by totalesPesos from each row's peso-converted total.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;
        /// <summary>
        /// Next sheet row to write. It starts at 2 because row 1 is the header band. After
        /// createBody it points one past the last data row, where the grand-total row goes and from
        /// which the summary block is offset.
        /// </summary>
        private int fila = 2;

        #endregion
        /// <summary>
        /// Dark fill used for the header row and for the row-number cell in column 1 of every data
        /// row.
        /// </summary>
        Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// This builds the whole sheet from the builder's full-report parameters. Any exception is
        /// logged and rethrown, so the caller does not go on to save a partly written sheet.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Kept in a field because createBody reorders it and Dispose releases it.
                _body = body.ParametrosReporteCompleto;

                // init receives the sheet title and runs before any getWorksheet call below.
                _workbookManager.init("Reporte completo de todas las versiones");
                LoggerService.LogInfo("Iniciando el reporte completo todas las versiones", TipoLog.LOG_INFO, null);

                // Styles the whole first row as the header band: solid fill in RGB_COLOR_HEADER
                // and white 12-point font. Data rows from row 2 get their own fill from BGColor.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;


                // The body must be written before the headers. createBody fills the local tax
                // header lists and the leyendas flag that creteHeaders reads; with the lists still
                // null, its foreach would throw NullReferenceException.
                createBody();
                creteHeaders();
                // Both totals writers receive fila as left by the body loop, the first row past
                // the data. For example, 10 entries leave fila at 12.
                importesTotalesFinal(fila);
                importeGlobal(fila);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte completo todas las versiones | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }


            return this;
        }

        /// <summary>
        /// Set by createBody when any comprobante carries LeyendasFiscales. creteHeaders then adds
        /// the three leyenda headers, another reason headers come after the body.
        /// </summary>
        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// Writes the titles left to right. Each step passes a width value and an alignment (and,
        /// for amounts, a number format) for the column, then setCellValueHeader writes the title
        /// and returns the column the next step uses. The order must match the cell order in
        /// createBody; moving one header without its body cell shifts every later column.
        /// </summary>
        private void creteHeaders()
        {

            int colum = 1;
            // Column 1 holds the row counter. Its format call also passes a white font color,
            // matching the white counter text each data row gets on the dark fill.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(colum, 5, ExcelHorizontalAlignment.Left, Color.White);//N°

            colum = _workbookManager.setCellValueHeader(colum, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);//UUID
            colum = _workbookManager.setCellValueHeader(colum, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);//Fecha Emisión
            colum = _workbookManager.setCellValueHeader(colum, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);//Fecha Timbrado
            colum = _workbookManager.setCellValueHeader(colum, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//Movimiento
            colum = _workbookManager.setCellValueHeader(colum, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);//Versión
            colum = _workbookManager.setCellValueHeader(colum, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//RFC Receptor
            colum = _workbookManager.setCellValueHeader(colum, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);//Razón Social Receptor
            colum = _workbookManager.setCellValueHeader(colum, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//RFC Emisor
            colum = _workbookManager.setCellValueHeader(colum, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);//Razón Social Emisor
            colum = _workbookManager.setCellValueHeader(colum, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Center);//Régimen Fiscal
            colum = _workbookManager.setCellValueHeader(colum, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//PACCertificador
            colum = _workbookManager.setCellValueHeader(colum, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);//Estatus
            colum = _workbookManager.setCellValueHeader(colum, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);//Tipo de Comprobante
            colum = _workbookManager.setCellValueHeader(colum, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, ExcelHorizontalAlignment.Center);//Serie
            colum = _workbookManager.setCellValueHeader(colum, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);//Folio
            colum = _workbookManager.setCellValueHeader(colum, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//Lugar Expedición
            colum = _workbookManager.setCellValueHeader(colum, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, ExcelHorizontalAlignment.Center);//Método de Pago
            colum = _workbookManager.setCellValueHeader(colum, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, ExcelHorizontalAlignment.Center);//Forma de Pago
            colum = _workbookManager.setCellValueHeader(colum, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 30, ExcelHorizontalAlignment.Center);//Condiciones de Pago
            colum = _workbookManager.setCellValueHeader(colum, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//Tipo de Cambio
            colum = _workbookManager.setCellValueHeader(colum, "Tipo de Cambio");                  
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);//Moneda
            colum = _workbookManager.setCellValueHeader(colum, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//Uso CFDI
            colum = _workbookManager.setCellValueHeader(colum, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, ExcelHorizontalAlignment.Left);//Descripción
            colum = _workbookManager.setCellValueHeader(colum, "Descripción");


            // Columns 25 to 31 hold the comprobante's own tax totals, in the same order createBody
            // writes them with setCellValueBorderNumber.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);//Total Trasladado IVA
            colum = _workbookManager.setCellValueHeader(colum, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);//Total Trasladado IEPS
            colum = _workbookManager.setCellValueHeader(colum, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);//Total Retenido IVA
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);//Total Retenido IEPS
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);//Total Retenido ISR
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Impuestos Retenidos");

            // One header per transferred local tax, starting at column 32, in list order.
            // bodyTraslados walks the same list, so each amount lands under its header.
            foreach (ImpuestoLocalTrasladadoModel item in ImpuestoLocalTrasladadoModelEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 45, ExcelHorizontalAlignment.Right);
                colum = _workbookManager.setCellValueHeaderBorderColor(colum, $"{item.Impuesto} - Local Traslado", Color.DarkOrange);
            }
            // This total column follows the per-tax columns even when the list is empty, matching
            // the cell createBody always writes right after bodyTraslados.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 34, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeaderBorderColor(colum, $"Total Impuesto Local Trasladado", Color.Black);


            // Withheld local tax headers follow the transferred block, again in the list order
            // that bodyRetenidos uses.
            foreach (ImpuestoLocalRetenidoModel item in ImpuestoLocalRetenidoModelEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 45, ExcelHorizontalAlignment.Right);
                colum = _workbookManager.setCellValueHeaderBorderColor(colum, $"{item.Impuesto} - Local Retenido", Color.DarkViolet);
            }
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 30, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeaderBorderColor(colum, $"Total Impuesto Local Retenido", Color.Black);

            // Subtotal through Fecha Cancelación mirror the tail of each body row. importeGlobal
            // depends on this fixed spacing from Subtotal: Descuento +1, Importe +2, Subtotal
            // Pesos +5, Descuento Pesos +6, Total Pesos +7.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right);//Subtotal
            colum = _workbookManager.setCellValueHeader(colum, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);//Moneda
            colum = _workbookManager.setCellValueHeader(colum, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, ExcelHorizontalAlignment.Center);//Tipo de Cambio
            colum = _workbookManager.setCellValueHeader(colum, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 30, ExcelHorizontalAlignment.Center);//Fecha Cancelación
            colum = _workbookManager.setCellValueHeader(colum, "Fecha Cancelación");

            // Leyenda headers appear only if at least one row had LeyendasFiscales. Rows without
            // them leave those three cells empty.
            if(_isLeyendasFiscal)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 50, ExcelHorizontalAlignment.Center);
                colum = _workbookManager.setCellValueHeader(colum, "Disposición fiscal");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, ExcelHorizontalAlignment.Center);
                colum = _workbookManager.setCellValueHeader(colum, "Norma");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 70, ExcelHorizontalAlignment.Center);
                colum = _workbookManager.setCellValueHeader(colum, "Texto leyenda");
            }

        }


        /// <summary>
        /// Orders the entries and derives the local tax header lists, then writes one row per entry
        /// at fila, feeding OperacionesFinal and the status totals as it goes. Positions come from
        /// a running columna, so the widths of the two local tax blocks decide where Subtotal
        /// lands.
        /// </summary>
        private void createBody()
        {

            // contadorBitacora is the visible row number in column 1. contador and totalFilas only
            // drive progress logging.
            int contadorBitacora = 1;
            int contador = 0;
            int total = 0;
            int totalFilas = 0;
            total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas las versiones, total: " + total.ToString(), TipoLog.LOG_INFO, null);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas las versiones, total: " + total.ToString(), TipoLog.LOG_INFO, null);

            // Rows are ordered by emission date. Comprobante is dereferenced here and in the loop
            // without null checks, so every entry needs one.
            _body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();

            // Only entries whose local tax model has a non-empty IdGuidComprobante feed the header
            // lists. The ?. chain skips null entries and null models instead of throwing.
            List<ParametrosReporteCompleto> used = _body.Where(x => !string.IsNullOrEmpty(x?.Comprobante?.ImpuestoLocalModel?.IdGuidComprobante)).ToList();

            ImpuestoLocalRetenidoModelEncabezados = ReporteImpuestoLocalUtil.getListEncabezadoImpuestoLocalRetenidoModelModel(used);
            ImpuestoLocalTrasladadoModelEncabezados = ReporteImpuestoLocalUtil.getListEncabezadoImpuestoLocalTrasladadoModel(used);
            // These counts equal the width of each row's local tax blocks, because every path in
            // bodyTraslados and bodyRetenidos advances columna by exactly the header count.
            countMaxRetenidos = ImpuestoLocalRetenidoModelEncabezados.Count();
            countMaxTraslados = ImpuestoLocalTrasladadoModelEncabezados.Count();

            int totalImpuestosLocales = countMaxRetenidos + countMaxTraslados;

            foreach (ParametrosReporteCompleto body in _body)
            {
                double subTotalePesos = 0;
                double descuentoPesos = 0;
                double importe = 0;

                // The three peso amounts use the comprobante's Moneda and TipoCambio. They fill
                // the pesos columns and are passed to OperacionesFinal and totalesPesos.
                subTotalePesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Descuento);
                importe = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Total);



                int columna = 1;
                // The whole row is first filled with a status/type color. The counter cell in
                // column 1 is then written with its own white-on-dark colors, which override that
                // fill.
                this.BGColor(fila, body.Comprobante?.Status, body.Comprobante?.TipoComprobante);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, $"{contadorBitacora}", Color.White, RGB_COLOR_HEADER);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.UUID}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(body.Comprobante?.Fecha));
                columna++;
                // Fecha Timbrado reads TimbreFiscal without ?., so an entry with no TimbreFiscal
                // throws here and create logs and rethrows.
                _workbookManager.setCellValueBorder(fila, columna, $"{FechaCancelacionUtil.verifcarFechaCancelacionToString(body.Comprobante.TimbreFiscal.FechaTimbrado)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Movimiento}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Version}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Receptor?.RFC}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Receptor?.Nombre}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Emisor?.RFC}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Emisor?.Nombre}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{CFDIUtil.convertRegimenFiscalUtil(body.Comprobante?.Emisor?.RegimenFiscal)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.PacCertificador}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Status}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{CFDIUtil.convertTipoComprobante(body?.Comprobante?.TipoComprobante)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Serie}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Folio}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.LugarExpedicion}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{CFDIUtil.convertMetodoPago(body?.Comprobante?.MetodoPago)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{CFDIUtil.convertFormaPagoUtil(body?.Comprobante?.FormaPago)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body?.Comprobante?.CondicionesPago}");
                columna++;
                // TipoCambio is passed as its raw value, not interpolated into a string like most
                // text cells.
                _workbookManager.setCellValueBorder(fila, columna, body?.Comprobante.TipoCambio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{CFDIUtil.convertMoneda(body?.Comprobante?.Moneda)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{CFDIUtil.convertUsoCFDIUtil(body.Comprobante?.Receptor?.UsoCFDI)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, $"{body.Comprobante?.Descripcion}");
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalTrasladadoIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalTrasladadoIEPS);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidoIVA);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidoIEPS);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidoISR);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalTrasladado);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidos);
                columna++;
                // bodyTraslados writes the per-tax amounts from column 32 and returns the next
                // free column, which takes the comprobante's total local transferred amount. When
                // there is no local tax model, the ?. chain passes null for that total.
                columna = bodyTraslados(body.Comprobante, columna, fila);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, body.Comprobante?.ImpuestoLocalModel?.TotalImpuestosTrasladados, Color.Black, Color.White);
                columna++;
                // Same pattern for withheld local taxes, directly after the transferred total
                // column.
                columna = bodyRetenidos(body.Comprobante, columna, fila);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, body.Comprobante?.ImpuestoLocalModel?.TotalImmpuestosRetenidos, Color.Black, Color.White);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.SubTotal);
                // Recorded on every row, always with the same value, because the columns before it
                // depend only on the header counts. It stays 0 when there are no entries.
                _columnaSubTotal = columna;
                columna++;
                _operacionesFinal.addSubtotal(body.Comprobante.SubTotal);
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante?.ComprobanteModell?.Descuento);
                columna++;
                _operacionesFinal.addDescuento(body.Comprobante?.ComprobanteModell?.Descuento);
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.Total);
                columna++;
                _operacionesFinal.addImporteTotal(body.Comprobante.Total);
                _workbookManager.setCellValueBorder(fila, columna, $"{CFDIUtil.convertMoneda(body?.Comprobante?.Moneda)}");
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, body?.Comprobante.TipoCambio);
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, subTotalePesos);
                columna++;
                _operacionesFinal.addSubtotalPesos(subTotalePesos);
                _workbookManager.setCellValueBorderNumber(fila, columna, descuentoPesos);
                columna++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);
                _workbookManager.setCellValueBorderNumber(fila, columna, importe);
                columna++;
                _operacionesFinal.addImporteTotalPesos(importe);
                _workbookManager.setCellValueBorder(fila, columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(body?.Comprobante?.FechaCancelacion));
                columna++;

                // Any row with leyendas sets the flag for the header pass and writes three
                // concatenated text cells after Fecha Cancelación.
                if(body.Comprobante.LeyendasFiscales != null)
                {
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, columna, body.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    columna++;
                    _workbookManager.setCellValueBorder(fila, columna, body.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    columna++;
                    _workbookManager.setCellValueBorder(fila, columna, body.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    columna++;
                }

                // totales works on Total in original currency, while totalesPesos works on the
                // peso-converted importe, so the two summary columns follow the same rules.
                totales(body.Comprobante.Status, body.Comprobante.TipoComprobante, body.Comprobante.Total);
                totalesPesos(body.Comprobante.Status, body.Comprobante.TipoComprobante, importe);


                fila++;
                contadorBitacora++;

                // contador is checked before it is incremented. The first log comes on the 52nd
                // row, then one every 51 rows, reporting rows finished before the current one
                // against the total.
                if (contador > 50)
                {
                    LoggerService.LogInfo("total: " + totalFilas.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO, null);
                    LoggerService.LogInfo("total: " + totalFilas.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO, null);
                    contador = 0;
                }
                contador++;
                totalFilas++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo de todas las versiones", TipoLog.LOG_INFO, null);
            LoggerService.LogInfo("Se termino de generar el reporte completo de todas las versiones", TipoLog.LOG_INFO, null);
        }

        /// <summary>
        /// Writes one cell per transferred local tax header for this comprobante and returns the
        /// column after them. With a model, a traslado list and headers, each header gets the
        /// summed Importe of the comprobante's traslados with that Impuesto name; otherwise
        /// countMaxTraslados zero cells are written. Every path advances by the header count, which
        /// keeps later columns aligned.
        /// </summary>
        private int bodyTraslados(ComprobanteModel comprobante, int columna, int fila)
        {
            int maxtraslados = 0;
            IEnumerable<Common.src.Model.Impuestos_locales.ImpuestoLocalTrasladadoModel> cost = null;
            try
            {
                if (comprobante?.ImpuestoLocalModel != null)
                {
                    if (comprobante?.ImpuestoLocalModel?.ImpuestoLocalTraslados != null)
                    {
                        if (ImpuestoLocalTrasladadoModelEncabezados?.Count() > 0)
                        {
                            maxtraslados = comprobante.ImpuestoLocalModel.ImpuestoLocalTraslados.Count();
                            foreach (ImpuestoLocalTrasladadoModel traslado in ImpuestoLocalTrasladadoModelEncabezados)
                            {

                                // Matching uses string equality on Impuesto. Where yields an empty
                                // sequence rather than null, so each header writes exactly one
                                // cell. Example: headers A and B with traslados A 10 and A 5.5
                                // write 15.5, then 0.
                                cost = comprobante?.ImpuestoLocalModel?.ImpuestoLocalTraslados.Where(item => item.Impuesto == traslado?.Impuesto);
                                if (cost != null)
                                {

                                    double totalImporte = 0;
                                    foreach (ImpuestoLocalTrasladadoModel costs in cost)
                                    {
                                        totalImporte += costs.Importe;
                                    }
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, totalImporte, Color.Black, Color.White);
                                    columna++;
                                    _numeroColumnaTraslados = columna;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A model without a traslado list still gets a zero under each header.
                        if(countMaxTraslados!=0)
                        {
                            for (int i = 0; i < countMaxTraslados; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.White);
                                columna++;
                            }
                        }                        
                    }
                }
                else
                {
                    // With no local tax model at all, the block is padded with the same zeros.
                    if(countMaxTraslados!=0)
                    {
                        for (int i = 0; i < countMaxTraslados; i++)
                        {
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.White);
                            columna++;
                        }
                    }                    
                }
            }
            catch (Exception)
            {
                throw;
            }
            return columna;
        }

        /// <summary>
        /// Mirrors bodyTraslados for withheld local taxes, using
        /// ImpuestoLocalRetenidoModelEncabezados and countMaxRetenidos. The same
        /// one-cell-per-header rule keeps the block as wide as its headers.
        /// </summary>
        private int bodyRetenidos(ComprobanteModel comprobante, int columna, int fila)
        {
            //imp locale retenidos
            int maxRetenidos = 0;
            IEnumerable<Common.src.Model.Impuestos_locales.ImpuestoLocalRetenidoModel> cost = null;
            try
            {
                if (comprobante?.ImpuestoLocalModel != null)
                {
                    if (comprobante?.ImpuestoLocalModel?.ImpuestoLocalRetenidos != null)
                    {
                        if (ImpuestoLocalRetenidoModelEncabezados?.Count() > 0)
                        {
                            maxRetenidos = comprobante.ImpuestoLocalModel.ImpuestoLocalRetenidos.Count();
                            foreach (ImpuestoLocalRetenidoModel retenido in ImpuestoLocalRetenidoModelEncabezados)
                            {

                                // Amounts are summed per Impuesto name, so repeated entries for
                                // one tax collapse into a single cell.
                                cost = comprobante?.ImpuestoLocalModel?.ImpuestoLocalRetenidos.Where(item => item.Impuesto == retenido?.Impuesto);
                                if (cost != null)
                                {

                                    double totalImporte = 0;
                                    foreach (ImpuestoLocalRetenidoModel costs in cost)
                                    {
                                        totalImporte += costs.Importe;
                                    }
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, totalImporte, Color.Black, Color.White);
                                    columna++;
                                    _numeroColumnaTraslados = columna;
                                }
                            }
                        }
                    }
                    else
                    {
                        if(countMaxRetenidos !=0)
                        {
                            for (int i = 0; i < countMaxRetenidos; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.White);
                                columna++;
                            }
                        }
                        
                    }
                }
                else
                {
                    if(countMaxRetenidos !=0)
                    {
                        for (int i = 0; i < countMaxRetenidos; i++)
                        {
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.White);
                            columna++;
                        }

                    }
                    
                }
            }
            catch (Exception)
            {
                throw;
            }
            return columna;
        }

        /// <summary>
        /// Adds one row's amount to the income, expense, payroll or cancelled total and recomputes
        /// the net total.
        /// </summary>
        private void totales(string status, string tipoComprobante,double importe)
        {
            // status must not be null, because ToLower on null throws. Lowercasing makes the
            // status match case-insensitive; tipoComprobante is matched as is.
            status = status.ToLower();

            // Vigente, sin_estatus and empty status count by type. Cancelado counts as cancelled
            // whatever the type. Any other status adds nothing.
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {

                // Only I, E and N are summed. Any other type code, or null, falls to default and
                // is ignored.
                switch (tipoComprobante)
                {
                    case "I":
                        _totalIngresos += importe;
                        break;
                    case "E":
                        _totalEgresos += importe;
                        break;
                    case "N":
                        _totalNominas += importe;
                        break;
                    default:
                        break;
                }
                
            }
            else if (status == "cancelado")
            {
                _totalCancelados += importe;
            }
            // Recomputed on each call as ingresos minus egresos minus nóminas. For example, I
            // 1000, E 200 and N 300 give 500; cancelled amounts never enter it.
            _totalFinal = (_totalIngresos - _totalEgresos -_totalNominas);
        }

        /// <summary>
        /// Same rules as totales, applied to the peso-converted total of the row.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante,double importe)
        {
            status = status.ToLower();

            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                switch (tipoComprobante)
                {
                    case "I":
                        _totalPesosIngresos += importe;
                        break;
                    case "E":
                        _totalPesosEgresos += importe;
                        break;
                    case "N":
                        _totalPesosNominas += importe;
                        break;
                    default:
                        break;
                }
                
            }
            else if (status == "cancelado")
            {
                _totalPesosCancelados += importe;
            }
            // Net pesos, derived the same way as _totalFinal from the three peso totals.
            _totalPesosFinal = (_totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas);
        }

        /// <summary>
        /// Writes a five-row summary starting four rows below filaa. Labels go in column 3 with
        /// values in column 4; pesos labels go in column 6 with values in column 7. With 10 entries
        /// filaa is 12, so the block fills rows 16 to 20, leaving rows 13 to 15 free below the
        /// grand-total row.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            int fila1 = filaa + 4;
            int columna = 3;
            int columnaPesos = 6;
            Color color = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columna, "TOTAL INGRESOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, 4, _totalIngresos, Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columnaPesos, "TOTAL INGRESOS PESOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, columnaPesos + 1, _totalPesosIngresos, Color.Black, color);
            fila1 = fila1 + 1;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columna, "TOTAL EGRESOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, 4, _totalEgresos, Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columnaPesos, "TOTAL EGRESOS PESOS:", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, columnaPesos + 1, _totalPesosEgresos, Color.Black, color);
            fila1 = fila1 + 1;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columna, "TOTAL NOMINAS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, 4, _totalNominas, Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columnaPesos, "TOTAL NOMINAS PESOS:", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, columnaPesos + 1, _totalPesosNominas, Color.Black, color);
            fila1 = fila1 + 1;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columna, "TOTAL CANCELADOS :", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, 4, _totalCancelados, Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columnaPesos, "TOTAL CANCELADOS PESOS:", Color.Black, color);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, columnaPesos + 1, _totalPesosCancelados, Color.Black, color);
            fila1 = fila1 + 1;

            // TOTAL FINAL gets its own fill to set it apart from the four rows above.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columna, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila1, columnaPesos, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila1, columnaPesos + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));
            fila1 = fila1 + 1;

        }

        /// <summary>
        /// Fills the entire sheet row with the color XColorExcelPackageUtils picks for the status
        /// and type. Cells written later with their own background, such as the row counter,
        /// override it.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);

        }

        /// <summary>
        /// This writes the workbook to path. Failures are logged and rethrown, so the caller learns
        /// that the file was not written; on success the same instance is returned for chaining.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line follows the save call, so it only appears when writing succeeded.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO, null);
            }
            catch (Exception e)
            {

                LoggerService.LogError("Error en guardar el reporte Completo de todas las versiones | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Writes the grand-total row at fila, the first row after the data, under the Subtotal to
        /// Total Pesos columns. Call order matters: the first three methods each advance
        /// _columnaSubTotal by one, and the pesos methods add fixed offsets to the advanced value.
        /// Example: Subtotal in column 37 puts the three totals in 37 to 39 and the pesos totals in
        /// 42 to 44, skipping Moneda and Tipo de Cambio.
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
        /// Column of Subtotal, set while writing rows. importeGlobal moves it forward, so after
        /// create it points at the Moneda column.
        /// </summary>
        private int _columnaSubTotal = 0;
        /// <summary>
        /// Writes SubtotalGlobal white on black in the Subtotal column, then advances the field by
        /// one.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, _columnaSubTotal, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
            _columnaSubTotal = _columnaSubTotal + 1;
        }
        private void importeGlobalDescuento(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);

            // Now one past Subtotal, so DescuentoGlobal lands under Descuento.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, _columnaSubTotal, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
            _columnaSubTotal = _columnaSubTotal + 1;
        }
        private void importeGlobalImporte(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);

            // Two past Subtotal, under Importe; after this the field sits on the Moneda column.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, _columnaSubTotal, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
            _columnaSubTotal = _columnaSubTotal + 1;
        }

        private void importeGlobalSubTotalPesos(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);

            // From the Moneda column at S+3, +2 reaches Subtotal Pesos at S+5. The offset only
            // holds if the three methods above have already run.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, _columnaSubTotal + 2, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }
        private void importeGlobalDescuentoPesos(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);

            // S+3 plus 3 reaches Descuento Pesos at S+6.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, _columnaSubTotal + 3, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);

        }
        private void importeGlobalImportePesos(int filaa)
        {
            Color color = Color.FromArgb(226, 219, 218);

            // S+3 plus 4 reaches Total Pesos at S+7.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, _columnaSubTotal + 4, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Drops the body reference and disposes the workbook manager, then waits for finalizers
        /// and forces a generation 2 collection. It dereferences _body, so it expects create to
        /// have run; with _body still null, ToList throws ArgumentNullException before the manager
        /// is disposed.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
