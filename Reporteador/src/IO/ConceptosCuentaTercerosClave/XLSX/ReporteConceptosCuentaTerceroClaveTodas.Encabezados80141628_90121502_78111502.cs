/*
 * Writes three header blocks into the report worksheet, one for each product key. Each block is a
 * title row of two cells, an empty row, and then a row of column labels. Every cell goes through
 * the same pair of calls on _workbookManager: a formatting call that sets width, horizontal
 * alignment and black font at (fila, col), then setCellValueHeaderFila, which writes the text and
 * returns the column for the next pair. The shared field fila holds the current row, and each
 * method moves it forward seven rows in total. The order in which the methods are called therefore
 * decides where each block lands on the sheet.
 */
using System;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Windows;
using System.Drawing;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
	public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
	{
		#region Encabezados
		/// <summary>
		/// Lays out the block for key 80141628: a title row with the key and a short description,
		/// then 23 column labels from UUID to Importe total. On entry, fila is the last row used
		/// before this block. On return, fila is the label row itself, not the row after it.
		/// Example: with fila at 10 on entry, the title goes on row 15, row 16 stays empty and the
		/// labels go on row 17.
		/// </summary>
		private void createHeadersClave80141628()
		{
			// Moving five rows leaves a gap after the previous content; the title is written on
			// the row reached here.
			fila += 5;

			// Only the first column of each row is fixed. Every later column comes from the value
			// returned by the previous label call, so no column index is computed in this method.
			int col = 1;
			// The formatting call must come before its label and use the same col, because col
			// only changes when setCellValueHeaderFila returns. Swapping the two would style the
			// next column instead of the one that holds the text.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 80141628");
			// The description goes in whatever column the title call returned, not in a fixed
			// column.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Servicio de distribuidores por comisión");

			// Two more rows put the labels one empty row below the title; fila is left pointing at
			// this label row when the method ends.
			fila += 2;

			// col still holds the column after the description, so it has to go back to 1 before
			// the labels start.
			col = 1;
			// The label row is formatted after the title row. For any column both rows touch, the
			// settings made here are the last ones applied.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
			// Descripción gets the largest width in the row, 100. Apart from UUID, it is the only
			// column aligned left; the others are centred or right-aligned.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
			// Cantidad is the first column formatted with the numeric variant of the call, which
			// takes null as its extra argument. Width, alignment and colour are passed the same
			// way as in the plain variant, here 25 and right-aligned.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
			// Número Identiicación goes back to the plain formatting call, centred, between two
			// numeric columns.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
			// Total Trasladado IVA keeps right alignment but widens to 35. From here to the end of
			// the row every column is 35 wide.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
			// Impuesto and Tasa o Cuota use the plain call, while Base and Importe total after
			// them use the numeric call. All four are centred, so the alignment argument, not
			// which variant is called, decides placement.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			// Label text is written exactly as given, trailing space included. Anything that finds
			// a column by its header text must use the same string.
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa o Cuota ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
			// Importe total is the last label here. The column returned by this final call is
			// assigned to col but not used again before the method returns.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe total");
		}

		/// <summary>
		/// Writes the block for key 90121502 with the same layout as the 80141628 block: the same
		/// 23 labels in the same order, with the same widths, alignments and formatting variants.
		/// Only the key and the description in the title change. Each block is a separate copy, so
		/// adding, removing or moving a column in one block does not change the others.
		/// </summary>
		private void createHeadersClave90121502()
		{
			// This uses the same shared counter as the other blocks. If two blocks are written one
			// after another with nothing else moving fila, the second title lands five rows below
			// the first label row. Example: labels on row 17, next title on 22, next labels on 24.
			fila += 5;

			int col = 1;
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 90121502");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Agencias de viajes");

			// As in the other blocks, fila ends on the label row, one empty row below the title.
			fila += 2;

			// Reset needed because col still points past the description cell of the title row.
			col = 1;
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			// Same centred, plain-format rate column as in the 80141628 block, labelled Tasa o
			// Cuota.
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa o Cuota ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe total");
		}

		/// <summary>
		/// Writes the block for key 78111502. It matches the other two blocks from UUID through the
		/// first Impuesto label and then differs. The rate column is labelled Tasa, the total is
		/// labelled Importe Total, and two more columns follow it, a second Impuesto and Otro
		/// exentos. That makes 25 labels instead of 23, so this block's label row reaches two
		/// columns further right than the other two.
		/// </summary>
		private void createHeadersClave78111502()
		{
			// Moves fila by the same five rows as the other blocks, so every block starts the same
			// distance after whatever was written before it.
			fila += 5;

			int col = 1;
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Salida del Archivo Clave 78111502");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			// The description goes in the column returned by the title call, as in the other
			// blocks.
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Viajes en aviones comerciales");

			// After this step fila is the label row and stays there once the method returns.
			fila += 2;

			// Reset to column 1 for the label row, since col still points past the description
			// cell.
			col = 1;
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 45, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "UUID");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 60, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Emisión");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Fecha Timbrado");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Estatus");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Comprobante");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 15, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Serie");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Folio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 20, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Moneda");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tipo de Cambio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave Producto Servicio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 100, ExcelHorizontalAlignment.Left, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Descripción");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "RFC Tercero");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Clave unidad");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Unidad");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Cantidad");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Número Identiicación");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Valor Unitario");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 25, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Right, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Total Trasladado IVA");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			// In this block the rate column is labelled Tasa, while the other two blocks write
			// Tasa o Cuota in the same position. Its formatting call above is the same plain,
			// centred, width-35 call.
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Tasa ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Base");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
			// Written as Importe Total with a capital T, so its text differs from the Importe
			// total label in the other blocks. Here it is not the last column.
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Importe Total");
			// This second Impuesto label has no trailing space, so its text differs from the
			// Impuesto label earlier in the same row even though the two read alike. The
			// formatting call above it is the plain, centred variant at width 35.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Impuesto");
			// Otro exentos is the last column and uses the numeric formatting call, centred at
			// width 35. The column returned by its label call is assigned to col but not used
			// again.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(fila, col, 35, ExcelHorizontalAlignment.Center, System.Drawing.Color.Black, null);
			col = _workbookManager.setCellValueHeaderFila(fila, col, "Otro exentos");
		}
		#endregion Encabezados

	}
}
