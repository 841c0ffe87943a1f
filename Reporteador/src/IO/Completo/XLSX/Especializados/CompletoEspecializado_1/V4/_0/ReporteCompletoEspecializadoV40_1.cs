/*
 * Writes a list of CFDI comprobantes into an Excel worksheet: one bordered row per comprobante,
 * ordered by Fecha, under a dark header row. create() takes ParametrosReporteCompleto from the
 * builder and initialises the sheet through the IReporteadorEPPlus manager. It then fills data
 * rows in createBody, starting from the fila field at row 2, and afterwards writes the 27 header
 * labels and column formats into row 1 in creteHeaders. While rows are written, each row's
 * subtotal, descuento and total are added to the shared OperacionesFinal instance, and the
 * importeGlobal methods place its accumulated values into one row. save(path) hands the workbook
 * to the manager, and Dispose drops the body list and disposes the manager, so the expected order
 * on a fresh instance is create, save, Dispose.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_1.V4._0
{
    /// <summary>
    /// An instance holds the current row and running totals, and nothing resets them between calls,
    /// so each instance builds a single report.
    /// </summary>
    public class ReporteCompletoEspecializadoV40_1 : IReporteCompleto
    {
        /// <summary>
        /// Every worksheet read and write goes through this manager. Callers can pass their own
        /// implementation; otherwise the constructor creates an ExcelPackageManager.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        public List<string> _headers { get; }
        /// <summary>
        /// Running totals per type of comprobante in the original currency, updated by totales.
        /// _totalFinal is recomputed on every call as ingresos minus egresos minus nominas.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;
        /// <summary>
        /// The same buckets for amounts already in pesos, updated by totalesPesos with the same
        /// classification rules.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;
        /// <summary>
        /// The next worksheet row createBody writes to. It starts at 2 because row 1 holds the
        /// headers, and it is only ever incremented, so after createBody it points one past the
        /// last data row.
        /// </summary>
        private int fila = 2;
        readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// The input list. createBody replaces it with a date-sorted copy, and Dispose sets it to
        /// null.
        /// </summary>
        List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// An accumulator fed by createBody one row at a time and read by the importeGlobal
        /// methods.
        /// </summary>
        OperacionesFinal _operacionesFinal;
        bool _isLeyendasFiscal = false;

        public ReporteCompletoEspecializadoV40_1(IReporteadorEPPlus workBookManager = null)
        {
            // A null argument falls back to a new ExcelPackageManager, so the parameterless
            // constructor needs no setup.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }

        /// <summary>
        /// Builds the whole sheet in memory; nothing reaches disk until save. On any exception the
        /// message is logged and the same exception is rethrown with its stack trace intact. It
        /// returns this so that save can be chained directly after it.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosReporteCompleto;
                // The manager is initialised with the sheet title before the first getWorksheet
                // call; the row styling and all cell writes below depend on this order.
                _workbookManager.init("Reporte completo Versión 4.0");
                LoggerService.LogInfo("Iniciando el reporte completo Versión 4.0");
                // Row 1 is given a solid fill in the header colour and a white 12-point font as a
                // row style, before any label is written into it by creteHeaders.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // Body rows (from row 2) are written before the header labels (row 1). The two
                // methods never write the same row, so swapping them would not change cell
                // contents.
                createBody();
                creteHeaders();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte completo Versión 4.0 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the 27 column labels into row 1, from column 1 rightwards. For each column it
        /// first sets width and horizontal alignment (plus a null number format for the five amount
        /// columns) on column headerIndex, then writes the label, whose return value becomes the
        /// next column index. The width call must therefore stay before the label call. This order
        /// must match the one-column-per-field write order in createBody, where receptor and emisor
        /// both appear under the labels rfc and nombre, receptor first.
        /// </summary>
        void creteHeaders()
        {
            int headerIndex = 1;

            //uuid
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "uuid");

            //fecha
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "fecha");

            //fechaCertificacion
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "fechaCertificacion");

            //version
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "version");

            //movimiento
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "movimiento");

            //rfc receptor
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "rfc");

            //nombre receptor
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "nombre");

            //rfc emisor
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "rfc");

            //nombre emisor
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "nombre");

            //regimenFiscal
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "regimenFiscal");

            //PACCertificador
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "PACCertificador");

            //status
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "status");

            //tipo
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "tipo");

            //tipoComprobante
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "tipoComprobante");

            //serie
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "serie");

            //folio
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "folio");

            //lugarExpedicion
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "lugarExpedicion");

            //metodoPago
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "metodoPago");

            //formaPago
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "formaPago");

            //condicionesDePago
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "condicionesDePago");

            //tipoCambio
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "tipoCambio");

            //Moneda
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(headerIndex, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "moneda");

            //subtotal
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "subTotal");

            //totalImpuestosRetenidos
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(headerIndex, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "totalImpuestosRetenidos");

            //totalImpuestoTrasladados
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(headerIndex, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "totalImpuestosTrasladados");

            //descuento
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "descuento");

            //total
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(headerIndex, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            headerIndex = _workbookManager.setCellValueHeader(headerIndex, "total");
        }
        /// <summary>
        /// Writes one row per entry of _body, starting at the field fila, and adds each row's
        /// amounts to _operacionesFinal. Every entry needs a non-null Comprobante and
        /// Comprobante.TimbreFiscal: the sort key, the amount reads and the certification date
        /// access them without null checks and would throw, and create then logs and rethrows. An
        /// empty list writes no rows and leaves fila at 2.
        /// </summary>
        void createBody()
        {
            int headerIndex = 1;
            int cellIndex = 1;
            // countLog counts rows between progress log entries. It is checked before it is
            // incremented, so the first entry is logged after 52 rows and each later one after 51,
            // because it resets to 0 and then goes up by one.
            int countLog = 0;
            // totalOriginal counts the rows already written and is logged next to the list size.
            // Because the log check runs before the increment, the first entry reads 51 when 52
            // rows are done.
            int totalOriginal = 0;
            int total = 0;
            total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo V40 total: " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo V40 total: " + total, TipoLog.LOG_INFO);


            // A stable sort by Fecha into a new list. The caller's list keeps its own order, and
            // comprobantes with equal Fecha stay in input order.
            _body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();
            foreach (var arrayCell in _body)
            {
                //precio en pesos

                double subTotalPesos = 0;
                double descuentoPesos = 0;
                double importePesos = 0;
                // SubTotal, Descuento and Total each go through the same pesos converter, using
                // this comprobante's UUID, Moneda and TipoCambio.
                subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(arrayCell?.Comprobante?.UUID, arrayCell?.Comprobante?.Moneda, arrayCell?.Comprobante?.TipoCambio, arrayCell.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(arrayCell?.Comprobante?.UUID, arrayCell?.Comprobante?.Moneda, arrayCell?.Comprobante?.TipoCambio, arrayCell.Comprobante.Descuento);
                importePesos = OperacionMonedaPesos.convertirSubTotalPesos(arrayCell?.Comprobante?.UUID, arrayCell?.Comprobante?.Moneda, arrayCell?.Comprobante?.TipoCambio, arrayCell.Comprobante.Total);

                //fechaCertificacion
                string timbradofecha = arrayCell.Comprobante.TimbreFiscal.FechaTimbrado.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
                // Replace turns every hyphen into a space, so the date parts become
                // space-separated like the fecha column, while the T still separates date from
                // time.
                timbradofecha = timbradofecha.Replace("-", " ");

                // The column counter restarts at 1 for every row, while fila stays fixed for all
                // 27 writes below.
                headerIndex = 1;
                // The whole row's fill is set from Status and TipoComprobante before its cells are
                // written, so every cell in the row carries the colour chosen by
                // XColorExcelPackageUtils.
                BGColor(fila, arrayCell.Comprobante?.Status, arrayCell.Comprobante?.TipoComprobante);

                //uuid
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.UUID);
                headerIndex++;

                //fecha
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Fecha.ToString("yyyy MM dd HH:mm:ss"));
                headerIndex++;

                //fechaCertificacion
                _workbookManager.setCellValueBorder(fila, headerIndex, timbradofecha);
                headerIndex++;

                //Version
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Version);
                headerIndex++;

                //Movimiento
                _workbookManager.setCellValueBorder(fila, headerIndex, MovimientoUtil.parseMovimientoToPlural(arrayCell.Comprobante?.Movimiento));
                headerIndex++;

                //rfc receptor
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Receptor?.RFC);
                headerIndex++;

                //nombre receptor
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Receptor?.Nombre);
                headerIndex++;

                //rfc emisor
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Emisor?.RFC);
                headerIndex++;

                //nombre emisor
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Emisor?.Nombre);
                headerIndex++;

                //regimenFiscal
                _workbookManager.setCellValueBorder(fila, headerIndex, CFDIUtil.convertRegimenFiscalDescripcionUtil(arrayCell.Comprobante?.Emisor?.RegimenFiscal));
                headerIndex++;

                //paccertificador
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.PacCertificador);
                headerIndex++;

                //Status
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Status);
                headerIndex++;

                //Tipo
                _workbookManager.setCellValueBorder(fila, headerIndex, CFDIUtil.convertTipoComprobante(arrayCell?.Comprobante?.TipoComprobante)?.ToUpper());
                headerIndex++;

                //tipoComprobante
                _workbookManager.setCellValueBorder(fila, headerIndex, CFDIUtil.convertTipoComprobante(arrayCell?.Comprobante?.TipoComprobante)?.ToUpper());
                headerIndex++;

                //Serie
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Serie);
                headerIndex++;

                //Folio
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.Folio);
                headerIndex++;

                //LugarExpedicion
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante?.LugarExpedicion);
                headerIndex++;

                //MetodoPago
                _workbookManager.setCellValueBorder(fila, headerIndex, CFDIUtil.convertMetodoPago(arrayCell?.Comprobante?.MetodoPago));
                headerIndex++;

                //FormaPagoUtil
                _workbookManager.setCellValueBorder(fila, headerIndex, CFDIUtil.convertFormaPagoUtil(arrayCell?.Comprobante?.FormaPago));
                headerIndex++;

                //CondicionesPago
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell?.Comprobante?.CondicionesPago);
                headerIndex++;

                //TipoCambio
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell?.Comprobante?.TipoCambio);
                headerIndex++;

                //Moneda
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell?.Comprobante?.Moneda);
                headerIndex++;

                //SubTotol
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante.SubTotal);
                headerIndex++;
                _operacionesFinal.addSubtotal(arrayCell.Comprobante.SubTotal);

                //totalImpuestosRetenidos
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante.TotalRetenidos);
                headerIndex++;

                //TotalImpuestosTrasladados
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante.TotalTrasladado);
                headerIndex++;

                //Descuento
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell?.Comprobante?.ComprobanteModell?.Descuento);
                headerIndex++;
                _operacionesFinal.addDescuento(arrayCell?.Comprobante?.ComprobanteModell?.Descuento);

                //Total
                _workbookManager.setCellValueBorder(fila, headerIndex, arrayCell.Comprobante.Total);
                headerIndex++;
                _operacionesFinal.addImporteTotal(arrayCell.Comprobante.Total);

                // The row advances once per comprobante, only after all its columns and global
                // sums are done.
                fila++;
                cellIndex++;
                if (countLog > 50)
                {
                    LoggerService.LogInfo("total: " + totalOriginal + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("total: " + totalOriginal + " - " + total, TipoLog.LOG_INFO);
                    countLog = 0;
                }
                countLog++;
                totalOriginal++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 4.0", TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 4.0", TipoLog.LOG_INFO);
        }

        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                    this._totalIngresos = this._totalIngresos + importe;
                if (tipoComprobante == "E")
                    this._totalEgresos = this._totalEgresos + importe;
                if (tipoComprobante == "N")
                    this._totalNominas = this._totalNominas + importe;
            }
            else if (status == "cancelado")
                this._totalCancelados = this._totalCancelados + importe;

            this._totalFinal = this._totalIngresos - this._totalEgresos - this._totalNominas;
        }

        /// <summary>
        /// Applies the same rules as totales to the pesos buckets and _totalPesosFinal. It does not
        /// convert importe, so the amount passed in must already be in pesos.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || status == "")
            {
                if (tipoComprobante == "I")
                    this._totalPesosIngresos = this._totalPesosIngresos + importe;
                if (tipoComprobante == "E")
                    this._totalPesosEgresos = this._totalPesosEgresos + importe;
                if (tipoComprobante == "N")
                    this._totalPesosNominas = this._totalPesosNominas + importe;
            }
            else if (status == "cancelado")
                this._totalPesosCancelados = this._totalPesosCancelados + importe;

            this._totalPesosFinal = this._totalPesosIngresos - this._totalPesosEgresos - this._totalPesosNominas;
        }

        /// <summary>
        /// Writes a five-row summary block starting four rows below filaa: original-currency labels
        /// go in column 3 with values in column 4, and pesos labels go in column 6 with values in
        /// column 7. Example: filaa = 10 fills rows 14 to 18 with ingresos, egresos, nominas,
        /// cancelados and final. The local fila shadows the row field, so this method does not move
        /// where createBody writes.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {

            int fila = filaa + 4;
            int headerIndex = 3;
            int headerIndex2 = 6;
            // The light grey fill is used for the first four summary rows; the final row has its
            // own colour.
            Color backGroundColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex, "TOTAL INGRESOS :", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex + 1, _totalIngresos, Color.Black, backGroundColor, null);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex2, "TOTAL INGRESOS PESOS :", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex2 + 1, _totalPesosIngresos, Color.Black, backGroundColor, null);
            fila = fila + 1;


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex, "TOTAL EGRESOS :", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex + 1, _totalEgresos, Color.Black, backGroundColor, null);


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex2, "TOTAL EGRESOS PESOS:", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex2 + 1, _totalPesosEgresos, Color.Black, backGroundColor, null);
            fila = fila + 1;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex, "TOTAL NOMINAS :", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex + 1, _totalNominas, Color.Black, backGroundColor, null);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex2, "TOTAL NOMINAS PESOS:", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex2 + 1, _totalNominas, Color.Black, backGroundColor, null);
            fila = fila + 1;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex, "TOTAL CANCELADOS :", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex + 1, _totalCancelados, Color.Black, backGroundColor, null);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex2, "TOTAL CANCELADOS PESOS:", Color.Black, backGroundColor);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex2 + 1, _totalPesosCancelados, Color.Black, backGroundColor, null);
            fila = fila + 1;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex + 1, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226), null);


            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, headerIndex2, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, headerIndex2 + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
            fila = fila + 1;
        }

        /// <summary>
        /// Sets a solid fill on the whole worksheet row, in the colour the utility picks from
        /// status and tipo.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color backGroundColor = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(backGroundColor);
        }

        /// <summary>
        /// Save errors are logged and rethrown, just as in create(). Receiving this back means the
        /// file was written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The success log comes after the save call, so it is written only when save did
                // not throw.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 4.0 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the six global sums from OperacionesFinal into a single row, each at a fixed
        /// column in white text on black. The subtotal, descuento and importe in the original
        /// currency come first, followed by their pesos counterparts.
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
            Color backGroundColor = Color.FromArgb(226, 219, 218);
            // Columns 32 to 34 and 37 to 39 are literal numbers rather than values derived from
            // creteHeaders, so changing the header layout does not move these cells.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalDescuento(int filaa)
        {
            Color backGroundColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black, null);
        }
        private void importeGlobalImporte(int filaa)
        {
            Color backGroundColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalSubTotalPesos(int filaa)
        {
            Color backGroundColor = Color.FromArgb(226, 219, 218);
            // Each pesos sum sits five columns to the right of its original-currency counterpart:
            // 32 to 37, 33 to 38, 34 to 39.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black, null);
        }

        private void importeGlobalDescuentoPesos(int filaa)
        {
            Color backGroundColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black, null);
        }
        private void importeGlobalImportePesos(int filaa)
        {
            Color backGroundColor = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black, null);
        }

        /// <summary>
        /// Releases the body list and the workbook manager, then forces a full blocking collection:
        /// it waits for pending finalizers and then collects generation 2. create must have run
        /// first, because ToList on a null _body throws ArgumentNullException. The instance should
        /// not be reused afterwards, since its manager has been disposed.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
