/*
 * Builds an Excel worksheet through an IReporteadorEPPlus manager with one row per CFDI 3.3
 * invoice. Each row holds eighteen invoice columns, a block for the parent concept, blocks for the
 * 80141628, 78111502, 90111501 and 90121502 concept groups, an optional Otros block and six total
 * cells. create runs the whole build: it styles row 1, lets createBody fill rows from row 2
 * downward, and only then writes the captions into row 1; save and Dispose come after it. The row
 * cursor fila, the column cursor _columna and the running sums are instance fields shared by
 * createBody and the group writers. Each group writer starts at a fixed column and leaves in
 * _columna the next free column. The per-invoice third-party sums are zeroed for every row, while
 * _totalImporteGlobal keeps growing across the whole report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.ConceptosCuentaTercerosFilaClave.XLSX
{
    /// <summary>
    /// Reporte de conceptos agrupado por fila y nivel de cuenta tercero, versión XLSX v33
    /// </summary>
    public class ReporteConceptosCuentaTerceroFilaClaveV33 : IReporter, IDisposable
    {
        /// <summary>
        /// Every cell write, style change and the final save go through this manager; it is set
        /// once in the constructor and disposed in Dispose.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// The invoice rows to report, taken in create from
        /// ParametrosReporteConceptosTerceroFilaClaveEspecializados; each element becomes exactly
        /// one worksheet row.
        /// </summary>
        private IEnumerable<ParametrosConceptosClaveFila> _body;
        /// <summary>
        /// These five lists are overwritten at the start of every loop pass in createBody with the
        /// current invoice's groups, so between passes they still point at the previous invoice's
        /// data.
        /// </summary>
        private IEnumerable<ParametrosConceptosClave78111502> _body78111502;
        private IEnumerable<ParametrosConceptosClave80141628> _body80141628;
        private IEnumerable<ParametrosConceptosClave90111501> _body90111501;
        private IEnumerable<ParametrosConceptosClave90121502> _body90121502;
        private IEnumerable<ParametrosConceptosClaveOtros> _bodyOtros;
        /// <summary>
        /// Concepts written from column 19. createBody sets it to the ConceptoPadre of the first
        /// 80141628 entry, or to null when that list has no entries.
        /// </summary>
        private IEnumerable<ConceptoModel> _bodyConcepto;
        /// <summary>
        /// Kept so that createBody and creteHeaders read the same IsOtroConcepto flag when deciding
        /// whether the Otros block and its captions exist.
        /// </summary>
        private ParametrosReporteBuilder _parametrosBody;
        /// <summary>
        /// Worksheet row of the invoice being written. It starts at 2 because row 1 holds the
        /// captions and goes up by one per invoice. Nothing in this class resets it, so a second
        /// create on the same instance would continue below the rows of the first run.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Dark grey used for the whole header row and for the numbering cell in column 1 of every
        /// data row.
        /// </summary>
        private readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Per-invoice third-party sums. The group writers add concept Importe values to the
        /// subtotal and transferred tax amounts to the tax sum. createBody zeroes both before each
        /// invoice and derives the total from them after all groups are written.
        /// </summary>
        public double _totalSubTotalIngresosTerceros = 0;
        public double _otalImpuestosTrasladadosTerceros = 0;
        public double _totalIngresosTerceros = 0;
        /// <summary>
        /// Copies of the current invoice's own SubTotal and TotalTrasladado, set just before the
        /// total cells are written.
        /// </summary>
        public double _totalSubTotalFacturado= 0;
        public double _totalImuestoTrasladadoTotalFacturado= 0;
        /// <summary>
        /// Grows by every Importe passed to calacularTotalesImportes across all invoices; it is not
        /// reset between rows.
        /// </summary>
        public double _totalImporteGlobal= 0;
        /// <summary>
        /// Column after the last cell written by the most recent group writer that got a non-null
        /// list; the Otros block and the total cells start here. It begins at 1 and is not reset
        /// per row, so if every group of a row is null, the value left by the previous row is used.
        /// </summary>
        public int _columna = 1;
        /// <summary>
        /// A caller may pass any IReporteadorEPPlus; with null, a new ExcelPackageManager is
        /// created, so the instance always has a manager to write to.
        /// </summary>
        public ReporteConceptosCuentaTerceroFilaClaveV33(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Runs the whole build and returns this so that save can be chained. Row 1 is styled
        /// first, the data rows are written by createBody, and creteHeaders fills row 1 last. The
        /// captions use their own column counter starting at 1, so writing them after the data does
        /// not change where they land.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // The manager is initialised before anything else, because every later call in this
            // class reaches the worksheet through it.
            _workbookManager.init("Reporte conceptos Versión 3.3");
            // The start, progress and end messages of the build are each logged twice: once to the
            // default log and once with TipoLog.LOG_REPORTE.
            LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3");
            LoggerService.LogInfo("Iniciando el reporte conceptos Versión 3.3",TipoLog.LOG_REPORTE);
            _body = body.ParametrosReporteConceptosTerceroFilaClaveEspecializados;
            _parametrosBody= body;
            // Styling all of row 1 gives every caption cell the dark fill and the white 12-point
            // font, however many caption columns creteHeaders writes later.
            _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
            _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
            _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12f;
            // createBody runs before creteHeaders. The captions read only _parametrosBody, which
            // is already set above, so this order does not change their columns.
            createBody();
            creteHeaders();
            return this;
        }
        
        /// <summary>
        /// Writes one row per element of _body. For each invoice it loads the five group lists,
        /// zeroes the third-party sums, fills the row background and writes eighteen invoice
        /// columns. It then calls the group writers at their fixed start columns and finally writes
        /// six total cells from _columna onward.
        /// </summary>
        private void createBody()
        {
            // total is the number of invoices and is used only in log lines; TotalFila counts the
            // rows finished and tick paces the progress log.
            int total = 0;
            int platform = 1;
            int count = 1;
            int tick= 0;
            int TotalFila= 0;
            // Count() walks the whole sequence when _body is not a collection, so a lazily built
            // _body is enumerated here and again by the loop.
            total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: "+ total);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo v33 total: "+ total,TipoLog.LOG_REPORTE);

            // Each element is one invoice, and one pass of the loop writes exactly one worksheet
            // row for it at fila.
            foreach (var row in _body)
            {
                _body78111502 = row.ParametrosConceptosClave78111502;
                _body80141628 = row.ParametrosConceptosClave80141628;
                _body90111501 = row.ParametrosConceptosClave90111501;
                _body90121502 = row.ParametrosConceptosClave90121502;
                _bodyOtros = row.ParametrosConceptosClaveOtros;
                // The third-party sums start at zero for every invoice; the group writers below
                // add each third-party concept's Importe and transferred taxes to them.
                _totalSubTotalIngresosTerceros = 0;
                _otalImpuestosTrasladadosTerceros = 0;
                
                // _bodyConcepto takes the ConceptoPadre of the first 80141628 entry.
                // When the list is empty, the field is cleared so nothing is written at column 19.
                ParametrosConceptosClave80141628 bodyConcepto = _body80141628.FirstOrDefault();
                if (bodyConcepto != null)
                {
                    _bodyConcepto = bodyConcepto.ConceptoPadre;
                }
                else
                {
                    _bodyConcepto = null;
                }

                // platform is the column cursor for the invoice columns. It restarts at 1 for
                // every row and ends at 19, which is where createBodyConcepto begins.
                platform = 1;
                // The row fill is set before the cells, so the color chosen from the invoice
                // Status and TipoComprobante covers the whole row. The next call then passes white
                // and the header grey for column 1.
                BGColor(fila, row.Comprobante?.Status,row.Comprobante?.TipoComprobante);
                // Column 1 shows count, the 1-based position of the invoice in the report; since
                // both start one apart and rise together, it always equals fila - 1.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, platform, count.ToString(), Color.White,RGB_COLOR_HEADER);
                platform++;
                // Comprobante is read here without ?., and so are TimbreFiscal.FechaTimbrado,
                // SubTotal, TotalTrasladado and Total further down. Every row therefore needs a
                // Comprobante with a TimbreFiscal, even though other columns use null-conditional
                // access.
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante.UUID);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Version);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, DatetimeUtils.dateFormatMXNullToDateTime(row.Comprobante?.Fecha));
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, FechaCancelacionUtil.verifcarFechaCancelacionToString(row.Comprobante.TimbreFiscal.FechaTimbrado));
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Receptor?.RFC);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Receptor?.Nombre);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Emisor?.RFC);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Emisor?.Nombre);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.PacCertificador);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Status);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, CFDIUtil.convertTipoComprobante(row?.Comprobante?.TipoComprobante));
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Serie);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante?.Folio);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, CFDIUtil.convertMoneda(row?.Comprobante?.Moneda));
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row?.Comprobante.TipoCambio);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, CFDIUtil.convertFormaPagoUtil(row?.Comprobante?.FormaPago));
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, CFDIUtil.convertMetodoPago(row?.Comprobante?.MetodoPago));
                platform++;
                

                // The group writers start at fixed columns that line up with the caption blocks:
                // 19 for the parent concept, then 34, 46, 59 and 76. For example, one taxed parent
                // concept fills 19 through 33, so 80141628 starts at 34. Changing the column count
                // of a block means moving every later start and its captions.
                createBodyConcepto(19, _bodyConcepto);
                // Writes the 80141628 concepts themselves; the call above wrote only the parent
                // concept of the first of them.
                createBody80141628(34, _body80141628);
                createBody78111502(46, _body78111502);
                createBody90111501(59, _body90111501);
                createBody90121502(76, _body90121502);
                // Otros has no fixed column: it starts at _columna, the column after the last
                // group written above. Its captions are added only under the same flag, so with
                // the flag off neither data nor captions for Otros appear.
                if (_parametrosBody.IsOtroConcepto) { 
                    createBodyOtros(_columna, _bodyOtros);
                }

                
                // The totals also start at _columna, which comes after Otros when that block ran.
                // For example, third-party concepts with Importe 1000 and 500 and transferred
                // taxes 160 and 80 give 1500, 240 and 1740 in the first three total cells.
                platform=_columna;
                // The six total cells hold this invoice's figures only: the third-party subtotal,
                // transferred taxes and their sum, then the invoice's own SubTotal, transferred
                // taxes and Total, in the order of the six total headers.
                _totalIngresosTerceros = _totalSubTotalIngresosTerceros + _otalImpuestosTrasladadosTerceros;
                // SubTotal and TotalTrasladado come straight from the invoice, not from its
                // concepts, so they can differ from the third-party sums written just before them.
                _totalSubTotalFacturado = row.Comprobante.SubTotal;
                _totalImuestoTrasladadoTotalFacturado = row.Comprobante.TotalTrasladado;
                _workbookManager.setCellValueBorder(fila, platform, _totalSubTotalIngresosTerceros);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, _otalImpuestosTrasladadosTerceros);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, _totalIngresosTerceros);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, _totalSubTotalFacturado);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, _totalImuestoTrasladadoTotalFacturado);
                platform++;
                _workbookManager.setCellValueBorder(fila, platform, row.Comprobante.Total);
                platform++;
                

                // Both counters rise together, so the next invoice goes on the next row with the
                // next number.
                fila++;
                count++;
                // tick is checked before it is incremented. The first progress line therefore
                // appears while writing the 52nd invoice and reports 51 done, and later lines
                // follow every 51 invoices (102, 153 and so on). With 51 or fewer invoices, only
                // the start and end lines are logged.
                if (tick > 50)
                {
                    LoggerService.LogInfo("total: "+TotalFila+" - "+total);
                    LoggerService.LogInfo("total: "+TotalFila+" - "+total, TipoLog.LOG_REPORTE);
                    tick = 0;
                }

                tick++;
                TotalFila++;
            }
            
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3");
            LoggerService.LogInfo("Se termino de generar el reporte completo de la versión 3.3", TipoLog.LOG_REPORTE);
        }
        /// <summary>
        /// Writes a list of ConceptoModel from columna. Each non-null concept takes eight cells,
        /// Cantidad through Importe, and when its tax list is not null seven tax cells after them,
        /// so a second concept continues right after the first. Its Importe goes to
        /// _totalImporteGlobal only inside the tax branch, never to the third-party sums. A null
        /// list writes nothing and leaves _columna unchanged; an empty list sets _columna to
        /// columna.
        /// </summary>
        private void createBodyConceptos(int columna, IEnumerable<ConceptoModel> parametrosConceptosClave80141628)
        {
            if (parametrosConceptosClave80141628 != null)
            {
                int longitud = 1;
                foreach (var concepto in parametrosConceptosClave80141628)
                {
                    if (concepto != null)
                    {
                        _workbookManager.setCellValueBorder(fila, columna, concepto.Cantidad);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, concepto.NumeroIdentificacion);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, concepto.ClaveUnidad);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, concepto.Unidad);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, concepto.ClaveProductoServicio);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, concepto.Descripcion);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, concepto.ValorUnitario);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, concepto.Importe);
                        columna++;

                        
                        // A null tax list skips these seven cells entirely, so the next concept
                        // starts right after Importe. A non-null empty list still writes them,
                        // with the Tipo o Factor and Tasa o Cuota cells empty and the amounts
                        // zero.
                        if (concepto?.ConceptoImpuestosTrasladados != null)
                        {
                            IList<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModels =
                                concepto.ConceptoImpuestosTrasladados;
                            string impuestoT = "";
                            string tipoFactor = "";
                            string tasaCouta = "";
                            double baseT = 0.0;
                            double tasaT = 0.0;
                            double importeT = 0.0;
                            double importeNT = 0.0;
                            if (conceptoImpuestoTrasladadoModels.Count() > 0)
                            {
                                // Impuesto, TipoFactor and TasaCouta keep the values of the last
                                // entry, while Base and Importe are summed. For entries with Base
                                // 100 and Importe 16 followed by Base 50 and Importe 8, the cells
                                // show base 150 and amount 24 under the second entry's labels.
                                foreach (var conceptoITrasladado in conceptoImpuestoTrasladadoModels)
                                {
                                    impuestoT = conceptoITrasladado.Impuesto;
                                    tipoFactor = conceptoITrasladado.TipoFactor;
                                    tasaCouta = conceptoITrasladado.TasaCouta;
                                    baseT += conceptoITrasladado.Base;
                                    importeT += conceptoITrasladado.Importe;
                                }
                            }

                            _workbookManager.setCellValueBorder(fila, columna,
                                TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tipoFactor);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, tasaT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeNT);
                            columna++;
                            calacularTotalesImportes(concepto.Importe);
                        }

                        longitud++;
                    }
                }

                // _columna becomes the column after this group's last cell, which is where the
                // caller continues writing.
                _columna = columna;
                parametrosConceptosClave80141628=null;
            }
        }
        
        
        /// <summary>
        /// Writes the 80141628 concepts side by side from columna: twelve cells per concept with a
        /// tax list, four without. Each concept's Importe goes to both _totalImporteGlobal and the
        /// invoice's third-party subtotal. Only transferred taxes whose TipoFactor is exactly
        /// "Tasa" are summed into the tax cells and into the invoice's third-party tax sum. Entries
        /// whose Concepto is null write nothing and change no total.
        /// </summary>
        private void createBody80141628(int columna, IEnumerable<ParametrosConceptosClave80141628> parametrosConceptosClave80141628)
        {
            if (parametrosConceptosClave80141628 != null)
            {
                int longitud = 1;
                foreach (var concepto in parametrosConceptosClave80141628)
                {
                    ConceptoModel conceptoModel = concepto.Concepto;
                    if (conceptoModel != null)
                    {
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ClaveProductoServicio);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Descripcion);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.ValorUnitario);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.Importe);
                        columna++;
                        
                        // With a null tax list the eight tax cells are skipped, so the next
                        // concept begins right after this one's Importe cell; the Importe still
                        // goes into both totals below.
                        if (conceptoModel?.ConceptoImpuestosTrasladados != null)
                        {
                            IList<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModels =
                                conceptoModel.ConceptoImpuestosTrasladados;
                            string impuestoT = "";
                            string tipoFactor = "";
                            string tasaCouta = "";
                            double baseT = 0.0;
                            double tasaT = 0.0;
                            double importeT = 0.0;
                            double importeNT = 0.0;
                            double impuestoLocal = 0;
                            double tasaLocal = 0;
                            double TOTAL_IMPORTE = .16;
                            
                            // The sums and impuestoLocal are only filled when the list has
                            // entries. With an empty list every amount cell is zero, including the
                            // Importe Total cell.
                            if (conceptoImpuestoTrasladadoModels.Count() > 0)
                            {
                                foreach (var conceptoITrasladado in conceptoImpuestoTrasladadoModels)
                                {
                                    // String equality here is case-sensitive. An entry with any
                                    // other TipoFactor, such as "Exento" or "Cuota", adds nothing
                                    // to the base, the amount or the invoice sum, and does not set
                                    // the labels. If no entry matches, the labels stay empty and
                                    // the amounts zero.
                                    if (conceptoITrasladado.TipoFactor == "Tasa")
                                    {
                                        impuestoT = conceptoITrasladado.Impuesto;
                                        tipoFactor = conceptoITrasladado.TipoFactor;
                                        tasaCouta = conceptoITrasladado.TasaCouta;
                                        baseT += conceptoITrasladado.Base;
                                        importeT += conceptoITrasladado.Importe;
                                    }
                                }

                                tasaLocal = importeT / TOTAL_IMPORTE;
                                // impuestoLocal is the concept's Importe plus its summed Tasa tax,
                                // e.g. 1000 + 160 = 1160. It fills the last cell of the block,
                                // which sits under the Importe Total caption.
                                impuestoLocal = importeT + conceptoModel.Importe;
                                // The invoice's third-party tax sum gets only the Tasa amounts
                                // gathered above.
                                _otalImpuestosTrasladadosTerceros += importeT;
                            }

                            // Eight cells in this order, matching the captions from Impuesto
                            // through Importe Total of the 80141628 block.
                            _workbookManager.setCellValueBorder(fila, columna,
                                TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tipoFactor);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, tasaT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeNT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, impuestoLocal);
                            columna++;
                        }
                        // Adds to the report-wide total and to this invoice's third-party
                        // subtotal even when the concept has no tax list.
                        calacularTotalesImportes(concepto.Concepto.Importe);
                        _totalSubTotalIngresosTerceros += concepto.Concepto.Importe;

                        longitud++;
                    }
                }

                _columna = columna;
                parametrosConceptosClave80141628=null;
            }
        }
        
        
        /// <summary>
        /// Writes the 78111502 concepts from columna. The first written concept starts with the
        /// third-party RFC from PorCuentaTerceroModel, which must not be null for that concept.
        /// After that, each concept takes four cells plus eight tax cells when its tax list is not
        /// null, so one taxed first concept fills 13 columns, 46 to 58. Importe and tax feed the
        /// same totals as in the 80141628 group.
        /// </summary>
        private void createBody78111502(int columna, IEnumerable<ParametrosConceptosClave78111502> parametrosConceptosClave78111502)
        {
            if (parametrosConceptosClave78111502 != null)
            {
                int longitud = 1;
                foreach (var concepto in parametrosConceptosClave78111502)
                {
                    ConceptoModel conceptoModel = concepto.Concepto;
                    if (conceptoModel != null)
                    {
                        // longitud counts only the concepts actually written, so the RFC cell
                        // belongs to the first non-null Concepto; a leading null entry does not
                        // use up the RFC slot.
                        if (longitud == 1)
                        {
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.PorCuentaTerceroModel.RFC);
                            columna++;
                        }
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel?.ClaveProductoServicio);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Descripcion);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ValorUnitario);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.Importe);
                        columna++;
                        
                        if (conceptoModel?.ConceptoImpuestosTrasladados != null)
                        {
                            IList<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModels =
                                conceptoModel.ConceptoImpuestosTrasladados;
                            string impuestoT = "";
                            string tipoFactor = "";
                            string tasaCouta = "";
                            double baseT = 0.0;
                            double tasaT = 0.0;
                            double importeT = 0.0;
                            double importeNT = 0.0;
                            double impuestoLocal = 0;
                            double tasaLocal = 0;
                            double TOTAL_IMPORTE = .16;
                            if (conceptoImpuestoTrasladadoModels.Count() > 0)
                            {
                                foreach (var conceptoITrasladado in conceptoImpuestoTrasladadoModels)
                                {
                                    impuestoT = conceptoITrasladado.Impuesto;
                                    tipoFactor = conceptoITrasladado.TipoFactor;
                                    tasaCouta = conceptoITrasladado.TasaCouta;
                                    baseT += conceptoITrasladado.Base;
                                    importeT += conceptoITrasladado.Importe;
                                }

                                tasaLocal = importeT / TOTAL_IMPORTE;
                                impuestoLocal = importeT + conceptoModel.Importe;
                                // Every transferred tax entry counts here, whatever its
                                // TipoFactor, unlike the Tasa-only filter in createBody80141628.
                                _otalImpuestosTrasladadosTerceros += importeT;
                            }

                            // This block puts the summed tax amount first, then the tax
                            // description and rate, to follow its captions Trasladado IVA,
                            // Impuesto and Tasa.
                            _workbookManager.setCellValueBorderNumber(fila, columna,
                                importeT);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeNT);
                            columna++;
                            // The concept's own total, its Importe plus the summed tax, as in the
                            // 80141628 group.
                            _workbookManager.setCellValueBorderNumber(fila, columna, (impuestoLocal));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, tasaT);
                            columna++;
                        }
                        // Unlike the tax sum, the Importe is added even when the concept has no
                        // tax list.
                        calacularTotalesImportes(concepto.Concepto.Importe);
                        _totalSubTotalIngresosTerceros += concepto.Concepto.Importe;

                        longitud++;
                    }
                }

                _columna = columna;
                parametrosConceptosClave78111502=null;
            }
        }

        /// <summary>
        /// Writes the 90121502 concepts from column 76, the last fixed-position group, so the
        /// _columna it leaves is where Otros or the totals start. The first written concept adds
        /// Cantidad, NumeroIdentificacion, ClaveUnidad and Unidad before the four usual concept
        /// cells. A concept with a tax list then gets seven tax cells in the 80141628 order, so one
        /// taxed first concept fills 4 + 4 + 7 = 15 columns.
        /// </summary>
        private void createBody90121502(int columna, IEnumerable<ParametrosConceptosClave90121502> parametrosConceptosClave90121502)
        {
            if (parametrosConceptosClave90121502 != null)
            {
                int longitud = 1;
                foreach (var concepto in parametrosConceptosClave90121502)
                {
                    ConceptoModel conceptoModel = concepto.Concepto;
                    if (conceptoModel != null)
                    {
                        // Only the first non-null concept writes these four identification cells;
                        // later concepts start directly with ClaveProductoServicio.
                        if (longitud == 1)
                        {
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Cantidad);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.NumeroIdentificacion);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ClaveUnidad);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Unidad);
                            columna++;
                        }
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ClaveProductoServicio);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Descripcion);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.ValorUnitario);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.Importe);
                        columna++;
                        
                        if (conceptoModel?.ConceptoImpuestosTrasladados != null)
                        {
                            IList<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModels =
                                conceptoModel.ConceptoImpuestosTrasladados;
                            string impuestoT = "";
                            string tipoFactor = "";
                            string tasaCouta = "";
                            double baseT = 0.0;
                            double tasaT = 0.0;
                            double importeT = 0.0;
                            double importeNT = 0.0;
                            double impuestoLocal = 0;
                            double tasaLocal = 0;
                            double TOTAL_IMPORTE = .16;
                            if (conceptoImpuestoTrasladadoModels.Count() > 0)
                            {
                                foreach (var conceptoITrasladado in conceptoImpuestoTrasladadoModels)
                                {
                                    impuestoT = conceptoITrasladado.Impuesto;
                                    tipoFactor = conceptoITrasladado.TipoFactor;
                                    tasaCouta = conceptoITrasladado.TasaCouta;
                                    baseT += conceptoITrasladado.Base;
                                    importeT += conceptoITrasladado.Importe;
                                }

                                tasaLocal = importeT / TOTAL_IMPORTE;
                                impuestoLocal = importeT + conceptoModel.Importe;
                                // All tax entries are summed into the invoice's third-party tax
                                // sum, regardless of TipoFactor.
                                _otalImpuestosTrasladadosTerceros += importeT;
                            }

                            _workbookManager.setCellValueBorder(fila, columna,
                                TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tipoFactor);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, tasaT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeNT);
                            columna++;
                        }
                        // The Importe goes into both the report-wide total and the invoice's
                        // third-party subtotal, whether or not the concept has a tax list.
                        calacularTotalesImportes(concepto.Concepto.Importe);
                        _totalSubTotalIngresosTerceros += concepto.Concepto.Importe;

                        longitud++;
                    }
                }

                _columna = columna;
                parametrosConceptosClave90121502=null;
            }
        }

        /// <summary>
        /// Writes the 90111501 concepts from column 59. The first written concept adds the
        /// third-party RFC, ClaveUnidad and Unidad, and PorCuentaTerceroModel must be set for it. A
        /// taxed concept then gets ten tax cells, so one taxed first concept fills 3 + 4 + 10 = 17
        /// columns, 59 to 75, matching its caption block. Taxes and Importe feed the same sums as
        /// in the 78111502 group.
        /// </summary>
        private void createBody90111501(int columna, IEnumerable<ParametrosConceptosClave90111501> parametrosConceptosClave90111501)
        {
            if (parametrosConceptosClave90111501 != null)
            {
                int longitud = 1;
                foreach (var concepto in parametrosConceptosClave90111501)
                {
                    ConceptoModel conceptoModel = concepto.Concepto;
                    if (conceptoModel != null)
                    {
                        // As in the 78111502 group, the prefix cells go only to the first concept
                        // that is not null.
                        if (longitud == 1)
                        {
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.PorCuentaTerceroModel.RFC);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ClaveUnidad);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Unidad);
                            columna++;
                        }
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ClaveProductoServicio);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Descripcion);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.ValorUnitario);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.Importe);
                        columna++;
                        
                        if (conceptoModel?.ConceptoImpuestosTrasladados != null)
                        {
                            IList<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModels =
                                conceptoModel.ConceptoImpuestosTrasladados;
                            string impuestoT = "";
                            string tipoFactor = "";
                            string tasaCouta = "";
                            double baseT = 0.0;
                            double tasaT = 0.0;
                            double importeT = 0.0;
                            double importeNT = 0.0;
                            double impuestoLocal = 0;
                            double tasaLocal = 0;
                            double TOTAL_IMPORTE = .16;
                            if (conceptoImpuestoTrasladadoModels.Count() > 0)
                            {
                                foreach (var conceptoITrasladado in conceptoImpuestoTrasladadoModels)
                                {
                                    impuestoT = conceptoITrasladado.Impuesto;
                                    tipoFactor = conceptoITrasladado.TipoFactor;
                                    tasaCouta = conceptoITrasladado.TasaCouta;
                                    baseT += conceptoITrasladado.Base;
                                    importeT += conceptoITrasladado.Importe;
                                }

                                tasaLocal = importeT / TOTAL_IMPORTE;
                                impuestoLocal = importeT + conceptoModel.Importe;
                                _otalImpuestosTrasladadosTerceros += importeT;
                            }

                            _workbookManager.setCellValueBorderNumber(fila, columna,importeT);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna,
                                TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeNT);
                            columna++;
                            // The concept's own total, as in the 78111502 group.
                            _workbookManager.setCellValueBorderNumber(fila, columna, impuestoLocal);
                            columna++;
                            // The last four cells repeat the last entry's Impuesto value without
                            // the description lookup used earlier in the block, then the rate, the
                            // summed base and tasaT. They sit under the captions Impuesto(Impuesto
                            // local), Tasa, Base and Otro exentos.
                            _workbookManager.setCellValueBorderNumber(fila, columna, impuestoT);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, tasaT);
                            columna++;
                        }
                        calacularTotalesImportes(concepto.Concepto.Importe);
                        _totalSubTotalIngresosTerceros += concepto.Concepto.Importe;

                        longitud++;
                    }
                }

                _columna = columna;
                parametrosConceptosClave90111501=null;
            }
        }
        /// <summary>
        /// Writes the Otros concepts where the previous groups stopped; createBody calls it only
        /// when IsOtroConcepto is set. The first written concept adds RFC, ClaveUnidad and Unidad,
        /// and a taxed concept gets six tax cells ending with Importe plus tax. One taxed first
        /// concept therefore spans 13 columns, the same count as the Otros captions. Its Importe
        /// and taxes feed the same sums as the other third-party groups.
        /// </summary>
        private void createBodyOtros(int columna, IEnumerable<ParametrosConceptosClaveOtros> parametrosConceptosClaveOtros)
        {
            if (parametrosConceptosClaveOtros != null)
            {
                int longitud = 1;
                foreach (var concepto in parametrosConceptosClaveOtros)
                {
                    ConceptoModel conceptoModel = concepto.Concepto;
                    if (conceptoModel != null)
                    {
                        // PorCuentaTerceroModel is read without a null check, so the first written
                        // Otros concept must carry third-party data.
                        if (longitud == 1)
                        {
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.PorCuentaTerceroModel.RFC);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ClaveUnidad);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Unidad);
                            columna++;
                        }
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel?.ClaveProductoServicio);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Descripcion);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ValorUnitario);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.Importe);
                        columna++;
                        
                        if (conceptoModel?.ConceptoImpuestosTrasladados != null)
                        {
                            IList<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModels =
                                conceptoModel.ConceptoImpuestosTrasladados;
                            string impuestoT = "";
                            string tipoFactor = "";
                            string tasaCouta = "";
                            double baseT = 0.0;
                            double tasaT = 0.0;
                            double importeT = 0.0;
                            double importeNT = 0.0;
                            double impuestoLocal = 0;
                            double tasaLocal = 0;
                            double TOTAL_IMPORTE = .16;
                            if (conceptoImpuestoTrasladadoModels.Count() > 0)
                            {
                                foreach (var conceptoITrasladado in conceptoImpuestoTrasladadoModels)
                                {
                                    impuestoT = conceptoITrasladado.Impuesto;
                                    tipoFactor = conceptoITrasladado.TipoFactor;
                                    tasaCouta = conceptoITrasladado.TasaCouta;
                                    baseT += conceptoITrasladado.Base;
                                    importeT += conceptoITrasladado.Importe;
                                }

                                tasaLocal = importeT / TOTAL_IMPORTE;
                                impuestoLocal = importeT + conceptoModel.Importe;
                                _otalImpuestosTrasladadosTerceros += importeT;
                            }

                            _workbookManager.setCellValueBorderNumber(fila, columna,
                                importeT);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeNT);
                            columna++;
                            // Shows the concept's own total, as in the 78111502 group.
                            _workbookManager.setCellValueBorderNumber(fila, columna, (impuestoLocal));
                            columna++;
                        }
                        calacularTotalesImportes(concepto.Concepto.Importe);
                        _totalSubTotalIngresosTerceros += concepto.Concepto.Importe;

                        longitud++;
                    }
                }

                // The column left here is where createBody writes the six total cells when Otros
                // ran.
                _columna = columna;
                parametrosConceptosClaveOtros=null;
            }
        }

        /// <summary>
        /// Writes the parent concepts from column 19; createBody passes the ConceptoPadre of the
        /// first 80141628 entry. The first written concept adds Cantidad, NumeroIdentificacion,
        /// ClaveUnidad and Unidad, and each concept then takes four cells plus seven tax cells when
        /// it has a tax list. One taxed concept therefore spans 19 to 33. Its Importe goes only to
        /// _totalImporteGlobal, and its taxes are not added to any sum.
        /// </summary>
        private void createBodyConcepto(int columna, IEnumerable<ConceptoModel> parametrosConceptosClaveOtros)
        {
            if (parametrosConceptosClaveOtros != null)
            {
                int longitud = 1;
                foreach (var concepto in parametrosConceptosClaveOtros)
                {
                    ConceptoModel conceptoModel = concepto;
                    if (conceptoModel != null)
                    {
                        if (longitud == 1)
                        {
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Cantidad);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.NumeroIdentificacion);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ClaveUnidad);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Unidad);
                            columna++;
                        }
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel?.ClaveProductoServicio);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.Descripcion);
                        columna++;
                        _workbookManager.setCellValueBorder(fila, columna, conceptoModel.ValorUnitario);
                        columna++;
                        _workbookManager.setCellValueBorderNumber(fila, columna, conceptoModel.Importe);
                        columna++;
                        
                        if (conceptoModel?.ConceptoImpuestosTrasladados != null)
                        {
                            IList<ConceptoImpuestoTrasladadoModel> conceptoImpuestoTrasladadoModels =
                                conceptoModel.ConceptoImpuestosTrasladados;
                            string impuestoT = "";
                            string tipoFactor = "";
                            string tasaCouta = "";
                            double baseT = 0.0;
                            double tasaT = 0.0;
                            double importeT = 0.0;
                            double importeNT = 0.0;
                            double impuestoLocal = 0;
                            double tasaLocal = 0;
                            double TOTAL_IMPORTE = .16;
                            if (conceptoImpuestoTrasladadoModels.Count() > 0)
                            {
                                foreach (var conceptoITrasladado in conceptoImpuestoTrasladadoModels)
                                {
                                    impuestoT = conceptoITrasladado.Impuesto;
                                    tipoFactor = conceptoITrasladado.TipoFactor;
                                    tasaCouta = conceptoITrasladado.TasaCouta;
                                    baseT += conceptoITrasladado.Base;
                                    importeT += conceptoITrasladado.Importe;
                                }

                                tasaLocal = importeT / TOTAL_IMPORTE;
                                impuestoLocal = importeT + conceptoModel.Importe;
                            }

                            _workbookManager.setCellValueBorder(fila, columna,
                                TipoImpuestoUtil.parseImpuestoToDescription(impuestoT));
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tipoFactor);
                            columna++;
                            _workbookManager.setCellValueBorder(fila, columna, tasaCouta);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, (baseT));
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, tasaT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeT);
                            columna++;
                            _workbookManager.setCellValueBorderNumber(fila, columna, importeNT);
                            columna++;
                        }
                        // Added whether or not the concept has a tax list, unlike
                        // createBodyConceptos, where the call sits inside the tax branch.
                        calacularTotalesImportes(conceptoModel.Importe);

                        longitud++;
                    }
                }

                _columna = columna;
                parametrosConceptosClaveOtros=null;
            }
        }

        /// <summary>
        /// Adds one concept's Importe to the report-wide total. Nothing in this class resets it, so
        /// after invoices with concepts of 1000 and 500 and then one of 200, it holds 1700. Parent
        /// concepts from createBodyConcepto count as well as third-party ones.
        /// </summary>
        public void calacularTotalesImportes(double importe)
        {
            _totalImporteGlobal += importe;
        }

        /// <summary>
        /// Writes the caption row. For each column it first sets width and horizontal alignment,
        /// then writes the caption and takes the returned value as the next column, so captions
        /// fall in order from column 1. The sequence mirrors the data layout: 18 invoice columns,
        /// blocks of 15, 12, 13 and 17 concept columns, 13 Otros columns when IsOtroConcepto is
        /// set, and six totals. Without Otros the total captions occupy columns 76 to 81; with it
        /// they occupy 89 to 94.
        /// </summary>
        private void creteHeaders()
        {
            int platform = 1;
            // Column 1 gets width 5, left alignment and a white font color; it is the only column
            // given a font color here.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(platform, 5,
                ExcelHorizontalAlignment.Left, Color.White);
            platform = _workbookManager.setCellValueHeader(platform, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 45,
                ExcelHorizontalAlignment.Left);
            platform = _workbookManager.setCellValueHeader(platform, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 35,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 35,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 35,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 25,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 45,
                ExcelHorizontalAlignment.Left);
            platform = _workbookManager.setCellValueHeader(platform, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 25,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 45,
                ExcelHorizontalAlignment.Left);
            platform = _workbookManager.setCellValueHeader(platform, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 25,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 20,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 20,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 15,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 20,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 20,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 25,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 35,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            // From here the captions cover the parent-concept block at column 19: four
            // identification captions, four concept captions and seven tax captions.
            platform = _workbookManager.setCellValueHeader(platform, "Cantidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Número identificación");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Clave Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Clave producto servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Valor unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tipo o Factor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tasa o Cuota");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Otros Exentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descuentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            // The 80141628 block begins at column 34: four concept captions, then eight tax
            // captions ending in Importe Total.
            platform = _workbookManager.setCellValueHeader(platform, "Clave producto servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Valor unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tipo o Factor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tasa o Cuota");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Otros Exentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descuentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            // The 78111502 block starts at column 46 with RFC. Its tax captions begin with
            // Trasladado IVA, following the order in which createBody78111502 writes the summed
            // tax first.
            platform = _workbookManager.setCellValueHeader(platform, "RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Clave producto servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Valor unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tasa");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descuentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Importe Total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Otros Exentos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            // The 90111501 block spans columns 59 to 75: RFC, Clave unidad and Unidad, four
            // concept captions and ten tax captions.
            platform = _workbookManager.setCellValueHeader(platform, "RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Clave unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Unidad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Clave producto servicio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descripción");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Valor unitario");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Importe");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Trasladado IVA");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tasa");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Descuento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Importe total");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuesto(Impuesto local)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Tasa");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Base");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            // This caption is written in every case and ends the fixed part at column 75; the
            // Otros captions that follow depend on the same flag createBody checks.
            platform = _workbookManager.setCellValueHeader(platform, "Otro exentos");
            if (_parametrosBody.IsOtroConcepto)
            {
                // Each Otros caption also gets width 40 and center alignment.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "RFC Otros");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Clave unidad");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Unidad");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Clave producto servicio");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Descripción");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Valor unitario");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Importe");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Trasladado IVA");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Impuesto");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Tasa");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Base");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Descuentos");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                    ExcelHorizontalAlignment.Center);
                platform = _workbookManager.setCellValueHeader(platform, "Importe Total");
            }

            // This width call sits outside the if, so it applies to the first total column in both
            // cases: column 76 without Otros, column 89 with it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "SubTotal(Ingresos Terceros");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuestos Trasladados(Ingresos Terceros)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Total(Ingresos Terceros)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "SubTotal(TotalFacturado)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Impuestos Trasladados(TotalFacturado)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(platform, 40,
                ExcelHorizontalAlignment.Center);
            platform = _workbookManager.setCellValueHeader(platform, "Total(TotalFacturado)");
        }

        /// <summary>
        /// Fills an entire worksheet row with a solid color that XColorExcelPackageUtils picks from
        /// the invoice status and type. createBody calls it for each data row before writing the
        /// cells; row 1 gets its fill in create instead.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status,tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }
        
        /// <summary>
        /// Releases the report: it drops the reference to _body, disposes the workbook manager,
        /// then waits for pending finalizers before forcing a generation 2 collection. _body is
        /// enumerated first, so create must have run, and save should come before this because the
        /// manager is disposed here.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            // WaitForPendingFinalizers blocks until the queued finalizers have run, and Collect(2)
            // then collects every generation, so Dispose can take noticeable time after a large
            // report.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }

        /// <summary>
        /// Saves through the manager to path. Any exception is caught and only its Message is
        /// logged, and this is returned in both cases, so a caller chaining save cannot tell from
        /// the result whether the file was written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // The success line is logged after the save call, so it is skipped when saving
                // throws.
                LoggerService.LogInfo("Guardando el reporte: "+path);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 3.3 | " + e.Message);
            }

            return this;
        }
    }
}
