/*
 * Builds the data rows of a custom invoice report on an EPPlus worksheet, then saves the workbook
 * as XLSX or converts it to CSV. The constructor only stores the workbook manager, the items, the
 * header dictionary and the selected line-item columns. create then runs
 * createConceptoImpuestoBody, and save is called last to write the file. The body method sorts the
 * items newest first and, depending on whether any line-item columns were chosen, writes one row
 * per item or one row per transferred or withheld tax of each item, repeating the invoice fields
 * on each. The field fila is the shared write position: every row-writing step uses it and
 * advances it, so rows never overlap, and BGColor styles each row before its cells are filled.
 */
using Common.Loggin;
using Reporteador.src.Utils;
using System.Collections.Generic;
using Reporteador.src.Parametros;
using System.Linq;
using System.Drawing;
using Common.src.Utilerias.CFDI;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    /// <summary>
    /// Cells are placed by header name rather than by a fixed column. A value goes in column 2 plus
    /// the position of its name in DictListaColulumnas.Values, and column 1 always holds a running
    /// counter.
    /// </summary>
    public class CrearBodyConceptos : IReporter, System.IDisposable
    {
        /// <summary>
        /// Every cell value, AutoFit, number format and row style in this class goes through this
        /// manager or through the worksheet its getWorksheet returns. It is assigned once in the
        /// constructor and never replaced, so the rows from every call land on the sheet it
        /// exposes. getWorksheet is called again at each AutoFit or format change instead of being
        /// held in a local, so each of those calls touches whatever sheet the manager returns at
        /// that moment.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Holds the items to write. createConceptoImpuestoBody replaces it with a sorted List
        /// before its loop, so after the first call the field holds a materialised copy in
        /// descending Fecha order rather than the sequence the caller passed in. A second call
        /// sorts that list again. Because the sort is stable and the order already descends, the
        /// list comes out unchanged, and the second call writes the same items again below the
        /// first set.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _body;
        /// <summary>
        /// Copied from the builder in the constructor and read only by save. There, the CSV value
        /// sends the output through the CSV converter and every other value saves the XLSX
        /// workbook. The field is public, so a caller may change it after construction; the value
        /// present when save runs decides the output format, not the one the builder had.
        /// </summary>
        public Common.src.Enum.TipoFormatoReporte _TipoFormatoReporte;
        /// <summary>
        /// Excel accounting format with a "$" sign: negatives in parentheses, zero shown as a dash,
        /// and text passed through. Only the cells it is assigned to get it; other numeric cells
        /// keep whatever setCellValueBorderNumber applies.
        /// </summary>
        private string NUMBER_FORMAT = "_(\"$\"* #,##0.00_);_(\"$\"* \\(#,##0.00\\);_(\"$\"* \"-\"??_);_(@_)";
        /// <summary>
        /// Only its Count is read in this class: zero selects the invoice-level layout and any
        /// positive count selects the line-item layout. The strings it holds are never compared
        /// with header names, so DictListaColulumnas alone decides which columns appear. The
        /// constructor replaces this initial empty list with a reference to the caller's list, so
        /// the count at the moment the body is built is what matters.
        /// </summary>
        public List<string> ListaColumnasConceptoSeleccionadas = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Next worksheet row to write. Writing starts at row 2, so row 1 is never touched here.
        /// This is a field, so a second call to createConceptoImpuestoBody keeps appending below
        /// the rows already written.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Dark grey background, paired with white text, for the counter cell in column 1 of every
        /// row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Kept from the constructor. The shown code reads only its TipoFormatoReporte, once,
        /// during construction. Changing the builder's format afterwards therefore does not reach
        /// save, which checks the copy in _TipoFormatoReporte instead.
        /// </summary>
        public ParametrosReporteBuilder _bodyReporte;
        /// <summary>
        /// Maps a key to a column header name. Only the values and the order in which Values
        /// enumerates them are used; that order decides every column position.
        /// </summary>
        private Dictionary<int, string> DictListaColulumnas = new Dictionary<int, string>();

        /// <summary>
        /// Stores its arguments without validating or copying them. The dictionary and list are
        /// kept by reference, so header names the caller adds to or removes from its dictionary
        /// before the body is built still change which columns get filled. bodyReporte must not be
        /// null, because its TipoFormatoReporte is read here. No rows are written until create or
        /// createConceptoImpuestoBody is called.
        /// </summary>
        public CrearBodyConceptos(IReporteadorEPPlus workbookManager, ParametrosReporteBuilder bodyReporte, IEnumerable<ParametrosReporteConceptos> bodyConceptos, Dictionary<int, string> dictListaColulumnas, List<string> listaColumnasConceptoSeleccionadas)
        {
            _workbookManager = workbookManager;
            _bodyReporte = bodyReporte;
            // _body may be any IEnumerable. It is not enumerated here; it is first enumerated and
            // sorted when the body is built. A lazy query passed in is therefore evaluated at that
            // point, and any change to its source up to then shows in the report.
            _body = bodyConceptos;
            _TipoFormatoReporte = _bodyReporte.TipoFormatoReporte;
            // Replaces the empty dictionary from the field initialiser. If the same header name
            // appears twice among the values, ContainsValue and IndexOf both find it, but IndexOf
            // returns only the first position. The later position is never written and that column
            // stays empty. Example: values ["Folio", "Serie", "Folio"] put Folio in column 2 and
            // Serie in column 3, and leave column 4 blank.
            DictListaColulumnas = dictListaColulumnas;
            ListaColumnasConceptoSeleccionadas = listaColumnasConceptoSeleccionadas;

        }
        /// <summary>
        /// Writes all body rows. With no line-item columns selected, it writes one row per item of
        /// _body, numbered 1, 2, 3 in column 1. Otherwise each item becomes one row per transferred
        /// tax plus one row per withheld tax, or a single row if it has neither. In that mode
        /// column 1 shows an invoice number that repeats across rows of the same UUID.
        /// </summary>
        /// <summary>
        /// IReporter entry: writes the line-item body built from the constructor's data.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // The rows come from the data stored by the constructor. create must run before save,
            // because save writes only what the workbook holds at that moment; saving first would
            // produce a file without these body rows. Calling create twice appends a second copy
            // of the rows below the first, because fila is not reset.
            createConceptoImpuestoBody();
            return this;
        }

        /// <summary>
        /// Chooses the layout from the size of ListaColumnasConceptoSeleccionadas, sorts _body by
        /// Comprobante.Fecha newest first, then walks the items and writes rows starting at fila.
        /// Each cell's column is found by looking up its header name in DictListaColulumnas.Values.
        /// A known header missing from the dictionary is simply skipped, and a dictionary value
        /// that matches no block leaves its column empty and unbordered. The counters declared
        /// below are locals and restart on every call, while fila keeps its value between calls.
        /// </summary>
        public void createConceptoImpuestoBody()
        {
            // Next column for the current row. It is reset to 1 at the start of each row and then
            // moved to 2, so a header at Values index k lands in column k + 2. Example: Values
            // ["UUID", "Folio"] puts UUID in column 2 and Folio in column 3.
            int num = 1;
            // Row counter for the invoice-only layout. It starts at 1 and goes up once per item.
            int folioIngreso = 1;
            // Counts items since the last progress message. The invoice layout tests it before
            // adding one, so the first message comes while the 5002nd item is handled: columna is
            // then 5001, the first value above 5000. In that same pass it is reset to 0 and raised
            // back to 1.
            int columna = 0;
            // Counts processed items, so the periodic progress message can report how far the loop
            // has gone.
            int totalBytesOperationProgress = 0;
            // The number of items in _body, refreshed on every iteration. It is used only as the
            // total in log text, never to place cells.
            int count = 0;
            // Invoice counter for the line-item layout. It goes up only when the UUID differs from
            // the previous item's. Example: UUIDs A, A, B, A give 1, 1, 2, 3.
            int i = 0;
            // Used only by the line-item layout, where it counts every item handled, whatever its
            // UUID. Its log lines read 1 of n, 2 of n and so on, while i counts runs of equal
            // UUIDs.
            int j = 0;
           
            // An empty selection of line-item columns picks the invoice-level layout, which writes
            // no concept or tax columns.
            if (ListaColumnasConceptoSeleccionadas.Count <= 0 || ListaColumnasConceptoSeleccionadas == null)
            {

                // Newest invoices first. OrderByDescending is stable, so items with equal Fecha
                // keep their input order. Every item must have a non-null Comprobante, or the sort
                // throws.
                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

                // The bound is evaluated on each pass. _body is a List at this point, so Count()
                // reads its size directly and the loop runs once per sorted item. An empty _body
                // writes no row, logs nothing and leaves fila where it was.
                for (int f = 0; f < _body.Count(); f++)
                {
                    // Takes the f-th item in sorted order. ToList builds a list from _body each
                    // time with the same element order as the sorted list, so index f always names
                    // the same item it would in _body itself.
                    ParametrosReporteConceptos comprobanteView = _body.ToList()[f];
                    count = _body.Count();
                    // Logs at info level on every item, together with the message just below. A
                    // report of n items therefore produces 2n of these lines, besides the
                    // occasional progress line.
                    LoggerService.LogInfo("Se iniciará  la escritura en el reporte personalizado: " + count.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    // In this layout i only feeds the log message; column 1 shows folioIngreso. i
                    // starts at 0 and is raised before logging, while folioIngreso starts at 1 and
                    // is raised after writing. For three items both show 1, 2 and 3 in step.
                    i++;
                    LoggerService.LogInfo(string.Format("Generando el reporte personalizado | Total: {0}- {1}", i, count.ToString()), Common.src.Enum.TipoLog.LOG_INFO);
                    // Reads TimbreFiscal without a null check, so every Comprobante must have a
                    // TimbreFiscal.
                    string fechaTimbrado = Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobanteView.Comprobante.TimbreFiscal.FechaTimbrado);

                    // A count cannot be below zero, so inside the outer branch Count is 0 and this
                    // test passes for every item. The block therefore runs once per item, and
                    // every item gets exactly one row.
                    if (ListaColumnasConceptoSeleccionadas.Count == 0 || ListaColumnasConceptoSeleccionadas == null)
                    {
                        num = 1;
                        // The row fill is applied before the counter cell is written, so the
                        // counter cell's own colours are set on top of the row style.
                        BGColor(fila, comprobanteView.Comprobante.Status, comprobanteView.Comprobante.Tipo);
                        // folioIngreso is passed as text, and this setter gives the cell white
                        // font on the dark grey background. folioIngreso rises once per item in
                        // this layout, so each item gets its own number: the newest is 1, the next
                        // 2, and so on, even when two items share a UUID.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, num, folioIngreso.ToString(), Color.White, RGB_COLOR_HEADER);
                        num++;
                        // indice is overwritten in every block before it is used, so a position
                        // found for one header never carries over into the next cell.
                        var indice = 0;
                        // ContainsValue guarantees IndexOf below returns 0 or more. The same
                        // check-then-lookup pair repeats for every optional column.
                        if (DictListaColulumnas.ContainsValue("UUID"))
                        {
                            // ToArray takes Values in the dictionary's enumeration order, which is
                            // the order that fixes columns. The array is rebuilt in every block,
                            // but the result depends only on the dictionary, so every row puts the
                            // same header in the same column. Example: values ["Folio", "UUID",
                            // "Serie"] give UUID index 1, so it is written to column num + 1 = 3.
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                            // Comprobante was already read directly by the sort and by the
                            // TimbreFiscal lookup above, so it is non-null here. A null UUID still
                            // reaches the setter as null.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUID);
                            // AutoFit runs once for each row written, so this column's width is
                            // refitted after each new value rather than once at the end. indice +
                            // num is the same column as num + indice in the write above, so the
                            // refitted column is the one just written.
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("NoCertificado"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                            // The NoCertificado header is filled from NumeroCertificado. The
                            // header text and the property name differ, so renaming either one
                            // means changing the quoted string and the property separately, in
                            // every layout where they appear.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.NumeroCertificado);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                            // TimbreFiscal is guarded with ?. in this column, so a missing SAT
                            // certificate number yields null rather than an error. The
                            // FechaTimbrado read earlier in the same iteration has already
                            // required TimbreFiscal to exist.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        // Certificado and Sello are written without AutoFit. Their columns keep
                        // the width they already have.
                        if (DictListaColulumnas.ContainsValue("Certificado"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Certificado);
                        }
                        if (DictListaColulumnas.ContainsValue("Sello"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Sello);
                        }
                        if (DictListaColulumnas.ContainsValue("Confirmación"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                            // Headers are matched by exact string equality, accents and case
                            // included. A dictionary value spelled Confirmacion, without the
                            // accent, would match no block, and its column would stay empty while
                            // the rest of the row is filled.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Confirmacion);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                            // Emisor is guarded here with ?., while the RFC Emisor, Razón Social
                            // Emisor and Régimen Fiscal Emisor columns below read Emisor directly.
                            // Those three need an Emisor on every Comprobante when they are
                            // selected.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor?.FacAtrAdquirente);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Folio"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Folio);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                            // Fecha is the sort key, so within one call the dates in this column
                            // never increase going down: each row's date is equal to or earlier
                            // than the row above.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Fecha);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                            // Only Comprobante is null-guarded in this chain; TimbreFiscal is read
                            // directly. The FechaTimbrado value is handed to setCellValueBorder as
                            // it is, so that setter decides how the date is shown.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal.FechaTimbrado);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Movimiento"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Movimiento);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Versión"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                            // Version is written as stored. The same value decides the Factura
                            // Global column further down, where only the exact text "4.0" produces
                            // Si or No.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Version);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                            // Receptor is read without ?., so every Comprobante needs a Receptor
                            // whenever any of the five Receptor columns is selected. The four that
                            // follow read it the same way.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.RFC);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.Nombre);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                            // The raw RegimenFiscalReceptor code goes through
                            // convertRegimenFiscalUtil, and the cell receives the text it returns.
                            // The issuer's regime further down uses the same converter, so both
                            // regime columns share one format.
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Receptor.RegimenFiscalReceptor));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                            // DomicilioFiscalReceptor is written raw, with no converter, unlike
                            // the regime and Uso CFDI columns on either side of it.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.DomicilioFiscalReceptor);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                            // UsoCFDI is converted through convertUsoCFDIUtil before writing. The
                            // same direct Receptor dereference applies as in the other Receptor
                            // columns.
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertUsoCFDIUtil(comprobanteView.Comprobante?.Receptor.UsoCFDI));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.RFC);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.Nombre);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Emisor.RegimenFiscal));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Exportación"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                            // Exportacion goes through its own converter. As in every converted
                            // column, whatever the converter returns for a null or unrecognised
                            // code is written unchanged.
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertExportacionUtil(comprobanteView.Comprobante?.Exportacion));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("PACCertificador"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.PacCertificador);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Estatus"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                            // Status is written raw, with no converter, unlike Tipo de Comprobante
                            // just below.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Status);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                            // TipoComprobante is converted before writing. It is a different
                            // member from Tipo, which is passed to BGColor and never written to
                            // any cell.
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertTipoComprobante(comprobanteView.Comprobante?.TipoComprobante));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Serie"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Serie);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.LugarExpedicion);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Método de Pago"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                            // Método de Pago and Forma de Pago use different converters,
                            // convertMetodoPago and convertFormaPagoUtil, so each column's wording
                            // is set by its own helper.
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMetodoPago(comprobanteView.Comprobante?.MetodoPago));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertFormaPagoUtil(comprobanteView.Comprobante?.FormaPago));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.CondicionesPago);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Moneda"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                            // Moneda is converted, while Tipo de Cambio just below is written raw,
                            // so the currency and rate columns are formatted by different means.
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMoneda(comprobanteView.Comprobante?.Moneda));
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                            // TipoCambio goes through the plain bordered setter, not the number
                            // setter used for the totals below, and gets no NUMBER_FORMAT.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TipoCambio);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Descripción"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                            // Descripción gets no AutoFit, so long descriptions do not widen their
                            // column. The same holds for Motivo de Descuento and the total columns
                            // below.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Descripcion);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                            // From here the totals use setCellValueBorderNumber, the numeric
                            // variant of the border setter. None of these total columns is
                            // refitted, so their widths stay as they were before the body was
                            // written.
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIVA);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIEPS);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIVA);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIEPS);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoISR);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                            // TotalTrasladado and TotalRetenidos fill the two Total Impuestos
                            // columns. The per-tax totals above come from separate members, and
                            // the shown code never adds them up.
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladado);
                        }
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidos);
                        }
                        if (DictListaColulumnas.ContainsValue("SubTotal"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                            // SubTotal, Descuento and Total appear in that order in the code, but
                            // the sheet order comes from the dictionary, not from the order of
                            // these blocks. Moving a block changes nothing on the sheet.
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.SubTotal);
                        }
                        if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.MotivoDescuento);
                        }
                        if (DictListaColulumnas.ContainsValue("Descuento"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Descuento);
                            // Only Descuento gets NUMBER_FORMAT here; the other totals use
                            // whatever format setCellValueBorderNumber applies.
                            _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                        }
                        if (DictListaColulumnas.ContainsValue("Total"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                            // Total is written without NUMBER_FORMAT. On one row, Descuento can
                            // show a $ sign and a dash for zero while Total shows whatever
                            // setCellValueBorderNumber gives it.
                            _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Total);
                        }
                        // "Si" or "No" is written only for version "4.0" invoices, depending on
                        // whether InformacionGlobal is present. Any other version, including a
                        // null one, gets an empty cell.
                        if (DictListaColulumnas.ContainsValue("Factura Global"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                            // Version is compared with "4.0" by exact string equality. Example:
                            // version "3.3" with InformacionGlobal set falls to the last branch
                            // and gets an empty cell, while "4.0" with no InformacionGlobal gets
                            // No.
                            if (comprobanteView?.Comprobante?.InformacionGlobal != null && comprobanteView?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, num + indice, "Si");
                            }
                            else if (comprobanteView?.Comprobante?.InformacionGlobal == null && comprobanteView?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, num + indice, "No");
                            }
                            else
                            {
                                // The empty string still goes through the bordered setter, so the
                                // cell is bordered even when neither Si nor No applies.
                                _workbookManager.setCellValueBorder(fila, num + indice, "");
                            }
                        }
                        if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                            // InformacionGlobal?. passes null to the converter when the invoice
                            // has no global-invoice data, so the cell receives whatever the
                            // converter returns for null. This column is not refitted, unlike
                            // Meses and Año below.
                            _workbookManager.setCellValueBorder(fila, num + indice, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(comprobanteView.Comprobante?.InformacionGlobal?.Periodicidad));
                        }
                        if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMesesUtil(comprobanteView.Comprobante?.InformacionGlobal?.Meses));
                            // Meses is converted and this column refitted, while Periodicidad
                            // above keeps its width.
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                            // Ano is written as stored, and as null when InformacionGlobal is
                            // missing.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.InformacionGlobal?.Ano);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                            // The cancellation columns take the value from Comprobante first and
                            // fall back to ComprobanteModell only when the first is null.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUIDSutitucion ?? comprobanteView.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                            // Motivo follows the same two-step lookup: Comprobante.Motivo when
                            // present, otherwise ComprobanteModell.Motivo. ComprobanteModell is
                            // itself ?.-guarded, so a missing one yields null rather than an
                            // error.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Motivo ?? comprobanteView.Comprobante?.ComprobanteModell?.Motivo);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Cancelable"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                            // If Cancelable is null on Comprobante, and ComprobanteModell is
                            // missing or holds no value either, null is written to the cell.
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Cancelable ?? comprobanteView.Comprobante?.ComprobanteModell?.Cancelable);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                            _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.EstatusCancelacion ?? comprobanteView.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                        {
                            indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                            // FechaCancelacion is read without a null check on Comprobante, unlike
                            // most fields in this block.
                            _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobanteView.Comprobante.FechaCancelacion));
                            // The helper returns a string, so this column holds text, and AutoFit
                            // sizes the column to it.
                            _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                        }
                        // Moves to the next row only after every selected column of this invoice
                        // is written. Every column of a row shares one fila value.
                        fila++;
                        // Gives the next item the next number for column 1. It moves only inside
                        // this block, once per item, in step with fila.
                        folioIngreso++;
                    }

                    // Logs progress about once every 5000 items instead of on every item.
                    if (columna > 5000)
                    {
                        // totalBytesOperationProgress counts the items finished before this one,
                        // so the first message reads Total: 5001 - n while the 5002nd item is
                        // being handled.
                        LoggerService.LogInfo("Total: " + totalBytesOperationProgress.ToString() + " - " + count.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                        // After the reset, columna is raised to 1 just below in the same pass, so
                        // later messages come every 5001 items: the second appears on item 10003.
                        columna = 0;
                    }
                    columna++;
                    // Both counters rise once per item, after the test, so the logged total is one
                    // behind the item being handled.
                    totalBytesOperationProgress++;
                }
            }
            else
            {
                // Holds the UUID of the previous item, so a run of equal UUIDs shares one number
                // in column 1. UUIDs are compared by exact string equality, so two spellings that
                // differ only in letter case count as different invoices.
                string factura = "";
                // Same newest-first ordering. Items of one invoice stay together only if they are
                // already adjacent in the input or share the same Fecha.
                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

                // Same loop shape as the invoice layout, but each pass can write several rows: one
                // per transferred tax and one per withheld tax, or a single row when the item has
                // neither.
                for (int k = 0; k < _body.Count(); k++)
                {
                    ParametrosReporteConceptos comprobanteView = _body.ToList()[k];
                   // Starts a new invoice number whenever the UUID changes. The number is shared
                   // by all rows produced from consecutive items with that UUID.
                   if(factura != comprobanteView.Comprobante.UUID)
                    {
                        // Comprobante.UUID is read directly here, so every item needs a
                        // Comprobante, which the sort above already requires.
                        factura = comprobanteView.Comprobante.UUID;
                        i++;
                    }
                   
                    // j counts items, not rows: an item that expands into three tax rows still
                    // adds one.
                    j++;
                    count = _body.Count();
                    // Nothing resets columna inside this loop, so after n items it equals n when
                    // it is tested after the loop.
                    columna++;
                    // Logs once per item, with j and the item count, so n items give n info lines
                    // here.
                    LoggerService.LogInfo("Generando el reporte personalizado | Total: " + j.ToString() + "- " + count.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    // TimbreFiscal is dereferenced here, so every item in this layout needs one,
                    // whichever columns are selected.
                    string fechaTimbrado = Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobanteView.Comprobante.TimbreFiscal.FechaTimbrado);
                    
                    // This condition is always true whenever the loop runs, so every item is
                    // written.
                    if (ListaColumnasConceptoSeleccionadas.Count > 0 || ListaColumnasConceptoSeleccionadas != null)
                    {
                        // Resets the column cursor for the first row this item may write. Each tax
                        // loop and the fallback block reset it again for their own rows.
                        num = 1;
                        // Writes the counter cell for the current row. If the item has taxes, the
                        // loops below overwrite this same row, because fila has not moved yet.
                        BGColor(fila, comprobanteView.Comprobante.Status, comprobanteView.Comprobante.Tipo);
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, num, i.ToString(), Color.White, RGB_COLOR_HEADER);
                        num++;
                        // Declared once per item and reassigned before every use inside the tax
                        // loops and the fallback block.
                        var indice = 0;
                        // When Concepto is null, the ?. chain yields null, the comparison is false
                        // and this block is skipped. When Concepto is present,
                        // ConceptoImpuestosTrasladados must not be null, or ToList throws.
                        if(comprobanteView?.Concepto?.ConceptoImpuestosTrasladados.ToList().Count > 0)
                        {
                            // One row per transferred tax. The invoice and concept columns repeat
                            // on each row, and only the tax columns differ.
                            foreach (var impuestoT in comprobanteView.Concepto.ConceptoImpuestosTrasladados)
                            {
                                // Resets the column base, because every tax row starts again at
                                // column 1.
                                num = 1;
                                // BGColor runs again for every tax row because fila has moved, so
                                // each row gets its own fill before any of its cells is written.
                                BGColor(fila, comprobanteView.Comprobante.Status, comprobanteView.Comprobante.Tipo);
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, num, i.ToString(), Color.White, RGB_COLOR_HEADER);
                                num++;

                                // From here down to the totals, the invoice columns repeat the
                                // blocks of the invoice layout. The only difference is that column
                                // 1 shows i instead of folioIngreso.
                                if (DictListaColulumnas.ContainsValue("UUID"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                                    // UUID is written on every tax row of the item, so each row
                                    // identifies its invoice even when the sheet is filtered or
                                    // sorted.
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUID);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("NoCertificado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.NumeroCertificado);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Certificado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Certificado);
                                }
                                if (DictListaColulumnas.ContainsValue("Sello"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Sello);
                                }
                                if (DictListaColulumnas.ContainsValue("Confirmación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Confirmacion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor?.FacAtrAdquirente);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Folio"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Folio);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Fecha);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal.FechaTimbrado);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Movimiento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Movimiento);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Versión"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Version);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.RFC);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.Nombre);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Receptor.RegimenFiscalReceptor));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.DomicilioFiscalReceptor);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertUsoCFDIUtil(comprobanteView.Comprobante?.Receptor.UsoCFDI));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.RFC);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.Nombre);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Emisor.RegimenFiscal));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Exportación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertExportacionUtil(comprobanteView.Comprobante?.Exportacion));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("PACCertificador"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.PacCertificador);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Estatus"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Status);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertTipoComprobante(comprobanteView.Comprobante?.TipoComprobante));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Serie"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Serie);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.LugarExpedicion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Método de Pago"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMetodoPago(comprobanteView.Comprobante?.MetodoPago));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertFormaPagoUtil(comprobanteView.Comprobante?.FormaPago));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.CondicionesPago);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Moneda"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMoneda(comprobanteView.Comprobante?.Moneda));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TipoCambio);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Descripción"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Descripcion);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Clave Producto Servicio"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave Producto Servicio");
                                    // The Concepto columns exist only in this layout. The loop
                                    // runs only when the check on Concepto's transferred taxes
                                    // succeeded, so Concepto is non-null here and these ?. guards
                                    // never give null.
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.ClaveProductoServicio);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Descripción"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descripción");
                                    // Concepto Descripcion and the invoice-level Descripción are
                                    // separate headers with separate columns; neither is refitted.
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Descripcion);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Clave unidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave unidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.ClaveUnidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Unidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Unidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Unidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    // Cantidad uses the text setter, not setCellValueBorderNumber,
                                    // and gets no NUMBER_FORMAT, so quantities never show a
                                    // currency sign.
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Cantidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Número Identificación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Número Identificación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.NumeroIdentificacion);
                                }
                                // "Concepto | Cantidad" is checked twice. Both blocks write the
                                // same value to the same cell.
                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Cantidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Valor Unitario"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Valor Unitario");
                                    // The number setter writes ValorUnitario, then NUMBER_FORMAT
                                    // is assigned. Because the format is set after the value, it
                                    // replaces any format the setter applied. Example: 1234.5
                                    // displays as $ 1,234.50, and -10 displays as $ (10.00).
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.ValorUnitario);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Objeto de Impuesto"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Objeto de Impuesto");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertObjetoImpuestoUtil(comprobanteView.Concepto?.ObjetoImp));
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Descuento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descuento");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.Descuento);
                                    // With NUMBER_FORMAT, a line discount of 0 shows a dash
                                    // instead of $ 0.00.
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Importe"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Importe");
                                    // Importe is the line amount from Concepto. It repeats on
                                    // every tax row of the item, so an item with two transferred
                                    // taxes shows the same Importe twice.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                    // Writes the tax code and its description joined by "-", for
                                    // example code + "-" + description, as one text value.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoT.Impuesto + "-" + Common.src.Utilerias.CFDI.TipoImpuestoUtil.parseValueImpuestoToDescription(impuestoT.Impuesto));
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                    // Base goes through the number setter with no NUMBER_FORMAT,
                                    // unlike the Impuesto Traslado Importe column below.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoT.Base);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                    // TipoFactor and TasaCouta are handed to the number setter as
                                    // they are; the shown code neither converts nor formats them.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoT.TipoFactor);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoT.TasaCouta);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                    // Each row carries only its own tax's amount, so adding this
                                    // column over an item's transferred rows gives that item's
                                    // transferred tax.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoT.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                // On a transferred-tax row, the withheld-tax columns are filled
                                // with empty text or 0. This keeps every selected cell bordered
                                // and formatted.
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                    // Zero with NUMBER_FORMAT displays as a dash. The withheld
                                    // base on a transferred row therefore reads as empty while the
                                    // cell is still bordered and formatted.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, 0);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, 0);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                                    // Invoice totals repeat on every row from the same item and on
                                    // the rows of other items with the same UUID. Example: an
                                    // invoice with two line items, each with one transferred tax,
                                    // writes its Total on two rows, so summing the column counts
                                    // it twice.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIVA);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIEPS);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIVA);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIEPS);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoISR);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladado);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidos);
                                }
                                if (DictListaColulumnas.ContainsValue("SubTotal"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.SubTotal);
                                }
                                if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.MotivoDescuento);
                                }
                                if (DictListaColulumnas.ContainsValue("Descuento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Descuento);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Total"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Total);
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                                    if (comprobanteView?.Comprobante?.InformacionGlobal != null && comprobanteView?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, num + indice, "Si");
                                    }
                                    else if (comprobanteView?.Comprobante?.InformacionGlobal == null && comprobanteView?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, num + indice, "No");
                                    }
                                    else
                                    {
                                        _workbookManager.setCellValueBorder(fila, num + indice, "");
                                    }
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(comprobanteView.Comprobante?.InformacionGlobal?.Periodicidad));
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMesesUtil(comprobanteView.Comprobante?.InformacionGlobal?.Meses));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.InformacionGlobal?.Ano);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUIDSutitucion ?? comprobanteView.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Motivo ?? comprobanteView.Comprobante?.ComprobanteModell?.Motivo);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Cancelable"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Cancelable ?? comprobanteView.Comprobante?.ComprobanteModell?.Cancelable);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.EstatusCancelacion ?? comprobanteView.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                                    // Comprobante is read without ?. here. Every item that reaches
                                    // this point already has one, since the sort and the UUID
                                    // check read it directly.
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobanteView.Comprobante.FechaCancelacion));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                // Each transferred tax ends its own row, so an item with 2
                                // transferred taxes takes 2 rows.
                                fila++;
                            }
                        }
                        // Withheld taxes get their own rows, below any transferred-tax rows of the
                        // same item. Both loops share the same fila.
                        if(comprobanteView?.Concepto?.ConceptoImpuestosRetenidos.ToList().Count > 0) 
                        {
                            // Runs only when Concepto and its withheld list exist and are
                            // non-empty. If the transferred loop ran, it has already moved fila
                            // past its rows, so these withheld rows start below them.
                            foreach (var impuestoR in comprobanteView.Concepto.ConceptoImpuestosRetenidos)
                            {
                                num = 1;
                                // The fill and the counter are written again for each withheld
                                // row, as in the transferred loop, with the same i.
                                BGColor(fila, comprobanteView.Comprobante.Status, comprobanteView.Comprobante.Tipo);
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, num, i.ToString(), Color.White, RGB_COLOR_HEADER);
                                num++;

                                if (DictListaColulumnas.ContainsValue("UUID"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUID);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("NoCertificado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.NumeroCertificado);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Certificado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Certificado);
                                }
                                if (DictListaColulumnas.ContainsValue("Sello"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Sello);
                                }
                                if (DictListaColulumnas.ContainsValue("Confirmación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Confirmacion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor?.FacAtrAdquirente);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Folio"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Folio);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Fecha);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal.FechaTimbrado);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Movimiento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Movimiento);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Versión"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Version);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.RFC);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.Nombre);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Receptor.RegimenFiscalReceptor));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.DomicilioFiscalReceptor);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertUsoCFDIUtil(comprobanteView.Comprobante?.Receptor.UsoCFDI));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.RFC);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.Nombre);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Emisor.RegimenFiscal));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Exportación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertExportacionUtil(comprobanteView.Comprobante?.Exportacion));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("PACCertificador"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.PacCertificador);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Estatus"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Status);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertTipoComprobante(comprobanteView.Comprobante?.TipoComprobante));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Serie"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Serie);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.LugarExpedicion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Método de Pago"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMetodoPago(comprobanteView.Comprobante?.MetodoPago));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertFormaPagoUtil(comprobanteView.Comprobante?.FormaPago));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.CondicionesPago);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Moneda"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMoneda(comprobanteView.Comprobante?.Moneda));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TipoCambio);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Descripción"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Descripcion);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Clave Producto Servicio"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave Producto Servicio");
                                    // The line-item columns repeat the transferred loop's blocks;
                                    // only the tax section further down differs.
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.ClaveProductoServicio);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Descripción"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descripción");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Descripcion);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Clave unidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave unidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.ClaveUnidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Unidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Unidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Unidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Cantidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Número Identificación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Número Identificación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.NumeroIdentificacion);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Cantidad);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Valor Unitario"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Valor Unitario");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.ValorUnitario);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Objeto de Impuesto"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Objeto de Impuesto");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertObjetoImpuestoUtil(comprobanteView.Concepto?.ObjetoImp));
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Descuento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descuento");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.Descuento);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Importe"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Importe");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                // On a withheld-tax row, the withheld columns carry the tax data
                                // and the transferred columns below are blanked with empty text or
                                // 0.
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                    // TipoImpuestoUtil resolves through the using directive for
                                    // Common.src.Utilerias.CFDI, so this is the same converter the
                                    // transferred loop calls by its full name.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoR.Impuesto + "-" + TipoImpuestoUtil.parseValueImpuestoToDescription(impuestoR.Impuesto));
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoR.Base);
                                    // The withheld Base gets NUMBER_FORMAT, while the transferred
                                    // Base in the other loop does not, so the two base columns can
                                    // look different on the same sheet.
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoR.TipoFactor);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoR.TasaCouta);
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                    // Each withheld row holds only its own tax amount, formatted
                                    // with NUMBER_FORMAT.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, impuestoR.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                    // The transferred columns are blanked here. Their Base gets
                                    // empty text, whereas the withheld Base on transferred rows
                                    // gets 0, so the blanked cells differ in value between the two
                                    // kinds of row.
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                                }
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, 0);
                                    // Impuesto Traslado Importe is blanked with 0 and
                                    // NUMBER_FORMAT, so it shows a dash, matching how the withheld
                                    // Importe is blanked on transferred rows.
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIVA);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIEPS);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIVA);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIEPS);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoISR);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladado);
                                }
                                if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidos);
                                }
                                if (DictListaColulumnas.ContainsValue("SubTotal"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.SubTotal);
                                }
                                if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.MotivoDescuento);
                                }
                                if (DictListaColulumnas.ContainsValue("Descuento"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Descuento);
                                    _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                                }
                                if (DictListaColulumnas.ContainsValue("Total"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                                    _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Total);
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                                    if (comprobanteView?.Comprobante?.InformacionGlobal != null && comprobanteView?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, num + indice, "Si");
                                    }
                                    else if (comprobanteView?.Comprobante?.InformacionGlobal == null && comprobanteView?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, num + indice, "No");
                                    }
                                    else
                                    {
                                        _workbookManager.setCellValueBorder(fila, num + indice, "");
                                    }
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                                    _workbookManager.setCellValueBorder(fila, num + indice, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(comprobanteView.Comprobante?.InformacionGlobal?.Periodicidad));
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMesesUtil(comprobanteView.Comprobante?.InformacionGlobal?.Meses));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.InformacionGlobal?.Ano);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUIDSutitucion ?? comprobanteView.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Motivo ?? comprobanteView.Comprobante?.ComprobanteModell?.Motivo);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Cancelable"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Cancelable ?? comprobanteView.Comprobante?.ComprobanteModell?.Cancelable);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.EstatusCancelacion ?? comprobanteView.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                                {
                                    indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                                    _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobanteView.Comprobante.FechaCancelacion));
                                    _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                                }
                                // Example: an item with 2 transferred taxes and 1 withheld tax
                                // writes 3 rows, all with the same counter in column 1.
                                fila++;
                            }
                        }
                        // A fallback single row for items with no taxes, including items whose
                        // Concepto is null, so every item still appears once. Both tax sections
                        // are filled with empty text or 0.
                        if(comprobanteView?.Concepto?.ConceptoImpuestosRetenidos.Any() != true && comprobanteView?.Concepto?.ConceptoImpuestosTrasladados.Any() != true)
                        {
                            // Example: an item whose Concepto is null writes exactly one row here.
                            // An item with one transferred tax writes one row in the first loop
                            // and none here.
                            num = 1;
                            BGColor(fila, comprobanteView.Comprobante.Status, comprobanteView.Comprobante.Tipo);
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, num, i.ToString(), Color.White, RGB_COLOR_HEADER);
                            num++;

                            if (DictListaColulumnas.ContainsValue("UUID"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUID);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("NoCertificado"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.NumeroCertificado);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Certificado"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Certificado);
                            }
                            if (DictListaColulumnas.ContainsValue("Sello"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Sello);
                            }
                            if (DictListaColulumnas.ContainsValue("Confirmación"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Confirmacion);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor?.FacAtrAdquirente);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Folio"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Folio);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Fecha);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TimbreFiscal.FechaTimbrado);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Movimiento"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Movimiento);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Versión"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Version);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.RFC);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.Nombre);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Receptor.RegimenFiscalReceptor));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Receptor.DomicilioFiscalReceptor);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertUsoCFDIUtil(comprobanteView.Comprobante?.Receptor.UsoCFDI));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.RFC);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Emisor.Nombre);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(comprobanteView.Comprobante?.Emisor.RegimenFiscal));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Exportación"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertExportacionUtil(comprobanteView.Comprobante?.Exportacion));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("PACCertificador"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.PacCertificador);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Estatus"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Status);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertTipoComprobante(comprobanteView.Comprobante?.TipoComprobante));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Serie"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Serie);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.LugarExpedicion);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Método de Pago"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMetodoPago(comprobanteView.Comprobante?.MetodoPago));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertFormaPagoUtil(comprobanteView.Comprobante?.FormaPago));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.CondicionesPago);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Moneda"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMoneda(comprobanteView.Comprobante?.Moneda));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.TipoCambio);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Descripción"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Descripcion);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Clave Producto Servicio"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave Producto Servicio");
                                // When Concepto is null, each Concepto?. in these blocks gives
                                // null. The line-item columns on this row then receive null, while
                                // the invoice columns are filled as usual.
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.ClaveProductoServicio);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Descripción"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descripción");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Descripcion);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Clave unidad"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave unidad");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.ClaveUnidad);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Unidad"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Unidad");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Unidad);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Cantidad);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Número Identificación"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Número Identificación");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.NumeroIdentificacion);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Concepto?.Cantidad);
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Valor Unitario"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Valor Unitario");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.ValorUnitario);
                                // ValorUnitario can be null here when Concepto is null;
                                // NUMBER_FORMAT is applied to the cell either way.
                                _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Objeto de Impuesto"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Objeto de Impuesto");
                                // When Concepto is missing, the converter receives null for
                                // ObjetoImp, and whatever it returns for null is what appears.
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertObjetoImpuestoUtil(comprobanteView.Concepto?.ObjetoImp));
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Descuento"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descuento");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.Descuento);
                                _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Importe"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Importe");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Concepto?.Importe);
                                _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                // Both tax sections are blanked on this row. Tax codes, factors,
                                // rates and the transferred Base get empty text, while the
                                // withheld Base and both Importe columns get 0 with NUMBER_FORMAT.
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, 0);
                                _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, 0);
                                _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, "");
                            }
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, 0);
                                _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                                // Totals are written once on this single row, so an invoice whose
                                // line items have no taxes still shows each total once per line
                                // item.
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIVA);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladadoIEPS);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIVA);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoIEPS);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidoISR);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalTrasladado);
                            }
                            if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.TotalRetenidos);
                            }
                            if (DictListaColulumnas.ContainsValue("SubTotal"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.SubTotal);
                            }
                            if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.MotivoDescuento);
                            }
                            if (DictListaColulumnas.ContainsValue("Descuento"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Descuento);
                                _workbookManager.getWorksheet().Cells[fila, num + indice].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                            if (DictListaColulumnas.ContainsValue("Total"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                                _workbookManager.setCellValueBorderNumber(fila, num + indice, comprobanteView.Comprobante?.Total);
                            }
                            if (DictListaColulumnas.ContainsValue("Factura Global"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                                if (comprobanteView?.Comprobante?.InformacionGlobal != null && comprobanteView?.Comprobante?.Version == "4.0")
                                {
                                    _workbookManager.setCellValueBorder(fila, num + indice, "Si");
                                }
                                else if (comprobanteView?.Comprobante?.InformacionGlobal == null && comprobanteView?.Comprobante?.Version == "4.0")
                                {
                                    _workbookManager.setCellValueBorder(fila, num + indice, "No");
                                }
                                else
                                {
                                    _workbookManager.setCellValueBorder(fila, num + indice, "");
                                }
                            }
                            if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                                _workbookManager.setCellValueBorder(fila, num + indice, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(comprobanteView.Comprobante?.InformacionGlobal?.Periodicidad));
                            }
                            if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.CFDI.CFDIUtil.convertMesesUtil(comprobanteView.Comprobante?.InformacionGlobal?.Meses));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.InformacionGlobal?.Ano);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.UUIDSutitucion ?? comprobanteView.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Motivo ?? comprobanteView.Comprobante?.ComprobanteModell?.Motivo);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Cancelable"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.Cancelable ?? comprobanteView.Comprobante?.ComprobanteModell?.Cancelable);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                                _workbookManager.setCellValueBorder(fila, num + indice, comprobanteView.Comprobante?.EstatusCancelacion ?? comprobanteView.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                            {
                                indice = System.Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                                // FechaCancelacion goes through the same helper that converts the
                                // stamp date at the start of every iteration.
                                _workbookManager.setCellValueBorder(fila, num + indice, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobanteView.Comprobante.FechaCancelacion));
                                _workbookManager.getWorksheet().Column(indice + num).AutoFit();
                            }
                            // Only the no-tax row advances fila here; the tax rows advance it
                            // inside their own loops.
                            fila++;
                        } 
                    }
                    // folioIngreso is not written in this layout; column 1 uses i instead.
                    folioIngreso++;
                }
                // This check runs once after the loop, not on every item as in the other layout,
                // so at most one progress message is logged here.
                if (columna > 5000)
                {
                    // In this layout totalBytesOperationProgress is still 0 here, because only the
                    // increment just below touches it. So when more than 5000 items were handled,
                    // the single message reads Total: 0 - n, with n the item count.
                    LoggerService.LogInfo("Total: " + totalBytesOperationProgress.ToString() + " - " + count.ToString(), Common.src.Enum.TipoLog.LOG_INFO);
                    columna = 0;
                }
                // These run once per call, after all rows are written, and their values are
                // dropped when the method returns.
                columna++;
                totalBytesOperationProgress++;
            }
        }

        /// <summary>
        /// Gives the whole row a solid white fill. The status and tipo arguments do not change the
        /// colour.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            // EPPlus requires a fill pattern before a background colour can be set, so PatternType
            // must be assigned first; with the two lines reversed, SetColor throws.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            // The style is set on the whole row, so cells past the last written column are white
            // as well. The counter cell in column 1 gets its own colours afterwards.
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(Color.White);
        }

        /// <summary>
        /// Writes the finished report to path. It converts to CSV when the report format is Csv,
        /// and otherwise saves the workbook as XLSX. Failures are logged and rethrown, so the
        /// caller only gets this instance back when the report was saved.
        /// </summary>
        public IReporter save(string path)
        {
            // Both output paths and the log call run inside the try, so an exception from any of
            // them is logged and rethrown.
            try
            {
                // Only the exact CSV value takes the converter; every other value saves the
                // workbook as it is.
                if (Common.src.Enum.TipoFormatoReporte.CSV == _TipoFormatoReporte)
                {
                    // The conversion reads the same workbook manager that holds the rows written
                    // by createConceptoImpuestoBody, so create must run first for the CSV to
                    // contain the body.
                    ConvertXlsxToCsvUtil.convertToCSV(path, _workbookManager);
                }
                else
                {
                    // The path is passed unchanged, so the caller chooses the file name and
                    // extension.
                    _workbookManager.save(path);
                }
                // This success message is logged with the ERROR type.
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path, Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged; the stack trace is not kept.
                LoggerService.LogError("Error en guardar el reporte personalizado| " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
                // throw; rethrows the original exception with its stack trace, so callers still
                // see the real failure after it is logged, and nothing after the catch runs.
                throw;
            }
            // Returns this instance so calls can be chained.
            return this;
        }

        /// <summary>
        /// Releases nothing. The workbook manager passed to the constructor is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
