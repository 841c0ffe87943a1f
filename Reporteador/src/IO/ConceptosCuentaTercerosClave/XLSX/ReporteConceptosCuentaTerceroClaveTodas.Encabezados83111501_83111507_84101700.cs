/*
 * Writes the title and column-heading rows for three sections of a spreadsheet report, one section
 * for each of the product/service keys 83111501, 83111507 and 84101700. The three methods share
 * the class-level row cursor `fila` and the `_workbookManager` helper. Each method moves `fila`
 * down five rows and writes a two-cell title row. It then moves down two more rows and writes one
 * heading row of 25 columns, leaving `fila` on that heading row. Every heading is preceded by a
 * formatting call on the same cell position that sets width, horizontal alignment, black font and,
 * for some columns, a number format. Apart from the title text, the three layouts are identical.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using OfficeOpenXml.Table.PivotTable;
using OfficeOpenXml.Style;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Writes the section for key 83111501, with a title row and a 25-column heading row. It
        /// only reads and advances the shared `fila` cursor; nothing is returned. Each column's
        /// position comes from the value returned by the previous `setCellValueHeaderFila` call and
        /// not from a fixed index. Inserting or removing a heading therefore shifts every later
        /// column, including the widths and formats applied to them. Because the other two methods
        /// build the same columns, any such change has to be repeated there to keep the three
        /// sections aligned.
        /// </summary>
        private void createHeadersClave83111501()
        {
            // Five increments put the title five rows below wherever `fila` pointed on entry. For
            // example, if the last written row was 10, the title lands on row 15, leaving rows 11
            // to 14 empty as a gap after the previous content.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Columns are 1-based here, so the title starts in the first spreadsheet column.
            // `columna` is local and restarts at 1 for each row.
            int columna = 1;

            // Formatting for a cell is applied before its value is written, using the same `fila`
            // and `columna` that the following header call receives.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The return value becomes the column for the next format and header calls. Every
            // later position in this row depends on this chaining.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 83111501");
            // The second title cell gets the same 45-wide, left-aligned format as the first, at
            // the column returned by the previous call.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Human-readable description of the key, placed next to the key label on the same
            // title row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Servicio de telefonía local");
            // Two increments leave one empty row between the title and the heading row. With the
            // title on row 15, the headings go on row 17.
            fila++;
            fila++;
            // Reset so that the heading row starts again in column 1 instead of continuing after
            // the title cells.
            columna = 1;
            // The heading row formats column 1 again, after the title row already formatted it.
            // The first two columns are therefore formatted twice, and the second time uses
            // different values (45 left, then 60 center).
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            // From here on, each call formats the column that the next heading will occupy. The
            // width and alignment on a line belong to the heading written on the line after it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            // The widest column, at 100 and left-aligned, is the one headed Descripción, which is
            // written by the next call.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // This is the first formatting call that uses the number-format variant. It is
            // right-aligned and applies to the column headed Cantidad.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            // The identifier column keeps the plain centered format, unlike the numeric columns on
            // either side of it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            // The number-format, right-aligned variant is used for the unit value column and again
            // for the next two columns, Importe and Total Trasladado IVA.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The label ends with a space. This keeps its text different from the later "Impuesto"
            // heading, so the two columns that share that word are not identical strings.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // "Tasa " also carries a trailing space. Its column uses the plain centered format,
            // while the following Base column switches to the number format.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            // This number-format call and the next one are centered, not right-aligned. They apply
            // to the Base and Importe Total columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            // The final column, Otro exentos, gets a centered number format. After this heading
            // the row holds 25 labels.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // When the method returns, `fila` still points at the heading row. Any code that
            // writes data for this section has to advance `fila` first, or it will overwrite the
            // headings.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        } // private void createHeadersClave83111501()

        /// <summary>
        /// Writes the section for key 83111507. It advances `fila` by five, writes the title row,
        /// skips one row and writes the same 25 headings with the same widths, alignments and
        /// number formats as the 83111501 section. Only the two title strings differ. It relies on
        /// `fila` pointing at the last used row on entry and leaves `fila` on its heading row.
        /// </summary>
        private void createHeadersClave83111507()
        {
            // Advances the cursor the same way as the other sections, so consecutive sections are
            // separated by four empty rows above each title.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Restarts the column count at 1 for the title row, independent of where any earlier
            // section ended.
            int columna = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Key label for this section. It uses the same cell format as the other sections'
            // titles so the title rows look alike.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 83111507");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description text is the only other content in which this method differs from its
            // two sibling methods.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Servicios de buró de central de llamadas (call center)");
            // Two increments leave one blank row between the title and the heading row, matching
            // the spacing of the other sections.
            fila++;
            fila++;
            // Resets the column count so the headings begin in column 1, aligned with the columns
            // of the other sections.
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            // As in the other methods, each format call prepares the column for the heading on the
            // following line. It takes the column position returned by the previous header write.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // Number format, right-aligned, for the Cantidad column. This is the same position and
            // style used in the other two sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            // Centered number format for Otro exentos, the last of the 25 headings.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Leaves `fila` on this section's heading row for whatever code writes its data rows
            // next.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        } // private void createHeadersClave83111507()

        /// <summary>
        /// Writes the section for key 84101700. It follows the same row steps as the other two
        /// methods: five rows down, a title row, one empty row, and a 25-column heading row. The
        /// widths and formats are identical to theirs. The only difference is the pair of title
        /// strings, and `fila` is left on the heading row when it returns.
        /// </summary>
        private void createHeadersClave84101700()
        {
            // Same five-row advance as the other sections. If this runs right after another
            // section's data ends on row 40, the title goes on row 45.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Column counting again starts at 1 for the title row.
            int columna = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Key label for this section, followed by its description in the next returned column.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 84101700");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Description cell for this key. As in the other sections, it ends the title row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Manejo de deuda");
            // Leaves one empty row before the headings, the same gap as the other sections.
            fila++;
            fila++;
            // Reset to the first column for the heading row.
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            // Descripción column, 100 wide and left-aligned, matching its position and size in the
            // other two sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // Number-format, right-aligned column headed Cantidad, in the same place as in the
            // sibling sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            // Centered number formats for Base and Importe Total, as in the other sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The 25th and last heading. On return, `fila` points at this row, so the data rows
            // for this key must start below it.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        } // private void createHeadersClave84101700()
    }// public class ReporteConceptosCuentaTerceroClaveTodas : IReporter
}// namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
