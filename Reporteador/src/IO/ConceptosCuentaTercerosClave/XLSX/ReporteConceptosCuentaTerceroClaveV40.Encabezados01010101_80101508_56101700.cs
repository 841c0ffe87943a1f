/*
 * Writes the header blocks that open the sections of the third-party concepts worksheet, one
 * private method each for keys 1010101, 80101508 and 56101700. Each method advances the shared row
 * field fila and writes a title row holding the key and a description. It then skips a row and
 * writes a row of 25 column labels starting at column 1. Each column takes two calls on
 * _workbookManager: a format call given the row, the cursor, a number, an alignment and black,
 * then setCellValueHeaderFila, which writes the label and returns the cursor for the next pair.
 * The only state these methods change is fila, and they leave it on the label row.
 */
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Negocio;
using CsvHelper;
using System;
using EPPlusColor = System.Drawing.Color;
using static OfficeOpenXml.ExcelErrorValue;




namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Builds the header block for key 1010101, whose second title cell reads "No existe en el
        /// catálogo". Its label row has the same 25 labels, numbers and alignments as the other two
        /// methods, so any column change here must be repeated there to keep the three sections
        /// alike. Worked example: if fila is 10 on entry, the title goes on row 15 and the labels
        /// on row 17, and the method returns with fila still at 17.
        /// </summary>
        private void createHeadersClave1010101()
        {
            // All five increments come before any write, so the title lands five rows below the
            // value fila had on entry. Rows fila+1 to fila+4 are left unwritten by this method.
            // Removing an increment moves the whole block up against whatever was written above
            // it.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // The cursor is a local variable that is reset to 1 for each row. This way the title
            // row and the label row both start at the first column, whatever column a previous
            // section ended on.
            int ColunmCursor = 1;
            //Establecerle las columnas
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // The format call above and this header call get the same row and cursor, so together
            // they set up one cell. The returned value becomes the cursor for the next pair. If it
            // were dropped, the next pair would be issued on this same cursor again.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Salida del Archivo Clave 1010101");
            // The description cell gets the same arguments as the key cell (45, left, black), so
            // both title cells share one look.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // The cursor returned here is never read, because it is reset to 1 before the label
            // row. The title row therefore ends with these two cells.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "No existe en el catálogo");

            // Agregamos una fila vacía
            fila++;
            // Together with the line above, this leaves one empty row between the title and the
            // labels. From here on fila holds the label row and does not change again before the
            // method returns.
            fila++;

            // Definimos las columnas


            ColunmCursor = 1;
            //Establecerle las columnas
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // UUID opens the label row, and its format call uses the same 45 and left alignment as
            // the title cells above it.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "UUID");
            // From here on, each format call sets up the column that the next header call labels,
            // not the one just written. This 60, centered call belongs to Fecha Emisión. When
            // moving a label, move the format call that comes before it too, or the label takes
            // its neighbour's settings.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 60, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tipo de Comprobante");
            // This 15 applies to Serie. The blank lines around this pair have no effect on the
            // layout.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 15, ExcelHorizontalAlignment.Center, EPPlusColor.Black);


            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Serie" );
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);

            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tipo de Cambio");
            // The call after this label gives 100 with left alignment, the largest value in the
            // row, and it goes to Descripción. Clave Producto Servicio itself gets 35, centered,
            // from the call above it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 100, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Unidad");
            // The number-format variant first appears here and applies to Cantidad, right aligned.
            // A column gets numeric formatting only through which of the two format methods comes
            // before its label.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Cantidad");
            // Número Identiicación goes back to the plain variant, centered. It is the only
            // non-numeric column between Cantidad and Valor Unitario.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Valor Unitario");
            // Valor Unitario, Importe and Total Trasladado IVA each get the number-format variant,
            // right aligned. Only the third of them uses 35 instead of 25.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Total Trasladado IVA");
            // "Impuesto " and "Tasa ", each written with a trailing space, both get the plain
            // variant and are centered, so neither gets number formatting.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Impuesto " );
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tasa " );
            // Base and Importe Total use the number-format variant but are centered. The earlier
            // amount columns are right aligned.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Base" );
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Importe Total");
            // This plain, centered call applies to "Impuesto" without the trailing space. The
            // number-format call below it goes to Otro exentos, the last label.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            // The cursor returned by this last label is not used, so nothing past Otro exentos is
            // set up. Code that writes after this method must first advance fila, or it will write
            // over this label row.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Otro exentos");


        }



        /// <summary>
        /// Builds the header block for key 80101508, with "Servicios de asesoramiento sobre
        /// inteligencia empresarial" as the description cell. Only those two title strings differ
        /// from the method for key 1010101. The row steps, cursor handling and all 25 column pairs
        /// are the same. Example: if fila is 20 on entry, the title goes on row 25 and the labels
        /// on row 27.
        /// </summary>
        private void createHeadersClave80101508()
        {
            // As in the other two methods, these increments come before any write, so whatever the
            // previous section left on row fila is never overwritten.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            int ColunmCursor = 1;
            //Establecerle las columnas
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // The key cell and the description cell after it are both set up with 45, left, black
            // before they are written.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Salida del Archivo Clave 80101508");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // The cursor returned here is discarded when the cursor is reset to 1 for the label
            // row.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Servicios de asesoramiento sobre  inteligencia empresarial");


            // Agregamos una fila vacía
            fila++;
            // With the line above, this leaves exactly one blank row, so the labels sit seven rows
            // below the entry value of fila.
            fila++;

            // Definimos las columnas


            ColunmCursor = 1;
            //Establecerle las columnas
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // The label row starts again at column 1, so this section's columns line up with those
            // of the other key sections.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 60, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 15, ExcelHorizontalAlignment.Center, EPPlusColor.Black);


            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);

            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            // As in the other methods, Descripción gets the 100, left-aligned call that follows
            // this label. A value here differs from its siblings only if it is edited in just one
            // method.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 100, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Unidad");
            // Cantidad gets the number-format variant, right aligned. The plain call after it
            // returns Número Identiicación to centered text.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            // Of "Tasa " and Base, only Base gets the number-format variant, from the call below.
            // "Tasa " keeps the plain, centered setup from the call above it.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            // Otro exentos is the last column. Its returned cursor is not used, and fila stays on
            // this label row.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Otro exentos");


        }

        /// <summary>
        /// Builds the header block for key 56101700, with "Muebles de oficina" as the description
        /// cell. It follows the same sequence as the other two methods: five rows down, a title
        /// row, one blank row, then the 25 labels from column 1. Example: if fila is 0 on entry,
        /// the title goes on row 5 and the labels on row 7.
        /// </summary>
        private void createHeadersClave56101700()
        {
            // Moving fila before writing means each call to this method starts below the previous
            // output and never on it.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            int ColunmCursor = 1;
            //Establecerle las columnas
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // The key is written into the label text itself, so this is the only place in the
            // method that needs changing to title a different key.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Salida del Archivo Clave 56101700");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Muebles de oficina");


            // Agregamos una fila vacía
            fila++;
            // fila now points at the label row. Every header call below uses this value unchanged.
            fila++;

            // Definimos las columnas


            ColunmCursor = 1;
            //Establecerle las columnas
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 45, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            // The label row starts at column 1 again, with the same 45, left setup used for the
            // title cells.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 60, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 15, ExcelHorizontalAlignment.Center, EPPlusColor.Black);


            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);

            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 20, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Clave Producto Servicio");
            // Descripción is the column set up by the 100, left-aligned call below this line.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 100, ExcelHorizontalAlignment.Left, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Unidad");
            // The number-format call here applies to Cantidad, the next label, not to Unidad.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 25, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Right, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Tasa ");
            // This number-format call, centered, goes to Base. The next one goes to Importe Total.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, ColunmCursor, 35, ExcelHorizontalAlignment.Center, EPPlusColor.Black);
            // The last label. Its returned cursor is not used, and fila is left on this label row
            // for whatever comes next.
            ColunmCursor = _workbookManager.setCellValueHeaderFila(fila, ColunmCursor, "Otro exentos");



        }
    }

}
