/*
 * Writes three header blocks into a spreadsheet, one each for the keys 80141628, 90121502 and
 * 78111502, as private parts of the partial class ReporteConceptosCuentaTerceroClaveV40. All three
 * methods use the class field fila as a shared row cursor and make every cell write through
 * _workbookManager. Each method moves fila down five rows and writes a two-cell title row. It then
 * moves down two more rows and writes one row of column headings starting at column 1. Each
 * heading is a pair of calls: a formatting call on the current column, then
 * setCellValueHeaderFila, whose return value becomes the column for the next pair. Because fila
 * changes in place, where each block lands depends on where earlier writes left the cursor.
 */
using Negocio;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Builds the block for key 80141628. On return, fila points at the heading row itself, not
        /// past it. Worked example: if fila is 10 on entry, the title goes on row 15, the headings
        /// go on row 17, and fila stays 17. Anything later written at fila without first advancing
        /// it would therefore land on these headings.
        /// </summary>
        private void createHeadersClave80141628()
        {     

            // The five increments move the cursor down five rows. If the previous content ended on
            // the incoming row, rows +1 through +4 stay empty and the title goes on row +5.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Local column cursor. It starts at 1 and never changes by arithmetic in this method;
            // it only takes the value returned by each setCellValueHeaderFila call.
            int columna = 1;
            // The formatting call targets the same (fila, columna) as the header call right after
            // it, so the two must stay in this order. If they were swapped, columna would already
            // hold the returned value and the formatting would apply to the next heading's
            // position. The call takes a number (45 here), an EPPlus horizontal alignment and the
            // black color from System.Drawing.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            // The title row has two header cells: the key text in column 1, and the service
            // description in the column this call returns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 80141628");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Servicio de distribuidores por comisión");
            // The two increments leave one empty row between the title row and the heading row.
            fila++;
            fila++;
            // This reset is needed because columna still holds the value returned after the
            // description cell. Without it, the headings would start to the right of the title
            // instead of under it in column 1.
            columna = 1;



            // The heading row has 23 format/header pairs, UUID through Importe total. Their order
            // here is the left-to-right order on the sheet, so adding or removing a pair shifts
            // every later heading. UUID reuses width 45 and left alignment, the same values given
            // to the title cell above it in column 1.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna =  _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            // The numeric argument changes per heading: 60 for Fecha Emisión, 35 for Fecha
            // Timbrado, 20 for Estatus and Tipo de Comprobante, 15 for Serie. All of these are
            // centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            // Serie gets the smallest number in the row, 15; Folio and Moneda that follow go back
            // to 20.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            // The largest number, 100, is paired with Descripción. Descripción and UUID are the
            // only headings in this row with left alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            // RFC Tercero, Clave unidad and Unidad all use 25 with centered alignment and the
            // plain formatting variant.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // From here, some pairs use the FormatNumer variant, which takes one extra argument;
            // every call in this file passes null for it. With this variant, Cantidad, Valor
            // Unitario, Importe and Total Trasladado IVA are right-aligned, while Base and Importe
            // total are centered.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            // Número Identiicación returns to the plain variant with centered alignment, so the
            // variant is chosen heading by heading rather than for a run of columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            // From Total Trasladado IVA to the end of the row, every pair uses 35.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            // The heading texts "Impuesto " and "Tasa o Cuota " end with a space, and that space
            // is part of the string written to the cell.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa o Cuota ");
            // Base is centered even though it uses the FormatNumer variant, so alignment and
            // variant are set independently.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            // Last heading of the block. Nothing follows it, so fila stays on this heading row
            // when the method returns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe total");
        }

        /// <summary>
        /// Builds the block for key 90121502. It repeats the 80141628 block step for step: the same
        /// row moves, numbers, alignments, variants and 23 headings. Only the key in the title and
        /// the description text differ, so a change to the heading layout has to be made in both
        /// methods for the blocks to stay alike.
        /// </summary>
        private void createHeadersClave90121502()
        {

            // Same five-row advance, so the title lands on incoming fila + 5.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            int columna = 1;
            // Title pair for key 90121502. The description goes in whichever column the first
            // header call returns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 90121502");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Agencias de viajes");
            // The heading row sits two rows below the title, with one empty row between them.
            fila++;
            fila++;
            // Resetting to column 1 keeps the headings under the title instead of after the
            // description cell.
            columna = 1;

            // The first pair writes UUID with 45 and left alignment, as in the first block.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            // Descripción again gets 100 with left alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // Cantidad uses the FormatNumer variant, right-aligned, with null as the last
            // argument, matching the first block.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa o Cuota ");
            // Base is centered with the FormatNumer variant, as in the first block.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            // Ends with Importe total as the 23rd heading; fila is left on the heading row.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe total");
        }

        /// <summary>
        /// Builds the block for key 78111502 with the same row moves as the other two blocks, but
        /// 25 headings instead of 23. It labels the rate column "Tasa " rather than "Tasa o Cuota
        /// ", writes "Importe Total" with a capital T, and adds Impuesto and Otro exentos after it.
        /// </summary>
        private void createHeadersClave78111502()
        {
            // The title goes on incoming fila + 5, as in the other blocks.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            int columna = 1;
            // Title pair: the key text in column 1, then the description in the returned column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Salida del Archivo Clave 78111502");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Viajes en aviones comerciales");
            // Two increments put the heading row one empty row below the title.
            fila++;
            fila++;
            columna = 1;

            // Column reset to 1; UUID starts the row with 45 and left alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave Producto Servicio");
            // Descripción keeps 100 and left alignment here too.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 100, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Unidad");
            // Cantidad again uses the right-aligned FormatNumer variant with a null last argument.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // The 21st heading reads "Tasa ". Its formatting (35, centered, plain variant) is the
            // same as the rate heading in the other blocks; only the text differs.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Base");
            // Importe Total is centered with the FormatNumer variant at 35, like the last heading
            // of the other blocks.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            // Two more pairs follow Importe Total, so this heading row is two headings longer than
            // in the other blocks.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
            // A second Impuesto heading, this time without a trailing space, written with the
            // plain variant, centered, at 35.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
            // Last heading of this block, formatted with the centered FormatNumer variant. fila
            // stays on this heading row when the method returns.
            columna = _workbookManager.setCellValueHeaderFila(fila, columna, "Otro exentos");

        }

    }
}
