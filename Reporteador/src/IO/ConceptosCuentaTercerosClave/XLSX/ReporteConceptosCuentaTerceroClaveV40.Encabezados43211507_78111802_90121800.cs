/*
 * Writes the heading block that opens a report section for one of three product keys, with one
 * private method per key, all on the same workbook manager and the shared row cursor `fila`. Each
 * method moves `fila` down five rows and writes a title row: the key label, then a description in
 * the next cell. It then moves down two more rows and writes a row of 25 column headers, with a
 * format call for each cell. The methods differ only in the two title texts. Since each starts
 * from whatever `fila` holds on entry, their output depends on what was written to the sheet
 * before the call.
 */
using System;
using OfficeOpenXml.Style;
using System.Drawing;
using Aspose.Cells;


namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        ///<summary> 
        /// Crear encabezados para la Clave 43211507 
        ///</summary>  
        private void createHeadersClave43211507()
        {
            // The five increments move the shared cursor `fila` down from where earlier output
            // left it, so the new block is set apart by blank rows. For example, with `fila` at 10
            // on entry, the title row lands on row 15.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Each row of the block starts again at column 1. `columna` is local, while `fila` is
            // shared state that stays changed after the method returns.
            int columna = 1;

            /** Primera fila encabezados tabla **/
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Each header is written as a pair of calls on the same `(fila, columna)`. The format
            // call styles the cell first, then the value call writes the text, and its return
            // value becomes the column for the next pair. Swapping the two calls would style the
            // cell after the text instead of the one it belongs to.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 43211507");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description goes in the column returned by the previous call, on the same row as
            // the key label. Both title cells get the same numeric argument of 45 and left
            // alignment.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Computadores de escritorio");

            // Two increments put the column headers two rows below the title, leaving one empty
            // row between them. Following the example, title row 15 gives header row 17.
            fila++;
            fila++;

            /** Segunda fila encabezados tabla **/
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The first column header goes back to column 1, below the key label, with the same
            // left alignment and value of 45 as the title cells. Every other header in this row
            // except the description header is centred or right-aligned.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            // The format call before each header sets the numeric argument for that header's
            // column, here 60. The 25 headers in this row take values between 15 and 100.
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
            // This header is the only one in the row given 100, and it is left-aligned. Every
            // other header apart from UUID is centred or right-aligned.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // This call uses the number-format variant with right alignment and a null final
            // argument, and it applies to the "Cantidad" cell written next, not to "Unidad" above
            // it. "Valor Unitario", "Importe" and "Total Trasladado IVA" get the same
            // right-aligned number-format call.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // The header text is written exactly as this string gives it, spelling included, like
            // every other header.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The trailing space is part of the written text, so this cell differs from the later
            // "Impuesto" header, which has none. "Tasa " also carries a trailing space.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            // "Tasa", "Base" and the second "Impuesto" also use the number-format variant with a
            // null final argument, but these are centred rather than right-aligned like the
            // monetary headers before them.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // This is the 25th and last header. Its returned column is stored but not read again,
            // and `fila` is left on the header row, so any later writes that use `fila` as it
            // stands start from this row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }

        ///<summary> 
        /// Crear encabezados para la Clave 78111802 
        ///</summary>      
        private void createHeadersClave78111802()
        {
            // Same five-row advance as in the 43211507 method, on the same shared `fila`. If the
            // two methods run one after the other with nothing in between, this block's title sits
            // five rows below the other block's header row.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            int columna = 1;

            /** Primera fila encabezados tabla **/
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The title cell carries this key's label. Every other text written here is identical
            // to the 43211507 method.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 78111802");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description cell sits next to the label, using the column returned by the
            // previous call. Only these two title strings tell this block apart from the other
            // two.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Servicios de buses con horarios programados");

            // Header row two rows below the title, the same spacing as the other two methods.
            fila++;
            fila++;

            /** Segunda fila encabezados tabla **/
            columna = 1;
            // The 25 headers below repeat the 43211507 method pair for pair, with the same texts,
            // alignments, numeric arguments and format variants. Any change to the column layout
            // has to be made in all three methods to keep the blocks the same.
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
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // As in the other blocks, this number-format call styles "Cantidad", the cell written
            // next. Each format call always belongs to the header that follows it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The trailing space in "Impuesto " is kept here too, so the text matches the other
            // two blocks.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Last header of this block. On return `fila` points at this header row, where any
            // further writes that use it as it stands will begin.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }

        ///<summary> 
        /// Crear encabezados para la Clave 90121800 
        ///</summary>      
        private void createHeadersClave90121800()
        {
            // Third copy of the block layout, again starting five rows below whatever row `fila`
            // holds on entry. With `fila` at 40 on entry, the title goes on row 45 and the headers
            // on row 47.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            int columna = 1;

            /** Primera fila encabezados tabla **/
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The label carries this key, 90121800, and the format call before it gives the same
            // left alignment and 45 as in the other blocks.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 90121800");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description text for this key sits beside the label, in the column returned by
            // the label's write.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Servicios de asistencia de emergencia en viajes");

            // After these two increments `fila` holds the header row, and it keeps that value
            // after the method ends.
            fila++;
            fila++;

            /** Segunda fila encabezados tabla **/
            columna = 1;
            // From here on, the header row matches the other two methods exactly, in the same
            // order, with 25 headers and one format call per header.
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
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // As elsewhere, this number-format, right-aligned call with a null final argument
            // styles "Cantidad", the cell written next, not the "Unidad" header above it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This centred number-format call covers "Base". The call before "Tasa " is the plain
            // variant, so in this block "Tasa " gets no number format while "Base" does.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Final header of the third block. The returned column is stored but not read again,
            // and `fila` is left on this header row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }
    }
}
