/*
 * Writes the header block for one product-key section of an Excel report: a title row holding the
 * key and its description, then a row of 25 column captions. Three private methods on the report
 * class do this, one per key, and the only difference between them is the text of the two title
 * cells. Each one moves the shared fila field down seven rows and leaves it on the caption row.
 * Every cell takes two calls to _workbookManager: a format call at the current column, then
 * setCellValueHeaderFila, whose return value gives the column for the next cell.
 */
using System;
using System.Drawing;
using Datos = AccesoDatos;
using Negocio;
using Repositorios = AccesoDatos.Repositorios;
using Utilerias = Common.Utilerias;



namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33:IReporter,IDisposable
    {
        
            /// <summary>
            /// Builds the header block for key 43211507. It reads fila as its starting row: five
            /// rows are skipped before the title and two more before the captions. It returns with
            /// fila still on the caption row, so two calls in a row stack two blocks seven rows
            /// apart.
            /// </summary>
            private void createHeadersClave43211507()
            {
                // The five-row gap separates this block from the rows above it; with fila at 10 on
                // entry, the title goes on row 15.
                fila += 5;
                int columnaActual = 1; // Comenzar en la primera columna

                // Each cell is set up by a format call on (fila, columnaActual) before its text
                // goes in. The format call does not change columnaActual, since its result is not
                // assigned. That is why it must come first in each pair: swapped, it would format
                // whatever column setCellValueHeaderFila hands back.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
                // The returned value replaces columnaActual and becomes the column of the next
                // pair. The title row holds only this cell and the description written beside it.
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Salida del Archivo Clave 43211507");

                // The description cell reuses the value 45 and left alignment of the key cell
                // before it.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Computadores de escritorio");



                // Following the example above, fila goes from 15 to 17, so the captions sit on row
                // 17 and row 16 stays empty.
                fila += 2; // Avanzar dos filas
                // The reset matters because columnaActual still holds the value returned after the
                // description cell; without it the captions would start to the right of the title
                // instead of under it.
                columnaActual = 1; // Reiniciar a la primera columna

                // From here, 25 captions are written left to right in a fixed order. Adding,
                // removing or reordering a pair moves every later caption along by the step
                // setCellValueHeaderFila returns.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "UUID");


                // Fecha Emisión gets 60, the largest value in the first group; the numeric
                // argument and the alignment are the only things that vary among the plain-format
                // calls, as the colour is always black.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Fecha Emisión");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Fecha Timbrado");

                // Estatus, Tipo de Comprobante, Folio and Moneda share the value 20, while Serie
                // between them takes 15.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Estatus");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tipo de Comprobante");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Serie");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Folio");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Moneda");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tipo de Cambio");

                // Clave Producto Servicio is centered like most captions; the only left-aligned
                // cells in the block are the two title cells, UUID and Descripción.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);

                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Clave Producto Servicio");

                // Descripción gets 100, the largest value in the block, and left alignment, unlike
                // the centered captions around it.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Descripción");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "RFC Tercero");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Clave unidad");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Unidad");

                // Cantidad is the first column set up with the FormatNumer variant instead of the
                // plain one, aligned right; the caption itself is still written as a string by the
                // next call.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Cantidad");

                // Número Identiicación goes back to the plain variant, so the number format is
                // left only on the quantity and amount columns around it.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Número Identiicación");


                // Valor Unitario, Importe and Total Trasladado IVA all use the number-format
                // variant with right alignment; Total Trasladado IVA takes 35 against the 25 of
                // the two before it.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Valor Unitario");


              
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

                

                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Importe");
              
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);
               
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Total Trasladado IVA");


                // First of two captions reading Impuesto; this one and Tasa below end in a space,
                // and setCellValueHeaderFila writes them exactly as given.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Impuesto ");
          

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tasa ");
             

                // Base and Importe Total use the number-format variant but are centered rather
                // than right-aligned like the amount columns before them.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Base");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Importe Total");
               
                // The second Impuesto caption follows Importe Total and is plain and centered, so
                // the sheet has two columns under that heading in each block.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Impuesto");

               
                // Otro exentos closes the row as caption 25, with the number format and centered.
                // The column returned here goes into a local that is dropped when the method ends,
                // so only fila carries state out of it.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
                columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Otro exentos");


            }
        
            /// <summary>
            /// Builds the same block for key 78111802, with the same row moves and the same 25
            /// captions and formats; only the two title texts differ. Keeping the sections' columns
            /// lined up across the sheet takes the same edit in all three methods.
            /// </summary>
            private void createHeadersClave78111802()
        {
            // As in the first method, five rows are skipped from the current fila. If this runs
            // right after the 43211507 block with fila still at 17, the title lands on row 22.
            fila += 5;
            int columnaActual = 1; // Comenzar en la primera columna

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Salida del Archivo Clave 78111802");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            // Together with the key in the cell before, this description is the only text that
            // sets this block apart from the other two.
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Servicios de buses con horarios programados");

           

            // The two-row step matches the other methods, so each block spans seven rows from its
            // starting fila: in the example, captions on row 24.
            fila += 2; // Avanzar dos filas
            columnaActual = 1; // Reiniciar a la primera columna

            // Captions restart at column 1 in the same order as before, so each caption falls in
            // the same column in every section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "UUID");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Clave Producto Servicio");

            // Descripción again takes the value 100 and left alignment, as in the 43211507 block.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Unidad");

            // Cantidad, and below it Valor Unitario and Importe, keep the number-format variant
            // with right alignment here too.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Número Identiicación");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Valor Unitario");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);



            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Importe");

            // Total Trasladado IVA keeps the number format, right-aligned, with the value 35.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Total Trasladado IVA");


            // The two Impuesto captions and Tasa carry the same strings as in the first method,
            // trailing spaces included.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Impuesto ");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tasa ");


            // Base and Importe Total are again number-format and centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Impuesto");


            // Last caption of the 78111802 block; on return fila is still this caption row, 24 in
            // the running example.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Otro exentos");


        }
        
            /// <summary>
            /// Builds the block for key 90121800 in the same way as the other two: fila moves down
            /// seven rows, with a two-cell title and the same 25-cell caption row.
            /// </summary>
            private void createHeadersClave90121800()
        {
            // Continuing the example with fila at 24 on entry, this title goes on row 29 and the
            // captions on row 31.
            fila += 5;
            int columnaActual = 1; // Comenzar en la primera columna

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Salida del Archivo Clave 90121800");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            // Only this description and the key in the cell before differ from the other blocks.
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Servicios de asistencia de emergencia en viajes");

            

            // Same two-row step as above, leaving one empty row between title and captions.
            fila += 2; // Avanzar dos filas
            columnaActual = 1; // Reiniciar a la primera columna

            // UUID again starts the caption row at column 1, left-aligned with the value 45.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "UUID");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Clave Producto Servicio");

            // Descripción keeps its value of 100 and left alignment in this block as well.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Unidad");

            // The number-format variant starts again at Cantidad, right-aligned.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Número Identiicación");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Valor Unitario");



            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);



            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Importe");

            // Total Trasladado IVA uses the number format with the value 35, as in the other two
            // methods.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, Color.Black);

            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Total Trasladado IVA");


            // First Impuesto caption of this block, plain and centered; the second comes after
            // Importe Total.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Impuesto ");


            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Tasa ");


            // Base and Importe Total use the number-format variant, centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Impuesto");


            // Otro exentos again ends the row as caption 25; after it, fila stays on the caption
            // row and the final column value is discarded with the local.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columnaActual, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, Color.Black);
            columnaActual = _workbookManager.setCellValueHeaderFila(fila, columnaActual, "Otro exentos");


        }
        }
    }
