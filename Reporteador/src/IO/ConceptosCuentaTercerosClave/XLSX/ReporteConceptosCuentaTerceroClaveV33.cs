/*
 * Builds a spreadsheet report of invoice concepts grouped by product/service key, writing every
 * cell through an IReporteadorEPPlus workbook manager. create copies one collection per key from
 * the builder's specialized parameters into fields and initializes the workbook. Then, for each
 * key with at least one item, it calls that key's header method and then its body method. The
 * sections stack down the sheet because every header method advances the shared row cursor fila
 * before it writes, so the order of the if-blocks in create is the order of sections in the
 * output. Any exception inside create is logged and swallowed, and the same instance is returned
 * either way.
 */
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using OfficeOpenXml.Style;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell write and format goes through this wrapper; it is readonly and set only by
        /// the constructor.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// One collection per product/service key, filled by create; its count decides whether that
        /// key's section is written at all.
        /// </summary>
        IEnumerable<ParametrosConceptosClave78111502>
            _body78111502;

        IEnumerable<ParametrosConceptosClave80141628>
            _body80141628;

        IEnumerable<ParametrosConceptosClave90111501>
            _body90111501;

        IEnumerable<ParametrosConceptosClave90121502>
            _body90121502;

        /// <summary>
        /// From here on the collection fields are public, so code outside the class can read or
        /// reassign them; create overwrites all of them from its argument each time it runs.
        /// </summary>
        public IEnumerable<ParametrosConceptosClave80131500>
            _body80131500;

        public IEnumerable<ParametrosConceptosClave78111808>
            _body78111808;

        public IEnumerable<ParametrosConceptosClave80141627>
            _body80141627;

        public IEnumerable<ParametrosConceptosClave82101603>
            _body82101603;

        public IEnumerable<ParametrosConceptosClave90151701>
            _body90151701;

        public IEnumerable<ParametrosConceptosClave90151602>
            _body90151602;

        public IEnumerable<ParametrosConceptosClave82101801>
            _body82101801;

        public IEnumerable<ParametrosConceptosClave78111500>
            _body78111500;

        public IEnumerable<ParametrosConceptosClave84131517>
            _body84131517;

        public IEnumerable<ParametrosConceptosClave90121500>
            _body90121500;

        public IEnumerable<ParametrosConceptosClave78101604>
            _body78101604;

        public IEnumerable<ParametrosConceptosClave93151507>
            _body93151507;

        public IEnumerable<ParametrosConceptosClave83111501>
            _body83111501;

        public IEnumerable<ParametrosConceptosClave83111507>
            _body83111507;

        public IEnumerable<ParametrosConceptosClave84101700>
            _body84101700;

        public IEnumerable<ParametrosConceptosClave81112501>
            _body81112501;

        public IEnumerable<ParametrosConceptosClave25101503>
            _body25101503;

        public IEnumerable<ParametrosConceptosClave80141601>
            _body80141601;

        public IEnumerable<ParametrosConceptosClave43211507>
            _body43211507;

        public IEnumerable<ParametrosConceptosClave78111802>
                _body78111802;

        public IEnumerable<ParametrosConceptosClave90121800>
            _body90121800;

        /// <summary>
        /// The type name keeps the leading zero (01010101) but this field and the builder property
        /// it is read from drop it (1010101); keep the three names paired when editing.
        /// </summary>
        public IEnumerable<ParametrosConceptosClave01010101>
            _body1010101;

        public IEnumerable<ParametrosConceptosClave80101508>
            _body80101508;

        public IEnumerable<ParametrosConceptosClave56101700>
            _body56101700;

        public IEnumerable<ParametrosConceptosClave43211500>
            _body43211500;

        public IEnumerable<ParametrosConceptosClave43231500>
            _body43231500;

        public IEnumerable<ParametrosConceptosClave40101701>
            _body40101701;

        public IEnumerable<ParametrosConceptosClave44121600>
            _body44121600;

        /// <summary>
        /// Instance fields: their values live on the object across calls, and create does not reset
        /// them.
        /// </summary>
        int countMaxRetenido;
        int countMaxTrasladado;
        double totalImpuestoTrasladado = 0;
        double totalImpuestoRetenido = 0;
        /// <summary>
        /// Color.FromArgb with three arguments yields an opaque color (alpha 255); this is a light
        /// fill tone.
        /// </summary>
        Color BGcOLOR = Color.FromArgb(255, 237, 215);

        /// <summary>
        /// Dark gray, also opaque, for header styling.
        /// </summary>
        Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);


        /// <summary>
        /// Shared row cursor for every section. Each header method adds 2 before writing its title,
        /// so the first title lands on row 3. create does not reset it, so a second create on the
        /// same instance continues below the rows already used.
        /// </summary>
        int fila = 1;

        /// <summary>
        /// A null argument, the default, falls back to a new ExcelPackageManager; passing an
        /// instance lets callers supply another IReporteadorEPPlus implementation.
        /// </summary>
        public ReporteConceptosCuentaTerceroClaveV33(IReporteadorEPPlus workBookManager = null)
        {
            // Null-coalescing guarantees _workbookManager is never null after construction.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Fills the report from the builder and returns this instance; it never throws to the
        /// caller because everything runs inside the try block.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Each line walks the same property chain; if
                // ParametrosReporteConceptosTerceroClaveEspecializados is null, the first line
                // throws, the catch logs it, and the workbook is never initialized.
                _body78111502 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111502;
                _body80141628 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80141628;
                _body90111501 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90111501;
                _body90121502 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90121502;
                _body80131500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80131500;
                _body78111808 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111808;
                _body80141627 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80141627;
                _body82101603 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave82101603;
                _body90151701 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90151701;
                _body90151602 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90151602;
                _body82101801 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave82101801;

                _body78111500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111500;
                _body84131517 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave84131517;
                _body90121500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90121500;
                _body78101604 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78101604;
                _body93151507 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave93151507;
                _body83111501 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave83111501;
                _body83111507 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave83111507;
                _body84101700 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave84101700;
                _body81112501 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave81112501;
                _body25101503 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave25101503;

                _body80141601 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80141601;
                _body43211507 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43211507;
                _body78111802 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111802;
                _body90121800 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90121800;
                // The builder property here also lacks the leading zero of the key, matching the
                // field name.
                _body1010101 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave1010101;

                _body80101508 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80101508;
                _body56101700 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave56101700;
                _body43211500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43211500;
                _body43231500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43231500;
                _body40101701 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave40101701;
                _body44121600 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave44121600;

                // Must run before any header or body method, since those write into the workbook
                // this call sets up; the string is the report title.
                _workbookManager.init("Reporte conceptos Versión 3.3");

                // Logs the start of the report at info level.
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3", TipoLog.LOG_INFO);


                // All counts are taken up front, before any section is written. Count() on a null
                // collection throws ArgumentNullException, which lands in the catch, so none of
                // the sections below are written.
                int sizeBody90111501 = _body90111501.Count();
                int sizeBody80141628 = _body80141628.Count();
                int sizeBody78111502 = _body78111502.Count();
                int sizeBody90121502 = _body90121502.Count();
                int sizeBody80131500 = _body80131500.Count();
                int sizeBody25101503 = _body25101503.Count();
                int sizeBody78111808 = _body78111808.Count();
                int sizeBody80141627 = _body80141627.Count();
                int sizeBody82101603 = _body82101603.Count();
                int sizeBody90151701 = _body90151701.Count();
                int sizeBody90151602 = _body90151602.Count();
                int sizeBody82101801 = _body82101801.Count();
                int sizeBody78111500 = _body78111500.Count();
                int sizeBody84131517 = _body84131517.Count();
                int sizeBody90121500 = _body90121500.Count();
                int sizeBody78101604 = _body78101604.Count();
                int sizeBody93151507 = _body93151507.Count();
                int sizeBody83111501 = _body83111501.Count();
                int sizeBody83111507 = _body83111507.Count();
                int sizeBody84101700 = _body84101700.Count();
                int sizeBody81112501 = _body81112501.Count();
                // Counts the same _body25101503 collection as sizeBody25101503 above; the two
                // sections that use it rely on both values matching.
                int sizeBody25110156 = _body25101503.Count();
                int sizeBody80141601 = _body80141601.Count();
                int sizeBody43211507 = _body43211507.Count();
                int sizeBody78111802 = _body78111802.Count();
                int sizeBody90121800 = _body90121800.Count();
                int sizeBody1010101 = _body1010101.Count();
                int sizeBody80101508 = _body80101508.Count();
                int sizeBody56101700 = _body56101700.Count();
                int sizeBody43211500 = _body43211500.Count();
                int sizeBody43231500 = _body43231500.Count();
                int sizeBody40101701 = _body40101701.Count();
                int sizeBody44121600 = _body44121600.Count();

                // Each block writes its header first and then its body, because the header method
                // moves fila to the row the body starts from. A key with zero items gets no title
                // and no header row.
                if (sizeBody90111501 > 0)
                {
                    createHeadersClave90111501();
                    createBody90111501();
                }
                if (sizeBody80141628 > 0)
                {
                    createHeadersClave80141628();
                    createBody80141628();

                }


                // With 90111501, 80141628 and 90121502 all present, the sections run in that
                // order, followed by 25101503 and then 78111502, regardless of the field order.
                if (sizeBody90121502 > 0)
                {
                    createHeadersClave90121502();
                    createBody90121502();
                }

                // sizeBody25110156 is counted from _body25101503, so the check on sizeBody25101503
                // further down skips the section when this block has written it; the 25101503
                // section is written once in the sheet, after 90121502 as in the other versions.
                if (sizeBody25110156 > 0)
                {
                    createHeadersClave25101503();
                    createBody25101503();
                }


                // 78111502 is counted together with the others but is written only after 25101503.
                if (sizeBody78111502 > 0)
                {
                    createHeadersClave78111502();
                    createBody78111502();

                }
                if (sizeBody80131500 > 0)
                {
                    createHeadersClave80131500();
                    createBody80131500();


                }
                if (sizeBody78111808 > 0)
                {
                    createHeadersClave78111808();
                    createBody78111808();


                }

                if (sizeBody80141627 > 0)
                {
                    createHeadersClave80141627();
                    createBody80141627();
                }
                if (sizeBody82101603 > 0)
                {
                    createHeadersClave82101603();
                    createBody82101603();
                }
                if (sizeBody90151701 > 0)
                {
                    createHeadersClave90151701();
                    createBody90151701();
                }
                if (sizeBody82101801 > 0)
                {
                    createHeadersClave82101801();
                    createBody82101801();
                }
                // 82101801 is placed before 90151602 here, the reverse of their order in the field
                // list and the assignment block.
                if (sizeBody90151602 > 0)
                {
                    createHeadersClave90151602();
                    createBody90151602();
                }
                if (sizeBody78111500 > 0)
                {
                    createHeadersClave78111500();
                    createBody78111500();
                }
                if (sizeBody84131517 > 0)
                {
                    createHeadersClave84131517();
                    createBody84131517();
                }
                if (sizeBody90121500 > 0)
                {
                    createHeadersClave90121500();
                    createBody90121500();

                }
                if (sizeBody78101604 > 0)
                {
                    createHeadersClave78101604();
                    createBody78101604();
                }
                if (sizeBody93151507 > 0)
                {
                    createHeadersClave93151507();
                    createBody93151507();
                }
                if (sizeBody83111501 > 0)
                {
                    createHeadersClave83111501();
                    createBody83111501();
                }
                if (sizeBody83111507 > 0)
                {
                    createHeadersClave83111507();
                    createBody83111507();
                }
                if (sizeBody84101700 > 0)
                {
                    createHeadersClave84101700();
                    createBody84101700();
                }
                if (sizeBody81112501 > 0)
                {
                    createHeadersClave81112501();
                    createBody81112501();
                }
                if (sizeBody25101503 > 0 && sizeBody25110156 == 0)
                {
                    createHeadersClave25101503();
                    createBody25101503();
                }
                if (sizeBody80141601 > 0)
                {
                    createHeadersClave80141601();
                    createBody80141601();
                }
                if (sizeBody43211507 > 0)
                {
                    createHeadersClave43211507();
                    createBody43211507();
                }
                if (sizeBody78111802 > 0)
                {
                    createHeadersClave78111802();
                    createBody78111802();
                }
                if (sizeBody90121800 > 0)
                {
                    createHeadersClave90121800();
                    createBody90121800();
                }
                // Section for the key whose names drop the leading zero.
                if (sizeBody1010101 > 0)
                {
                    createHeadersClave1010101();
                    createBody1010101();
                }

                if (sizeBody80101508 > 0)
                {
                    createHeadersClave80101508();
                    createBody80101508();
                }

                if (sizeBody56101700 > 0)
                {
                    createHeadersClave56101700();
                    createBody56101700();
                }

                if (sizeBody43211500 > 0)
                {
                    createHeadersClave43211500();
                    createBody43211500();
                }

                if (sizeBody43231500 > 0)
                {
                    createHeadersClave43231500();
                    createBody43231500();
                }

                if (sizeBody40101701 > 0)
                {
                    createHeadersClave40101701();
                    createBody40101701();
                }

                // Last section; anything a body method leaves in fila stays there because nothing
                // runs after it.
                if (sizeBody44121600 > 0)
                {
                    createHeadersClave44121600();
                    createBody44121600();
                }
            }
            catch (Exception e)
            {

                // Only the exception message is logged, not the stack trace, and it is passed with
                // TipoLog.LOG_INFO through LogError. Rows written before the failure are not
                // removed here.
                LoggerService.LogError("Error en el reporte conceptos Versión 3.3" + " | " + e.Message, TipoLog.LOG_INFO);
            }

            // Returned both on success and after a logged failure, so the return value does not
            // tell the caller whether the report completed.
            return this;

        }

        /// <summary>
        /// Writes the 90111501 section heading: a title row with two cells, a blank row, then a row
        /// of 24 column headers. It leaves fila on the column-header row for createBody90111501 to
        /// continue from. For each column it first sets the column's width, horizontal alignment
        /// and black font at the current col, then writes the header text at the same col and takes
        /// the returned value as the next col.
        /// </summary>
        private void createHeadersClave90111501()
        {
            int col = 1;
            // Leaves one empty row between this section and whatever came before. Example: with
            // fila at 1 the title goes on row 3.
            fila += 2;

            //Titulo Hotel
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The returned column index places "Hoteles" in the next cell of the same title row.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90111501");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Hoteles");

            // Skips one more row, so with a title on row 3 the column headers go on row 5.
            fila += 2;
            // Restarts at column 1 so the headers line up under the title and over the body cells.
            col = 1;

            //Uuid
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Column 1 gets width 45 again, the same width the title row gave it.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");

            //Fecha emision
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, Color.Black);
            // This second column was given width 100 for "Hoteles" in the title row; this format
            // call for the same column comes later and passes 60.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");

            //Fecha timbrado
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");



            //Estatus
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");

            //Tipo de Comprobante
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");

            //Serie  
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");

            //Folio
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");

            //Moneda
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");

            //Tipo de Cambio
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");


            //Clave Producto Servicio
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The key column is centered with width 35, unlike the left-aligned, 100-wide
            // description that follows.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");


             //Descripcion 
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");

            //RFC Tercero
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");

            //Clave Unidad
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");


            //Unidad
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");

            //Cantidad
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");






            //No indentificacion
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // The header text is written exactly as given, since it is the label the sheet shows.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");

            //Valor Unitatio
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");


            //Importe
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");

            //Total Trasladado IVA 
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            // IVA transferred total, another right-aligned numeric column of width 35.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");


            //Impuestos
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The header strings "Impuesto " and "Tasa o Cuota " keep a trailing space, which is
            // part of the cell text.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");

            //Tasa o Cuota
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa o Cuota ");


            //Total Base
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // "Base" uses the plain format call with center alignment even though it sits among
            // numeric columns.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");

            //Otros exentos
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otros exentos");



            //Total
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Last of the 24 header columns; the col returned here is not used afterwards, and
            // fila stays on this header row when the method returns.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe total");




        }
    }
}
