/*
 * Builds an Excel worksheet with one row per comprobante, sorted by Fecha. Each row carries
 * identification data, federal and local tax totals, amounts in the comprobante's own currency,
 * amounts converted to pesos and, when present, fiscal legends. create drives a fixed sequence:
 * style row 1, write the body, write the headers, then add a summary block and a global totals
 * row. The body step advances the shared row cursor fila, fills the running totals and
 * _operacionesFinal, and sets _isLeyendasFiscal, and every later step reads that state. Column
 * positions are fixed by write order in createBody, by header order in creteHeaders and by literal
 * numbers in the importeGlobal helpers, so all three must change together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Completo;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V4._0
{
    /// <summary>
    /// Holds per-run state: the row cursor, the running totals, the accumulators and the legend
    /// flag. None of it is reset between create calls, so a second create on the same instance
    /// would continue below the first and add to the same totals.
    /// </summary>
    public class ReporteCompletoImpuestosLocalesV40 : IReporteCompleto
    {
        /// <summary>
        /// Every worksheet write and style change goes through this manager. init in create must
        /// run before any helper below touches it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Records for the current run. createBody replaces this list with a copy sorted by Fecha,
        /// and that copy is what Dispose later drops.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// Running totals in each comprobante's own currency, filled by totales. _totalFinal is
        /// recomputed on every call rather than accumulated.
        /// </summary>
        private double _totalIngresos = 0.00;
        private double _totalEgresos = 0.00;
        private double _totalNominas = 0.00;
        private double _totalCancelados = 0.00;
        private double _totalFinal = 0.00;

        /// <summary>
        /// Same buckets as above, fed by totalesPesos with each row's peso-converted total.
        /// </summary>
        private double _totalPesosIngresos = 0.00;
        private double _totalPesosEgresos = 0.00;
        private double _totalPesosTraslados = 0.00;
        private double _totalPesosCancelados = 0.00;
        private double _totalPesosNominas = 0.00;
        private double _totalPesosFinal = 0.00;
        /// <summary>
        /// Next worksheet row to write. It starts at 2 because row 1 holds the headers. After
        /// createBody it points one past the last data row, and both summary sections are placed
        /// relative to that value.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Dark fill shared by the header row and by the N° cell of every data row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Accumulates subtotal, discount and total, in both original currency and pesos, across
        /// every row regardless of status. The importeGlobal* methods read it.
        /// </summary>
        private OperacionesFinal _operacionesFinal;

        public List<string> _headers { get; }

        /// <summary>
        /// createBody sets this when any row has LeyendasFiscales, and creteHeaders reads it
        /// afterwards. That dependency is why headers are written after the body.
        /// </summary>
        private bool _isLeyendasFiscal = false;

        public ReporteCompletoImpuestosLocalesV40(IReporteadorEPPlus workBookManager = null)
        {
            // A null argument falls back to a new ExcelPackageManager, so callers may omit the
            // parameter.
            this._workbookManager = workBookManager ?? new ExcelPackageManager();
            this._operacionesFinal = new OperacionesFinal();
        }

        /// <summary>
        /// Any exception is logged and rethrown, so a failure partway through does not hand back a
        /// workbook holding only the rows already written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                this._body = body.ParametrosReporteCompleto;
                _workbookManager.init("Reporte completo Versión 4.0");

                LoggerService.LogInfo("Iniciando el reporte completo Versión 4.0");
                // Row 1 is styled before any data exists. Data rows get their own fill later
                // through BGColor.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(this.RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;


                // createBody must run first because it sets _isLeyendasFiscal and advances fila.
                // creteHeaders, importesTotalesFinal and importeGlobal all depend on those values.
                createBody();
                creteHeaders();

                // Both summary sections are positioned from the row after the last data row. With
                // 10 records, data fills rows 2 to 11 and fila is 12, so the global row is 12 and
                // the summary block spans rows 16 to 20.
                importesTotalesFinal(fila);
                importeGlobal(fila);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte completo Versión 4.0 | " + ex.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Writes the row 1 headers plus a width and alignment for each column. Each format call
        /// styles the column whose header is written immediately after it, and the column returned
        /// by setCellValueHeader is used for the next pair. The resulting order must match the cell
        /// order in createBody and the fixed columns 34–36 and 39–41 in importeGlobal.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;
            // Column 1 (N°) gets a white font, matching the white-on-dark index cells written for
            // each row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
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
            // From Total Trasladado IVA (column 25) through Total Pesos (41), amount columns get
            // number formatting. The exceptions are Importe (36), Moneda (37) and Total Pesos
            // (41), which use the plain variant, and Tipo de Cambio (38), which gets number
            // formatting.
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
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 34, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Total Impuesto Local Trasladado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Total Impuesto Local Retenido");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);

            col = _workbookManager.setCellValueHeader(col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);

            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);

            col = _workbookManager.setCellValueHeader(col, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);

            // Fecha Cancelación is column 42, the last of the base layout.
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");

            // The legend columns 43 to 45 are added only if at least one row carried
            // LeyendasFiscales. Rows without legends leave those three cells empty.
            if (this._isLeyendasFiscal)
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
        /// Writes one row per record starting at fila, in ascending Fecha order. Each row's amounts
        /// feed three accumulators: totales (original currency, filtered by status), totalesPesos
        /// (pesos, filtered by status) and _operacionesFinal (every row). The base layout is 42
        /// columns, plus three legend columns when present.
        /// </summary>
        private void createBody()
        {
            var col = 1;
            int index = 1;
            int contarCantidadRegistros = 0;
            int registrosProcesados = 0;
            int total = 0;
            total = this._body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + total);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + total, TipoLog.LOG_INFO);
            // OrderBy is stable, so records with the same Fecha keep their input order. N°
            // numbering follows this sorted order.
            this._body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();
            foreach (var item in this._body)
            {
                double subTotalPesos = 0.00;
                double descuentoPesos = 0.00;
                double totalPesos = 0.00;
                // Each amount is converted to pesos once per row. The same totalPesos later fills
                // the Total Pesos cell, _operacionesFinal and totalesPesos. item.Comprobante must
                // be non-null, since SubTotal is read here without a null check.
                subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                totalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);
                col = 1;
                // The row fill is chosen from status and type before any cell in that row is
                // written.
                BGColor(fila, item.Comprobante?.Status,item.Comprobante?.TipoComprobante);

                // Column 1 is a 1-based counter that runs independently of fila, which starts at
                // 2. For the first record, index is 1 and the row is 2.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, index.ToString(), Color.White, RGB_COLOR_HEADER);

                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.UUID);
                col++;
                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));

                col++;
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Version);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Receptor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Emisor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.PacCertificador);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Status);
                col++;
                _workbookManager.setCellValueBorder(fila, col,
                    CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Serie);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Folio);
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.CondicionesPago);
                col++;
                // Tipo de Cambio is written here at column 21 and again at 38; Moneda appears at
                // 22 and 37. Each copy must stay aligned with its own header position.
                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Descripcion);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalTrasladadoIVA);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalTrasladadoIEPS);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidoIVA);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidoIEPS);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidoISR);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalTrasladado);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.TotalRetenidos);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.ImpuestoLocalModel?.TotalImpuestosTrasladados);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.ImpuestoLocalModel?.TotalImmpuestosRetenidos);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.SubTotal);
                col++;
                // The accumulators are updated for every record without checking status. The
                // global row therefore includes cancelled comprobantes, unlike the status-filtered
                // summary block.
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);
                // The Descuento cell and its global sum read ComprobanteModell.Descuento, while
                // descuentoPesos was converted from Comprobante.Descuento.
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante?.ComprobanteModell?.Descuento);
                col++;
                _operacionesFinal.addDescuento(item.Comprobante?.ComprobanteModell?.Descuento);
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.Total);
                col++;
                _operacionesFinal.addImporteTotal(item.Comprobante.Total);
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                col++;
                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, subTotalPesos);
                col++;
                _operacionesFinal.addSubtotalPesos(subTotalPesos);
                _workbookManager.setCellValueBorderNumber(fila, col, descuentoPesos);
                col++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);
                _workbookManager.setCellValueBorderNumber(fila, col, totalPesos);
                col++;
                _operacionesFinal.addImporteTotalPesos(totalPesos);
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                col++;

                // Legends are written only for rows that have them. Once the flag is set it stays
                // true for the rest of the run, which adds the legend headers for the whole sheet.
                if (item.Comprobante.LeyendasFiscales != null)
                {
                    this._isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    col++;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    col++;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    col++;
                    
                }
                       
                // The summary block uses Total in the comprobante's currency here and the peso
                // conversion on the next line. Status must be non-null, because both helpers
                // lowercase it.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, totalPesos);
                fila++;
                index++;
                // The counter is checked before it is incremented, so the first progress log fires
                // on the 52nd record and reports 51 processed. After the reset, the next log comes
                // 51 records later.
                if (contarCantidadRegistros > 50)
                {
                    LoggerService.LogInfo("total: " + registrosProcesados + " - " + total);
                    LoggerService.LogInfo("total: " + registrosProcesados + " - " + total, TipoLog.LOG_INFO);
                    contarCantidadRegistros = 0;
                }
                contarCantidadRegistros++;
                registrosProcesados++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 4.0");
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 4.0", TipoLog.LOG_INFO);
            
        }


        /// <summary>
        /// Adds importe to a bucket chosen by status and type. Status is compared
        /// case-insensitively: vigente, sin_estatus or empty count as active, and cancelado as
        /// cancelled. Type is matched exactly against I, E and N. Active records of any other type,
        /// and records with any other status, add nothing. Example: vigente I 1000, vigente E 200,
        /// vigente N 300 and cancelado I 500 give ingresos 1000, egresos 200, nominas 300,
        /// cancelados 500 and final 500.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    this._totalIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    this._totalEgresos += importe;
                }

                if (tipoComprobante == "N")
                {
                    this._totalNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                this._totalCancelados += importe;
            }
            // Recomputed from the buckets on every call, so cancelled amounts never reach the
            // final figure.
            this._totalFinal = this._totalIngresos - this._totalEgresos - this._totalNominas;

        }

        /// <summary>
        /// Mirrors totales for peso amounts. Both methods must keep the same status and type rules,
        /// or the currency and peso halves of the summary block will disagree.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    this._totalPesosIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    this._totalPesosEgresos += importe;
                }

                if (tipoComprobante == "N")
                {
                    this._totalPesosNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                this._totalPesosCancelados += importe;
            }
            this._totalPesosFinal = this._totalPesosIngresos - this._totalPesosEgresos - this._totalPesosNominas;

        }


        /// <summary>
        /// Writes a five-row block starting four rows below filaa. Currency labels go in column 3
        /// with values in column 4, and peso labels go in column 6 with values in column 7. The
        /// last row, TOTAL FINAL, uses a distinct fill from the other four.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {

            var totalFila = filaa + 4;
            var totalColumna = 3;
            var totalColumnaPesos = 6;
            var backgroundColor = Color.FromArgb(226, 219, 218);
            var backGroundColorFinal = Color.FromArgb(209, 104, 226);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumna, "TOTAL INGRESOS :", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, 4, _totalIngresos, Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumnaPesos, "TOTAL INGRESOS PESOS :", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, totalColumnaPesos + 1, _totalPesosIngresos, Color.Black, backgroundColor);

            totalFila = totalFila + 1;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumna, "TOTAL EGRESOS :", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, 4, _totalEgresos, Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumnaPesos, "TOTAL EGRESOS PESOS:", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, totalColumnaPesos + 1, _totalPesosEgresos, Color.Black, backgroundColor);

            totalFila = totalFila + 1;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumna, "TOTAL NOMINAS :", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, 4, _totalNominas, Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumnaPesos, "TOTAL NOMINAS PESOS:", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, totalColumnaPesos + 1, _totalPesosNominas, Color.Black, backgroundColor);

            totalFila = totalFila + 1;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumna, "TOTAL CANCELADOS :", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, 4, _totalCancelados, Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumnaPesos, "TOTAL CANCELADOS PESOS:", Color.Black, backgroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, totalColumnaPesos + 1, _totalPesosCancelados, Color.Black, backgroundColor);

            totalFila = totalFila + 1;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumna, "TOTAL FINAL :", Color.Black, backGroundColorFinal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, 4, _totalFinal, Color.Black, backGroundColorFinal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(totalFila, totalColumnaPesos, "TOTAL FINAL PESOS:", Color.Black, backGroundColorFinal);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(totalFila, totalColumnaPesos + 1, _totalPesosFinal, Color.Black, backGroundColorFinal);

        }

        /// <summary>
        /// Gives a whole worksheet row a solid fill in the colour that XColorExcelPackageUtils
        /// selects for the given status and type.
        /// </summary>
        public void BGColor(int row, string status,string tipo)
        {
            var color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }


        /// <summary>
        /// As in create, errors are logged and rethrown, so the caller learns when the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line runs only after save returns, so it marks a completed write.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 4.0 | " + ex.Message);
                throw;
            }
            return this;

        }

        //Seccion importe global
        private void importeGlobal(int fila)
        {
            // Writes the global sums in row fila, directly under the last data record, in white on
            // black. Original-currency sums go in columns 34–36 (Subtotal, Descuento, Importe) and
            // peso sums in 39–41.
            importeGlobalSubTotal(fila);
            importeGlobalDescuento(fila);
            importeGlobalImporte(fila);

            importeGlobalSubTotalPesos(fila);
            importeGlobalDescuentoPesos(fila);
            importeGlobalImportePesos(fila);
        }

        private void importeGlobalSubTotal(int filaa)
        {
            // Column 34 is Subtotal in the header order.
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, this._operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
        }

        private void importeGlobalDescuento(int filaa)
        {
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 35, this._operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
        }

        private void importeGlobalImporte(int filaa)
        {
            // Column 36 is Importe, which holds each row's Total.
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 36, this._operacionesFinal.ImporteGlobal, Color.White, Color.Black);
        }

        private void importeGlobalSubTotalPesos(int filaa)
        {
            // Column 39 is Subtotal Pesos. Columns 37 and 38 (Moneda and Tipo de Cambio) get no
            // global value.
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, this._operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }

        private void importeGlobalDescuentoPesos(int filaa)
        {
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 40, this._operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
        }

        private void importeGlobalImportePesos(int filaa)
        {
            // Column 41 is Total Pesos, the sum of each row's converted total.
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 41, this._operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Drops the record list and disposes the workbook manager. It then waits for pending
        /// finalizers and forces a generation-2 collection, which blocks the calling thread until
        /// both finish.
        /// </summary>
        public void Dispose()
        {
            this._body.ToList().Clear();
            this._body = null;
            this._workbookManager.Dispose();

            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
