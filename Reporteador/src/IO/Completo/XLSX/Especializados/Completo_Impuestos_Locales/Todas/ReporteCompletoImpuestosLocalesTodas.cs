/*
 * Builds an Excel sheet of CFDI invoices with their local transferred and withheld taxes, one row
 * per invoice sorted by date, through an IReporteadorEPPlus workbook manager. create drives the
 * work: createBody writes the data rows from row 2 on and, while doing so, fills the local tax
 * header lists, the per-category running totals and the global sums. creteHeaders then writes row
 * 1, because its dynamic tax columns and optional legend columns depend on what the body found.
 * After the rows, importeGlobal writes column sums right under the last row, and
 * importesTotalesFinal writes a labelled summary block four rows further down. The row cursor and
 * all totals live in fields that nothing resets, so one instance builds one sheet, which save then
 * writes to disk.
 */
using System;
using System.Linq;
using System.Data;
using Common.src.Model;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.Loggin;
using Reporteador.src.Utils;
using Reporteador.src.Parametros;
using Reporteador.src.Impl;
using System.Collections.Generic;
using Common.src.Utilerias.CFDI;
using Common.src.Model.Impuestos_locales;
using System.Drawing;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.Todas
{
    /// <summary>
    /// create and save both return this instance as IReporter, so a caller can chain
    /// create(...).save(path).
    /// </summary>
    public class ReporteCompletoImpuestosLocalesTodas : src.Completo.IReporteCompleto
    {
        public List<string> _headers { get; }
        /// <summary>
        /// Every cell, style and header write in the class goes through this manager; Dispose
        /// disposes it whether it was injected or created here.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Running totals of each invoice's original-currency Total, filled by totales. Ingresos,
        /// egresos and nominas count only active invoices (status vigente, sin_estatus or empty),
        /// cancelados takes every cancelled invoice whatever its type, and _totalFinal is
        /// recomputed after each row as ingresos minus egresos minus nominas.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;

        /// <summary>
        /// Same split as the fields above, filled by totalesPesos with each invoice's Total after
        /// conversion to pesos.
        /// </summary>
        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;
        /// <summary>
        /// Next sheet row to write. It starts at 2 because row 1 holds the headers; after
        /// createBody it points one past the last data row, and both importeGlobal and
        /// importesTotalesFinal place their output relative to that value.
        /// </summary>
        private int fila = 2;

        /// <summary>
        /// Dark grey used for the header band in row 1 and as the background of each row's N° cell.
        /// </summary>
        readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Invoices to report; createBody replaces it with a new list sorted by Comprobante.Fecha,
        /// and Dispose sets it to null.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;
        /// <summary>
        /// Becomes true as soon as any invoice carries LeyendasFiscales; creteHeaders reads it to
        /// decide whether to add the three legend headers, which is one reason headers are written
        /// after the body.
        /// </summary>
        bool _isLeyendasFiscal = false;







        /* Arreglos de datos para los encabezados */
        public List<ImpuestoLocalRetenidoModel> ImpuestoLocalRetenidoModelEncabezados { get; set; }
        /// <summary>
        /// Both local tax header lists, this one and the withheld one above, are computed by
        /// ReporteImpuestoLocalUtil from the whole body before any row is written. Each entry
        /// drives one column, and headers and row cells follow the same list order, so values line
        /// up under their headers.
        /// </summary>
        public List<ImpuestoLocalTrasladadoModel> ImpuestoLocalTrasladadoModelEncabezados { get; set; }
        /// <summary>
        /// Column of the Subtotal cell, recorded on every data row. importeGlobal starts the global
        /// sums there and advances it while writing. It stays 0 when the body has no rows.
        /// </summary>
        int columnaSubTotal = 0;
        /// <summary>
        /// Header counts, used to pad a row whose invoice has no local tax list with one zero cell
        /// per header.
        /// </summary>
        int countMaxRetenidos; int countMaxTraslados;
        /// <summary>
        /// Accumulates subtotal, discount and total, in original currency and in pesos, over every
        /// row whatever its status or type, unlike the status-based totals above; its global values
        /// are written on the row under the data.
        /// </summary>
        private OperacionesFinal _operacionesFinal;




        /**
        * Implementación de la clase ReporteCompleto
        * Paquete de tipo de comprobante vigentes, cancelados y todos
        * por default es todas
        * */
        public ReporteCompletoImpuestosLocalesTodas(IReporteadorEPPlus workBookManager = null)
        {
            // The manager can be injected; otherwise an ExcelPackageManager is created here.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
            _operacionesFinal = new OperacionesFinal();
        }

        /// <summary>
        /// Builds the whole sheet. Exceptions are logged and rethrown, so the caller does not get
        /// this instance back for a sheet that is only partly built.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Kept by reference until createBody reorders it into a new sorted list.
                _body = body.ParametrosReporteCompleto;

                // init is called before the row 1 styling below, which reaches the worksheet
                // through getWorksheet.
                _workbookManager.init("Reporte completo de todas las versiones");
                LoggerService.LogInfo("Iniciando el reporte completo todas las versiones", TipoLog.LOG_INFO);

                // Styles the whole of row 1 as the header band: solid dark grey fill with a white
                // 12-point font. Data rows get their own fill later from BGColor.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The order matters. Before createBody the header lists are null and the foreach
                // loops in creteHeaders would throw, and _isLeyendasFiscal is not known yet.
                // createBody also leaves fila one past the last row and sets columnaSubTotal,
                // which the two totals writers depend on.
                createBody();
                creteHeaders();
                // With data rows 2 to 11, fila is 12: the summary block fills rows 16 to 20 and
                // the global sums go on row 12.
                importesTotalesFinal(fila);
                importeGlobal(fila);


            }
            catch (Exception f)
            {
                LoggerService.LogError("Error en el reporte completo todas las versiones | " + f.Message, TipoLog.LOG_INFO);
                // throw; rethrows the same exception and keeps its original stack trace after the
                // log entry.
                throw;
            }

            // Reached only when every step above succeeded.
            return this;
        }



        private void creteHeaders()
        {
            // Each setCellValueHeader call returns the column the next header goes to. The width
            // and alignment call just before a header formats the column that header is about to
            // take, so each pair below first formats and then labels one column, in the same order
            // createBody writes its cells.
            var columna = 1;

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(columna, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.White);
            columna = _workbookManager.setCellValueHeader(columna, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            columna = _workbookManager.setCellValueHeader(columna, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            columna = _workbookManager.setCellValueHeader(columna, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            columna = _workbookManager.setCellValueHeader(columna, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);

            columna = _workbookManager.setCellValueHeader(columna, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Trasladado IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Retenido IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Retenido IEPS");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Retenido ISR");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Impuestos Trasladados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Impuestos Retenidos");

            // One header per local transferred tax, in the order of
            // ImpuestoLocalTrasladadoModelEncabezados, with a dark orange border. bodyTraslados
            // writes its cells in that same order. With an empty list no column is added, and in
            // that case rows write no cells here either.
            foreach (var traslado in ImpuestoLocalTrasladadoModelEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                columna = _workbookManager.setCellValueHeaderBorderColor(columna, $"{traslado.Impuesto} - Local Traslado", System.Drawing.Color.DarkOrange);
            }

            // Fixed column after the dynamic ones; each row puts
            // ImpuestoLocalModel.TotalImpuestosTrasladados here.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 34, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            columna = _workbookManager.setCellValueHeaderBorderColor(columna, $"Total Impuesto Local Trasladado", System.Drawing.Color.Black);

            // One header per local withheld tax, in list order, with a dark violet border,
            // matching the cells bodyRetenidos writes.
            foreach (var retenido in ImpuestoLocalRetenidoModelEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
                columna = _workbookManager.setCellValueHeaderBorderColor(columna, $"{retenido.Impuesto} - Local Retenido", System.Drawing.Color.DarkViolet);
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);
            columna = _workbookManager.setCellValueHeaderBorderColor(columna, $"Total Impuesto Local Retenido", System.Drawing.Color.Black);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);


            // This is the column createBody records in columnaSubTotal. The global sums go under
            // it and under Descuento, Importe, Subtotal Pesos, Descuento Pesos and Total Pesos,
            // skipping Moneda and Tipo de Cambio.
            columna = _workbookManager.setCellValueHeader(columna, "Subtotal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);

            columna = _workbookManager.setCellValueHeader(columna, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Subtotal Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Descuento Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(columna, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right, null);

            columna = _workbookManager.setCellValueHeader(columna, "Total Pesos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            // Fecha Cancelación is the last fixed column; legend columns, if any, follow it.
            columna = _workbookManager.setCellValueHeader(columna, "Fecha Cancelación");

            // Legend headers appear only if at least one invoice had LeyendasFiscales. Rows whose
            // invoice has none leave these three cells blank.
            if (_isLeyendasFiscal)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 50, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
                columna = _workbookManager.setCellValueHeader(columna, "Disposición fiscal");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
                columna = _workbookManager.setCellValueHeader(columna, "Norma");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 70, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
                columna = _workbookManager.setCellValueHeader(columna, "Texto leyenda");
            }



        }
        /// <summary>
        /// Writes one row per invoice and feeds every accumulator. Each row's cells must match the
        /// header layout built by creteHeaders: the fixed columns, one cell per transferred header
        /// and its total, one cell per withheld header and its total, more fixed columns, then
        /// three legend cells when the invoice has them.
        /// </summary>
        private void createBody()
        {
            int columna = 1;
            int index = 1;
            int filasEscritas = 0;
            int countLog = 0;
            int totalLog = 0;

            // Count() walks the whole body once, only for the log message.
            totalLog = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas las versiones, total: " + totalLog, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo todas las versiones, total: " + totalLog, TipoLog.LOG_INFO);

            // Rows and their N° numbers follow Comprobante.Fecha order. OrderBy is stable, so
            // invoices with equal Fecha keep their input order.
            _body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();

            // Computed over the whole body before the loop, so every row can lay out the same
            // local tax columns.
            ImpuestoLocalRetenidoModelEncabezados = ReporteImpuestoLocalUtil.getListEncabezadoImpuestoLocalRetenidoModelModel(_body);
            ImpuestoLocalTrasladadoModelEncabezados = ReporteImpuestoLocalUtil.getListEncabezadoImpuestoLocalTrasladadoModel(_body);
            countMaxRetenidos = ImpuestoLocalRetenidoModelEncabezados.Count();
            countMaxTraslados = ImpuestoLocalTrasladadoModelEncabezados.Count();

            foreach (var body in this._body)
            {
                double subTotalPesos = 0, descuentoPesos = 0, totalPesos = 0;
                // Converted Subtotal, Descuento and Total are computed first because they feed
                // both the pesos cells and the pesos totals. Comprobante must be set on every
                // entry: these and several later lines read it without a null check.
                subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.SubTotal);
                descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Descuento);
                totalPesos = OperacionMonedaPesos.convertirSubTotalPesos(body?.Comprobante?.UUID, body?.Comprobante?.Moneda, body?.Comprobante?.TipoCambio, body.Comprobante.Total);

                // Each row restarts at column 1. BGColor then fills the whole row by status and
                // type before any cell is written.
                columna = 1;
                //***********************Coloreado de fila por estatus
                BGColor(fila, body.Comprobante?.Status, body.Comprobante?.TipoComprobante);


                // The N° cell is white on dark grey like the header, overriding the status fill
                // that BGColor applied to the row.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    fila,
                    columna,
                    index.ToString(),
                    System.Drawing.Color.White,
                    RGB_COLOR_HEADER
                );
                columna++;
                // From here on, cells are written left to right with columna advanced after each
                // one; dropping or adding a cell shifts every later value out from under its
                // header.
                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.UUID);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(body.Comprobante?.Fecha));
                columna++;

                // Reads Comprobante.TimbreFiscal without a null check, so each invoice needs a
                // TimbreFiscal.
                _workbookManager.setCellValueBorder(fila, columna, FechaCancelacionUtil.verifcarFechaCancelacionToString(body.Comprobante.TimbreFiscal.FechaTimbrado));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Movimiento);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Version);
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Receptor?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Receptor?.Nombre);
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Emisor?.RFC);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Emisor?.Nombre);
                columna++;


                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertRegimenFiscalUtil(body.Comprobante?.Emisor?.RegimenFiscal));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.PacCertificador);
                columna++;
                // Raw status text; the same value later decides which total the invoice feeds.
                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Status);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertTipoComprobante(body?.Comprobante?.TipoComprobante));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Serie);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Folio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.LugarExpedicion);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMetodoPago(body?.Comprobante?.MetodoPago));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertFormaPagoUtil(body?.Comprobante?.FormaPago));
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, body?.Comprobante?.CondicionesPago);

                columna++;
                // The exchange rate is written as stored, with no conversion helper.
                _workbookManager.setCellValueBorder(fila, columna, body?.Comprobante.TipoCambio);
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(body?.Comprobante?.Moneda));

                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertUsoCFDIUtil(body.Comprobante?.Receptor?.UsoCFDI));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, body.Comprobante?.Descripcion);
                columna++;

                // The seven fixed tax totals run from column 25 to column 31, so the dynamic local
                // tax cells always start at column 32.
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalTrasladadoIVA);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalTrasladadoIEPS);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidoIVA);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidoIEPS);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidoISR);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalTrasladado);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.TotalRetenidos);
                columna++;

                // bodyTraslados writes the transferred cells starting at columna and returns the
                // column after the last one, so the total lands right after them. Example: with 3
                // transferred headers and columna 32, cells go to 32 to 34 and the total to 35.
                columna = bodyTraslados(body.Comprobante, columna, fila);
                // The null-conditional chain writes a null value when the invoice has no
                // ImpuestoLocalModel.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, body.Comprobante?.ImpuestoLocalModel?.TotalImpuestosTrasladados,
                    System.Drawing.Color.Black, System.Drawing.Color.White, null);
                columna++;

                // Same pattern for withheld taxes, continuing from the column after the
                // transferred total.
                columna = bodyRetenidos(body.Comprobante, columna, fila);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, body.Comprobante?.ImpuestoLocalModel?.TotalImmpuestosRetenidos,
                    System.Drawing.Color.Black, System.Drawing.Color.White, null);
                columna++;

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.SubTotal);
                // Overwritten on every row. Each row has the same number of cells up to here, so
                // the last value is the Subtotal column. With 3 transferred and 2 withheld headers
                // it is 32 + 3 + 1 + 2 + 1 = 39.
                columnaSubTotal = columna;
                columna++;
                // The global accumulators take every row, cancelled ones included, unlike totales
                // below.
                _operacionesFinal.addSubtotal(body.Comprobante.SubTotal);

                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante?.ComprobanteModell?.Descuento);
                columna++;
                _operacionesFinal.addDescuento(body.Comprobante?.ComprobanteModell?.Descuento);

                // Total feeds both this cell and the status-based totales call at the end of the
                // loop.
                _workbookManager.setCellValueBorderNumber(fila, columna, body.Comprobante.Total);
                columna++;
                _operacionesFinal.addImporteTotal(body.Comprobante.Total);

                // Moneda and Tipo de Cambio repeat here so the pesos columns sit beside the
                // original amounts; importeGlobal skips these two columns.
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(body?.Comprobante?.Moneda));
                columna++;

                _workbookManager.setCellValueBorder(fila, columna, body?.Comprobante.TipoCambio);
                columna++;

                // Pesos amounts come from the conversions done at the top of the loop.
                _workbookManager.setCellValueBorderNumber(fila, columna, subTotalPesos);
                columna++;
                _operacionesFinal.addSubtotalPesos(subTotalPesos);

                _workbookManager.setCellValueBorderNumber(fila, columna, descuentoPesos);
                columna++;
                _operacionesFinal.addDescuentoPesos(descuentoPesos);

                _workbookManager.setCellValueBorderNumber(fila, columna, totalPesos);
                columna++;
                _operacionesFinal.addImporteTotalPesos(totalPesos);


                _workbookManager.setCellValueBorder(fila, columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(body?.Comprobante?.FechaCancelacion));
                columna++;

                // Legend cells are written only for invoices that have them. Setting the flag
                // makes creteHeaders add the matching headers afterwards.
                if (body.Comprobante.LeyendasFiscales is not null)
                {
                    _isLeyendasFiscal = true;

                    // Each concat helper joins the invoice's legends into one text cell.
                    _workbookManager.setCellValueBorder(fila, columna, body.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                    columna++;

                    _workbookManager.setCellValueBorder(fila, columna, body.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                    columna++;

                    _workbookManager.setCellValueBorder(fila, columna, body.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                    columna++;
                }




                // Status must be non-null because totales lowercases it.
                totales(body.Comprobante.Status, body.Comprobante.TipoComprobante, body.Comprobante.Total);
                // The pesos version uses the converted Total from the top of the loop.
                totalesPesos(body.Comprobante.Status, body.Comprobante.TipoComprobante, totalPesos);
                // fila advances after every row; after the loop it is one past the last data row.
                fila++;
                index++;

                // countLog is checked before it is incremented, so the first progress log comes on
                // the 52nd row (showing 51 written) and later ones every 51 rows (102, 153 and so
                // on).
                if (countLog > 50)
                {
                    LoggerService.LogInfo("total: " + filasEscritas.ToString() + " - " + totalLog.ToString(), TipoLog.LOG_INFO);
                    LoggerService.LogInfo("total: " + filasEscritas.ToString() + " - " + totalLog.ToString(), TipoLog.LOG_INFO);
                    countLog = 0;
                }
                countLog++;
                filasEscritas++;
            }

            // Logged once all rows are written; headers and totals are still to come.
            LoggerService.LogInfo("Se termino de generar el reporte completo de todas las versiones", TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se termino de generar el reporte completo de todas las versiones", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// For each transferred header, in header order, sums the Importe of the invoice's
        /// transferred entries whose Impuesto equals the header's and writes the sum in a white
        /// cell. Example: a header matching two entries of 10.5 and 4.5 gets 15. Returns the column
        /// after the last cell written.
        /// </summary>
        private int bodyTraslados(ComprobanteModel comprobante, int columna, int fila)
        {
            int numberImporteTraslados = 0;
            IEnumerable<ImpuestoLocalTrasladadoModel> importesTraslado = null;
            try
            {
                // A null comprobante writes nothing and returns columna unchanged.
                if (comprobante is not null)
                {
                    if (comprobante.ImpuestoLocalModel?.ImpuestoLocalTraslados is not null)
                    {
                        // An invoice with a list but no header anywhere writes nothing, matching
                        // creteHeaders adding no dynamic column.
                        if (ImpuestoLocalTrasladadoModelEncabezados?.Count() > 0)
                        {
                            numberImporteTraslados = comprobante.ImpuestoLocalModel.ImpuestoLocalTraslados.Count();

                            foreach (var traslado in ImpuestoLocalTrasladadoModelEncabezados)
                            {
                                // Where returns a sequence that is empty when no entry matches, so
                                // each header still writes one cell, 0 in that case.
                                importesTraslado = comprobante?.ImpuestoLocalModel?.ImpuestoLocalTraslados.Where(cost => cost.Impuesto == traslado?.Impuesto);
                                if (importesTraslado is not null)
                                {
                                    double importeTraslado = 0;

                                    foreach (var importe in importesTraslado)
                                    {
                                        importeTraslado += importe.Importe;
                                    }
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importeTraslado,
                                                System.Drawing.Color.Black, System.Drawing.Color.White, null);
                                    columna++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The invoice has no local tax model or no transferred list. It still
                        // takes one zero cell per header, filled green, so the following columns
                        // stay aligned.
                        if (countMaxTraslados != 0)
                        {
                            for (int i = 0; i < countMaxTraslados; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0,
                                            System.Drawing.Color.Black, System.Drawing.Color.FromArgb(133, 183, 124), null);
                                columna++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return columna;
        }
        /// <summary>
        /// Mirrors bodyTraslados for the withheld list and its headers: one cell per withheld
        /// header with the summed Importe of matching entries, or green zero padding when the
        /// invoice has no withheld list. Returns the column after the last cell written.
        /// </summary>
        private int bodyRetenidos(ComprobanteModel comprobante, int columna, int fila)
        {
            int numberImporteRetenidos = 0;
            IEnumerable<ImpuestoLocalRetenidoModel> importesRetenidos = null;
            try
            {

                if (comprobante is not null)
                {
                    // Checked apart from the transferred list, so one invoice can have real
                    // transferred cells and padded withheld cells.
                    if (comprobante.ImpuestoLocalModel?.ImpuestoLocalRetenidos is not null)
                    {
                        if (ImpuestoLocalRetenidoModelEncabezados?.Count() > 0)
                        {
                            numberImporteRetenidos = comprobante.ImpuestoLocalModel.ImpuestoLocalRetenidos.Count();

                            foreach (var retenido in ImpuestoLocalRetenidoModelEncabezados)
                            {
                                importesRetenidos = comprobante?.ImpuestoLocalModel?.ImpuestoLocalRetenidos.Where(cost => cost.Impuesto == retenido?.Impuesto);
                                if (importesRetenidos is not null)
                                {
                                    double importeRetenido = 0;

                                    foreach (var importe in importesRetenidos)
                                    {
                                        importeRetenido += importe.Importe;
                                    }
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importeRetenido,
                                                System.Drawing.Color.Black, System.Drawing.Color.White, null);
                                    columna++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No local tax model or no withheld list: pads one green zero cell per
                        // withheld header to keep the columns aligned.
                        if (countMaxRetenidos != 0)
                        {
                            for (int i = 0; i < countMaxRetenidos; i++)
                            {

                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0,
                                            System.Drawing.Color.Black, System.Drawing.Color.FromArgb(133, 183, 124), null);
                                columna++;
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }

            return columna;
        }
        /// <summary>
        /// Adds one invoice's original-currency Total to the category given by status and type.
        /// Status is compared lowercase, so VIGENTE counts as vigente, but type codes must match
        /// exactly. Active invoices count only for types I, E and N, cancelled ones count whatever
        /// their type, and any other status adds nothing. Example: active I 1000, active E 200,
        /// active N 300 and cancelled I 50 give a final of 500 and cancelados of 50.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || (status == ""))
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
            else if (status == "cancelado")
            {
                _totalCancelados += importe;
            }
            // Recomputed from the three sums on every call, so it reflects the rows written so
            // far; cancelled amounts never enter it.
            _totalFinal = (_totalIngresos - _totalEgresos) - _totalNominas;

        }
        /// <summary>
        /// Same classification as totales, applied to the pesos amount; a rule change in one needs
        /// the same change in the other so both columns of the summary block agree.
        /// </summary>
        private void totalesPesos(string status, string tipoComprobante, double importe)
        {

            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus" || (status == ""))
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
            else if (status == "cancelado")
            {
                _totalPesosCancelados += importe;
            }
            _totalPesosFinal = (_totalPesosIngresos - _totalPesosEgresos) - _totalPesosNominas;

        }
        /// <summary>
        /// Writes the five-row summary block starting four rows below filaa. Labels go in columns 3
        /// and 6 and values in 4 and 7, original currency on the left and pesos on the right. The
        /// first four rows use a light grey fill and TOTAL FINAL a purple one. With filaa 12 the
        /// block takes rows 16 to 20.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            var rowEndLine = filaa + 4;
            var columna = 3;
            var columnaValor = 6;
            System.Drawing.Color colorND = System.Drawing.Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columna, "TOTAL INGRESOS :", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, 4, _totalIngresos, System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columnaValor, "TOTAL INGRESOS PESOS :", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, columnaValor + 1, _totalPesosIngresos, System.Drawing.Color.Black, colorND);

            rowEndLine++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columna, "TOTAL EGRESOS :", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, 4, _totalEgresos, System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columnaValor, "TOTAL EGRESOS PESOS:", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, columnaValor + 1, _totalPesosEgresos, System.Drawing.Color.Black, colorND);

            rowEndLine++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columna, "TOTAL NOMINAS :", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, 4, _totalNominas, System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columnaValor, "TOTAL NOMINAS PESOS:", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, columnaValor + 1, _totalPesosNominas, System.Drawing.Color.Black, colorND);

            rowEndLine++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columna, "TOTAL CANCELADOS :", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, 4, _totalCancelados, System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columnaValor, "TOTAL CANCELADOS PESOS:", System.Drawing.Color.Black, colorND);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, columnaValor + 1, _totalPesosCancelados, System.Drawing.Color.Black, colorND);

            rowEndLine++;
            // The final row shows ingresos minus egresos minus nominas, as computed in totales and
            // totalesPesos.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columna, "TOTAL FINAL :", System.Drawing.Color.Black, System.Drawing.Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, 4, _totalFinal, System.Drawing.Color.Black, System.Drawing.Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowEndLine, columnaValor, "TOTAL FINAL PESOS:", System.Drawing.Color.Black, System.Drawing.Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(rowEndLine, columnaValor + 1, _totalPesosFinal, System.Drawing.Color.Black, System.Drawing.Color.FromArgb(209, 104, 226));
            rowEndLine++;

        }
        /// <summary>
        /// Fills the whole sheet row with a colour chosen from status and type by
        /// XColorExcelPackageUtils. Cells that later set their own background, such as N° and the
        /// local tax cells, show that colour instead.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var colorrgb = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(colorrgb);

        }

        /// <summary>
        /// Save errors are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The info log is written only after the save call returns.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception f)
            {
                LoggerService.LogError("Error en guardar el reporte Completo de todas las versiones | " + f.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the six global sums on the row right after the data, in white on black. The first
        /// three calls advance columnaSubTotal from Subtotal to Moneda; the pesos calls leave it
        /// alone and add fixed offsets, skipping Moneda and Tipo de Cambio. With Subtotal in column
        /// 39 the sums land in 39, 40, 41, 44, 45 and 46. Reordering these calls or running this
        /// twice shifts the cells.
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

        /// <summary>
        /// Global subtotal under the Subtotal column, then moves columnaSubTotal on to Descuento.
        /// </summary>
        private void importeGlobalSubTotal(int filaa)
        {
            var colorND = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, columnaSubTotal, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
            columnaSubTotal++;
        }
        /// <summary>
        /// Global discount under Descuento, then moves on to Importe.
        /// </summary>
        private void importeGlobalDescuento(int filaa)
        {
            var colorND = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, columnaSubTotal, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
            columnaSubTotal++;
        }
        /// <summary>
        /// Leaves columnaSubTotal on the Moneda column, the base the three pesos writers offset
        /// from.
        /// </summary>
        private void importeGlobalImporte(int filaa)
        {
            var colorND = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, columnaSubTotal, _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
            columnaSubTotal++;
        }
        /// <summary>
        /// Moneda plus 2 is the Subtotal Pesos column.
        /// </summary>
        private void importeGlobalSubTotalPesos(int filaa)
        {
            var colorND = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, columnaSubTotal + 2, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
        }
        /// <summary>
        /// Moneda plus 3 is the Descuento Pesos column.
        /// </summary>
        private void importeGlobalDescuentoPesos(int filaa)
        {
            var colorND = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, columnaSubTotal + 3, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
        }
        /// <summary>
        /// Moneda plus 4 is the Total Pesos column.
        /// </summary>
        private void importeGlobalImportePesos(int filaa)
        {
            var colorND = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, columnaSubTotal + 4, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
        }

        /// <summary>
        /// Releases the body and the workbook manager, then waits for pending finalizers and forces
        /// a generation 2 collection. It expects create to have set _body, since it reads _body
        /// before nulling it.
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
