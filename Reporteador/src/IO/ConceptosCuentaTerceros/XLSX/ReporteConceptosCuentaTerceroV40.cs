/*
 * Builds an Excel worksheet with one row per invoice concept and its PorCuentaTercero data, using
 * an IReporteadorEPPlus workbook manager. create writes the data rows first, from row 2, sorted by
 * comprobante date with the newest first. While it writes them it records the largest number of
 * transferred and retained third-party taxes on any row. Only after that does it write the header
 * cells, because the number of repeating tax column groups in the header depends on those maxima.
 * Rows of the same UUID share a background shade that alternates between two colors, and create
 * and save return the instance so calls can be chained.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;

namespace Reporteador.src.IO.ConceptosCuentaTerceros.XLSX
{
    /// <summary>
    /// Each data row has 35 fixed columns. After them come three-column groups for transferred
    /// taxes, then two transferred totals, then two-column groups for retained taxes, and finally
    /// three retained totals. Header order in creteHeaders and cell order in createBody must stay
    /// identical, or titles will sit over the wrong data.
    /// </summary>
    class ReporteConceptosCuentaTerceroV40 : IReporter
    {
        /// <summary>
        /// Every cell and style write goes through this manager; it is set once in the constructor
        /// and disposed in Dispose.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Holds the report rows; createBody replaces it with a date-sorted query over the same
        /// rows.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;
        /// <summary>
        /// Both countMax fields are padding targets from ReporteConceptosUtil, set at the start of
        /// createBody. A row with fewer taxes than the target is filled with blank groups up to it.
        /// </summary>
        private int countMaxRetenido;
        private int countMaxTrasladado;
        /// <summary>
        /// Both totalImpuesto fields hold the longest tax list seen on any body row, raised row by
        /// row in createBody. creteHeaders reads them as loop bounds, so they are only meaningful
        /// after createBody has run.
        /// </summary>
        private double totalImpuestoTrasladado = 0;
        private double totalImpuestoRetenido = 0;
        /// <summary>
        /// Current shade for data rows. createBody swaps it between this peach value and a light
        /// blue each time the UUID changes.
        /// </summary>
        private Color BGcOLOR = Color.FromArgb(255, 237, 215);
        /// <summary>
        /// Dark gray used for the header row and for the first two cells (the two counters) of
        /// every data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// When no manager is passed, a new ExcelPackageManager is created, so the field is never
        /// null after construction.
        /// </summary>
        public ReporteConceptosCuentaTerceroV40(IReporteadorEPPlus workBookManager = null)
        {

            _workbookManager = workBookManager ?? new ExcelPackageManager();


        }
        /// <summary>
        /// Any exception is logged and swallowed, and the instance is returned anyway. A later save
        /// then writes whatever was built before the failure.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the concept parameters of the builder are used by this report.
                _body = body.ParametrosReporteConceptos;
                _workbookManager.init("Reporte conceptos Versión 4.0");
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 4.0", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 4.0", TipoLog.LOG_INFO);
                // Styles row 1, the header row, before any cells are written: solid dark gray
                // fill, white 12-point font. Body rows start at row 2.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The body must run before the headers. createBody sets totalImpuestoTrasladado
                // and totalImpuestoRetenido, which decide how many tax groups creteHeaders emits.
                // If the order is swapped, both are still zero and no tax group titles appear.
                createBody();
                creteHeaders();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte conceptos Versión 4.0 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return this;
        }
        /// <summary>
        /// Writes the header titles. Before each title, a format call sets that column's width, its
        /// horizontal alignment and, where used, a number format. setCellValueHeader then writes
        /// the title and returns the next column number, which is assigned back to colum.
        /// </summary>
        private void creteHeaders()
        {
            int colum = 1;

            // The first two columns hold the row counter and the comprobante counter. They get
            // narrow width 5 and a white font to match the dark cells createBody writes there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(colum, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            colum = _workbookManager.setCellValueHeader(colum, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(colum, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            colum = _workbookManager.setCellValueHeader(colum, "N° Comprobante");

            //hearders

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            colum = _workbookManager.setCellValueHeader(colum, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            colum = _workbookManager.setCellValueHeader(colum, "Nombre Tercero");


            // Emits one three-column title group per transferred tax, numbered from 1. For
            // example, with totalImpuestoTrasladado = 2 it adds Impuesto 1, Tasa o Cuota 1,
            // Importe 1, Impuesto 2, Tasa o Cuota 2 and Importe 2. These fill columns 36 to 41,
            // right after Nombre Tercero in column 35.
            if (totalImpuestoTrasladado > 0)
            {
                int cant = 1;
                for (int i = 0; i < totalImpuestoTrasladado; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                    colum = _workbookManager.setCellValueHeader(colum, "Trasladado Tercero - Impuesto " + cant.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                    colum = _workbookManager.setCellValueHeader(colum, "Trasladado Tercero - Tasa o Cuota " + cant.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    colum = _workbookManager.setCellValueHeader(colum, "Trasladado Tercero - Importe " + cant.ToString());
                    cant++;
                }

            }
            // The two transferred totals always get titles, whether or not any tax groups were
            // emitted, because body rows also write these two cells in both branches.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Trasladado Tercero IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Trasladado Tercero IEPS");
            // Retained tax groups are two columns wide: tax and amount. Their number comes from
            // totalImpuestoRetenido in the same way as the transferred groups.
            if (totalImpuestoRetenido > 0)
            {
                int cant = 1;
                for (int i = 0; i < totalImpuestoRetenido; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                    colum = _workbookManager.setCellValueHeader(colum, "Retenido Tercero - Impuesto " + cant.ToString());
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    colum = _workbookManager.setCellValueHeader(colum, "Retenido Tercero - Importe " + cant.ToString());
                    cant++;
                }

            }

            // These three retained totals always get titles. Body rows write the matching cells
            // only when they have a retained list or countMaxRetenido is nonzero.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(colum, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            colum = _workbookManager.setCellValueHeader(colum, "Total Retenido ISR");

        }
        /// <summary>
        /// Writes one row per concept, starting at row 2, walking the sorted rows. It keeps three
        /// counters: n counts rows, cuentaFacturasRC counts UUID changes, and colum moves left to
        /// right within a row. It also tracks the largest transferred and retained list lengths for
        /// the header pass that follows.
        /// </summary>
        private void createBody()
        {
            int fila = 2;
            int colum = 1;
            int n = 1;
            int countR = 0;
            int countT = 0;
            int cuentaFacturasRC = 0;
            string uuid = "";
            // Both maxima are read before the loop. They fix how many tax groups every row is
            // padded to, whatever its own list holds.
            countMaxRetenido = ReporteConceptosUtil.selectMaxCountConceptosImpuestoRetenidos(_body);
            countMaxTrasladado = ReporteConceptosUtil.selectMaxCountConceptosImpuestoTrasladados(_body);
            int count = 0;
            // countLog counts rows since the last progress message. count counts all rows written so
            // far.
            int countLog = 0;
            int total = 0;
            // The row count is taken before sorting and is used only in progress log messages.
            total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos terceros v33 total: " + total.ToString(), TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos terceros v33 total: " + total.ToString(), TipoLog.LOG_INFO);
            
            // The sort is lazy and is enumerated by the foreach below. OrderByDescending is
            // stable, so rows with equal Fecha keep their input order, which keeps the concepts of
            // one comprobante together when they share its date.
            _body = _body.OrderByDescending(rc => rc.Comprobante.Fecha); 
                foreach (ParametrosReporteConceptos emp in _body)
                {
                // A new group starts whenever the UUID differs from the previous row's, since uuid
                // starts empty. For example, UUIDs A, A, B give N° Comprobante 1, 1, 2 and shades
                // blue, blue, peach. A UUID that shows up again after other UUIDs counts as a new
                // group.
                if (uuid != emp.Comprobante.UUID)
                {
                    uuid = emp.Comprobante.UUID;
                    cuentaFacturasRC++;

                    // Toggles the shade. It starts as peach, so the first comprobante's rows are
                    // blue.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255)) {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    } else {
                        BGcOLOR = Color.FromArgb(192, 211, 255); 
                    }
                }
                // The whole worksheet row is filled with the current shade first. The two counter
                // cells, the status cell and the type cell are then written with their own
                // background color arguments.
                BGColor(fila, emp.Comprobante.Status, emp.Comprobante.Tipo);
                // The column is reset to 1 for each row; every write below is followed by colum++
                // so cells line up with the header order.
                colum = 1;
                    //datos

                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, colum, n.ToString(), Color.White, RGB_COLOR_HEADER);
                
                colum++;
                
                // Column 2 holds the group number, not the row number, so all concepts of one
                // comprobante show the same value here.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, colum, cuentaFacturasRC.ToString(), Color.White, RGB_COLOR_HEADER);

                colum++;
                    //datos generales
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.UUID);
                    colum++;
                    // The emission date and the stamp date both go through
                    // DatetimeUtils.dateFormatMXNullToDateTime before writing. The stamp date also
                    // reads TimbreFiscal without a null check.
                    _workbookManager.setCellValueBorder(fila, colum, DatetimeUtils.dateFormatMXNullToDateTime(emp.Comprobante.Fecha));
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, DatetimeUtils.dateFormatMXNullToDateTime(emp.Comprobante.TimbreFiscal.FechaTimbrado));
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Movimiento);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Version);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Receptor?.RFC);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Receptor?.Nombre);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Emisor?.RFC);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Emisor?.Nombre);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, CFDIUtil.convertRegimenFiscalUtil(emp.Comprobante.Emisor?.RegimenFiscal));
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.PacCertificador);
                    colum++;
                    // The status cell's background comes from
                    // XColorExcelPackageUtils.BGColorStatus on the status text. The next cell
                    // shows the converted TipoComprobante, but its color is chosen from the Tipo
                    // field.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, colum, emp.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(emp.Comprobante.Status, true));
                    colum++;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, colum, CFDIUtil.convertTipoComprobante(emp.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(emp.Comprobante.Tipo, true));
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Serie);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.Folio);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.LugarExpedicion);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, CFDIUtil.convertMetodoPago(emp.Comprobante.MetodoPago));
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, CFDIUtil.convertFormaPagoUtil(emp.Comprobante.FormaPago));
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.CondicionesPago);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante.TipoCambio);
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, CFDIUtil.convertMoneda(emp.Comprobante.Moneda));
                    colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Comprobante?.Receptor?.UsoCFDI);
                    colum++;

                // The concept columns use null-conditional access, so a row without a Concepto
                // writes null values here instead of failing.
                _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.ClaveProductoServicio);
                colum++;
                _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.Descripcion);
                colum++;
                    _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.ClaveUnidad);
                    colum++;
                _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.Unidad);
                colum++;
                _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.Cantidad);
                colum++;
                _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.NumeroIdentificacion);
                colum++;
                // The numeric concept values use setCellValueBorderNumber, matching the
                // number-formatted columns set up in creteHeaders.
                _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.ValorUnitario);
                colum++;
                _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.Importe);
                colum++;
                _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.Descuento);
                colum++;
                _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.PorCuentaTerceroModel?.RFC);
                colum++;
                _workbookManager.setCellValueBorder(fila, colum, emp.Concepto?.PorCuentaTerceroModel?.Nombre);
                colum++;

                // Transferred branch: writes each tax as Impuesto, TasaCouta and Importe. It then
                // pads up to countMaxTrasladado and writes the IVA and IEPS totals.
                if (emp.Concepto?.PorCuentaTerceroModel?.porCuentaTerceroTrasladadoModels != null)
                {
                    var lstImpuestosTrasladados = emp.Concepto.PorCuentaTerceroModel.porCuentaTerceroTrasladadoModels;

                    // countT is declared outside the loop and is only reassigned here. On a row
                    // without a list, the later max check compares the last value assigned, which
                    // can only repeat an earlier maximum.
                    countT = lstImpuestosTrasladados.Count();
                    if (lstImpuestosTrasladados.Count() > 0)
                    {
                        foreach (var item in lstImpuestosTrasladados)
                        {

                            _workbookManager.setCellValueBorderNumber(fila, colum, item.Impuesto);
                            colum++;
                            _workbookManager.setCellValueBorder(fila, colum, item.TasaCouta);
                            colum++;
                            _workbookManager.setCellValueBorderNumber(fila, colum, item.Importe);

                            colum++;
                        }
                    }

                    // Padding groups are blank, blank and 0. For example, with countMaxTrasladado
                    // = 3 and one tax on the row, two groups are added, so the totals still land
                    // in the same columns as on other rows. If the row has more taxes than the
                    // maximum, addColumT is negative and the loop does not run.
                    int addColumT = countMaxTrasladado - countT;
                    for (int i = 0; i < addColumT; i++)
                    {
                        _workbookManager.setCellValueBorder(fila, colum, "");
                        colum++;
                        _workbookManager.setCellValueBorder(fila, colum, "");
                        colum++;

                        _workbookManager.setCellValueBorderNumber(fila, colum, 0);
                        colum++;
                    }



                    _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.TotalTrasladadoIVA);
                    colum++;
                    _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.TotalTrasladoIEPS);
                    colum++;
                }
                else
                {
                    // With no transferred list, the row gets padding and then the two totals.
                    // When countMaxTrasladado is zero, only the two totals are written.
                    if (countMaxTrasladado != 0)
                    {
                        // A row with no list gets countMaxTrasladado full padding groups, so its
                        // totals line up with rows that do have taxes.
                        for (int i = 0; i < countMaxTrasladado; i++)
                        {
                            _workbookManager.setCellValueBorder(fila, colum, "");
                            colum++;
                            _workbookManager.setCellValueBorder(fila, colum, "");
                            colum++;
                            _workbookManager.setCellValueBorderNumber(fila, colum, 0);
                            colum++;
                        }
                    }
                    _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.TotalTrasladadoIVA);
                    colum++;
                    _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.TotalTrasladoIEPS);
                    colum++;
                }
                // Retained branch: same pattern with two-column groups (Impuesto, Importe),
                // followed by the IVA, IEPS and ISR totals.
                if (emp.Concepto?.PorCuentaTerceroModel?.porCuentaTerceroRetenidoModels != null)
                {
                    // The retained list is materialized once so that it can be counted and then
                    // iterated.
                    var lstImpuestosRetenidos = emp.Concepto.PorCuentaTerceroModel.porCuentaTerceroRetenidoModels.AsParallel().ToList();
                    countR = lstImpuestosRetenidos.Count();
                    if (countR > 0)
                    {
                        foreach (var item in lstImpuestosRetenidos)
                        {
                            _workbookManager.setCellValueBorder(fila, colum, item.Impuesto);
                            colum++;
                            _workbookManager.setCellValueBorderNumber(fila, colum, item.Importe);

                            colum++;
                        }
                    }

                    // The padding count is countMaxRetenido minus the row's count. For example,
                    // with a maximum of 2 and one retained tax, one blank-and-0 pair is added.
                    int addColumT = countMaxRetenido - countR;
                    for (int i = 0; i < addColumT; i++)
                    {
                        _workbookManager.setCellValueBorder(fila, colum, "");
                        colum++;

                        _workbookManager.setCellValueBorderNumber(fila, colum, 0);
                        colum++;
                    }

                    // Concept is dereferenced without ?. here. That is sound because this branch
                    // is reached only when Concepto.PorCuentaTerceroModel has a non-null retained
                    // list.
                    _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto.TotalRetenidoIVA);
                    colum++;
                    _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto.TotalRetenidoIEPS);
                    colum++;
                    _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto.TotalRetenidoISR);
                    colum++;


                }
                else {
                    // Without a retained list, padding and the three retained totals are written
                    // only when countMaxRetenido is nonzero. When it is zero, the row ends after
                    // the transferred totals.
                    if (countMaxRetenido != 0)
                    {
                        for (int i = 0; i < countMaxRetenido; i++)
                        {
                            _workbookManager.setCellValueBorder(fila, colum, "");
                            colum++;
                            _workbookManager.setCellValueBorderNumber(fila, colum, 0);
                            colum++;
                        }
                        _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.TotalRetenidoIVA);
                        colum++;
                        _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.TotalRetenidoIEPS);
                        colum++;
                        _workbookManager.setCellValueBorderNumber(fila, colum, emp.Concepto?.TotalRetenidoISR);
                        colum++;

                    }

                }

                // Raises the header maxima to this row's list lengths. Values are stored as
                // doubles but only ever hold these counts.
                if (totalImpuestoTrasladado < countT)
                {
                    totalImpuestoTrasladado = countT;
                }
                if (totalImpuestoRetenido < countR)
                {
                    totalImpuestoRetenido = countR;
                }
                fila++;
                n++;
                // Progress is logged once countLog exceeds 50. countLog is checked before it is
                // incremented, so the first message comes on the 52nd row and reports count 51.
                // Later messages follow every 51 rows, for example on row 103 with count 102.
                if (countLog > 50)
                {
                    

                    LoggerService.LogInfo("Generando el reporte - total: " + count.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte" + Environment.NewLine + "total: " + count.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    countLog = 0;
                }
                
                countLog++;
                count++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);

        }
        /// <summary>
        /// Fills the given worksheet row with the current BGcOLOR, so the alternating shade covers
        /// the whole row and not only the written cells.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcOLOR);
        }
        /// <summary>
        /// Delegates writing the file to the workbook manager. The info message is logged only
        /// after the save returns, so it appears only on success. A failure is logged and
        /// swallowed, and the instance is returned either way.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos terceros 4.0 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return this;
        }
        /// <summary>
        /// Releases the report data and the workbook manager, then waits for pending finalizers and
        /// forces a generation-2 collection.
        /// </summary>
        public void Dispose()
        {
            // _body must already have been assigned by create, because ToList on a null sequence
            // throws ArgumentNullException.
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();

            // The wait lets finalizers queued by the manager's disposal run before the forced
            // collection.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
