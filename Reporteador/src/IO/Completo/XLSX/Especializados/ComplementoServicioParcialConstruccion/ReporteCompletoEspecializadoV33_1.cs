/*
 * Writes a spreadsheet report of CFDI 3.3 vouchers through an IReporteadorEPPlus workbook wrapper
 * built on EPPlus. create takes the voucher list and styles row 1. It writes one bordered,
 * row-colored line per voucher in date order starting at row 2, then writes the 27 header labels
 * and column formats. save writes the workbook to a path, and Dispose releases it. The row cursor
 * fila, the OperacionesFinal accumulator and the double total fields are instance state shared by
 * the writing and summary methods, and no method resets them. Errors in create and save are logged
 * and rethrown.
 */
using Common.Loggin;
using Common.src.Enum;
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

namespace Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion
{
    /// <summary>
    /// Because create and save return this as an IReporter, calls can be chained, for example
    /// create(builder).save(path).
    /// </summary>
    public class ReporteCompletoEspecializadoV33_1 : IReporteCompleto
    {
        /// <summary>
        /// Workbook wrapper used for every cell write and worksheet access; this class owns it and
        /// disposes it in Dispose.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Voucher entries taken from the builder in create; createBody replaces the reference with
        /// a date-sorted copy.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// Running accumulator of subtotal, discount and total, fed row by row in createBody and
        /// read by the importeGlobal helpers. It is created only in the constructor, so its sums
        /// keep growing if create runs again on the same instance.
        /// </summary>
        private OperacionesFinal _operacionesFinal;
        public List<string> _headers { get; }
        /// <summary>
        /// Sums by status and voucher type, fed by totales; _totalFinal is derived from the other
        /// sums rather than accumulated.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;
        //TOTALES EN PESOS
        private double _totalPesosIngresos = 0;
        /// <summary>
        /// Peso counterparts of the totals above, fed by totalesPesos and shown in the second label
        /// and amount pair of importesTotalesFinal.
        /// </summary>
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;
        /// <summary>
        /// Next worksheet row for voucher data; it starts at 2 because row 1 holds the headers.
        /// createBody advances it once per voucher and nothing resets it.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Dark gray fill applied to the header row in create.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// Constructor de la clase ReporteCompletoEspecializadoV33_1 que se encarga de crear el reporte de completo en su versión 3.3
        /// </summary>
        public ReporteCompletoEspecializadoV33_1(IReporteadorEPPlus workBookManager = null)
        {
            // A caller can pass its own wrapper; with null, a new ExcelPackageManager is built.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();


        }
        /// <summary>
        /// Fills the worksheet in memory but never calls save, so nothing is written to a path
        /// until save runs.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Only the reference is taken here; the later sort builds a new list, so the
                // builder's list keeps its own order.
                _body = body.ParametrosReporteCompleto;
                _workbookManager.init("Reporte completo Versión 3.3");
                LoggerService.LogInfo("Iniciando el reporte completo Versión 3.3");
                // EPPlus needs a fill pattern before a background color can be set, so PatternType
                // is assigned first; the whole of row 1 then gets the dark fill and a white
                // 12-point font.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // Rows are written before the labels; they do not overlap because data starts at
                // fila 2, leaving row 1 for the labels written by creteHeaders.
                createBody();

                creteHeaders();
            } catch (Exception e)
            {
                // throw; rethrows the same exception with its stack trace after logging, so the
                // caller still sees the failure.
                LoggerService.LogError("Error en el reporte completo Versión 3.3 | " + e.Message);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Crear las columnas en base a los metodos de Reporteador 
        /// </summary>
        private void creteHeaders()
        {
            // Labels match the data only by position, so a new column must be inserted at the same
            // place in createBody. Each format call targets the current col, and
            // setCellValueHeader returns the column for the next pair, so each format applies to
            // the column whose label follows it.
            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "uuid");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "fecha");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "fechaCertificacion");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "version");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            // The first rfc/nombre pair lines up with the receiver values in createBody and the
            // second pair with the issuer values.
            col = _workbookManager.setCellValueHeader(col, "rfc");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "nombre");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "rfc");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "nombre");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "regimenFiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "status");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "tipo");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "tipoComprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 15, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "lugarExpedicion");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 40, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "metodoPago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "formaPago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "condicionesDePago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "tipoCambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "moneda");
            // From here on the AndFormatNumber variant is used, so number formatting covers the
            // columns labeled subTotal through total.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "subTotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "totalImpuestosRetenidos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 30, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "totalImpuestosTrasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "total");
        }

        /// <summary>
        /// Escribir en el reporte los datos de los comprobantes
        /// utilizando el metodo _workbookManager.setCellValueBorder
        /// </summary>
        private void createBody()
        {
            int startRenglon = 1;
            int start = 1;
            // logs counts rows since the last progress message; logsFile counts rows finished so
            // far.
            int logs = 0;
            int logsFile = 0;
            int total = 0; //Muestra el total de registros en el reporte

            total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + total.ToString());
            // Each message is sent twice, once through the default LogInfo overload and once
            // tagged TipoLog.LOG_INFO.
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + total.ToString(), TipoLog.LOG_INFO);
            // OrderBy is stable, so vouchers with an equal Fecha keep their input order; ToList
            // materializes the list that is both iterated and kept in _body.
            _body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();

            foreach (var data in _body)
            {
                double subTotal = 0;
                double descuento = 0;
                double total2 = 0;


                subTotal = OperacionMonedaPesos.convertirSubTotalPesos(data?.Comprobante?.UUID, data?.Comprobante?.Moneda, data?.Comprobante?.TipoCambio, data.Comprobante.SubTotal);
                descuento = OperacionMonedaPesos.convertirSubTotalPesos(data?.Comprobante?.UUID, data?.Comprobante?.Moneda, data?.Comprobante?.TipoCambio, data.Comprobante.Descuento);
                total2 = OperacionMonedaPesos.convertirSubTotalPesos(data?.Comprobante?.UUID, data?.Comprobante?.Moneda, data?.Comprobante?.TipoCambio, data.Comprobante.Total);

                // Comprobante and TimbreFiscal are dereferenced directly, so every entry needs
                // both set; otherwise the exception reaches create, which logs and rethrows it.
                var fechaTimbrado = data.Comprobante.TimbreFiscal.FechaTimbrado.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
                // Replace acts on every hyphen. The date separators and the sign of a negative
                // offset from zzz both become spaces, while the literal T, the milliseconds and
                // the offset digits remain.
                fechaTimbrado = fechaTimbrado.Replace("-", " ");

                // start is the column cursor; resetting it to 1 aligns each row with the first
                // label, and the start++ after every write puts cells in consecutive columns.
                start = 1;
                // The fill covers the whole row and is set before its cells are written, with the
                // color chosen from the voucher's status and type.
                BGColor(fila, data.Comprobante?.Status, data.Comprobante?.TipoComprobante);
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.UUID); start++;
                // The issue date uses spaces as separators and has no milliseconds or offset,
                // unlike the certification date in the next column.
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Fecha.ToString("yyyy MM dd HH:mm:ss")); start++;
                _workbookManager.setCellValueBorder(fila, start, fechaTimbrado); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Version); start++;
                _workbookManager.setCellValueBorder(fila, start, Common.src.Utilerias.MovimientoUtil.parseMovimientoToPlural(data.Comprobante?.Movimiento)); start++;
                // Receiver fields come first and issuer fields second, matching the two rfc/nombre
                // label pairs.
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Receptor?.RFC); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Receptor?.Nombre); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Emisor?.RFC); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Emisor?.Nombre); start++;
                _workbookManager.setCellValueBorder(fila, start, CFDIUtil.convertRegimenFiscalDescripcionUtil(data.Comprobante?.Emisor?.RegimenFiscal)); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.PacCertificador); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Status); start++;
                // The tipo and tipoComprobante columns both receive the same converted,
                // upper-cased voucher type.
                _workbookManager.setCellValueBorder(fila, start, CFDIUtil.convertTipoComprobante(data?.Comprobante?.TipoComprobante).ToUpper()); start++;
                _workbookManager.setCellValueBorder(fila, start, CFDIUtil.convertTipoComprobante(data?.Comprobante?.TipoComprobante).ToUpper()); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Serie); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.Folio); start++;
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.LugarExpedicion); start++;
                _workbookManager.setCellValueBorder(fila, start, CFDIUtil.convertMetodoPago(data?.Comprobante?.MetodoPago)); start++;
                _workbookManager.setCellValueBorder(fila, start, CFDIUtil.convertFormaPagoUtil(data?.Comprobante?.FormaPago)); start++;
                _workbookManager.setCellValueBorder(fila, start, data?.Comprobante?.CondicionesPago); start++;
                _workbookManager.setCellValueBorder(fila, start, data?.Comprobante.TipoCambio); start++;
                _workbookManager.setCellValueBorder(fila, start, data?.Comprobante?.Moneda); start++;

                // Amounts are written in the voucher's own currency, and each one is also passed
                // to _operacionesFinal so the accumulator gets the same values shown in these
                // columns.
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante.SubTotal); start++;
                _operacionesFinal.addSubtotal(data.Comprobante.SubTotal);

                _workbookManager.setCellValueBorder(fila, start, data.Comprobante.TotalRetenidos); start++;

                _workbookManager.setCellValueBorder(fila, start, data.Comprobante.TotalTrasladado); start++;

                // The discount is read from ComprobanteModell, and it is null when
                // ComprobanteModell is absent; that same possibly null value goes to addDescuento.
                _workbookManager.setCellValueBorder(fila, start, data.Comprobante?.ComprobanteModell?.Descuento); start++;
                _operacionesFinal.addDescuento(data.Comprobante?.ComprobanteModell?.Descuento);


                _workbookManager.setCellValueBorder(fila, start, data.Comprobante.Total); start++;
                _operacionesFinal.addImporteTotal(data.Comprobante.Total);
                // fila moves to the next sheet row only after all 27 cells of this voucher are
                // written.
                fila++;
                startRenglon++;
                // The check runs before logs++. The first progress message appears while the 52nd
                // row is processed and reports 51 finished rows against the voucher count, for
                // example "total: 51 - 200". After that it repeats every 51 rows.
                if (logs > 50)
                {
                    LoggerService.LogInfo("total: " + logsFile.ToString() + " - " + total.ToString());
                    LoggerService.LogInfo("total: " + logsFile.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    logs = 0;
                }
                logs++;
                logsFile++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3");
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3", TipoLog.LOG_INFO);


        }

        /// <summary>
        /// Proceso para la suma de los importes en td los comprobantes
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            // ToLower makes status matching case-insensitive, and it throws if status is null;
            // tipoComprobante must match "I", "E" or "N" exactly.
            status = status.ToLower();
            // vigente, sin_estatus and an empty status count as active; an active voucher of any
            // type other than I, E or N adds nothing.
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalEgresos += importe;
                }

                if (tipoComprobante == "N")
                {
                    _totalNominas += importe;
                }
            }
            // Cancelled amounts are summed whatever their type; any other status adds nothing
            // anywhere.
            if (status == "cancelado")
            {
                _totalCancelados += importe;

            }


            // Recomputed from the running sums on every call, and cancellations never enter it.
            // For example, active I 100, E 30 and N 20 plus a cancelled 50 give _totalFinal 50 and
            // _totalCancelados 50.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;

        }
        /// <summary>
        /// Proceso para la suma de los importes en td los comprobantes en pesos
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            // Same matching rules as totales, applied to the peso fields.
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                {
                    _totalPesosIngresos += importe;

                }
                if (tipoComprobante == "E")
                {
                    _totalPesosEgresos += importe;

                }

                if (tipoComprobante == "N")
                {
                    _totalPesosNominas += importe;
                }

            }

            if (status == "cancelado")
            {
                _totalPesosCancelados += importe;

            }
            // Same derivation as _totalFinal; pesos I 1000, E 200 and N 300 give 500.
            _totalPesosFinal = _totalPesosIngresos - _totalPesosEgresos - _totalPesosNominas;


        }


        /// <summary>
        /// Muestra los importes totales de todos los comprobantes 
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            // This local fila shadows the field, so the summary block leaves the report's row
            // cursor unchanged. The block starts four rows below filaa: filaa 10 puts the labels
            // on rows 14 to 18.
            int fila = filaa + 4;
            // Column 3 holds each label and column 4 its amount; columns 6 and 7 hold the peso
            // label and amount on the same row.
            int start = 3;
            int start2 = 6;

            // Light gray fill shared by the first four summary rows.
            Color RGB_COLOR_TOTAL = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start, "TOTAL INGRESOS :", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start + 1, _totalIngresos, Color.Black, RGB_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start2, "TOTAL INGRESOS PESOS :", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start2 + 1, _totalPesosIngresos, Color.Black, RGB_COLOR_TOTAL);
            fila++;



            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start, "TOTAL EGRESOS :", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start + 1, _totalEgresos, Color.Black, RGB_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start2, "TOTAL EGRESOS PESOS:", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start2 + 1, _totalPesosEgresos, Color.Black, RGB_COLOR_TOTAL);

            fila++;


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start, "TOTAL NOMINAS :", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start + 1, _totalNominas, Color.Black, RGB_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start2, "TOTAL NOMINAS PESOS:", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start2 + 1, _totalNominas, Color.Black, RGB_COLOR_TOTAL);

            fila++;


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start, "TOTAL CANCELADOS :", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start + 1, _totalCancelados, Color.Black, RGB_COLOR_TOTAL);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start2, "TOTAL CANCELADOS PESOS:", Color.Black, RGB_COLOR_TOTAL);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start2 + 1, _totalPesosCancelados, Color.Black, RGB_COLOR_TOTAL);
            fila++;



            // The final row uses a purple fill to set it apart from the gray rows above.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start + 1, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, start2, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, start2 + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226));
            // Only the local counter advances here; the field fila keeps its value.
            fila++;
        }

        /// <summary>
        /// Muestra el color mediante el estatus o tipo comprobante en el reporte utilizando el metodo BGColorStatusOrTipoReport
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // The color is looked up by status and voucher type, and the fill is applied to the
            // entire sheet row, not only the written cells.
            var rgbColor = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            // The solid pattern is set before the color, as for row 1 in create.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(rgbColor);
        }


        /// <summary>
        /// Saving needs the workbook filled by create; the same instance is returned for chaining.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // Save errors are logged and then passed on to the caller, so a file that was not
                // written does not go unnoticed.
                _workbookManager.save(path);
                // This message is reached only when _workbookManager.save returns without
                // throwing.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            } catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 3.3 | " + e.Message);
                throw;

            }
            return this;
        }
        /// <summary>
        /// Muestra los importes totales de todos los comprobantes
        /// </summary>
        private void importeGlobal(int fila)
        {
            // All six values go on the same row filaa at fixed columns: 32 to 34 for the
            // voucher-currency sums and 37 to 39 for the peso sums, each in white on black with
            // number formatting.
            importeGlobalSubTotal(fila);
            importeGlobalDescuento(fila);
            importeGlobalImporte(fila);
            importeGlobalSubTotalPesos(fila);
            importeGlobalDescuentoPesos(fila);
            importeGlobalImportePesos(fila);


        }
        /// <summary>
        /// Muestra el subtotal total de todos los comprobantes
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            Color RGB_COLOR_TOTAL = Color.FromArgb(226, 219, 218);
            // Column 32 receives SubtotalGlobal, the sum of the subtotals passed to addSubtotal.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Muestra el descuento total de todos los comprobantes
        /// </summary>
        private void importeGlobalDescuento(int filaa)
        {
            Color RGB_COLOR_TOTAL = Color.FromArgb(226, 219, 218);
            // Column 33 receives DescuentoGlobal, fed by the possibly null discounts passed to
            // addDescuento.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);

        }
        /// <summary>
        /// Muestra el importe total de todos los comprobantes
        /// </summary>
        private void importeGlobalImporte(int filaa)
        {
            Color RGB_COLOR_TOTAL = Color.FromArgb(226, 219, 218);
            // Column 34 receives ImporteGlobal, fed by each voucher total.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);

        }
        /// <summary>
        /// Muestra el subtotal total de todos los comprobantes en pesos
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            Color RGB_COLOR_TOTAL = Color.FromArgb(226, 219, 218);
            // Peso sums are read from the accumulator as it stands at call time and placed from
            // column 37.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);

        }
        /// <summary>
        /// Muestra el descuento total de todos los comprobantes en pesos
        /// </summary>
        private void importeGlobalDescuentoPesos(int filaa)
        {
            Color RGB_COLOR_TOTAL = Color.FromArgb(226, 219, 218);
            // Column 38 receives DescuentoPesosGlobal.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);

        }
        /// <summary>
        /// Muestra el importe total de todos los comprobantes en pesos
        /// </summary>
        private void importeGlobalImportePesos(int filaa)
        {
            Color RGB_COLOR_TOTAL = Color.FromArgb(226, 219, 218);
            // Column 39 receives ImportePesosGlobal.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);

        }

        public void Dispose()
        {
            // _body is dereferenced here, so Dispose expects create to have assigned it; setting
            // it to null drops this instance's reference to the voucher list.
            _body.ToList().Clear();
            _body = null;
            // The wrapper belongs to this report, whether injected or built in the constructor, so
            // it is disposed here.
            _workbookManager.Dispose();
            // Waits for pending finalizers, then forces a full generation-2 collection so the
            // released workbook memory is reclaimed right away.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
