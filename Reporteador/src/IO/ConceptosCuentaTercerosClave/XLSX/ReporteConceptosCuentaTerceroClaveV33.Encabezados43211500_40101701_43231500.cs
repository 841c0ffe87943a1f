/*
 * Writes three spreadsheet header blocks through the shared _workbookManager, one block per
 * product key, each made of a title row and a row of 25 column headings. The three private methods
 * run the same steps and differ only in the two title strings. Each one advances the shared row
 * field fila, then fills cells left to right. For every cell it makes a formatting call and then a
 * header call, and it takes the column for the next cell from the header call's return value. The
 * methods keep no state of their own besides fila and a local column counter, so where a block
 * lands depends on fila's value at the call.
 */
using System;
using OfficeOpenXml.Style;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {

        /// <summary>
        /// Adds the block for key 43211500 below the row fila points at. On return fila still
        /// points at the heading row, not past it, so the next writer must advance fila first or
        /// its first row lands on these headings. For example, with fila at 10 the title goes in
        /// row 15, the headings go in row 17, and fila is left at 17.
        /// </summary>
        private void createHeadersClave43211500(){

            // Five single steps leave four empty rows between the row fila held on entry and the
            // new title row. Changing this count shifts the whole block and everything written
            // after it.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // Column 1 is the leftmost column, so the title starts at the sheet's left edge, as
            // the heading row below does.
            var columna = 1;

            // Each cell gets its formatting call first, with the current fila and columna, and
            // only then its text. The header call that follows uses the same fila and columna.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila,columna, 45, ExcelHorizontalAlignment.Left,Color.Black);
            // The returned value replaces columna, so the next pair targets whatever column this
            // call hands back. Without the assignment every later cell would go into column 1.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna,"Salida del Archivo Clave 43211500");

            // The second title cell holds the plain-language label for the key and gets the same
            // numeric argument and left alignment as the first.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna,"Computadores");

            // Two steps leave one empty row between the title row and the heading row.
            fila++;
            fila++;



            // Reset because columna still holds the value returned after the second title cell.
            // Without the reset the headings would start to the right of the title.
            columna = 1;   //***     1


            // UUID is the first heading and, with Descripción, one of only two headings in this
            // row that use left alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");

                                                                              //***     2
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            // The numeric argument differs per heading (60 here, 35 for the next one), so each
            // pair must keep its own values when headings are moved.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            // Estatus, Tipo de Comprobante, Folio and Moneda share the numeric argument 20; Serie,
            // with 15, has the smallest in the row.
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
            // Tipo de Cambio stays on the plain formatting variant even though it sits among
            // headings that are not numeric-formatted.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Clave Producto Servicio is the tenth heading. Any code that fills these columns by
            // position has to follow this exact order.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            // Descripción gets the largest numeric argument in the row, 100, and left alignment,
            // like UUID.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // RFC Tercero, Clave unidad and Unidad use the same settings: the plain variant, 25
            // and centered alignment.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

           
            // This is the first use of the FormatNumer variant. Cantidad, Valor Unitario, Importe
            // and Total Trasladado IVA pair it with right alignment; Base, Importe Total and Otro
            // exentos pair it with centered alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");

            
             _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Número Identiicación sits between two FormatNumer headings but uses the plain
            // variant and centered alignment.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            // Importe is distinct from Importe Total further along. Both get the FormatNumer
            // variant, but with numeric arguments 25 and 35 and right versus centered alignment.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black);
            // From this heading to the end of the row every pair uses 35 as the numeric argument.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This label ends with a space, as does Tasa, while the later Impuesto does not. Code
            // that looks headings up by text therefore sees two different strings.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Base uses the FormatNumer variant with centered rather than right alignment.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            
             _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Second Impuesto heading, the 24th in the row, on the plain variant. Its exact label
            // differs from the earlier one only by that one's trailing space.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Last heading, the 25th. The value returned into columna is not read afterward, and
            // fila stays on this row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");

        }


        /// <summary>
        /// Builds the block for key 40101701 with the same layout as the 43211500 block; only the
        /// two title strings differ. Adding or moving a heading in one of the three methods must be
        /// repeated in the other two to keep the blocks in the same column order.
        /// </summary>
        private void createHeadersClave40101701()
        {

            // The same five-row advance as the other blocks, so a block called right after another
            // starts five rows below the previous heading row.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            var columna = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left,Color.Black);
            // The title text names the key. The second title cell carries the label that differs
            // between the three methods.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna,"Salida del Archivo Clave 40101701");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna,"Aires acondicionados");

            // One empty row between title and headings, matching the other blocks.
            fila++;
            fila++;



            // Reset because columna holds the value returned after the second title cell.
            columna = 1;   //***     1


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");

                                                                              //***     2
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            // This numeric argument (60) and the ones after it must match the other two methods if
            // the blocks are meant to look alike.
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
            // Tenth heading, in the same position as in the other blocks.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

           
            // FormatNumer variant with right alignment, as for the same heading in the other
            // blocks.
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
            // The trailing space in this label and in Tasa is repeated here so the text matches
            // the other blocks exactly.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Centered alignment with the FormatNumer variant, the same as in the 43211500 block.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            
             _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Last heading. fila is left on this row for the caller.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");

        }

        /// <summary>
        /// Builds the block for key 43231500 with the same steps and headings as the other two
        /// methods; only the title strings differ. On return fila is the heading row of this block.
        /// </summary>
        private void createHeadersClave43231500()
        {

            // Five-row advance from the incoming fila, the same as in the other blocks. Example:
            // fila at 17 after a previous block puts this title in row 22 and these headings in
            // row 24.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            var columna = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left,Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna,"Salida del Archivo Clave 43231500");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The longest title label of the three methods, written with the same numeric argument
            // and left alignment as the shorter ones.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna,"Software funcional específico de la empresa");

            // Leaves one empty row before the heading row.
            fila++;
            fila++;



            // Restarts at column 1 so these headings line up under the first title cell.
            columna = 1;   //***     1


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");

                                                                              //***     2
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
            // Tenth heading, the same position as in the other two blocks.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");

           
            // First FormatNumer heading in this block, right-aligned like the next three numeric
            // ones.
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
            // Label with a trailing space, kept identical to the other blocks.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Centered alignment here, unlike the right-aligned numeric headings before it.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");

            
             _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");

            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");

           
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // 25th and final heading; the row of headings ends here and fila is not advanced past
            // it.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");

        }

    }
}
