/*
 * Builds a single-sheet Excel report of CFDI 3.3 line items through the injected
 * IReporteadorEPPlus wrapper, writing one worksheet row per entry of the input collection. create
 * stores the input, initializes the workbook and styles row 1. It then runs createBody before
 * creteHeaders, because the body pass records how many transferred and retained taxes the widest
 * line item has, and the header pass reads those totals to decide how many tax column groups to
 * label. Rows are sorted by issue date, numbered, and shaded in two colors that alternate whenever
 * the UUID changes from one row to the next. save writes the workbook to a path, and Dispose
 * releases the data and the wrapper. The color and tax-total fields are never reset, so a second
 * create on the same instance starts from the values the first one left behind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using Common.src.Utilerias;
using Common.Loggin;

namespace Reporteador.src.Conceptos.V33.XLSX
{
    /// <summary>
    /// Implementación de la interfaz IReporteConceptos para la versión 3.3.
    /// Este clase tiene la responsabilidad de generar el reporte de conceptos en la
    /// versión 3.3. Está diseñada para abordar los requisitos específicos de esta versión,
    /// ofreciendo una solución única para la generación de reportes de conceptos en el
    /// formato 3.3.
    /// </summary>
    public class ReporteConceptosV33 : IReporteConceptos
    {
        /// <summary>
        /// Instancia de la clase IReporteadorEPPlus encargada de gestionar la generación de reportes.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Colección de parámetros utilizados en el reporte.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;

        /// <summary>
        /// Mantiene el conteo máximo de registros de impuestos retenidos encontrados.
        /// </summary>
        private int countMaxRetenido;

        /// <summary>
        /// Mantiene el conteo máximo de registros de impuestos trasladados encontrados.
        /// </summary>
        private int countMaxTrasladado;

        /// <summary>
        /// Total de impuestos trasladados acumulados en el reporte.
        /// </summary>
        private double totalImpuestoTrasladado = 0;

        /// <summary>
        /// Total de impuestos retenidos acumulados en el reporte.
        /// </summary>
        private double totalImpuestoRetenido = 0;

        /// <summary>
        /// Color de fondo por defecto para las celdas del reporte.
        /// </summary>
        Color BGcOLOR = Color.FromArgb(255, 237, 215);

        /// <summary>
        /// Color de fondo para el encabezado del reporte.
        /// </summary>
        Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Constructor de la clase.
        /// </summary>
        /// <param name="workBookManager">
        /// (Opcional) Instancia de IReporteadorEPPlus utilizada para inyectar dependencias.
        /// Si se pasa como null, se creará una instancia por defecto de ExcelPackageManager.
        /// </param>
        public ReporteConceptosV33(IReporteadorEPPlus workBookManager = null)
        {
            // When no wrapper is passed, the instance builds its own ExcelPackageManager. Either
            // way, Dispose later disposes whichever wrapper is held here, including an injected
            // one.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Metodo para crear el reporte de conceptos versión 3.3.
        /// </summary>
        /// <param name="body">Datos a procesar para el reporte que esta dentro de un wrapper (ParametrosReporteBuilder).</param>
        /// <returns>La misma instancia del reporte (IReporter, para encadenar llamadas si es necesario).</returns>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any failure is logged and rethrown, so the caller does not call save on whatever
            // was written before the error.
            try
            {
                // A null builder makes this line throw, and the catch below logs the message and
                // rethrows. createBody later replaces the stored collection with a date-sorted
                // list, and Dispose releases it.
                _body = body.ParametrosReporteConceptos;
                // The wrapper is initialized here, before the styling and the cell writes below
                // reach its worksheet.
                _workbookManager.init("Reporte conceptos Versión 3.3");
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3");
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3", TipoLog.LOG_INFO);

                //Establecer el aspecto del encabezado
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                // Row 1 gets a solid dark fill with white 12-point text. Body rows start at row 2,
                // so the row fills that BGColor sets later never touch the header row.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // Order matters: createBody fills totalImpuestoTrasladado and
                // totalImpuestoRetenido, and creteHeaders reads them to decide how many numbered
                // tax header groups to write. If the two calls were swapped, both totals would
                // still be 0, so no Trasladado or Retenido group headers would appear while the
                // body still fills those columns.
                createBody();
                creteHeaders();

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte conceptos Versión 3.3 | " + ex.Message);
                throw;
            }

            // Returning the instance lets the caller chain save directly after create.
            return this;
        }
        /// <summary>
        /// Crea los encabezados del reporte, verificando los totales de impuestos trasladados y retenidos.
        /// </summary>
        private void creteHeaders()
        {
            // rowExcel starts at 1 and is replaced by the value each setCellValueHeader call
            // returns. That value feeds the next format and header calls, so the headers are
            // placed in exactly the order written here. That order must match the order of the
            // cell writes in createBody, one for one, so adding or moving a column means changing
            // both methods.
            int rowExcel = 1;

            // Each header is preceded by a format call that sets width and horizontal alignment
            // for the same position. The AndFontXColor variant, used only for the two counter
            // columns, also passes white, matching the white-on-dark cells createBody writes
            // there. The AndFormatNumber variant marks the numeric columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(rowExcel, 5, ExcelHorizontalAlignment.Left, Color.White);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(rowExcel, 5, ExcelHorizontalAlignment.Left, Color.White);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "N° Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 45, ExcelHorizontalAlignment.Left);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 20, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 45, ExcelHorizontalAlignment.Left);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "RFC Emisor");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 45, ExcelHorizontalAlignment.Left);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 45, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Régimen Fiscal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "PACCertificador");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 20, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 20, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 15, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 20, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Lugar Expedición");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 40, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Método de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 30, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Condiciones de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 20, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Uso CFDI");

            ////
            //// Conceptos
            ////
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
            // Counting from the first header, this is the 25th. In createBody, cel is also 25
            // after the 24 comprobante writes. The nine line-item headers end with Descuento as
            // the 33rd, and the tax groups follow it.
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 100, ExcelHorizontalAlignment.Left);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 25, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 25, ExcelHorizontalAlignment.Center);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 25, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 25, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 25, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Descuento");

            // totalImpuestoTrasladado is the largest transferred-tax count that createBody
            // recorded, and the loop adds five headers per tax, numbered from 1. With a value of
            // 2, the headers run Base 1, Impuesto 1, Tipo o Factor 1, Tasa o Cuota 1, Importe 1,
            // then the same five ending in 2. This matches the five cells per tax that the body
            // writes. With 0, no group headers are written.
            if (totalImpuestoTrasladado > 0)
            {
                int count = 1;
                for (int i = 0; i < totalImpuestoTrasladado; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Trasladado - Base " + count.ToString());


                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Trasladado - Impuesto " + count.ToString());


                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Trasladado - Tipo o Factor " + count.ToString());


                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Trasladado - Tasa o Cuota " + count.ToString());


                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Trasladado - Importe " + count.ToString());

                    count++;
                }
            }

            // The two transferred totals are written even when no line item has transferred taxes,
            // and so are their body cells.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Total Trasladado IEPS");


            // Retained taxes follow the same scheme: one group of five numbered headers per unit
            // of totalImpuestoRetenido. The groups are placed after the two transferred totals,
            // the same place where the body writes the retained cells.
            if (totalImpuestoRetenido > 0)
            {
                int count = 1;
                for (int i = 0; i < totalImpuestoRetenido; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Retenido - Base " + count.ToString());


                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Retenido - Impuesto " + count.ToString());


                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Retenido - Tipo o Factor " + count.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(rowExcel, 35, ExcelHorizontalAlignment.Center);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Retenido - Tasa o Cuota " + count.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
                    rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Retenido - Importe " + count.ToString());


                    count++;
                }
            }
            // The three retained totals (IVA, IEPS, ISR) close the header row whether or not any
            // line item has retained taxes.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Total Retenido IVA");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Total Retenido IEPS");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(rowExcel, 35, ExcelHorizontalAlignment.Right);
            rowExcel = _workbookManager.setCellValueHeader(rowExcel, "Total Retenido ISR");
        }

        /// <summary>
        /// Metodo para la creación del Cuerpo del reporte.
        /// </summary>
        private void createBody()
        {
            // row starts at 2 because row 1 holds the headers. cel is reset to 1 for every item
            // and advanced once per written cell, so its value is always the column of the next
            // write.
            int row = 2;
            int cel = 1;
            // count numbers every written row from 1. countNumRows numbers comprobantes instead
            // and advances only when the UUID differs from the one kept in uuidAnterior for the
            // previous row.
            int count = 1;
            // These hold the size of the current item's tax lists. They are assigned only inside
            // the branches where a list exists, and they feed the running maxima updated at the
            // end of each pass.
            int countTrasladados = 0;
            int countRetenidos = 0;
            int countNumRows = 0;
            string uuidAnterior = "";

            // These calls return the largest number of retained and of transferred taxes across
            // all items. Each row pads its tax groups up to these maxima so that the totals
            // written after the groups land in the same column on every row.
            countMaxRetenido = ReporteConceptosUtil.selectMaxCountConceptosImpuestoRetenidos(_body);
            countMaxTrasladado = ReporteConceptosUtil.selectMaxCountConceptosImpuestoTrasladados(_body);

            int x = 0;
            int processed = 0;
            // The count is taken once, before sorting, and is used only in the progress log lines
            // together with processed.
            int total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos v33 total: " + total.ToString());
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos v33 total: " + total.ToString(), TipoLog.LOG_INFO);

            // Ordenado
            _body = _body.OrderByDescending(c => c.Comprobante.Fecha).ToList();

            // The loop runs over the list sorted by Comprobante.Fecha, newest first.
            // OrderByDescending keeps the earlier order for equal dates, and ToList replaced _body
            // so the sort runs once and Dispose sees this list. The sort key and the cells below
            // read Comprobante without a null check, so a null Comprobante throws, and create logs
            // and rethrows.
            foreach (var item in _body)
            {
                // Only a change of UUID between consecutive rows starts a new comprobante number
                // and flips the background color. Line items of one comprobante share both only
                // while they stay adjacent after the sort.
                if (uuidAnterior != item.Comprobante.UUID)
                {
                    uuidAnterior = item.Comprobante.UUID;
                    countNumRows++;

                    // BGcOLOR toggles between two fills and starts at (255, 237, 215), so the
                    // first row already flips it to (192, 211, 255). Example: for UUIDs A, A, B,
                    // rows 2 and 3 get (192, 211, 255) and row 4 gets (255, 237, 215).
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }

                // Paints the whole row with the current BGcOLOR before its cells are written. The
                // status and type arguments are passed along, but the shading comes only from the
                // toggled field.
                BGColor(row, item.Comprobante.Status, item.Comprobante.Tipo);

                cel = 1;
                // The two counter cells use white text on the header color instead of the row
                // fill, so the numbering columns look like the header row.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, cel, count.ToString(), Color.White, RGB_COLOR_HEADER); //N°
                cel++;

                // Within the first comprobante, three adjacent line items show 1, 2, 3 in the
                // first column and 1, 1, 1 in this one.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, cel, countNumRows.ToString(), Color.White, RGB_COLOR_HEADER); //N° comprobante
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.UUID); //UUID
                cel++;

                _workbookManager.setCellValueBorder(row, cel, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha)); //Fecha
                cel++;

                // TimbreFiscal is read without a null check, so an item without it throws, and the
                // report fails through the catch in create.
                _workbookManager.setCellValueBorder(row, cel, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado)); //Fecha Timbrado
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Movimiento); //Movimiento
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Version); //Version
                cel++;

                // Receptor and Emisor are read with ?., so a missing party leaves these cells with
                // null values instead of stopping the report.
                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Receptor?.RFC); //RFC Receptor
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Receptor?.Nombre); //Razón social receptor
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Emisor?.RFC); //RFC
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Emisor?.Nombre); //Nombre emisor
                cel++;

                _workbookManager.setCellValueBorder(row, cel, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal)); //RegimenFiscal
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.PacCertificador); //PacCertificador
                cel++;

                //Estatus
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, cel,
                    item.Comprobante.Status,
                    Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                // The Estatus cell just written gets its own background from BGColorStatus. The
                // Tipo de Comprobante cell next uses the same helper with the Tipo field, while
                // its text comes from TipoComprobante. Both cells therefore show a color of their
                // own over the row's alternating fill.
                cel++;

                //Tipo de comprobante
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, cel,
                    CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante),
                    Color.Black,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Serie);
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.Folio);
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.LugarExpedicion);
                cel++;

                // Método de pago, forma de pago, moneda and, above, régimen fiscal are turned into
                // display text by CFDIUtil before writing. Serie, folio, lugar de expedición,
                // condiciones and tipo de cambio are written as stored.
                _workbookManager.setCellValueBorder(row, cel, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                cel++;

                _workbookManager.setCellValueBorder(row, cel, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.CondicionesPago);
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante.TipoCambio);
                cel++;

                _workbookManager.setCellValueBorder(row, cel, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Comprobante?.Receptor?.UsoCFDI); //ClaveUSoCFDI
                cel++;

                /*
                 * CONCEPTOS
                 */
                _workbookManager.setCellValueBorder(row, cel, item.Concepto?.ClaveProductoServicio); //ClaveProductoServicio
                // Every line-item field is read with ?. on Concepto, so an item without a Concepto
                // still writes its nine cells, with null values, and keeps the row's column count.
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Concepto?.Descripcion); //Descripcion
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Concepto?.ClaveUnidad); //Clave unidad
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Concepto?.Unidad); //Unidad
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Concepto?.Cantidad); //Cantidad
                cel++;

                _workbookManager.setCellValueBorder(row, cel, item.Concepto?.NumeroIdentificacion); //NumeroIdentificacion
                cel++;

                // Valor unitario, importe and descuento use the numeric write, in line with the
                // number-formatted columns that creteHeaders sets up for them.
                _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.ValorUnitario); //Valor Unitario
                cel++;

                _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.Importe); //Importe
                cel++;

                _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.Descuento); //Descuento
                cel++;

                // Impuestos trasladados
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    // Each tax entry takes five cells: base, impuesto, tipo factor, tasa o cuota
                    // and importe. These are the same five headers that creteHeaders writes per
                    // group.
                    IList<ConceptoImpuestoTrasladadoModel> listTrasladados = item.Concepto.ConceptoImpuestosTrasladados;

                    countTrasladados = listTrasladados.Count();

                    if (listTrasladados.Count() > 0)
                    {
                        foreach (var impuestoTrasladado in listTrasladados)
                        {
                            _workbookManager.setCellValueBorderNumber(row, cel, impuestoTrasladado.Base); //Base Trasladado
                            cel++;
                            // The impuesto cell joins the tax code and the text that
                            // TipoImpuestoUtil returns for it with a hyphen.
                            _workbookManager.setCellValueBorderNumber(row, cel, impuestoTrasladado.Impuesto + "-" + TipoImpuestoUtil.parseValueImpuestoToDescription(impuestoTrasladado.Impuesto)); //Impuesto Trasladado
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, impuestoTrasladado.TipoFactor); //Tipo Factor Trasladado
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, impuestoTrasladado.TasaCouta); //Tasa o cuota Trasladado
                            cel++;
                            _workbookManager.setCellValueBorderNumber(row, cel, impuestoTrasladado.Importe); //Importe Trasladado
                            cel++;
                        }
                    }

                    // Padding keeps the totals aligned. With countMaxTrasladado 3 and an item with
                    // one transferred tax, one real group and two empty groups fill 15 cells, so
                    // the IVA and IEPS totals fall in the same columns as on every other row. With
                    // an empty list, all groups are padding.
                    var result = countMaxTrasladado - countTrasladados;
                    // Agregar filas vacias
                    for (var i = 0; i < result; i++)
                    {
                        // In a padding group, the base and importe cells get 0 and the three text
                        // cells get an empty string.
                        _workbookManager.setCellValueBorderNumber(row, cel, 0); //Base Trasladado
                        cel++;
                        _workbookManager.setCellValueBorder(row, cel, ""); //Impuesto Trasladado
                        cel++;
                        _workbookManager.setCellValueBorder(row, cel, ""); //Tipo Factor Trasladado
                        cel++;
                        _workbookManager.setCellValueBorder(row, cel, ""); //Tasa o cuota Trasladado
                        cel++;
                        _workbookManager.setCellValueBorderNumber(row, cel, 0); //Importe Trasladado
                        cel++;
                    }
                    // The two transferred totals come right after the groups, under the headers
                    // Total Trasladado IVA and Total Trasladado IEPS.
                    _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.TotalTrasladadoIVA); //Total Traslado IVA
                    cel++;
                    _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.TotalTrasladoIEPS); //Total Traslado IEPS
                    cel++;
                }
                else
                {
                    //CasO de que sea factura pero no tenga impuestos
                    if (countMaxTrasladado != 0)
                    {
                        // A line item without a transferred-tax list still fills all the tax
                        // columns, so its later columns line up with the other rows. When no item
                        // has transferred taxes, only the two totals below are written.
                        for (var i = 0; i < countMaxTrasladado; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(row, cel, 0); //Base Trasladado
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, ""); //Impuesto Trasladado
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, ""); //Tipo Factor Trasladado
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, ""); //Tasa o cuota Trasladado
                            cel++;
                            _workbookManager.setCellValueBorderNumber(row, cel, 0); //Importe Trasladado
                            cel++;
                        }
                    }
                    // In this branch Concepto itself may be null, so the totals are read with ?.
                    // and may be written as null values.
                    _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.TotalTrasladadoIVA); //Total Traslado IVA
                    cel++;
                    _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.TotalTrasladoIEPS); //Total Traslado IEPS
                    cel++;
                }

                // Impuestos retenidos
                if (item.Concepto?.ConceptoImpuestosRetenidos != null)
                {
                    // This copy only supplies the count. The loop below iterates the original
                    // collection, so the values are written in that collection's own order.
                    List<ConceptoImpuestoRetenidoModel> listRetenidos = item.Concepto.ConceptoImpuestosRetenidos.AsParallel().ToList();

                    countRetenidos = listRetenidos.Count();

                    if (countRetenidos > 0)
                    {
                        foreach (var impuestoRetenido in item.Concepto.ConceptoImpuestosRetenidos)
                        {
                            _workbookManager.setCellValueBorderNumber(row, cel, impuestoRetenido.Base); //Base Retenido
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, impuestoRetenido.Impuesto + "-" + TipoImpuestoUtil.parseValueImpuestoToDescription(impuestoRetenido.Impuesto)); //Impuesto Retenido
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, impuestoRetenido.TipoFactor); //Tipo Factor Retenido
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, impuestoRetenido.TasaCouta); //Tasa o cuota Retenido
                            cel++;
                            _workbookManager.setCellValueBorderNumber(row, cel, impuestoRetenido.Importe); //Importe Retenido
                            cel++;
                        }
                    }

                    // Retained taxes are padded the same way: the gap to countMaxRetenido is
                    // filled with empty five-cell groups so the three retained totals land in the
                    // same columns on every row. Example: with a maximum of 2 and an item with
                    // none, two groups of 0, blank, blank, blank, 0 are written.
                    var result = countMaxRetenido - countRetenidos;
                    // Agregar filas vacias
                    for (var i = 0; i < result; i++)
                    {
                        _workbookManager.setCellValueBorderNumber(row, cel, 0); //Base Retenido
                        cel++;
                        _workbookManager.setCellValueBorder(row, cel, ""); //Impuesto Retenido
                        cel++;
                        _workbookManager.setCellValueBorder(row, cel, ""); //Tipo Factor Retenido
                        cel++;
                        _workbookManager.setCellValueBorder(row, cel, ""); //Tasa o cuota Retenido
                        cel++;
                        _workbookManager.setCellValueBorderNumber(row, cel, 0); //Importe Retenido
                        cel++;
                    }
                    // Concepto is read without ?. here. This branch is entered only when
                    // item.Concepto?.ConceptoImpuestosRetenidos was not null, so Concepto exists.
                    _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto.TotalRetenidoIVA); //Total Retenido IVA
                    cel++;
                    _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto.TotalRetenidoIEPS); //Total Retenido IEPS
                    cel++;
                    _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto.TotalRetenidoISR); //Total Retenido ISR
                    cel++;
                }
                else
                {
                    //CasO de que sea factura pero no tenga impuestos
                    if (countMaxRetenido != 0)
                    {
                        // Unlike the transferred branch, the three retained totals here sit inside
                        // the countMaxRetenido check. When no item has retained taxes, a row
                        // without a retained list ends after the transferred totals and writes
                        // nothing under the three retained-total headers.
                        for (var i = 0; i < countMaxRetenido; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(row, cel, 0); //Base Retenido
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, ""); //Impuesto Retenido
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, ""); //Tipo Factor Retenido
                            cel++;
                            _workbookManager.setCellValueBorder(row, cel, ""); //Tasa o cuota Retenido
                            cel++;
                            _workbookManager.setCellValueBorderNumber(row, cel, 0); //Importe Retenido
                            cel++;
                        }
                        // Concepto may be null in this branch, so these totals are read with ?.
                        // and may be written as null values.
                        _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.TotalRetenidoIVA); //Total Retenido IVA
                        cel++;
                        _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.TotalRetenidoIEPS); //Total Retenido IEPS
                        cel++;
                        _workbookManager.setCellValueBorderNumber(row, cel, item.Concepto?.TotalRetenidoISR); //Total Retenido ISR
                        cel++;
                    }
                }

                // totales
                if (totalImpuestoTrasladado < countTrasladados)
                {
                    // These fields keep the largest counts seen across all rows. creteHeaders runs
                    // after this method and uses them to size its tax header groups.
                    totalImpuestoTrasladado = countTrasladados;
                }

                if (totalImpuestoRetenido < countRetenidos)
                {
                    totalImpuestoRetenido = countRetenidos;
                }

                ////
                //// SALTO DE LINEA Y AUMENTANDO CONTADOR DEL BREAK
                ////
                row++;
                count++;


                // x is checked before it is incremented, so the first progress log fires on the
                // 52nd item and reports processed = 51, because processed does not yet include the
                // current item. x then restarts at 0, and the next log fires on the 103rd item, so
                // logs come every 51 items after that.
                if (x > 50)
                {
                    LoggerService.LogInfo("Generando el reporte - total: " + processed.ToString() + " - " + total.ToString());
                    LoggerService.LogInfo("Generando el reporte" + Environment.NewLine + "total: " + processed.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    x = 0;
                }
                x++;
                processed++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos de la versión 3.3");
        }

        /// <summary>
        /// Pinta el fondo de una fila de acuerdo al estatus y tipo de documento.
        /// </summary>
        /// <param name="row">Número de fila.</param>
        /// <param name="status">Estatus del documento (ej. Vigente, Cancelado).</param>
        /// <param name="tipo">Tipo de documento (ej. Ingreso, Egreso, etc.).</param>
        public void BGColor(int row, string status, string tipo)
        {
            // Sets a solid fill on the whole worksheet row using the current value of BGcOLOR. The
            // caller toggles that field first, so the color depends on the order of calls, not on
            // status or tipo, which are not read here.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }

        /// <summary>
        /// Guarda el reporte de conceptos en la ruta especificada.
        /// </summary>
        /// <param name="path">Ruta y nombre del archivo en el cual se guardará el reporte.</param>
        /// <returns>La misma instancia del reporte, por si se desea encadenar llamadas.</returns>
        public IReporter save(string path)
        {
            // Errors while saving are logged and rethrown, so the caller learns that the file was
            // not written.
            try
            {
                // Writes the workbook that the wrapper holds, the one create filled, to path. The
                // log line below runs only if saving returns without an exception.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos 3.3 | " + ex.Message);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Libera los recursos utilizados por la instancia de la clase.
        /// </summary>
        public void Dispose()
        {
            // If create never ran, _body is still null and this line throws, so the wrapper below
            // is not disposed.
            _body.ToList().Clear();
            _body = null;

            // The wrapper is disposed whether it was injected or built by the constructor.
            _workbookManager.Dispose();

            // After the data and wrapper references are released, this waits for pending
            // finalizers and then requests a collection of all generations up to 2.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
