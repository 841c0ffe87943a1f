/*
 * Writes the header block for three product-service code sections of a spreadsheet report, with
 * one private method per code. All three methods share the class's row cursor fila and the
 * _workbookManager helper. Each method moves fila down five rows, writes a two-cell title (the
 * code and its description), moves two rows further down and lays out the same 25 column headers
 * from left to right. Column positions pass through the local _inicio, because each header write
 * returns the column that the next format call and header use. The methods differ only in the code
 * and description texts, so a change to the column layout has to be made in all three to keep the
 * sections aligned.
 */
using Negocio;
using OfficeOpenXml.Style;
using System;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Builds the section header for code 82101603. It starts from wherever the caller left
        /// fila and leaves fila on the column header row, so any data written at that same fila
        /// would land on the headers.
        /// </summary>
        private void createHeadersClave82101603()
        {
            // Five increments put the title five rows below the incoming fila. For example, fila
            // 10 becomes 15, which leaves rows 11 to 14 empty as a gap after the previous block.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // The column cursor starts at 1 on this row and is reset to 1 before the column header
            // row, so both rows begin at the same left edge.
            int _inicio = 1;
            // The format call targets (fila, _inicio) before the header text is written there,
            // because this call does not change _inicio. The header call that follows fills that
            // same cell and yields the next column. If the two calls were swapped, the format
            // would go to the cell after the title instead of the title's own cell.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The returned column is stored back into _inicio so that the description lands beside
            // the code title rather than over it.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Salida del Archivo Clave 82101603");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description is the second and last cell of the title row. Its returned column is
            // not used, because _inicio is reset before the next row.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Publicidad en internet"); ;
            // Two increments put the column headers two rows under the title. For example, a title
            // on row 15 gives headers on row 17, with row 16 left blank.
            fila++;
            fila++;
            _inicio = 1;

            // Twenty-five format-and-header pairs follow, and each format call prepares the column
            // that the header after it occupies. The numeric argument and the alignment vary from
            // column to column, so keep each pair together when inserting or moving a column.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 60, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 15, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 100, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Unidad");
            // The FormatNumer variant is used for seven columns of this row: Cantidad, Valor
            // Unitario, Importe, Total Trasladado IVA, Base, Importe Total and Otro exentos. The
            // other eighteen columns use the Predeterminado variant.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Cantidad");
            // Número Identiicación sits between two FormatNumer columns but uses the
            // Predeterminado variant with centered alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Número Identiicación");
            // Valor Unitario, Importe and Total Trasladado IVA share the FormatNumer variant with
            // right alignment, as Cantidad does.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Total Trasladado IVA");
            // The header text "Impuesto " ends in a space, and that space is the only difference
            // between it and the later "Impuesto" header.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Impuesto ");
            // "Tasa " also ends in a space. It keeps the Predeterminado variant with centered
            // alignment, although the next two columns switch to FormatNumer.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tasa ");
            // Base and Importe Total use the FormatNumer variant with centered alignment, unlike
            // the right-aligned FormatNumer columns earlier in the row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Impuesto");
            // This is the last column of the row. The column returned by the final header call is
            // discarded and fila is not advanced, so fila ends on the column header row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Otro exentos");
        }

        /// <summary>
        /// Writes the same layout as createHeadersClave82101603, but for code 90151701 with its own
        /// description. It advances fila by seven rows in total and leaves it on its column header
        /// row.
        /// </summary>
        private void createHeadersClave90151701()
        {
            // If this method runs right after another header method with no rows written in
            // between, these five increments stack on top of the previous seven. For example, a
            // section whose headers sit on row 17 puts this title on row 22.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            // _inicio is a local variable, so each method starts its column cursor at 1 regardless
            // of where another section's row ended.
            int _inicio = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Salida del Archivo Clave 90151701");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // Only this text and the code title differ from the other two methods.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Parques temáticos"); ;
            fila++;
            fila++;
            // This reset is needed because without it the column headers would start at the column
            // after the description instead of at column 1.
            _inicio = 1;

            // The column order and the per-column arguments here are identical to those of the
            // other two sections, so an edit to one column belongs in all three methods.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 60, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 15, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 100, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Unidad");
            // As in the first section, Cantidad is the first column to use the FormatNumer variant
            // and right alignment.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This Impuesto header keeps its trailing space, so its text differs from the Impuesto
            // header near the end of the row.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // This is the final header. Its returned column is stored but never read before the
            // method returns.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Otro exentos");
        }

        /// <summary>
        /// Writes the third copy of the layout, for code 82101801, with the same fila movement of
        /// five plus two rows and the same 25 columns.
        /// </summary>
        private void createHeadersClave82101801()
        {
            // For example, entering with fila 30 puts the title on row 35 and the column headers
            // on row 37.
            fila++;
            fila++;
            fila++;
            fila++;
            fila++;

            int _inicio = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Salida del Archivo Clave 82101801");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            // The description cell gets the same numeric argument, left alignment and color as the
            // code title cell before it.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Servicios de campañas publicitarias"); ;
            // After these two increments fila stays on the header row for the rest of the method,
            // because every call below passes fila unchanged.
            fila++;
            fila++;
            _inicio = 1;

            // The first header of the row, UUID, uses the Predeterminado variant with left
            // alignment, matching the code title above it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 45, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 60, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 15, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 20, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Clave Producto Servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 100, ExcelHorizontalAlignment.Left, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "RFC Tercero");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Unidad");
            // Cantidad uses the FormatNumer variant with right alignment, as it does in the other
            // two sections.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Número Identiicación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Valor Unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 25, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Right, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Impuesto ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Tasa ");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // The last FormatNumer column, Otro exentos, is centered like Base and Importe Total.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, _inicio, 35, ExcelHorizontalAlignment.Center, Color.Black);
            // fila is not incremented after this header, so it still points at the column header
            // row when control returns to the caller.
            _inicio = _workbookManager.setCellValueHeaderFila(fila, _inicio, "Otro exentos");
        }
    }
}
