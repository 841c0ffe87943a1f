/*
 * Writes the title block and the 25-cell column header row for three product-code sections of a
 * spreadsheet report, one private method per code. Each method works on the row cursor fila, which
 * is shared with the rest of the partial class: it moves fila down five rows, writes a two-cell
 * title row, moves down two more rows and writes the header row, leaving fila on that header row.
 * Each cell comes from a pair of calls on _workbookManager: a formatting call on the current
 * (fila, col), then a value call whose return value becomes the next col. The three methods write
 * the same header texts with the same formatting and order, and differ in the two title strings.
 */
using AccesoDatos;
using Common;
using Negocio;
using System;
using System.Drawing;
using Reporteador;
using OfficeOpenXml.Style;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas: IReporter, IDisposable
    {
        #region Encabezados

        /// <summary>
        /// Writes the 40101701 section heading and its header row. fila advances by seven in total:
        /// with fila at 10 on entry, the title goes on row 15, the headers on row 17, and fila is
        /// left at 17 for whatever the caller writes next.
        /// </summary>
        private void createHeaders40101701()
        {
            // Five increments put the title five rows below the row fila held on entry, which
            // leaves four rows in between. Removing any of them moves the whole block up toward
            // the content written before it.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // col is local and starts at 1. It is only ever advanced by assigning the value
            // returned from setCellValueHeaderFila, so each following call lands at the column
            // that call reported.
            int col = 1;

            #region Primera fila
            // The formatting call has to come before the value call and use the same col. The
            // value call replaces col with its result, so reversing the two would format the next
            // cell instead of this one.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 40101701");

            // This second title cell uses the col returned by the first value call, so it goes on
            // the same row at whatever column that call reported.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Aires acondicionados");
            #endregion

            #region Pintar headers
            // Two increments move fila from the title row to the header row, leaving one row
            // between them. fila stays on the header row when the method returns.
            fila++;
            fila++;

            // Resetting col to 1 makes the header row start at the first column, regardless of
            // where the title row ended.
            col = 1;

            // UUID opens the header row and is left-aligned with the argument 45. The numeric
            // third argument changes per column, ranging from 15 for Serie to 100 for Descripción.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");

            // Fecha Emisión gets 60, the second-highest value in the row, and centered alignment
            // like most text columns.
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
            // The product/service code column is centered with 35. Descripción, which follows, is
            // the only header after UUID that is left-aligned.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            // Descripción gets 100, the largest value passed in any header cell of these methods.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");

            // Cantidad is the first cell to use the FormatNumer variant, which takes an extra last
            // argument (null here) and right alignment. The same variant is used for Valor
            // Unitario, Importe, Total Trasladado IVA, Base, Importe Total and Otro exentos.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black,null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Número Identiicación sits between two numeric columns but goes back to the plain
            // formatting call, so it is centered and receives no extra argument. The header text
            // is written exactly as spelled here.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black,null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            // Total Trasladado IVA keeps the numeric variant with right alignment but with 35
            // instead of 25, the value used by the three numeric columns before it.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The header text ends with a space, as does Tasa below. The strings are written as
            // given, so this cell's text is not equal to the later Impuesto header.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Base and Importe Total use the numeric variant with centered alignment, unlike the
            // right-aligned numeric columns before Impuesto.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black,null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This second Impuesto column has no trailing space and comes after Importe Total, so
            // the row holds two tax-type headers at different positions.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto"); 

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Otro exentos is the 25th and last header. The col returned here is not used again,
            // and since col is local nothing outside the method sees it.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
            #endregion
        }

        /// <summary>
        /// Writes the 44121600 section heading and the same 25 headers as the 40101701 section. The
        /// header cells are repeated rather than shared, so a column added to one section appears
        /// in no other section unless the same pair of calls is added there too.
        /// </summary>
        private void createHeadersClave44121600()
        {
            // Same five-row advance as the other sections. If this method runs right after another
            // header method, with nothing written in between, its title lands seven rows below the
            // previous method's title.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // col restarts at 1 because it is local. fila, by contrast, carries over between calls
            // and is what places each section.
            int col = 1;

            #region Primera fila
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The first title cell holds this section's code text. It is the only cell of the
            // first label that differs from the other two methods.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 44121600");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The second title cell holds the section's description text, placed at the column
            // returned by the previous call.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Suministros de escritorio");

            #endregion

            #region Pintar headers
            // One row is left between the title and the headers here as well. The header row ends
            // up at entry fila plus seven.
            fila++;
            fila++;

            // Column 1 again, so this section's headers line up with those of the other sections
            // above or below it.
            col = 1;

            // The header cells from here to the end match the 40101701 method in text, alignment,
            // numeric argument and variant, one formatting call plus one value call per cell, 50
            // calls for the 25 headers.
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

            // Descripción again gets 100 with left alignment, so the widest and left-aligned
            // columns sit at the same positions in every section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");

            // The numeric variant starts at Cantidad here too, with null as its last argument,
            // exactly as in the other sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // The plain formatting call for Número Identiicación keeps it centered between the
            // numeric Cantidad and Valor Unitario cells.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Impuesto and Tasa keep their trailing spaces in this section as well, so the header
            // text stays identical across sections.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Base uses the numeric variant with centered alignment, matching the other two
            // sections.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black,null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The second Impuesto, without the trailing space, again follows Importe Total.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // The last header of this section. When the method ends, fila is on this header row
            // and col is discarded.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
            #endregion
        }

        /// <summary>
        /// Writes the 80141601 section heading and the same 25-column header row as the other two
        /// methods, using the same seven-row advance of fila.
        /// </summary>
        private void createHeadersClave80141601()
        {
            // Five rows down from the entry value of fila. If fila were 0 on entry, the title
            // would go on row 5 and the headers on row 7.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Local col starts at 1, the first column, for the title row.
            int col = 1;

            #region Primera fila
            // Formatting is applied before the value is written, at the same (fila, col) pair, as
            // for every cell in these methods.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 80141601");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // This section's second title cell carries the description text at the column returned
            // by the first title call.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Servicios de promoción de ventas");
            #endregion

            #region Pintar headers
            // fila moves to the header row and stays there when the method returns, so anything
            // written afterward starts from the header row rather than from the title.
            fila++;
            fila++;

            // col is reset because the title row may have left it at any column. The header row
            // must start at column 1 to align with the other sections.
            col = 1;

            // From here on the cells repeat the 40101701 layout one for one, so a change to any
            // header should be made in all three methods to keep the sections consistent.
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
            // The product/service code column keeps 35 and centered alignment in this section as
            // well.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // RFC Tercero, Clave unidad and Unidad are plain centered cells with 25, placed before
            // the first numeric column.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");

            // Cantidad begins the numeric cells in this section, right-aligned with a null last
            // argument.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black,null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black,null);
            // Total Trasladado IVA is the last right-aligned numeric header. After it come the
            // centered Impuesto and Tasa cells.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Tasa keeps its trailing space, matching the text used in the other two sections.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black,null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black,null);
            // Importe Total is a centered numeric cell, and the second Impuesto follows it.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black,null);
            // The 25th header closes the row. The method returns with fila on this row and no
            // other state changed.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
            #endregion
        }

        #endregion
    }
}
