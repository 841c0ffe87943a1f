/*
 * Builds a one-sheet Excel report with one row per comprobante, using an injected or default
 * workbook manager. create keeps the list of parameters, styles row 1, and runs createBody and
 * then creteHeaders, so data rows go in before the titles above them. createBody sorts the list by
 * Fecha descending and writes 47 cells per row starting at row 2; creteHeaders writes 47 titles
 * and column formats in the same left-to-right order. save writes the workbook to a path and
 * Dispose releases the manager. totales and importesTotalesFinal share five running totals and
 * turn them into a summary block.
 */
using Common.Loggin;
using Common.src.Enum;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Linq;
using Reporteador.src.Completo;

using PoliCFDI = Common.src.Utilerias.CFDI.CFDIUtil;


using OfficeOpenXml.FormulaParsing.Excel.Functions.Math;


using System.Drawing;
using OfficeOpenXml.Style;
using Aspose.Cells;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Norvinix
{ /// <summary>
  /// Formato 1
  /// </summary>
    public class ReporteNorvinix_XLSX : IReporteCompleto
    {
        /// <summary>
        /// Does all worksheet work. It is set once in the constructor, and Dispose passes disposal
        /// on to it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Holds the list passed to create. createBody replaces it with a sorted copy.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        public List<string> _headers { get; }

        private bool _isLeyendasFiscal = false;
        #region
        /// <summary>
        /// Running sums added to by totales and read by importesTotalesFinal. Nothing in create
        /// resets them.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalTraslados = 0;
        private double _totalCancelados = 0;
        /// <summary>
        /// Derived in totales as ingresos minus egresos minus nominas. Traslados and cancelados are
        /// left out.
        /// </summary>
        private double _totalFinal = 0;
        private double _totalNominas = 0;
        #endregion
        /// <summary>
        /// Next worksheet row that createBody writes. It starts at 2 because row 1 holds the
        /// headers, goes up by one per item, and create does not reset it.
        /// </summary>
        int fila = 2;
        //RGB 
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// A null argument, which is also the default, falls back to a new ExcelPackageManager.
        /// Callers can pass their own IReporteadorEPPlus instead.
        /// </summary>
        public ReporteNorvinix_XLSX(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager
                = workBookManager != null ? workBookManager : new ExcelPackageManager();
        }

        /// <summary>
        /// Any exception here, including one from createBody or creteHeaders, is only logged, and
        /// this is still returned. A caller can then save a partly written sheet without knowing
        /// anything failed.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // A null builder or list makes later calls throw. The catch below logs it, and no
                // rows are written.
                _body = body.ParametrosReporteCompleto;
                /*Crear Archivo excel*/
                _workbookManager.init("Reporte Completo especializado 3");
                // The same message is sent twice, once to each log target.
                LoggerService.LogInfo("Iniciando el reporte completo especializado 3", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Iniciando el reporte completo especializado 3", TipoLog.LOG_CONSOLE);


                // The fill pattern is set to Solid before the color because EPPlus only applies
                // BackgroundColor once a pattern is set. The same order is used in BGColor.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(
                    RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The body is written before the headers. If createBody throws, the header titles
                // and column widths are never written.
                createBody();
                creteHeaders();

                /*llenar los headers y el body*/
            }
            catch (Exception e) { LoggerService.LogError("Error en el reporte completo especializado 3 | " + e.Message, TipoLog.LOG_INFO); }
            return this;
        }
        /// <summary>
        /// Each pair of calls first formats the current column (width, alignment and, in the
        /// FormatNumber variant, a number format), then writes the title. The return value of
        /// setCellValueHeader becomes the next column. The titles must stay in the same order as
        /// the cells in createBody: adding, removing or moving one here without the same change
        /// there shifts every later column.
        /// </summary>
        private void creteHeaders()
        {
            // Counts columns separately from createBody, starting at column 1 (A).
            int column = 1;

            // Version is column 1 and Tipo is column 2. Widths range from 10 for these short codes
            // to 60 for the related-CFDI and concept text.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 10, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Version");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 10, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Tipo");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Tipo_Descarga");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "RFC_Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 55, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Nombre_Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 55, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Regimen_Emisor");

            /*Datos del RECEPTOR*/

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "RFC_Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 55, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Nombre_Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 55, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Regimen_Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 15, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "CP_Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Lugar_Expedicion");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 15, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "CP");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 40, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Metodo_Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 40, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Forma_Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 40, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Uso");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Tipo_de_Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "UUID_Sustitucion");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 60, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "CFDIS_Relacionados");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Exportacion");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 60, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Conceptos");
            
            // SubTotal through Total, plus Monto and the payment totals further down, use the
            // FormatNumber variant. They match the cells createBody writes with
            // setCellValueBorderNumber.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "SubTotal");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "Impuestos_Transladados");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "Impuestos_Retenidos");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "Total");

            // The payment date and payment-detail columns are right-aligned but get no number
            // format.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "FechaPago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "FormaDePagoP");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "MonedaP");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "TipoCambioP");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "Monto");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "CtaBeneficiario");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "CtaOrdenante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "NumOperacion");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "MontoTotalPagos");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "TotalTrasladosBaseIVA8");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "TotalTrasladosImpuestoIVA8");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "TotalTrasladosBaseIVA16");
            
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 30, ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "TotalTrasladosImpuestoIVA16");

            // The last six titles cover status, the three dates and two flag columns. createBody
            // fills the last two with empty strings.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 15, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Fecha_Emision");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Fecha_Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Fecha_Cancelacion");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Operaciones_Existentes");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "No_Localizado");

        }
        /// <summary>
        /// Sorts the list, then writes one row per item in order. For each row it first paints the
        /// background from status and type, then writes the 47 cells left to right, moving column
        /// up by one after each write. After each item it advances the shared fila field and logs
        /// progress now and then.
        /// </summary>
        private void createBody()
        {
            int column = 1;
            int filita = 1;
            int x = 0;
            int cont = 0;
            var totalList = 0;

            // The count is taken before sorting. Sorting keeps the same number of items, so the
            // logged total stays correct.
            totalList = _body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo especializado 3 total: " + totalList.ToString(), TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo especializado 3 total: " + totalList.ToString(), TipoLog.LOG_CONSOLE);
            // Stable descending sort on Comprobante.Fecha, so row 2 gets the greatest Fecha. Items
            // with equal Fecha keep their original order. An item whose Comprobante is null throws
            // here and stops the whole body.
            _body = _body.OrderByDescending(r => r.Comprobante.Fecha).ToList();

            foreach (var item in _body)
            {
                column = 1;

                // Despite the variable name, this holds FechaTimbrado turned into a string. It is
                // used further down for the Fecha_Timbrado column.
                string fechaCancelacion = Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);

                // Runs before the cells are written, so the row-wide fill lies under this row's
                // cells.
                BGColor(fila, item.Comprobante?.Status, item.Comprobante?.TipoComprobante);

                // Column 1. Most values are read through null-conditional access, so a missing
                // Comprobante, Emisor, Receptor or Pago gives a null cell value, not an exception.
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Version);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante.TipoComprobante);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.UUID);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Serie);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Folio);
                column++;
                // Every row gets the same fixed text in Tipo_Descarga, whatever the item contains.
                _workbookManager.setCellValueBorder(fila, column, "CSV");//tipo descarga
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Emisor?.RFC);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Emisor?.Nombre);
                column++;
                // Catalog codes such as the regimen, payment method, payment form, use and export
                // codes go through CFDIUtil converters before being written. The other fields are
                // written as they come.
                _workbookManager.setCellValueBorder(fila, column, PoliCFDI.convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                column++;
                /*Datos del RECEPTOR*/

                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Receptor?.RFC);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Receptor?.Nombre);
                column++;
                _workbookManager.setCellValueBorder(fila, column, PoliCFDI.convertRegimenFiscalUtil(item.Comprobante?.Receptor?.RegimenFiscalReceptor));
                column++;
                // DomicilioFiscalReceptor goes under the CP_Receptor title.
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.LugarExpedicion);
                column++;
                // LugarExpedicion is written a second time, here under the CP title. Columns 14
                // and 15 therefore always match.
                _workbookManager.setCellValueBorder(fila, column,   item.Comprobante?.LugarExpedicion);//CP
                column++;
                _workbookManager.setCellValueBorder(fila, column, PoliCFDI.convertMetodoPago(item.Comprobante.MetodoPago));
                column++;
                _workbookManager.setCellValueBorder(fila, column, PoliCFDI.convertFormaPagoUtil(item.Comprobante.FormaPago));
                column++;
                _workbookManager.setCellValueBorder(fila, column, PoliCFDI.convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI));
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Moneda);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.TipoCambio);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.CFDIRelacionadosUUIDs);
                column++;
                _workbookManager.setCellValueBorder(fila, column,PoliCFDI.convertExportacionUtil(item.Comprobante?.ComprobanteModell?.Exportacion));
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.DescripcionesConceptos);
                column++;
                // Columns 25 to 28 (SubTotal, trasladados, retenidos, Total) go through the
                // numeric writer. These fields are read without null-conditional access.
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante.SubTotal);
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante.TotalTrasladado);
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante.TotalRetenidos);
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante.Total);
                /*r4*/
                column++;
                // Column 29 starts the payment block. FechaPago is formatted by the same date
                // utility used for the cancellation dates.
                _workbookManager.setCellValueBorder(fila, column, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.Comprobante?.Pago?.FechaPago));
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Pago?.FormaPago);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Pago?.Moneda);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Pago?.TipoCambio);
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante?.Pago?.Monto);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Pago?.CuentaBeneficiaria);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Pago?.CuentaOrdenante);
                column++;
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Pago?.NumeroOperacion);
                column++;
                /*pagos totales*/
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante?.TotalesPagosModel?.MontoTotalPagos);
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante?.TotalesPagosModel?.TotalTrasladosBaseIVA8);
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante?.TotalesPagosModel?.TotalTrasladosImpuestoIVA8);
                column++;

                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante?.TotalesPagosModel?.TotalTrasladosBaseIVA16);
                column++;
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante?.TotalesPagosModel?.TotalTrasladosImpuestoIVA16);
                column++;
                // Column 42, Estatus.
                _workbookManager.setCellValueBorderNumber(fila, column, item.Comprobante?.Status);
                column++;
                // Column 43, Fecha_Emision, written without formatting.
                _workbookManager.setCellValueBorder(fila, column, item.Comprobante?.Fecha);
                column++;

                // Column 44 uses FechaTimbrado if it formatted to a non-empty string. Otherwise it
                // uses FechaCertificado, parsed with DateTime.Parse and formatted the same way. If
                // FechaTimbrado is empty and FechaCertificado is also null, the empty or null
                // string is written as it is. An unparseable FechaCertificado throws
                // FormatException, which ends the body and skips the headers.
                if((fechaCancelacion == null || fechaCancelacion == "") && item?.Comprobante?.FechaCertificado != null)
                {
                    _workbookManager.setCellValueBorder(fila, column, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(DateTime.Parse(item?.Comprobante?.FechaCertificado)));
                    column++;
                }
                 else
                {
                    _workbookManager.setCellValueBorder(fila, column, fechaCancelacion);
                    column++;
                }

                // Column 45, FechaCancelacion, formatted with the same utility.
                _workbookManager.setCellValueBorder(fila, column, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                column++;
                // Columns 46 and 47 get empty strings through the same writer, so the last two
                // titled columns still get cells on every row.
                _workbookManager.setCellValueBorder(fila, column, "");//st
                column++;
                _workbookManager.setCellValueBorder(fila, column, "");//nl
                column++;

                // fila is the row that counts for the sheet. filita goes up in parallel but is not
                // used to place anything.
                fila++;
                filita++;

                // cont reaches 51 on the 52nd item, so progress is logged then and every 51 items
                // after that. At those points x is 51, 102, and so on, one less than the rows
                // written so far.
                if (cont > 50)
                {
                    LoggerService.LogInfo("Total: " + x.ToString() + " - " + totalList.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Total: " + x.ToString() + " - " + totalList.ToString(), TipoLog.LOG_CONSOLE);
                    cont = 0;
                }
                cont++;
                x++;
            }
        }
        /// <summary>
        /// Adds one amount to the totals according to status and type. The status is lowercased
        /// first, so "Vigente" and "VIGENTE" both count, but the type must be an uppercase I, E, T
        /// or N. A null status throws. A vigente or sin_estatus item with any other type, or any
        /// other status, adds nothing. Every cancelado amount goes to cancelados, whatever its
        /// type.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos += importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalEgresos += importe;
                }
                if (tipoComprobante == "T")
                {
                    _totalTraslados += importe;
                }
                if (tipoComprobante == "N")
                {
                    _totalNominas += importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalCancelados += importe;
            }
            // Recomputed after every call. Example: vigente I 1000, E 200, N 300 and T 50, plus
            // cancelado I 400, gives 1000 - 200 - 300 = 500; the 50 and the 400 do not affect it.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }
        /// <summary>
        /// Writes six label and value rows starting two rows below the given row, leaving one empty
        /// row between. Labels go in column 3 (C) and amounts, with number format, in column 4 (D).
        /// For filaa 10 the block fills rows 12 to 17.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            int row = filaa + 2;
            int column = 3;
            // A light grey fill for the first five rows. The TOTAL FINAL row gets its own purple
            // fill further down.
            var RGB_COLOR_OMITIDOS = System.Drawing.Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, "TOTAL INGRESOS :", System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, column + 1, _totalIngresos, System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            row++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, "TOTAL EGRESOS :", System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, column + 1, _totalEgresos, System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            row++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, "TOTAL NOMINAS :", System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, column + 1, _totalNominas, System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            row++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, "TOTAL TRASLADOS :", System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, column + 1, _totalTraslados, System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            row++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, "TOTAL CANCELADOS :", System.Drawing.Color.Black,
                RGB_COLOR_OMITIDOS);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, column + 1, _totalCancelados, System.Drawing.Color.Black, RGB_COLOR_OMITIDOS);
            row++;
            var rgb = System.Drawing.Color.FromArgb(209, 104, 226);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, "TOTAL FINAL :", System.Drawing.Color.Black, rgb);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, column + 1, _totalFinal, System.Drawing.Color.Black, rgb);
            row++;
        }
        /// <summary>
        /// Fills the whole worksheet row, not just the written cells. The color comes from
        /// XColorExcelPackageUtils based on status and type.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var backgroundColorSatus = Utils.XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(backgroundColorSatus);
        }
        /// <summary>
        /// Releases the workbook manager. The report object is not meant for further writes after
        /// this.
        /// </summary>
        public void Dispose() { _workbookManager.Dispose(); }
        /// <summary>
        /// Writes the workbook to the given path. The success message is logged only if save does
        /// not throw. A failure is logged and swallowed like in create, and this is returned either
        /// way so calls can be chained.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path, Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception e) { Common.Loggin.LoggerService.LogError("Error en guardar el reporte Completo Versión 3.2, 3.3 y 4.0| " + e.Message, Common.src.Enum.TipoLog.LOG_INFO); }
            return this;
        }
    }
}
