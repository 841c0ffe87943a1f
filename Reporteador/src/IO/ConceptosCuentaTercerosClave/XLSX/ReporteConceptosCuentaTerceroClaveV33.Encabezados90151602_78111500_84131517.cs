/*
 * Writes the heading blocks for three sections of a spreadsheet report, one private method per
 * product or service key, as part of the ReporteConceptosCuentaTerceroClaveV33 partial class. Each
 * method moves the shared row cursor fila down, writes a two-cell title row, skips one row, and
 * writes a 25-label header row, all through _workbookManager. Every cell is written as a pair: a
 * formatting call for the current column, then setCellValueHeaderFila, whose returned column feeds
 * the next pair. The three header rows are identical and only the title strings differ. Each
 * method leaves fila on its header row for whatever writes next.
 */
using System;
using Negocio;
using System.Drawing;
using OfficeOpenXml.Style;
using Reporteador.src.IO;
using AccesoDatos;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {

        /// <summary>
        /// Writes the 90151602 heading block: a title row five rows below fila and a header row two
        /// rows below that. For example, entering with fila = 10 puts the title on row 15 and the
        /// headers on row 17, and fila is still 17 on return. Anything that writes rows next must
        /// advance fila first, or it would write over these headers.
        /// </summary>
        private void createHeadersClave90151602()
        {
            // The five single-step advances skip rows fila+1 to fila+4 and place the title on
            // fila+5. fila is class state, so where the block lands depends on where the previous
            // writer left the cursor.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // The local column cursor starts at 1. After this it is only ever replaced by the
            // value setCellValueHeaderFila returns and is never incremented here, so that helper
            // decides where each following pair writes.
            int columna = 1;


            // Each cell uses the same pair. The formatting helper receives the row, the current
            // column, a numeric argument (45 here), an EPPlus horizontal alignment and black, and
            // then the label is written at that same row and column. Swapping the two calls in a
            // pair would format the column returned after the label instead of the labelled one.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The title row holds two cells: the key text in column 1, and the description in the
            // column returned by this call.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 90151602");
            // This formats the column that receives the title description. In the header row, the
            // same column is formatted again for Fecha Emisión with 60 and centered alignment, and
            // that call runs later.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Empresas de excursiones turísticas");

            // Two advances leave exactly one blank row between the title row and the header row.
            fila++;
            fila++;

            // This reset is required. columna still holds the value returned after the description
            // cell, so without it the header row would start to the right of column 1 and shift
            // every label under the wrong column.
            columna = 1;
            // Column 1 gets the same arguments (45, left) on the header row as it did on the title
            // row, so UUID and the section title share one setting for that column.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            // Descripción is the only header after UUID given 100 and left alignment. Every other
            // header from Fecha Emisión onward is centered or right-aligned.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // From this call on, the ...FormatNumerPredeterminado helper replaces the plain one
            // for certain columns. It formats Cantidad, Valor Unitario, Importe, Total Trasladado
            // IVA, Base, Importe Total and Otro exentos. Número Identiicación, both Impuesto
            // columns and Tasa keep the plain helper.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            // Número Identiicación falls between Cantidad and Valor Unitario but is formatted with
            // the plain helper and centered, so it breaks the run of right-aligned numeric
            // columns.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            // This call formats the column after Importe, which receives Total Trasladado IVA. It
            // is the last right-aligned column; the later numeric ones (Base, Importe Total, Otro
            // exentos) are centered with 35.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black);


            // The last seven labels, from Total Trasladado IVA to Otro exentos, are written
            // exactly as given, including the trailing spaces in "Impuesto " and "Tasa ". Anything
            // that compares header text must use the same strings.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            // Base takes the numeric-format helper but stays centered, unlike Importe and Valor
            // Unitario, which are right-aligned.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);

            // Importe Total was formatted just above with the numeric-format helper, 35 and
            // centered. The following "Impuesto" is formatted with the plain helper, which tells
            // it apart from the numeric columns around it.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Otro exentos is the 25th and last header. The column returned here is stored but not
            // used again before the method ends, and fila is left on this header row.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }

        /// <summary>
        /// Same layout as createHeadersClave90151602, with only the two title strings changed. The
        /// three header sequences are kept identical, so a label added, moved or reformatted in one
        /// method has to be mirrored in the other two, or the sections' columns will no longer line
        /// up.
        /// </summary>
        private void createHeadersClave78111500()
        {
            // The same five-row advance starts from wherever fila stands. When this section
            // follows another, its title lands five rows below the row the previous writer left
            // fila on.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Starts at column 1 regardless of where any earlier section ended, because columna is
            // local to each call.
            int columna = 1;


            // Title row again: the key text in column 1 and "Transporte de pasajeros aérea" in the
            // returned column, both with the 45/left arguments.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 78111500");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Transporte de pasajeros aérea");

            // One blank row between title and headers, the same spacing as in the other two
            // methods.
            fila++;
            fila++;

            // This reset discards the column returned after the title description, so the header
            // row begins at column 1 like the title does.
            columna = 1;
           this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The UUID to Importe sequence matches the 90151602 method pair for pair, with the
            // same numeric arguments, alignments and helper choice.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black);



            // The tax block follows Importe directly. Each label here lands in the column
            // formatted by the call just before it, so Total Trasladado IVA takes the 35/right
            // numeric formatting applied after Importe.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);

            // Importe Total and the second Impuesto repeat the pattern of the first section: the
            // numeric-format helper is used for Importe Total and Otro exentos, and the plain one
            // for Impuesto.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Last label of this block. The method ends with fila on the header row, and the
            // column returned here is not used again.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");

        }

        /// <summary>
        /// Writes the 84131517 heading block ("Seguro de viaje") using the same cursor moves as the
        /// other two methods: fila + 5 for the title, two more rows for the headers, and fila left
        /// on the header row.
        /// </summary>
        private void createHeadersClave84131517()
        {
            // Five rows are skipped again, so calling the three methods one after another without
            // writing in between would place each title five rows below the previous section's
            // header row.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // A fresh column cursor for this call, starting at 1.
            int columna = 1;


            // The two title cells use 45 and left alignment, the same as in the other sections.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 84131517");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Seguro de viaje");

            // One blank row before the header row.
            fila++;
            fila++;

            columna = 1;
           // Column 1 is formatted again with the same arguments as on the title row before UUID
           // is written.
           this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The Clave Producto Servicio label is written in the column formatted 35/centered.
            // The call after it formats the next column with 100/left for Descripción, so the pair
            // always spans a label and the column formatted just before it.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black);


            // Same tax columns and formatting as in the other two sections, so the sheet's tax
            // columns keep the same positions across all three blocks.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);

            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado( fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Final label; fila stays on this header row for whatever writes the section's rows
            // next.
            columna = this._workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");

        }


    }
}
