/*
 * Writes the title block and column-header row for three report sections into the worksheet
 * reached through _workbookManager, with one private method per section. Each method writes a
 * two-cell title row followed by a row of 25 column headers. All three methods only ever move the
 * shared row counter fila forward and never reset it, so each section lands below whatever was
 * written before the call, and fila is left on the section's header row when the method returns.
 * Within a row, each cell first gets a formatting call and then a header call whose return value
 * becomes the column for the next pair. The three methods build identical header rows and differ
 * only in their two title texts.
 */
using OfficeOpenXml.Style;
using System;
using System.Drawing;
namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Builds the section titled with code 81112501. Worked example: if fila is 10 on entry,
        /// the title goes on row 15 and the headers on row 17, and fila is 17 on return. Calling
        /// the method a second time stacks another copy seven rows further down, because nothing
        /// here rewinds fila.
        /// </summary>
        private void createHeadersClave81112501() {

            // These five increments put the title five rows below the current fila, and this
            // method writes nothing to the four rows in between. Changing the count moves this
            // section and everything written from fila afterwards.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // This is the local column cursor. It starts at 1 so the title begins in the first
            // column. From here on it moves only through the values returned by
            // setCellValueHeaderFila, never by arithmetic in this method.
            int columna = 1;

            //Secion Encabezado
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The formatting call targets (fila, columna) before the header call replaces columna
            // with its return value. Swapping the two calls would format the next column instead
            // of the one holding this text.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 81112501");
            // The second title cell goes in whatever column the first header call returned. It
            // uses the same numeric argument, left alignment and black font as the first cell, and
            // it carries the descriptive text beside the code.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Servicio de licencias del software del computador");

            //Salto de linea Encabezados
            fila++;
            // After these two increments the header row sits two rows below the title row, leaving
            // one row between them that this method does not write.
            fila++;

            //Encabezados

            columna = 1;
            // columna was reset to 1 on the line above, so this first header lands under the first
            // title cell. Without the reset, the header row would continue from the column after
            // the second title cell.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            // Fecha Emisión gets 60, the largest numeric argument in this header row apart from
            // Descripción. Each cell's value is set independently, so adjusting one does not
            // change its neighbours.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            // Estatus and Tipo de Comprobante have identical formatting, but each still needs its
            // own formatting call because columna has already moved past Estatus by this line.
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

            // Descripción is the only header given 100. It is also one of only two left-aligned
            // headers, the other being UUID; every other plain-text header in the row is centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

            // Cantidad is the first column formatted with the FormatNumer variant, which takes one
            // more argument than the plain call and receives null here. The same variant is used
            // for Cantidad, Valor Unitario, Importe, Total Trasladado IVA, Base, Importe Total and
            // Otro exentos.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black,null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Número Identiicación sits between two numeric columns but uses the plain formatting
            // call and center alignment. Each column's formatting comes only from its own call.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black,null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            // Total Trasladado IVA is the last right-aligned column. The numeric columns after it
            // are centered, even though they also use the FormatNumer variant.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This header text ends with a space, which makes it a different string from the
            // Impuesto header near the end of the row. Keep the exact text if any code compares
            // header strings.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The text Tasa also ends with a space. It keeps the plain formatting call with center
            // alignment and 35, like the Impuesto column before it.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Base and Importe Total use the number variant with center alignment rather than the
            // right alignment given to Cantidad through Total Trasladado IVA.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This Impuesto has no trailing space, which is all that separates its text from the
            // earlier Impuesto header. It uses the plain formatting call.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // This is the last of the 25 headers. The value returned for columna is not used
            // afterwards, and fila is not advanced, so it still points at this header row after
            // the method returns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }
        /// <summary>
        /// Same layout as createHeadersClave81112501, titled with code 25101503 and the text
        /// Carros. Keep the header lists of all three methods in step so that the sections' columns
        /// match when a header is added, removed or resized.
        /// </summary>
        private void createHeadersClave25101503() {
            // The same five-row advance as in the other methods, so the gap before a section's
            // title is the same whichever of the three methods is called.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // The cursor restarts at 1 for every section, however far to the right the previous
            // section's header row reached.
            int columna = 1;

            //Secion Encabezado
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The first title cell carries the code of this section. Starting from fila r on
            // entry, it lands on row r+5.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 25101503");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The section's descriptive text goes in the column returned by the previous header
            // call, next to the code.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Carros");

            //Salto de linea Encabezados
            fila++;
            // The second of these two increments moves fila onto the header row, r+7 for an entry
            // value of r, which is also where fila stays on return.
            fila++;

            //Encabezados

            columna = 1;
            // columna was reset to 1 on the line above, which aligns the first header under the
            // first title cell.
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
            // Clave Producto Servicio is only a header here. This method writes no value under it,
            // including the code shown in the title.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

            // Cantidad again switches to the FormatNumer variant with right alignment and a null
            // last argument, matching the first section.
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
            // The trailing space in this text matches the first section's Impuesto header exactly;
            // editing it in one method alone would make the sections' header texts differ.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

            // Base keeps the number variant with center alignment, as in the first section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // The final header leaves fila on this section's header row, ready for whatever the
            // caller writes next relative to fila.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }

       /// <summary>
       /// Third section, titled with code 78111502 and the text Aereo. The method name does not
       /// contain the code, so it is easiest to locate through its title string.
       /// </summary>
       private void createHeadersClavev()
        {
            // The same five-row advance: the title goes five rows below the fila value seen on
            // entry.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            int columna = 1;

            //Secion Encabezado
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The code text for this section goes in the first column of the title row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 78111502");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Aereo is placed in the column returned by the previous header call, formatted the
            // same way as the code cell beside it.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Aereo");

            //Salto de linea Encabezados
            fila++;
            // The header row is again two rows below the title, so all three sections have the
            // same vertical spacing.
            fila++;

            //Encabezados

            columna = 1;
            // UUID opens the header row with left alignment and 45, like the title cell above it.
            // The formatting call must come before the header call so the cursor has not moved
            // yet.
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

            // The number variant starts at Cantidad here as in the other two methods, keeping the
            // numeric columns at the same positions in every section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black,null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Impuesto with a trailing space, identical to the same header in the other two
            // sections.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black,null);
            // The last header of the third section. As in the other two methods, fila is left on
            // this header row when the method returns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");

        }

    }

}
