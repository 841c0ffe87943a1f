/*
 * Builds one Excel report made of stacked sections, one per product-service key collection. create
 * copies each collection from the builder's specialized parameters and opens the workbook through
 * the IReporteadorEPPlus manager. Then, in a fixed order, it writes a header block and a body for
 * each collection that has rows. Sections share the instance-wide fila row cursor, so that call
 * order decides where each section lands on the sheet. The header method shown here pairs a
 * column-format call with a caption-write call, and the column returned by each write feeds the
 * next pair. Any exception inside create is logged and swallowed, and the same instance is
 * returned either way.
 */
using System;
using System.Linq;
using Reporteador.src.Parametros;
using Common.Loggin;
using Common.src.Enum;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell write and format call in this report goes through this manager. It is
        /// readonly and set only in the constructor, so all sections end up in the workbook opened
        /// by init in create.
        /// </summary>
        readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Each field holds the rows for one product-service key's section. create overwrites all
        /// of them from the builder on every call, and each count decides whether its section is
        /// written. As IEnumerable, Count in create enumerates it unless it is a collection with a
        /// known size.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Parametros.Especializado.ParametrosConceptosClave78111502> _body78111502;
        private System.Collections.Generic.IEnumerable<Parametros.Especializado.ParametrosConceptosClave80141628> _body80141628;
        private System.Collections.Generic.IEnumerable<Parametros.Especializado.ParametrosConceptosClave90111501> _body90111501;
        /// <summary>
        /// This element type comes from the Parametros namespace rather than
        /// Parametros.Especializado, yet the collection is read from the same specialized
        /// parameters object as its neighbors.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Parametros.ParametrosConceptosClave90121502> _body90121502;
        /// <summary>
        /// From here on the collections are public, so outside code can read or replace them. Any
        /// value set before create is overwritten there.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave80131500> _body80131500;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave78111808> _body78111808;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave80141627> _body80141627;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave82101603> _body82101603;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave90151701> _body90151701;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave90151602> _body90151602;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave82101801> _body82101801;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave78111500> _body78111500;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave84131517> _body84131517;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave90121500> _body90121500;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave78101604> _body78101604;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave93151507> _body93151507;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave83111501> _body83111501;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave83111507> _body83111507;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave84101700> _body84101700;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave81112501> _body81112501;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave25101503> _body25101503;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave80141601> _body80141601;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave43211507> _body43211507;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave78111802> _body78111802;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave90121800> _body90121800;
        /// <summary>
        /// The element type is ParametrosConceptosClave01010101, while this field and the builder
        /// property it is copied from use 1010101 without the leading zero. A search by key needs
        /// both spellings.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave01010101> _body1010101;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave80101508> _body80101508;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave56101700> _body56101700;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave43211500> _body43211500;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave43231500> _body43231500;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave40101701> _body40101701;
        public System.Collections.Generic.IEnumerable<Parametros.Especializado.ConceptosClaves.ParametrosConceptosClave44121600> _body44121600;


        private int countMaxRetenido;
        private int countMaxTrasladado;

        /// <summary>
        /// Running tax totals start at zero for each instance. create does not reset them, so they
        /// are not cleared between calls on the same object.
        /// </summary>
        private double totalImpuestoTrasladado = 0;
        private double totalImpuestoRetenido = 0;

        /// <summary>
        /// Report colors given as RGB: a light warm fill (255, 237, 215) and a dark gray (65, 71,
        /// 72), the latter named for header use.
        /// </summary>
        System.Drawing.Color BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
        System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Takes the workbook manager as a parameter so another IReporteadorEPPlus implementation
        /// can be supplied. With no argument or null, the report writes through a new
        /// ExcelPackageManager.
        /// </summary>
        public ReporteConceptosCuentaTerceroClaveTodas(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Fills the report from the builder and returns this instance for chaining. The builder's
        /// ParametrosReporteConceptosTerceroClaveEspecializados and each collection it exposes must
        /// be non-null. A null there throws during the assignments or the Count calls, and the
        /// catch below logs it before any section is written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // All collections are read before init, so a missing parameters object fails
                // before the workbook is opened.
                this._body78111502 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111502;
                this._body80141628 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80141628;
                this._body90111501 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90111501;
                this._body90121502 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90121502;
                this._body80131500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80131500;
                this._body78111808 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111808;
                this._body80141627 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80141627;
                this._body82101603 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave82101603;
                this._body90151701 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90151701;
                this._body90151602 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90151602;
                this._body82101801 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave82101801;
                this._body78111500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111500;
                this._body84131517 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave84131517;
                this._body90121500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90121500;
                this._body78101604 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78101604;
                this._body93151507 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave93151507;
                this._body83111501 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave83111501;
                this._body83111507 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave83111507;
                this._body84101700 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave84101700;
                this._body81112501 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave81112501;
                this._body25101503 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave25101503;
                this._body80141601 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80141601;
                this._body43211507 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43211507;
                this._body78111802 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave78111802;
                this._body90121800 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave90121800;
                this._body1010101 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave1010101;
                this._body80101508 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave80101508;
                this._body56101700 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave56101700;
                this._body43211500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43211500;
                this._body43231500 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave43231500;
                this._body40101701 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave40101701;
                this._body44121600 = body.ParametrosReporteConceptosTerceroClaveEspecializados.ParametrosConceptosClave44121600;

                // Opens the workbook under this title. It must run before any header or body
                // method, since those write through the same manager.
                _workbookManager.init("Reporte conceptos terceros de todas las versiones");

                // The start is logged twice: once with the default log type and once with
                // TipoLog.LOG_CONSOLE.
                LoggerService.LogInfo("Iniciando el reporte conceptos terceros de todas las versiones");
                LoggerService.LogInfo("Iniciando el reporte conceptos  terceros de todas las versiones", TipoLog.LOG_CONSOLE);
                // All counts are taken up front, before any section is written. A null sequence
                // throws here and ends the run through the catch.
                int totalRows90111501 = _body90111501.Count();
                int totalRows80141628 = _body80141628.Count();
                int totalRows78111502 = _body78111502.Count();
                int totalRows90121502 = _body90121502.Count();
                int totalRows80131500 = _body80131500.Count();
                int totalRows25101503 = _body25101503.Count();
                int totalRows78111808 = _body78111808.Count();
                int totalRows80141627 = _body80141627.Count();
                int totalRows82101603 = _body82101603.Count();
                int totalRows90151701 = _body90151701.Count();
                int totalRows90151602 = _body90151602.Count();
                int totalRows82101801 = _body82101801.Count();
                int totalRows78111500 = _body78111500.Count();
                int totalRows84131517 = _body84131517.Count();
                int totalRows90121500 = _body90121500.Count();
                int totalRows78101604 = _body78101604.Count();
                int totalRows93151507 = _body93151507.Count();
                int totalRows83111501 = _body83111501.Count();
                int totalRows83111507 = _body83111507.Count();
                int totalRows84101700 = _body84101700.Count();
                int totalRows81112501 = _body81112501.Count();
                // The 25101503 collection is counted a second time into its own variable, used by
                // the guard of the later 25101503 block.
                int totalRows25101503_2 = _body25101503.Count();
                int totalRows80141601 = _body80141601.Count();
                int totalRows43211507 = _body43211507.Count();
                int totalRows78111802 = _body78111802.Count();
                int totalRows90121800 = _body90121800.Count();
                int totalRows1010101 = _body1010101.Count();
                int totalRows80101508 = _body80101508.Count();
                int totalRows56101700 = _body56101700.Count();
                int totalRows43211500 = _body43211500.Count();
                int totalRows43231500 = _body43231500.Count();
                int totalRows40101701 = _body40101701.Count();
                int totalRows44121600 = _body44121600.Count();


                // Sections are written in this fixed order, which differs from the field order. On
                // a new instance fila starts at 1, so when 90111501 has rows its section comes
                // first and its title lands on row 3. Reordering these blocks reorders the
                // sections on the sheet.
                if (totalRows90111501 > 0)
                {
                    // The header runs before the body because it moves fila down and writes the
                    // title and caption rows of the section.
                    createHeadersClave90111501();
                    createBody90111501();
                }

                if (totalRows80141628 > 0)
                {
                    createHeadersClave80141628();
                    createBody80141628();
                }

                if (totalRows90121502 > 0)
                {
                    createHeadersClave90121502();
                    createBody90121502();
                }

                // 25101503 takes fourth place whenever it has rows.
                if (totalRows25101503 > 0)
                {
                    createHeadersClave25101503();
                    createBody25101503();
                }

                // 78111502 comes after 25101503 here, even though its field is declared and
                // assigned first.
                if (totalRows78111502 > 0)
                {
                    createHeadersClave78111502();
                    createBody78111502();
                }

                if (totalRows80131500 > 0)
                {
                    createHeadersClave80131500();
                    createBody80131500();
                }

                if (totalRows78111808 > 0)
                {
                    createHeadersClave78111808();
                    createBody78111808();
                }

                if (totalRows80141627 > 0)
                {
                    createHeadersClave80141627();
                    createBody80141627();
                }

                if (totalRows82101603 > 0)
                {
                    createHeadersClave82101603();
                    createBody82101603();
                }

                if (totalRows90151701 > 0)
                {
                    createHeadersClave90151701();
                    createBody90151701();
                }

                // 82101801 precedes 90151602 here, the reverse of their declaration and assignment
                // order.
                if (totalRows82101801 > 0)
                {
                    createHeadersClave82101801();
                    createBody82101801();
                }

                if (totalRows90151602 > 0)
                {
                    createHeadersClave90151602();
                    createBody90151602();
                }

                if (totalRows78111500 > 0)
                {
                    createHeadersClave78111500();
                    createBody78111500();
                }

                if (totalRows84131517 > 0)
                {
                    createHeadersClave84131517();
                    createBody84131517();
                }

                if (totalRows90121500 > 0)
                {
                    createHeadersClave90121500();
                    createBody90121500();
                }

                if (totalRows78101604 > 0)
                {
                    createHeadersClave78101604();
                    createBody78101604();
                }

                if (totalRows93151507 > 0)
                {
                    createHeadersClave93151507();
                    createBody93151507();
                }

                if (totalRows83111501 > 0)
                {
                    createHeadersClave83111501();
                    createBody83111501();
                }

                if (totalRows83111507 > 0)
                {
                    createHeadersClave83111507();
                    createBody83111507();
                }

                if (totalRows84101700 > 0)
                {
                    createHeadersClave84101700();
                    createBody84101700();
                }

                if (totalRows81112501 > 0)
                {
                    createHeadersClave81112501();
                    createBody81112501();
                }

                // The guard also checks the count of the earlier 25101503 block, so this block runs
                // only when that one did not.
                if (totalRows25101503_2 > 0 && totalRows25101503 == 0)
                {
                    createHeadersClave25101503();
                    createBody25101503();
                }

                if (totalRows80141601 > 0)
                {
                    createHeadersClave80141601();
                    createBody80141601();
                }

                if (totalRows43211507 > 0)
                {
                    createHeadersClave43211507();
                    createBody43211507();
                }

                if (totalRows78111802 > 0)
                {
                    createHeadersClave78111802();
                    createBody78111802();
                }

                if (totalRows90121800 > 0)
                {
                    createHeadersClave90121800();
                    createBody90121800();
                }

                // Key 1010101 uses the methods named without a leading zero, matching the field
                // _body1010101.
                if (totalRows1010101 > 0)
                {
                    createHeadersClave1010101();
                    createBody1010101();
                }

                if (totalRows80101508 > 0)
                {
                    createHeadersClave80101508();
                    createBody80101508();
                }

                if (totalRows56101700 > 0)
                {
                    createHeadersClave56101700();
                    createBody56101700();
                }

                if (totalRows43211500 > 0)
                {
                    createHeadersClave43211500();
                    createBody43211500();
                }

                if (totalRows43231500 > 0)
                {
                    createHeadersClave43231500();
                    createBody43231500();
                }

                if (totalRows40101701 > 0)
                {
                    createHeadersClave40101701();
                    createBody40101701();
                }

                // 44121600 is the last section written.
                if (totalRows44121600 > 0)
                {
                    createHeadersClave44121600();
                    createBody44121600();
                }

            }
            catch (Exception exc)
            {
                // Only the message is logged, not the stack trace or any inner exception. Sections
                // written before the failure stay in the workbook and later ones are skipped, so a
                // failed run can leave a partial report.
                LoggerService.LogError("Error en el reporte conceptos terceros de todas las versiones" + " | " + exc.Message);
            }

            // Returned on success and on failure alike, so a caller cannot tell from the return
            // value whether an exception occurred and has to check the log.
            return this;
        }

        /// <summary>
        /// Row cursor shared by the header and body methods of the class. It starts at 1 and create
        /// does not reset it, so a second create on the same instance continues from where the
        /// previous one left it.
        /// </summary>
        private int fila = 1;

        /// <summary>
        /// Writes the two header rows of the 90111501 section: a title row with the key and
        /// "Hoteles", then one row of 24 column captions. Before each caption, a format call at the
        /// same row and column sets width, horizontal alignment and a black font.
        /// </summary>
        private void createHeadersClave90111501()
        {
            int col = 1;
            // Two increments leave a blank row above the title. On a new instance the title lands
            // on row 3 (1 + 2).
            fila++;
            fila++;
            // In this method, format and write always pair on the same (fila, col). The format
            // call comes first because col changes only when the following write returns the next
            // column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // setCellValueHeaderFila writes the caption and returns the column for the next cell.
            // That is why its result is assigned back to col instead of col being incremented
            // here.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90111501");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The second title cell gets the widest setting used in this method, 100, which
            // Descripción also uses.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Hoteles");

            // Another blank row separates title and captions, so with the title on row 3 the
            // captions go on row 5.
            fila++;
            fila++;
            // col restarts at 1 so the captions begin under the title's first cell.
            col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // Only UUID and Descripción are left-aligned in the caption row; the other captions
            // are centered or right-aligned.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // The FormatNumer variant is used for Cantidad, Valor Unitario, Importe, Total
            // Trasladado IVA, Otros exentos and Importe total. The first four of these are
            // right-aligned; the last two are centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa o Cuota ");
            // Base takes the plain format, even though it sits among the money columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otros exentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, global::OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // The method ends with fila still on the caption row and does not step past it. A
            // write at the unchanged fila would land on the captions.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe total");

        }
    }
}
