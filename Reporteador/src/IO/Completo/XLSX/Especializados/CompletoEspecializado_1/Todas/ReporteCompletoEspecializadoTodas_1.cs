/*
 * Builds an Excel worksheet of CFDI comprobantes across versions, one row per comprobante sorted
 * by issue date, through an injected IReporteadorEPPlus workbook manager. The caller runs create,
 * which styles row 1, writes the data rows from row 2 downward and then writes the column headings
 * into row 1. The caller then calls save to write the file and Dispose to release it. Row writing
 * advances the shared fila field and feeds each row's subtotal, discount and total into an
 * OperacionesFinal accumulator. Private helpers can place status-based totals and global sums on
 * the sheet by reading those same fields.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_1.Todas
{
    /// <summary>
    /// Implements IReporteCompleto. An instance is meant for one report: fila, the running totals
    /// and the OperacionesFinal accumulator are set only at construction and are never reset, so a
    /// second create call would append below the first data set.
    /// </summary>
    public class ReporteCompletoEspecializadoTodas_1 : IReporteCompleto
    {

        /// <summary>
        /// Owns the workbook and worksheet; every cell write and style change goes through it, and
        /// Dispose releases it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        public List<string> _headers { get; }
        /// <summary>
        /// Holds the comprobantes to print. create assigns it, and createBody replaces it with a
        /// date-sorted copy.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;

        /// <summary>
        /// Running sums in each comprobante's own currency, filled by totales; _totalFinal is
        /// recomputed from the other three after every call.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;

        /// <summary>
        /// Same breakdown as the fields above, but filled by totalesPesos, which is called with
        /// amounts already converted to pesos.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;

        /// <summary>
        /// Accumulates subtotal, discount and total for each row written in createBody; the
        /// importeGlobal helpers read its global properties.
        /// </summary>
        private OperacionesFinal _operacionesFinal;

        /// <summary>
        /// Next worksheet row to write. It starts at 2 because row 1 holds the headings, and
        /// createBody increments it once per comprobante.
        /// </summary>
        private int fila = 2;

        /// <summary>
        /// Fill colour applied to the whole of row 1 in create.
        /// </summary>
        private readonly System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);

        private bool _isLeyendasFiscal = false;

        public ReporteCompletoEspecializadoTodas_1(IReporteadorEPPlus workBookManager = null)
        {
            // With no manager supplied, a new ExcelPackageManager is used, so tests can inject
            // their own IReporteadorEPPlus.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }

        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any exception from here on is logged and then rethrown to the caller.
            try {
                // Keeps the builder's list reference. createBody later swaps it for a new sorted
                // list, so the caller's list keeps its own order.
                _body = body.ParametrosReporteCompleto;
                // The workbook must be initialised before any getWorksheet call below, because all
                // the row 1 styling targets the sheet it creates.
                _workbookManager.init("Reporte completo de todas las versiones");
                LoggerService.LogInfo($"Iniciando el reporte completo de todas las versiones", TipoLog.LOG_INFO);
                // Styles the whole of row 1 (solid dark fill, white 12-point font) before any
                // heading text exists, so the headings written later pick up this row style.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // Data rows go first, starting at row 2 from fila, and the headings go afterwards
                // into row 1, so the two writes never share a row.
                createBody();
                creteHeaders();
            } catch (Exception e) {
                LoggerService.LogError($"Error en el reporte completo de todas las versiones | " + e.Message);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the headings left to right. Each format call sets the width and alignment for
        /// column c, and setCellValueHeader writes the heading there and returns the column used by
        /// the next pair. The first rfc/nombre pair sits above the receptor columns and the second
        /// above the emisor columns, matching createBody's order.
        /// </summary>
        private void creteHeaders()
        {
           
            var c = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 45, ExcelHorizontalAlignment.Left);
            c = _workbookManager.setCellValueHeader(c, "uuid");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 35, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "fecha");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 35, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "fechaCertificacion");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 25, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "version");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 35, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 25, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "rfc");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 45, ExcelHorizontalAlignment.Left);
            c = _workbookManager.setCellValueHeader(c, "nombre");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 25, ExcelHorizontalAlignment.Center);
            
            c = _workbookManager.setCellValueHeader(c, "rfc");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 45, ExcelHorizontalAlignment.Left);
            c = _workbookManager.setCellValueHeader(c, "nombre");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 45, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "regimenFiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 25, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 20, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "status");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 20, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "tipo");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 20, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "tipoComprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 15, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 20, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 25, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "lugarExpedicion");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 40, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "metodoPago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 35, ExcelHorizontalAlignment.Center);

            c = _workbookManager.setCellValueHeader(c, "formaPago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 30, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "condicionesDePago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 25, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "tipoCambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(c, 20, ExcelHorizontalAlignment.Center);
            c = _workbookManager.setCellValueHeader(c, "moneda");
            // From moneda onward the format call also applies a number format, so the
            // right-aligned amount columns that follow display as numbers.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(c, 25, ExcelHorizontalAlignment.Right);

            #region encabezados 
            c = _workbookManager.setCellValueHeader(c, "subTotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(c, 30, ExcelHorizontalAlignment.Right);
            c = _workbookManager.setCellValueHeader(c, "totalImpuestosRetenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(c, 30, ExcelHorizontalAlignment.Right);
            c = _workbookManager.setCellValueHeader(c, "totalImpuestosTrasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(c, 25, ExcelHorizontalAlignment.Right);
            c = _workbookManager.setCellValueHeader(c, "descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(c, 25, ExcelHorizontalAlignment.Right);
            c = _workbookManager.setCellValueHeader(c, "total");
            #endregion
        }

        /// <summary>
        /// Writes one bordered row per comprobante into consecutive rows from fila, in a column
        /// order that must stay aligned with creteHeaders: identity and dates, the receptor pair
        /// then the emisor pair, fiscal descriptors, payment data, currency, and finally five
        /// amounts. Text values are converted to readable descriptions through CFDIUtil before
        /// writing.
        /// </summary>
        private void createBody()
        {
            // c resets to 1 for every row. i drives the progress log, cuentaTotal counts rows
            // written so far, and f counts rows locally.
            var c = 1;
            var f = 1;
            var i = 0;
            var cuentaTotal = 0;
            var numeroTotal = 0;
            numeroTotal = _body.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte completo de todas las versiones total: {numeroTotal.ToString()}", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte completo de todas las versiones total: {numeroTotal.ToString()}", TipoLog.LOG_INFO);
            // OrderBy is a stable sort, so comprobantes with the same Fecha keep their incoming
            // relative order.
            _body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();
            foreach (var item in _body) {
                double subtotalPesos = 0;
                double descuentoPesos = 0;
                double importePesos = 0;

                // Each of the three amounts goes through the same peso conversion, using the
                // comprobante's UUID, currency and exchange rate.
                subtotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Descuento);
                importePesos = OperacionMonedaPesos.convertirSubTotalPesos(item?.Comprobante?.UUID, item?.Comprobante?.Moneda, item?.Comprobante?.TipoCambio, item.Comprobante.Total);
                // The certification timestamp includes milliseconds and the UTC offset. The
                // Replace turns every hyphen into a space, including the sign of a negative
                // offset, so an offset of -06:00 appears as " 06:00".
                string ffeechaCertificacion = item.Comprobante.TimbreFiscal.FechaTimbrado.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
                ffeechaCertificacion = ffeechaCertificacion.Replace("-", " ");
                c = 1;

                // The row fill is chosen from status and type before any cell in the row is
                // written.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.UUID);
                c++;
                // The issue date is formatted with spaces between year, month and day, the same
                // separator the certification date ends up with after the Replace.
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Fecha.ToString("yyyy MM dd HH:mm:ss"));
                c++;
                _workbookManager.setCellValueBorder(fila, c, ffeechaCertificacion);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Version);
                c++;
                // The movement value is shown in its plural wording.
                _workbookManager.setCellValueBorder(fila, c, MovimientoUtil.parseMovimientoToPlural(item.Comprobante?.Movimiento));
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Receptor?.RFC);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Receptor?.Nombre);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Emisor?.RFC);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Emisor?.Nombre);
                c++;
                // The emisor's regime code is written as its description, not as the raw code.
                _workbookManager.setCellValueBorder(fila, c, CFDIUtil.convertRegimenFiscalDescripcionUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.PacCertificador);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Status);
                c++;
                // The same uppercased type description fills two adjacent columns, which sit under
                // the "tipo" and "tipoComprobante" headings.
                _workbookManager.setCellValueBorder(fila, c, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante).ToUpper());
                c++;
                _workbookManager.setCellValueBorder(fila, c, CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante).ToUpper());
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Serie);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.Folio);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.LugarExpedicion);
                c++;
                _workbookManager.setCellValueBorder(fila, c, CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                c++;
                _workbookManager.setCellValueBorder(fila, c, CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                c++;
                _workbookManager.setCellValueBorder(fila, c, item?.Comprobante?.CondicionesPago);
                c++;
                // The exchange rate is written as it comes from the comprobante, with no
                // conversion.
                _workbookManager.setCellValueBorder(fila, c, item?.Comprobante.TipoCambio);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item?.Comprobante?.Moneda);
                c++;

                #region setCountImporte - cantidades
                // Amounts are written in the comprobante's own currency. Subtotal, discount and
                // total are also added to _operacionesFinal; the withheld and transferred tax
                // totals are only written.
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante.SubTotal);
                c++;
                _operacionesFinal.addSubtotal(item.Comprobante.SubTotal);
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante.TotalRetenidos);
                c++;
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante.TotalTrasladado);
                c++;
                // The discount is read through ComprobanteModell, and each step of that path is
                // null-conditional.
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante?.ComprobanteModell?.Descuento);
                c++;
                _operacionesFinal.addDescuento(item.Comprobante?.ComprobanteModell?.Descuento);
                _workbookManager.setCellValueBorder(fila, c, item.Comprobante.Total);
                c++;
                _operacionesFinal.addImporteTotal(item.Comprobante.Total);
                #endregion

                // fila is a field, so the next comprobante, or any later writer on the sheet,
                // continues from here.
                fila++;
                f++;

                // The check comes before i is incremented, so the first progress log fires on the
                // 52nd row, and later ones every 51 rows, because i restarts at 0 and is raised to
                // 1 straight away.
                if (i > 50) {
                    LoggerService.LogInfo($"total: {cuentaTotal.ToString()} - {numeroTotal.ToString()}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"total: {cuentaTotal.ToString()} - {numeroTotal.ToString()}", TipoLog.LOG_INFO);
                    i = 0;
                }
                i++;
                cuentaTotal++;
            }
            LoggerService.LogInfo($"Se termino de generar el reporte completo  de todas las versiones", TipoLog.LOG_INFO);
            LoggerService.LogInfo($"Se termino de generar el reporte completo de todas las versiones", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// status is lowercased, so its comparisons ignore case, but tipoComprobante must match
        /// "I", "E" or "N" exactly. A null status throws at ToLower. Cancelled amounts are summed
        /// whatever their type, and any other status adds nothing, but the final total is still
        /// recomputed. Example: income 100, expense 30 and payroll 20, all vigente, give a final
        /// total of 50; cancelled amounts never enter it.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "") {
                if (tipoComprobante == "I") _totalIngresos += importe;
                if (tipoComprobante == "E") _totalEgresos += importe;
                if (tipoComprobante == "N") _totalNominas += importe;
            } else if (status == "cancelado") {
                _totalCancelados += importe;
            }
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }

        /// <summary>
        /// Same rules as totales, applied to the peso fields; the importe passed in is expected to
        /// be already in pesos.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "") {
                if (tipoComprobante == "I") _totalPesosIngresos += importe;
                if (tipoComprobante == "E") _totalPesosEgresos += importe;
                if (tipoComprobante == "N") _totalPesosNominas += importe;
            } else if (status == "cancelado") {
                _totalPesosCancelados += importe;
            }
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;
        }

        /// <summary>
        /// Places the summary block four rows below the given row. Labels go in column 3 with
        /// values in column 4, and the peso labels go in column 6 with values in column 7. There
        /// are five rows (income, expense, payroll, cancelled, final), and the final row uses its
        /// own fill colour.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            filaa = filaa + 4;
            int column = 3;
            int column2 = 6;
            Color bgColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column, "TOTAL INGRESOS :", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalIngresos, Color.Black, bgColor);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column2, "TOTAL INGRESOS PESOS :", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, column2 + 1, _totalPesosIngresos, Color.Black, bgColor);
            filaa++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column, "TOTAL EGRESOS :", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalEgresos, Color.Black, bgColor);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column2, "TOTAL EGRESOS PESOS:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, column2 + 1, _totalPesosEgresos, Color.Black, bgColor);
            filaa++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column, "TOTAL NOMINAS :", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalNominas, Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column2, "TOTAL NOMINAS PESOS:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, column2 + 1, _totalNominas, Color.Black, bgColor);
            filaa++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column, "TOTAL CANCELADOS :", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalCancelados, Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column2, "TOTAL CANCELADOS PESOS:", Color.Black, bgColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, column2 + 1, _totalPesosCancelados, Color.Black, bgColor);
            filaa++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(filaa, column2, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, column2 + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));
            filaa++;
        }

        /// <summary>
        /// Solid-fills the whole given row with the colour XColorExcelPackageUtils picks for this
        /// status and type. Cells written afterwards sit on that fill.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var c = Utils.XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(c);
        }

        /// <summary>
        /// A save failure is logged and then rethrown; on success this is returned.
        /// </summary>
        public IReporter save(string path)
        {
            try {
                _workbookManager.save(path);
                // The info message is logged only after the manager's save returns, so a failed
                // save produces just the error entry.
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_INFO);
            } catch (Exception e) {
                LoggerService.LogError($"Error en guardar el reporte Completo de todas las versiones | " + e.Message);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the six global amounts into one row: subtotal, discount and total in columns 32
        /// to 34, and their peso counterparts in columns 37 to 39, each as white text on black.
        /// </summary>
        private void importeGlobal(int fila)
        {
            importeGlobalSubTotal(fila);
            importeGlobalDescuento(fila);
            importeGlobalImporte(fila);

            importeGlobalSubTotalPesos(fila);
            importeGlobalDescuentoPesos(fila);
            importeGlobalImportePesos(fila);
        }

        private void importeGlobalSubTotal(int filaa)
        {
            var c = Color.FromArgb(226, 219, 218);
            // Reads the subtotal that createBody accumulated row by row through addSubtotal.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
        }

        private void importeGlobalDescuento(int filaa)
        {
            var c = Color.FromArgb(226, 219, 218);
            // Reads the discount accumulated through addDescuento.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
        }

        private void importeGlobalImporte(int filaa)
        {
            var c = Color.FromArgb(226, 219, 218);
            // Reads the total accumulated through addImporteTotal.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
        }

        private void importeGlobalSubTotalPesos(int filaa)
        {
            var c = Color.FromArgb(226, 219, 218);
            // Reads the peso subtotal straight from _operacionesFinal, so it holds whatever that
            // object has accumulated under that property.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }

        private void importeGlobalDescuentoPesos(int filaa)
        {
            var c = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
        }

        private void importeGlobalImportePesos(int filaa)
        {
            var c = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Expects create to have run first: ToList on a null _body throws ArgumentNullException.
        /// After the row data is dropped and the workbook manager is disposed, it waits for pending
        /// finalizers and forces a generation-2 collection.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            // The workbook manager is disposed here, so save must already have been called;
            // nothing can be written or saved after this.
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
