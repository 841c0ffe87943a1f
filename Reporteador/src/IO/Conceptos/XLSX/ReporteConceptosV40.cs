/*
 * Builds an Excel worksheet of CFDI 4.0 invoice concepts, with one row per
 * ParametrosReporteConceptos item and a header in row 1. create stores the builder's concept list,
 * initializes the workbook and styles row 1. It writes the body from row 2 and only then writes
 * the headers, because the number of repeated tax column groups is learned while the body is
 * written. Rows are sorted by Fecha descending, numbered, and shaded in a color that alternates
 * each time the UUID changes. Each concept's transferred and retained taxes fill five-column
 * groups, padded up to the largest count found in the input; save writes the file, and Dispose
 * releases the workbook manager.
 */
using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Model;
using CFDIUtil = Common.src.Utilerias.CFDI.CFDIUtil;
using DatetimeUtils = Common.src.Utilerias.DatetimeUtils;
using TipoImpuestoUtil = Common.src.Utilerias.CFDI.TipoImpuestoUtil;
using Reporteador.src.Utils;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;
using Common.src.Enum;

namespace Reporteador.src.IO.Conceptos.XLSX
{
    /// <summary>
    /// Reporte de conceptos versión  4.0
    /// </summary>
    public class ReporteConceptosV40 : Reporteador.src.Conceptos.IReporteConceptos
    {

        /// <summary>
        /// Header package de Excel
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Body del reporte completo
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;

        /// <summary>
        /// Total de impuestos trasladados
        /// </summary>
        private double totalImpuestoTrasladado = 0;

        /// <summary>
        /// Total de impuestos retenidos
        /// </summary>
        private double totalImpuestoRetenido = 0;

        /// <summary>
        /// Largest number of retained and transferred taxes on any single concept across the whole
        /// body, computed by ReporteConceptosUtil at the start of createBody; every row is padded
        /// up to these counts so the per-concept totals land in the same columns on every row.
        /// </summary>
        private int countMaxRetenido;
        private int countMaxTrasladado;

        /// <summary>
        /// BGColor de las filas
        /// </summary>
        private Color BGcOLOR = Color.FromArgb(255, 237, 215);
        /// <summary>
        /// Dark fill for the header row and for the two counter cells at the start of each data
        /// row, always paired with white text.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);


        /// <summary>
        /// Passing no manager (or null) makes the report build its own ExcelPackageManager; passing
        /// one lets the caller supply the workbook implementation, which this class then uses for
        /// every cell write and disposes in Dispose.
        /// </summary>
        public ReporteConceptosV40(IReporteadorEPPlus workBookManager = null)
        {
            // Every later call goes through this field, so it must be set before create runs; the
            // null check is the only default path.
            _workbookManager = workBookManager == null ? new ExcelPackageManager() : workBookManager;
        }
        
        /// <summary>
        /// Entry point of the report: it fills the sheet in memory and returns this instance so the
        /// caller can chain save(path) on it.
        /// </summary>
        public IReporter create(Reporteador.src.Parametros.ParametrosReporteBuilder body)
        {
            // Any failure is logged and rethrown, so the caller does not chain save() on an
            // incomplete sheet.
            try
            {
                // Only the conceptos list of the builder is read; createBody later replaces this
                // field with a sorted list.
                _body = body.ParametrosReporteConceptos;

                // init must run before getWorksheet is used below, since every row style and cell
                // write targets the worksheet it prepares.
                _workbookManager.init("Reporte conceptos Versión 4.0");

                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 4.0");
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 4.0", TipoLog.LOG_INFO);

                // Row 1 is styled as a whole row before any header text exists, so each header
                // cell written later by creteHeaders takes the dark fill, white font and size 12.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // Order matters: createBody records in totalImpuestoTrasladado and
                // totalImpuestoRetenido the largest tax counts it wrote, and creteHeaders reads
                // them to decide how many repeated tax header groups to emit.
                createBody();
                creteHeaders();

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte conceptos Versión 4.0 | " + e.Message);
                throw;
            }

            // Reached only when no exception was thrown, because the catch block rethrows.
            return this;
        }

        /// <summary>
        /// Writes row 1 from column 1 onward in the same order createBody writes cells: 34 fixed
        /// columns, then the transferred tax groups and two totals, then the retained tax groups
        /// and three totals.
        /// </summary>
        private void creteHeaders()
        {
            // Each setCellValueHeader call returns the column that the next header uses, and the
            // format call before it is applied to that same column, so reordering a pair shifts
            // every later header.
            int col = 1;
            // The first two columns hold the row counter and the comprobante counter, which
            // createBody paints with white text on the dark header color.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Center, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Center, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N° Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "PACCertificador");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Lugar Expedición");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Método de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Uso CFDI");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Clave Producto Servicio");

            // Descripción gets the widest setting (100) and is centered, unlike most text columns,
            // which are left aligned.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 100, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Unidad");

            // Quantity and amount columns use the number-format variant with a null format
            // argument and right alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Objeto de Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Descuento");


            // totalImpuestoTrasladado is the largest per-row transferred tax count seen in
            // createBody; for example, a value of 2 emits ten headers, Base 1 through Importe 1
            // and Base 2 through Importe 2, starting at column 35.
            if (totalImpuestoTrasladado > 0)
            {
                int trasladado = 1;
                // The loop counter is compared against a double, but the value always holds a
                // whole count copied from an int, so it runs exactly that many times.
                for (int i = 0; i < totalImpuestoTrasladado; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Trasladado - Base " + trasladado.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
                    col = _workbookManager.setCellValueHeader(col, "Trasladado - Impuesto " + trasladado.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
                    col = _workbookManager.setCellValueHeader(col, "Trasladado - Tipo o Factor " + trasladado.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
                    col = _workbookManager.setCellValueHeader(col, "Trasladado - Tasa o Cuota " + trasladado.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Trasladado - Importe " + trasladado.ToString());

                    trasladado++;
                }
            }

            // These two totals are written whether or not any transferred tax group exists,
            // matching the two totals createBody writes in both branches of its transferred
            // section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");


            // Same five-column grouping as the transferred taxes, sized by the largest retained
            // count seen while writing the body.
            if (totalImpuestoRetenido > 0)
            {
                int retenido = 1;
                for (int i = 0; i < totalImpuestoRetenido; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Retenido - Base " + retenido.ToString());
                    
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
                    col = _workbookManager.setCellValueHeader(col, "Retenido - Impuesto " + retenido.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
                    col = _workbookManager.setCellValueHeader(col, "Retenido - Tipo o Factor " + retenido.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Left);
                    col = _workbookManager.setCellValueHeader(col, "Retenido - Tasa o Cuota " + retenido.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
                    col = _workbookManager.setCellValueHeader(col, "Retenido - Importe " + retenido.ToString());

                    retenido++;
                }
            }

            // Three retained totals (IVA, IEPS, ISR) close the header row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido IEPS");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 35, ExcelHorizontalAlignment.Right, null);
            col = _workbookManager.setCellValueHeader(col, "Total Retenido ISR");

        }

        /// <summary>
        /// Writes one row per concept item, starting at row 2, and keeps the column cursor in step
        /// with the header layout defined in creteHeaders.
        /// </summary>
        private void createBody()
        {
            int row = 2; // 1 header
            int col = 1;
            // cont numbers every row; index numbers comprobantes and only grows when the UUID
            // differs from the previous row's, so several concepts of one invoice share an index.
            int cont = 1;
            // Per-row tax counts; they are kept outside the loop and compared at the end of each
            // row to keep the running maximums used by creteHeaders.
            int totalTrasladado = 0;
            int totalRetenido = 0;
            int index = 0;
            string UUID = "";
            #region Columnas dinámicas (traslado y retenido)
            // Obtemenos el total de impuestos retenidos de comprobantes
            countMaxRetenido = ReporteConceptosUtil.selectMaxCountConceptosImpuestoRetenidos(_body);
            // Obtemenos el total de impuestos trasladados de comprobantes
            countMaxTrasladado = ReporteConceptosUtil.selectMaxCountConceptosImpuestoTrasladados(_body);
            #endregion

            // countAux throttles the progress log, contProgressBar counts rows written, and
            // countTotalProgressBar is the input size shown in those messages.
            int countAux = 0;
            int contProgressBar = 0; // Contador pintar barra dprogreso
            int countTotalProgressBar = 0; // Total que se imprimen en el Excel
            // Counted before the sort below; both lists hold the same items, so the total shown in
            // the progress messages matches the rows written.
            countTotalProgressBar = _body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos V40 total: " + countTotalProgressBar.ToString());
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos V40 total: " + countTotalProgressBar.ToString(), TipoLog.LOG_INFO);


            // Newest comprobantes come first; ToList materializes the sorted order once so the
            // foreach below does not re-run the sort.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            foreach (ParametrosReporteConceptos item in _body)
            {
                // A UUID change marks a new comprobante: it bumps the comprobante counter and
                // flips the band color. Consecutive concepts of the same invoice keep one color.
                if (UUID != item.Comprobante.UUID)
                {
                    UUID = item.Comprobante.UUID;
                    index++;
                    // Toggles between the two band colors; starting from the initial 255,237,215,
                    // the first new UUID switches the color to 192,211,255, the next back to
                    // 255,237,215, and so on.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // The whole row is filled with the current band color before its cells are
                // written; cells written below with their own background override it.
                this.BGColor(row, item.Comprobante.Status, item.Comprobante.Tipo);

                // Reset for each row, so every row starts at column 1 and lines up with the
                // headers.
                col = 1;
                // Column 1 holds the running row number and column 2 the comprobante number, both
                // styled like the header row.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, cont.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, index.ToString(), Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.UUID);
                col++;
                // Both dates pass through DatetimeUtils.dateFormatMXNullToDateTime before being
                // written.
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                col++;
                _workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Movimiento);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Version);
                col++;
                // The null-conditional reads write a null value instead of throwing when Receptor
                // or Emisor is missing.
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Receptor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Receptor?.Nombre);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Emisor?.RFC);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Emisor?.Nombre);
                col++;
                // Régimen fiscal, método de pago, forma de pago, moneda and tipo de comprobante
                // are passed through CFDIUtil converters before being written, rather than written
                // as stored.
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.PacCertificador);
                col++;
                // Status gets its own background from XColorExcelPackageUtils.BGColorStatus,
                // overriding the band color for this cell only.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, isColorVigente: true));
                col++;
                // The text comes from TipoComprobante, while the cell color is chosen from the
                // Tipo field.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, isColorVigente: true));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Serie);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.Folio);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.LugarExpedicion);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMetodoPago(item.Comprobante.MetodoPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(item.Comprobante.FormaPago));
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.CondicionesPago);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Comprobante.TipoCambio);
                col++;
                _workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                col++;
                // Concept fields are read with ?. so a row whose Concepto is null still gets its
                // comprobante columns and empty concept cells.
                _workbookManager.setCellValueBorder(row, col, item.Comprobante?.Receptor?.UsoCFDI);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.ClaveProductoServicio);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.Descripcion);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.ClaveUnidad);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.Unidad);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.Cantidad);
                col++;
                _workbookManager.setCellValueBorder(row, col, item.Concepto?.NumeroIdentificacion);
                col++;
                // Amount columns go through setCellValueBorderNumber, matching the
                // number-formatted columns set up in creteHeaders.
                _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.ValorUnitario);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, CFDIUtil.convertObjetoImpuestoUtil(item.Concepto?.ObjetoImp));
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.Importe);
                col++;
                _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.Descuento);
                // After this column the cursor is at 35, the first dynamic tax column.
                col++;

                #region Iteramos impuestos traslados
                // A non-null list writes its groups, pads the rest and writes the totals; a null
                // list (or null Concepto) goes to the else branch, which writes only padding and
                // totals.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> listadoImpuestos = item.Concepto.ConceptoImpuestosTrasladados;
                    // This count is kept for the running maximum at the end of the row as well as
                    // for the padding computed below.
                    totalTrasladado = listadoImpuestos.Count();

                    if (listadoImpuestos.Count() > 0)
                    {
                        // Each transferred tax takes five cells: base, impuesto code joined to its
                        // description, tipo factor, tasa o cuota, and importe.
                        foreach (ConceptoImpuestoTrasladadoModel itemImpuesto in listadoImpuestos)
                        {
                            _workbookManager.setCellValueBorderNumber(row, col, itemImpuesto.Base);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, itemImpuesto.Impuesto + "-" + TipoImpuestoUtil.parseValueImpuestoToDescription(itemImpuesto.Impuesto));
                            col++;
                            _workbookManager.setCellValueBorder(row, col, itemImpuesto.TipoFactor);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, itemImpuesto.TasaCouta);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, itemImpuesto.Importe);
                            col++;
                        }
                    }

                    // Padding keeps columns aligned. For example, with countMaxTrasladado 3 and a
                    // concept holding 1 tax, two filler groups (0, blank, blank, blank, 0) are
                    // written. If the difference is zero or negative, the loop does not run.
                    int distancia = (countMaxTrasladado - totalTrasladado);

                    for (int i = 0; i < distancia; i++)
                    {
                        _workbookManager.setCellValueBorderNumber(row, col, 0);
                        col++;
                        _workbookManager.setCellValueBorder(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorder(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorder(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, 0);
                        col++;
                    }

                    // The two transferred totals always follow the last group, so with
                    // countMaxTrasladado groups they sit in columns 35 + 5 × countMaxTrasladado
                    // and one after.
                    _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.TotalTrasladadoIVA);
                    col++;
                    _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.TotalTrasladoIEPS);
                    col++;
                }
                else
                {
                    // With no transferred tax list, every group is written as padding, followed
                    // by the two totals, which the header always has.
                    if (countMaxTrasladado != 0)
                    {
                        // Writes countMaxTrasladado filler groups of five cells, the same shape as
                        // the padding in the branch above.
                        for (int i = 0; i < countMaxTrasladado; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                        }
                    }

                    _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.TotalTrasladadoIVA);
                    col++;
                    _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.TotalTrasladoIEPS);
                    col++;
                }
                #endregion

                #region Iteramos impuestos retenidos
                // The same layout as the transferred section, for retained taxes, with three
                // totals instead of two.
                if (item.Concepto?.ConceptoImpuestosRetenidos != null)
                {
                    // The copied list is used for its count; the foreach below walks the concept's
                    // own list.
                    List<ConceptoImpuestoRetenidoModel> listadoImpuestos = item.Concepto.ConceptoImpuestosRetenidos.AsParallel().ToList();
                    totalRetenido = listadoImpuestos.Count();

                    if (totalRetenido > 0)
                    {
                        foreach (ConceptoImpuestoRetenidoModel itemRetenido in item.Concepto.ConceptoImpuestosRetenidos)
                        {
                            _workbookManager.setCellValueBorderNumber(row, col, itemRetenido.Base);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, itemRetenido.Impuesto + "-" + TipoImpuestoUtil.parseValueImpuestoToDescription(itemRetenido.Impuesto));
                            col++;
                            _workbookManager.setCellValueBorder(row, col, itemRetenido.TipoFactor);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, itemRetenido.TasaCouta);
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, itemRetenido.Importe);
                            col++;
                        }
                    }

                    // Example: countMaxRetenido 2 and one retained tax give one filler group of
                    // five cells before the three totals.
                    int distancia = (countMaxRetenido - totalRetenido);

                    for (int i = 0; i < distancia; i++)
                    {
                        _workbookManager.setCellValueBorderNumber(row, col, 0);
                        col++;
                        _workbookManager.setCellValueBorder(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorder(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorder(row, col, "");
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, 0);
                        col++;
                    }

                    // Concepto is read without ?. here because reaching this branch already means
                    // Concepto and its retained list are non-null.
                    _workbookManager.setCellValueBorderNumber(row, col, item.Concepto.TotalRetenidoIVA);
                    col++;
                    _workbookManager.setCellValueBorderNumber(row, col, item.Concepto.TotalRetenidoIEPS);
                    col++;
                    _workbookManager.setCellValueBorderNumber(row, col, item.Concepto.TotalRetenidoISR);
                    col++;
                }
                else
                {
                    // With no retained list on this concept, filler groups and the three totals
                    // are written only when some concept in the body has retained taxes; otherwise
                    // the row ends after the transferred totals.
                    if (countMaxRetenido != 0)
                    {
                        for (int i = 0; i < countMaxRetenido; i++)
                        {
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorder(row, col, "");
                            col++;
                            _workbookManager.setCellValueBorderNumber(row, col, 0);
                            col++;
                        }

                        _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.TotalRetenidoIVA);
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.TotalRetenidoIEPS);
                        col++;
                        _workbookManager.setCellValueBorderNumber(row, col, item.Concepto?.TotalRetenidoISR);
                        col++;
                    }
                }
               
                #endregion

                #region Obtensión máxima de traslado y retenido
                // Running maximums over all rows; creteHeaders reads them after this loop ends to
                // size its repeated tax header groups.
                if (totalImpuestoTrasladado < totalTrasladado)
                {
                    totalImpuestoTrasladado = totalTrasladado;
                }

                if (totalImpuestoRetenido < totalRetenido)
                {
                    totalImpuestoRetenido = totalRetenido;
                }
                #endregion

                // Advances to the next sheet row and row number; the comprobante number only
                // changes in the UUID check above.
                row++;
                cont++;

                // The check comes before the increment, so the first progress message is logged on
                // the 52nd row (with 51 reported written), then every 51 rows after that.
                if (countAux > 50)
                {
                    LoggerService.LogInfo("Generando el reporte - total: " + contProgressBar.ToString() + " - " + countTotalProgressBar.ToString());
                    LoggerService.LogInfo("Generando el reporte" + Environment.NewLine + "total: " + contProgressBar.ToString() + " - " + countTotalProgressBar.ToString(), TipoLog.LOG_INFO);
                    countAux = 0;
                }

                countAux++;
                contProgressBar++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos de la versión 4.0");
        }

        /// <summary>
        /// Fills the whole sheet row with the band color currently held in BGcOLOR, which
        /// createBody flips on each new UUID; the status and tipo arguments are not read here.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // A solid pattern has to be set for the background color to be shown in the cells.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }

        /// <summary>
        /// Errors while saving are logged and rethrown, so a failed save reaches the caller.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // The success message is logged only after the workbook manager's save returns
                // without throwing.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos 4.0 | " + e.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Drops the sorted body and disposes the workbook manager, so create must not be called
        /// again on this instance afterward.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            // Waits for pending finalizers, then forces a blocking full collection through
            // generation 2 to reclaim the memory held by the report.
            GC.WaitForPendingFinalizers();
            GC.Collect(2, GCCollectionMode.Forced);
        }

       
    }
}
