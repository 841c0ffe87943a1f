/*
 * Writes the heading blocks for three report sections of a spreadsheet through the shared
 * _workbookManager helper, moving down the sheet with the shared row cursor fila. Each of the
 * three methods works the same way. It moves fila down five rows and writes a two-cell title row
 * from column 1. It then moves down two more rows and writes the same 25-column header row,
 * calling a formatting method on each header cell's position before writing its text. The column
 * position passes from call to call: each header write returns the value used for the next cell,
 * and every method leaves fila on its own header row.
 */
using System;
using System.Drawing;
using Negocio;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using Common;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {

        /// <summary>
        /// Builds the heading for the first section. If fila is r on entry, the title goes on row r
        /// + 5 and the column headers on row r + 7. The method ends with fila still at r + 7, so
        /// anything that writes at fila afterwards without advancing it first lands on the header
        /// row.
        /// </summary>
        private void createHeadersClave1010101()
        {
            // Five separate increments leave rows r + 1 to r + 4 untouched by this method. Because
            // fila is a field shared by all three sections, changing this count shifts every
            // section written afterwards by the same number of rows.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // columna is a local that starts at 1 for each row, so the title and the header table
            // both begin at the first sheet column, wherever the previous section's cells ended.
            int columna = 1;
            // The format call runs before the text call on the same (fila, columna). If the two
            // calls were swapped, columna would already hold the position returned by the header
            // write, and the formatting would land on the following cell instead.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The return value replaces columna, so the second title cell goes wherever this call
            // reports the next cell to be, rather than to a fixed column number.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 1010101");

            // The second title cell gets the same width 45, left alignment and black font as the
            // first.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "No existe en el catálogo");
            // Two increments put the header row two rows below the title, with one row between
            // them. For example, a title on row 6 gives headers on row 8.
            fila++; fila++;

            // Reset so the 25 headers start again at column 1 instead of continuing after the two
            // title cells.
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // From here on, each header is one format-then-write pair. The width argument differs
            // per column, from 15 up to 100, so moving a header means moving its whole pair to
            // keep the width and alignment with the label.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");

            // Fecha Emisión gets width 60, centered; the following date column, Fecha Timbrado,
            // gets 35.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Serie has the smallest width in the row, 15.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Clave Producto Servicio, centered at width 35, sits just before Descripción, whose
            // width of 100 is the largest in the row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // Descripción and UUID are the only left-aligned headers in the row. The others are
            // centered or right-aligned.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

            // Cantidad switches to the FormatNumer variant of the formatting call, right-aligned.
            // In this row that variant is used for Cantidad, Valor Unitario, Importe, Total
            // Trasladado IVA, Base, Importe Total and Otro exentos.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Back to the plain formatting variant, centered, for this column, even though it sits
            // between two numeric columns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            // Total Trasladado IVA widens to 35 and stays right-aligned like the amounts before
            // it. From this header to the end of the row, every width is 35.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // "Impuesto " and "Tasa " end with a space, so the text of this cell differs from the
            // later "Impuesto" header by that trailing space alone. Both are plain-format centered
            // columns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Base and Importe Total use the numeric variant but centered alignment, unlike the
            // right-aligned amounts earlier in the row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Second "Impuesto" column, with no trailing space, plain variant, centered.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Last of the 25 headers, numeric variant, centered. The columna value this call
            // returns is not used, because the method ends here.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }

        /// <summary>
        /// Produces the second section's heading with the same row steps as
        /// createHeadersClave1010101: from fila r, the title goes on r + 5 and the headers on r +
        /// 7, and fila is left at r + 7. Only the two title strings differ, so the two header rows
        /// line up column for column.
        /// </summary>
        private void createHeadersClave80101508()
        {
            // Same five-row step. Since fila is shared, calling this right after another section
            // places this title five rows below that section's header row, unless something moves
            // fila in between.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            int columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The section title. Its second cell is written at the column this call returns and
            // holds the longer description text.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 80101508");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The same width 45 and left alignment as in the other sections are passed for this
            // longer title text.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Servicios de asesoramiento sobre  inteligencia empresarial");
            // The same two-row step as in the first section keeps the spacing between title and
            // header the same in all three sections.
            fila++; fila++;

            // Column reset before the header row, as in createHeadersClave1010101.
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The 25 header pairs below match the first section's in text, width, alignment and
            // formatting variant. An edit to one section's column list needs the same edit in the
            // other two methods for the three tables to keep the same columns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

            // The numeric formatting variant starts at Cantidad, as in the first section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Plain variant between two numeric columns, matching the first section's layout.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // The trailing spaces in "Impuesto " and "Tasa " match the first section, so the cell
            // text is the same in every section.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Centered numeric columns begin here, with the same widths as the other sections.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Final header. The returned column is discarded and fila stays on this header row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }

        /// <summary>
        /// Third section heading, with the same layout: title at fila + 5, header row at fila + 7,
        /// and fila left on the header row. Each method adds seven to fila and changes nothing else
        /// in it, so calling all three in a row from r, with nothing moving fila in between, puts
        /// their headers on rows r + 7, r + 14 and r + 21.
        /// </summary>
        private void createHeadersClave56101700()
        {
            // Five increments, as in the other sections; a single fila += 5 would have the same
            // effect on the shared cursor.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            int columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // Title pair; the description goes in the cell at the column this call returns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 56101700");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Muebles de oficina");
            // Two-row step down to the header row, giving the same one-row gap as the other
            // sections.
            fila++; fila++;

            // Reset to column 1 so this table starts under the title's first cell.
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // UUID, width 45, left-aligned, opens the same 25-column header row used by the other
            // two sections.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // Descripción at width 100, left-aligned, the same as in the other two sections.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

            // Numeric variant, right-aligned, from Cantidad on, with the same pattern as above.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            // Total Trasladado IVA keeps right alignment at width 35.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

            // Base uses the numeric variant with centered alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Last header. It ends the third section's heading with fila left on this row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }
    }
}
