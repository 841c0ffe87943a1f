/*
 * Writes the heading block for each of three product-service keys into the report worksheet, with
 * one private method per key, all through _workbookManager and the shared row cursor fila. Each
 * method moves fila down five rows and writes a title row holding the key caption and a short
 * description. It then moves down two more rows and writes the same 25 column labels, starting
 * again at column 1. Before each label, a format call on the same row and column sets a width, a
 * horizontal alignment and a black font, and setCellValueHeaderFila returns the column that the
 * next format and label pair uses. The three methods differ only in the title and description
 * text, and each leaves fila on its label row.
 */
using OfficeOpenXml.Style;
using System;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Heading block for key 81112501. If fila holds r on entry, the title goes to row r+5, row
        /// r+6 stays empty and the labels go to row r+7. For example, fila 0 gives the title at row
        /// 5 and the labels at row 7, and fila still holds 7 when the method returns, so whatever
        /// writes next from fila must move it on before writing or it lands on the label row.
        /// </summary>
        private void createHeadersClave81112501()
        {
            // Five separate increments leave four untouched rows between the row fila held on
            // entry and the title row. Changing the count moves this block and everything written
            // from fila afterwards by the same number of rows.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // EPPlus, whose alignment enum is imported above, numbers worksheet columns from 1, so
            // the block starts in the leftmost column.
            int i = 1;
            // Each cell is formatted before its text is written, using the same fila and i. Here
            // column i gets width 45, left alignment and a black font.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The return value replaces i, so the next format call goes to whatever column the
            // manager hands back rather than to a column counted here. Every later pair in all
            // three methods relies on this chaining, so a label dropped from the middle shifts all
            // the labels to its right.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Salida del Archivo Clave 81112501");
            // Formats the second title cell with the same width 45 and left alignment as the
            // caption cell.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description cell of the title row, placed in the column returned for the
            // caption.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Servicio de licencias del software del computador");
            // Two increments leave exactly one empty row between the title row and the label row.
            fila++;
            fila++;
            // Resets i to column 1 so the labels start under the caption instead of continuing to
            // the right of the two title cells.
            i = 1;
            // The label row formats column 1 again with width 45. The next call formats the column
            // that held the description with width 60, so those two columns receive two format
            // calls per block with different widths.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "UUID");
            // Fecha Emisión gets width 60, the widest label column after Descripción.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 60, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Estatus");

            // Estatus, Tipo de Comprobante, Serie, Folio and Moneda get narrow centred columns
            // between 15 and 25 wide, Serie being the narrowest at 15.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 15, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);

            i = _workbookManager.setCellValueHeaderFila(fila, i, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Clave Producto Servicio is 35 wide and centred. The call after its label gives
            // Descripción width 100 with left alignment, so Descripción and UUID are the only
            // left-aligned label columns.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 100, ExcelHorizontalAlignment.Left, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave unidad");
            // The Unidad column is centred at width 25. The call after its label switches to the
            // FormatNumer variant for Cantidad.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Unidad");
            // The FormatNumer variant is used only for Cantidad, Valor Unitario, Importe, Total
            // Trasladado IVA, Base, Importe Total and Otro exentos. Every other label uses the
            // plain variant, and both variants take the same row, column, width, alignment and
            // colour arguments.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Cantidad");
            // Número Identiicación goes back to the plain variant and centred alignment, between
            // two right-aligned FormatNumer columns. The label is written with the spelling shown.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe");
            // Total Trasladado IVA is right aligned at width 35. From this label to the end, every
            // column is 35 wide and centred, whatever variant it uses.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The label keeps its trailing space, as does "Tasa ", so these cells contain the text
            // exactly as given. The later "Impuesto" label has no trailing space, so the two cells
            // hold different strings.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tasa ");
            // Base and Importe Total use the FormatNumer variant with centred alignment, unlike
            // the right-aligned FormatNumer columns earlier in the row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Last of the 25 labels. When the method returns, fila still points at this label row.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Otro exentos");
        }


        /// <summary>
        /// Heading block for key 25101503 with the description Carros. The 25 labels, widths,
        /// alignments and format variants match the 81112501 block call for call, so any column
        /// added, moved or resized in one method has to be repeated in the other two to keep the
        /// blocks aligned.
        /// </summary>
        private void createHeadersClave25101503()
        {
            // Same five-row step as the first block, counted from the row fila holds on entry. If
            // this method runs right after another heading block, the gap is measured from that
            // block's label row.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Column numbering restarts at 1 for this block's title row.
            int i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Caption text carrying this block's key. Together with the description, it is the
            // only text that differs from the other two methods.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Salida del Archivo Clave 25101503");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Description cell for this key, in the column returned for the caption.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Carros");
            // One empty row separates the title from the labels, as in the other blocks.
            fila++;
            fila++;
            // Back to column 1 so the labels line up under the caption.
            i = 1;
            // The format and label sequence from here to the end of the method is the same as in
            // the first block. Each format call sets up the cell whose label is written right
            // after it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 60, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 15, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);

            i = _workbookManager.setCellValueHeaderFila(fila, i, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 100, ExcelHorizontalAlignment.Left, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Unidad");
            // Same FormatNumer and right-aligned Cantidad column as in the first block.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Last label of this block. fila is left on this row, seven rows below its value on
            // entry.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Otro exentos");
        }

        /// <summary>
        /// Heading block for key 78111502 with the description Aereo, under the name
        /// createHeadersClavev. Apart from those two texts, its calls match the two methods above,
        /// so the same row rule applies: title at entry row plus 5, labels at entry row plus 7.
        /// </summary>
        private void createHeadersClavev()
        {
            // Five increments again, so with fila 20 on entry the title lands on row 25 and the
            // labels on row 27.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Starts the title row at column 1.
            int i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Caption for this block, written after its width 45, left-aligned format call.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Salida del Archivo Clave 78111502");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Description cell for this key.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Aereo");
            // Skips one empty row before the labels.
            fila++;
            fila++;
            // Resets the column so the label row starts at column 1 again.
            i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, ExcelHorizontalAlignment.Left, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 60, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 15, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);

            i = _workbookManager.setCellValueHeaderFila(fila, i, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave Producto Servicio");
            // Descripción gets width 100 with left alignment here too, keeping this column the
            // same width as in the other blocks.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 100, ExcelHorizontalAlignment.Left, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Unidad");
            // Cantidad again uses the FormatNumer variant, right aligned at width 25.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Right, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Final label of the last block. fila ends on this label row, seven rows below where
            // it started in this method.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Otro exentos");

        }
    }
}
