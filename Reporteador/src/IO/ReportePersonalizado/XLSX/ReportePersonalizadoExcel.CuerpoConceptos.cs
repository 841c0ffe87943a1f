/*
 * Writes the data rows of a customizable Excel report of CFDI comprobantes, one worksheet row per
 * record, through the shared _workbookManager. When no concept columns are selected, it writes one
 * row per comprobante from _body. Otherwise it writes one row per concept line from _bodyConceptos
 * and repeats the parent comprobante's fields on each row. Both paths sort by Comprobante.Fecha in
 * descending order and put a sequence number in column 1. Every other value goes to column 2 plus
 * the position of its title among the DictListaColulumnas values. The fila field is the row
 * cursor: writing starts at its current value and moves down one row per record written.
 */
using ClosedXML.Excel;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using System;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public partial class ReportePersonalizadoExcel : IReportePersonalizado, IReporter, IDisposable
    {
        /// <summary>
        /// Reads fila without resetting it, so the row it starts on is whatever fila holds at the
        /// call; on return fila points one past the last row written. Columns are found by title
        /// each time a field is written. A title missing from DictListaColulumnas leaves its column
        /// untouched, and a title present twice only fills the first position Array.IndexOf finds.
        /// </summary>
        private void createConceptoBody()
        {
            // Column 1 is the number column. After the step past it, field columns are computed as
            // columnHeader plus a zero-based title position, so position 0 lands in column 2.
            int columnHeader = 1;
            // Running row number for the comprobante layout, starting at 1 and moving in step with
            // fila.
            int numeroRegistro = 1;
            // Items since the last progress message; compared against 5000 to space out the
            // "Total:" log lines.
            int contador = 0;
            int registroTotal = 0;
            // Concept rows processed so far in the concept layout; shown in the per-row progress
            // message.
            int registroTotalBody = 0;
            int cantidadTotal = 0;
            // Counts comprobantes. In the comprobante layout it equals the loop index plus one. In
            // the concept layout it counts changes of UUID between consecutive rows and is shown
            // in column 1.
            int booksGenerateTotal = 0;

            // Chooses the layout: an empty concept-column selection means comprobante-level rows
            // from _body, and anything else means concept-level rows from _bodyConceptos. Count is
            // read before the null test, so the list has to exist for either branch to be reached.
            if (ListaColumnasConceptoSeleccionadas.Count <= 0 || ListaColumnasConceptoSeleccionadas == null)
            {
                // Assigning the sorted list back to _body means the rest of the object sees the
                // descending order too. The sort key reads Comprobante directly, so every item
                // needs a non-null Comprobante. Items with equal Fecha keep their incoming order
                // because LINQ ordering is stable.
                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
                // The bound is re-read on each pass, but _body is not changed inside the loop, so
                // it stays equal to the item count fixed by the sort.
                for (int booksGenerate = 0; booksGenerate < _body.Count(); booksGenerate++)
                {
                    // The item is taken by index from the sorted sequence, so index 0 is the
                    // comprobante with the greatest Fecha and it lands on the first body row.
                    ParametrosReporteCompleto item = _body.ToList()[booksGenerate];
                    // Re-read on every item; it is the N shown in both progress messages and in
                    // the periodic "Total:" line.
                    registroTotal = _body.Count();
                    // Logged once per item, so a run of N comprobantes writes this start message N
                    // times, next to the progress line below.
                    LoggerService.LogInfo("Se iniciará  la escritura en el reporte personalizado: " + registroTotal.ToString(), TipoLog.LOG_INFO, null);

                    // Incremented before logging so the message shows a 1-based position: the
                    // third item logs "Total: 3- N" when N items are being written.
                    booksGenerateTotal++;
                    LoggerService.LogInfo(string.Format("Generando el reporte personalizado | Total: {0}- {1}", booksGenerateTotal, registroTotal.ToString()),
                           TipoLog.LOG_INFO, null);
                    // Dereferences Comprobante.TimbreFiscal without null checks, so an item
                    // lacking either throws here before any of its cells are written.
                    string fechaTimbrado = Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);

                    // Repeats the test that chose this branch; a list count cannot be below zero,
                    // so it holds for the items reaching this point and each of them gets a row.
                    if (ListaColumnasConceptoSeleccionadas.Count == 0 || ListaColumnasConceptoSeleccionadas == null)
                    {
                        // Reset for every row because the previous row left it at 2. Column 1 gets
                        // the number, and field columns start from 2 again.
                        columnHeader = 1;
                        // Called with the row index and the comprobante's Status and Tipo before
                        // any cell of the row is filled. It receives only the row, not individual
                        // columns, so it runs once per written row.
                        BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                        // Column 1 gets numeroRegistro with white text on RGB_COLOR_HEADER, so the
                        // number column keeps the header colouring on every body row. Here the
                        // number is a plain running count: three comprobantes get 1, 2 and 3.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columnHeader, numeroRegistro.ToString(), Color.White, RGB_COLOR_HEADER);
                        columnHeader++;

                        // Reassigned before each use. A title absent from DictListaColulumnas
                        // skips its whole block, so a value left from an earlier field is never
                        // used for a write.
                        int indiceLista = 0;

                        // Placement example: if the DictListaColulumnas values are UUID, Folio,
                        // Total in that order, UUID has position 0 and goes to column 2, Folio to
                        // column 3 and Total to column 4. The ContainsValue guard matters because
                        // Array.IndexOf returns -1 for a missing title, and -1 plus 2 would
                        // address column 1.
                        if (DictListaColulumnas.ContainsValue("UUID"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                            // The ?. on Comprobante hands the writer null instead of throwing when
                            // Comprobante is absent; the deeper properties used further down are
                            // not guarded the same way.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.UUID);
                            // Each AutoFit call refits the column to its current contents, so
                            // after the last row the width reflects every value written in that
                            // column, not only this one.
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Folio"))
                        {
                            // Folio is written as stored, with no converter, through the same text
                            // writer as UUID.
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Folio);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        // Titles are matched by exact string, accents and spacing included, so
                        // "Fecha Emisión" written without the accent in the column dictionary
                        // would never match and its column would stay empty.
                        if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                            // Fecha is the same property the rows were sorted by, so this column
                            // reads in descending order down the sheet.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Fecha);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                            // Only Comprobante is null-guarded here. TimbreFiscal is dereferenced
                            // directly, which the stamping-date lookup at the start of the
                            // iteration already requires to be non-null.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.TimbreFiscal.FechaTimbrado);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Movimiento"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Movimiento);
                            // Every field block follows one pattern: check the title, look up its
                            // position, write the value, and sometimes AutoFit. A new column needs
                            // a block in both layouts, using the exact title string held in
                            // DictListaColulumnas.
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Versión"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                            // Version is the same property the Factura Global column compares
                            // against "4.0", so the two columns can be checked against each other
                            // row by row.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Version);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                            // Receptor is dereferenced without ?., so when this column is
                            // selected, a Comprobante without a Receptor throws here; the Emisor
                            // columns below follow the same rule.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Receptor.RFC);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Receptor.Nombre);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                            // Coded fiscal values go through a CFDIUtil converter before writing,
                            // like the use, export, payment, currency and voucher-type columns.
                            // The converter receives the raw property, or null when Comprobante is
                            // absent.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor.RegimenFiscalReceptor));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Receptor.DomicilioFiscalReceptor);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor.UsoCFDI));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                            // Emisor columns read Comprobante.Emisor directly after the
                            // Comprobante guard, so an Emisor object must be present whenever any
                            // of these three titles is selected.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Emisor.RFC);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Emisor.Nombre);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor.RegimenFiscal));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Exportación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertExportacionUtil(item.Comprobante?.Exportacion));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("PACCertificador"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                            // The certifier value is copied as stored, with no converter.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.PacCertificador);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Estatus"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                            // Status is written as stored. It is the same value that BGColor
                            // received for this row, so the status text and the row-level call
                            // agree.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Status);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                            // The voucher type is read from TipoComprobante for this column, while
                            // BGColor was given Tipo; the two properties are used independently.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertTipoComprobante(item.Comprobante?.TipoComprobante));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Serie"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Serie);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.LugarExpedicion);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Método de Pago"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                            // Payment method and payment form use separate converters,
                            // convertMetodoPago and convertFormaPagoUtil, each applied to its own
                            // property.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertMetodoPago(item.Comprobante?.MetodoPago));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertFormaPagoUtil(item.Comprobante?.FormaPago));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                            // Payment conditions are free text and are written without conversion.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.CondicionesPago);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Moneda"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                            // Currency is converted through convertMoneda, while the exchange rate
                            // in the next block is written raw.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertMoneda(item.Comprobante?.Moneda));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                            // The exchange rate goes through the text writer, not
                            // setCellValueBorderNumber like the amount columns further down.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.TipoCambio);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Descripción"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                            // From the description column onward, most blocks skip AutoFit, so
                            // these columns keep whatever width they already have however long the
                            // values are.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Descripcion);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                            // Tax totals and amounts go through setCellValueBorderNumber. In this
                            // layout only Descuento also receives NUMBER_FORMAT explicitly.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalTrasladadoIVA);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalTrasladadoIEPS);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidoIVA);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidoIEPS);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidoISR);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                            // The overall transferred-tax total comes from TotalTrasladado,
                            // separate from the per-tax IVA and IEPS figures written just above
                            // it.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalTrasladado);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                            // The overall withheld-tax total comes from TotalRetenidos, separate
                            // from the per-tax IVA, IEPS and ISR withholdings above it.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidos);
                        }

                        if (DictListaColulumnas.ContainsValue("SubTotal"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.SubTotal);
                        }

                        if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                            // The discount reason is text and uses the plain writer, while the
                            // discount amount in the next block uses the numeric one.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.MotivoDescuento);
                        }

                        if (DictListaColulumnas.ContainsValue("Descuento"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.Descuento);
                            // The format is set after the value, on the same cell address, so it
                            // affects only this row's Descuento cell and not the whole column.
                            _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                        }

                        if (DictListaColulumnas.ContainsValue("Total"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                            // Total is written without the extra NUMBER_FORMAT step that Descuento
                            // gets.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.Total);
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                            // The global-invoice flag depends on version 4.0. With Version "4.0"
                            // and InformacionGlobal present, the cell reads Si; with "4.0" and
                            // none, it reads No. Any other version, for example "3.3", or a
                            // missing Comprobante leaves the cell empty. The comparison is an
                            // exact string match, so "4.0 " with a trailing space also falls to
                            // the empty case.
                            if (item?.Comprobante?.InformacionGlobal != null && item?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, "Si");
                            }
                            else if (item?.Comprobante?.InformacionGlobal == null && item?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, "No");
                            }
                            else
                            {
                                _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, "");
                            }
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                            // InformacionGlobal?. passes null to the converter for comprobantes
                            // without global data instead of throwing, so non-global rows reach
                            // this call too.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante?.InformacionGlobal?.Periodicidad));
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                            // Months go through their own converter and, unlike the periodicity
                            // column, the column is auto-fitted.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertMesesUtil(item.Comprobante?.InformacionGlobal?.Meses));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                            // The year is written as stored, without a converter, and is null when
                            // there is no InformacionGlobal.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.InformacionGlobal?.Ano);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                            // Cancellation data can sit on Comprobante or on its
                            // ComprobanteModell. The ?? operator takes the direct value and falls
                            // back only when it is null: a null UUIDSutitucion on Comprobante with
                            // a value on ComprobanteModell writes the nested value.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.UUIDSutitucion ?? item.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                            // The cancellation reason uses the same direct-then-nested fallback;
                            // when both sources are null, the writer receives null.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Motivo ?? item.Comprobante?.ComprobanteModell?.Motivo);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Cancelable"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                            // Cancelable follows the same fallback order, so a direct value always
                            // wins over the nested one.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Cancelable ?? item.Comprobante?.ComprobanteModell?.Cancelable);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                            // The cancellation status is resolved the same way, one property at a
                            // time, so a row can mix direct and nested sources across these four
                            // columns.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.EstatusCancelacion ?? item.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                            // Unlike its neighbours, this block dereferences Comprobante without
                            // ?., and the date goes through the same FechaCancelacionUtil helper
                            // used for the stamping date.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        // Moving the shared row cursor after all columns are written places the
                        // next comprobante on the row below. numeroRegistro moves in step, so each
                        // number equals the row's position in the sorted list plus one.
                        fila++;
                        numeroRegistro++;
                    }

                    // contador equals the items processed since the last reset, so the first
                    // message fires on the 5002nd item and reports "Total: 5001 - N". After that
                    // it fires every 5001 items, at the 10003rd item with 10002, and so on.
                    if (contador > 5000)
                    {
                        LoggerService.LogInfo("Total: " + cantidadTotal + " - " + registroTotal, TipoLog.LOG_INFO, null);
                        contador = 0;
                    }
                    // Both counters advance after the check, so the check sees how many items came
                    // before the current one.
                    contador++;
                    cantidadTotal++;
                }
            }
            else
            {
                // folio holds the UUID of the previous concept row. It starts empty and decides
                // when the group number in column 1 moves on.
                string folio = "";
                // The same descending sort as the comprobante path, applied to concept rows.
                // Because LINQ ordering is stable, rows sharing a Comprobante.Fecha keep their
                // incoming order. The lines of one comprobante therefore stay together if they
                // arrived together and no other comprobante has the same Fecha.
                _bodyConceptos = _bodyConceptos.OrderByDescending(x => x.Comprobante.Fecha).ToList();
                for (int booksGenerate = 0; booksGenerate < _bodyConceptos.Count(); booksGenerate++)
                {
                    // Each element pairs a Comprobante with one Concepto, so one invoice with
                    // three concepts gives three elements.
                    ParametrosReporteConceptos item = _bodyConceptos.ToList()[booksGenerate];
                    // Group number example: UUIDs A, A, B, A in that order give 1, 1, 2, 3. Only a
                    // change from the previous row counts, so a UUID that reappears after another
                    // one gets a new number.
                    if (folio != item.Comprobante.UUID)
                    {
                        folio = item.Comprobante.UUID;
                        booksGenerateTotal++;
                    }
                    // Counts every concept row. With four concept rows from two invoices it ends
                    // at 4, while booksGenerateTotal ends at 2.
                    registroTotalBody++;
                    registroTotal = _bodyConceptos.Count();
                    // contador advances on every concept row here, but its threshold test comes
                    // after the loop.
                    contador++;
                    // One message per concept row, giving rows done against the total, for example
                    // "Total: 2- 4" on the second of four rows.
                    LoggerService.LogInfo("Generando el reporte personalizado | Total: " + registroTotalBody.ToString() + "- " + registroTotal.ToString(),
                              TipoLog.LOG_INFO, null);
                    // Every concept row needs a Comprobante with a TimbreFiscal, since both are
                    // dereferenced directly before the row is written.
                    string fechaTimbrado = Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);

                    // Repeats the test that chose this branch. Once past it, the list is non-null
                    // and non-empty, so the condition holds for each concept row.
                    if (ListaColumnasConceptoSeleccionadas.Count > 0 || ListaColumnasConceptoSeleccionadas != null)
                    {
                        columnHeader = 1;
                        // The row-level call gets the parent comprobante's Status and Tipo, so all
                        // concept rows of one invoice receive identical arguments.
                        BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                        // Column 1 shows the comprobante group number rather than a row count, so
                        // two concept lines of the same invoice both show the same number, for
                        // example 1.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columnHeader, booksGenerateTotal.ToString(), Color.White, RGB_COLOR_HEADER);
                        columnHeader++;

                        int indiceLista = 0;

                        if (DictListaColulumnas.ContainsValue("UUID"))
                        {
                            // Comprobante columns repeat on each concept row: an invoice with
                            // three concepts writes its UUID three times, once per row.
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.UUID);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Folio"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Folio);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Fecha);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                            // As in the other layout, TimbreFiscal is reached without ?., relying
                            // on the stamping-date lookup already made at the top of this
                            // iteration.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.TimbreFiscal.FechaTimbrado);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Movimiento"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Movimiento);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Versión"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Version);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Receptor.RFC);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Receptor.Nombre);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                            // Converted values repeat per concept row as well; each row calls the
                            // converter again with the same parent value.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor.RegimenFiscalReceptor));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Receptor.DomicilioFiscalReceptor);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor.UsoCFDI));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Emisor.RFC);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Emisor.Nombre);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor.RegimenFiscal));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Exportación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertExportacionUtil(item.Comprobante?.Exportacion));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("PACCertificador"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.PacCertificador);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Estatus"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Status);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertTipoComprobante(item.Comprobante?.TipoComprobante));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Serie"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Serie);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.LugarExpedicion);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Método de Pago"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertMetodoPago(item.Comprobante?.MetodoPago));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertFormaPagoUtil(item.Comprobante?.FormaPago));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.CondicionesPago);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Moneda"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertMoneda(item.Comprobante?.Moneda));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.TipoCambio);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Descripción"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                            // The comprobante-level description is written before the concept
                            // fields. If both description titles are selected, they go to
                            // different columns because each title has its own position.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Descripcion);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Clave Producto Servicio"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave Producto Servicio");
                            // Concept fields read item.Concepto with ?., so a row without a
                            // Concepto gets null values in these columns instead of an exception.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Concepto?.ClaveProductoServicio);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Descripción"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descripción");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Concepto?.Descripcion);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Clave unidad"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave unidad");
                            // The unit key and the unit name are separate titles and can be
                            // selected independently.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Concepto?.ClaveUnidad);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Unidad"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Unidad");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Concepto?.Unidad);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                            // Quantity uses the text writer, not the numeric writer used for unit
                            // value, discount and import.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Concepto?.Cantidad);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Número Identificación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Número Identificación");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Concepto?.NumeroIdentificacion);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Concepto?.Cantidad);
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Valor Unitario"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Valor Unitario");
                            // Unit value, concept discount and concept import get NUMBER_FORMAT
                            // right after being written; the format lands on the exact cell just
                            // filled.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ValorUnitario);
                            _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Objeto de Impuesto"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Objeto de Impuesto");
                            // The tax-object code goes through a CFDIUtil converter, like the
                            // comprobante-level coded fields.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertObjetoImpuestoUtil(item.Concepto?.ObjetoImp));
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Descuento"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descuento");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.Descuento);
                            _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                        }

                        if (DictListaColulumnas.ContainsValue("Concepto | Importe"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Importe");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.Importe);
                            _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                        }

                        // The transfer-tax block runs only when Concepto exists and has at least
                        // one transfer entry. A null Concepto makes the ?. chain give a null
                        // count, the lifted comparison with 0 is false, and the placeholder branch
                        // runs.
                        if (item != null && item.Concepto?.ConceptoImpuestosTrasladados.ToList().Count() > 0)
                        {
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                // Only the first transfer entry in list order is reported. A
                                // concept carrying two transfer taxes shows just the first one's
                                // Impuesto, Base, TipoFactor, TasaCouta and Importe.
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosTrasladados.ToList()[0].Impuesto);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                // In this data path the Base cell is written without the extra
                                // NUMBER_FORMAT step, while the Importe cell below gets it.
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosTrasladados.ToList()[0].Base);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosTrasladados.ToList()[0].TipoFactor);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosTrasladados.ToList()[0].TasaCouta);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                // Importe is the one transfer field formatted with NUMBER_FORMAT
                                // when real data is present.
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosTrasladados.ToList()[0].Importe);
                                _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                        }
                        else
                        {
                            // Placeholders keep the column grid filled when there is no transfer
                            // entry. Text-like fields get String.Empty, while Base and Importe get
                            // 0 with NUMBER_FORMAT, so those two read as a zero amount.
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, String.Empty);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                // Writing 0 here keeps the column numeric, so a sum over the
                                // column counts concepts without transfers as zero.
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, 0);
                                _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, String.Empty);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, String.Empty);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, 0);
                                _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                        }

                        // Withheld taxes follow the same shape as transfers: the test is on
                        // ConceptoImpuestosRetenidos, and only its first entry is reported.
                        if (item != null && item.Concepto?.ConceptoImpuestosRetenidos.ToList().Count() > 0)
                        {
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosRetenidos.ToList()[0].Impuesto);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosRetenidos.ToList()[0].Base);
                                // For withholdings, Base is formatted in the data path too, not
                                // just Importe.
                                _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosRetenidos.ToList()[0].TipoFactor);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosRetenidos.ToList()[0].TasaCouta);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Concepto?.ConceptoImpuestosRetenidos.ToList()[0].Importe);
                                _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                        }
                        else
                        {
                            // In the withholding placeholders, Base receives String.Empty, still
                            // with NUMBER_FORMAT applied, where the transfer placeholder wrote 0;
                            // only Importe gets 0.
                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, String.Empty);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, String.Empty);
                                _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, String.Empty);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, String.Empty);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                            {
                                indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                // The withheld import placeholder is 0 with NUMBER_FORMAT,
                                // matching the transfer import placeholder.
                                _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, 0);
                                _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                            }
                        }

                        if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                            // Comprobante totals repeat on every concept row. Summing this column
                            // over an invoice's three concept rows gives three times its
                            // transferred IVA.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalTrasladadoIVA);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalTrasladadoIEPS);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidoIVA);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidoIEPS);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidoISR);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalTrasladado);
                        }

                        if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.TotalRetenidos);
                        }

                        if (DictListaColulumnas.ContainsValue("SubTotal"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                            // SubTotal is per comprobante as well, and is distinct from the
                            // concept's own Importe column.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.SubTotal);
                        }

                        if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.MotivoDescuento);
                        }

                        if (DictListaColulumnas.ContainsValue("Descuento"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.Descuento);
                            _workbookManager.getWorksheet().Cells[fila, columnHeader + indiceLista].Style.Numberformat.Format = NUMBER_FORMAT;
                        }

                        if (DictListaColulumnas.ContainsValue("Total"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                            // Total is per comprobante, not per concept; the concept's own amount
                            // is in the Concepto | Importe column.
                            _workbookManager.setCellValueBorderNumber(fila, columnHeader + indiceLista, item.Comprobante?.Total);
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                            // The same version-4.0 rule for the global-invoice flag as in the
                            // comprobante layout, applied to each concept row of the invoice.
                            if (item?.Comprobante?.InformacionGlobal != null && item?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, "Si");
                            }
                            else if (item?.Comprobante?.InformacionGlobal == null && item?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, "No");
                            }
                            else
                            {
                                _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, "");
                            }
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante?.InformacionGlobal?.Periodicidad));
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.CFDI.CFDIUtil.convertMesesUtil(item.Comprobante?.InformacionGlobal?.Meses));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.InformacionGlobal?.Ano);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                            // Cancellation fallbacks to ComprobanteModell are resolved per row, so
                            // each concept row of a cancelled invoice carries the same values.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.UUIDSutitucion ?? item.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Motivo ?? item.Comprobante?.ComprobanteModell?.Motivo);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Cancelable"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.Cancelable ?? item.Comprobante?.ComprobanteModell?.Cancelable);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, item.Comprobante?.EstatusCancelacion ?? item.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                        {
                            indiceLista = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                            // Comprobante is dereferenced directly here, as in the stamping-date
                            // lookup at the top of the iteration.
                            _workbookManager.setCellValueBorder(fila, columnHeader + indiceLista, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                            _workbookManager.getWorksheet().Column(indiceLista + columnHeader).AutoFit();
                        }

                        // The cursor moves once per concept line, so an invoice with three
                        // concepts fills three consecutive rows.
                        fila++;
                    }
                    // numeroRegistro advances once per concept row, but column 1 in this layout
                    // shows booksGenerateTotal instead.
                    numeroRegistro++;
                }
                // Checked once, after the loop. contador then holds the number of concept rows, so
                // this message is written only when more than 5000 rows were produced.
                if (contador > 5000)
                {
                    LoggerService.LogInfo("Total: " + cantidadTotal + " - " + registroTotal, TipoLog.LOG_INFO, null);
                    contador = 0;
                }
                contador++;
                cantidadTotal++;
            }
        }
    }
}
