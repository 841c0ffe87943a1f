/*
 * Builds an Excel report of invoice concepts, with one section for each product or service key.
 * `create` pulls one collection per key out of the builder, initialises the workbook through the
 * manager, counts every collection, and then writes a header block followed by body rows for each
 * collection that has records, in a fixed order. All sections share the `fila` row cursor, so each
 * one is placed below the rows written before it. Every cell write and format goes through
 * `IReporteadorEPPlus`. Any exception inside `create` is logged, the remaining sections are
 * skipped, and the same instance is still returned.
 */
namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    using OfficeOpenXml;
    using OfficeOpenXml.Style;
    using Reporteador.src.Parametros;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Common.Loggin;
    using Common.src.Enum;
    using Reporteador;
    using Reporteador.src.Parametros.Especializado.ConceptosClaves;
    using Reporteador.src.Parametros.Especializado;

    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Workbook abstraction that receives every formatting and cell-writing call in this class.
        /// It is readonly, so it is fixed once the constructor has chosen it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// One record collection per key, filled only by `create`. Until then each field is null.
        /// The first four are private, but the rest are public, so outside code can read or replace
        /// them between calls.
        /// </summary>
        IEnumerable<ParametrosConceptosClave78111502> _body78111502;
        IEnumerable<ParametrosConceptosClave80141628> _body80141628;
        IEnumerable<ParametrosConceptosClave90111501> _body90111501;
        IEnumerable<ParametrosConceptosClave90121502> _body90121502;
        public IEnumerable<ParametrosConceptosClave80131500> _body80131500;
        public IEnumerable<ParametrosConceptosClave78111808> _body78111808;
        public IEnumerable<ParametrosConceptosClave80141627> _body80141627;
        public IEnumerable<ParametrosConceptosClave82101603> _body82101603;
        public IEnumerable<ParametrosConceptosClave90151701> _body90151701;
        public IEnumerable<ParametrosConceptosClave90151602> _body90151602;
        public IEnumerable<ParametrosConceptosClave82101801> _body82101801;
        public IEnumerable<ParametrosConceptosClave78111500> _body78111500;
        public IEnumerable<ParametrosConceptosClave84131517> _body84131517;
        public IEnumerable<ParametrosConceptosClave90121500> _body90121500;
        public IEnumerable<ParametrosConceptosClave78101604> _body78101604;
        public IEnumerable<ParametrosConceptosClave93151507> _body93151507;
        public IEnumerable<ParametrosConceptosClave83111501> _body83111501;
        public IEnumerable<ParametrosConceptosClave83111507> _body83111507;
        public IEnumerable<ParametrosConceptosClave84101700> _body84101700;
        public IEnumerable<ParametrosConceptosClave81112501> _body81112501;
        public IEnumerable<ParametrosConceptosClave25101503> _body25101503;
        public IEnumerable<ParametrosConceptosClave80141601> _body80141601;
        public IEnumerable<ParametrosConceptosClave43211507> _body43211507;
        public IEnumerable<ParametrosConceptosClave78111802> _body78111802;
        public IEnumerable<ParametrosConceptosClave90121800> _body90121800;
        public IEnumerable<ParametrosConceptosClave01010101> _body1010101;
        public IEnumerable<ParametrosConceptosClave80101508> _body80101508;
        public IEnumerable<ParametrosConceptosClave56101700> _body56101700;
        public IEnumerable<ParametrosConceptosClave43211500> _body43211500;
        public IEnumerable<ParametrosConceptosClave43231500> _body43231500;
        public IEnumerable<ParametrosConceptosClave40101701> _body40101701;
        public IEnumerable<ParametrosConceptosClave44121600> _body44121600;


        private int countMaxRetenido;

        private int countMaxTrasladado;

        private double totalImpuestoTrasladado = 0;

        private double totalImpuestoRetenido = 0;

        /// <summary>
        /// Opaque colour built from red 255, green 237, blue 215, because `Color.FromArgb` with
        /// three arguments sets alpha to 255.
        /// </summary>
        System.Drawing.Color BGcOLOR = System.Drawing.Color.FromArgb(0XFF, 0XED, 0XD7);

        /// <summary>
        /// Dark grey colour built from red 65, green 71, blue 72, with alpha 255.
        /// </summary>
        System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Current worksheet row shared by every section writer. It starts at 1 and only grows.
        /// `create` never resets it, so a second call on the same instance would begin below the
        /// rows left by the first.
        /// </summary>
        int fila = 1;

        /// <summary>
        /// The parameter is optional so callers can inject a test double. Passing null, or nothing,
        /// falls back to a new `ExcelPackageManager`.
        /// </summary>
        public ReporteConceptosCuentaTerceroClaveV40(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Fills the report from the builder and returns this same instance whether or not an
        /// exception occurred, so callers cannot tell from the return value that generation failed.
        /// The result is the workbook state held by `_workbookManager`.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Each assignment copies a reference, not the records. If
                // `ParametrosReporteConceptosTerceroClaveEspecializados` is null, the first line
                // throws a `NullReferenceException`, which the catch below turns into a log entry
                // before anything is written.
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
                _body1010101 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave1010101;
                _body80101508 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80101508;
                _body56101700 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave56101700;
                _body43211500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43211500;
                _body43231500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43231500;
                _body40101701 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave40101701;
                _body44121600 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave44121600;

                // The workbook is initialised only after all collections are captured and before
                // any cell is written. It is given the report title shown here.
                _workbookManager.init("Reporte conceptos Versión 4.0");

                LoggerService.LogInfo($"Iniciando el reporte conceptos Versión 4.0", TipoLog.LOG_INFO);
                LoggerService.LogInfo($"Iniciando el reporte conceptos Versión 4.0", TipoLog.LOG_INFO);

                // All counts are taken before any section is written. A null collection therefore
                // throws an `ArgumentNullException` here, and no section is produced at all.
                // `Count()` also enumerates each sequence once, so a deferred query is executed at
                // this point.
                int numRegistrosClave90111501 = _body90111501.Count();
                int numRegistrosClave80141628 = _body80141628.Count();
                int numRegistrosClave78111502 = _body78111502.Count();
                int numRegistrosClave90121502 = _body90121502.Count();

                int numRegistrosClave80131500 = _body80131500.Count();
                int numRegistrosClave25101503 = _body25101503.Count();
                int numRegistrosClave78111808 = _body78111808.Count();
                int numRegistrosClave80141627 = _body80141627.Count();
                int numRegistrosClave82101603 = _body82101603.Count();
                int numRegistrosClave90151701 = _body90151701.Count();
                int numRegistrosClave90151602 = _body90151602.Count();
                int numRegistrosClave82101801 = _body82101801.Count();
                int numRegistrosClave78111500 = _body78111500.Count();

                int numRegistrosClave84131517 = _body84131517.Count();
                int numRegistrosClave90121500 = _body90121500.Count();
                int numRegistrosClave78101604 = _body78101604.Count();
                int numRegistrosClave93151507 = _body93151507.Count();
                int numRegistrosClave83111501 = _body83111501.Count();
                int numRegistrosClave83111507 = _body83111507.Count();
                int numRegistrosClave84101700 = _body84101700.Count();
                int numRegistrosClave81112501 = _body81112501.Count();
                int numRegistrosClave80141601 = _body80141601.Count();
                int numRegistrosClave43211507 = _body43211507.Count();
                int numRegistrosClave78111802 = _body78111802.Count();
                int numRegistrosClave90121800 = _body90121800.Count();
                int numRegistrosClave1010101 = _body1010101.Count();
                int numRegistrosClave80101508 = _body80101508.Count();
                int numRegistrosClave56101700 = _body56101700.Count();
                int numRegistrosClave43211500 = _body43211500.Count();
                int numRegistrosClave43231500 = _body43231500.Count();
                int numRegistrosClave40101701 = _body40101701.Count();
                int numRegistrosClave44121600 = _body44121600.Count();


                // Sections are emitted in this fixed order, which differs from the field order.
                // For example, 90111501 comes first and 25101503 precedes 78111502. A collection
                // with zero records gets neither a header nor a body, so its section is absent
                // rather than empty.
                if (numRegistrosClave90111501 > 0)
                {
                    // The header must come before the body. The header moves `fila` down and
                    // writes the column titles, and the body is written from the row value the
                    // header leaves behind.
                    this.createHeadersClave90111501();
                    this.createBody90111501();
                }
                if (numRegistrosClave80141628 > 0)
                {
                    this.createHeadersClave80141628();
                    this.createBody80141628();
                }
                if (numRegistrosClave90121502 > 0)
                {
                    this.createHeadersClave90121502();
                    this.createBody90121502();
                }

                // Key 25101503 is placed fourth here, although its count is taken later in the
                // list above. Changing the order of these blocks changes where every later section
                // lands in the sheet.
                if (numRegistrosClave25101503 > 0)
                {
                    this.createHeadersClave25101503();
                    this.createBody25101503();
                }
                if (numRegistrosClave78111502 > 0)
                {
                    this.createHeadersClave78111502();
                    this.createBody78111502();
                }
                if (numRegistrosClave80131500 > 0)
                {
                    this.createHeadersClave80131500();
                    this.createBody80131500();
                }
                if (numRegistrosClave78111808 > 0)
                {
                    this.createHeadersClave78111808();
                    this.createBody78111808();
                }
                if (numRegistrosClave80141627 > 0)
                {
                    this.createHeadersClave80141627();
                    this.createBody80141627();
                }
                if (numRegistrosClave82101603 > 0)
                {
                    this.createHeadersClave82101603();
                    this.createBody82101603();
                }
                if (numRegistrosClave90151701 > 0)
                {
                    this.createHeadersClave90151701();
                    this.createBody90151701();
                }
                if (numRegistrosClave82101801 > 0)
                {
                    this.createHeadersClave82101801();
                    this.createBody82101801();
                }
                if (numRegistrosClave90151602 > 0)
                {
                    this.createHeadersClave90151602();
                    this.createBody90151602();
                }
                if (numRegistrosClave78111500 > 0)
                {
                    this.createHeadersClave78111500();
                    this.createBody78111500();
                }
                if (numRegistrosClave84131517 > 0)
                {
                    this.createHeadersClave84131517();
                    this.createBody84131517();
                }
                if (numRegistrosClave90121500 > 0)
                {
                    this.createHeadersClave90121500();
                    this.createBody90121500();
                }
                if (numRegistrosClave78101604 > 0)
                {
                    this.createHeadersClave78101604();
                    this.createBody78101604();
                }
                if (numRegistrosClave93151507 > 0)
                {
                    this.createHeadersClave93151507();
                    this.createBody93151507();
                }
                if (numRegistrosClave83111501 > 0)
                {
                    this.createHeadersClave83111501();
                    this.createBody83111501();
                }
                if (numRegistrosClave83111507 > 0)
                {
                    this.createHeadersClave83111507();
                    this.createBody83111507();
                }
                if (numRegistrosClave84101700 > 0)
                {
                    this.createHeadersClave84101700();
                    this.createBody84101700();
                }
                if (numRegistrosClave81112501 > 0)
                {
                    this.createHeadersClave81112501();
                    this.createBody81112501();
                }
                if (numRegistrosClave80141601 > 0)
                {
                    this.createHeadersClave80141601();
                    this.createBody80141601();
                }
                if (numRegistrosClave43211507 > 0)
                {
                    this.createHeadersClave43211507();
                    this.createBody43211507();
                }
                if (numRegistrosClave78111802 > 0)
                {
                    this.createHeadersClave78111802();
                    this.createBody78111802();
                }
                if (numRegistrosClave90121800 > 0)
                {
                    this.createHeadersClave90121800();
                    this.createBody90121800();
                }
                // The field, method and builder property use the seven-digit form 1010101, while
                // the element type is named `ParametrosConceptosClave01010101`.
                if (numRegistrosClave1010101 > 0)
                {
                    this.createHeadersClave1010101();
                    this.createBody1010101();
                }
                if (numRegistrosClave80101508 > 0)
                {
                    this.createHeadersClave80101508();
                    this.createBody80101508();
                }
                if (numRegistrosClave56101700 > 0)
                {
                    this.createHeadersClave56101700();
                    this.createBody56101700();
                }
                if (numRegistrosClave43211500 > 0)
                {
                    this.createHeadersClave43211500();
                    this.createBody43211500();
                }
                if (numRegistrosClave43231500 > 0)
                {
                    this.createHeadersClave43231500();
                    this.createBody43231500();
                }
                if (numRegistrosClave40101701 > 0)
                {
                    this.createHeadersClave40101701();
                    this.createBody40101701();
                }
                if (numRegistrosClave44121600 > 0)
                {
                    this.createHeadersClave44121600();
                    this.createBody44121600();
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the stack trace. Sections written
                // before the failure stay in the workbook, and all later sections are silently
                // skipped.
                LoggerService.LogError($"Error en el reporte conceptos Versión 4.0 | {e.Message}", TipoLog.LOG_INFO);
            }

            // Returning the instance lets the caller chain further calls on the `IReporter` after
            // generation.
            return this;
        }

        #region 90111501
        /// <summary>
        /// Writes the two-row header block for the 90111501 section: a title row, a blank row, then
        /// a row of 24 column titles. On entry with `fila` = 1, the title lands on row 3 and the
        /// column titles on row 5, and `fila` is left at 5, not past it.
        /// </summary>
        private void createHeadersClave90111501()
        {
            // The column is reset to 1 for each header row, so every section starts at the left
            // edge regardless of how wide earlier sections were.
            int col = 1;
            // The two increments leave one empty row between the previous section's last written
            // row and this title. On the very first section they move from row 1 to row 3.
            fila++;
            fila++;
            // Every cell follows the same pattern. The column is first formatted with a width,
            // alignment and black font, and then `setCellValueHeaderFila` writes the text. Here
            // the width is 45.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The return value of `setCellValueHeaderFila` becomes the column for the next format
            // and write pair. Because the format call uses `col` before the value is written, each
            // format and title pair stays aligned only as long as this return value moves to the
            // next column.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90111501");
            // Widths are given partly in hexadecimal: 0x64 is 100, 0x23 is 35, 0x19 is 25, and
            // 0x14 is 20.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x64, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Hoteles");
            // Again two increments, so the column-title row sits one blank row below the section
            // title. With the title on row 3, the titles go on row 5.
            fila++;
            fila++;

            // The column cursor goes back to 1 because the title row advanced it past column 1.
            col = 1;
            // Each width set here applies to the whole column in the sheet. Since sections share
            // columns, the last section to set a column's width determines how it finally appears.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x14, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x14, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x14, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x14, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // Numeric columns use the variant that also takes a number format, passed as null
            // here. In this header that variant is used before "Cantidad", "Valor Unitario",
            // "Importe", "Total Trasladado IVA", "Otros exentos" and "Importe total". The other
            // columns use the plain variant.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            // "Número Identiicación" is centred like the other text columns, while its neighbours
            // "Cantidad" and "Valor Unitario" are right-aligned numeric columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 0x19, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            // The numeric columns in this group are widened to 35 (0x23), compared with 25 (0x19)
            // for the preceding quantity and price columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // The header texts "Impuesto " and "Tasa o Cuota " keep their trailing space, so any
            // code that finds columns by header text must match it exactly.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa o Cuota ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            // "Otros exentos" and "Importe total" combine the number-format variant with centred
            // alignment, unlike the earlier numeric columns, which are right-aligned.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otros exentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 0x23, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            // After this last title `fila` still points at the column-title row, and the value
            // that `setCellValueHeaderFila` returns is stored in the local `col` only. The body
            // writer therefore starts from `fila` alone and must lay out its cells in the same
            // 24-column order used here.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe total");
        }
        #endregion
    }
}
