/*
 * Builds the header block for three product/service key sections, each placed further down the
 * same sheet. Each method moves the shared row counter fila down five rows and writes a two-cell
 * title row with the key and a description. It then moves down two more rows and writes 25 column
 * captions from column 1. Each caption is a pair of _workbookManager calls: a formatting call
 * (row, column, width, alignment, black font), then setCellValueHeaderFila, whose return value
 * becomes the next column. The methods differ only in their title texts, so any caption, width or
 * alignment change must be made in all three.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.IO;
using Sylvan.Data.Excel;
using System;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Writes the title row and caption row for key 43211507, starting five rows below wherever
        /// fila was left. It reads and changes the class field fila and leaves it on the caption
        /// row. For example, entering with fila = 10 puts the title on row 15 and the captions on
        /// row 17, and the method returns with fila = 17.
        /// </summary>
        private void createHeadersClave43211507()
        {
            // Five single-step increments leave four blank rows between the previous content and
            // this section's title, so the sections do not run into each other.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // col is local and starts at 1, so each section's title begins in the first column
            // whatever column the previous section ended on.
            int col = 1;

            // The formatting call must come before the value call, because both must see the same
            // col. setCellValueHeaderFila reassigns col, so swapping the two lines would format
            // the column to the right instead.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The returned column is kept in col and used by the next pair, so the two title cells
            // land side by side without a hard-coded column number.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 43211507");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description shares the title row with the key text and takes the next column,
            // also at width 45 and left aligned.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Computadores de escritorio");

            // Two increments leave one blank row between the title and the caption row.
            fila++;
            fila++;

            // col goes back to 1 because the title row moved it two columns to the right. The
            // captions must start in the same column as the title.
            col = 1;


            // UUID is formatted on column 1 again, after the title call on that column, with the
            // same width 45 and left alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");

            // Column 2 was formatted at width 45 for the description in the title row; this call
            // on the caption row now passes 60 for the same column.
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
            // Clave Producto Servicio is the tenth caption, so with col starting at 1 it lands in
            // column 10 if each value call advances one column.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, Color.Black);
            // Descripción gets width 100, the widest in the row, and is one of only two
            // left-aligned captions besides UUID. Every other caption is centered or right
            // aligned.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");

            // Cantidad is the first caption to use the FormatNumer variant of the formatting call.
            // The same variant is used for Valor Unitario, Importe, Total Trasladado IVA, Base,
            // Importe Total and Otro exentos.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, Color.Black);
            // Número Identiicación uses the plain formatting call, centered, even though it sits
            // between two numeric-format captions. The caption text is kept exactly as written.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, Color.Black);
            // Total Trasladado IVA is the last right-aligned caption. From here to the end of the
            // row every caption is centered, whether or not it uses the numeric format.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The caption text includes a trailing space, so it is a different string from the
            // later "Impuesto" caption even though both look the same in the sheet.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");

            // Base and Importe Total take the numeric-format call but keep centered alignment,
            // unlike the right-aligned numeric captions before them.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This second Impuesto caption has no trailing space and uses the plain formatting
            // call at width 35.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Last of the 25 captions. col ends one past this column and is then discarded, while
            // fila stays on this row for whatever the class writes next.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");

        }

        /// <summary>
        /// Same layout as the 43211507 header: title row five rows down, captions two rows below
        /// it, fila left on the caption row. Only the key and description in the title differ.
        /// </summary>
        private void createHeadersClave78111802()
        {
            // Without these five increments the title would overwrite the row fila pointed at on
            // entry.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // Restarting at column 1 matches the other two sections, so all sections share one
            // column layout on the sheet.
            int col = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The key text is fixed in the string, not taken from a parameter, so this method
            // always labels its section 78111802.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 78111802");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The second title cell takes whatever column the first value call returned, with the
            // same width and alignment as the first.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Servicios de buses con horarios programados");

            // Two increments place the captions one blank row below the title, as in the other two
            // methods.
            fila++;
            fila++;

            // Reset needed because the title row's two calls advanced col past column 1.
            col = 1;


            // The caption sequence from here to the end must match the other two methods column
            // for column. Any caption, width or alignment changed here should be changed there
            // too.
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

            // Numeric-format, right-aligned caption, the same as Cantidad in the 43211507 section.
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
            // Trailing space kept in the caption text, as in the other sections.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Final caption of this section. fila stays on the caption row when the method
            // returns.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");

        }

        /// <summary>
        /// Third copy of the same header layout, for key 90121800. It follows the same steps: five
        /// rows down, title row, two rows down, 25 captions from column 1, and fila left on the
        /// caption row.
        /// </summary>
        private void createHeadersClave90121800()
        {
            // These five steps add to whatever fila already holds, so calling this method twice in
            // a row would stack two header blocks seven rows apart.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;
            // A fresh local col per call means no column state carries over between sections; only
            // fila is shared.
            int col = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The title text holds this section's key, the only part of the layout that tells the
            // three sections apart apart from the description.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90121800");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Servicios de asistencia de emergencia en viajes");

            // One blank row between title and captions, the same spacing as the other two methods.
            fila++;
            fila++;

            // Back to column 1 so UUID lines up under the title key.
            col = 1;


            // Each caption below repeats the widths and alignments of the other two sections, so
            // the columns match across all three sections.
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

            // First numeric-format caption of this section, right aligned at width 25.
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
            // Trailing-space caption text, the same as in the other two methods.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // Last of the 25 captions. The method ends with fila on the caption row and col
            // discarded.
            col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");

        }

    }
}
