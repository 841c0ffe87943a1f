/*
 * Builds an Excel worksheet of comprobantes that carry the partial-construction complement, one
 * row per record sorted by Fecha, followed by totals. create takes the records from the builder
 * and styles row 1. It then writes the data rows from row 2 down, fills row 1 with 43 column
 * headers, and writes two kinds of totals below the data; save writes the workbook to a path.
 * While writing rows, createBody feeds shared state: per-status and per-type totals in original
 * currency and in pesos, plus column sums kept in OperacionesFinal. The field fila carries the
 * next free row from createBody to the totals methods, so they must run after it.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

#endregion

namespace Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion.V4._0;

/// <summary>
/// Implements IReporteCompleto; create and save both return this, so a caller can chain
/// create(parametros).save(path).
/// </summary>
public class ReporterCompletoComplementoServicioParcialConstruccionV40 : IReporteCompleto
{
    public List<string> _headers { get; }

    /// <summary>
    /// Every cell write, width, alignment and format goes through this manager; init must run
    /// before getWorksheet is used.
    /// </summary>
    private readonly IReporteadorEPPlus _workbookManager;
    /// <summary>
    /// Set by create, then replaced in createBody by a copy sorted by Comprobante.Fecha.
    /// </summary>
    private List<ParametrosReporteCompleto> _body;

    /// <summary>
    /// Running totals in the document's own currency, split by status and comprobante type; they
    /// start at zero and are only added to by totales, then read by importesTotalesFinal.
    /// </summary>
    private double _totalIngresos = 0;
    private double _totalEgresos = 0;
    private double _totalNominas = 0;
    private double _totalCancelados = 0;
    private double _totalFinal = 0;

    /// <summary>
    /// Same split as the fields above, but fed with each record's Total converted to pesos by
    /// totalesPesos.
    /// </summary>
    private double _totalPesosIngresos = 0;
    private double _totalPesosEgresos = 0;
    private double _totalPesosTraslados = 0;
    private double _totalPesosCancelados = 0;
    private double _totalPesosNominas = 0;
    private double _totalPesosFinal = 0;
    /// <summary>
    /// Next worksheet row to write. It starts at 2 because row 1 holds the headers, and each record
    /// advances it by one. After createBody with N records it equals N + 2, the first row below the
    /// data.
    /// </summary>
    private int fila = 2;
    /// <summary>
    /// Accumulates column sums (subtotal, descuento, importe and their pesos versions) during
    /// createBody; importeGlobal reads them back through its properties.
    /// </summary>
    private Reporteador.src.Utils.OperacionesFinal _operacionesFinal;
    private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
    private bool _isLeyendasFiscal = false;
    private bool _isParcialConstruccion = false;

    /// <summary>
    /// A manager can be passed in; when none is given, a new ExcelPackageManager is created.
    /// </summary>
    public ReporterCompletoComplementoServicioParcialConstruccionV40(IReporteadorEPPlus workBookManager = null)
    {
        _workbookManager = workBookManager ?? new ExcelPackageManager();
        _operacionesFinal = new OperacionesFinal();
    }

    /// <summary>
    /// Any exception is logged and rethrown, so a half-built sheet is not returned as complete.
    /// Only the message reaches the log, at TipoLog.LOG_INFO, not the stack trace.
    /// </summary>
    public IReporter create(ParametrosReporteBuilder body)
    {
        try
        {
            // The records list is kept by reference here; createBody later swaps it for a sorted
            // copy.
            _body = body.ParametrosReporteCompleto;
            _workbookManager.init("Reporte completo servicio parcial construcción");
            LoggerService.LogInfo("Iniciando el reporte servicio parcial construcción", TipoLog.LOG_INFO);
            // Row 1 gets its fill, white font and size before any text is written. The header text
            // that creteHeaders writes later lands in this already-styled row.
            _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(1).Style.Fill
                .BackgroundColor.SetColor(RGB_COLOR_HEADER);
            _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
            _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

            // Order matters. createBody advances fila and fills the accumulators, and
            // importesTotalesFinal and importeGlobal read both. Headers go to row 1, which the
            // body never touches, so writing them after the body is harmless.
            createBody();
            creteHeaders();
            // Worked case with 3 records: fila ends at 5. importeGlobal writes column sums in row
            // 5, right under the data. importesTotalesFinal writes its five summary rows in rows 9
            // to 13.
            importesTotalesFinal(fila);
            importeGlobal(fila);
        }
        catch (Exception e)
        {
            LoggerService.LogError(
                "Error en el reporte completo del complemento servicio parcial de construcción | " + e.Message,
                TipoLog.LOG_INFO);
            throw;
        }

        return this;
    }

    /// <summary>
    /// Here row is really a column counter. Each setCellValueHeader call returns the value used for
    /// the next width call and the next header, so headers fill columns 1 to 43 in order. That
    /// order must match the column order in createBody.
    /// </summary>
    private void creteHeaders()
    {
        var row = 1;
        // Column 1 (sequence number) is narrow and left aligned with white font. Its cells also
        // get the header background in createBody.
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(row, 5, 
            ExcelHorizontalAlignment.Left, Color.White);
        row = _workbookManager.setCellValueHeader(row, "N°");
        //UUID
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 45, 
            ExcelHorizontalAlignment.Left);
        row = _workbookManager.setCellValueHeader(row, "UUID");
        /*Fechas */
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 35, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Fecha Emisión");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 35, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Fecha Timbrado");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Movimiento");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 35, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Versión");
        /*RFC Receptor*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "RFC Receptor");
        /*Nombre Receptor*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 45, 
            ExcelHorizontalAlignment.Left);
        row = _workbookManager.setCellValueHeader(row, "Razón Social Receptor");
        /*RFC Emisor*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "RFC Emisor");
        /*Nombre Emisor*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 45, 
            ExcelHorizontalAlignment.Left);
        row = _workbookManager.setCellValueHeader(row, "Razón Social Emisor");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 45,
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Régimen Fiscal");
        /*PACCertificador*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "PACCertificador");
        /*Estatus*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 20, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Estatus");
        /*Tipo de Comprobante*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 20, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Tipo de Comprobante");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 15, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Serie");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 20, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Folio");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Lugar Expedición");
        /*Metodo Pago*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 40, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Método de Pago");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 35, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Forma de Pago");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 30, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Condiciones de Pago");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Tipo de Cambio");
        /*Moneda*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 20, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Moneda");
        /*UsoCFDI*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Uso CFDI");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 45, 
            ExcelHorizontalAlignment.Left);
        row = _workbookManager.setCellValueHeader(row, "Descripción");
        /*Subtotal*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 25, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Subtotal");
        /*Total Trasladado IVA*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 30, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Trasladado IVA");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 30, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Trasladado IEPS");
        /*Total Retenido ISR*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 30, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Retenido ISR");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 30, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Retenido IVA");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 25, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Importe");
        /*Moneda*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 20, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Moneda");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 25, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Tipo de Cambio");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 30, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Fecha Cancelación");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 50, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Complemento");  
        //Parcial construccion
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 20, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Licencia");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(row, 70, 
            ExcelHorizontalAlignment.Center);
        row = _workbookManager.setCellValueHeader(row, "Dirección"); 
        /*Totales*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 30, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Impuestos Trasladados");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 30, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Impuestos Retenidos");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 30, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Retenido IEPS");
        /*Descuento*/
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 25, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Descuento");
        //Campos pesos
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 25, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Subtotal Pesos");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 25, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Descuento Pesos");
        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(row, 25, 
            ExcelHorizontalAlignment.Right);
        row = _workbookManager.setCellValueHeader(row, "Total Pesos");
    }

    /// <summary>
    /// Writes one worksheet row per record, starting at fila. Each row is colored by status and
    /// type, and its 43 columns are filled left to right. The running totals and the
    /// OperacionesFinal sums are fed as it goes.
    /// </summary>
    private void createBody()
    {
        // row is the 1-based sequence number shown in column 1. It is separate from fila, the
        // worksheet row, which starts at 2.
        var row = 1;
        var rowColumn = 1;
        // cantCommit and totalCommit only drive progress logging; nothing is committed to the
        // workbook by them.
        var cantCommit = 0;
        var totalCommit = 0;
        var total = 0;
        total = _body.Count();
        LoggerService.LogInfo(
            "Se iniciará  la escritura en el reporte completo del complemento servicio parcial de construcción total: " +
            total, TipoLog.LOG_INFO);
        LoggerService.LogInfo(
            "Se iniciará  la escritura en el reporte completo del complemento servicio parcial de construcción total: " +
            total, TipoLog.LOG_INFO);
        // OrderBy is a stable sort, so records with equal Fecha keep their incoming order. The
        // sorted result replaces _body.
        _body = _body.OrderBy(x => x.Comprobante.Fecha).ToList();
        foreach (var complementoServicio in _body)
        {
            var subTotalPesos = 0.0;
            var descuentoPesos = 0.0;
            var importePesos = 0.0;

            // Subtotal, descuento and total are each converted to pesos with the record's UUID,
            // Moneda and TipoCambio. The results feed the last three columns, the pesos sums and
            // totalesPesos.
            subTotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(complementoServicio?.Comprobante?.UUID,
                complementoServicio?.Comprobante?.Moneda, complementoServicio?.Comprobante?.TipoCambio,
                complementoServicio.Comprobante.SubTotal);
            descuentoPesos = OperacionMonedaPesos.convertirSubTotalPesos(complementoServicio?.Comprobante?.UUID,
                complementoServicio?.Comprobante?.Moneda, complementoServicio?.Comprobante?.TipoCambio,
                complementoServicio.Comprobante.Descuento);
            importePesos = OperacionMonedaPesos.convertirSubTotalPesos(complementoServicio?.Comprobante?.UUID,
                complementoServicio?.Comprobante?.Moneda, complementoServicio?.Comprobante?.TipoCambio,
                complementoServicio.Comprobante.Total);

            // rowColumn restarts at column 1 for every record, so each row lines up with the
            // headers.
            rowColumn = 1;
            // The whole row gets a fill chosen from status and type first. Cell writes afterwards
            // keep that fill, except column 1, which sets its own background.
            BGColor(fila, complementoServicio.Comprobante?.Status, complementoServicio.Comprobante?.TipoComprobante);
            // Sequence number in white on the header color, matching the header row's styling.
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, rowColumn, row.ToString(), Color.White, this.RGB_COLOR_HEADER);
            //UUID
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.UUID);

            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn,
                DatetimeUtils.dateFormatMXNullToDateTime(complementoServicio.Comprobante?.Fecha));
            rowColumn++;
            // The Fecha Timbrado column is formatted through the FechaCancelacionUtil helper,
            // given TimbreFiscal.FechaTimbrado.
            _workbookManager.setCellValueBorder(fila, rowColumn, 
                FechaCancelacionUtil.verifcarFechaCancelacionToString(complementoServicio.Comprobante
                .TimbreFiscal
                .FechaTimbrado));
            //MOVIMIENTO
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Movimiento);
            //VERSION
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Version);
            /*Receptor*/
            //RFC_RECEPTOR
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Receptor?.RFC);
            //NOMBRE_RECEPTOR
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Receptor?.Nombre);
            //RFC_EMISOR
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Emisor?.RFC);
            //NOMBRE_EMISOR
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Emisor?.Nombre);
            //REGIMEN_FISCAL
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn,
                CFDIUtil.convertRegimenFiscalUtil(complementoServicio.Comprobante?.Emisor?.RegimenFiscal));
            //PACCERTIFICADOR
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.PacCertificador);
            //ESTATUS
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Status);
            //TIPO_COMPROBANTE
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn,
                CFDIUtil.convertTipoComprobante(complementoServicio?.Comprobante?.TipoComprobante));
            //SERIE
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Serie);
            //FOLIO
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Folio);
            //LUGAR_EXPEDICION
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.LugarExpedicion);
            //METODO_PAGO
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn,
                CFDIUtil.convertMetodoPago(complementoServicio?.Comprobante?.MetodoPago));
            //FORMA_PAGO
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn,
                CFDIUtil.convertFormaPagoUtil(complementoServicio?.Comprobante?.FormaPago));
            //CONDICIONES_PAGO
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio?.Comprobante?.CondicionesPago);
            //TIPO_CAMBIO
            rowColumn++;
            // Column 21, Tipo de Cambio, is written as the raw TipoCambio value without
            // conversion.
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio?.Comprobante.TipoCambio);
            
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, CFDIUtil.convertMoneda(complementoServicio?.Comprobante?.Moneda));
            //USO_CFDI
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn,
                CFDIUtil.convertUsoCFDIUtil(complementoServicio.Comprobante?.Receptor?.UsoCFDI));
            //DESCRIPCION
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante?.Descripcion);
            //SUBTOTAL
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.SubTotal);
            // rowColumn moves to column 26 before the subtotal is added to the global sum. The
            // next write, Total Trasladado IVA, therefore lands in column 26.
            rowColumn++;
            _operacionesFinal.addSubtotal(complementoServicio.Comprobante.SubTotal);
            //TOTAL_TRASLADO_IVA
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.TotalTrasladadoIVA);
            //TOTAL_TRASLADO_IEPS
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.TotalTrasladadoIEPS);
            //TOTAL_RETENIDO_ISR
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.TotalRetenidoISR);
            //TOTAL_RETENIDO_IVA
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.TotalRetenidoIVA);
            //TOTAL
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.Total);
            // Column 31 next; the record's Total is added to the global importe before Moneda is
            // written.
            rowColumn++;
            //MONEDA
            _operacionesFinal.addImporteTotal(complementoServicio.Comprobante.Total);
            _workbookManager.setCellValueBorder(fila, rowColumn, CFDIUtil.convertMoneda(complementoServicio?.Comprobante?.Moneda));
            rowColumn++;
            //TIPO_CAMBIO
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio?.Comprobante.TipoCambio);
            //FECHA_CANCELACION
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(complementoServicio?.Comprobante?.FechaCancelacion));
            //COMPLEMENTO
            rowColumn++;
            // Column 34 holds a fixed label for every row, not a value taken from the record.
            _workbookManager.setCellValueBorder(fila, rowColumn, "SERVICIO PARCIALES CONTRUCCIÓN");
            //*Complementos Parcial construccion
            rowColumn++;
            // Column 35, Licencia, is taken from ParcialConstruccion.NumeroPerLicoAut.
            _workbookManager.setCellValueBorder(fila, rowColumn, 
            	complementoServicio.Comprobante.ParcialConstruccion.NumeroPerLicoAut);
            rowColumn++;
            _workbookManager.setCellValueBorder(fila, rowColumn, complementoServicio.Comprobante.ParcialConstruccion.Inmueble());
            //TotalesCabecera
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.TotalTrasladado);
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.TotalRetenidos);
            rowColumn++;
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante.TotalRetenidoIEPS);
            //Descuento
            rowColumn++;
            // The Descuento column and its global sum read ComprobanteModell.Descuento.
            // descuentoPesos, by contrast, was converted from Comprobante.Descuento.
            _workbookManager.setCellValueBorderNumber(fila, rowColumn,
                complementoServicio.Comprobante?.ComprobanteModell?.Descuento);
            rowColumn++;
            _operacionesFinal.addDescuento(complementoServicio.Comprobante?.ComprobanteModell?.Descuento);
            //**Campos Pesos
            //subTotal
            _workbookManager.setCellValueBorderNumber(fila, rowColumn, subTotalPesos);
            
            rowColumn++;
            _operacionesFinal.addSubtotalPesos(subTotalPesos);
            //descuento
            _workbookManager.setCellValueBorderNumber(fila, rowColumn, descuentoPesos);
            rowColumn++;
            _operacionesFinal.addDescuentoPesos(descuentoPesos);
            //importe
            _workbookManager.setCellValueBorderNumber(fila, rowColumn, importePesos);
            rowColumn++;
            _operacionesFinal.addImporteTotalPesos(importePesos);


            // The original-currency totals use Comprobante.Total, while the pesos totals use the
            // converted importePesos from the same record.
            totales(complementoServicio.Comprobante.Status, complementoServicio.Comprobante.TipoComprobante,
                complementoServicio.Comprobante.Total);
            totalesPesos(complementoServicio.Comprobante.Status, complementoServicio.Comprobante.TipoComprobante,
                importePesos);
            // Both counters advance once per record: fila for the worksheet row and row for the
            // sequence number.
            fila++;
            row++;
            // The check runs before the increment. The first log comes on the 52nd record and
            // reports 51, then again every 51 records; cantCommit restarts at 0 each time.
            if (cantCommit > 50)
            {
                LoggerService.LogInfo("total: " + totalCommit + " - " + total, TipoLog.LOG_INFO);
                LoggerService.LogInfo("total: " + totalCommit + " - " + total, TipoLog.LOG_INFO);
                cantCommit = 0;
            }

            cantCommit++;
            totalCommit++;
        }
        
        // Logged once the loop ends, before the headers and totals are written by create.
        LoggerService.LogInfo("Se termino de generar el reporte completo del complemento servicio parcial de construcción", TipoLog.LOG_INFO);
        LoggerService.LogInfo("Se termino de generar el reporte completo del complemento servicio parcial de construcción", TipoLog.LOG_INFO);
    }

    /// <summary>
    /// Adds one record's importe to the running totals, keyed by status and by type. status is
    /// compared after lowering its case, while tipoComprobante must match "I", "E" or "N" exactly.
    /// </summary>
    private void totales(string status, string tipoComprobante, double importe)
    {
        // A null status makes ToLower throw, and create then logs and rethrows the exception.
        status = status.ToLower();
        // Statuses "vigente", "sin_estatus" and "" count toward ingresos, egresos or nominas by
        // type. "cancelado" goes to cancelados whatever the type, and any other status is left out
        // of every total.
        if (status == "vigente" || status == "sin_estatus" || status == "")
        {
            if (tipoComprobante == "I")
            {
                _totalIngresos = _totalIngresos + importe;
            }

            if (tipoComprobante == "E")
            {
                _totalEgresos = _totalEgresos + importe;
            }

            if (tipoComprobante == "N")
            {
                _totalNominas = _totalNominas + importe;
            }
        }
        else if (status == "cancelado")
        {
            _totalCancelados = _totalCancelados + importe;
        }

        // Recomputed after every record. Example: vigente I 1000, E 200 and N 300, plus a
        // cancelled I 500, give final 1000 - 200 - 300 = 500, with cancelados 500 kept apart.
        _totalFinal = (_totalIngresos - _totalEgresos) - _totalNominas;
    }

    /// <summary>
    /// Same classification as totales, applied to the pesos amount and stored in the pesos fields.
    /// </summary>
    private void totalesPesos(string status, string tipoComprobante, double importe)
    {
        status = status.ToLower();
        if (status == "vigente" || status == "sin_estatus" || status == "")
        {
            if (tipoComprobante == "I")
            {
                _totalPesosIngresos = _totalPesosIngresos + importe;
            }

            if (tipoComprobante == "E")
            {
                _totalPesosEgresos = _totalPesosEgresos + importe;
            }

            if (tipoComprobante == "N")
            {
                _totalPesosNominas = _totalPesosNominas + importe;
            }
        }
        else if (status == "cancelado")
        {
            _totalPesosCancelados = _totalPesosCancelados + importe;
        }

        _totalPesosFinal = (this._totalPesosIngresos - this._totalPesosEgresos) - this._totalPesosNominas;
    }

    /// <summary>
    /// Writes five label/value rows starting four rows below filaa: ingresos, egresos, nominas,
    /// cancelados and final. With filaa 5 they fill rows 9 to 13, which leaves rows 6 to 8 empty
    /// under the column-sum row.
    /// </summary>
    private void importesTotalesFinal(int filaa)
    {
        var row = filaa + 4;
        var rowCol = 3;
        // Original-currency labels go in column 3 with values in column 4. Pesos labels go in
        // column 6 with values in column 7, so both sets share each summary row.
        var rowColPesos = 6;
        var RGB_TOTAL = Color.FromArgb(226,219,218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowCol, "TOTAL INGRESOS :", Color.Black, RGB_TOTAL);
        
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowCol + 1,
            _totalIngresos, Color.Black, RGB_TOTAL);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowColPesos, "TOTAL INGRESOS PESOS :", Color.Black, RGB_TOTAL);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowColPesos + 1,
            _totalPesosIngresos, Color.Black, RGB_TOTAL);
        row++;

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowCol, "TOTAL EGRESOS :", Color.Black, RGB_TOTAL);
        
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowCol + 1,
            _totalEgresos, Color.Black, RGB_TOTAL);

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowColPesos, "TOTAL EGRESOS PESOS:", Color.Black, RGB_TOTAL);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowColPesos + 1,
            _totalPesosEgresos, Color.Black, RGB_TOTAL);
        row++;

        
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowCol, "TOTAL NOMINAS :", Color.Black, RGB_TOTAL);

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowCol + 1,
            _totalNominas, Color.Black, RGB_TOTAL);

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowColPesos, "TOTAL NOMINAS PESOS:", Color.Black, RGB_TOTAL);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowColPesos + 1,
            _totalPesosNominas, Color.Black, RGB_TOTAL);
        row++;

        
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowCol, "TOTAL CANCELADOS :", Color.Black, RGB_TOTAL);

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowCol + 1,
            _totalCancelados, Color.Black, RGB_TOTAL);

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowColPesos, "TOTAL CANCELADOS PESOS:", Color.Black, RGB_TOTAL);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowColPesos + 1,
            _totalPesosCancelados, Color.Black, RGB_TOTAL);
        row++;
        
        // The final-total row uses its own background color to set it apart from the four rows
        // above.
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowCol, "TOTAL FINAL :", Color.Black, Color.FromArgb(209,104,226));

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowCol + 1,
            _totalFinal, Color.Black, Color.FromArgb(209,104,226));

        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, rowColPesos, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209,104,226));
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, rowColPesos + 1,
            _totalPesosFinal, Color.Black, Color.FromArgb(209,104,226));
        row++;
    }

    /// <summary>
    /// Paints the whole worksheet row with the color that XColorExcelPackageUtils picks for the
    /// given status and type.
    /// </summary>
    public void BGColor(int row, string status, string tipo)
    {
        var color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
        _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
        _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
    }

    /// <summary>
    /// Save errors are logged and rethrown, so callers know when the file was not written.
    /// </summary>
    public IReporter save(string path)
    {
        // The success message is logged only after save returns, so it appears only for a written
        // file.
        try
        {
            _workbookManager.save(path);
            LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error en guardar el reporte Completo Versión 4.0 | " + e.Message,
                TipoLog.LOG_INFO);
            throw;
        }

        return this;
    }

    /// <summary>
    /// The fila parameter shadows the field. It receives the first row below the data, so the six
    /// column sums sit directly under their columns.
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
    /// Column 25 is Subtotal. The other global writers use 40 (Descuento), 30 (Importe), 41
    /// (Subtotal Pesos), 42 (Descuento Pesos) and 43 (Total Pesos), matching the header and body
    /// positions.
    /// </summary>
    private void importeGlobalSubTotal(int filaa)
    {
        var RGB_TOTAL = Color.FromArgb(226,219,218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 25,
            _operacionesFinal.SubtotalGlobal, Color.White, Color.Black);
    }

    private void importeGlobalDescuento(int filaa)
    {
        var RGB_TOTAL = Color.FromArgb(226,219,218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 40,
            _operacionesFinal.DescuentoGlobal, Color.White, Color.Black);
    }

    private void importeGlobalImporte(int filaa)
    {
        var RGB_TOTAL = Color.FromArgb(226,219,218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 30,
            _operacionesFinal.ImporteGlobal, Color.White, Color.Black);
    }

    private void importeGlobalSubTotalPesos(int filaa)
    {
        var RGB_TOTAL = Color.FromArgb(226,219,218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 41,
            _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black);
    }

    private void importeGlobalDescuentoPesos(int filaa)
    {
        var RGB_TOTAL = Color.FromArgb(226,219,218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 42,
            _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black);
    }

    private void importeGlobalImportePesos(int filaa)
    {
        var RGB_TOTAL = Color.FromArgb(226,219,218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 43,
            _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black);
    }
    /// <summary>
    /// Drops the reference to the record list and disposes the workbook manager. It then waits for
    /// pending finalizers and forces a generation-2 collection.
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
