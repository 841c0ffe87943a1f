/*
 * Builds an Excel worksheet from a list of payment records, with one header row and one row per
 * record, each row holding 66 cells: receipt fields, payment totals, payment details and one
 * related document. create drives the whole build through the shared IReporteadorEPPlus manager.
 * It initializes the workbook, styles row 1, writes the headers and then the body. save writes the
 * result to a path, and Dispose releases the manager. Records are sorted newest first by receipt
 * date. Each run of consecutive records with the same UUID shares a receipt number and a row
 * color, and the color alternates between two values from one run to the next.
 */
using Common.Loggin;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Enum;
using System.Drawing;
using Common.src.Utilerias;

namespace Reporteador.src.IO.Pagos.XLSX.Fila
{
	/// <summary>
	/// Callers need create before save, because only create calls init on the workbook manager.
	/// Dispose comes last, since it disposes the manager that both of them use. Reusing an instance
	/// for a second create carries over the band color field, so the first receipt of the new sheet
	/// may start on either color.
	/// </summary>
	public class ReportePagosFilaV40 : IReporter, IDisposable
	{
		/// <summary>
		/// Every write, style change and save in this class goes through this one manager, so the
		/// order in which its methods are called on it is the order of calls made here.
		/// </summary>
		private readonly IReporteadorEPPlus _workbookManager;
		/// <summary>
		/// Set by create and read by createBody. createBody also replaces its
		/// ParametrosReportePagos list with a sorted copy, so the caller's builder holds the new
		/// order once create has run.
		/// </summary>
		private ParametrosReporteBuilder _body;
		private int countMaxDocumentoRelacionado;
		/// <summary>
		/// Current row band color. It starts as the default Color, which differs from the first
		/// band color, so the first receipt gets that first color. createBody flips it at each new
		/// UUID, and BGColor reads it.
		/// </summary>
		private Color BGcOLOR;
		public List<string> _headers { get; }
		/// <summary>
		/// Dark gray used both for the header row fill and for the background of the two counter
		/// columns on every data row.
		/// </summary>
		private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
		public ReportePagosFilaV40 (IReporteadorEPPlus workBookManager = null)
		{
			// When no manager is passed, a new ExcelPackageManager is created, so the null default
			// still leaves the class with a usable manager.
			_workbookManager = workBookManager ?? new ExcelPackageManager();
		}

		/// <summary>
		/// Builds headers and body into the workbook. Any exception is logged and rethrown, so the
		/// caller never gets a partial sheet back.
		/// </summary>
		public IReporter create (ParametrosReporteBuilder body)
		{
			try
			{
				// Must be assigned before createBody runs, because createBody reads the records
				// only from this field.
				this._body = body;
				// init is the first call made on the manager here. The row styling below and the
				// header and body writers all act on the workbook after it.
				_workbookManager.init("Pagos Versión 4.0");
				LoggerService.LogInfo("Iniciando el reporte pagos Versión 4.0");
				// Row 1 is styled as a whole, with a solid dark gray fill and a white 12 point
				// font, before any header text is written. Every header cell therefore shares that
				// look no matter how many columns creteHeaders fills.
				_workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
				_workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
				_workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
				_workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
				this.countMaxDocumentoRelacionado = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionados(_body.ParametrosReportePagos);
				// Headers fill row 1. createBody starts at row 2, so it never writes over them.
				this.creteHeaders();
				this.createBody();
			}
			catch (Exception ex)
			{
				// Only the message text is logged. The bare throw then passes the original
				// exception, with its stack trace, back to the caller.
				LoggerService.LogError("Error en el reporte pagos | " + ex.Message, TipoLog.LOG_INFO);
				throw;
			}
			// Returning this lets a caller chain create(...) with save(path).
			return this;
		}

		/// <summary>
		/// Writes the 66 headers across row 1. Each pair of calls first formats the column at the
		/// current index (width, alignment, and for some a font color or number format), then
		/// writes the header text into that same column. The index returned by setCellValueHeader
		/// becomes the column for the next pair. createBody writes its cells with col++ in exactly
		/// this order, so any header that is added, removed or moved needs the same change there,
		/// or every later value lands under the wrong title.
		/// </summary>
		private void creteHeaders ()
		{
			int col_numero_cabecera = 1;
			// Columns 1 and 2 are narrow (width 5) with gray font. They hold the running row
			// number and the receipt number.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col_numero_cabecera, 5, ExcelHorizontalAlignment.Left, Color.Gray);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "N°");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col_numero_cabecera, 5, ExcelHorizontalAlignment.Left, Color.Gray);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "N° Comprobante");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 45, ExcelHorizontalAlignment.Left);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "UUID");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Fecha Emisión");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Fecha timbrado");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Movimiento");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 20, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Versión");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);

			// From RFC Receptor through Uso CFDI, the columns hold fields that createBody reads
			// from the record's Comprobante and its Receptor and Emisor.
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "RFC Receptor");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 45, ExcelHorizontalAlignment.Left);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Razón Social Receptor");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "RFC Emisor");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 45, ExcelHorizontalAlignment.Left);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Razón Social Emisor");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 45, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Régimen Fiscal");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "PACCertificador");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 20, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Estatus");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 20, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Tipo de Comprobante");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 15, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Serie");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 20, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Folio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Lugar Expedición");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 40, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Método de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Forma de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 30, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Condiciones de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Tipo de Cambio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 20, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Moneda");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Uso CFDI");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 45, ExcelHorizontalAlignment.Left);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Descripción");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Retenciones IVA");
			// Columns from Total Retenciones IVA through Descuento use the right-aligned
			// number-format variant. This matches the setCellValueBorderNumber calls that fill
			// them from Pago.Totales and from the Comprobante.
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Retenciones ISR");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Retenciones IEPS");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total TrasladosBase IVA 16");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Traslados Impuesto IVA 16");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Traslados Base IVA 8");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Traslados Impuesto IVA 8");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Traslados Base IVA 0");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Traslados Impuesto IVA 0");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Total Traslados Base IVA Exento");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Monto Total Pagos");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 25, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Subtotal");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 25, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Descuento");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 25, ExcelHorizontalAlignment.Right, null);
			// The column titled Importe is filled by createBody with Comprobante.Total.
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Importe");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			// From Fecha de Pago through Sello de Pago, the columns hold the record's Pago fields
			// in this order.
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Fecha de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Forma de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Moneda");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Tipo de cambio");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 25, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Monto");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Número de Operación");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "RFC Emisor Cuenta Ordinaria");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Nombre Banco Ordinario Exterior");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Cuenta Ordenante");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "RFC Emisor Cuenta Beneficiario");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Cuenta beneficiario");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Tipo de Cadena de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Certificado de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Cadena de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 25, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Sello de Pago");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);

			// The related-document block starts here. Its first header is written with a green
			// border by setCellValueHeaderBorderColor, whose returned index is used for the next
			// column just like setCellValueHeader. The twelve columns from here on come from
			// Pago.DocumentoRelacionado.
			col_numero_cabecera = _workbookManager.setCellValueHeaderBorderColor(col_numero_cabecera, "Doc.Rel - IDDocumentoRelacionado ", System.Drawing.Color.Green);
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Serie ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Folio ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Equivalencia ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Objeto de Impuesto ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Moneda ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Tipo de cambio ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Método de pago ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col_numero_cabecera, 35, ExcelHorizontalAlignment.Center);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Número de parcialidad ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Importe saldo anterior ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Importe Pagado ");
			_workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col_numero_cabecera, 35, ExcelHorizontalAlignment.Right, null);
			col_numero_cabecera = _workbookManager.setCellValueHeader(col_numero_cabecera, "Doc.Rel - Importe saldo insoluto ");
		}

		/// <summary>
		/// Writes one worksheet row per record, starting at row 2. For each record it decides
		/// whether a new receipt starts, paints the row with the band color, then writes the 66
		/// cells from left to right, moving col on after each one. For example, UUIDs A, A, B in
		/// sorted order give rows 2 to 4 the counters 1, 2, 3, the receipt numbers 1, 1, 2, the
		/// first band color on rows 2 and 3, and the second band color on row 4.
		/// </summary>
		private void createBody ()
		{
			int row = 2;
			int col = 1;
			int counter = 1;
			int noComprobante = 0;
			// Holds the UUID of the previous row. Comparing against it groups only adjacent
			// records, so two rows of one UUID separated by another UUID count as two receipts
			// with two colors.
			string uuid_ant = "";
			int page = 0;
			int total = 0;
			int total_pages = 0;
			total_pages = _body.ParametrosReportePagos.Count();

			LoggerService.LogInfo("Se iniciará  la escritura en el reporte de pagos v33 total: " + total_pages);
			// Sorts newest first by Comprobante.Fecha and stores the sorted list back in _body.
			// OrderByDescending is stable, so records with equal dates keep their incoming order.
			// Records of one UUID stay together only if they are adjacent in that order after the
			// sort.
			this._body.ParametrosReportePagos = _body.ParametrosReportePagos.OrderByDescending(x => x.Comprobante.Fecha).ToList();
			foreach (var ParametrosReportePago in _body.ParametrosReportePagos)
			{
				// Column goes back to 1 for each record, while row keeps growing across the loop.
				col = 1;
				if (uuid_ant != ParametrosReportePago.Comprobante.UUID)
				{
					uuid_ant = ParametrosReportePago.Comprobante.UUID;
					// noComprobante counts receipts, not rows: three related documents of one UUID share
					// the same value in column 2, while counter in column 1 goes up by one on
					// every row.
					noComprobante++;
					// Toggles the band color at each new UUID. If the previous receipt used the
					// first color, this one gets the second. Any other current value, including
					// the initial default, gives the first color.
					if (this.BGcOLOR == Color.FromArgb(192, 211, 255))
					{
						BGcOLOR = Color.FromArgb(255, 237, 215);
					}
					else
					{
						BGcOLOR = Color.FromArgb(192, 211, 255);
					}
				}
				// Fills the whole row with the current band color before any cell is written. The
				// two counter cells and the status cell below then get their own background on top
				// of it.
				BGColor(row, ParametrosReportePago.Comprobante.Status, ParametrosReportePago.Comprobante.TipoComprobante);
				// Columns 1 and 2 use the dark header color with white text, which sets the
				// numbering apart from the banded data.
				_workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, counter.ToString(), Color.White, RGB_COLOR_HEADER);
				col++;
				_workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, noComprobante.ToString(), Color.White, RGB_COLOR_HEADER);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.UUID);
				col++;
				_workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(ParametrosReportePago.Comprobante.Fecha));
				col++;
				// When TimbreFiscal is missing, the ?. chain hands null to
				// dateFormatMXNullToDateTime instead of throwing at this point.
				_workbookManager.setCellValueBorder(row, col, DatetimeUtils.dateFormatMXNullToDateTime(ParametrosReportePago.Comprobante?.TimbreFiscal?.FechaTimbrado));
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Movimiento);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Version);
				col++;
				// Receptor and Emisor may be absent. The ?. operator passes null to the cell
				// writer for their RFC and name, rather than throwing.
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Receptor?.RFC);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Receptor?.Nombre);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Emisor?.RFC);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Emisor?.Nombre);
				col++;

				// Regimen fiscal, comprobante type, payment method, payment form, currency and
				// object of tax go through CFDIUtil converters before being written. The sheet
				// shows the converted value, not the stored one.
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertRegimenFiscalUtil(ParametrosReportePago.Comprobante.Emisor?.RegimenFiscal));
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.PacCertificador);
				col++;
				// The status cell gets black text on a background that
				// XColorExcelPackageUtils.BGColorStatus chooses from the status value. This is set
				// on top of the row band for this one cell.
				_workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, ParametrosReportePago.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(ParametrosReportePago.Comprobante.Status, true));
				col++;
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertTipoComprobante(ParametrosReportePago.Comprobante.TipoComprobante));
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Serie);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Folio);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.LugarExpedicion);
				col++;
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMetodoPago(ParametrosReportePago.Comprobante.MetodoPago));
				col++;
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(ParametrosReportePago.Comprobante.FormaPago));
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.CondicionesPago);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.TipoCambio);
				col++;
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(ParametrosReportePago.Comprobante.Moneda));
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Receptor?.UsoCFDI);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Comprobante.Descripcion);
				col++;
				// The eleven Totales values are read through ?., so a record without Pago or
				// Totales writes null into these number cells instead of failing.
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalRetencionesIVA);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalRetencionesISR);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalRetencionesIEPS);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalTrasladosBaseIVA16);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalTrasladosImpuestoIVA16);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalTrasladosBaseIVA8);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalTrasladosImpuestoIVA8);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalTrasladosBaseIVA0);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalTrasladosImpuestoIVA0);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.TotalTrasladosBaseIVAExento);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago?.Totales?.MontoTotalPagos);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Comprobante.SubTotal);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Comprobante.Descuento);
				col++;
				// Comprobante.Total goes under the column headed Importe.
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Comprobante.Total);
				col++;
				// These are the payment fields written under Fecha de Pago through Sello de Pago.
				// Each read goes through ?. on both the record and Pago.
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.FechaPago);
				col++;
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertFormaPagoUtil(ParametrosReportePago?.Pago?.FormaPago));
				col++;
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertMoneda(ParametrosReportePago?.Pago?.Moneda));
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.TipoCambio);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago?.Pago?.Monto);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.NumeroOperacion);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.RFCEmisorCuentaOrdinaria);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.NombreBancoOrdinarioExterior);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.CuentaOrdenante);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.RFCEmisorCuentaBeneficiaria);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.CuentaBeneficiaria);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.TipoCadenaPago);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.CertificadoPago);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.CadenaPago);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.SelloPago);
				col++;

				// These are the twelve related-document cells, filling columns 55 to 66 under the
				// headers that start with Doc.Rel.
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.IdDocumento);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.Serie);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.Folio);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago?.Pago?.DocumentoRelacionado?.EquivalenciaDR);
				col++;
				_workbookManager.setCellValueBorder(row, col, CFDIUtil.convertObjetoImpuestoUtil(ParametrosReportePago?.Pago?.DocumentoRelacionado?.ObjetoImpDR));
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.Moneda);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.TipoCambio);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.MetodoPago);
				col++;
				_workbookManager.setCellValueBorder(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.NumeroParcialidad);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.ImporteSaldoAnterior);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.ImportePagado);
				col++;
				_workbookManager.setCellValueBorderNumber(row, col, ParametrosReportePago.Pago.DocumentoRelacionado.ImporteSaldoInsoluto);
				col++;
				// Row and counter advance together, so counter always equals row minus 1, which is
				// the 1-based position of the record in the sorted list.
				row++;
				counter++;
			}
			if (page > 50)
			{
				LoggerService.LogInfo("total: " + total + " - " + total_pages);
				page = 0;
			}
			page++;
			total++;
			LoggerService.LogInfo("Se termino de generar el reporte de pagos de la versión 4.0");
		}

		/// <summary>
		/// Sets a solid fill across the entire worksheet row in the current BGcOLOR. The band color
		/// has to be chosen before this call, which is why createBody updates BGcOLOR first.
		/// </summary>
		public void BGColor (int row, string status, string tipo)
		{
			_workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
			_workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(this.BGcOLOR);
		}

		/// <summary>
		/// Saves through the workbook manager; a failed save is logged and rethrown, and the same
		/// instance is returned on success so calls can be chained.
		/// </summary>
		public IReporter save (string path)
		{
			try
			{
				// The log line comes after the save, so it is written only when save returns
				// without throwing.
				_workbookManager.save(path);
				LoggerService.LogInfo("Guardando el reporte: " + path);
			}
			catch (Exception ex)
			{
				LoggerService.LogError("Error en guardar el reporte Pagos Versión 4.0 | " + ex.Message, TipoLog.LOG_INFO);
				throw;
			}
			return this;
		}

		/// <summary>
		/// Disposes the workbook manager, then waits for pending finalizers and forces a collection
		/// of generations 0 through 2. Memory the workbook held is reclaimed right away instead of
		/// at the next automatic collection. No other method of this instance should be called
		/// afterwards, since each one goes through the disposed manager.
		/// </summary>
		public void Dispose ()
		{
			_workbookManager.Dispose();
			GC.WaitForPendingFinalizers();
			GC.Collect(2);
		}
	}
}
