/*
 * Fills one worksheet with a row per payment record, then saves it as a workbook or as CSV.
 * createPagoBody sorts the records by Fecha in descending order. For each record it writes an
 * index in column 1, then writes each value whose header appears in DictListaColulumnas at column
 * 2 plus that header's position among the dictionary values. With no payment columns selected it
 * writes receipt fields only; otherwise it adds payment, related-document, numbered tax-slot and
 * total fields, most of them gated by flags copied from the builder. The row cursor fila persists
 * on the instance, save reads the filled workbook, and Dispose must come last.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    /// <summary>
    /// Writes one worksheet row per payment record, placing each value in the column whose header
    /// name the caller selected. Afterwards it saves the sheet as a workbook or as CSV. The write
    /// position lives in the field fila, so a second call to createPagoBody appends rows below
    /// those already written.
    /// </summary>
    public class CrearBodyPagos : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell write, fill, number format and AutoFit in this class goes through this
        /// manager, either through its set methods or through the worksheet that getWorksheet
        /// returns. No worksheet reference is kept, so getWorksheet is called again for each style
        /// change. save passes this same manager to the CSV converter or calls its own save, and
        /// Dispose disposes it, which ends this object's use of it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        private bool _traslados;
        private bool _retenciones;


        private int countMaxPagoTrasladosP = 0;
        private int countMaxPagoRetencionesP = 0;


        /// <summary>
        /// Excel accounting format with four sections: positive; negative; zero; text. For example,
        /// 1234.5 shows as $ 1,234.50, -1234.5 shows as $ (1,234.50), 0 shows as a dash, and text
        /// passes through unchanged.
        /// </summary>
        private string NUMBER_FORMAT = "_(\"$\"* #,##0.00_);_(\"$\"* \\(#,##0.00\\);_(\"$\"* \"-\"??_);_(@_)";
        /// <summary>
        /// Highest number of related-document retentions across the builder's collection. It sets
        /// how many numbered retention slots each payment-layout row fills or pads. It starts at 0
        /// and is refreshed from ReportePagoUtil on every pass of both loops, before the payment
        /// layout reads it. With 0, the padding loop and both blanking loops run no passes, so no
        /// retention slot cell is written on any row.
        /// </summary>
        private int countMaxDocumentoRelacionadoRetenciones = 0;
        /// <summary>
        /// The transfer counterpart of the field above: the highest number of related-document
        /// transfers in the collection. For example, if the largest row has 3 transfers, every
        /// payment-layout row touches transfer slots 1 to 3. Its own transfers come first, followed
        /// by zeros or empty cells up to slot 3.
        /// </summary>
        private int countMaxDocumentoRelacionadoTraslados = 0;
        /// <summary>
        /// Fill for the index cell in column 1, written with a white font through
        /// setCellValueBorderAndFontColorAndBackgroundColor. BGColor paints the whole row white
        /// before that cell is written, so on each row this fill is applied after the row-wide
        /// white fill.
        /// </summary>
        private readonly System.Drawing.Color RGB_COLOR_HEADER =
            System.Drawing.Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Starts as the builder's ParametrosReportePagos sequence. The start of createPagoBody
        /// replaces it with a sorted List, so later reads such as Count() and ToList() work on that
        /// List. A second createPagoBody call sorts the already sorted List again, which keeps the
        /// same order. Dispose sets the field to null.
        /// </summary>
        private IEnumerable<ParametrosReportePagos> _body;
        /// <summary>
        /// Set from the builder in the constructor and read only by save, where CSV selects the
        /// converter and any other value selects the workbook save. It is a public field, so it can
        /// be changed after construction, and save uses whatever value it holds at that moment.
        /// </summary>
        public TipoFormatoReporte _TipoFormatoReporte;

        /// <summary>
        /// Maps each selected header to its position. Only the enumeration order of Values is used.
        /// A header's index in Values, plus the data start column, gives the worksheet column it is
        /// written to.
        /// </summary>
        private Dictionary<int, string> DictListaColulumnas = new Dictionary<int, string>();

        /// <summary>
        /// Data starts on row 2, and this class never writes row 1. The header row must be written
        /// elsewhere before or after the body.
        /// </summary>
        private int fila = 2;

        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        public List<string> ListaColumnasTodasSeleccionadasFinal = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        /// <summary>
        /// createPagoBody reads only whether this list is null and its Count. A null or empty list
        /// chooses the receipt-only layout, and any entry, whatever its text, chooses the payment
        /// layout. In both layouts the columns actually written come from DictListaColulumnas, not
        /// from this list's contents.
        /// </summary>
        public List<string> ListaColumnasPagosSeleccionadas = new List<string>();

        /// <summary>
        /// Besides supplying rows, flags and format at construction, its ParametrosReportePagos is
        /// passed to ReportePagoUtil on every pass to compute the slot maxima. That collection
        /// holds the same items as the sorted _body, so the maxima do not depend on the sort order.
        /// </summary>
        public ParametrosReporteBuilder _bodyReporte;
        /// <summary>
        /// Read once from the builder and readonly after that. In the payment layout it gates the
        /// payment block that runs from FechaPago through the Traslados sum. The Pagos | Versión
        /// column is written outside it.
        /// </summary>
        private readonly bool _IsPagosPago;
        /// <summary>
        /// Gates the Pagos | Totales columns at the end of each payment-layout row. The
        /// receipt-only layout never reads this flag.
        /// </summary>
        private readonly bool _IsPagosTotales;
        /// <summary>
        /// Gates the related-document columns and both numbered tax-slot groups. When it is false,
        /// selected slot headers are left unwritten even if the rows carry retentions or transfers.
        /// </summary>
        private readonly bool _IsPagoDocRelacionado;

        /// <summary>
        /// The list and dictionary fields hold the caller's own instances, not copies. Changes made
        /// by the caller after construction show up here. The rows come from
        /// bodyReporte.ParametrosReportePagos, and the flags come from the same object.
        /// </summary>
        public CrearBodyPagos(IReporteadorEPPlus workbookManager, ParametrosReporteBuilder bodyReporte, IEnumerable<ParametrosReportePagos> bodyPagos,
            Dictionary<int, string> dictListaColulumnas, List<string> listaColumnasTodasSeleccionadas, List<string> listaColumnasPagosSeleccionadas)
        {
            _workbookManager = workbookManager;
            _bodyReporte = bodyReporte;
            // The format is read once here. Changing the builder's TipoFormatoReporte after
            // construction does not reach save; only assigning the public field does.
            _TipoFormatoReporte = _bodyReporte.TipoFormatoReporte;
            ListaColumnasTodasSeleccionadas = listaColumnasTodasSeleccionadas;
            ListaColumnasPagosSeleccionadas = listaColumnasPagosSeleccionadas;
            // The dictionary is kept by reference. A header the caller adds before createPagoBody
            // runs becomes a written column at whatever position it takes among the dictionary
            // values, provided a block below knows its name.
            DictListaColulumnas = dictListaColulumnas;
            _body = _bodyReporte.ParametrosReportePagos;
            // The three flags are copied into readonly fields here. Each instance keeps the
            // builder's choices from construction time for every later createPagoBody call, even
            // if the builder changes afterwards.
            _IsPagosPago = _bodyReporte.IsPagosPago;
            _IsPagosTotales = _bodyReporte.IsPagosTotales;
            _IsPagoDocRelacionado = _bodyReporte.IsPagoDocumetoRelacionado;
        }

        /// <summary>
        /// Picks between two layouts. With no payment columns selected, it writes only invoice
        /// header columns and numbers every row. Otherwise it also writes payment,
        /// related-document, tax and total columns, and numbers rows per distinct receipt UUID.
        /// Every item must have a non-null Comprobante, because the sort reads x.Comprobante.Fecha
        /// and throws on null.
        /// </summary>
        /// <summary>
        /// IReporter entry: writes the payments body built from the constructor's data.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Delegates to createPagoBody, which keeps advancing fila. A second create on the same
            // instance therefore appends another body under the first, and its index numbers start
            // again at 1 because their counters are locals.
            createPagoBody();
            // Returns the same instance, so the caller can go on to call save on this object once
            // the body is written.
            return this;
        }

        /// <summary>
        /// fila is not reset here. On a fresh instance the first row written is 2, and on a
        /// repeated call writing resumes below the last row already written. The method returns
        /// nothing: its only effects are the cells it writes, the log entries, and the new values
        /// of fila and _body.
        /// </summary>
        public void createPagoBody()
        {
            // Base column for the row. The index cell goes to column 1, then column becomes 2, and
            // every header offset is added to 2. For Values [UUID, Folio, Total], a row gets the
            // index in column A, UUID in B, Folio in C and Total in D.
            int column = 1;
            // Index shown in column 1 of the receipt-only layout. It is a local, so a second call
            // numbers its rows from 1 again while fila keeps moving down the sheet.
            int contadorIndice = 1;
            // total counts passes since the last progress entry and totalR counts all passes. In
            // the receipt-only loop they drive the entry that is written every few thousand rows.
            int total = 0;
            int totalR = 0;
            // Item count printed in the per-row log entries of the receipt-only loop. It is
            // assigned inside the loop, so it stays 0 only when there are no items, and then
            // nothing is logged.
            int totalRegistros = 0;
            // In the receipt-only loop it counts rows for the per-row log entry. In the payment
            // loop it is the index shown in column 1, and it is raised only when the receipt UUID
            // changes from the previous row.
            int contadorRegistros = 0;
            // A null list and an empty list both take this header-only path.
            if (ListaColumnasPagosSeleccionadas == null || ListaColumnasPagosSeleccionadas.Count <= 0)
            {
                // Newest first. OrderByDescending is a stable sort, so items with equal Fecha keep
                // their input order.
                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

                // Walks the sorted order by position. _body is a List here, so Count() reads the
                // List's Count instead of enumerating the items. An empty collection runs no
                // passes and writes no row.
                for (int v = 0; v < _body.Count(); v++)
                {
                    // ToList returns a new List on every pass. Every copy has the sorted order, so
                    // position v gives the v-th item and each item is visited exactly once.
                    var item = _body.ToList()[v];
                    // Depends only on the whole collection, so every pass gets the same value.
                    // This layout never reads it.
                    countMaxDocumentoRelacionadoRetenciones =
                        ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDRPerso(_bodyReporte.ParametrosReportePagos);
                    countMaxDocumentoRelacionadoTraslados =
                        ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDRPerso(_bodyReporte.ParametrosReportePagos);
                    // Same value on every pass: the item count. Only the two log entries below use
                    // it.
                    totalRegistros = _body.Count();
                    // Both entries are written on every pass. n items therefore produce 2n info
                    // entries here, plus the throttled ones at the end of the pass.
                    LoggerService.LogInfo($"Se iniciará  la escritura en el reporte personalizado: {totalRegistros.ToString()}", TipoLog.LOG_INFO);
                    // Raised before the entry is written. With 3 items the entries read 1- 3, 2- 3
                    // and 3- 3.
                    contadorRegistros++;
                    LoggerService.LogInfo($"Generando el reporte personalizado | Total: {contadorRegistros}- {totalRegistros.ToString()}", TipoLog.LOG_INFO);
                    // Reads item.Comprobante.TimbreFiscal.FechaTimbrado with plain member access
                    // on every pass. In this layout each item therefore needs a TimbreFiscal, even
                    // when no date or certificate column is selected.
                    string fechaCancelacion = FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);

                    if (ListaColumnasPagosSeleccionadas == null || ListaColumnasPagosSeleccionadas.Count == 0)
                    {
                        // Column 1 holds the running row index. Each field then goes to column 2 +
                        // its index in DictListaColulumnas.Values. For example, a header at index
                        // 3 lands in column 5.
                        column = 1;
                        //Color BgColor

                        BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                        // White text on the header color marks the index cell. contadorIndice
                        // counts rows, so every row gets a new number here.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, contadorIndice.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                        column++;
                        // Offset of the current header within Values. Each block overwrites it, so
                        // no value carries over from one field to the next. Payment-section
                        // headers that happen to be in the dictionary get no block in this layout,
                        // so their columns stay empty.
                        int contadorColumnaReporte = 0;
                        // Each block runs only when its header was selected. ContainsValue and
                        // IndexOf both scan all values, and ToArray copies them on every lookup. A
                        // header that appears twice always resolves to its first occurrence.
                        if (DictListaColulumnas.ContainsValue("UUID"))
                        {
                            // The ContainsValue guard keeps IndexOf from returning -1. With -1 the
                            // write would go to column 2 - 1 = 1 and overwrite the index cell.
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID"); ;
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.UUID);
                            // AutoFit runs once per row for the same column. The final width
                            // reflects every row written so far.
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        // The blocks run in a fixed order, but that order does not decide
                        // placement, because each block looks up its own offset. For Values
                        // [Folio, UUID], the UUID block runs first yet writes to column 3, while
                        // Folio goes to column 2. Reordering these blocks does not move any
                        // column.
                        if (DictListaColulumnas.ContainsValue("NoCertificado"))
                        {
                            // The header NoCertificado reads the property NumeroCertificado.
                            // Header texts and property names differ in many blocks, so trace a
                            // column by its header string, not by the property name.
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.NumeroCertificado);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                            // NoCertificadoSAT uses TimbreFiscal?., so on this line a missing
                            // stamp gives setCellValueBorder a null value instead of throwing.
                            // What the cell then shows depends on that method.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        // No AutoFit for certificate, seal, description and numeric columns. Their
                        // widths stay at the default.
                        if (DictListaColulumnas.ContainsValue("Certificado"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Certificado);
                        }
                        if (DictListaColulumnas.ContainsValue("Sello"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Sello);
                        }
                        // Header names are matched by exact, case-sensitive string equality,
                        // accents included. A dictionary value of Confirmacion without the accent,
                        // or confirmación in lower case, never matches, so its column stays empty
                        // and nothing reports it.
                        if (DictListaColulumnas.ContainsValue("Confirmación"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Confirmacion);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Emisor?.FacAtrAdquirente);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Folio"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                            // Folio is written as stored, with no converter, and its column is
                            // widened by AutoFit to the longest folio written so far.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Folio);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                            // Fecha is passed as stored. It is the same value the sort used, so
                            // this column reads in descending order down the sheet.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Fecha);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                            // TimbreFiscal is dereferenced without ?. here. A receipt with a null
                            // TimbreFiscal throws at this line.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.TimbreFiscal.FechaTimbrado);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Movimiento"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Movimiento);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Versión"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                            // The same Version value decides the Factura Global cell further down.
                            // There, only the exact string 4.0 gives Si or No.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Version);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                            // Receptor is dereferenced without ?., so a receipt with a null
                            // Receptor throws here.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Receptor.RFC);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Receptor.Nombre);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                            // The receptor's regime code goes through CFDIUtil before it is
                            // written, unlike the RFC, name and address, which are written as
                            // stored. The converter receives whatever RegimenFiscalReceptor holds,
                            // including null.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor.RegimenFiscalReceptor));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Receptor.DomicilioFiscalReceptor);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                            // convertUsoCFDIUtil translates the stored use code. Like every
                            // converter here, it runs only when its header is selected, so an
                            // unselected column costs no conversion.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor.UsoCFDI));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                            // Emisor is dereferenced with . here but with ?. for FacAtrAdquirente
                            // above. A null Emisor throws at this line.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Emisor.RFC);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Emisor.Nombre);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                            // The Emisor and Receptor regimes share convertRegimenFiscalUtil, so
                            // any change to that converter alters both columns in both layouts.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor.RegimenFiscal));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Exportación"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertExportacionUtil(item.Comprobante?.Exportacion));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("PACCertificador"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.PacCertificador);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Estatus"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                            // Status is written raw here. It is the same value passed to BGColor
                            // at the start of the row.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Status);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                            // TipoComprobante is converted before it is written, so the raw type
                            // value never reaches this cell.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertTipoComprobante(item.Comprobante?.TipoComprobante));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Serie"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Serie);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.LugarExpedicion);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Método de Pago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertMetodoPago(item.Comprobante?.MetodoPago));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertFormaPagoUtil(item.Comprobante?.FormaPago));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                            // CondicionesPago is written as stored, with no converter, unlike the
                            // Método de Pago and Forma de Pago columns around it.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.CondicionesPago);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Moneda"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertMoneda(item.Comprobante?.Moneda));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                            // Tipo de Cambio goes through setCellValueBorder. Unlike the amount
                            // columns that follow, it gets neither the number variant nor
                            // NUMBER_FORMAT.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.TipoCambio);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Descripción"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Descripcion);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                            // Numeric cells go through setCellValueBorderNumber so they stay
                            // numbers in the sheet, not text.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalTrasladadoIVA);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                            // The IEPS, IVA and ISR totals each read their own property. A receipt
                            // with no value passes null to setCellValueBorderNumber, just as
                            // Comprobante?. would.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalTrasladadoIEPS);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidoIVA);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidoIEPS);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidoISR);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                            // The header Total Impuestos Trasladados reads TotalTrasladado, and
                            // Total Impuestos Retenidos reads TotalRetenidos. A search by the
                            // header text will not find the property, and the reverse is also
                            // true.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalTrasladado);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidos);
                        }
                        if (DictListaColulumnas.ContainsValue("SubTotal"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                            // SubTotal, Total and the tax totals above go through
                            // setCellValueBorderNumber without NUMBER_FORMAT. Their display format
                            // is whatever that method gives them.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.SubTotal);
                        }
                        if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.MotivoDescuento);
                        }
                        if (DictListaColulumnas.ContainsValue("Descuento"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.Descuento);
                            // Only Descuento gets NUMBER_FORMAT in the header section. The other
                            // amount columns keep whatever format setCellValueBorderNumber
                            // applies.
                            _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                        }
                        if (DictListaColulumnas.ContainsValue("Total"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.Total);
                        }
                        if (DictListaColulumnas.ContainsValue("Factura Global"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                            // The Si/No answer applies only to version "4.0" receipts. Any other
                            // version, or a null version, gets an empty cell.
                            if (item?.Comprobante?.InformacionGlobal != null && item?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "Si");
                            }
                            else if (item?.Comprobante?.InformacionGlobal == null && item?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "No");
                            }
                            else
                            {
                                // An empty string is written instead of skipping the cell, so this
                                // cell still goes through setCellValueBorder like its neighbours.
                                _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                            }
                        }
                        // When InformacionGlobal is null, the converters receive null. What they
                        // return for null decides the cell content.
                        if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante?.InformacionGlobal?.Periodicidad));
                        }
                        if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                            // Meses goes through its own converter, convertMesesUtil, which
                            // receives null when InformacionGlobal is absent.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertMesesUtil(item.Comprobante?.InformacionGlobal?.Meses));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                            // Año is written as stored, with no converter, unlike Periodicidad and
                            // Meses.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item.Comprobante?.InformacionGlobal?.Ano);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                            // Prefers the value on Comprobante and falls back to ComprobanteModell
                            // only when the first is null. An empty string is not null, so it is
                            // kept.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item.Comprobante?.UUIDSutitucion ?? item.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                            // Motivo falls back to ComprobanteModell only when the value on
                            // Comprobante is null. The same rule applies to UUID Sustitución
                            // above.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item.Comprobante?.Motivo ?? item.Comprobante?.ComprobanteModell?.Motivo);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Cancelable"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                            // When both Cancelable values are null, null is passed to
                            // setCellValueBorder. The same holds for each of the fallback columns
                            // here.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item.Comprobante?.Cancelable ?? item.Comprobante?.ComprobanteModell?.Cancelable);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item.Comprobante?.EstatusCancelacion ?? item.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                            // Comprobante is dereferenced without ?.; the sort above already
                            // requires it to be non-null.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        // Advance to the next sheet row only after every selected column for this
                        // item is written.
                        fila++;
                        // Advances together with fila, so on a fresh instance the index is always
                        // fila minus 1: row 2 shows 1 and row 3 shows 2.
                        contadorIndice++;
                    }
                    // The log fires on the pass where total reaches 5001, then total restarts at
                    // 1. With 12000 items it logs at passes 5002 and 10003 (zero-based v = 5001
                    // and 10002).
                    if (total > 5000)
                    {
                        // totalR is printed before this pass raises it. With 12000 items the
                        // entries read 5001 and 10002, each next to the total of 12000.
                        LoggerService.LogInfo($"Total: {totalR.ToString()} - {totalRegistros.ToString()}", TipoLog.LOG_INFO);

                        // Reset to 0 here and raised to 1 two lines later, so the next entry needs
                        // another 5001 passes.
                        total = 0;
                    }
                    total++;
                    totalR++;
                }
            }
            else
            {
                // Tracks the previous row's receipt UUID so that consecutive rows of the same
                // receipt share one index number.
                string lastUuidPago = "";
                // Item count for the start entry of the payment layout. Sorting does not change
                // it.
                int countIndex = 0;
                countIndex = _body.Count();
                // Unlike the receipt-only loop, this layout logs once at the start and once at the
                // end instead of on every row.
                LoggerService.LogInfo($"Se iniciará  la escritura en el reporte personalizado: {countIndex.ToString()}", TipoLog.LOG_INFO);
                // Sorting before the loop keeps rows with the same Fecha in input order. For rows
                // of one receipt to share an index, they must be adjacent after this sort.
                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

                // foreach enumerates the sorted List, and nothing in the loop changes _body, so
                // the enumeration runs to the end.
                foreach (var item in _body)
                {
                    column = 1;
                    // The maximum retention and transfer counts across the whole collection. They
                    // decide how many numbered tax slots each row pads.
                    countMaxDocumentoRelacionadoRetenciones =
                        ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDRPerso(_bodyReporte.ParametrosReportePagos);
                    countMaxDocumentoRelacionadoTraslados =
                        ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDRPerso(_bodyReporte.ParametrosReportePagos);

                    // The index increments only when the UUID differs from the row above. For
                    // example, receipts A, A, B, A are numbered 1, 1, 2, 3.
                    if (lastUuidPago != item.Comprobante.UUID)
                    {
                        // The comparison uses string inequality. A null UUID differs from the
                        // starting value and gets a number, and two adjacent rows whose UUID is
                        // null share one number.
                        lastUuidPago = item.Comprobante.UUID;
                        // Raised before the index cell is written, so the first receipt is
                        // numbered 1.
                        contadorRegistros++;
                    }

                    //BG Color
                    BGColor(fila, item.Comprobante.Status, item.Comprobante.TipoComprobante);

                    // Unlike the header-only layout, this writes contadorRegistros. Rows of one
                    // receipt therefore repeat the same number.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, column, contadorRegistros.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                    column++;
                    int contadorColumnaReporte = 0;
                    // The receipt blocks here repeat the receipt-only layout block for block. A
                    // receipt header added to only one of the two loops appears only in that
                    // layout.
                    if (DictListaColulumnas.ContainsValue("UUID"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID"); ;
                        // This UUID is the same value compared at the top of the loop to decide
                        // the index, so the UUID column and the index column change together.
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.UUID);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("NoCertificado"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.NumeroCertificado);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                        // Nothing earlier in this loop reads TimbreFiscal, so for a receipt
                        // without a stamp NoCertificadoSAT passes null. The Fecha Timbrado block
                        // below reads the same object with plain access.
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Certificado"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Certificado);
                    }
                    if (DictListaColulumnas.ContainsValue("Sello"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Sello);
                    }
                    if (DictListaColulumnas.ContainsValue("Confirmación"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Confirmacion);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Emisor?.FacAtrAdquirente);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Folio"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Folio);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                        // Each item is written in full, so every row of one receipt repeats these
                        // receipt values. Only the payment and related-document columns differ
                        // between such rows.
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Fecha);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.TimbreFiscal.FechaTimbrado);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Movimiento"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Movimiento);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Versión"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Version);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Receptor.RFC);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Receptor.Nombre);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor.RegimenFiscalReceptor));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Receptor.DomicilioFiscalReceptor);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor.UsoCFDI));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Emisor.RFC);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Emisor.Nombre);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor.RegimenFiscal));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Exportación"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertExportacionUtil(item.Comprobante?.Exportacion));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("PACCertificador"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.PacCertificador);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Estatus"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Status);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertTipoComprobante(item.Comprobante?.TipoComprobante));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Serie"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Serie);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.LugarExpedicion);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Método de Pago"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertMetodoPago(item.Comprobante?.MetodoPago));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertFormaPagoUtil(item.Comprobante?.FormaPago));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.CondicionesPago);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Moneda"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertMoneda(item.Comprobante?.Moneda));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.TipoCambio);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Descripción"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.Descripcion);
                    }
                    if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalTrasladadoIVA);
                    }
                    if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalTrasladadoIEPS);
                    }
                    if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidoIVA);
                    }
                    if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidoIEPS);
                    }
                    if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidoISR);
                    }
                    if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalTrasladado);
                    }
                    if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.TotalRetenidos);
                    }
                    if (DictListaColulumnas.ContainsValue("SubTotal"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.SubTotal);
                    }
                    if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Comprobante?.MotivoDescuento);
                    }
                    if (DictListaColulumnas.ContainsValue("Descuento"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.Descuento);
                        _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                    }
                    if (DictListaColulumnas.ContainsValue("Total"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                        _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Comprobante?.Total);
                    }
                    if (DictListaColulumnas.ContainsValue("Factura Global"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                        if (item?.Comprobante?.InformacionGlobal != null && item?.Comprobante?.Version == "4.0")
                        {
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "Si");
                        }
                        else if (item?.Comprobante?.InformacionGlobal == null && item?.Comprobante?.Version == "4.0")
                        {
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "No");
                        }
                        else
                        {
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                        }
                    }
                    if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante?.InformacionGlobal?.Periodicidad));
                    }
                    if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            CFDIUtil.convertMesesUtil(item.Comprobante?.InformacionGlobal?.Meses));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            item.Comprobante?.InformacionGlobal?.Ano);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            item.Comprobante?.UUIDSutitucion ?? item.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            item.Comprobante?.Motivo ?? item.Comprobante?.ComprobanteModell?.Motivo);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Cancelable"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            item.Comprobante?.Cancelable ?? item.Comprobante?.ComprobanteModell?.Cancelable);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            item.Comprobante?.EstatusCancelacion ?? item.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                            FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    //CFDI PAGOS
                    if (DictListaColulumnas.ContainsValue("Pagos | Versión"))
                    {
                        contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Versión");
                        // This block sits outside every flag, so the payment version is written
                        // whenever its header is selected, even with _IsPagosPago false. Pago?.
                        // gives null for a row with no Pago.
                        _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.Version);
                        _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                    }
                    // Payment fields are written only when the caller enabled the payment section.
                    // A selected header with the flag off leaves its cell unwritten.
                    if (_IsPagosPago)
                    {
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago FechaPago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago FechaPago");
                            // FechaPago is written as stored, with AutoFit. Most other payment
                            // fields in this group get no AutoFit and keep their column width.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.FechaPago);
                            _workbookManager.getWorksheet().Column(contadorColumnaReporte + (column)).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago FormaDePagoP"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago FormaDePagoP");
                            // FormaDePagoP goes through the same convertFormaPagoUtil as the
                            // receipt's Forma de Pago, so both columns present codes in the same
                            // way.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                CFDIUtil.convertFormaPagoUtil(item.Pago?.FormaPago));
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago MonedaP"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago MonedaP");
                            // convertMoneda formats the payment currency here, as it does the
                            // receipt's Moneda. The related document's MonedaDR and Moneda columns
                            // are written raw.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, CFDIUtil.convertMoneda(item.Pago?.Moneda));
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago TipoCambioP"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago TipoCambioP");
                            // The exchange rate is written through setCellValueBorder, unlike the
                            // amount columns, which use setCellValueBorderNumber.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.TipoCambio);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago Monto"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago Monto");
                            // Monto is the only plain payment amount in this group that gets
                            // NUMBER_FORMAT after writing. For example, 1500 shows as $ 1,500.00.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item.Pago?.Monto);
                            _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago NumOperacion"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago NumOperacion");
                            // From NumOperacion through SelloPago the fields are copied raw, with
                            // no converter, number format or AutoFit. Each is null when the row
                            // has no Pago.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.NumeroOperacion);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago RfcEmisorCtaOrd"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago RfcEmisorCtaOrd");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.RFCEmisorCuentaOrdinaria);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago NomBancoOrdExt"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago NomBancoOrdExt");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.NombreBancoOrdinarioExterior);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago CtaOrdenante"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago CtaOrdenante");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.CuentaOrdenante);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago RfcEmisorCtaBen"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago RfcEmisorCtaBen");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.RFCEmisorCuentaBeneficiaria);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago CtaBeneficiario"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago CtaBeneficiario");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.CuentaBeneficiaria);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago TipoCadPago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago TipoCadPago");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.TipoCadenaPago);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago CertPago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago CertPago");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.CertificadoPago);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago CadPago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago CadPago");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.CadenaPago);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago SelloPago"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago SelloPago");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item.Pago?.SelloPago);
                        }
                        // The cell holds the sum of all retained tax amounts of the payment. A
                        // null or empty list gives 0, because a null Count compares false with 0.
                        // For example, retentions of 100.00 and 16.00 show as $ 116.00.
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago Retenciones"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago Retenciones");
                            if (item.Pago?.ImpuestosPago?.PagoImpuestosRetenidos?.Count() > 0)
                            {
                                double Importe = 0.0;
                                // The ?. chain here cannot yield null, because the Count check
                                // above passes only when every link is present. The loop adds up
                                // each entry's Importe.
                                foreach (var rf in item.Pago?.ImpuestosPago?.PagoImpuestosRetenidos)
                                {
                                    // Importe is added as a double, so a sum such as 0.1 plus 0.2
                                    // holds a binary approximation. NUMBER_FORMAT rounds the
                                    // display to two decimals.
                                    Importe += rf.Importe;
                                }
                                _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, Importe);
                                _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            else
                            {
                                // Writes the number 0 instead of leaving the cell empty.
                                // NUMBER_FORMAT's zero section then shows a dash, like the padded
                                // tax slots.
                                _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                        }
                        // The same summing rule as for retentions. For example, transfers of
                        // 160.00 and 8.00 show as $ 168.00, and no transfers show as a dash
                        // through the zero section of NUMBER_FORMAT.
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago Traslados"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago Traslados");
                            // Same null rule as for retentions: a missing Pago, ImpuestosPago or
                            // list gives a null count, which is not greater than 0, so the else
                            // branch writes 0.
                            if (item.Pago?.ImpuestosPago?.PagoImpuestosTrasladados?.Count() > 0)
                            {
                                double Importe = 0.0;
                                foreach (var rf in item.Pago?.ImpuestosPago?.PagoImpuestosTrasladados)
                                {
                                    Importe += rf.Importe;
                                }
                                _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, Importe);
                                _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            else
                            {
                                _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                        }
                    }
                    // Related-document columns and the numbered tax slots are written only when
                    // this flag is set.
                    if (_IsPagoDocRelacionado)
                    {
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado IdDocumento"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado IdDocumento");
                            // Each item carries a single DocumentoRelacionado, and every column in
                            // this group reads from it. The chain
                            // item?.Pago?.DocumentoRelacionado?. turns any missing link into null
                            // instead of an exception.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item?.Pago?.DocumentoRelacionado?.IdDocumento);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado Serie"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado Serie");
                            // Serie and Folio of the related document are written raw, with no
                            // AutoFit, unlike the receipt's own Serie and Folio columns.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item?.Pago?.DocumentoRelacionado?.Serie);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado Folio"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado Folio");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item?.Pago?.DocumentoRelacionado?.Folio);
                        }
                        // MonedaDR and Moneda both read DocumentoRelacionado.Moneda, so the two
                        // columns show the same value.
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado MonedaDR"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado MonedaDR");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item?.Pago?.DocumentoRelacionado?.Moneda);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado EquivalenciaDR"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado EquivalenciaDR");
                            // EquivalenciaDR and ObjetoImpDR are written raw through
                            // setCellValueBorder, not as numbers, so they get no NUMBER_FORMAT.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item?.Pago?.DocumentoRelacionado?.EquivalenciaDR);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado ObjetoImpDR"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado ObjetoImpDR");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item?.Pago?.DocumentoRelacionado?.ObjetoImpDR);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado Moneda"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado Moneda");
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, item?.Pago?.DocumentoRelacionado?.Moneda);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado NumParcialidad"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado NumParcialidad");
                            // NumParcialidad goes through setCellValueBorder, so unlike the three
                            // balance amounts below it gets no NUMBER_FORMAT.
                            _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte,
                                item?.Pago?.DocumentoRelacionado?.NumeroParcialidad);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado ImpSaldoAnt"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado ImpSaldoAnt");
                            // The previous balance, the remaining balance and the paid amount each
                            // get NUMBER_FORMAT after writing. A null from a missing document
                            // reaches setCellValueBorderNumber unchanged.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago?.DocumentoRelacionado?.ImporteSaldoAnterior);
                            _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado ImpSaldoInsoluto"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado ImpSaldoInsoluto");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago?.DocumentoRelacionado?.ImporteSaldoInsoluto);
                            _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Pago DoctoRelacionado ImpPagado"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Pago DoctoRelacionado ImpPagado");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago?.DocumentoRelacionado?.ImportePagado);
                            _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                        }
                        // Numbered retention slots run from 1 to the maximum count in the
                        // collection. The row's own retentions fill the first slots, and the
                        // remaining slots get zero or empty. This keeps every row's slot columns
                        // filled.
                        if (item?.Pago?.DocumentoRelacionado?.PagoRetencionDR?.Count() > 0)
                        {
                            _retenciones = true;
                            // Read again with plain access. The enclosing ?. check has already
                            // shown that Pago, DocumentoRelacionado and the list are all non-null.
                            int countRetenciones =
                                item.Pago.DocumentoRelacionado.PagoRetencionDR.Count();
                            int contador1 = 1;

                            // i runs over the row's own retentions, and contador1 stays equal to i
                            // + 1, the slot number in the header text.
                            for (int i = 0; i < countRetenciones; i++)
                            {
                                // Uses the list's indexer, so entry i fills slot i + 1. For
                                // example, the third retention fills the headers that end in 3.
                                var retenciones = item.Pago.DocumentoRelacionado.PagoRetencionDR[i];

                                // Slot headers embed a 1-based number, for example "Pagos | Pago
                                // Doc.Rel - Base Retención 2" for the second retention. Headers
                                // the caller did not select are skipped even when the row has data
                                // for that slot.
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}"))
                                {
                                    // The slot number is formatted into the header before the
                                    // lookup, and matching is exact. Slot 1 therefore matches only
                                    // a header ending in 1, never one ending in 10.
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}");
                                    // Base, Tipo Factor, Importe, Impuesto and TasaOCuota each
                                    // have their own header per slot. The caller may select any
                                    // subset, and the unselected parts of the slot are skipped.
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                        retenciones.BaseDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}");
                                    // TipoFactorDR goes through the number variant with
                                    // NUMBER_FORMAT, like the amounts. A text value falls into the
                                    // format's text section.
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                        retenciones.TipoFactorDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, retenciones.ImporteDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, retenciones.ImpuestoDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(), $"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}");
                                    // TasaOCuotaDR also gets NUMBER_FORMAT, so a rate of 0.16
                                    // shows as $ 0.16 in this column.
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, retenciones.TasaOCuotaDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                // Advances to the next slot number. After the loop it equals
                                // countRetenciones + 1, which is where padding starts.
                                contador1++;
                            }

                            // The number of slots to pad after the real ones. For example, a
                            // maximum of 3 with 1 retention on this row pads slots 2 and 3. A zero
                            // or negative result skips padding.
                            int countRetencionesDR = countMaxDocumentoRelacionadoRetenciones - countRetenciones;

                            // contador1 continues from the last real slot, so padding starts right
                            // after it.
                            for (int i = 0; i < countRetencionesDR; i++)
                            {
                                // The same five headers are checked for each padded slot. For
                                // example, a maximum of 3 with one real retention writes slots 2
                                // and 3 here.
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}");
                                    // A padded zero shows as a dash through NUMBER_FORMAT's zero
                                    // section, the same as an amount that really is zero.
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}");
                                    // In padded slots, TasaOCuota gets an empty value while Base,
                                    // Tipo Factor, Importe and Impuesto get 0.
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                contador1++;
                            }
                        }
                        else
                        {
                            // This row has no retentions, so every slot from 1 to the collection
                            // maximum is blanked.
                            int contador1 = 1;
                            // Runs countMaxDocumentoRelacionadoRetenciones passes, one per slot
                            // number, starting at slot 1 because this row has no real retentions.
                            for (int i = 0; i < countMaxDocumentoRelacionadoRetenciones; i++)
                            {
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}");
                                    // In this pass Tipo Factor and Impuesto get an empty string
                                    // through setCellValueBorder, while Base and Importe get the
                                    // number 0, which NUMBER_FORMAT shows as a dash.
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                contador1++;
                            }

                            // The second pass restarts at slot 1 and rewrites the same cells. Its
                            // values remain: Base, Importe and TasaOCuota end as 0, and Tipo
                            // Factor and Impuesto end empty.
                            contador1 = 1;

                            for (int i = 0; i < countMaxDocumentoRelacionadoRetenciones; i++)
                            {

                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}"))
                                {

                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Base Retención {contador1.ToString()}");

                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - TasaOCuota Retención {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                contador1++;
                            }
                        }
                        // Transferred taxes follow the same slot scheme as retentions, with
                        // headers ending in "Traslado N".
                        if (item?.Pago?.DocumentoRelacionado?.PagoTrasladadoDR?.Count() > 0)
                        {
                            // Counts the row's transfers. The enclosing check has already shown
                            // the list is non-null, so Count() here returns a real count.
                            int countTraslados = item.Pago.DocumentoRelacionado.PagoTrasladadoDR.Count();
                            _traslados = true;
                            int contador1 = 1;
                            // Same numbering as for retentions: entry i fills transfer slot i + 1,
                            // and after the loop contador1 is countTraslados + 1.
                            for (int i = 0; i < countTraslados; i++)
                            {
                                // The ?. guards stop at Pago. DocumentoRelacionado is read
                                // directly, which the enclosing check has already confirmed is
                                // non-null.
                                var pagoTrasladados = item?.Pago?.DocumentoRelacionado.PagoTrasladadoDR[i];

                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}");
                                    // The transfer slots use the same five-header scheme per slot
                                    // as the retention slots, with Traslado in place of Retención
                                    // in each header.
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                        pagoTrasladados.BaseDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                        pagoTrasladados.TipoFactorDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                        pagoTrasladados.ImporteDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                        pagoTrasladados.ImpuestoDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, pagoTrasladados.TasaOCuotaDR);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                contador1++;
                            }

                            // For example, a maximum of 4 with 2 transfers on this row pads slots
                            // 3 and 4 with zeros and empty cells.
                            int countTrasladosDRNew = countMaxDocumentoRelacionadoTraslados - countTraslados;

                            // Runs countMaxDocumentoRelacionadoTraslados - countTraslados passes.
                            // A difference of zero or less writes nothing.
                            for (int i = 0; i < countTrasladosDRNew; i++)
                            {
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(), $"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}");
                                    // A padded transfer slot gets 0 in TasaOCuota, while a padded
                                    // retention slot gets an empty value there, so the two groups
                                    // show different blanks in that column.
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                contador1++;
                            }
                        }
                        else
                        {
                            // This row has no transfers, so slots 1 up to the collection maximum
                            // are blanked.
                            int contador1 = 1;
                            // First pass of the no-transfer branch. Slots 1 up to the collection
                            // maximum get 0 in Base, Importe and TasaOCuota, and an empty string
                            // in Tipo Factor and Impuesto.
                            for (int i = 0; i < countMaxDocumentoRelacionadoTraslados; i++)
                            {
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(), $"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte =
                                        Array.IndexOf(DictListaColulumnas.Values.ToArray(), $"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                contador1++;
                            }

                            // contador1 is not reset here, so this pass addresses slots max+1
                            // through 2×max. Cells are written only if headers with those numbers
                            // exist in the dictionary.
                            for (int i = 0; i < countMaxDocumentoRelacionadoTraslados; i++)
                            {

                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}"))
                                {

                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Base Traslado {contador1.ToString()}");

                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Tipo Factor Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Importe Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - Impuesto Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorder(fila, column + contadorColumnaReporte, "");
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue($"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}"))
                                {
                                    contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(),
                                        $"Pagos | Pago Doc.Rel - TasaOCuota Traslado {contador1.ToString()}");
                                    _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, 0);
                                    _workbookManager.getWorksheet().Cells[fila, column + contadorColumnaReporte].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                contador1++;
                            }
                        }
                    }
                    // Totals use item?.Pago.Totales. When this flag is set, each item must have a
                    // non-null Pago, or the line throws.
                    if (_IsPagosTotales)
                    {
                        // Each total is written raw through setCellValueBorderNumber with no
                        // NUMBER_FORMAT, unlike the payment and related-document amounts.
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalRetencionesIVA"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalRetencionesIVA");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item?.Pago.Totales?.TotalRetencionesIVA);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalRetencionesISR"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalRetencionesISR");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item?.Pago.Totales?.TotalRetencionesISR);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalRetencionesIEPS"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalRetencionesIEPS");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item?.Pago.Totales?.TotalRetencionesIEPS);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalTrasladosBaseIVA16"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalTrasladosBaseIVA16");
                            // The IVA totals come in Base and Impuesto pairs for the suffixes 16,
                            // 8 and 0, plus BaseIVAExento, which has no matching Impuesto header.
                            // Each member of a pair has its own header and can be selected alone.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago.Totales?.TotalTrasladosBaseIVA16);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalTrasladosImpuestoIVA16"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalTrasladosImpuestoIVA16");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago.Totales?.TotalTrasladosImpuestoIVA16);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalTrasladosBaseIVA8"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalTrasladosBaseIVA8");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item?.Pago.Totales?.TotalTrasladosBaseIVA8);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalTrasladosImpuestoIVA8"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalTrasladosImpuestoIVA8");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago.Totales?.TotalTrasladosImpuestoIVA8);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalTrasladosBaseIVA0"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalTrasladosBaseIVA0");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item?.Pago.Totales?.TotalTrasladosBaseIVA0);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalTrasladosImpuestoIVA0"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalTrasladosImpuestoIVA0");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago.Totales?.TotalTrasladosImpuestoIVA0);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales TotalTrasladosBaseIVAExento"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales TotalTrasladosBaseIVAExento");
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte,
                                item?.Pago.Totales?.TotalTrasladosBaseIVAExento);
                        }
                        if (DictListaColulumnas.ContainsValue("Pagos | Totales MontoTotalPagos"))
                        {
                            contadorColumnaReporte = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Pagos | Totales MontoTotalPagos");
                            // MontoTotalPagos is the last column this loop writes for a row. A
                            // selected header that matches none of these blocks stays empty,
                            // wherever it sits in Values.
                            _workbookManager.setCellValueBorderNumber(fila, column + contadorColumnaReporte, item?.Pago.Totales?.MontoTotalPagos);
                        }
                    }
                    // One sheet row per item, so a receipt with several payment entries takes
                    // several rows.
                    fila++;
                    contadorIndice++;
                }
                // This check runs once after the loop, not per row.
                if (total > 50)
                {
                    LoggerService.LogInfo($"total: {totalR.ToString()} - {countIndex.ToString()}", TipoLog.LOG_INFO);
                    total = 0;
                }
                total++;
                totalR++;
                // Written once after the loop, so for this layout the log shows one start entry
                // and one end entry, whatever the row count.
                LoggerService.LogInfo($"Se termino de generar el reporte personalizado", TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Resets the row to a solid white fill. The status and type arguments are accepted but not
        /// read, so every row looks the same.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // EPPlus accepts a background colour only after the fill pattern is set, so Solid is
            // assigned before SetColor. In the other order, SetColor throws.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            // The style is set on the whole worksheet row, so cells beyond the last data column
            // get the white fill too.
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.White);
        }

        /// <summary>
        /// Releases the workbook manager and forces a full collection to free the sheet memory.
        /// After this, _body is null, so createPagoBody and save must not be called again.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body.ToList().Clear();

            _body = null;
            _body = null;

            // The manager is disposed before the forced collection, so whatever it releases is
            // already unreferenced when the collection runs.
            _workbookManager.Dispose();
            // Waiting for finalizers before Collect lets objects freed by finalizers be reclaimed
            // in the same generation-2 pass.
            GC.WaitForPendingFinalizers();
            // Collect(2) asks for a blocking collection of generations 0, 1 and 2 on the calling
            // thread, so Dispose does not return until that collection finishes.
            GC.Collect(2);
        }

        /// <summary>
        /// Writes CSV when the report format is CSV, and the workbook format otherwise. Any
        /// exception is logged and rethrown, so the caller only gets this back when the file was
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            // Both branches sit inside one try, so a failure in either the CSV conversion or the
            // workbook save takes the same logging path.
            try
            {
                // CSV output is produced from the already filled workbook, so the body must be
                // created before save is called.
                if (TipoFormatoReporte.CSV == _TipoFormatoReporte)
                {
                    // The CSV is built from the worksheet the manager already holds and written at
                    // path. On this branch no workbook file is written.
                    ConvertXlsxToCsvUtil.convertToCSV(path, _workbookManager);
                }
                else
                {
                    // Every format value other than CSV takes this branch, not only XLSX.
                    _workbookManager.save(path);
                }

                // This log line is reached only when the save call did not throw.
                LoggerService.LogInfo($"Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                // Only ex.Message goes to the log. The bare throw below keeps the stack trace for
                // the caller.
                LoggerService.LogError("Error en guardar el reporte personalizado| " + ex.Message, TipoLog.LOG_INFO);
                // A bare throw rethrows the same exception object with its original stack trace;
                // throw ex would start the trace again here.
                throw;
            }
            // Reached only when the chosen save branch did not throw. It returns the same instance
            // to the caller.
            return this;
        }
    }
}
