/*
 * Builds the header block for three product-code sections of the Excel report, one method per
 * code, all in one part of the class. Each method advances the shared row counter `fila`, writes a
 * two-cell title row (the code and its description), skips a row, then writes 25 column header
 * labels left to right. Every header cell is written in two steps: a formatting call on the
 * current cell, then the label, whose return value becomes the column for the next pair. The three
 * methods differ only in the title text, so a change to one layout usually has to be copied to the
 * other two.
 */
using System.Drawing;
using OfficeOpenXml.Style;
using Negocio;
using Color = System.Drawing.Color;
using Common;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter
    {
        /// <summary>
        /// Writes the title row and column header row for the 82101603 section ("Publicidad en
        /// internet"). It reads and advances the shared field `fila` and returns with `fila` on the
        /// column header row. For example, with `fila` at 10 on entry, the title lands on row 15,
        /// the headers on row 17, and `fila` ends at 17. Any row written next at that same `fila`
        /// value would land on the header row, so later writes must move it forward first.
        /// </summary>
        private void createHeadersClave82101603()
        {

            // Five separate increments move `fila` down by five rows, so this section starts below
            // whatever was written last. Changing the count shifts every later section by the same
            // amount, because every section reads the same counter.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // Column numbering restarts at 1 for the title row. The two title cells are placed one
            // after the other through the column value the header call hands back.
            int col = 1;
            // Each cell gets its formatting call before its label, at the same `fila` and `col`.
            // Swapping the two lines would style the cell after the label, and that cell only
            // becomes known once `col` has been reassigned.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The returned value, not a local increment, decides where the next cell goes. Every
            // following pair depends on this value, so a header call whose result is not assigned
            // back to `col` would make the next label overwrite this one.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 82101603");

            // The second title cell holds the description of the code, formatted the same way as
            // the first (45, left, black).
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Publicidad en internet");

            // Two increments put one blank row between the title row and the column header row.
            fila++;
            fila++;

            // The column header row restarts at column 1, so UUID sits under the code label of the
            // title row.
            col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // UUID is the first of the 25 labels. Data rows written below must follow this same
            // left-to-right order for their values to line up under the right label.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");

            // From here on the third argument changes per label (60 for Fecha Emisión, 35 for
            // Fecha Timbrado, 20 for Estatus and so on), and the alignment changes from left to
            // center.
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
            // Descripción is the only column header formatted with 100 and left alignment. Every
            // other label after UUID uses center or right alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // Cantidad is the first label to use the `FormatNumer` variant of the formatting call,
            // with right alignment and null as its extra last argument. The same variant is used
            // for Valor Unitario, Importe, Total Trasladado IVA, Base, Importe Total and Otro
            // exentos.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            // Número Identiicación, between Cantidad and Valor Unitario, goes back to the plain
            // formatting call with center alignment. So the numeric-style variant does not cover
            // an unbroken run of columns.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            // Total Trasladado IVA uses the numeric-style call with 35 and right alignment. Base
            // and Importe Total further on use the same call but with center alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            // The label "Impuesto " here and "Tasa " after it carry a trailing space. That makes
            // them different strings from the later "Impuesto" label, which matters to anything
            // that compares header text.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
            // This formatting call, for the cell that receives the second "Impuesto" label, sits
            // before two blank lines. It still pairs with the header call below, because `col` is
            // not changed in between.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);


            // This is the second tax label of the row, without the trailing space. It is followed
            // by the last numeric-style column.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Otro exentos is the last label. No formatting call follows it, and the column value
            // returned here is the end of the header row for this section.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");

        }

        /// <summary>
        /// Writes the 90151701 section ("Parques temáticos"), the same way as the 82101603 method.
        /// It moves `fila` five rows for the title and two more for the column headers, and leaves
        /// `fila` on the header row. Called right after another section, it stacks its block below
        /// that one. For example, if the previous section left `fila` at 17, this title goes to row
        /// 22 and its headers to row 24.
        /// </summary>
        private void createHeadersClave90151701()
        {

            // The same five-row gap as the other sections keeps the blocks evenly spaced. All
            // three methods share `fila`, so the call order alone decides which section appears
            // higher in the sheet.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // The title row starts again at column 1, independent of where the previous section's
            // header row ended.
            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90151701");

            // Only the title texts differ between sections. From the column header row on, labels,
            // order and formatting match the 82101603 method.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Parques temáticos");

            // One blank row separates the title from the headers, as in the other two methods.
            fila++;
            fila++;

            // Resetting `col` here is required. Without it, UUID would continue from the column
            // after the description title cell.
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
            // Clave Producto Servicio uses 35, center. The next pair gives Descripción the 100,
            // left formatting.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // The numeric-style call with null as its last argument goes on the Cantidad cell, as
            // in the other sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            // The "Impuesto " label (with trailing space) follows Total Trasladado IVA, as in the
            // other sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);


            // The second "Impuesto" label uses the formatting call made just before the blank
            // lines above.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // As in the other sections, Otro exentos ends the row, and `fila` is left on this
            // header row when the method returns.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");

            
        }

        /// <summary>
        /// Writes the 82101801 section ("Servicios de campañas publicitarias") with the same row
        /// offsets and the same 25 labels as the other two methods. Its block sits seven rows below
        /// the row `fila` held on entry. For example, entering at 24 puts the title on 29 and the
        /// headers on 31, with `fila` left at 31.
        /// </summary>
        private void createHeadersClave82101801()
        {

            // The five-row gap is repeated here, so all three section blocks start the same
            // distance below the previous content.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // The title row restarts at column 1: first the code label, then the description cell
            // returned by the header call.
            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 82101801");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);            
            // This is the longest description of the three, but it gets the same formatting (45,
            // left, black) as the shorter ones.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Servicios de campañas publicitarias");

            // Two more increments move to the column header row, one blank row below the title.
            fila++;
            fila++;

            // Column 1 again for the column header row, so each section's columns line up
            // vertically with those of the other sections.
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
            // Descripción gets the wide left-aligned formatting here too. Changing it in one
            // method alone would make this section's layout differ from the others.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
            // Cantidad gets the numeric-style call with right alignment, followed by Número
            // Identiicación with the plain call and center alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);            
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Importe Total keeps the numeric-style call made on the line above, with 35 and
            // center alignment. The plain call that follows belongs to the second "Impuesto"
            // label.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);


            // The second tax label, without a trailing space, uses the plain formatting call set
            // just before the blank lines.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black, null);
            // Otro exentos, with its numeric-style formatting call just above, is the final header
            // of this section. The method then ends with `fila` still on the column header row.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
        }
    }
}
