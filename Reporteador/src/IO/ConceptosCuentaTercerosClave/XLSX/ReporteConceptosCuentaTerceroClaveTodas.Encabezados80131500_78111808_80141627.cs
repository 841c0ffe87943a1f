/*
 * Writes the header blocks of an Excel report, one for each of the keys 80131500, 78111808 and
 * 80141627. Each block is a title row and, two rows below it, a row of 25 column headers, all
 * placed at the shared row cursor fila through _workbookManager. Each method moves fila down five
 * rows and writes the key title plus a description on that row. It then moves down two more rows
 * and writes the headers left to right, carrying the column in a local i that each
 * setCellValueHeaderFila call returns. The three methods differ only in the title and description
 * text, and each leaves fila on its header row.
 */
using System;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Builds the header block for key 80131500. It relies on the current value of fila and
        /// moves it by seven rows in total, so where the block lands depends on what the caller
        /// wrote before it.
        /// </summary>
        private void createHeadersClave80131500()
        {
            // Five increments put four empty rows between whatever was written last and this
            // block's title. For example, if fila is 10 on entry, the title goes on row 15.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Columns start at 1 here, so the title and the header row both begin in the first
            // column.
            int i = 1;
            // The format call comes before the write and uses the same (fila, i). It applies to
            // the cell that setCellValueHeaderFila fills next, not to the one just written.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // setCellValueHeaderFila writes the text at (fila, i) and returns the column that the
            // next pair of calls will use. Assigning the result back to i is what moves the cursor
            // to the right; without it, every header would overwrite the same cell.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Salida del Archivo Clave 80131500");
            // This format call uses the column returned above, so the description lands in the
            // cell after the title on the same row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The description is the only text in this block that differs from the other two
            // methods, apart from the key in the title.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Alquiler y arrendamiento de propiedades o edificaciones");
            // Two increments leave one blank row between the title and the headers. Continuing the
            // example, a title on row 15 puts the headers on row 17.
            fila++;
            fila++;
            // i has to be reset to 1 because it still holds the column after the description.
            // Without the reset, the header row would start shifted to the right.
            i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // UUID is the first of 25 headers, and their order here is the order the columns
            // appear left to right. Any values written under this row have to follow the same
            // order to line up.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "UUID");

            // The numeric third argument changes from column to column (45 for UUID, 60 here, 35
            // next), while the text color passed is Black throughout.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // Clave Producto Servicio ends the run of centered identifying columns. The
            // description column that follows is set up differently.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave Producto Servicio");
            // Descripción gets the largest numeric argument in the row (100) and is left-aligned,
            // like UUID and the title cells.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Unidad");

            // The FormatNumer variant of the format call is used from here for the quantity and
            // amount columns: Cantidad, Valor Unitario, Importe, Total Trasladado IVA, Base,
            // Importe Total and Otro exentos. The first four are right-aligned and the last three
            // centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Cantidad");

            // Número Identiicación sits between numeric columns but uses the plain format call
            // with centered alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe");

            // Total Trasladado IVA takes the numeric format with 35 as its argument, as every
            // column after it in this row does.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Total Trasladado IVA");

            // This header text ends with a space, as does Tasa below. A later column also reads
            // Impuesto without the space, so the two columns differ only by that trailing space,
            // and a lookup by trimmed header text would not tell them apart.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tasa ");

            // Base and Importe Total use the numeric format call but are centered rather than
            // right-aligned.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // This second Impuesto column has no trailing space, unlike the earlier one.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // This is the 25th and last header. The method ends with fila still on the header row
            // and i discarded, so the caller has to advance fila before writing anything beneath
            // it.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Otro exentos");
        }
        /// <summary>
        /// Same layout as createHeadersClave80131500, with the same 25 headers, numeric arguments,
        /// alignments and format variants. Only the key in the title and the description differ, so
        /// any column change has to be repeated in all three methods to keep the blocks consistent.
        /// </summary>
        private void createHeadersClave78111808()
        {
            // As in the other blocks, fila moves five rows down from wherever the previous output
            // stopped. If this runs right after another header block, that block's header row is
            // followed by four empty rows.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // The title row starts again at column 1.
            int i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The returned column becomes where the description goes.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Salida del Archivo Clave 78111808");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // Only this description and the key in the title distinguish this block from the other
            // two.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Alquiler de vehículos");
            // Two increments put the header row two rows below the title, leaving one blank row
            // between them.
            fila++;
            fila++;
            // Reset so that UUID lands in column 1, under the title.
            i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave Producto Servicio");
            // Descripción is again the widest setting (100) and left-aligned, the same as in the
            // other blocks.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Unidad");

            // Here the numeric-format variant starts for Cantidad, with the same right and center
            // split as in the 80131500 block.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // As in the other blocks, this Impuesto label and the Tasa label below both end with a
            // space.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // After this last header, fila stays on the header row for the caller to move past.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Otro exentos");
        }
        /// <summary>
        /// Third copy of the block layout, for key 80141627. The row movement, the column sequence
        /// and all formatting arguments match the other two methods; only the title key and
        /// description text change.
        /// </summary>
        private void createHeadersClave80141627()
        {
            // The five-row advance is the same as in the other methods. For example, fila at 30 on
            // entry puts this title on row 35 and its headers on row 37.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // The column cursor is local, so each block restarts at column 1 no matter where the
            // previous block ended.
            int i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The format call before this one targets this same cell at column 1. The write then
            // returns the column for the description.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Salida del Archivo Clave 80141627");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // This description is the longest text on any title row, and it is written with the
            // same call and arguments as the other titles.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Servicio de gestión de publicidad cooperativa o compartida");
            // Two rows down to the header row, which leaves one blank row under the title.
            fila++;
            fila++;
            // i is reset so the header row is not shifted right by the two title cells.
            i = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave Producto Servicio");
            // Descripción keeps the 100 setting and left alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Unidad");

            // The numeric-format variant starts at Cantidad here, as it does in the other two
            // blocks.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe");

            // Total Trasladado IVA is right-aligned with the numeric format, matching its position
            // in the other blocks.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Tasa ");

            // Base, Importe Total and Otro exentos are centered with the numeric format, the same
            // as in the other blocks.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, i, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // This final header completes the 25-column row. fila is left on this row when the
            // method returns.
            i = _workbookManager.setCellValueHeaderFila(fila, i, "Otro exentos");
        }
    }

}
