/*
 * Builds a one-sheet Excel report of CFDI vouchers that carry partial construction service data,
 * with one row per voucher and running totals. create sorts the input by Fecha and writes each
 * voucher into 43 columns starting at row 2. While it does so, it accumulates per-status and
 * per-type sums in this class and column sums in an OperacionesFinal. It then writes the header
 * row, a row of column sums directly under the data, and a labeled totals block a few rows further
 * down. The row cursor fila and all the sums are fields that nothing resets, so one instance
 * builds one report; save writes it to a path and Dispose releases the workbook manager.
 */
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion.Todas
{
    /// <summary>
    /// Callers chain create(...) and save(path) through the returned IReporter and call Dispose
    /// afterwards, because Dispose releases the workbook manager that save writes from.
    /// </summary>
    public class ReporterCompletoComplementoServicioParcialConstruccionTodas : IReporteCompleto
    {

        /// <summary>
        /// Every cell write goes through this manager, and row-wide styling reaches its worksheet
        /// directly through getWorksheet.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Holds the caller's list until createBody replaces it with a copy sorted by
        /// Comprobante.Fecha.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        public List<string> _headers { get; } 
        /// <summary>
        /// Collects column sums (subtotal, total, discount and their peso forms) that the
        /// importeGlobal helpers read back after the body is written.
        /// </summary>
        private OperacionesFinal _operacionesFinal;

        /// <summary>
        /// Sums in each voucher's own currency, fed by totales from Comprobante.Total; the same
        /// amount goes in whatever the currency, so vouchers in different currencies are added
        /// together.
        /// </summary>
        private double _totalIngresos = 0.0;
        private double _totalEgresos = 0.0;
        private double _totalNominas = 0.0;
        private double _totalCancelados = 0.0;
        private double _totalFinal = 0.0;

        /// <summary>
        /// Peso counterparts fed by totalesPesos with the converted total of each voucher.
        /// </summary>
        private double _totalPesosIngresos = 0.0;
        private double _totalPesosEgresos = 0.0;
        private double _totalPesosTraslados = 0.0;
        private double _totalPesosCancelados = 0.0;
        private double _totalPesosNominas = 0.0;
        private double _totalPesosFinal = 0.0;
        /// <summary>
        /// Next row to write; it starts at 2 because row 1 holds the headers. After createBody it
        /// points at the first row below the data, for example 5 after three vouchers, or still 2
        /// for an empty list.
        /// </summary>
        private int fila = 2;

        /// <summary>
        /// Dark fill used for the whole header row and for the N° cell of every data row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        private bool _isLeyendasFiscal = false;
        private bool _isParcialConstruccion = false;

        public ReporterCompletoComplementoServicioParcialConstruccionTodas(IReporteadorEPPlus workBookManager = null)
        {
            // A caller can supply its own IReporteadorEPPlus; without one, a new
            // ExcelPackageManager is created.
            _workbookManager = workBookManager == null
                                                            ? new ExcelPackageManager()
                                                            : workBookManager;
            _operacionesFinal = new OperacionesFinal();
        }

        /// <summary>
        /// The order of steps matters. createBody must run before importesTotalesFinal and
        /// importeGlobal, because it advances fila and fills the totals they write. Headers only
        /// touch row 1, so writing them after the body is harmless. Any exception is logged and
        /// then rethrown to the caller.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosReporteCompleto;
                // The worksheet is reached only after init has run. A null
                // ParametrosReporteCompleto fails later, when createBody counts it, and is then
                // logged and rethrown by the catch below.
                _workbookManager.init("Reporte completo servicio parcial construcción");

                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte servicio parcial construcción");
                //Encabezado
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                createBody();
                creteHeaders();
                // The totals block starts at fila + 4, so three blank rows separate it from the
                // column-sum row written at fila.
                importesTotalesFinal(fila);
                // Writes the column sums into row fila itself, the first row under the data,
                // aligned with the columns they add up.
                importeGlobal(fila);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en el reporte completo del complemento servicio parcial de construcción | " + e.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Writes the 43 header cells of row 1. col only advances through setCellValueHeader's
        /// return value, so each width and alignment call formats the column whose header is
        /// written right after it. The order must match createBody's column order: for example,
        /// Subtotal is column 25, Importe is column 30 and Total Pesos is column 43, the same
        /// columns the importeGlobal helpers write to.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;
            // Column 1 (N°) is 5 wide and gets a white font, matching the dark N° cells written
            // per row.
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
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Importe");
            // The second Moneda and Tipo de Cambio headers, columns 31 and 32, follow Importe;
            // createBody repeats the currency and exchange rate there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Complemento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Licencia");
            // The Dirección column is 70 wide because it holds the text returned by
            // ParcialConstruccion.Inmueble().
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 70, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Dirección");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Pesos");
        }

        /// <summary>
        /// Writes one row per voucher in ascending Fecha order. For each row it feeds
        /// OperacionesFinal with the column sums and totales and totalesPesos with the status and
        /// type sums, and it leaves fila on the first empty row.
        /// </summary>
        private void createBody()

        {
            int col = 1;
            // n is the 1-based number shown in column 1 and fila is the sheet row; both advance
            // once per voucher, so fila equals n + 1 at the top of each iteration.
            int n = 1;
            // procesados and counter only drive the progress log lines.
            int procesados = 0;
            int counter = 0;
            int total = 0;
            total = _body.Count();

            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo del complemento servicio parcial de construcción total: " + total.ToString());
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo del complemento servicio parcial de construcción total: " + total.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
            // OrderBy is stable, so vouchers with equal Fecha keep their input order; the N°
            // numbering follows the sorted order, not the input order.
            _body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();
            foreach (var body in _body)
            {
                double importeConvertidoSubTotal = 0.0;
                double importeConvertidoDecuento = 0.0;
                double importeConvertidoTotal = 0.0;

                // The same helper is called with the voucher's UUID, Moneda and TipoCambio for
                // subtotal, discount and total. Its results fill columns 41 to 43, the peso sums
                // in OperacionesFinal, and totalesPesos. The discount conversion takes
                // Comprobante.Descuento, while column 40 shows ComprobanteModell?.Descuento.
                importeConvertidoSubTotal = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.SubTotal);
                importeConvertidoDecuento = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Descuento);
                importeConvertidoTotal = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Total);

                // col restarts at 1 for every row, so each row spans columns 1 to 43 like the
                // headers.
                col = 1;
                // The row fill is chosen from status and type before any cell is written; the N°
                // cell then gets its own dark background on top of it.
                BGColor(fila, body.Comprobante?.Status, body.Comprobante?.TipoComprobante);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, n.ToString(), Color.White, RGB_COLOR_HEADER); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.UUID); col++;
                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(body.Comprobante?.Fecha)); col++;
                // Column 4 takes FechaTimbrado through the string variant of the cancellation-date
                // helper. TimbreFiscal is dereferenced without a null check, so every voucher
                // needs one, and so does Comprobante.
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionToString(body.Comprobante.TimbreFiscal.FechaTimbrado)); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Movimiento); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Version); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Receptor?.RFC); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Receptor?.Nombre); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Emisor?.RFC); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Emisor?.Nombre); col++;
                // Catalog codes (regimen, comprobante type, payment method and form, currency,
                // CFDI use) go through CFDIUtil converters before being written; Status and the
                // other plain fields are written as received.
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(body.Comprobante?.Emisor?.RegimenFiscal)); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.PacCertificador); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Status); col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertTipoComprobante(body?.Comprobante?.TipoComprobante)); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Serie); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Folio); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.LugarExpedicion); col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMetodoPago(body?.Comprobante?.MetodoPago)); col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertFormaPagoUtil(body?.Comprobante?.FormaPago)); col++;
                _workbookManager.setCellValueBorder(fila, col, body?.Comprobante?.CondicionesPago); col++;
                _workbookManager.setCellValueBorder(fila, col, body?.Comprobante.TipoCambio); col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(body?.Comprobante?.Moneda)); col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertUsoCFDIUtil(body.Comprobante?.Receptor?.UsoCFDI)); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante?.Descripcion); col++;
                // Column 25 takes SubTotal, and the same value goes into OperacionesFinal's
                // subtotal sum, which importeGlobalSubTotal later writes under this column.
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.SubTotal); col++;

                _operacionesFinal.addSubtotal(body.Comprobante.SubTotal);

                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.TotalTrasladadoIVA); col++;

                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.TotalTrasladadoIEPS); col++;
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.TotalRetenidoISR); col++;
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.TotalRetenidoIVA); col++;
                // Column 30 takes Total in the voucher's currency. The same value feeds
                // addImporteTotal below and totales at the end of the iteration.
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.Total); col++;

                _operacionesFinal.addImporteTotal(body.Comprobante.Total);

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(body?.Comprobante?.Moneda)); col++;
                _workbookManager.setCellValueBorder(fila, col, body?.Comprobante.TipoCambio); col++;
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(body?.Comprobante?.FechaCancelacion)); col++;
                // Column 34 holds a fixed label that is the same on every row.
                _workbookManager.setCellValueBorder(fila, col, "SERVICIO PARCIALES CONTRUCCIÓN"); col++;
                // ParcialConstruccion is dereferenced directly, so every voucher must carry it;
                // columns 35 and 36 come from it.
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante.ParcialConstruccion.NumeroPerLicoAut); col++;
                _workbookManager.setCellValueBorder(fila, col, body.Comprobante.ParcialConstruccion.Inmueble()); col++;
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.TotalTrasladado); col++;
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.TotalRetenidos); col++;
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante.TotalRetenidoIEPS); col++;
                // Column 40 shows the discount through null-conditional access, so it may receive
                // null; the same value goes to addDescuento.
                _workbookManager.setCellValueBorderNumber(fila, col, body.Comprobante?.ComprobanteModell?.Descuento); col++;

                _operacionesFinal.addDescuento(body.Comprobante?.ComprobanteModell?.Descuento);


                // Columns 41, 42 and 43 take the three converted amounts computed at the top of
                // the loop, each followed by its matching OperacionesFinal peso sum.
                _workbookManager.setCellValueBorderNumber(fila, col, importeConvertidoSubTotal); col++;

                _operacionesFinal.addSubtotalPesos(importeConvertidoSubTotal);

                _workbookManager.setCellValueBorderNumber(fila, col, importeConvertidoDecuento); col++;

                _operacionesFinal.addDescuentoPesos(importeConvertidoDecuento);

                _workbookManager.setCellValueBorderNumber(fila, col, importeConvertidoTotal); col++;

                _operacionesFinal.addImporteTotalPesos(importeConvertidoTotal);

                // totales gets the unconverted Total and totalesPesos gets the converted one; both
                // classify the voucher by the same status and type.
                totales(body.Comprobante.Status, body.Comprobante.TipoComprobante, body.Comprobante.Total);

                totalesPesos(body.Comprobante.Status, body.Comprobante.TipoComprobante, importeConvertidoTotal);

                fila++;
                n++;

                // counter before this check equals the number of rows written before the current
                // one, so the first progress line is logged on the 52nd voucher with procesados at
                // 51. After the reset it logs every 51 vouchers.
                if (counter > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("total: " + procesados.ToString() + " - " + total.ToString());
                    Common.Loggin.LoggerService.LogInfo("total: " + procesados.ToString() + " - " + total.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    counter = 0;
                }
                counter++;
                procesados++;
            }
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte completo del complemento servicio parcial de construcción");
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte completo del complemento servicio parcial de construcción", Common.src.Enum.TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Adds importe to one running sum chosen by status and type, then recomputes _totalFinal
        /// from the current sums.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            // status is lowercased without a null check, so it must not be null. Only status
            // ignores case: tipoComprobante must be exactly "I", "E" or "N", and an active voucher
            // of any other type adds to no sum.
            status = status.ToLower();
            // An empty status counts as active, the same as vigente and sin_estatus.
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
            // Cancelled amounts do not reduce the final total. For example, active I 100, E 30 and
            // N 20 plus a cancelled 40 give 100 - 30 - 20 = 50 as the final total and 40 as the
            // cancelled total.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }

        /// <summary>
        /// Same classification as totales, applied to the converted peso amount and the peso
        /// fields; active I 2000 and E 500 give a peso final of 1500.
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
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;
        }

        /// <summary>
        /// Writes five labeled rows starting at filaa + 4: ingresos, egresos, nominas, cancelados
        /// and final. Labels and values for the voucher-currency sums go in columns 3 and 4, and
        /// the peso sums in columns 6 and 7. With three vouchers, filaa is 5, so the block fills
        /// rows 9 to 13.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            int initFilaaa = filaa + 4;
            int col = 3;
            int secondcol = 6;
            // Fill shared by the first four rows of the block.
            Color bgRisaFinalRow = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, col, "TOTAL INGRESOS :", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, col + 1, _totalIngresos, Color.Black, bgRisaFinalRow, null);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, secondcol, "TOTAL INGRESOS PESOS :", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, secondcol + 1, _totalPesosIngresos, Color.Black, bgRisaFinalRow, null);
            initFilaaa++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, col, "TOTAL EGRESOS :", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, col + 1, _totalEgresos, Color.Black, bgRisaFinalRow, null);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, secondcol, "TOTAL EGRESOS PESOS:", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, secondcol + 1, _totalPesosEgresos, Color.Black, bgRisaFinalRow, null);
            initFilaaa++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, col, "TOTAL NOMINAS :", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, col + 1, _totalNominas, Color.Black, bgRisaFinalRow, null);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, secondcol, "TOTAL NOMINAS PESOS:", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, secondcol + 1, _totalPesosNominas, Color.Black, bgRisaFinalRow, null);
            initFilaaa++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, col, "TOTAL CANCELADOS :", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, col + 1, _totalCancelados, Color.Black, bgRisaFinalRow, null);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, secondcol, "TOTAL CANCELADOS PESOS:", Color.Black, bgRisaFinalRow);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, secondcol + 1, _totalPesosCancelados, Color.Black, bgRisaFinalRow, null);
            initFilaaa++;
            // The final-total row uses its own fill so that it stands apart from the four rows
            // above it.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, col, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, col + 1, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(initFilaaa, secondcol, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(initFilaaa, secondcol + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            initFilaaa++;
        }

        /// <summary>
        /// Fills the whole of the given row with a color chosen from status and type by
        /// XColorExcelPackageUtils, so every cell in the row gets it unless a later write sets its
        /// own.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var bgcolorR = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(bgcolorR);
        }

        /// <summary>
        /// Save errors are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // The log line is written only after the manager's save returns without throwing.
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar el reporte Completo de todas las versiones | " + e.Message);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the six OperacionesFinal sums into row fila, under the columns they add up:
        /// Subtotal 25, Importe 30, Descuento 40 and the peso columns 41 to 43, all as white text
        /// on black.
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

        private void importeGlobalSubTotal(int filaa)
        {
            var bg = Color.FromArgb(226, 219, 218);

            // Column 25 matches the Subtotal column in creteHeaders and createBody.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 25, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalDescuento(int filaa)
        {
            var bg = Color.FromArgb(226, 219, 218);

            // Column 40 matches the Descuento column written from ComprobanteModell.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 40, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalImporte(int filaa)
        {
            var bg = Color.FromArgb(226, 219, 218);

            // Column 30 matches the Importe column, which holds Comprobante.Total.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 30, _operacionesFinal.ImporteGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalSubTotalPesos(int filaa)
        {
            var bg = Color.FromArgb(226, 219, 218);

            // Column 41 matches Subtotal Pesos.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 41, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalDescuentoPesos(int filaa)
        {
            var bg = Color.FromArgb(226, 219, 218);

            // Column 42 matches Descuento Pesos.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 42, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalImportePesos(int filaa)
        {
            var bg = Color.FromArgb(226, 219, 218);

            // Column 43 matches Total Pesos, the last column of every data row.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 43, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black, null);
        }

        /// <summary>
        /// Drops the body list, disposes the workbook manager and forces a blocking garbage
        /// collection. Call it only after save, since the workbook's contents go with the manager.
        /// It expects create to have run, because _body is read first.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            System.GC.WaitForPendingFinalizers();
            // GC.Collect(2) collects every generation, after the wait above lets pending
            // finalizers finish.
            System.GC.Collect(2);
        }
    }
}
