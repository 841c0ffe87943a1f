/*
 * Builds one Excel worksheet that lists invoices one per row, adds their subtotal, discount and
 * total converted to pesos, colours each row by status or type, and ends with a block of peso
 * totals. create stores the input list, styles row 1, then runs createBody, creteHeaders and
 * importesTotalesFinal in that order; save writes the workbook and Dispose releases it. createBody
 * fills the instance state the later steps read: fila, the running totals through totales, and the
 * legend flag. None of this state is reset, so a second create on one instance would write below
 * the first rows and add onto the earlier totals.
 */
using Common.src.Enum;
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
using Color = System.Drawing.Color;
using CFDIUtil = Common.src.Utilerias.CFDI.CFDIUtil;
using Common.src.Utilerias;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoConversionDolarPeso;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoConversionDolarPeso.Todas
{
    /// <summary>
    /// Implements IReporteCompleto; create hands back this same instance as IReporter, so save can
    /// be called on its result.
    /// </summary>
    public class ReporteCompletoEspecializadoDolarPeso : IReporteCompleto
    {
        /// <summary>
        /// Every worksheet write goes through this manager, and Dispose disposes it even when the
        /// caller supplied it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Set from the builder in create, then replaced in createBody by a copy sorted newest
        /// first.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        public List<string> _headers { get; }
        /// <summary>
        /// Stays false until createBody meets an invoice whose LeyendasFiscales is not null;
        /// creteHeaders reads it only afterwards.
        /// </summary>
        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// Running peso totals filled by totales one invoice at a time and printed by
        /// importesTotalesFinal; each starts at 0, so an empty list prints zeros.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalTraslados = 0;
        private double _totalCancelados = 0;
        /// <summary>
        /// Recomputed after every invoice from the income, expense and payroll sums, so once the
        /// loop ends it covers all rows.
        /// </summary>
        private double _totalFinal = 0;
        private double _totalNominas = 0;
        /// <summary>
        /// Next sheet row to write; row 1 holds the headers, so data starts at 2, and after n
        /// invoices fila is n + 2.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Shared by the header row fill and the numbering cell at the start of each data row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// A workbook manager can be passed in; when none is given, a new ExcelPackageManager is
        /// used.
        /// </summary>
        public ReporteCompletoEspecializadoDolarPeso(IReporteadorEPPlus workBookManager = null)
        {
            // A null argument falls back to a new ExcelPackageManager, which Dispose then releases
            // like an injected one.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }
        /// <summary>
        /// Builds the whole sheet through the workbook manager. Any exception is logged with its
        /// message and rethrown, and rows already written stay in the manager.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the reference is kept; a null list makes the Count call in createBody
                // throw, which the handler below logs and rethrows.
                this._body = body.ParametrosReporteCompleto;
                // init comes first; every later step, including the row styling below, goes
                // through getWorksheet on this same manager.
                _workbookManager.init("Reporte Completo Especializado Conversion Dolar Peso");
                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte completo Especializado Conversion Dolar Peso", TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte completo Especializado Conversion Dolar Peso", TipoLog.LOG_INFO);
                // Obtén la fila de encabezado y establece el estilo
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                // Row(1) styling covers the whole sheet row, so the dark fill and the white
                // 12-point font reach every column, not only the ones that get a title.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);

                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White); // Establece el color de fuente en blanco
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The body is written before the headers because the header pass needs
                // _isLeyendasFiscal, which only the body pass can set when some invoice carries
                // fiscal legends; swapping these calls would drop the three legend headers.
                this.createBody();
                this.creteHeaders();
                // fila has advanced past the last data row here, so the totals block starts two
                // rows below the data; with 10 invoices fila is 12 and the first total lands on
                // row 14.
                this.importesTotalesFinal(fila);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en el reporte completo Especializado Conversion Dolar Peso | " + e.Message, TipoLog.LOG_INFO);
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the real failure after it has been logged.
                throw;
            }
            // Returning the instance lets the caller call save(path) directly on the result.
            return this;
        }
        /// <summary>
        /// Writes one title per body column, 51 fixed columns plus 3 when legends were found.
        /// Before each title, a call sets that column's width and alignment and, for the amount
        /// columns, a number format.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;

            // Each column's width and alignment is set before its header is written, using the
            // column index that the header call then moves past.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, System.Drawing.Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 10, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 55, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Domicilio Fiscal Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 55, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Exportación");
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
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");
            // Descripción is wide and left-aligned; from the next column through Subtotal every
            // column uses the number-format variant with right alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 55, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            // Motivo de Descuento is formatted as plain text even though it sits between two
            // amount columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Motivo de Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            // The column titled Importe is where createBody writes the invoice Total in its
            // original currency.
            col = _workbookManager.setCellValueHeader(col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");
            // Tipo de Cambio gets no number format, and createBody writes the rate with the plain
            // text writer.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            // The three peso columns that follow hold the converted subtotal, discount and total,
            // in that order.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Pesos");
            // Cancellation columns follow; createBody fills the four after Fecha Cancelación from
            // the invoice or, when that value is null, from ComprobanteModell.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Motivo Cancelación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "UUID Sustitución");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 60, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Cancelable");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Estatus Cancelación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Factura Global");
            // The global-invoice block has a Si/No/empty flag, then the periodicity, months and
            // year taken from InformacionGlobal.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Periodicidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Meses");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Año");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            // The order of headers here has to match the order of cells written in createBody, one
            // header per cell, or the values land under the wrong titles.
            col = _workbookManager.setCellValueHeader(col, "Lista Negra");
            // With the flag set the sheet has 54 titled columns; without it, column 51 (Lista
            // Negra) is the last.
            if (_isLeyendasFiscal)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Disposición fiscal");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Norma");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 70, ExcelHorizontalAlignment.Center);
                col = _workbookManager.setCellValueHeader(col, "Texto leyenda");
            }
        }
        /// <summary>
        /// Writes one row per invoice, newest first. For each row it converts the amounts, colours
        /// the row, writes the cells and updates the totals before moving fila on. An exception
        /// inside the loop keeps the rows already written and propagates to create.
        /// </summary>
        private void createBody()
        {
            // filaCreate is the visible row number starting at 1, while fila is the sheet row
            // starting at 2 below the header.
            int filaCreate = 1;
            // Counters used only for progress logging: rows since the last log, rows finished, and
            // the list size.
            int countForLoggin = 0;
            int procesadosLoggin = 0;
            int totalLoggin = 0;

            totalLoggin = _body.Count();
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo Especializado Conversion Dolar Peso | total: " + totalLoggin, TipoLog.LOG_INFO);
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo Especializado Conversion Dolar Peso | total: " + totalLoggin, TipoLog.LOG_INFO);

            // Newest invoices come first; the running number in the first column follows this
            // order, not the input order.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            foreach (var body in _body)
            {
                // Peso amounts for this row; all three fill the peso columns, and totalPesos is
                // also the value summed into the report totals.
                double importePesos = 0;
                double descuentoPesos = 0;
                double totalPesos = 0;
                // Subtotal, discount and total are each converted to pesos with the invoice's
                // currency and exchange rate; the UUID is passed along with them.
                importePesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Descuento);
                totalPesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Total);

                // cell counts columns from 1 and rises by one after each write, so its value has
                // to follow the title order in creteHeaders.
                var cell = 1;
                // TimbreFiscal is dereferenced directly, so an invoice without it throws before
                // anything of its row is written.
                string fechaCert = FechaCancelacionUtil.verifcarFechaCancelacionToString(body.Comprobante.TimbreFiscal.FechaTimbrado);
                // The row fill is set from status and type before any value is written; the first
                // cell then gets its own header-coloured fill.
                BGColor(this.fila, body.Comprobante?.Status, body.Comprobante?.TipoComprobante);
                // With fila 2 this cell shows 1, since filaCreate always trails fila by one.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(this.fila,cell, filaCreate.ToString(),System.Drawing.Color.White,RGB_COLOR_HEADER);
                cell++;
                // UUID and Fecha are written as given; Fecha is also the sort key used above.
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.UUID);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Fecha);
                cell++;
                // When the stamp date yields an empty text, the certificate date is parsed and
                // shown instead; DateTime.Parse throws on text it cannot read, and that ends the
                // whole body pass.
                if ((fechaCert == null || fechaCert == "") && body?.Comprobante?.FechaCertificado != null)
                {
 
                    _workbookManager.setCellValueBorder(this.fila, cell, FechaCancelacionUtil.verifcarFechaCancelacionToString(DateTime.Parse(body?.Comprobante?.FechaCertificado)));
                    cell++;
                }
                else
                {
                    // Otherwise the stamp date text is written as is, and that text can be empty
                    // when FechaCertificado is also null.
                    _workbookManager.setCellValueBorder(this.fila, cell, fechaCert);
                    cell++;
                }
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Movimiento);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Version);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Receptor?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Receptor?.Nombre);
                cell++;
                // Catalogue fields such as regime, use, export and payment codes pass through
                // CFDIUtil converters; RFCs, names and other plain fields are written unchanged.
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertRegimenFiscalUtil(body.Comprobante?.Receptor?.RegimenFiscalReceptor));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertUsoCFDIUtil(body.Comprobante?.Receptor?.UsoCFDI));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Emisor?.RFC);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Emisor?.Nombre);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertRegimenFiscalUtil(body.Comprobante?.Emisor?.RegimenFiscal));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertExportacionUtil(body.Comprobante?.ComprobanteModell?.Exportacion));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.PacCertificador);
                cell++;
                // Status is written raw; totales gets the same raw value and lower-cases it only
                // for its own comparisons.
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.Status);
                cell++;
                // The sheet shows the converted type, but totales compares the raw TipoComprobante
                // against single letters.
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertTipoComprobante(body.Comprobante.TipoComprobante));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.Serie);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.Folio);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.LugarExpedicion);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertMetodoPago(body.Comprobante.MetodoPago));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertFormaPagoUtil(body.Comprobante.FormaPago));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.CondicionesPago);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.Descripcion);
                cell++;
                // Taxes and amounts use the number writer so they match the number-formatted
                // columns set in creteHeaders.
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.TotalTrasladadoIVA);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.TotalTrasladadoIEPS);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.TotalRetenidoIVA);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.TotalRetenidoIEPS);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.TotalRetenidoISR);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.TotalTrasladado);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.TotalRetenidos);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.SubTotal);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante?.ComprobanteModell?.MotivoDescuento);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante?.ComprobanteModell?.Descuento);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante.Total);
                cell++;
                // The sheet shows the converted currency text, while the peso conversion above was
                // given the raw Moneda value.
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertMoneda(body.Comprobante.Moneda));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.TipoCambio);
                cell++;
                // Converted amounts from the top of the loop, written in the order Subtotal Pesos,
                // Descuento Pesos, Total Pesos.
                _workbookManager.setCellValueBorderNumber(this.fila, cell, importePesos);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, descuentoPesos);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, totalPesos);
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, FechaCancelacionUtil.verifcarFechaCancelacionToString(body.Comprobante.FechaCancelacion));
                cell++;
                // ?? takes the ComprobanteModell value only when the Comprobante value is null;
                // any non-null value from Comprobante wins.
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante?.Motivo ?? body.Comprobante?.ComprobanteModell?.Motivo);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante?.UUIDSutitucion ?? body.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante?.Cancelable ?? body.Comprobante?.ComprobanteModell?.Cancelable);
                cell++;
                _workbookManager.setCellValueBorderNumber(this.fila, cell, body.Comprobante?.EstatusCancelacion ?? body.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                cell++;
                // The global-invoice flag is shown only for version "4.0"; other versions get an
                // empty cell, so the columns stay aligned.
                if (body?.Comprobante?.InformacionGlobal != null && body?.Comprobante?.Version == "4.0")
                {
                    _workbookManager.setCellValueBorder(this.fila, cell, "Si");
                    cell++;
                }
                else if (body?.Comprobante?.InformacionGlobal == null && body?.Comprobante?.Version == "4.0")
                {
                    _workbookManager.setCellValueBorder(this.fila, cell, "No");
                    cell++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(this.fila, cell, "");
                    cell++;
                }
                // When InformacionGlobal is null, the ?. chain passes null to both converters and
                // to the year cell, and cell still advances once per column.
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(body.Comprobante?.InformacionGlobal?.Periodicidad));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, CFDIUtil.convertMesesUtil(body.Comprobante?.InformacionGlobal?.Meses));
                cell++;
                _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante?.InformacionGlobal?.Ano);
                cell++;
                // A value of "2", or an empty or blank value, shows as "No"; every other value
                // shows as "Si".
                if (body.Comprobante.IsBlackList == "2" || string.IsNullOrWhiteSpace(body.Comprobante.IsBlackList))
                {
                    _workbookManager.setCellValueBorder(this.fila, cell, "No");
                    cell++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(this.fila, cell, "Si");
                    cell++;
                }
                if (body.Comprobante.LeyendasFiscales != null)
                {
                    // This flag turns on the three legend headers for the whole sheet once any one
                    // invoice has legends; rows without legends leave those cells empty under the
                    // headers.
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    cell++;
                    _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    cell++;
                    _workbookManager.setCellValueBorder(this.fila, cell, body.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    cell++;
                }
                // Totals add the invoice Total converted to pesos, so invoices in different
                // currencies are not mixed in the closing rows.
                this.totales(body.Comprobante.Status, body.Comprobante.TipoComprobante, totalPesos);
                // fila moves on only after the totals update, and filaCreate moves with it, so
                // filaCreate always equals fila - 1.
                this.fila++;
                filaCreate++;
                // Progress is logged about every 52 rows, because the counter is reset to 0 and
                // then incremented before the next check.
                if (countForLoggin > 50)
                {
                    // The first log fires on the 52nd row and reports 51, because procesadosLoggin
                    // is incremented only after this check.
                    Common.Loggin.LoggerService.LogInfo("Total: " + procesadosLoggin + " - " + totalLoggin, TipoLog.LOG_INFO);
                    Common.Loggin.LoggerService.LogInfo("Total: " + procesadosLoggin + " - " + totalLoggin, TipoLog.LOG_INFO);
                    countForLoggin = 0;
                }
                countForLoggin++;
                procesadosLoggin++;
            }
        }
        /// <summary>
        /// Adds one invoice's peso total to the matching bucket, then refreshes _totalFinal;
        /// createBody calls it once per row.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            // Matching is done in lower case, so "Vigente" and "VIGENTE" count the same; a null
            // status throws here and is caught by the handler in create, which stops the rest of
            // the report.
            status = status.ToLower();
            // Only current invoices, or invoices with no status, add to the type totals; any
            // status other than these and "cancelado" is left out of every total.
            if (status == "vigente" || status == "sin_estatus")
            {
                // Type letters are compared case-sensitively, unlike status, and any letter other
                // than I, E, T or N adds to no bucket. For example, status "VIGENTE", type "I" and
                // 1500 raise _totalIngresos by 1500.
                if (tipoComprobante == "I")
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
            else if (status == "cancelado")
            {
                // Cancelled invoices are summed whatever their type, so a cancelled income invoice
                // never adds to income.
                _totalCancelados = _totalCancelados + importe;

            }
            // The net result is income minus expenses minus payroll; transfers and cancelled
            // amounts are shown in their own rows but never enter it. With income 1000, expenses
            // 200 and payroll 300 the result is 500.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }
        /// <summary>
        /// Prints six labelled rows, in order income, expenses, payroll, transfers, cancelled and
        /// final, on rows filaa + 2 through filaa + 7. With no invoices fila is still 2, so the
        /// block fills rows 4 to 9 with zeros.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            // Two rows are left between the last data row and the first total; labels go in column
            // 3 and amounts in column 4.
            int filaImporteTotal = filaa + 2;
            int col = 3;
            // Fill used by the five partial totals; the final row uses a different fill below.
            System.Drawing.Color RGB_Color_IE = System.Drawing.Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaImporteTotal, col, "TOTAL INGRESOS :", System.Drawing.Color.Black, RGB_Color_IE);
            // Amounts go to column 4 through the number-format writer; the literal 4 is col + 1.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaImporteTotal, 4, _totalIngresos, System.Drawing.Color.Black, RGB_Color_IE);
            filaImporteTotal++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaImporteTotal, col, "TOTAL EGRESOS :", System.Drawing.Color.Black, RGB_Color_IE);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaImporteTotal, 4, _totalEgresos, System.Drawing.Color.Black, RGB_Color_IE);
            filaImporteTotal++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaImporteTotal, col, "TOTAL NOMINAS :", System.Drawing.Color.Black, RGB_Color_IE);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaImporteTotal, 4, _totalNominas, System.Drawing.Color.Black, RGB_Color_IE);
            filaImporteTotal++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaImporteTotal, col, "TOTAL TRASLADOS :", System.Drawing.Color.Black, RGB_Color_IE);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaImporteTotal, 4, _totalTraslados, System.Drawing.Color.Black, RGB_Color_IE);
            filaImporteTotal++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaImporteTotal, col, "TOTAL CANCELADOS :", System.Drawing.Color.Black, RGB_Color_IE);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaImporteTotal, 4, _totalCancelados, System.Drawing.Color.Black, RGB_Color_IE);
            filaImporteTotal++;
            // TOTAL FINAL prints _totalFinal exactly as totales last computed it, after the last
            // invoice.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaImporteTotal, col, "TOTAL FINAL :", System.Drawing.Color.Black, System.Drawing.Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaImporteTotal, 4, _totalFinal, System.Drawing.Color.Black, System.Drawing.Color.FromArgb(209, 104, 226));
            filaImporteTotal++;
        }
        /// <summary>
        /// Public, though in this class it runs only from createBody. It fills the entire sheet
        /// row, so, as in the header row, the colour extends past the last titled column.
        /// </summary>
        public void BGColor(
           int row,
           string status,
           string tipo
        )
        {
            // The fill colour is chosen from the invoice status or type, and the whole sheet row
            // is filled with it.
            Color colorfondo = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);

            // EPPlus needs a fill pattern before a background colour can be set, so PatternType is
            // assigned first; row 1 in create is styled in the same order.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(colorfondo);
        }
        /// <summary>
        /// Disposes the workbook manager, including one passed to the constructor, so save has to
        /// be called before this and the manager is not usable afterwards.
        /// </summary>
        public void Dispose()
        {
            this._workbookManager.Dispose();
        }
        /// <summary>
        /// Save errors are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The success message is logged after the save call returns, so it appears only
                // when no exception was thrown.
                this._workbookManager.save(path);
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar el reporte Completo Especializado Conversion Dolar Peso | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            // Returns the instance as create does, so further calls can follow on the result.
            return this;
        }
    }
}
