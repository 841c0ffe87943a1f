/*
 * Builds an Excel sheet with one row per CFDI document and a block of summary totals below the
 * rows. Each row shows the document's fields, its transferred and withheld tax amounts, and its
 * subtotal, discount and total converted to pesos. create() first writes the rows from row 2 down,
 * newest document first, and accumulates running sums in this object's fields and in an
 * OperacionesFinal. It then writes the header labels in row 1, adding three legend columns if any
 * row carried fiscal legends, and finally writes the totals block a few rows below the last
 * document. save() writes the workbook to a path and Dispose() releases it. The row cursor and the
 * sums are never reset, so each instance is meant for a single create() call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Reporteador.src.Parametros;
using Common.Loggin;
using Reporteador.src.Utils;
using System.Linq;
using Reporteador.src.Completo;
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias;

namespace Reporteador.src.IO.Completo_desglosado_IVA_Trasladado.XLSX;

/// <summary>
/// Produces one worksheet per instance through the IReporteadorEPPlus abstraction. Every cell write
/// goes through _workbookManager, so the class itself never touches a file until save() is called.
/// </summary>
public class ReporterCompletoDesglosadoIVATrasladadoV33 : IReporteCompleto
{
    /// <summary>
    /// Owns the workbook for this report. It is the only path to the worksheet, and Dispose()
    /// disposes it.
    /// </summary>
    private readonly IReporteadorEPPlus _workbookManager;
    public List<string> _headers { get; }
    /// <summary>
    /// Set from the builder in create() and then replaced by a copy sorted newest first, so the row
    /// numbering follows date order rather than input order.
    /// </summary>
    private List<ParametrosReporteCompletoDesglosadoIVATrasladado> _body;

    //totales pesos
    private double _totalIngresos = 0;
    private double _totalEgresos = 0;
    private double _totalNominas = 0;
    private double _totalCancelados = 0;
    /// <summary>
    /// Recomputed after every row as ingresos minus egresos minus nominas, in each document's own
    /// currency. Cancelled amounts are kept apart in _totalCancelados and are not subtracted here.
    /// </summary>
    private double _totalFinal = 0;
    /// <summary>
    /// These pesos counterparts mirror the fields above, but they sum the converted Total instead
    /// of the raw one. They are filled by totalesPesos and printed in the right-hand column pair of
    /// the totals block.
    /// </summary>
    private double _totalPesosIngresos = 0;
    private double _totalPesosEgresos = 0;
    private double _totalPesosTraslados = 0;
    private double _totalPesosCancelados = 0;
    private double _totalPesosNominas = 0;
    private double _totalPesosFinal = 0;
    /// <summary>
    /// Row cursor shared by createBody and importesTotalesFinal. It starts at 2 because row 1 holds
    /// the headers. After the loop it points one past the last data row, and the totals block is
    /// placed relative to that value.
    /// </summary>
    private int fila = 2;

    //importes totales
    private OperacionesFinal _operacionesFinal;

    /// <summary>
    /// Shared by the header row fill and the row-number cell of every data row, so the first column
    /// reads as part of the header band.
    /// </summary>
    private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
    /// <summary>
    /// Becomes true as soon as any document has LeyendasFiscales. After that, creteHeaders adds the
    /// three legend headers. Rows without legends leave those three cells empty.
    /// </summary>
    private Boolean _isLeyendasFiscal = false;


    /// <summary>
    /// The parameter lets a caller supply its own workbook manager. When it is omitted, an
    /// ExcelPackageManager is created here.
    /// </summary>
    public ReporterCompletoDesglosadoIVATrasladadoV33(IReporteadorEPPlus workBookManager = null)
    {
        _workbookManager = workBookManager ?? new ExcelPackageManager();
        _operacionesFinal = new OperacionesFinal();
    }


    /// <summary>
    /// Order matters here. The body has to be written before the headers because the legend header
    /// columns depend on _isLeyendasFiscal, which only the body sets. The totals come last because
    /// they need the final row and the running sums. Any exception is logged and rethrown, so a
    /// partly filled sheet is not returned as complete.
    /// </summary>
    public IReporter create(ParametrosReporteBuilder body)
    {
        try
        {
            _body = body.ParametrosReporteCompletoDesglosadoIVATrasladado;
            // The workbook must be initialised before getWorksheet() is used on the following
            // lines.
            _workbookManager.init("Reporte completo Versión 3.3");
            LoggerService.LogInfo("Iniciando el reporte completo Versión 3.3");
            // Gives row 1 a solid fill, white font and size 12 before any label exists. The labels
            // written later by creteHeaders inherit this row style.
            _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor
                .SetColor(RGB_COLOR_HEADER);
            _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(System.Drawing.Color.White);
            _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
            createBody();
            creteHeaders();
            // By this point fila is one past the last data row. For three documents the rows are 2
            // to 4, fila is 5, and the totals start at row 9.
            importesTotalesFinal(fila);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error en el reporte completo Versión 3.3 | " + e.Message);
            throw;
        }

        return this;
    }

    /// <summary>
    /// Writes the labels in row 1, one column at a time, and formats each column before its label
    /// is written. The order of labels must match the order of cells in createBody. There are 48
    /// fixed columns, from N° in column 1 to Fecha Cancelación in column 48, plus legend columns 49
    /// to 51 when present. Adding or moving a column here without the same change in createBody
    /// shifts every later header off its data.
    /// </summary>
    private void creteHeaders()
    {
        var col = 1;
        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(
                col,
                5,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left,
                Color.White
        );
        // The value returned by setCellValueHeader is used as the next column, so col advances
        // without an explicit increment.
        col = _workbookManager.setCellValueHeader(col, "N°");

        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontal(
               col,
               45,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Left
        );
        col = _workbookManager.setCellValueHeader(col, "UUID");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Fecha Timbrado");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Movimiento");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Versión");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "RFC Receptor");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
        col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Domicilio Fiscal Receptor");


        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
        col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Receptor");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "RFC Emisor");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
        col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
        col = _workbookManager.setCellValueHeader(col, "Régimen Fiscal Emisor");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "PACCertificador");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Estatus");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Tipo de Comprobante");

        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
            col,
            15,
            OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Serie");

        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
            col,
            20,
            OfficeOpenXml.Style.ExcelHorizontalAlignment.Center
        );
        col = _workbookManager.setCellValueHeader(col, "Folio");


        _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
            col,
            25,
            OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Lugar Expedición");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                40,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Método de Pago");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                35,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Forma de Pago");


        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Condiciones de Pago");


        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center
        );
        col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                20,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Moneda");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                25,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Uso CFDI");

        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontal(
                col,
                45,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
        col = _workbookManager.setCellValueHeader(col, "Descripción");

        //IMPUESTOS
        _workbookManager
            .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                col,
                30,
                OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
                null
        );
        // The numeric columns from here to Descuento Pesos use the FormatNumber variant with a
        // null format, and they are right-aligned because they hold amounts.
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA Exento");
        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA 0%");
        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA 8%");
        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA 8%");
        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA 16%");
        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado Base IVA 16%");

        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado IVA");
        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Trasladado IEPS");


        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Retenido IVA");

        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Retenido IEPS");

        _workbookManager
           .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
               col,
               30,
               OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
               null
       );
        col = _workbookManager.setCellValueHeader(col, "Total Retenido ISR");

        _workbookManager
          .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
              col,
              30,
              OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
              null
      );
        col = _workbookManager.setCellValueHeader(col, "Total Impuestos Trasladados");

        _workbookManager
         .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
             col,
             30,
             OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
             null
     );
        col = _workbookManager.setCellValueHeader(col, "Total Impuestos Retenidos");

        _workbookManager
        .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
            col,
            25,
            OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
            null
    );
        col = _workbookManager.setCellValueHeader(col, "Subtotal");

        _workbookManager
        .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
            col,
            25,
            OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
            null
    );
        col = _workbookManager.setCellValueHeader(col, "Descuento");

        _workbookManager
        .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
            col,
            25,
            OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
            null
      );
        col = _workbookManager.setCellValueHeader(col, "Importe");

        // This is a second Moneda column, after Importe, matching the second currency cell the
        // body writes in column 43. The first Moneda column is number 24.
        _workbookManager
       .setCellValueColFormatToWithAndAlignmenHorizontal(
           col,
           20,
           OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        col = _workbookManager.setCellValueHeader(col, "Moneda");


        _workbookManager
       .setCellValueColFormatToWithAndAlignmenHorizontal(
           col,
           25,
           OfficeOpenXml.Style.ExcelHorizontalAlignment.Center
   );
        // This is a second Tipo de Cambio column (44). It repeats the raw exchange rate next to
        // the pesos amounts derived from it.
        col = _workbookManager.setCellValueHeader(col, "Tipo de Cambio");

        _workbookManager
       .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
           col,
           25,
           OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
           null
   );
        col = _workbookManager.setCellValueHeader(col, "Subtotal Pesos");


        _workbookManager
       .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
           col,
           25,
           OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
           null
   );
        col = _workbookManager.setCellValueHeader(col, "Descuento Pesos");

        _workbookManager
       .setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
           col,
           25,
           OfficeOpenXml.Style.ExcelHorizontalAlignment.Right,
           null
   );
        col = _workbookManager.setCellValueHeader(col, "Total Pesos");

        _workbookManager
     .setCellValueColFormatToWithAndAlignmenHorizontal(
         col,
         30,
         OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
        // Last fixed column (48). The body writes the cancellation date here for every row,
        // cancelled or not, and the value comes from FechaCancelacionUtil.
        col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");
        // Must run after createBody, since only the body loop sets this flag. One document with
        // legends is enough to add all three headers.
        if (_isLeyendasFiscal)
        {
            _workbookManager
             .setCellValueColFormatToWithAndAlignmenHorizontal(
                 col,
                 50,
                 OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Disposición fiscal");

            _workbookManager
         .setCellValueColFormatToWithAndAlignmenHorizontal(
             col,
             20,
             OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Norma");

            _workbookManager
        .setCellValueColFormatToWithAndAlignmenHorizontal(
            col,
            70,
            OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Texto leyenda");
        }



    }

    /// <summary>
    /// Writes one row per document and feeds the running totals. Per row, the steps are: convert
    /// three amounts to pesos, paint the row, write up to 51 cells left to right, add to
    /// _operacionesFinal and to the status and type totals, then advance fila and the visible row
    /// number. With an empty _body no rows are written and fila stays at 2.
    /// </summary>
    private void createBody()
    {
        var col = 1;
        var numeroRow = 1;
        var limit = 0;
        var procesados = 0;
        var total = 0;


        // Used only in the progress log messages.
        total = _body.Count();


        // The same message is logged twice, once through the default overload and once with
        // TipoLog.LOG_INFO. The same pattern repeats for the progress and completion messages
        // below.
        LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + total);
        LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + total, TipoLog.LOG_INFO);
        // ordena por fecha de comprobante, de la más reciente a la más antigua
        _body = _body
            .OrderByDescending(x => x.Comprobante.Fecha)
            .ToList();
        foreach (var re in _body)
        {
            var subtotalPesos = 0.0;
            var descuentosPesos = 0.0;
            var totalPesos = 0.0;
            // The same converter is applied to SubTotal, Descuento and Total with the same UUID,
            // currency and exchange rate. The three pesos columns of a row are therefore derived
            // consistently from one rate.
            subtotalPesos = OperacionMonedaPesos.convertirSubTotalPesos(
                   re?.Comprobante?.UUID,
                   re?.Comprobante?.Moneda,
                   re?.Comprobante?.TipoCambio,
                   re.Comprobante.SubTotal
               );
            descuentosPesos = OperacionMonedaPesos.convertirSubTotalPesos(
                   re?.Comprobante?.UUID,
                   re?.Comprobante?.Moneda,
                   re?.Comprobante?.TipoCambio,
                   re.Comprobante.Descuento
               );
            totalPesos = OperacionMonedaPesos.convertirSubTotalPesos(
                   re?.Comprobante?.UUID,
                   re?.Comprobante?.Moneda,
                   re?.Comprobante?.TipoCambio,
                   re.Comprobante.Total
               );
            col = 1;
            // Paints the whole row from the status and type before any cells are written. Cells
            // written with their own background, like the N° cell, override this fill.
            BGColor(fila, re.Comprobante?.Status, re.Comprobante?.TipoComprobante);
            // The visible counter numeroRow starts at 1 for the first data row, which is sheet row
            // 2.
            _workbookManager
                .setCellValueBorderAndFontColorAndBackgroundColor(fila, col, $"{numeroRow}", Color.White, RGB_COLOR_HEADER);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.UUID);
            col++;
            _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante?.Fecha));
            col++;
            // The stamping date goes through the cancellation-date helper and is written as the
            // string that helper returns.
            _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionToString(re.Comprobante.TimbreFiscal.FechaTimbrado));
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Movimiento);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Version);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Receptor?.RFC);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Receptor?.Nombre);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Receptor?.DomicilioFiscalReceptor);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Receptor?.RegimenFiscalReceptor);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Emisor?.RFC);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Emisor?.Nombre);
            col++;
            // Coded values such as the regimen, document type, payment method, payment form,
            // currency and CFDI use are passed through CFDIUtil converters before being written.
            // Other text fields are written as they are.
            _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertRegimenFiscalUtil(re.Comprobante?.Emisor?.RegimenFiscal));
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.PacCertificador);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Status);
            col++;
            _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertTipoComprobante(re?.Comprobante?.TipoComprobante));
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Serie);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Folio);
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.LugarExpedicion);
            col++;
            _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMetodoPago(re?.Comprobante?.MetodoPago));
            col++;
            _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertFormaPagoUtil(re?.Comprobante?.FormaPago));
            col++;
            _workbookManager.setCellValueBorder(fila, col, re?.Comprobante?.CondicionesPago);
            col++;
            // The exchange rate is written without number formatting through setCellValueBorder.
            // It is written again in column 44.
            _workbookManager.setCellValueBorder(fila, col, re?.Comprobante.TipoCambio);
            col++;
            _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(re?.Comprobante?.Moneda));
            col++;
            _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertUsoCFDIUtil(re.Comprobante?.Receptor?.UsoCFDI));
            col++;
            _workbookManager.setCellValueBorder(fila, col, re.Comprobante?.Descripcion);
            col++;
            // The tax amounts from here on use setCellValueBorderNumber, so they land as numeric
            // cells matching the number-formatted header columns.
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalTrasladadoIVAExento);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalTrasladadoIVACero);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalTrasladadoIVAOcho);
            col++;

            // The base for the 8% rate is taken from the transferred-tax lines rather than from a
            // precomputed field. The code picks the first line whose TasaCouta contains "8" and
            // whose tax is labelled "IVA" or "002". If no line matches, FirstOrDefault yields the
            // default value of Base's type.
            _workbookManager.setCellValueBorderNumber(
              fila,
              col,
              re.Comprobante.ImpuestosTrasladados
              .Where(p => p.TasaCouta.Contains("8") && (p.Impuesto == "IVA" || p.Impuesto == "002"))
              .Select(p => p.Base)
              .FirstOrDefault()
            );
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalTrasladadoIVADieciseis);
            col++;
            // Same lookup for the 16% base: the first IVA or "002" line whose rate string contains
            // "16".
            _workbookManager.setCellValueBorderNumber(
              fila,
              col,
              re.Comprobante.ImpuestosTrasladados
              .Where(p => p.TasaCouta.Contains("16") && (p.Impuesto == "IVA" || p.Impuesto == "002"))
              .Select(p => p.Base)
              .FirstOrDefault()
            );
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalTrasladadoIVA);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalTrasladadoIEPS);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalRetenidoIVA);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalRetenidoIEPS);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalRetenidoISR);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalTrasladado);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.TotalRetenidos);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.SubTotal);
            col++;
            // Each amount written in the subtotal, discount and total columns is also added to
            // _operacionesFinal, which keeps the global figures for the report.
            _operacionesFinal.addSubtotal(re.Comprobante.SubTotal);
            // The Descuento cell and its accumulator read ComprobanteModell.Descuento, while the
            // pesos conversion above uses Comprobante.Descuento.
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante?.ComprobanteModell?.Descuento);
            col++;
            _operacionesFinal.addDescuento(re.Comprobante?.ComprobanteModell?.Descuento);
            _workbookManager.setCellValueBorderNumber(fila, col, re.Comprobante.Total);
            col++;
            _operacionesFinal.addImporteTotal(re.Comprobante.Total);
            // These two cells repeat the currency and exchange rate in columns 43 and 44, right
            // after Importe and just before the pesos amounts.
            _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMoneda(re?.Comprobante?.Moneda));
            col++;
            _workbookManager.setCellValueBorder(fila, col, re?.Comprobante.TipoCambio);
            col++;
            _workbookManager.setCellValueBorderNumber(fila, col, subtotalPesos);
            col++;
            _operacionesFinal.addSubtotalPesos(subtotalPesos);
            _workbookManager.setCellValueBorderNumber(fila, col, descuentosPesos);
            col++;
            _operacionesFinal.addDescuentoPesos(descuentosPesos);
            _workbookManager.setCellValueBorderNumber(fila, col, totalPesos);
            col++;
            _operacionesFinal.addImporteTotalPesos(totalPesos);
            // Written for every row. The helper decides what appears when FechaCancelacion has no
            // value.
            _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(re?.Comprobante?.FechaCancelacion));
            col++;
            // The three legend cells are written only for documents that have legends. A later
            // document without legends leaves columns 49 to 51 empty on its row.
            if (re.Comprobante.LeyendasFiscales != null)
            {
                _isLeyendasFiscal = true;
                _workbookManager.setCellValueBorder(
                fila,
                col,
                re.Comprobante.LeyendasFiscales.concatLeyendasDisposicionFiscal());
                col++;
                _workbookManager.setCellValueBorder(
                fila,
                col,
                re.Comprobante.LeyendasFiscales.concatLeyendasNorma());
                col++;
                _workbookManager.setCellValueBorder(
                fila,
                col,
                re.Comprobante.LeyendasFiscales.concatLeyendasTextoLeyend());
                col++;
            }
            // Both totals use the same status and type, but totales adds the raw Total while
            // totalesPesos adds the converted totalPesos.
            totales(re.Comprobante.Status, re.Comprobante.TipoComprobante, re.Comprobante.Total);
            totalesPesos(re.Comprobante.Status, re.Comprobante.TipoComprobante, totalPesos);
            // Moves to the next sheet row. The final value of fila is what create() passes to
            // importesTotalesFinal.
            fila++;
            numeroRow++;

            // limit is checked before it is incremented, so the first progress message comes on
            // the 52nd document and reports 51 processed. Later messages then come every 51
            // documents.
            if (limit > 50)
            {
                LoggerService.LogInfo("total: " + procesados + " - " + total);
                LoggerService.LogInfo("total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                limit = 0;
            }

            limit++;
            procesados++;
        }

        LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3");
        LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3", TipoLog.LOG_INFO);
    }

    /// <summary>
    /// Adds one document's Total to the bucket chosen by status and type. The status is compared in
    /// lowercase, so "Vigente" and "VIGENTE" both count as vigente. Among active statuses, only
    /// types "I", "E" and "N" are summed, and other types are ignored. "cancelado" adds to
    /// _totalCancelados whatever the type. Any other status adds nothing.
    /// </summary>
    private void totales(string status, string tipoComprobante, double importe)
    {
        status = status.ToLower();
        // An empty status is treated like vigente, so documents without a recorded status still
        // reach the income, expense or payroll sums.
        if (status == "vigente" || status == "sin_estatus" || status == "")
        {
            if (tipoComprobante is "I")
            {
                _totalIngresos += importe;
            }

            if (tipoComprobante is "E")
            {
                _totalEgresos += importe;
            }

            if (tipoComprobante is "N")
            {
                _totalNominas += importe;
            }
        }
        else if (status == "cancelado")
        {
            _totalCancelados += importe;
        }

        // Example: an income of 1000, an expense of 200 and payroll of 300 give 1000 - 200 - 300 =
        // 500. A cancelled income of 400 only raises _totalCancelados to 400 and leaves the final
        // value at 500.
        _totalFinal = (_totalIngresos - _totalEgresos) - _totalNominas;
    }

    /// <summary>
    /// Same bucketing rules as totales, applied to the pesos-converted total, so the pesos column
    /// of the totals block can be compared line by line with the raw column.
    /// </summary>
    private void totalesPesos(string status, string tipoComprobante, double importe)
    {
        status = status.ToLower();
        if (status == "vigente" || status == "sin_estatus" || status == "")
        {
            if (tipoComprobante is "I")
            {
                _totalPesosIngresos += importe;
            }

            if (tipoComprobante is "E")
            {
                _totalPesosEgresos += importe;
            }

            if (tipoComprobante is "N")
            {
                _totalPesosNominas += importe;
            }
        }
        else if (status == "cancelado")
        {
            _totalPesosCancelados += importe;
        }

        // Recomputed after every row, so it is correct only once the body loop has finished.
        _totalPesosFinal = (_totalPesosIngresos - _totalPesosEgresos) - _totalPesosNominas;
    }

    /// <summary>
    /// Writes a five-row summary block: ingresos, egresos, nominas, cancelados and final. Each row
    /// has a label and value pair for raw amounts in columns 3 and 4, and a pesos pair in columns 6
    /// and 7. It reads the fields filled by totales and totalesPesos, so it must run after
    /// createBody.
    /// </summary>
    private void importesTotalesFinal(int filaa)
    {
        // Leaves a gap below the data. With fila at 5 after three rows, the block occupies rows 9
        // to 13, and rows 5 to 8 stay empty.
        var row = filaa + 4;
        var col = 3;
        var colPesos = 6;
        var bgcolor = Color.FromArgb(226, 219, 218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, "TOTAL INGRESOS :", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, 4, _totalIngresos, Color.Black, bgcolor, null);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, colPesos, "TOTAL INGRESOS PESOS :", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, colPesos + 1, _totalPesosIngresos, Color.Black, bgcolor, null);
        row++;
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, "TOTAL EGRESOS :", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, 4, _totalEgresos, Color.Black, bgcolor, null);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, colPesos, "TOTAL EGRESOS PESOS:", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, colPesos + 1, _totalPesosEgresos, Color.Black, bgcolor, null);
        row++;
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, "TOTAL NOMINAS :", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, 4, _totalNominas, Color.Black, bgcolor, null);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, colPesos, "TOTAL NOMINAS PESOS:", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, colPesos + 1, _totalPesosNominas, Color.Black, bgcolor, null);
        row++;
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, "TOTAL CANCELADOS :", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, 4, _totalCancelados, Color.Black, bgcolor, null);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, colPesos, "TOTAL CANCELADOS PESOS:", Color.Black, bgcolor);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, colPesos + 1, _totalPesosCancelados, Color.Black, bgcolor, null);
        row++;
        // The final row uses a different fill from the four rows above it, so the net figure
        // stands apart from its components.
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, colPesos, "TOTAL FINAL PESOS:", Color.Black, Color.FromArgb(209, 104, 226));
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, colPesos + 1, _totalPesosFinal, Color.Black, Color.FromArgb(209, 104, 226), null);
        row++;
    }

    /// <summary>
    /// Applies a solid row-wide fill whose color XColorExcelPackageUtils chooses from the status
    /// and document type. createBody calls it before writing the row's cells.
    /// </summary>
    public void BGColor(int row, string status, string tipo)
    {
        Color colorBG = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
        _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
        _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor
            .SetColor(colorBG);
    }

    /// <summary>
    /// Save errors are logged and rethrown, so the caller knows when the file was not written.
    /// </summary>
    public IReporter save(string path)
    {
        // The info message is logged only after the save call returns, so its presence in the log
        // means the write finished without an exception.
        try
        {
            _workbookManager.save(path);
            LoggerService.LogInfo("Guardando el reporte: " + path);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error en guardar el reporte Completo Versión 3.3 | " + e.Message);
            throw;
        }

        return this;
    }

    /// <summary>
    /// Writes the accumulated subtotal from _operacionesFinal into column 32 of the given row, as
    /// white text on black. The sibling methods below do the same for the other global figures in
    /// columns 33, 34 and 37 to 39.
    /// </summary>
    private void importeGlobalSubTotal(int filaa)
    {
        Color bgcolor = Color.FromArgb(226, 219, 218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 32, _operacionesFinal.SubtotalGlobal, Color.White, Color.Black, null);
    }

    private void importeGlobalDescuento(int filaa)
    {
        Color bgcolor = Color.FromArgb(226, 219, 218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 33, _operacionesFinal.DescuentoGlobal, Color.White, Color.Black, null);
    }

    private void importeGlobalImporte(int filaa)
    {
        Color bgcolor = Color.FromArgb(226, 219, 218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 34, _operacionesFinal.ImporteGlobal, Color.White, Color.Black, null);
    }

    private void importeGlobalSubTotalPesos(int filaa)
    {
        Color bgcolor = Color.FromArgb(226, 219, 218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 37, _operacionesFinal.SubtotalPesosGlobal, Color.White, Color.Black, null);
    }

    private void importeGlobalDescuentoPesos(int filaa)
    {
        Color bgcolor = Color.FromArgb(226, 219, 218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 38, _operacionesFinal.DescuentoPesosGlobal, Color.White, Color.Black, null);
    }

    private void importeGlobalImportePesos(int filaa)
    {
        Color bgcolor = Color.FromArgb(226, 219, 218);
        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(filaa, 39, _operacionesFinal.ImportePesosGlobal, Color.White, Color.Black, null);
    }

    /// <summary>
    /// After this call _body is null and the workbook manager has been disposed, so create() and
    /// save() must not be called on the same instance again.
    /// </summary>
    public void Dispose()
    {
        _body.ToList().Clear();
        _body = null;
        _workbookManager.Dispose();
        // Waits for pending finalizers first and then forces a full collection of all generations.
        GC.WaitForPendingFinalizers();
        GC.Collect(2);
    }
}
