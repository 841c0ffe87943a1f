/*
 * Builds an Excel worksheet of CFDI 3.3 line items and their third-party transferred and withheld
 * taxes, writing one row per ParametrosReporteConceptos entry through an IReporteadorEPPlus
 * workbook manager. create stores the input, initialises the sheet and styles row 1. It then fills
 * data rows from row 2 before writing the header row, because the number of repeated tax column
 * groups in the header comes from the largest tax lists met while writing rows. Each row has 35
 * fixed columns followed by transferred and withheld tax blocks, padded with blank cells so the
 * totals line up. save writes the package to a path, and Dispose releases the manager.
 */
using OfficeOpenXml.Style;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using System.Data;
using Common.src.Model.ConceptoPorCuentaParte;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.ConceptosCuentaTerceros.XLSX
{
    /// <summary>
    /// Instance state such as the alternating band colour and the running tax maxima is not reset
    /// when create starts, so a second create call on the same instance carries it over.
    /// </summary>
    public class ReporteConceptosCuentaTerceroV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Set by the constructor, either injected or defaulted. Every cell, style and save call
        /// goes through it, and Dispose disposes it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Assigned in create. createBody then replaces it with a query that yields the same
        /// entries sorted by Comprobante.Fecha, newest first.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;
        /// <summary>
        /// Group counts from ReporteConceptosUtil over the whole input, used by createBody to pad
        /// each row's tax blocks; creteHeaders does not read them.
        /// </summary>
        private int countMaxRetenido;
        private int countMaxTrasladado;
        /// <summary>
        /// Largest transferred and withheld list sizes seen on written rows. They are raised in
        /// createBody and read by creteHeaders to decide how many numbered header groups to emit,
        /// and they stay 0 when no row carries a list.
        /// </summary>
        private double totalImpuestoTrasladado = 0;
        private double totalImpuestoRetenido = 0;

        /// <summary>
        /// Current band colour for data rows. createBody switches it between this value and (192,
        /// 211, 255) whenever the UUID changes, so the first comprobante gets (192, 211, 255).
        /// </summary>
        private Color BGcOLOR = Color.FromArgb(255, 237, 215);
        /// <summary>
        /// Dark fill used for row 1 and for the two numbering cells at the start of every data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// When no manager is passed, an ExcelPackageManager is created, so a caller can supply any
        /// IReporteadorEPPlus instead.
        /// </summary>
        public ReporteConceptosCuentaTerceroV33(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        public IReporter create(ParametrosReporteBuilder body)
        {

           // The body must be written before the headers, because creteHeaders reads
           // totalImpuestoTrasladado and totalImpuestoRetenido, which only createBody raises;
           // swapping the calls would emit no numbered tax header groups. Any exception is logged
           // with its message only and this is still returned, so a failure part-way leaves a
           // partial sheet, possibly without a header row, that save can still write.
           try
           {
                this._body = body.ParametrosReporteConceptos;
                _workbookManager.init("Reporte conceptos Versión 3.3");
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3");
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3", TipoLog.LOG_INFO);
                // Row 1 gets the dark RGB_COLOR_HEADER fill and a white 12-point font.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                //Crear Body
                createBody();
                //Crear Header
                creteHeaders();


            } catch(Exception ex)
            {
                LoggerService.LogError("Error en el reporte conceptos Versión 3.3 | "
                + ex.Message);
            }

            return this;
        }

        /// <summary>
        /// Writes the row 1 labels from left to right. Each setCellValueHeader returns the column
        /// to use next, and the format call just before it uses that same column, so each width and
        /// alignment pair belongs to the label that follows it. The 35 fixed labels match the 35
        /// fixed cells createBody writes per row, so adding or moving a label means moving the
        /// matching cell too.
        /// </summary>
        private void creteHeaders()
        {

            int column = 1;
            // Width 5 with white font for the two numbering columns, matching the white-on-dark
            // cells createBody writes there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(column,5,ExcelHorizontalAlignment.Left, Color.White);
            column = _workbookManager.setCellValueHeader(column, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(column, 5, ExcelHorizontalAlignment.Left, Color.White);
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
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 40, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Forma de Pago");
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
            // Right-aligned number formatting goes to the Cantidad column here, and the calls
            // below do the same for Valor Unitario, Importe and Descuento, while Número
            // Identiicación is centred.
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

            // One three-column group per transferred tax, numbered from 1. Example: if the largest
            // list seen had 2 entries, columns 36 to 41 get Impuesto, Tasa o Cuota and Importe for
            // 1 and 2, and the IVA and IEPS totals land in columns 42 and 43.
            if (this.totalImpuestoTrasladado > 0)
            {
                int countImp = 1;
                for (int i = 0; i < totalImpuestoTrasladado; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
                    column = _workbookManager.setCellValueHeader(column, "Trasladado Tercero - Impuesto " + countImp);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
                    column = _workbookManager.setCellValueHeader(column, "Trasladado Tercero - Tasa o Cuota " + countImp);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
                    column = _workbookManager.setCellValueHeader(column, "Trasladado Tercero - Importe " + countImp);
                    countImp++;
                }

            }
            // The two transferred totals are labelled even when no numbered groups were emitted,
            // matching createBody, which writes them on every row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Total Trasladado Tercero IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
            column = _workbookManager.setCellValueHeader(column, "Total Trasladado Tercero IEPS");

            // Withheld groups have two columns each (Impuesto, Importe) and are followed by three
            // totals for IVA, IEPS and ISR.
            if (this.totalImpuestoRetenido > 0)
            {
                int countImp = 1;
                for (int i = 0; i < totalImpuestoRetenido; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, ExcelHorizontalAlignment.Center);
                    column = _workbookManager.setCellValueHeader(column, "Retenido Tercero - Impuesto " + countImp);
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, ExcelHorizontalAlignment.Right, null);
                    column = _workbookManager.setCellValueHeader(column, "Retenido Tercero - Importe " + countImp);
                    countImp++;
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
        /// Writes one worksheet row per input entry starting at row 2, newest Fecha first. For each
        /// entry it sets the band fill and writes the 35 fixed cells, then the transferred block
        /// and its two totals, then the withheld block and its three totals. It finally raises the
        /// running maxima that creteHeaders reads.
        /// </summary>
        private void createBody()
        {
            // row starts at 2 because row 1 holds the headers. noComprobante numbers every row,
            // while contaIguales counts runs of consecutive equal UUIDs.
            int row = 2, column = 1, noComprobante = 1;
            // impTrasladados and impRetenidos live outside the loop and are only set when a row
            // has a list, so a row without one keeps the previous row's value. They only feed a
            // running maximum, so that carried value cannot raise it.
            int impTrasladados = 0, impRetenidos = 0, contaIguales = 0;
            // Holds the last UUID seen; a change starts a new comprobante number and flips the
            // band colour.
            string uuidAnterior = "";

            // Computed from the unsorted input; the later sort does not change the counts.
            countMaxRetenido = ReporteConceptosUtil.selectMaxCountConceptosImpuestoRetenidos(this._body);
            countMaxTrasladado = ReporteConceptosUtil.selectMaxCountConceptosImpuestoTrasladados(this._body);
            int countMapBodyLoggin = 0;
            int countLogginTotal = 0;
            int? totalLoggin = 0;
            // Count() enumerates the input once just for the log total, and the foreach below
            // enumerates it again through the sort.
            totalLoggin = this._body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos terceros v33 total: " + totalLoggin);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte conceptos terceros v33 total: " + totalLoggin, TipoLog.LOG_INFO);


            // The numbering and banding below treat only consecutive entries with an equal UUID as
            // one comprobante, so they depend on this order. OrderByDescending is a stable sort,
            // so entries with equal Fecha keep their input order.
            this._body = this._body.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var context in this._body)
            {
                // Example: UUIDs A, A, B, A give column 2 the values 1, 1, 2, 3, and the band
                // colour flips at each of the three changes.
                if (uuidAnterior != context.Comprobante.UUID)
                {
                    uuidAnterior = context.Comprobante.UUID;
                    contaIguales ++;
                    if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        this.BGcOLOR = Color.FromArgb(255, 237, 215);
                    } else
                    {
                        this.BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // The row fill is applied before the cells. Cells written with their own
                // background, such as the numbering, status and type cells, override it.
                this.BGColor(row, context.Comprobante.Status, context.Comprobante.Tipo);
                column = 1;
                // Column 1 gets the running row number and column 2 the comprobante number, both
                // white on the header colour.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, noComprobante.ToString(),Color.White, RGB_COLOR_HEADER);
                column ++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, contaIguales.ToString(), Color.White, RGB_COLOR_HEADER);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.UUID);
                column ++;
                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMXNullToDateTime(context.Comprobante.Fecha));
                column ++;
                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMXNullToDateTime(context.Comprobante.TimbreFiscal.FechaTimbrado));
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Movimiento);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Version);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Receptor?.RFC);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Receptor?.Nombre);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Emisor?.RFC);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Emisor?.Nombre);
                column ++;
                // Missing Emisor, Receptor, Concepto or third-party objects reach the converters
                // and cell writers as null through the ?. chains on this and the following lines.
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertRegimenFiscalUtil(context.Comprobante.Emisor?.RegimenFiscal));
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.PacCertificador);
                column ++;
                // Status and comprobante type cells get black text and a background from
                // XColorExcelPackageUtils.BGColorStatus, replacing the band colour in those two
                // cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, context.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(context.Comprobante.Status,true));
                column ++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertTipoComprobante(context.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(context.Comprobante.Tipo,true));
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Serie);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.Folio);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.LugarExpedicion);
                column ++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMetodoPago(context.Comprobante.MetodoPago));
                column ++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertFormaPagoUtil(context.Comprobante.FormaPago));
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.CondicionesPago);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante.TipoCambio);
                column ++;
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMoneda(context.Comprobante.Moneda));
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Comprobante?.Receptor?.UsoCFDI);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.ClaveProductoServicio);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.Descripcion);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.ClaveUnidad);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.Unidad);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.Cantidad);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.NumeroIdentificacion);
                column ++;
                _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.ValorUnitario);
                column ++;
                _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.Importe);
                column ++;
                _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.Descuento);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.PorCuentaTerceroModel?.RFC);
                column ++;
                _workbookManager.setCellValueBorder(row, column, context.Concepto?.PorCuentaTerceroModel?.Nombre);
                column ++;

                // Transferred block. When a list is present, each tax takes three cells: Impuesto
                // as a number, TasaCouta as text and Importe as a number.
                if (context.Concepto?.PorCuentaTerceroModel?.porCuentaTerceroTrasladadoModels != null)
                {

                    IList<PorCuentaTerceroTrasladadoModel> impTrasladado1 = context.Concepto.PorCuentaTerceroModel.porCuentaTerceroTrasladadoModels;
                    impTrasladados = impTrasladado1.Count();

                    if (impTrasladado1.Count() > 0)
                    {
                        foreach (PorCuentaTerceroTrasladadoModel item1 in impTrasladado1)
                        {
                            _workbookManager.setCellValueBorderNumber(row, column, item1.Impuesto);
                            column++;
                            _workbookManager.setCellValueBorder(row, column, item1.TasaCouta);
                            column++;
                            _workbookManager.setCellValueBorderNumber(row, column, item1.Importe);
                            column++;
                        }
                    }
                    // Padding keeps the totals aligned. With countMaxTrasladado 3 and a row
                    // holding 1 tax, 3 cells are written for that tax, then 2 groups of blank,
                    // blank, 0 follow, 9 cells in all. When the row holds at least the maximum,
                    // the shortfall is 0 or negative and no padding is written.
                    int faltantesTrasladados = this.countMaxTrasladado - impTrasladados;
                    for (int i = 0; i < faltantesTrasladados; i++)
                    {
                        _workbookManager.setCellValueBorder(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorder(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, 0);
                        column++;
                    }
                    // The totals follow the padding, so on every row they sit at the same column
                    // offset after the maximum-width block.
                    _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.TotalTrasladadoIVA); // Total Trasladado Tercero IVA
                    column++;

                    _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.TotalTrasladoIEPS); //Total Trasladado Tercero IEPS
                    column++;



                }
                else
                {
                    // With no transferred list, the row is padded to the full maximum. When that
                    // maximum is 0, the padding is skipped; the two totals are always written.
                    if (this.countMaxTrasladado != 0 ) 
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

                    _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.TotalTrasladadoIVA); // Total Trasladado Tercero IVA
                    column++;

                    _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.TotalTrasladoIEPS); //Total Trasladado Tercero IEPS
                    column++;
                }


                // Withheld block: two cells per tax (Impuesto as text, Importe as a number),
                // padded with blank-and-0 pairs up to countMaxRetenido, then the IVA, IEPS and ISR
                // totals.
                if (context.Concepto?.PorCuentaTerceroModel?.porCuentaTerceroRetenidoModels != null)
                {
                    // AsParallel().ToList() materialises the entries into a List before they are
                    // counted and written.
                    List<PorCuentaTerceroRetenidoModel> impRetenido = context.Concepto.PorCuentaTerceroModel.porCuentaTerceroRetenidoModels.AsParallel().ToList();
                    impRetenidos = impRetenido.Count();
                    if (impRetenidos > 0)
                    {

                        foreach (PorCuentaTerceroRetenidoModel item2 in impRetenido)
                        {
                            _workbookManager.setCellValueBorder(row, column, item2.Impuesto);
                            column++;
                            _workbookManager.setCellValueBorderNumber(row, column, item2.Importe);
                            column++;
                        }

                        
                    }

                    // Example: countMaxRetenido 2 and one withheld tax give 2 cells for that tax
                    // plus one blank-and-0 pair.
                    int faltantesRetenidos = countMaxRetenido - impRetenidos;

                    for (int i = 0; i < faltantesRetenidos; i++)
                    {
                        _workbookManager.setCellValueBorder(row, column, "");
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, 0);
                        column++;
                    }

                    // Concepto cannot be null here because the enclosing check went through it
                    // with ?.
                    _workbookManager.setCellValueBorderNumber(row, column,context.Concepto.TotalRetenidoIVA); // Total Retenido IVA
                    column++;
                    _workbookManager.setCellValueBorderNumber(row, column, context.Concepto.TotalRetenidoIEPS); //Total Retenido IEPS
                    column++;
                    _workbookManager.setCellValueBorderNumber(row, column, context.Concepto.TotalRetenidoISR); //Total Retenido ISR
                    column++;
                }
                else
                {
                    // Without a withheld list, the padding and the three totals are written only
                    // when countMaxRetenido is nonzero. At 0, the row ends after the transferred
                    // totals.
                    if (countMaxRetenido != 0)
                    {
                        for (int i = 0; i < countMaxRetenido; i++)
                        {
                            _workbookManager.setCellValueBorder(row, column, "");
                            column++;
                            _workbookManager.setCellValueBorderNumber(row, column, 0);
                            column++;
                        }

                        _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.TotalRetenidoIVA); // Total Retenido IVA
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.TotalRetenidoIEPS); //Total Retenido IEPS
                        column++;
                        _workbookManager.setCellValueBorderNumber(row, column, context.Concepto?.TotalRetenidoISR);
                        column++;
                    }
                }

                // These running maxima size the header groups in creteHeaders. They come from the
                // list sizes on written rows, not from countMaxTrasladado or countMaxRetenido.
                if (this.totalImpuestoTrasladado < impTrasladados)
                {
                    this.totalImpuestoTrasladado = impTrasladados;


                }
                if (this.totalImpuestoRetenido < impRetenidos)
                {

                    this.totalImpuestoRetenido = impRetenidos;
                }
                // row and noComprobante advance together, so noComprobante always equals row minus
                // 1.
                row++;
                noComprobante++;

                // Example: the first progress message is logged while handling the 52nd row, when
                // the counter has reached 51, and it reports 51 as the total. After the reset, the
                // next message comes 51 rows later.
                if (countMapBodyLoggin > 50)
                {
                    LoggerService.LogInfo("Generando el reporte - total: " + countLogginTotal + " - "+ totalLoggin);
                    LoggerService.LogInfo("Generando el reporte" + Environment.NewLine + "total: " + countLogginTotal + " - " + totalLoggin, TipoLog.LOG_INFO);
                    countMapBodyLoggin = 0;
                }
                countMapBodyLoggin++;
                countLogginTotal++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");

        }

        /// <summary>
        /// Sets a solid fill across the whole worksheet row using the current value of BGcOLOR,
        /// which createBody has already switched for this row.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(this.BGcOLOR);
 
        }

        /// <summary>
        /// Returns this so calls chain as create(...).save(path). Write errors are logged with
        /// their message and not rethrown, so the return value does not show whether the file was
        /// written.
        /// </summary>
        public IReporter save(string path)
        {

            try
            {
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path);

            } catch(Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos terceros 3.3 | " + ex.Message);
            }
            return this;

        }

        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            // The manager is disposed even when it was injected through the constructor, so the
            // caller should not use it after disposing this report.
            _workbookManager.Dispose();
            // Waits for pending finalizers and then forces a generation 2 collection once the
            // report's references have been released.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
