/*
 * Builds an Excel worksheet with one row per invoice (Comprobante), followed by a block of summary
 * totals. `create` styles header row 1, then calls `createBody`. That method sorts the invoices
 * newest first, writes them from row 2 down, colours each row by status and type, and adds every
 * amount to running totals, both as written and converted to pesos. Only after that does
 * `creteHeaders` fill row 1, because the optional leyenda columns depend on what the body found.
 * `importesTotalesFinal` then writes the totals below the last row. The instance fields `fila`,
 * the totals, `_isLeyendasFiscal` and `_operacionesFinal` carry state between these steps. `save`
 * writes the file and `Dispose` releases the workbook.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OfficeOpenXml.Style;
using Common.src.IO;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_2.V33
{
    /// <summary>
    /// Implements `IReporteCompleto`. Both `create` and `save` return this instance, so a caller
    /// can chain `create(...).save(path)`.
    /// </summary>
    public class ReporteCompletoEspecializado_2_V33 : IReporteCompleto
    {

        /// <summary>
        /// Every cell value, column format and row style goes through this manager. Its workbook is
        /// only written by `save` and is released in `Dispose`.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Assigned in `create` and then replaced by a date-sorted copy in `createBody`, so after
        /// `createBody` it no longer refers to the caller's list.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;

        /// <summary>
        /// Not set anywhere in the shown code, so it holds null unless assigned elsewhere.
        /// </summary>
        public List<string> _headers { get; }

        /// <summary>
        /// Totals of `Comprobante.Total` exactly as written on each invoice, with no currency
        /// conversion. `totales` fills them according to status and type code.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        /// <summary>
        /// Recomputed after every invoice as ingresos minus egresos minus nóminas. Cancelled
        /// amounts never enter it.
        /// </summary>
        private double _totalFinal = 0;

        /// <summary>
        /// Same status and type rules as the fields above, but summed from the peso amount that
        /// `OperacionMonedaPesos` returns for each invoice. `totalesPesos` fills them.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;

        /// <summary>
        /// Next sheet row to write. It starts at 2 because row 1 holds the headers. After
        /// `createBody` it points one row past the last invoice, and `importesTotalesFinal`
        /// measures from there. It is never reset, so a second `create` on the same instance would
        /// continue below the earlier rows and keep adding to the same totals.
        /// </summary>
        private int fila = 2;

        /// <summary>
        /// Dark grey used for the header row and for the numbered first cell of each data row, so
        /// that column reads as part of the header styling.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        //Global  
        private OperacionesFinal _operacionesFinal;

        /// <summary>
        /// Set to true by `createBody` as soon as any invoice has non-null `LeyendasFiscales`.
        /// `creteHeaders` reads it to decide whether to add the three leyenda headers, which is why
        /// headers are written after the body.
        /// </summary>
        private bool _isLeyendasFiscal = false;

        /// <summary>
        /// With no argument, the constructor builds a default `ExcelPackageManager`, and a caller
        /// may pass its own `IReporteadorEPPlus` instead. No worksheet exists yet at this point;
        /// `create` calls `init` for that.
        /// </summary>
        public ReporteCompletoEspecializado_2_V33(IReporteadorEPPlus workBookManager = null)
        {

            IReporteadorEPPlus _edpPackage;
            if (workBookManager == null)
            {
                _edpPackage = new ExcelPackageManager();
            }
            else
            {
                _edpPackage = workBookManager;
            }

            // Collects the subtotal, discount and total sums, in both currencies, from
            // `createBody`. `importeGlobal` and its helpers read those sums back.
            _operacionesFinal = new OperacionesFinal();

            _workbookManager = _edpPackage;
        }

        /// <summary>
        /// Fills the sheet with one row per invoice, the headers, and the totals block. Any
        /// exception is logged and rethrown, so the caller does not save whatever was written
        /// before the failure.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Keeps a reference to the builder's list. Sorting in `createBody` produces a new
                // list rather than reordering this one.
                _body = body.ParametrosReporteCompleto;
                // Must run before any `getWorksheet()` call, because it creates the sheet named by
                // this title that every later call writes to.
                _workbookManager.init("Reporte completo especializado 2  Versión 3.3");

                LoggerService.LogInfo("Iniciando el reporte completo especializado 2  Versión 3.3", TipoLog.LOG_INFO);
                // Styles the whole of row 1 before any header text exists. The per-cell header
                // writes in `creteHeaders` land on top of this row fill.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;


                // The body goes before the headers. Otherwise `_isLeyendasFiscal` would still be
                // false and the "Disposición fiscal", "Norma" and "Texto leyenda" headers would
                // never appear. With 3 invoices, rows 2–4 are written and `fila` ends at 5.
                createBody();
                creteHeaders();

                // Continuing that example, with `fila` at 5 the totals block goes in rows 9 to 13.
                importesTotalesFinal(fila);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte completo especializado 2  Versión 3.3 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }
        /// <summary>
        /// The header order must match the `col++` sequence in `createBody` exactly. Each
        /// `setCellValueHeader` return value becomes the column for the next header. Traced from
        /// column 1: N° 1, UUID 2, … Descripción 26, seven tax columns 27–33, Subtotal 34,
        /// Descuento 35, Importe 36, Moneda 37, Tipo de Cambio 38, the peso amounts 39–41,
        /// cancellation date, reason and substitute UUID 42–44, and the leyenda columns 45–47 when
        /// present.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;

            // The numbering column is narrow (width 5) and uses white font, matching the
            // header-coloured correlativo cells written in `createBody`.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión (Corta)");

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
            col = _workbookManager.setCellValueHeader(col, "TIPO");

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

            // Amount columns use the number-format variant, aligned right. These are columns 27–36
            // and 39–41. Moneda and Tipo de Cambio in between use the plain text variant.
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

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Subtotal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Descuento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Importe");

            // Currency and exchange rate repeat here, next to the peso columns, so the source
            // currency sits beside the converted figures.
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
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Motivo Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "UUID Sustitución");



            // Added only when at least one invoice had leyendas. Rows whose invoice had none leave
            // columns 45–47 empty under these headers.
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
        /// Writes one row per invoice starting at `fila`, in descending date order. For each row it
        /// writes every cell, feeds `_operacionesFinal`, and calls `totales` and `totalesPesos`. It
        /// also logs progress and flips `_isLeyendasFiscal` when needed.
        /// </summary>
        private void createBody()
        {
            int col = 1;
            int correlativo = 1;
            int body_limit = 0;
            int total = 0;

            int correlativoBody = 0;

            // Counted before sorting. The value is used only in the log lines.
            total = _body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo especializado 2  V33 total: " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo especializado 2  V33 total: " + total, TipoLog.LOG_CONSOLE);

            // Newest first by `Comprobante.Fecha`. The correlativo numbers in column 1 follow this
            // sorted order, not the order the caller supplied.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();


            foreach (ParametrosReporteCompleto item in _body)
            {

                double subtotalPesos = 0;
                double descuentoPesos = 0;
                double importtePesos = 0;

                // Subtotal, discount and total are each converted with the invoice's UUID,
                // currency and exchange rate. The amount arguments read `item.Comprobante` without
                // `?.`, so an item with no `Comprobante` raises a `NullReferenceException` here,
                // which `create` logs and rethrows.
                subtotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                importtePesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);




                col = 1;
                // Fills the entire row with the colour chosen from status and type before any cell
                // is written. Individual cells with their own background, such as the correlativo,
                // override it.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                // Row number as text, white on the header colour. It increments once per invoice,
                // so the first data row shows 1.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, correlativo.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;


                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.UUID);
                col++;

                // The same `Fecha` is written twice through two formatters, a full date-time and a
                // short form, filling columns 3 and 4.
                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));
                col++;

                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTimeShort(item.Comprobante?.Fecha));
                col++;

                // The timbrado date goes through the cancellation-date helper. `TimbreFiscal` is
                // read without `?.`, so an invoice without one raises an exception here.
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

                // Catalog codes (régimen, tipo, método, forma, moneda, uso) are turned into
                // display text by `CFDIUtil` helpers. The raw code is kept only for the type, in
                // column 15, next to its converted text in column 16.
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                col++;

                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.PacCertificador);
                col++;

                _workbookManager.setCellValueBorder(fila, col, item.Comprobante?.Status);
                col++;

                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.TipoComprobante);
                col++;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante));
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

                // The exchange rate is written here in column 23 and again in column 38 beside the
                // peso amounts.
                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante.TipoCambio);
                col++;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                col++;

                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                col++;

                // Line breaks in the description are flattened to spaces so each invoice stays on
                // one visual line in its cell.
                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.Descripcion?.Replace("\n", " "));
                col++;

                // The tax amounts in columns 27–33 are only displayed. They are not added to
                // `_operacionesFinal` or to any status total.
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


                // Each of the three raw amounts is written and also accumulated in
                // `_operacionesFinal`, in the same step, so displayed and summed values come from
                // the same field.
                _workbookManager.setCellValueBorderNumber(fila, col, item.Comprobante.SubTotal);
                col++;
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);

                // The raw discount cell and its sum read `ComprobanteModell.Descuento`, whereas
                // `descuentoPesos` above was converted from `Comprobante.Descuento`.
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

                // Peso columns 39–41 show the converted values computed at the start of the loop,
                // and `_operacionesFinal` accumulates the same values.
                _workbookManager.setCellValueBorderNumber(fila, col, subtotalPesos);
                col++;
                _operacionesFinal.addSubtotalPesos(subtotalPesos);

                _workbookManager.setCellValueBorderNumber(fila, col, descuentoPesos);
                col++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);

                _workbookManager.setCellValueBorderNumber(fila, col, importtePesos);
                col++;
                _operacionesFinal.addImporteTotalPesos(importtePesos);

                // The cancellation date goes through the `FechaCancelacionUtil` helper before
                // reaching column 42.
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                col++;

                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.ComprobanteModell?.Motivo);
                col++;

                _workbookManager.setCellValueBorder(fila, col, item?.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                col++;

                // Leyenda cells are written only for invoices that have them. Each helper joins
                // that invoice's leyenda values into one string per column.
                if (item.Comprobante.LeyendasFiscales != null)
                {
                    _isLeyendasFiscal = true;
                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    col++;

                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    col++;

                    _workbookManager.setCellValueBorder(fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    col++;
                }





                // Totals are updated after the row is written. The raw `Total` goes to `totales`
                // and the peso-converted total to `totalesPesos`, with the same status and type.
                totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, importtePesos);

                // Advances to the next row. After the last invoice, `fila` is one past the final
                // data row, which `importesTotalesFinal` relies on.
                fila++;
                correlativo++;




                // Progress logging only. `body_limit` is tested before it is incremented, so the
                // first log appears on the 52nd invoice showing 51, and then every 51 invoices
                // after that.
                if (body_limit > 50)
                {
                    LoggerService.LogInfo("total: " + correlativoBody + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("total: " + correlativoBody + " - " + total, TipoLog.LOG_CONSOLE);

                    body_limit = 0;
                }

                body_limit++;
                correlativoBody++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo especializado 2  de la versión 3.3", TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se termino de generar el reporte completo especializado 2  de la versión 3.3", TipoLog.LOG_CONSOLE);
        }

        /// <summary>
        /// Adds one invoice's raw total to a bucket chosen by status and type code. Vigente,
        /// sin_estatus or empty status with type "I", "E" or "N" go to ingresos, egresos or
        /// nóminas. A "cancelado" status goes to cancelados whatever the type. Any other status, or
        /// any other type code, is not counted.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            // Status is compared in lower case, so "Vigente" and "VIGENTE" both match. Type codes
            // are compared as-is, so a lowercase "i" would not count. A null status throws here.
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                //Ingreso
                if (tipoComprobante == "I")
                {
                    _totalIngresos += importe;
                }
                //EGRESO
                if (tipoComprobante == "E")
                {
                    _totalEgresos += importe;
                }
                //NOMINA
                if (tipoComprobante == "N")
                {
                    _totalNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalCancelados += importe;
            }
            // Recomputed on every call, so it always reflects the invoices seen so far. Example:
            // ingresos 1000, egresos 200 and nóminas 300 give 500, and a cancelled 400 does not
            // change it.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }
        /// <summary>
        /// Same bucket rules as `totales`, applied to the peso-converted amount, which keeps the
        /// two sets of totals comparable row for row.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                //Ingreso
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos += importe;
                }
                //EGRESO
                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos += importe;
                }
                //NOMINA
                if (tipoComprobante == "N")
                {
                    _totalPesosNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalPesosCancelados += importe;
            }
            // Peso equivalent of `_totalFinal`, computed the same way from the peso buckets.
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;
        }

        /// <summary>
        /// Writes five label/value rows (ingresos, egresos, nóminas, cancelados, final). Raw totals
        /// go in columns 3–4 and peso totals in columns 6–7. The first row is four below `filaa`.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {

            // Leaves three blank rows between the data and the totals. With `filaa` = 5, labels go
            // in rows 9–13.
            int fi = filaa + 4;

            // A label sits in column 3 or 6, and its value sits one column to its right, in 4 or
            // 7.
            int ingreso_col = 3;
            int ingreso_col_pesos = 6;

            Color background = Color.FromArgb(226, 219, 218);


            //INGRESOS
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col, "TOTAL INGRESOS :", Color.Black, background);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col + 1, _totalIngresos, Color.Black, background);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col_pesos, "TOTAL INGRESOS PESOS :", Color.Black, background);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col_pesos + 1, _totalPesosIngresos, Color.Black, background);


            fi++;
            //EGRESOS
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col, "TOTAL EGRESOS :", Color.Black, background);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col + 1, _totalEgresos, Color.Black, background);


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col_pesos, "TOTAL EGRESOS PESOS:", Color.Black, background);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col_pesos + 1, _totalPesosEgresos, Color.Black, background);

            fi++;

            //NOMINAS
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col, "TOTAL NOMINAS :", Color.Black, background);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col + 1, _totalNominas, Color.Black, background);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col_pesos, "TOTAL NOMINAS PESOS:", Color.Black, background);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col_pesos + 1, _totalPesosNominas, Color.Black, background);

            fi++;
            //CANCELADO
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col, "TOTAL CANCELADOS :", Color.Black, background);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col + 1, _totalCancelados, Color.Black, background);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col_pesos, "TOTAL CANCELADOS PESOS:", Color.Black, background);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col_pesos + 1, _totalPesosCancelados, Color.Black, background);

            fi++;
            // The final row uses a different background colour from the other four, which share
            // the light grey.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col + 1, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fi, ingreso_col_pesos, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fi, ingreso_col_pesos + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));

            fi++;

        }

        /// <summary>
        /// Picks the row fill from status and type through `XColorExcelPackageUtils` and applies it
        /// to the whole worksheet row, not just the written cells.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color background = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);

            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(background);
        }

        /// <summary>
        /// Writes the workbook to the path. A failure is logged and rethrown, so the caller
        /// learns that the file was not written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // Logged only after `save` returns, so this line appears only for a path that was
                // actually written.
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo especializado 2  Versión 3.3 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the `_operacionesFinal` sums into one given row. The raw subtotal, discount and
        /// import go to columns 32–34, and the peso versions to columns 37–39, each white on black
        /// with number format.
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
        /// Each helper below writes a single `_operacionesFinal` figure at a fixed column in the
        /// given row. The local grey colour is not passed on; the cell uses white on black.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            Color background = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber
                (filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);

        }
        private void importeGlobalDescuento(int filaa)
        {
            Color background = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber
                (filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);

        }
        private void importeGlobalImporte(int filaa)
        {
            Color background = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber
                (filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);

        }



        /// <summary>
        /// Peso counterpart of the helpers above, reading the peso sums that `createBody`
        /// accumulated from the converted amounts.
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            Color background = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber
                (filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);

        }
        private void importeGlobalDescuentoPesos(int filaa)
        {
            Color background = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber
                (filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);

        }
        private void importeGlobalImportePesos(int filaa)
        {
            Color background = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber
                (filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);

        }

        /// <summary>
        /// Drops the invoice list, disposes the workbook manager and its package, then forces a
        /// collection. It assumes `create` ran, since `_body` is read first.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            // Finalizers run first so that objects released by `_workbookManager.Dispose()` can be
            // reclaimed in the following generation-2 collection.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
