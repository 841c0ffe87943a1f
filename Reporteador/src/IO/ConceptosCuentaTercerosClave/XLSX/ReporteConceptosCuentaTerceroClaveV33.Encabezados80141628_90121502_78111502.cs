/*
 * Writes the header blocks for three product/service key sections of a spreadsheet report, one
 * private method per key: 80141628, 90121502 and 78111502. Each method moves the shared row field
 * fila down past a gap and writes a title row. It then skips one more row and writes the column
 * header row through _workbookManager. Every cell is written as a pair of calls: a format call for
 * the current column, then a header call whose returned column index becomes the target of the
 * next pair. The three methods share fila with the rest of the partial class, so each header block
 * lands wherever the last writer left the row.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Builds the 80141628 section header: a title row with two cells, then a 23-column header
        /// row running from "UUID" to "Importe total". It only writes labels and formats; it reads
        /// no data and leaves fila on the header row it just wrote.
        /// </summary>
        private void createHeadersClave80141628()
        {
            // Five separate increments move fila five rows down from where the previous writer
            // stopped, which leaves a gap between sections. For example, if fila is 10 on entry,
            // the title row is written at row 15.
            this.fila++;
            this.fila++;
            this.fila++;
            this.fila++;
            this.fila++;
            // Column numbering is 1-based, as EPPlus worksheet cells are, so column 1 is the first
            // column of the sheet.
            int col = 1;
            // The format call always comes before the header call for the same (fila, col). The
            // header call then returns the column that the following pair uses, so the two calls
            // must stay in this order and in step.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The return value replaces col, and that is the only thing that moves the write
            // position along the row. Ignoring the return value would make the next label
            // overwrite this cell.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 80141628");
            // The second title cell takes the column returned by the first header call, so the key
            // code and its description sit side by side on the same row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Servicio de distribuidores por comisión");
            // Two increments after the title row leave one blank row between the title and the
            // column headers. Continuing the example, the title at row 15 puts the headers at row
            // 17.
            this.fila++;
            this.fila++;
            // col is reset to 1 so the header row starts at the left edge again, independent of
            // how far the title row advanced it.
            col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // "Clave Producto Servicio" is the column that gets the largest numeric argument and
            // left alignment. Every other header in this row uses centered or right alignment,
            // except "UUID".
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // The FormatNumer variant of the format call is used here for "Cantidad". It is also
            // used for "Valor Unitario", "Importe", "Total Trasladado IVA", "Base" and "Importe
            // total", while the text columns use the plain variant. Switching a column between
            // variants changes which format routine handles it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            // "Número Identiicación" sits between two numeric-variant columns but gets the plain
            // variant with centered alignment, so the variant is chosen per column and not by
            // position.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            // "Impuesto" and "Tasa o Cuota" both use the plain variant, even though they sit among
            // the amount columns that use the numeric one.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa o Cuota ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The returned column is assigned but not used again. fila still points at the header
            // row here, so anything written next at fila without moving it first would land on
            // these labels.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe total");
        }
        /// <summary>
        /// Produces the same layout as the 80141628 method: the same five-row gap, the same two-row
        /// step from title to headers, and the same 23 labels with identical alignments and
        /// variants. Only the title pair differs. A change to one of these two header rows has to
        /// be copied to the other by hand to keep them matching.
        /// </summary>
        private void createHeadersClave90121502()
        {
            // The same five-row jump as the other two methods, so consecutive sections keep an
            // equal spacing no matter which key is written.
            this.fila++;
            this.fila++;
            this.fila++;
            this.fila++;
            this.fila++;
            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The title cell carries the key code 90121502, and the next cell holds its
            // description. These two strings are the only difference from the 80141628 block.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90121502");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Agencias de viajes");
            this.fila++;
            this.fila++;
            // col goes back to 1 before the column headers, exactly as in the other two methods.
            col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The widest left-aligned column is again "Clave Producto Servicio". The numeric
            // arguments in this row match the 80141628 row pair for pair.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa o Cuota ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This block ends on "Importe total", the same last column as the 80141628 block. fila
            // is left on this header row.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe total");
        }
        /// <summary>
        /// Builds the 78111502 section header. It follows the same row stepping and the same first
        /// 19 labels as the other two methods, but the tax columns differ. It writes "Tasa "
        /// instead of "Tasa o Cuota ", and adds two more columns after the total, for 25 columns in
        /// all.
        /// </summary>
        private void createHeadersClave78111502()
        {
            // The same five-row gap as the other sections. Starting from row 10, the title goes to
            // row 15 and the headers to row 17.
            this.fila++;
            this.fila++;
            this.fila++;
            this.fila++;
            this.fila++;
            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 78111502");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description written beside the 78111502 title cell. Like the others, it is fixed
            // text passed directly to the header call.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Viajes en aviones comerciales");
            this.fila++;
            this.fila++;
            // col is reset so this header row also starts in column 1.
            col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            // From here the block differs from the other two: the rate column is labelled "Tasa "
            // but keeps the numeric variant pattern of the following "Base" column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            // "Importe Total" uses the numeric variant and is column 23 here, as in the other
            // blocks. Columns 24 and 25 follow, so the data rows for this key span two more
            // columns than the other sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
            // A second "Impuesto" label is written at column 24 with the plain variant. This row
            // therefore holds two header cells with the same text, at columns 20 and 24.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
            // "Otro exentos" is the 25th and last column, with the numeric variant. The column
            // returned after it is assigned and then discarded, and fila stays on this header row
            // when the method returns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
        }
    }
}
