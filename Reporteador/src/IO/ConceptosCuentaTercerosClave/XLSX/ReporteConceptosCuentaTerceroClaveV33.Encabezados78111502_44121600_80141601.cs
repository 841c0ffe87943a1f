/*
 * Writes a title row and a 25-column header row into the report sheet through _workbookManager,
 * for three product keys, one method per key, all with the same column layout. Each method moves
 * the shared row cursor fila down, writes its two rows at the new positions and leaves fila on the
 * header row, so whatever the class writes next starts from there. Within a row, colPos starts at
 * 1 and is passed from call to call. A format call shapes the column at colPos, then
 * setCellValueHeaderFila writes the label there and returns the column for the next label. The
 * methods differ only in the key and description in the title row.
 */
using OfficeOpenXml.Style;
using System.Drawing;
using System.Reflection.Emit;
using OfficeOpenXml;
using AccesoDatos;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using OfficeOpenXml.Style;
using ClosedXML;
using ClosedXML.Excel;
using Sylvan.Data.Excel;
using Sylvan.Data.Csv;
using OfficeOpenXml.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter
    {
        /// <summary>
        /// Moves fila down five rows and writes a two-cell title row for key 40101701. It then
        /// skips one row and writes the 25 header labels, leaving fila on the header row. Worked
        /// example: with fila at 10 on entry, the title goes to row 15 and the headers to row 17,
        /// and fila is 17 on return.
        /// </summary>
        private void createHeaders40101701()
        {
            // Five single-step increments place the title five rows below wherever fila stood on
            // entry, leaving the rows in between empty. Changing the count shifts this whole block
            // and everything the class writes after it.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // The column cursor starts at 1 for this section no matter how far earlier rows
            // reached.
            int colPos = 1;

            // Width 45 and left alignment go to column 1 before its label is written. The header
            // row later applies the same settings to column 1 again for UUID.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // colPos takes the returned value, so the description cell goes into whatever column
            // setCellValueHeaderFila hands back, not a fixed index.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Salida del Archivo Clave 40101701");
            // Formats the column that holds the title's second cell, the description text, with
            // the same width and alignment as the first.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Aires acondicionados");

            // Two increments leave one empty row between the title and the headers; a title on row
            // 15 puts the headers on row 17.
            fila++;
            fila++;
            // Reset so the header row starts again at column 1, under the first title cell.
            colPos = 1;

            // Every header uses the same pair: a format call for the column at colPos, then the
            // label write that returns the next column. This order ties each width and alignment
            // to its own label. Writing first and formatting afterwards would style the
            // neighbouring column instead.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "UUID");

            // The date-issued column gets width 60, centred. The next date column gets 35, and the
            // short code columns that follow range from 15 to 25.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 60, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 15, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Moneda");

            // From here on the format call sits directly after the previous write. It still
            // targets the column of the label that follows, because colPos has already advanced,
            // so this 25-wide centred format belongs to Tipo de Cambio.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tipo de Cambio");
            // Width 35, centred, for the column that is about to receive Clave Producto Servicio.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Clave Producto Servicio");
            // Width 100 with left alignment goes to Descripción, the widest column in the row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 100, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Unidad");
            // Switches to the number-format variant for the Cantidad column, passing null as its
            // extra argument; what null means there is left to _workbookManager. The same variant,
            // right-aligned, is used for Valor Unitario, Importe and Total Trasladado IVA, and
            // centred for Base, Importe Total and Otro exentos.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Cantidad");
            // Número Identiicación takes the plain variant, centred at 25, like the code columns
            // before Cantidad. The label text is written exactly as spelled here.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The label written on the next line ends in a space, so the two Impuesto headers in
            // this row differ as strings only by that space.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Impuesto ");
            // Tasa uses the plain variant, centred at 35, even though the amount columns around it
            // use the number variant.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Last of the 25 headers. The returned colPos is not used again, and fila stays on
            // this header row when the method returns.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Otro exentos");

        }
        /// <summary>
        /// Builds the same block for key 44121600 with its own description. Like the other two
        /// methods it moves fila seven rows in total. When the methods run back to back with
        /// nothing written between them, each new title sits five rows below the previous header
        /// row, leaving four empty rows.
        /// </summary>
        private void createHeadersClave44121600()
        {
            // The same five-row step as the other sections. Keeping the count equal across the
            // three methods keeps their blocks evenly spaced.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // colPos is a local, so this section's columns never depend on where another method's
            // row ended.
            int colPos = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The only lines that differ from the other two methods are this one and the next,
            // which write the key and its description into the title row.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Salida del Archivo Clave 44121600");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Suministros de escritorio");

            // One empty row between the title and the header row, as in the other sections.
            fila++;
            fila++;
            colPos = 1;

            // Column 1 gets the same width 45, left-aligned, for UUID as the title's first cell
            // above it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 60, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 15, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Moneda");

            // Formats the Tipo de Cambio column before the label is written on the following line.
            // Moving a label or its format call breaks this one-to-one pairing for every column
            // after it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Clave Producto Servicio");
            // The 100-wide left-aligned column is Descripción. Inserting a header earlier in the
            // row shifts this width onto a different column unless its format call moves with it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 100, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Unidad");
            // The number-format variant with a null argument starts at Cantidad. Unidad, written
            // just before, stays on the plain variant.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            // Total Trasladado IVA is the last right-aligned numeric column. The numeric columns
            // after it, Base and Importe Total, are centred instead.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // The row ends at the 25th label. Adding a column means adding another
            // format-and-write pair here and in both sibling methods, so their layouts stay
            // identical.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Otro exentos");

        }
        /// <summary>
        /// Builds the block for key 80141601. Apart from its title text it matches the other two
        /// methods column for column: same widths, alignments and format variants.
        /// </summary>
        private void createHeadersClave80141601()
        {
            // Five-row step down from the current cursor. Because fila is shared, calling this
            // method twice would write a second block below the first rather than overwrite it.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Start at column 1 for the title row.
            int colPos = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Title cell carrying this method's key; the description cell follows in the column
            // returned here.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Salida del Archivo Clave 80141601");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Servicios de promoción de ventas");

            // Skip one row so the headers sit two rows below the title.
            fila++;
            fila++;
            colPos = 1;

            // UUID goes in column 1, width 45, left-aligned; it is the only left-aligned header
            // besides Descripción.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 45, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 60, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Fecha Emisión");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 15, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 20, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tipo de Cambio");
            // Width 35 for Clave Producto Servicio, applied before the write on the next line.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 100, ExcelHorizontalAlignment.Left, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Unidad");
            // Number-format variant for Cantidad, right-aligned at 25, with null passed as the
            // extra argument.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Center, Color.Black);

            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Importe");
            // Importe Total's neighbours follow later; here the 35-wide right-aligned numeric
            // format goes to Total Trasladado IVA, the first column wider than 25 after
            // Descripción.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Tasa ");
            // Base and, after it, Importe Total use the number variant centred at 35.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black);
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, colPos, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Final label; fila remains on this header row for whatever the class writes next.
            colPos = _workbookManager.setCellValueHeaderFila(fila, colPos, "Otro exentos");

        }
    }
}
