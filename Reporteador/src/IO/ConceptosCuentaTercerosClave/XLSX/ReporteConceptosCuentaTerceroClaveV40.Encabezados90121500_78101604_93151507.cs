/*
 * Writes the heading block for three sections of a spreadsheet report, one per product-service
 * code, each a two-cell title row followed by a 25-column header row. The three methods share the
 * fila row cursor with the rest of the partial class and only move it forward, seven rows per
 * call. So the order in which they are called fixes the order of the sections on the sheet, and
 * data rows must be written below the row each call leaves fila on. Every cell goes through
 * _workbookManager in pairs: first a format call that sets width, horizontal alignment, black font
 * and, for some amount columns, the numeric-format variant, then a header call whose return value
 * is the column for the next pair. Apart from the title text, the three methods pass identical
 * values.
 */
using OfficeOpenXml.Style;
using OfficeOpenXml.Table.PivotTable;
using System;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Authentication;
using ClosedXML.Excel;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {

        /// <summary>
        /// Writes the section heading for code 90121500. It puts a title row with the code and its
        /// description, then a blank row, then the 25-column header row. fila is a shared field
        /// that this method moves forward by seven rows in total. On return it sits on the header
        /// row, so the caller's data rows must start below it.
        /// </summary>
        private void createHeadersClave90121500()
        {
            // These five increments leave a gap above the section. For example, if fila is 10 on
            // entry, the title goes on row 15 and the header row on row 17.
            fila++;
            // The gap is made of separate increments, so resizing it means adding or removing
            // lines here. Every row this method writes afterwards, including the row fila is left
            // on, moves by the same amount.
            fila++;
            fila++;
            fila++;
            fila++;

            // Columns are 1-based. Each setCellValueHeaderFila call returns the column for the
            // next header, which keeps the cells side by side without tracking positions by hand.
            int indiceColumna = 1;

            // Each format call gets the column index before the header is written, so it styles
            // the column the next header lands in. Move a header and the format call above it
            // together. Otherwise widths and alignments end up on the neighbouring columns.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // In each pair the first call styles a cell and the second writes text. Swapping them
            // would aim the format call at the column the next header takes, not at this one.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Salida del Archivo Clave 90121500");
            // The description is formatted and written at the column the title call returned, so
            // title and description sit side by side on the same row.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The column this call returns is overwritten by the reset below and is never read.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Agentes de viajes");
            // One blank row between the title row and the header row.
            fila++;
            // The title sits at entry plus five, so these two increments put the header row at
            // entry plus seven. Entry plus six stays empty because nothing is written while fila
            // stands on it.
            fila++;

            // The header row starts again at column 1, wherever the title row ended.
            indiceColumna = 1;

            // This order is the column order that data rows in the section must follow. The header
            // row is identical in all three createHeaders methods. A change here should be copied
            // to the other two so the sections line up under one another.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // UUID and Descripción are the only header cells set to left alignment. All other
            // headers are centered or, for some numeric columns, right-aligned.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "UUID");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            // Fecha Emisión gets width 60, second only to Descripción's 100. Fecha Timbrado, next,
            // gets 35.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Fecha Timbrado");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            // Estatus and Tipo de Comprobante are both 20 wide. The width passed to each format
            // call belongs only to the header written right after it.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Estatus");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            // Serie, at 15, is the narrowest column in the row. Folio and Moneda follow at 20
            // each.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Serie");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Folio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Tipo de Cambio is 25 wide, centered and uses the plain format, unlike the amount
            // columns further right that use the numeric variant.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Clave Producto Servicio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            // Descripción is the widest column at 100 and is left-aligned, like the two title
            // cells above it.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Descripción");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // RFC Tercero, Clave unidad and Unidad share one setting: width 25, centered, plain
            // format.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "RFC Tercero");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Clave unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Unidad");
            // The numeric-format variant is used only for Cantidad, Valor Unitario, Importe, Total
            // Trasladado IVA, Base, Importe Total and Otro exentos. Every other column, Tasa
            // included, gets the plain format.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            // Counting from column 1 with one column per header, Cantidad is column 15, the first
            // column to use the numeric variant, and it is right-aligned.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Cantidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Número Identiicación, column 16, uses the plain centered format even though it sits
            // between two numeric columns. The header text is written exactly as spelled here.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Número Identiicación");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            // Valor Unitario and Importe, columns 17 and 18, return to the numeric variant with
            // right alignment and width 25.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Valor Unitario");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Importe");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Right, Color.Black);
            // Total Trasladado IVA, column 19, is the last right-aligned column. From here to the
            // end of the row every column is 35 wide.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Total Trasladado IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // "Impuesto " here and "Tasa " below end in a space. This header and the later
            // "Impuesto" read alike but are not the same text.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Impuesto ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Tasa, column 21, keeps the plain format and centered alignment, although numeric
            // columns sit on both sides of it further along the row.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tasa ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Base, column 22, uses the numeric variant but with centered alignment, unlike the
            // right-aligned numeric columns before it.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Base");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Importe Total, column 23, has the same numeric, centered, 35-wide setting as Base.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Importe Total");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This second Impuesto, column 24, has no trailing space and takes the plain centered
            // format.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Impuesto");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Otro exentos is the 25th and last header. fila is not moved after it, so on return
            // fila still names this header row, and the local indiceColumna is simply dropped.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Otro exentos");
        }

        /// <summary>
        /// Writes the same layout as createHeadersClave90121500, with a different code and
        /// description on the title row. It also moves fila seven rows and leaves it on the header
        /// row.
        /// </summary>
        private void createHeadersClave78101604()
        {
            // Five-row gap above the section. For example, if fila is 30 on entry, the title goes
            // on row 35 and the header row on row 37.
            fila++;
            // The increments are relative, so this section's position depends on where earlier
            // code left fila. If this runs right after createHeadersClave90121500 with no rows in
            // between, a header row at 17 puts this title at 22.
            fila++;
            fila++;
            fila++;
            fila++;

            // indiceColumna is a local, so this section's title starts at column 1 no matter where
            // the previous section's header row ended.
            int indiceColumna = 1;

            // The title row has two cells, the code followed by its description, both formatted 45
            // wide and left-aligned.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The code in this title text matches the one in the method name. Only this string and
            // the description differ from the other two createHeaders methods.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Salida del Archivo Clave 78101604");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description cell gets the same 45-wide, left-aligned format as the title cell
            // before it.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Vehículos de servicios de transporte");
            // One blank row before the header row.
            fila++;
            // Both increments must come before the first header call. Without them, the header row
            // would be written over the title row, starting at its column 1 title cell.
            fila++;

            // Without this reset the header row would start after the description cell, so every
            // header, width and alignment below would be shifted right by the two title cells.
            indiceColumna = 1;

            // These headers must stay identical, in text and order, to the other two createHeaders
            // methods. Each format call still styles the column of the header that follows it.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Continuing the example above, UUID lands at row 24, column 1, two rows below this
            // section's title.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "UUID");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Widths and alignments are passed again for this row rather than taken from the first
            // section. Each value here matches its counterpart in createHeadersClave90121500.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Fecha Timbrado");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Estatus");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Serie");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Folio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Clave Producto Servicio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Descripción");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "RFC Tercero");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Clave unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Unidad");
            // As in the other sections, only the quantity and amount columns use the
            // numeric-format variant.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            // Cantidad, column 15, is the first numeric-variant column in this row, the same
            // position it has in the other sections.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Cantidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Número Identiicación breaks the run of numeric columns here too, with the plain
            // centered format.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Número Identiicación");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Valor Unitario");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Importe");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Right, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Total Trasladado IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The trailing spaces on this header and the next match the first section's text, so
            // the header rows of all three sections are the same cell for cell.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Impuesto ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tasa ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Base");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Importe Total");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This Impuesto, without the trailing space, is the second of the two Impuesto
            // headers, at column 24.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Impuesto");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // fila stays on this header row after the last call, so the caller's first data row
            // for this section goes one row below.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Otro exentos");
        }

        /// <summary>
        /// Writes the same layout as createHeadersClave90121500, with a different code and
        /// description on the title row. It also moves fila seven rows and leaves it on the header
        /// row.
        /// </summary>
        private void createHeadersClave93151507()
        {
            // Five-row gap above the section. The title row ends up five rows below where fila
            // stood on entry, and the header row seven rows below.
            fila++;
            // When the three methods run back to back with no rows written between them, each
            // header row lands seven rows below the one before. From an entry of 10, the header
            // rows are 17, 24 and 31.
            fila++;
            fila++;
            fila++;
            fila++;

            // A fresh local column counter means nothing carries over from the previous section's
            // 25 headers.
            int indiceColumna = 1;

            // The title row has two cells, the code followed by its description, both formatted 45
            // wide and left-aligned.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Only this title and the description below differ from the sibling methods. Every
            // other step repeats theirs.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Salida del Archivo Clave 93151507");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Same 45-wide, left-aligned format as the title cell. The column returned here is not
            // used after the reset below.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Procedimientos o servicios administrativos");
            // One blank row before the header row.
            fila++;
            // After this, fila equals its entry value plus seven, the row every header call below
            // writes to.
            fila++;

            // Resetting to 1 puts UUID in the same column as the title text above it.
            indiceColumna = 1;

            // These headers must stay identical, in text and order, to the other two createHeaders
            // methods so every section shares one column layout.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Across the row, four headers are right-aligned (Cantidad, Valor Unitario, Importe,
            // Total Trasladado IVA), two are left-aligned (UUID, Descripción), and the other
            // nineteen are centered.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "UUID");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 60, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Fecha Emisión");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Fecha Timbrado");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Estatus");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tipo de Comprobante");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 15, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Serie");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Folio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 20, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Moneda");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Columns 1 to 14, UUID through Unidad, all take the plain format. None of them uses
            // the numeric variant.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tipo de Cambio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Clave Producto Servicio");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 100, ExcelHorizontalAlignment.Left, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Descripción");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "RFC Tercero");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Clave unidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Unidad");
            // As in the other sections, only the quantity and amount columns use the
            // numeric-format variant.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            // Seven columns use the numeric variant: 15, 17, 18 and 19 right-aligned, then 22, 23
            // and 25 centered.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Cantidad");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Número Identiicación");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Valor Unitario");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 25, ExcelHorizontalAlignment.Right, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Importe");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Right, Color.Black);
            // Total Trasladado IVA, column 19, closes the right-aligned block. Columns 19 to 25
            // are all 35 wide.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Total Trasladado IVA");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // "Impuesto " and "Tasa ", columns 20 and 21, keep their trailing spaces as in the
            // other sections.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Impuesto ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Tasa ");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Base");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Base and Importe Total, columns 22 and 23, use the numeric variant but are centered.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Importe Total");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Impuesto");
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, indiceColumna, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // As with the other two methods, fila remains on this header row on return, and rows
            // for this section start one row below it.
            indiceColumna = _workbookManager.setCellValueHeaderFila(fila, indiceColumna, "Otro exentos");
        }

    }
}
