/*
 * Writes the heading block for three product-key sections of a spreadsheet report, with one method
 * per key and identical layouts. Each method moves the shared row counter fila down five rows,
 * writes a two-cell title row starting at column 1, moves down two more rows, and writes a row of
 * 25 column headers. Every cell is written as a pair: a formatting call on _workbookManager for
 * the current column, then a header call whose return value becomes the column for the next pair.
 * Because fila is a class field, each method starts below wherever the previous writer left it.
 * Each method also leaves fila on its own header row for whatever writes next.
 */
using System;
using OfficeOpenXml;
using Reporteador.src.Utils;
using System.Drawing;
using OfficeOpenXml.Style;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Lays out the heading block for key 82101603. Traced from fila = 10 on entry, the title
        /// row is 15, the header row is 17, and fila is left at 17. Data rows written afterwards
        /// must advance fila before their first write, or they land on the header row. Its column
        /// list, widths and formats match the other two methods in this file entry for entry, so a
        /// change made here is not carried over to them.
        /// </summary>
        private void createHeadersClave82101603()
        {
            //Titulos
            fila++;
            // Five increments leave four untouched rows between the row fila held on entry and the
            // title row. This step count is the only spacing between this block and whatever
            // precedes it, since no rows are inserted.
            fila++;
            fila++;
            fila++;
            fila++;

            // col starts at 1 so the title sits in the same leftmost column that the header row
            // below also starts from.
            int col = 1;
            // The format call takes the row, the column, a width of 45, left alignment and a black
            // font. It must run before the header call below: that call returns a new column, so
            // swapping the two would format the following cell instead of this one.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The returned value, not a local col + 1, is what moves the cursor, so the next pair
            // lands wherever _workbookManager reports the header ended.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 82101603");
            // The second title cell gets the same width and alignment as the first and holds the
            // plain description of the key.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Publicidad en internet");

            // Two increments put one blank row between the title row and the header row; fila
            // stays on the header row after the method returns.
            fila++;
            fila++;

            // col restarts at 1 so the header row begins under the title, and each header sits in
            // the same position in all three sections.
            col = 1;
            // From here the format-then-header pair repeats once per header, 25 times in all. The
            // width passed varies per column: 45 for UUID, 60 for Fecha Emisión, 15 for Folio, and
            // 100 for Descripción.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            // The widest column, at 100, and one of only two left-aligned header cells goes to
            // Descripción; every other header before the numeric block is centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // The FormatNumer variant replaces the Predeterminado one for seven headers in this
            // row: Cantidad, Valor Unitario, Importe, Total Trasladado IVA, Base, Importe Total
            // and Otro exentos. The first four of these are right-aligned; the last three are
            // centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            // Número Identiicación sits between two FormatNumer columns but takes the
            // Predeterminado variant, centered, so a column's position alone does not decide which
            // formatter it gets.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            // Total Trasladado IVA takes a width of 35, like every column from here to the end of
            // the row, compared with 25 for the quantity and price columns before it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            // The "Impuesto " and "Tasa " headers are written with their trailing spaces exactly
            // as given. The first of them differs from the later "Impuesto" header only by that
            // space.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
            // Base and Importe Total use the FormatNumer variant with center alignment, unlike the
            // right-aligned numeric columns earlier in the row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
            // The last pair formats and writes the 25th header. The column returned here is stored
            // in the local col and goes no further, so nothing outside this method learns where
            // the row ended.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
        }

        /// <summary>
        /// Lays out the heading block for key 90151701 with the same gaps, widths, alignments and
        /// header texts as createHeadersClave82101603; only the two title strings differ. Called
        /// right after that method with no data rows between them, entering with fila = 17, it
        /// writes its title on row 22 and its headers on row 24.
        /// </summary>
        private void createHeadersClave90151701()
        {
            // The same five-step advance as in the other two methods; all three must use the same
            // count for the sections to stay evenly spaced.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Only this title text and the description in the next pair identify the section; the
            // header row below does not repeat the key.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90151701");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Parques temáticos");

            // One blank row again separates the title from the headers, and fila stays on the
            // header row.
            fila++;
            fila++;

            // Resetting col to 1 is needed because col still holds the column returned after the
            // second title cell.
            col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            // Clave Producto Servicio takes a width of 35, centered, the same setting in all three
            // sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // As in the first method, the FormatNumer variant with right alignment starts here at
            // Cantidad and covers the same seven headers.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The final pair for this section repeats the 25th-header formatting of the first
            // method: FormatNumer, width 35, centered.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
        }


        /// <summary>
        /// Lays out the heading block for key 82101801 as a third copy of the same layout. If the
        /// three methods run in this file's order, starting from fila = 10 with no data rows
        /// between them, the title rows fall on 15, 22 and 29 and the header rows on 17, 24 and 31.
        /// When data rows are written after a header row, each later section shifts down by that
        /// many rows, because it continues from wherever fila ends up.
        /// </summary>
        private void createHeadersClave82101801()
        {
            // Five steps down from wherever the previous writer left fila; if this method is
            // called twice in a row with nothing in between, the second block starts seven rows
            // below the first title.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 82101801");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The title row again uses two cells, each formatted with width 45 and left alignment
            // before its text is written.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Servicios de campañas publicitarias");

            // The two steps here, plus the five above, put this section's header row seven rows
            // below the fila value on entry.
            fila++;
            fila++;

            // col is reset before the header row for the same reason as in the other methods: it
            // still holds the column returned after the second title cell.
            col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            // Descripción again gets the width of 100 with left alignment, matching the other two
            // sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // Cantidad starts the FormatNumer block here as well, so the numeric formatting lines
            // up column for column with the sections above.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The last header of this section; the returned column is held only in the local col,
            // and fila is left on the header row for the caller.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
        }

    }
    

}
