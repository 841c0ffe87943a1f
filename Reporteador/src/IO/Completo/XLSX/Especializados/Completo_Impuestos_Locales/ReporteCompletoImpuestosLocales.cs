/*
 * Builds an Excel sheet of invoice records in which each distinct local transferred or withheld
 * tax gets its own column, followed by status totals and global sums. create drives it through an
 * IReporteadorEPPlus: it styles row 1, createBody sorts the records, collects the tax headers and
 * writes one row per record from row 2, then creteHeaders fills row 1 and the totals are written
 * below the data. Row position, header lists, the leyendas flag, the Subtotal column and the
 * running totals live in fields that createBody sets and later steps read, so the call order in
 * create matters. save writes the file and Dispose releases the manager.
 */
using Common.src.Model;
using Common.src.Model.Impuestos_locales;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Completo;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales
{
    /// <summary>
    /// Nothing resets the running totals or the row position kept in its fields, so each instance
    /// builds one report.
    /// </summary>
    public class ReporteCompletoImpuestosLocales : IReporteCompleto
    {
        #region atributos
        /// <summary>
        /// Every cell, style and the saved file go through this manager, which is chosen once in
        /// the constructor.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// The records to report. create takes them from the builder, and createBody replaces the
        /// list with a copy sorted by date.
        /// </summary>
        private List<Impl.ParametrosReporteCompleto> _body;

        /// <summary>
        /// Totals of the invoice Total, filled by totales. _totalFinal is recomputed after each row
        /// as income minus expenses minus payroll.
        /// </summary>
        private double _totalIngresos = 0.0;
        private double _totalEgresos = 0.0;
        private double _totalNominas = 0.0;
        private double _totalCancelados = 0.0;
        private double _totalFinal = 0.0;


        /// <summary>
        /// The same kind of totals as above, but fed the amount converted to pesos, filled by
        /// totalesPesos.
        /// </summary>
        private double _totalPesosIngresos = 0.0;
        private double _totalPesosEgresos = 0.0;
        private double _totalPesosTraslados = 0.0;
        private double _totalPesosCancelados = 0.0;
        private double _totalPesosNominas = 0.0;
        private double _totalPesosFinal = 0.0;

        /// <summary>
        /// Next row to write. It starts at 2 because row 1 holds the headers. After createBody it
        /// points one row past the last record, and both totals blocks are placed relative to it.
        /// </summary>
        private int fila = 2;

        private readonly System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);
        /// <summary>
        /// createBody sets this to true when any record has LeyendasFiscales. creteHeaders reads it
        /// to add the three leyenda headers, which is one reason headers are written after the
        /// body.
        /// </summary>
        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// Count of distinct withheld and transferred local-tax headers, cached by createBody. It
        /// is used as the number of filler cells for records that have no local-tax list.
        /// </summary>
        private int countMaxRetenidos;
        private int countMaxTraslados;
        /// <summary>
        /// Receives every row's subtotal, discount and total, in the original currency and in
        /// pesos, through its add methods. importeGlobal later reads the accumulated global values
        /// from it.
        /// </summary>
        private OperacionesFinal _operacionesFinal;
        /// <summary>
        /// Column of the Subtotal cell in the last row written. The global sums are placed starting
        /// from this column, and importeGlobal's first three helpers advance it as they write.
        /// </summary>
        private int columnaSubTotal = 0;
        #endregion

        #region genericos
        /// <summary>
        /// The parameter is optional. A caller can pass its own manager; when it passes null, a new
        /// ExcelPackageManager is created.
        /// </summary>
        public ReporteCompletoImpuestosLocales(IReporteadorEPPlus workBookManager = null)
        {
            IReporteadorEPPlus IReporteadorEPPlus = workBookManager != null ?
                   workBookManager :
                   new ExcelPackageManager();

            this._workbookManager = IReporteadorEPPlus;


            this._operacionesFinal = new OperacionesFinal();


        }

        /// <summary>
        /// Distinct local-tax headers collected from all records in createBody. Their order fixes
        /// the order of the per-tax columns, both in the header row and in every data row.
        /// </summary>
        public List<ImpuestoLocalRetenidoModel> ImpuestoLocalRetenidoModelEncabezados { get; set; }
        public List<ImpuestoLocalTrasladadoModel> ImpuestoLocalTrasladadoModelEncabezados { get; set; }

        /// <summary>
        /// Builds the whole sheet. Any exception is logged and rethrown, so the caller does not get
        /// a reporter back for a sheet that is only partly written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                this._body = body.ParametrosReporteCompleto;


                // The manager is initialised here, before any of the worksheet calls below.
                this._workbookManager.init("Reporte completo Versión 3.3");
                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte completo Versión 3.3");

                // Row 1 is styled as a whole here, before any header text is written to it.
                this._workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                this._workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;


                // The order is fixed. createBody fills the tax header lists, the leyendas flag and
                // fila. creteHeaders needs the first two, and both totals steps need fila to point
                // past the last record.
                this.createBody();
                this.creteHeaders();
                // Both steps receive fila, which now equals the row after the last record. For
                // example, with three records on rows 2 to 4, fila is 5.
                this.importesTotalesFinal(fila);
                this.importeGlobal(fila);




            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en el reporte completo Versión 3.3 | " + e.Message);
                throw;
            }

            // Returns the same instance so that save can be chained after create.
            return this;
        }

        public List<string> _headers { get; }

        /// <summary>
        /// Writes row 1. Each pair of calls first sets a column's width and horizontal alignment,
        /// then writes the header text. setCellValueHeader returns the next column to use, so col
        /// moves one step per header. This order must match, column by column, the order in which
        /// createBody writes its cells.
        /// </summary>
        private void creteHeaders()
        {
            int col = 1;

            // The first column also gets a white font, matching the index cell that createBody
            // writes in white on the header color.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            col = this._workbookManager.setCellValueHeader(col, "N°");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "UUID");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Fecha Emisión");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Fecha Timbrado");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Movimiento");



            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Versión");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "RFC Receptor");



            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "Razón Social Receptor");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "RFC Emisor");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "Razón Social Emisor");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Régimen Fiscal");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "PACCertificador");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Estatus");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Tipo de Comprobante");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Serie");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Folio");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Lugar Expedición");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Método de Pago");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Forma de Pago");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Condiciones de Pago");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Tipo de Cambio");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Moneda");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Uso CFDI");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            col = this._workbookManager.setCellValueHeader(col, "Descripción");

            // From here the columns hold amounts. They use the numeric variant of the format call,
            // the same one the body uses for its amount cells.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Trasladado IVA");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Retenido IVA");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Retenido IEPS");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Retenido ISR");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Impuestos Trasladados");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");

            // Adds one orange-bordered column per distinct transferred local tax, labelled with
            // its Impuesto. The loop follows the list order, so it lines up with bodyTraslados,
            // which walks the same list. With headers A and B it adds "A - Local Traslado" and
            // then "B - Local Traslado"; with an empty list the total column follows directly.
            foreach (ImpuestoLocalTrasladadoModel traslado in this.ImpuestoLocalTrasladadoModelEncabezados)
            {


                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                col = this._workbookManager.setCellValueHeaderBorderColor(col, traslado.Impuesto + " - Local Traslado", Color.DarkOrange);
            }


            // The body cell under this header holds ImpuestoLocalModel's TotalImpuestosTrasladados
            // as given, not a sum computed from the per-tax columns.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 34, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeaderBorderColor(col, "Total Impuesto Local Trasladado", Color.Black);

            // Does the same for withheld taxes, with violet borders, matching the column order
            // that bodyRetenidos writes.
            foreach (ImpuestoLocalRetenidoModel retenido in this.ImpuestoLocalRetenidoModelEncabezados)
            {
                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                col = this._workbookManager.setCellValueHeaderBorderColor(col, retenido.Impuesto + " - Local Retenido", Color.DarkViolet);


            }


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeaderBorderColor(col, "Total Impuesto Local Retenido", Color.Black);

            ///
            /// IMPORTES GENERALES
            /// 

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            // Subtotal lands on column 34 plus the number of transferred and withheld headers.
            // That is 31 fixed columns, the transferred columns, one total, the withheld columns
            // and one more total. With 2 transferred headers and 1 withheld header, Subtotal is
            // column 37.
            col = this._workbookManager.setCellValueHeader(col, "Subtotal");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Descuento");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Importe");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            // Moneda and Tipo de Cambio appear a second time here, repeating columns 22 and 21
            // next to the amounts.
            col = this._workbookManager.setCellValueHeader(col, "Moneda");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Tipo de Cambio");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Subtotal Pesos");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Descuento Pesos");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            col = this._workbookManager.setCellValueHeader(col, "Total Pesos");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = this._workbookManager.setCellValueHeader(col, "Fecha Cancelación");

            // These headers are added only when createBody found leyendas in at least one record.
            // Rows whose record has no leyendas leave these three cells empty.
            if (this._isLeyendasFiscal)
            {
                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                col = this._workbookManager.setCellValueHeader(col, "Disposición fiscal");

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                col = this._workbookManager.setCellValueHeader(col, "Norma");

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 70, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                col = this._workbookManager.setCellValueHeader(col, "Texto leyenda");
            }


        }

        /// <summary>
        /// Writes one row per record starting at row fila. Each row's amounts are added to the
        /// status totals and to _operacionesFinal, and the header data is prepared along the way.
        /// Every item and its Comprobante must be non-null, because fields such as SubTotal, Total,
        /// Status and TimbreFiscal are read without null checks.
        /// </summary>
        private void createBody()
        {

            int col = 1;
            int index = 1;
            int counteTemporal = 0;

            int totalExel = 0;
            int totalCountBody = 0;

            // The count is taken before sorting and is used only in the progress log messages.
            totalCountBody = this._body.Count();
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + totalCountBody.ToString());
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + totalCountBody.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE, null);

            // Sorts by Fecha ascending, so the N° column numbers the records in date order.
            // OrderBy is stable, so records with equal dates keep their input order.
            this._body = this._body.OrderBy(x => x.Comprobante.Fecha).ToList();
            // Both header lists are built from the whole list before any row is written. Every row
            // therefore gets the same set and order of local-tax columns, whether or not its
            // record has those taxes.
            ImpuestoLocalRetenidoModelEncabezados = ReporteImpuestoLocalUtil.getListEncabezadoImpuestoLocalRetenidoModelModel(this._body);
            ImpuestoLocalTrasladadoModelEncabezados = ReporteImpuestoLocalUtil.getListEncabezadoImpuestoLocalTrasladadoModel(this._body);
            this.countMaxRetenidos = this.ImpuestoLocalRetenidoModelEncabezados.Count();
            this.countMaxTraslados = this.ImpuestoLocalTrasladadoModelEncabezados.Count();


            // For each record the column counter restarts at 1, and each cell moves it one step
            // right. The per-tax helpers return the column where they stopped.
            foreach (Impl.ParametrosReporteCompleto item in this._body)
            {
                double subtotalPesos = 0.0;
                double descuentoPesos = 0.0;
                double importePesos = 0.0;

                // Each amount is converted using the record's UUID, currency and exchange rate.
                // The results fill the pesos columns and feed totalesPesos and the pesos globals.
                subtotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                importePesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);


                col = 1;
                // Colors the whole row by status and type first. The index cell written next then
                // sets its own white text on the header color.
                this.BGColor(this.fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                // index is the 1-based position in sorted order. It differs from fila, which
                // starts at 2.
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(this.fila, col, index.ToString(), Color.White, this.RGB_COLOR_HEADER);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.UUID);
                col++;
                this._workbookManager.setCellValueBorder(this.fila, col, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante?.Fecha));
                col++;

                // FechaTimbrado is read through TimbreFiscal without a null check, so TimbreFiscal
                // must be set on every record.
                this._workbookManager.setCellValueBorder(this.fila, col, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado));
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Movimiento);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Version);
                col++;
                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Receptor?.RFC);
                col++;
                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Receptor?.Nombre);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Emisor?.RFC);
                col++;


                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Emisor?.Nombre);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.PacCertificador);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Status);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante));
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Serie);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Folio);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.LugarExpedicion);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                col++;


                this._workbookManager.setCellValueBorder(this.fila, col, CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item?.Comprobante?.CondicionesPago);
                col++;

                // The exchange rate appears twice in each row: here, and again after the Total
                // amount.
                this._workbookManager.setCellValueBorder(this.fila, col, item?.Comprobante.TipoCambio);
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                col++;


                this._workbookManager.setCellValueBorder(this.fila, col, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                col++;

                this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante?.Descripcion);
                col++;

                // Seven fixed tax totals fill columns 25 to 31, matching the seven numeric
                // headers.
                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.TotalTrasladadoIVA);
                col++;

                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.TotalTrasladadoIEPS);
                col++;
                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.TotalRetenidoIVA);
                col++;
                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.TotalRetenidoIEPS);
                col++;
                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.TotalRetenidoISR);
                col++;
                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.TotalTrasladado);
                col++;
                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.TotalRetenidos);
                col++;

                /* impuestos Trasladados*/
                col = this.bodyTraslados(item.Comprobante, col, this.fila);

                // This cell is written in the column after the per-tax cells, whatever column
                // bodyTraslados returned. A null ImpuestoLocalModel passes null here.
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(this.fila, col, item.Comprobante?.ImpuestoLocalModel?.TotalImpuestosTrasladados, Color.Black, Color.White, null);
                col++;

                /* impuestos Retenidos*/
                col = this.bodyRetenidos(item.Comprobante, col, this.fila);

                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(this.fila, col, item.Comprobante?.ImpuestoLocalModel?.TotalImmpuestosRetenidos, Color.Black, Color.White, null);
                col++;



                // columnaSubTotal is overwritten on every row. Row widths before this cell depend
                // only on the header counts, so the value is the same for every row: 37 with 2
                // transferred headers and 1 withheld header.
                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.SubTotal);
                columnaSubTotal = col; // guardando la columna que contine el subtotal
                col++;
                // Each amount written in this block also goes to _operacionesFinal. The global
                // sums therefore cover every row regardless of status, unlike totales, which
                // splits amounts by status and type.
                this._operacionesFinal.addSubtotal(item.Comprobante.SubTotal);

                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante?.ComprobanteModell?.Descuento);
                col++;
                this._operacionesFinal.addDescuento(item.Comprobante?.ComprobanteModell?.Descuento);

                this._workbookManager.setCellValueBorderNumber(this.fila, col, item.Comprobante.Total);
                col++;
                this._operacionesFinal.addImporteTotal(item.Comprobante.Total);

                this._workbookManager.setCellValueBorder(this.fila, col, CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                col++;
                this._workbookManager.setCellValueBorder(this.fila, col, item?.Comprobante.TipoCambio);
                col++;



                this._workbookManager.setCellValueBorderNumber(this.fila, col, subtotalPesos);
                col++;
                this._operacionesFinal.addSubtotalPesos(subtotalPesos);

                this._workbookManager.setCellValueBorderNumber(this.fila, col, descuentoPesos);
                col++;
                this._operacionesFinal.addDescuentoPesos(descuentoPesos);

                this._workbookManager.setCellValueBorderNumber(this.fila, col, importePesos);
                col++;
                this._operacionesFinal.addImporteTotalPesos(importePesos);

                // This is the last fixed column; the optional leyenda cells follow it.
                this._workbookManager.setCellValueBorder(this.fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item?.Comprobante?.FechaCancelacion));
                col++;


                // The first record with leyendas turns the flag on, and it stays on for the rest
                // of the loop.
                if (item.Comprobante.LeyendasFiscales != null)
                {
                    this._isLeyendasFiscal = true;
                    this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    col++;
                    this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    col++;
                    this._workbookManager.setCellValueBorder(this.fila, col, item.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    col++;
                }


                // The original Total and the amount in pesos go to separate sets of totals. Status
                // must be non-null, because both methods call ToLower on it.
                this.totales(item.Comprobante.Status, item.Comprobante.TipoComprobante, item.Comprobante.Total);
                this.totalesPesos(item.Comprobante.Status, item.Comprobante.TipoComprobante, importePesos);



                // fila and index advance together, one step per record.
                this.fila++;
                index++;



                // Progress is first logged on the 52nd record, reporting 51 written, and then
                // every 51 records after that. The counter is reset to 0 here and incremented
                // right after.
                if (counteTemporal > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("total: " + totalExel.ToString() + " - " + totalCountBody.ToString());
                    Common.Loggin.LoggerService.LogInfo("total: " + totalExel.ToString() + " - " + totalCountBody.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE, null);
                    counteTemporal = 0;
                }
                counteTemporal++;
                totalExel++;
            }

            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3");
            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3", Common.src.Enum.TipoLog.LOG_CONSOLE, null);
        }

        /// <summary>
        /// Writes the local transferred tax cells for one invoice and returns the next free column.
        /// With a tax list, it writes one cell per header, holding the sum of every entry whose
        /// Impuesto matches that header, or 0 if none match. For example, with headers A and B and
        /// entries A 10 and A 5, it writes 15 and then 0. If the tax list is null, it writes
        /// countMaxTraslados zeros on a green fill. If ImpuestoLocalModel is null, it writes the
        /// same green zeros.
        /// </summary>
        private int bodyTraslados(ComprobanteModel comprobante, int columna, int fila)
        {
            int countTraslados = 0;

            IEnumerable<ImpuestoLocalTrasladadoModel> traslados = null;

            try
            {
                if (comprobante != null)
                {
                    // Only a non-null transferred list takes the summing path. A null
                    // ImpuestoLocalModel and a null list both fall through to the zero-filler
                    // branch.
                    if (comprobante.ImpuestoLocalModel?.ImpuestoLocalTraslados != null)
                    {

                        // A non-null list with no headers in the report writes nothing, which
                        // matches countMaxTraslados being 0 in that case.
                        if (this.ImpuestoLocalTrasladadoModelEncabezados?.Count() > 0)
                        {
                            countTraslados = comprobante.ImpuestoLocalModel.ImpuestoLocalTraslados.Count();
                            foreach (var traslado in this.ImpuestoLocalTrasladadoModelEncabezados)
                            {

                                // Entries match a header by exact string equality on Impuesto, so
                                // an entry whose Impuesto equals no header adds to no cell. The
                                // sum starts again at 0 for each header.
                                traslados = comprobante?.ImpuestoLocalModel?.ImpuestoLocalTraslados.Where(cost => cost.Impuesto == traslado?.Impuesto);
                                if (traslados != null)
                                {
                                    double importTraslados = 0.0;

                                    foreach (ImpuestoLocalTrasladadoModel local in traslados)
                                    {
                                        importTraslados += local.Importe;
                                    }

                                    // The cell is written even when the sum is 0, so this path
                                    // always writes one cell per header.
                                    this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importTraslados, Color.Black, Color.White, null);
                                    columna++;
                                }
                            }
                        }


                    }
                    else
                    {
                        // The green zero cells keep the row's column count equal to the header
                        // count when an invoice has no local-tax node or no transferred list.
                        if (this.countMaxTraslados != 0)
                        {
                            for (int itrTraslado = 0; itrTraslado < this.countMaxTraslados; itrTraslado++)
                            {
                                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124), null);

                                columna++;

                            }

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
        /// Mirror of bodyTraslados for withheld local taxes. It writes one summed cell per withheld
        /// header, or countMaxRetenidos green zeros when the withheld list or ImpuestoLocalModel is
        /// null.
        /// </summary>
        private int bodyRetenidos(ComprobanteModel comprobante, int columna, int fila)
        {
            int countRetenidos = 0;

            IEnumerable<ImpuestoLocalRetenidoModel> retenidos = null;

            try
            {
                if (comprobante != null)
                {
                    if (comprobante.ImpuestoLocalModel?.ImpuestoLocalRetenidos != null)
                    {

                        if (this.ImpuestoLocalRetenidoModelEncabezados?.Count() > 0)
                        {
                            countRetenidos = comprobante.ImpuestoLocalModel.ImpuestoLocalRetenidos.Count();
                            foreach (var retenido in this.ImpuestoLocalRetenidoModelEncabezados)
                            {

                                // The running sum below is named importTraslados but holds
                                // withheld amounts; it starts again at 0 for each withheld header.
                                retenidos = comprobante?.ImpuestoLocalModel?.ImpuestoLocalRetenidos.Where(cost => cost.Impuesto == retenido?.Impuesto);

                                if (retenidos != null)
                                {
                                    double importTraslados = 0.0;
                                    foreach (ImpuestoLocalRetenidoModel retenido1 in retenidos)
                                    {
                                        importTraslados += retenido1.Importe;
                                    }

                                    this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importTraslados, Color.Black, Color.White, null);
                                    columna++;
                                }
                            }
                        }


                    }
                    else
                    {
                        // countMaxRetenidos equals the withheld header count, so a report with no
                        // withheld headers gets no filler cells here.
                        if (this.countMaxRetenidos != 0)
                        {
                            for (int itrRetenido = 0; itrRetenido < this.countMaxRetenidos; itrRetenido++)
                            {
                                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124), null);

                                columna++;

                            }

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
        #endregion


        #region funciones totales
        /// <summary>
        /// Adds one invoice Total to the totals, chosen by status and type. Status is lowercased,
        /// so its match ignores case. Type is compared case-sensitively with "I", "E" and "N", and
        /// any other type or unlisted status adds nothing. Example: vigente I 100, vigente E 30,
        /// vigente N 20 and cancelado I 40 give ingresos 100, egresos 30, nóminas 20, cancelados 40
        /// and final 50.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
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
            // Cancelled amounts are kept apart and do not reduce the final total.
            _totalFinal = (_totalIngresos - _totalEgresos) - _totalNominas;
        }

        /// <summary>
        /// Applies the same rules as totales to the amount converted to pesos. Its results fill the
        /// pesos side of the totals block.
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
            _totalPesosFinal = (_totalPesosIngresos - _totalPesosEgresos) - _totalPesosNominas;


        }

        /// <summary>
        /// Writes a five-row block of labels and totals, starting four rows below the row it
        /// receives. Labels go in column 3 with values in column 4; pesos labels go in column 6
        /// with values in column 7. With three records on rows 2 to 4, fila is 5, so the block
        /// fills rows 9 to 13.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            filaa = filaa + 4;
            int colLabel = 3;
            int colLabelPesos = 6;
            Color bgColor = Color.FromArgb(226, 219, 218);


            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabel, "TOTAL INGRESOS :", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalIngresos, Color.Black, bgColor, null);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabelPesos, "TOTAL INGRESOS PESOS :", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, colLabelPesos + 1, _totalPesosIngresos, Color.Black, bgColor, null);
            filaa++;

            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabel, "TOTAL EGRESOS :", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalEgresos, Color.Black, bgColor, null);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabelPesos, "TOTAL EGRESOS PESOS:", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, colLabelPesos + 1, _totalPesosEgresos, Color.Black, bgColor, null);
            filaa++;

            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabel, "TOTAL NOMINAS :", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalNominas, Color.Black, bgColor, null);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabelPesos, "TOTAL NOMINAS PESOS:", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, colLabelPesos + 1, _totalPesosNominas, Color.Black, bgColor, null);
            filaa++;

            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabel, "TOTAL CANCELADOS :", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalCancelados, Color.Black, bgColor, null);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabelPesos, "TOTAL CANCELADOS PESOS:", Color.Black, bgColor);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, colLabelPesos + 1, _totalPesosCancelados, Color.Black, bgColor, null);
            filaa++;

            // The final-total row uses its own fill color instead of bgColor.
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabel, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, colLabelPesos, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, colLabelPesos + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            filaa++;

        }

        // funcion que se encarga de cambian el color de la fila
        public void BGColor(int row, string status, string tipo)
        {
            // XColorExcelPackageUtils picks the fill from status and type. It is applied to the
            // whole row, so cells without a fill of their own show this color.
            Color bgColor = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status,tipo);
            this._workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(bgColor);
        }
        /// <summary>
        /// Writes the workbook to path through the manager. The info log runs only after a
        /// successful save; a failure is logged and rethrown. Returns this so calls can be chained.
        /// </summary>
        public IReporter save(string path)
        {

            try
            {

                this._workbookManager.save(path);
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en guardar el reporte Completo Versión 3.3 | " + e.Message);
                throw;
            }

            return this;
        }

        #endregion


        #region funciones globales
        /// <summary>
        /// Writes six global sums on row fila, the row right after the last record. The first three
        /// helpers write at Subtotal column S, then S+1 and S+2, leaving columnaSubTotal at S+3.
        /// The pesos helpers add offsets 2, 3 and 4, landing on S+5, S+6 and S+7, the Subtotal
        /// Pesos, Descuento Pesos and Total Pesos columns. With S = 37 these are 42, 43 and 44. The
        /// call order matters because of this shared counter.
        /// </summary>
        private void importeGlobal(int fila)
        {
            this.importeGlobalSubTotal(fila);
            this.importeGlobalDescuento(fila);
            this.importeGlobalImporte(fila);


            this.importeGlobalSubTotalPesos(fila);
            this.importeGlobalDescuentoPesos(fila);
            this.importeGlobalImportePesos(fila);
        }
        

        /// <summary>
        /// Writes the value white on black in the current column, then moves columnaSubTotal one
        /// column right for the next helper.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            System.Drawing.Color bgColor = Color.FromArgb(226, 219, 218);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, this.columnaSubTotal, this._operacionesFinal.SubtotalGlobal, Color.White, Color.Black, null);
            this.columnaSubTotal++;
        }

        private void importeGlobalDescuento(int filaa)
        {
            System.Drawing.Color bgColor = Color.FromArgb(226, 219, 218);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, this.columnaSubTotal, this._operacionesFinal.DescuentoGlobal, Color.White, Color.Black, null);
            this.columnaSubTotal++;
        }
        private void importeGlobalImporte(int filaa)
        {
            System.Drawing.Color bgColor = Color.FromArgb(226, 219, 218);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, this.columnaSubTotal, this._operacionesFinal.ImporteGlobal, Color.White, Color.Black, null);
            this.columnaSubTotal++;
        }

        /// <summary>
        /// The pesos helpers do not move columnaSubTotal; each adds a fixed offset to the value
        /// left by the three helpers above.
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            System.Drawing.Color bgColor = Color.FromArgb(226, 219, 218);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, this.columnaSubTotal + 2, this._operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black, null);
        }
        private void importeGlobalDescuentoPesos(int filaa)
        {
            System.Drawing.Color bgColor = Color.FromArgb(226, 219, 218);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, this.columnaSubTotal + 3, this._operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black, null);
        }
        private void importeGlobalImportePesos(int filaa)
        {
            System.Drawing.Color bgColor = Color.FromArgb(226, 219, 218);
            this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, this.columnaSubTotal + 4, this._operacionesFinal.ImportePesosGlobal, Color.White, Color.Black, null);
        }
        #endregion
        /// <summary>
        /// Drops the record list and disposes the workbook manager. It then waits for pending
        /// finalizers and forces a generation 2 collection.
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
