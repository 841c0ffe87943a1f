/*
 * Writes the heading blocks of an Excel report (through the OfficeOpenXml library and the class's
 * _workbookManager helper) for three product/service keys. Each of the three methods does the same
 * thing with a different title. It moves the shared row cursor fila down, writes a two-cell title
 * row, skips a row, then writes a 25-column header row. Each header cell is a pair of calls: a
 * formatting call for the current column, then a value call whose return value becomes the column
 * for the next pair. Because fila is a field, the rows each method writes depend on where earlier
 * code left the cursor.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {

        /// <summary>
        /// Writes the block for key 90121500 and leaves fila on the header row it wrote. If fila is
        /// 10 on entry, the title goes on row 15, the headers on row 17, and fila ends at 17.
        /// </summary>
        private void createHeadersClave90121500() {
            // These five increments leave blank rows between whatever was written before and this
            // block's title. Only fila moves here. Nothing is cleared, so any earlier content in
            // the skipped rows stays as it was.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // start is the 1-based column cursor for the current row. It is local, so each row in
            // this method sets it back to 1 before its first cell.
            var start = 1;


            //----------------------------------------------------crear encabezados

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The formatting call just above and this value call get the same (fila, start). The
            // value call's return is then assigned to start. If the two calls were swapped, the
            // formatting would fall on the following column instead of this one.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Salida del Archivo Clave 90121500");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The second title cell goes wherever the previous call left start. Nothing else is
            // written on the title row after it.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Agentes de viajes");

            

            // Two increments put one empty row between the title row and the header row. If fila
            // was 15 for the title, the headers go on row 17.
            fila++;
            fila++;

            // Resetting start to 1 makes the header row begin in the first column again instead of
            // continuing after the two title cells.
            start = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The header row has 25 cells in a fixed order. The two other methods in this file
            // repeat the same texts, widths and alignments, so a change made here would have to be
            // made in all three to keep the blocks alike.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Each call passes a number after the column: 45 for UUID, 60 here, and 100 later for
            // Descripción. These are the only places where that number varies per column; the font
            // color passed is black for all 25 columns.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Up to Clave Producto Servicio, every column uses the plain formatting variant with
            // centered alignment, except UUID, which is left-aligned.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // Descripción is the one column given 100 and left alignment on this row, so long text
            // sits at the left of the cell.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Unidad");

            // Cantidad is the first column formatted with the FormatNumer variant. That variant is
            // used for Cantidad, Valor Unitario, Importe, Total Trasladado IVA, Base, Importe
            // Total and Otro exentos. The rest use the plain variant.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Número Identiicación sits between two columns that use the FormatNumer variant, but
            // it uses the plain variant with centered alignment.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            // Cantidad, Valor Unitario, Importe and Total Trasladado IVA use the FormatNumer
            // variant with right alignment.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // The header text here is "Impuesto " with a trailing space. "Tasa " on the next
            // column has one too. Both strings are written exactly as given.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Base and the following Importe Total use the FormatNumer variant but pass centered
            // alignment, unlike the right-aligned numeric columns before them.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // This "Impuesto" has no trailing space, so its text differs from the earlier
            // "Impuesto " column even though both read the same on screen.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Otro exentos is the last of the 25 headers. The value returned into start here is
            // not used again before the method ends, and fila is left on this header row.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Otro exentos");




           
        }
        
        /// <summary>
        /// Writes the same kind of block for key 78101604. It follows exactly the steps of the
        /// 90121500 method: five rows down, a two-cell title, two rows down, and the same 25
        /// headers with the same formatting.
        /// </summary>
        private void createHeadersClave78101604()
        {


            // fila goes up by five before the title, as in the other two methods. Calling two of
            // these methods back to back therefore puts five rows between the first block's header
            // row and the second block's title.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // start begins at 1, so the title starts in the first column no matter which column
            // the previous block ended on.
            var start = 1;


            //----------------------------------------------------crear encabezados

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // Only the two title strings differ from the 90121500 block. The title cells use the
            // same width value (45) and left alignment.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Salida del Archivo Clave 78101604");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The second title cell goes in the column returned by the previous call, as in the
            // other blocks.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Vehículos de servicios de transporte");



            // One blank row separates the title from the header row, the same spacing as in the
            // other two blocks.
            fila++;
            fila++;

            // start goes back to 1 so the UUID header lines up under the title's first cell.
            start = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // From here the columns repeat the 90121500 block exactly: Clave Producto Servicio is
            // centered, and Descripción, next, gets 100 and left alignment.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Unidad");

            // The amount columns that follow use the FormatNumer variant, as in the block above,
            // with the same alignments: right for Cantidad through Total Trasladado IVA, centered
            // for Base and Importe Total.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // As in the first block, this is the "Impuesto " column with a trailing space,
            // followed by "Tasa ", which also has one.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // This second "Impuesto" header has no trailing space, matching the first block's
            // corresponding column.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Otro exentos closes the 25-column row. fila stays on this row when the method
            // returns.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Otro exentos");

        }
        
        /// <summary>
        /// Writes the block for key 93151507. Its layout, spacing and formatting are the same as
        /// the other two; only the title strings differ.
        /// </summary>
        private void createHeadersClave93151507()
        {

            // The same five-row advance as the other two methods. The title's row depends only on
            // fila's value on entry.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            var start = 1;


            //----------------------------------------------------crear encabezados

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The first title cell holds the key text, and the next holds the description. Both
            // use the title-row formatting of width value 45 and left alignment.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Salida del Archivo Clave 93151507");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The two title cells are the only place where this method's output differs from the
            // others.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Procedimientos o servicios administrativos");

            // This block has no blank source lines between the title and these increments, but it
            // makes the same two-row step as the other blocks.
            fila++;
            fila++;

            // start goes back to 1 before the header row, so all three blocks put UUID in the
            // first column.
            start = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Número Identiicación uses the plain variant and centered alignment here too, keeping
            // all three blocks identical from this column to the end.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Base and Importe Total use the FormatNumer variant with centered alignment, as they
            // do in the other two blocks.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, start, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // This is the final header of the final block. fila stays on this row, and the start
            // value returned by this call is not used.
            start = _workbookManager.setCellValueHeaderFila(fila, start, "Otro exentos");

        }

    }
}
