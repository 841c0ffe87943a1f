/*
 * Builds an Excel worksheet of CFDI concept rows with their third-party tax data, writing one
 * sheet row per ParametrosReporteConceptos item. create takes the items from the builder and
 * styles row 1. It then writes the body before the headers, because the number of repeated tax
 * header groups is only known once createBody has scanned every row. Rows are sorted by
 * Comprobante.Fecha, newest first, and each change of UUID toggles a shared fill colour so
 * neighbouring documents alternate. Each row's tax groups are padded with blank groups up to
 * countMaxTrasladado and countMaxRetenido so the later columns line up. save writes the package
 * and Dispose releases it.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTerceros.XLSX
{
    /// <summary>
    /// Works as a fluent IReporter: create fills the sheet and save writes it, and both return
    /// this. The counters and colour kept in fields are not reset between create calls.
    /// </summary>
    public class ReporteConceptosCuentaTerceroTodos : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell write and style call goes through this manager, which wraps the worksheet.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Padding targets for retained and transferred tax groups, filled from
        /// ReporteConceptosUtil at the start of createBody. A row with fewer groups gets blank
        /// groups up to these counts.
        /// </summary>
        private int countMaxRetenido;
        private int countMaxTrasladado;
        /// <summary>
        /// Largest per-row tax group counts seen while writing the body. creteHeaders reads them to
        /// decide how many numbered header groups to emit, which is why headers are written after
        /// the body. They are doubles but only ever receive these integer counts.
        /// </summary>
        private double totalImpuestoTrasladado = 0;
        private double totalImpuestoRetenido = 0;
        /// <summary>
        /// Fill for the current body row. It switches between this peach value and a light blue
        /// whenever the UUID changes, so the first change of UUID turns it blue.
        /// </summary>
        System.Drawing.Color BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);

        /// <summary>
        /// Dark fill with white text, used for row 1 and for the two counter cells at the start of
        /// each body row.
        /// </summary>
        System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Items to report. create assigns them, and createBody replaces the reference with the
        /// date-sorted sequence before iterating.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;

        /// <summary>
        /// Callers can pass their own IReporteadorEPPlus; when they pass null, a new
        /// ExcelPackageManager is created.
        /// </summary>
        public ReporteConceptosCuentaTerceroTodos(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Any exception is logged with its message and swallowed, and this is returned either way,
        /// so a chained save writes whatever was done up to the failure. If createBody throws,
        /// creteHeaders never runs, and row 1 keeps its style but gets no header text.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {

            try
            {
                _body = body.ParametrosReporteConceptos;
                _workbookManager.init("Reporte conceptos de todas las versiones");
                LoggerService.LogInfo($"Iniciando el reporte conceptos terceros de todas las versiones", TipoLog.LOG_INFO);
                LoggerService.LogInfo($"Iniciando el reporte conceptos terceros de todas las versiones", TipoLog.LOG_CONSOLE);
                // Styles the whole of row 1 up front: solid dark fill, white font, size 12. The
                // header text is written later by creteHeaders.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(System.Drawing.Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The body goes first because it fills totalImpuestoTrasladado and
                // totalImpuestoRetenido, and creteHeaders reads those to know how many numbered
                // tax header groups to add.
                createBody();
                creteHeaders();
               

            }
            catch (Exception ex)
            {
                // The error is logged with only the exception message, and execution continues to
                // the return.
                LoggerService.LogError("Error en el reporte conceptos de todas las versiones | " + ex.Message, TipoLog.LOG_INFO);
            }

            return this;
        }
        /// <summary>
        /// Writes row 1 from left to right. Each setCellValueHeader call returns the column to use
        /// next. The format call just before a header sets width and alignment for the column that
        /// header is about to fill. The fixed part is 35 columns in the same order createBody
        /// writes them, followed by the variable tax groups and their totals.
        /// </summary>
        private void creteHeaders()
        {
            int column = 1;
            // The first two columns get width 5 and a white font, matching the white-on-dark
            // counter cells the body writes there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(column, 5, ExcelHorizontalAlignment.Left, System.Drawing.Color.White);
            column = _workbookManager.setCellValueHeader(column, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(column, 5, ExcelHorizontalAlignment.Left, System.Drawing.Color.White);
            column = _workbookManager.setCellValueHeader(column, "N° Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);

            column = _workbookManager.setCellValueHeader(column, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);

            column = _workbookManager.setCellValueHeader(column, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 15, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Folio");
            // Three statements share a line here; each header still follows the format call for
            // its own column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center); column = _workbookManager.setCellValueHeader(column, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 40, ExcelHorizontalAlignment.Center); column = _workbookManager.setCellValueHeader(column, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center); column = _workbookManager.setCellValueHeader(column, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 100, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Unidad");
            // The FormatNumber variant with a null format and right alignment is applied to the
            // Cantidad, Valor Unitario, Importe and Descuento columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);

            column = _workbookManager.setCellValueHeader(column, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);

            column = _workbookManager.setCellValueHeader(column, "Nombre Tercero");
            // Emits one three-column group per transferred tax, up to the largest count seen in
            // the body, numbered from 1. Example: if the widest row had 2 transfers, this adds
            // Impuesto 1, Tasa o Cuota 1, Importe 1, Impuesto 2, Tasa o Cuota 2, Importe 2. When
            // the count is zero, no groups are added.
            if (totalImpuestoTrasladado > 0)
            {
                int contListIVA = 1;
                for (int i = 0; i < totalImpuestoTrasladado; i++)
                {

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
                    column = _workbookManager.setCellValueHeader(column, "Trasladado Tercero - Impuesto " + contListIVA);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
                    column = _workbookManager.setCellValueHeader(column, "Trasladado Tercero - Tasa o Cuota " + contListIVA);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
                    column = _workbookManager.setCellValueHeader(column, "Trasladado Tercero - Importe " + contListIVA);

                    contListIVA += 1;
                }
            }
            // The IVA and IEPS transferred totals follow the groups whether or not any group was
            // emitted, as in both branches of the body.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Total Trasladado Tercero IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Total Trasladado Tercero IEPS");
            // Retained taxes get two-column groups (Impuesto, Importe) counted the same way,
            // followed by three totals for IVA, IEPS and ISR.
            if (totalImpuestoRetenido > 0)
            {
                int contListIVA = 1;
                for (int i = 0; i < totalImpuestoRetenido; i++)
                {

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
                    column = _workbookManager.setCellValueHeader(column, "Retenido Tercero - Impuesto " + contListIVA);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
                    column = _workbookManager.setCellValueHeader(column, "Retenido Tercero - Importe " + contListIVA);

                    contListIVA += 1;
                }
            }
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Total Retenido ISR");

        }

        /// <summary>
        /// Writes one row per item, starting at row 2. The fixed columns come first, then the
        /// transferred tax groups, transferred totals, retained groups and retained totals. Blank
        /// groups pad each run to the report-wide maximum so the headers line up. It also records
        /// the largest group counts in the totalImpuesto fields for creteHeaders and logs progress
        /// as it goes.
        /// </summary>
        private void createBody()
        {
            int row = 2;
            int column = 1;
            // count_cfdi numbers every row from 1. count_cfdi_distinct numbers documents and
            // increases only when the UUID differs from the previous row's.
            int count_cfdi = 1;
            // These keep their value from the last row that had a list; they are not reset per
            // row, so a row with a null list leaves the earlier count in place for the max check
            // below.
            int total_impuesto_trasladado = 0;
            int total_impuesto_retenido = 0;
            int count_cfdi_distinct = 0;

            var uuid_predecesor = "";

            // Padding targets are computed over the whole body before any row is written, because
            // every row needs them.
            countMaxRetenido = ReporteConceptosUtil.selectMaxCountConceptosImpuestoRetenidos(_body);
            countMaxTrasladado = ReporteConceptosUtil.selectMaxCountConceptosImpuestoTrasladados(_body);
            // tmp counts rows since the last progress log; total_base_datos counts rows written so
            // far.
            int tmp = 0;
            int total_base_datos = 0;
            // Counts the items before sorting. The sequence is enumerated here and again by the
            // loop.
            var total_tot = _body.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte conceptos terceros de todas las versiones total: {total_tot}", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte conceptos terceros de todas las versiones total: {total_tot}", TipoLog.LOG_CONSOLE);
            // Newest first. OrderByDescending is stable, so items with equal dates keep their
            // input order. Rows of one UUID share a document number and colour only when they end
            // up adjacent; a UUID that reappears after another is counted again as a new document.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosReporteConceptos data in _body)
            {   
                // Example: UUIDs A, A, B, A give document numbers 1, 1, 2, 3 and fills blue, blue,
                // peach, blue.
                if (uuid_predecesor != data.Comprobante.UUID)
                {
                    uuid_predecesor = data.Comprobante.UUID;
                    count_cfdi_distinct++;
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }

                // Fills the whole row with the current colour first. The cells given their own
                // background below are set after this call.
                BGColor(row, data.Comprobante.Status, data.Comprobante.Tipo);
                column = 1;
                // The two counter cells use the header style, white text on the dark fill: the
                // running row number, then the document number.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, count_cfdi.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                column++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, count_cfdi_distinct.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                column++;
                _workbookManager.setCellValueBorder(row, column, data.Comprobante.UUID);
                column++;


                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMXNullToDateTime(data.Comprobante.Fecha));
                column++;

                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMXNullToDateTime(data.Comprobante.TimbreFiscal.FechaTimbrado));
                column++;


                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Movimiento);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Version);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Receptor?.RFC);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Receptor?.Nombre);
                column++;
                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Emisor?.RFC);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Emisor?.Nombre);
                column++;
                // Catalogue codes such as regime, voucher type, payment method, payment form and
                // currency pass through CFDIUtil converters before they are written.
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertRegimenFiscalUtil( data.Comprobante.Emisor?.RegimenFiscal));
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.PacCertificador);
                column++;

                // The status and type cells get black text on a background chosen by
                // XColorExcelPackageUtils.BGColorStatus instead of the row fill.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, data.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(data.Comprobante.Status, true));
                column++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertTipoComprobante(data.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(data.Comprobante.Tipo, true));
                column++;
                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Serie);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.Folio);
                column++;
                _workbookManager.setCellValueBorder(row, column, data.Comprobante.LugarExpedicion);
                column++;

                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMetodoPago(data.Comprobante.MetodoPago));
                column++;

                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertFormaPagoUtil(data.Comprobante.FormaPago));
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.CondicionesPago);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante.TipoCambio);
                column++;

                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMoneda(data.Comprobante.Moneda));
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Comprobante?.Receptor?.UsoCFDI);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Concepto?.ClaveProductoServicio);
                column++;
                _workbookManager.setCellValueBorder(row, column, data.Concepto?.Descripcion);
                column++;
                _workbookManager.setCellValueBorder(row, column, data.Concepto?.ClaveUnidad);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Concepto?.Unidad);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Concepto?.Cantidad);
                column++;

                _workbookManager.setCellValueBorder(row, column, data.Concepto?.NumeroIdentificacion);
                column++;

                // Money values go through setCellValueBorderNumber, while Cantidad and the text
                // fields go through setCellValueBorder.
                _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.ValorUnitario);
                column++;

                _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.Importe);
                column++;

                _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.Descuento);
                column++;

                
                    // Third-party RFC and name take two columns on every row; null is passed when
                    // the concept or its model is missing.
                    _workbookManager.setCellValueBorder(row, column, data.Concepto?.PorCuentaTerceroModel?.RFC);
                    column++;
                    _workbookManager.setCellValueBorder(row, column, data.Concepto?.PorCuentaTerceroModel?.Nombre);
                    column++;
                // Uses ?. on Concepto and PorCuentaTerceroModel, so a missing model takes the
                // padding branch below.
                if (data.Concepto?.PorCuentaTerceroModel?.porCuentaTerceroTrasladadoModels != null)
                {
                    



                    // Each transfer takes three columns: Impuesto and Importe as numbers, and
                    // TasaCouta as text.
                    IList<Common.src.Model.ConceptoPorCuentaParte.PorCuentaTerceroTrasladadoModel> _impuestosTrasladados = data.Concepto.PorCuentaTerceroModel.porCuentaTerceroTrasladadoModels;
                    // Recorded for the max tracking that runs after the tax columns.
                    total_impuesto_trasladado = _impuestosTrasladados.Count();
                    if (_impuestosTrasladados.Count() > 0)
                    {
                        foreach (Common.src.Model.ConceptoPorCuentaParte.PorCuentaTerceroTrasladadoModel item in _impuestosTrasladados)
                        {
                            _workbookManager.setCellValueBorderNumber(row, column, item.Impuesto);
                            column++;
                            _workbookManager.setCellValueBorder(row, column, item.TasaCouta);
                            column++;
                            _workbookManager.setCellValueBorderNumber(row, column, item.Importe);
                            column++;
                        }


                    }
                    // Pads up to countMaxTrasladado with empty, empty, 0. Example: with a maximum
                    // of 3 and 1 transfer on this row, one real group and two padding groups fill
                    // 9 columns. If a row has more than the maximum, the difference is negative
                    // and no padding is added.
                    int resto_tr_add = countMaxTrasladado - total_impuesto_trasladado;
                    for (int i = 0; i < resto_tr_add; i++)
                    {
                        _workbookManager.setCellValueBorder(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorder(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, 0);
                        column++;
                    }
                   

                    // The totals come after the padded groups so they land in the same column on
                    // every row.
                    _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.TotalTrasladadoIVA);
                    column++;
                    _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.TotalTrasladoIEPS);
                    column++;
                }
                else
                {
                    // With no list on this item, the row gets all padding groups and then the
                    // totals. When no row in the body has a transferred tax, the padding is
                    // skipped.
                    if (countMaxTrasladado != 0)
                    {
                        for (int i = 0; i < countMaxTrasladado; i++)
                        {
                            _workbookManager.setCellValueBorder(row, column, "");
                            column++;
                            _workbookManager.setCellValueBorder(row, column, "");
                            column++;
                            _workbookManager.setCellValueBorderNumber(row, column, 0);
                            column++;
                        }
                    }

                    _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.TotalTrasladadoIVA);
                    column++;
                    _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.TotalTrasladoIEPS);
                    column++;
                }

                // Retained taxes follow the same pattern with two columns per group: Impuesto as
                // text and Importe as a number.
                if (data.Concepto?.PorCuentaTerceroModel?.porCuentaTerceroRetenidoModels != null)
                {
                    // Materialized with ToList so that Count and the loop below work on the same
                    // list.
                    var retenidos = data.Concepto.PorCuentaTerceroModel.porCuentaTerceroRetenidoModels
                    .AsParallel()
                    .ToList();

                    total_impuesto_retenido = retenidos.Count();
                    if (total_impuesto_retenido > 0)
                    {

                        foreach (var item in retenidos)
                        {
                            _workbookManager.setCellValueBorder(row, column, item.Impuesto);
                            column++;
                            _workbookManager.setCellValueBorderNumber(row, column, item.Importe);
                            column++;
                        }
                    }


                    // Padding groups are empty text and 0. Example: with a maximum of 2 and an
                    // empty, non-null list, two padding groups fill 4 columns, then the three
                    // totals follow.
                    int resto_return_add = countMaxRetenido - total_impuesto_retenido;
                    for (int i = 0; i < resto_return_add; i++)
                    {
                        _workbookManager.setCellValueBorder(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, 0);
                        column++;
                    }


                    
                    // Concepto is read directly here because this branch is only reached when the
                    // ?. chain above found it non-null.
                    _workbookManager.setCellValueBorderNumber(row, column, data.Concepto.TotalRetenidoIVA);
                    column++;

                    _workbookManager.setCellValueBorderNumber(row, column, data.Concepto.TotalRetenidoIEPS);
                    column++;

                    _workbookManager.setCellValueBorderNumber(row, column, data.Concepto.TotalRetenidoISR);
                    column++;
                }
                else
                {
                    // When countMaxRetenido is zero, this branch writes nothing, so the three
                    // retained totals are not written for such rows.
                    if (countMaxRetenido != 0)
                    {
                        for (int i = 0; i < countMaxRetenido; i++)
                        {
                            _workbookManager.setCellValueBorder(row, column, "");
                            column++;
                            _workbookManager.setCellValueBorderNumber(row, column, 0);
                            column++;
                        }

                        // Concepto is read with ?. in this branch, since it may be null here.
                        _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.TotalRetenidoIVA);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.TotalRetenidoIEPS);
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, data.Concepto?.TotalRetenidoISR);
                        column++;
                    }
                }


                // Raises the header group counts to this row's counts. Because the locals carry
                // over between rows, a row without a list contributes the last recorded count.
                if (totalImpuestoTrasladado < total_impuesto_trasladado)
                {
                    totalImpuestoTrasladado = total_impuesto_trasladado;
                }
                if (totalImpuestoRetenido < total_impuesto_retenido)
                {
                    totalImpuestoRetenido = total_impuesto_retenido;
                }


                // Moves on to the next sheet row and running number.
                row++;
                count_cfdi += 1;
                // Logs progress once tmp exceeds 50. Trace: tmp is checked before it is
                // incremented, so the first log comes on row 52 with total_base_datos at 51, and
                // the next on row 103 with 102. After the first log, one comes every 51 rows.
                if (tmp > 50)
                {
                    LoggerService.LogInfo($"Generando el reporte - total: {total_base_datos} - {total_tot}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Generando el reporte{Environment.NewLine}" + $"total: {total_base_datos} - {total_tot}", TipoLog.LOG_CONSOLE);
                    tmp = 0;
                }
                tmp += 1;
                total_base_datos += 1;


            }
            // Logged only to the info log once every item has been written.
            LoggerService.LogInfo($"Se termino de generar el reporte de conceptos terceros de todas las versiones", TipoLog.LOG_INFO);


        }


        /// <summary>
        /// Fills the whole given row with the current BGcOLOR as a solid pattern. The colour itself
        /// is chosen by the UUID toggle in createBody.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
           

        }

        /// <summary>
        /// Saves through the manager and logs the path only after the save returns. Exceptions are
        /// logged and swallowed, and this is returned for chaining.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos terceros de todas las versiones | " + ex.Message, TipoLog.LOG_INFO);
            }


            return this;
        }

        /// <summary>
        /// Expects create to have set _body, since ToList is called on it first. Then it drops the
        /// reference, disposes the workbook manager, waits for pending finalizers and forces a
        /// generation 2 collection.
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
