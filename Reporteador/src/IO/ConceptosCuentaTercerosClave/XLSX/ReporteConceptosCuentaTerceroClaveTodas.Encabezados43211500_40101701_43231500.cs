/*
 * Writes the title row and the column-header row for three report sections of a partial reporter
 * class, one section for each product-service key named in the method (43211500, 40101701 and
 * 43231500). Each method moves the shared row field fila down, writes a two-cell title row, moves
 * down again and lays out the same 25 column headers through _workbookManager. Each cell takes two
 * calls: a formatting call for the current column, then setCellValueHeaderFila, whose return value
 * becomes the column for the next pair. The three methods differ only in the two texts of their
 * title row, so a header added, removed or reordered in one of them is not carried into the other
 * two.
 */
using ClosedXML.Excel;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas: IReporter, IDisposable
    {
        /// <summary>
        /// Builds the section for key 43211500 below whatever row fila held on entry. On exit fila
        /// points at the column-header row, so anything written next at fila without moving it
        /// first would share that row. Worked example: entering with fila = 10 puts the title at
        /// row 15 and the headers at row 17, with row 16 left empty.
        /// </summary>
        private void createHeadersClave43211500(){

            // Five single increments put the title five rows below the entry row, leaving four
            // blank rows after the last row used before this section; removing any of them pulls
            // the title closer to the earlier content.
            fila += 1;
            fila += 1;
            fila += 1;
            fila += 1;
            fila += 1;
            //************************************HEADERS ***********************************
            int columna = 1;
            // The formatting call always comes before the header it styles and uses the same fila
            // and columna, so it applies to the cell about to be written, not to the one just
            // written: here column 1, which holds the title text.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // setCellValueHeaderFila writes the text at (fila, columna) and returns the column to
            // use next. Every later column is reached only through this return value, so dropping
            // or adding one pair changes the column of every header after it.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 43211500");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The second title cell holds the descriptive label for the key and gets the same 45
            // wide, left-aligned, black formatting as the title itself.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Computadores");

            // Two increments leave one empty row between the title row and the column headers.
            fila += 1;
            fila += 1;

            // Back to the first column so the header row starts under the title; the header row's
            // own formatting calls run later than the title's, so for columns 1 and 2 their
            // settings are applied after the title's.
            columna = 1;
            // From here the row receives 25 headers, from UUID to Otro exentos, each styled by the
            // call just above it and not by the call just below it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            // By the pairing rule this 60 wide centred setting belongs to Fecha Emisión, the
            // header written on the next line, not to UUID.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");//estatus
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");//tipo comprobante
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            // The 35 wide centred setting here belongs to Clave Producto Servicio, and the 100
            // wide left-aligned one on the next formatting call belongs to Descripción, the widest
            // and only left-aligned column in this row besides UUID.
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
            // First use of the number-format variant, with null as its last argument; by the
            // pairing rule it styles Cantidad, right-aligned, and not Unidad, which was written on
            // the line above.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            // Número Identiicación gets the plain variant, centred, even though it sits among
            // number-formatted columns; the text is written exactly as given.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            // Valor Unitario and Importe take the number variant, right-aligned and 25 wide; the
            // call after them gives Total Trasladado IVA the same variant at width 35.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            // Impuesto and Tasa here are written with a trailing space and get the plain centred
            // style; the space is part of the written text, so the two Impuesto headers in this
            // row are different strings.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            // Base and Importe Total go back to the number variant but centred, unlike the
            // right-aligned amount columns before them.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            // Plain centred styling for the second Impuesto header, the one written without a
            // trailing space.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            // This last formatting call styles Otro exentos, which closes the row. In all, seven
            // columns get the number variant: Cantidad, Valor Unitario, Importe, Total Trasladado
            // IVA, Base, Importe Total and Otro exentos.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // The column returned here is discarded because columna is local; the only state
            // carried out of the method is fila, still on this header row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }



        /// <summary>
        /// Builds the section for key 40101701 with the same row movement as
        /// createHeadersClave43211500: fila advances by seven in total, the title sits five rows
        /// below the entry row and the headers two rows below the title. Calling two of these
        /// methods back to back stacks their sections; if nothing else moves fila in between, a
        /// first section whose headers ended on row 17 is followed by a title on row 22 and headers
        /// on row 24.
        /// </summary>
        private void createHeadersClave40101701()
        {
            // Changing this count here changes only the space above this section's title; the
            // title-to-header gap further down is set separately.
            fila += 1;
            fila += 1;
            fila += 1;
            fila += 1;
            fila += 1;
            //************************************HEADERS ***********************************
            int columna = 1;
            // Only the two texts on this title row set this section apart from the other two;
            // every width, alignment and colour below matches theirs.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 40101701");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The label cell lands in whatever column the title call returned, the same column as
            // the Fecha Emisión header two rows below.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Aires acondicionados");

            // One empty row between title and headers, as in the other sections.
            fila += 1;
            fila += 1;

            // columna is local to this method, so it must be set back to 1 here; the column
            // reached at the end of the title row would otherwise shift the whole header row
            // sideways.
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");//estatus
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");//tipo comprobante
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
            // Number-format styling again starts with Cantidad, the header written on the next
            // line, with the same null last argument as in the first section.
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
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Last header of this section; fila stays on this row for whatever the caller writes
            // next.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }




        /// <summary>
        /// Builds the section for key 43231500, the third copy of the same layout and the same row
        /// movement, with its own title texts. As in the other two methods, a header added here, or
        /// a change to a width, alignment or format variant, is not reflected in the other sections
        /// and has to be repeated there.
        /// </summary>
        private void createHeadersClave43231500()
        {
            // Five rows down from the entry row before the title, the same gap used by the other
            // two sections.
            fila += 1;
            fila += 1;
            fila += 1;
            fila += 1;
            fila += 1;
            //************************************HEADERS ***********************************
            int columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 43231500");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The label here is longer than the other two sections' labels but gets the same 45
            // wide, left-aligned formatting; nothing in this method wraps or resizes it.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Software funcional específico de la empresa");

            // Two more rows put the headers one empty row under the title.
            fila += 1;
            fila += 1;

            // Restarting at column 1 lines the headers up with the title's first cell, as in the
            // other sections.
            columna = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");//estatus
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");//tipo comprobante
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
            // Here too the number variant placed after Unidad styles Cantidad, not Unidad;
            // reordering these two lines would move that formatting to another column.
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
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Final header of the third section; once this returns, fila points at this row and
            // columna is discarded.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");
        }

    }
}
