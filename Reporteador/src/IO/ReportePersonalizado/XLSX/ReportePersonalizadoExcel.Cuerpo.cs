/*
 * Writes the body of the custom Excel report, one worksheet row per comprobante in `_body`,
 * through `_workbookManager`. `createBody` sorts the shared `_body` list by emission date, newest
 * first. For each item it first checks whether any concept columns are selected. If none are, it
 * colors the row with `BGColor`, writes a running ordinal in the first column, and writes every
 * selected field. Each field goes in the column given by its position among the values of
 * `DictListaColulumnas`, offset by two. The shared field `fila` is the current sheet row; it is
 * read and advanced here but not given its starting value here. Progress goes to `LoggerService`
 * for every item and again after each batch of roughly five thousand items.
 */
namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    using System;
    using System.Drawing;
    using System.Linq;
    using Common.Loggin;
    using Common.src.Enum;
    using Common.src.Model;
    using Reporteador.src.Impl;
    using Common.src.Utilerias.CFDI;
    using Common.src.Utilerias;

    public partial class ReportePersonalizadoExcel : IReportePersonalizado, IReporter, IDisposable
    {
        /// <summary>
        /// Metodo que se encarga de crear el cuerpo del archivo Excel.
        /// </summary>
        private void createBody()
        {
            // `numeroFila` is the base column for the current row. It is reset to 1 for each
            // written row, where the ordinal goes, and then raised to 2, so a field at value
            // position 0 lands in column 2.
            var numeroFila = 1;
            // `numero8` is the ordinal shown in column 1; it starts at 1 and grows only when a row
            // is written. `numero1` counts items since the last batch log, and `numero2` counts
            // every item processed. `numero3` holds the size of `_body`, and `totalComprobantes`
            // feeds the per-item log.
            int numero8 = 1, numero1 = 0, numero2 = 0, numero3 = 0, totalComprobantes = 0;
           
            // `numero3` has not been assigned yet at this point, so this message carries its
            // initial value of 0.
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte personalizado: " + numero3, TipoLog.LOG_INFO);
            // When `_body` is null or empty, nothing is written, `fila` is left untouched and only
            // the start message above is logged.
            if (_body != null && _body.Count > 0)
            {
                /* Ordenamos la lista por decha de manera descendente */

                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

                // Walks the sorted list by position. Index 0 is the comprobante with the latest
                // `Fecha`, so it receives ordinal 1 and the first data row.
                for (int value = 0; value < _body.Count(); value++)
                {
                    // Takes the element at position `value` of the sorted `_body`, through a list
                    // built from it by `ToList`.
                    var item = _body.ToList()[value];

                    // Set on every pass to the item count, so the per-item and batch messages
                    // always show the full total next to the running count.
                    numero3 = _body.Count();
                    // `totalComprobantes` equals `value + 1` after this increment. With three
                    // items the messages read "Total: 1- 3", "Total: 2- 3" and "Total: 3- 3".
                    totalComprobantes++;
                    // Logs every item, which is separate from the batch message at the bottom of
                    // the loop.
                    LoggerService.LogInfo($"Generando el reporte personalizado | Total: {totalComprobantes}- {numero3 }", TipoLog.LOG_INFO);
                    // The stamp date of the comprobante is passed through
                    // `FechaCancelacionUtil.verifcarFechaCancelacionToString` and kept as a
                    // string.
                    String verificacionFechaCancelacion = FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);
                    #region <<CONCEPTOS>>

                    /* Recorremos la lista de todas las columnas seleccionadas sin seleccionar la columna de Conceptos */
                    if (ListaColumnasConceptoSeleccionadas == null || ListaColumnasConceptoSeleccionadas.Count == 0)
                    {
                        // A row for the item is written only when no concept columns are selected.
                        // When some are, this pass writes nothing for the item, and neither `fila`
                        // nor `numero8` advances.
                        numeroFila = 1;

                        // Agregamos color al estatus
                        BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);

                        // The ordinal is drawn in white on `RGB_COLOR_HEADER` in column 1, so row
                        // numbering follows the descending date order.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, numeroFila, numero8.ToString(), Color.White, RGB_COLOR_HEADER);
                        // From here on `numeroFila` is 2, the first column available to the
                        // selected fields.
                        numeroFila++;
                        // Overwritten by each block below before use, so its starting 0 is never
                        // written as a column by itself.
                        int indexColumn = 0;

                        // Every block below follows the same pattern. `ContainsValue` checks that
                        // the column was selected, `Array.IndexOf` over the dictionary values
                        // finds its position, and the cell goes to column 2 plus that position.
                        // For example, values "UUID", "Folio", "Total" put UUID in column 2, Folio
                        // in 3 and Total in 4, whatever order these blocks run in. Since `IndexOf`
                        // returns the first match, a name listed twice only fills its first
                        // position.
                        if (DictListaColulumnas.ContainsValue("UUID"))
                        {
                            /* Recuperamos el INDEX del valor en el vector */
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                            // With `?.`, a null `Comprobante` passes null to `setCellValueBorder`
                            // instead of throwing at this step.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.UUID);
                            // AutoFit runs again on every row, so the width of the column is
                            // recomputed each time a longer value arrives.
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The SAT certificate number comes from the fiscal stamp, not from the
                        // comprobante itself.
                        if (DictListaColulumnas.ContainsValue("NoCertificadoSAT"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificadoSAT");
                            // Both `Comprobante` and `TimbreFiscal` are accessed with `?.`, so a
                            // missing stamp yields a null cell value.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // `NumeroCertificado` is read directly from the comprobante, unlike the
                        // SAT number above, which comes from `TimbreFiscal`.
                        if (DictListaColulumnas.ContainsValue("NoCertificado"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "NoCertificado");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.NumeroCertificado);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The Certificado column is written without AutoFit, unlike most text
                        // columns here.
                        if (DictListaColulumnas.ContainsValue("Certificado"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Certificado");
                            // The full certificate value is written as is.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Certificado);
                        }

                        // The seal is written without AutoFit, like Certificado.
                        if (DictListaColulumnas.ContainsValue("Sello"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Sello");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Sello);
                        }

                        // The confirmation value comes straight from `Comprobante.Confirmacion`.
                        if (DictListaColulumnas.ContainsValue("Confirmación"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Confirmación");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Confirmacion);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // This value is read from `Emisor`, with `?.` on both `Comprobante` and
                        // `Emisor`.
                        if (DictListaColulumnas.ContainsValue("FacAtrAdquirente"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "FacAtrAdquirente");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Emisor?.FacAtrAdquirente);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // Folio is written as stored on the comprobante.
                        if (DictListaColulumnas.ContainsValue("Folio"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Folio);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // Both branches below write to the same column; only the form of the value
                        // differs.
                        if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                        {
                            // When `_isFechaEmisionsinHohras` is true, the time of day is dropped
                            // and the cell receives text in `dd/MM/yyyy` form. Otherwise the
                            // `Fecha` value itself is passed on, and its display is left to
                            // `setCellValueBorder`.
                            if (_isFechaEmisionsinHohras == true)
                            {
                                indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                // `Date` truncates to midnight before formatting, and the pattern
                                // has no time part, so only day, month and year reach the cell as
                                // a string.
                                _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Fecha.Date.ToString("dd/MM/yyyy"));
                                _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                            }
                            else
                            {
                                indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                // Unlike the branch above, the full date and time value is handed
                                // over without formatting.
                                _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Fecha);
                                _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                            }
                        }
                        // This is a separate column from Fecha Emisión, and both can be selected
                        // at once.
                        if (DictListaColulumnas.ContainsValue("Fecha Emisión 24 Horas"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión 24 Horas");
                            // `HH` is the 24-hour clock, so a three in the afternoon shows as
                            // `15:00:00`. The result is written as text, not as a date value.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Fecha.ToString("dd/MM/yyyy HH:mm:ss"));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The stamp date comes from `TimbreFiscal`, not from the emission date.
                        if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                            // Only `Comprobante` is guarded with `?.`; `TimbreFiscal` is
                            // dereferenced directly.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.TimbreFiscal.FechaTimbrado);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // Movimiento is written unconverted.
                        if (DictListaColulumnas.ContainsValue("Movimiento"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Movimiento);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The version string is written unconverted. The same value decides the
                        // Factura Global text further down.
                        if (DictListaColulumnas.ContainsValue("Versión"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Version);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The receptor fields below read `Receptor` without `?.` on it.
                        if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Receptor.RFC);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The receptor name fills the "Razón Social Receptor" column.
                        if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Receptor.Nombre);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The receptor's fiscal regime is passed through
                        // `CFDIUtil.convertRegimenFiscalUtil` before writing, the same converter
                        // used for the emisor below.
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Receptor.RegimenFiscalReceptor));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The receptor's fiscal domicile is written unconverted.
                        if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Receptor.DomicilioFiscalReceptor);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // `UsoCFDI` is passed through `CFDIUtil.convertUsoCFDIUtil` before
                        // writing.
                        if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertUsoCFDIUtil(item.Comprobante?.Receptor.UsoCFDI));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The emisor fields below read `Emisor` without `?.` on it, unlike the
                        // FacAtrAdquirente block.
                        if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Emisor.RFC);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The emisor name fills the "Razón Social Emisor" column.
                        if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Emisor.Nombre);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // This uses the same converter as the receptor regime, applied to
                        // `Emisor.RegimenFiscal`.
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertRegimenFiscalUtil(item.Comprobante?.Emisor.RegimenFiscal));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // Exportacion is passed through `CFDIUtil.convertExportacionUtil` before
                        // writing.
                        if (DictListaColulumnas.ContainsValue("Exportación"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertExportacionUtil(item.Comprobante?.Exportacion));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }
                        // PacCertificador is written unconverted.
                        if (DictListaColulumnas.ContainsValue("PACCertificador"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.PacCertificador);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The raw `Status` value is written here; the same property was passed to
                        // `BGColor` to color the row.
                        if (DictListaColulumnas.ContainsValue("Estatus"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Status);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // This column converts `TipoComprobante`, while `BGColor` received the
                        // `Tipo` property.
                        if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertTipoComprobante(item.Comprobante?.TipoComprobante));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // Serie is written unconverted.
                        if (DictListaColulumnas.ContainsValue("Serie"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Serie);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The place of issue is written unconverted.
                        if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.LugarExpedicion);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The payment method is passed through `CFDIUtil.convertMetodoPago`.
                        if (DictListaColulumnas.ContainsValue("Método de Pago"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertMetodoPago(item.Comprobante?.MetodoPago));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The form of payment is passed through `CFDIUtil.convertFormaPagoUtil`.
                        if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertFormaPagoUtil(item.Comprobante?.FormaPago));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The payment conditions are written unconverted.
                        if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.CondicionesPago);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The currency is passed through `CFDIUtil.convertMoneda`.
                        if (DictListaColulumnas.ContainsValue("Moneda"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertMoneda(item.Comprobante?.Moneda));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The exchange rate is written through the plain `setCellValueBorder`, not
                        // the numeric writer used for the totals.
                        if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.TipoCambio);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The description is written without AutoFit.
                        if (DictListaColulumnas.ContainsValue("Descripción"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Descripcion);
                        }

                        // The tax totals from here on go through `setCellValueBorderNumber`, and
                        // none of these columns is auto-fitted.
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.TotalTrasladadoIVA);
                        }

                        // The IEPS transferred total uses the same numeric writer as the IVA
                        // total.
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.TotalTrasladadoIEPS);
                        }

                        // The retained IVA total is written with the numeric writer.
                        if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.TotalRetenidoIVA);
                        }

                        // The retained IEPS total is written with the numeric writer.
                        if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.TotalRetenidoIEPS);
                        }

                        // The retained ISR total is written with the numeric writer.
                        if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.TotalRetenidoISR);
                        }

                        // The column named "Total Impuestos Trasladados" is filled from the
                        // `TotalTrasladado` property.
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.TotalTrasladado);
                        }

                        // The column named "Total Impuestos Retenidos" is filled from the
                        // `TotalRetenidos` property.
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.TotalRetenidos);
                        }

                        // SubTotal is written with the numeric writer.
                        if (DictListaColulumnas.ContainsValue("SubTotal"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.SubTotal);
                        }

                        // The discount reason is text, so it uses `setCellValueBorder`, not the
                        // numeric writer.
                        if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.MotivoDescuento);
                        }

                        // Among the numeric columns, only Descuento gets an explicit number
                        // format.
                        if (DictListaColulumnas.ContainsValue("Descuento"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.Descuento);
                            // This runs after the value is written and targets the same cell, row
                            // `fila` and column `indexColumn + numeroFila`, setting its format to
                            // `NUMBER_FORMAT`.
                            _workbookManager.getWorksheet().Cells[fila, indexColumn + numeroFila].Style.Numberformat.Format = NUMBER_FORMAT;
                        }

                        // The comprobante total is written with the numeric writer.
                        if (DictListaColulumnas.ContainsValue("Total"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                            _workbookManager.setCellValueBorderNumber(fila, numeroFila + indexColumn, item.Comprobante?.Total);
                        }

                        // The Si/No/empty answer depends on both the presence of
                        // `InformacionGlobal` and the version string.
                        if (DictListaColulumnas.ContainsValue("Factura Global"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");
                            // Version "4.0" with `InformacionGlobal` present gives "Si". Version
                            // "4.0" without it gives "No".
                            if (item?.Comprobante?.InformacionGlobal != null && item?.Comprobante?.Version == "4.0")
                            {

                                _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, "Si");
                            }
                            else if (item?.Comprobante?.InformacionGlobal == null && item?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, "No");
                            }
                            else
                            {
                                // Any other version, or a null `Comprobante`, gives an empty cell,
                                // even when `InformacionGlobal` is present.
                                _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, "");
                            }
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                        {

                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                            // Through `?.`, a comprobante with no `InformacionGlobal` passes null
                            // to the converter.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Comprobante?.InformacionGlobal?.Periodicidad));
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                        {

                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                            // The months are passed through `CFDIUtil.convertMesesUtil`, with the
                            // same `?.` chain as the periodicity.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, CFDIUtil.convertMesesUtil(item.Comprobante?.InformacionGlobal?.Meses));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                            // The year is written as stored, without a converter.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.InformacionGlobal?.Ano);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        // The four cancellation-related columns below use the same fallback.
                        if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                        {
                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                            // The value on `Comprobante` wins. Only when it is null is the one on
                            // `ComprobanteModell` used. For example, a null `UUIDSutitucion` on
                            // the comprobante with a value on `ComprobanteModell` writes the
                            // latter.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.UUIDSutitucion ?? item.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                        {

                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                            // The cancellation reason uses the same `??` fallback to
                            // `ComprobanteModell`.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Motivo ?? item.Comprobante?.ComprobanteModell?.Motivo);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }
                        if (DictListaColulumnas.ContainsValue("Cancelable"))
                        {

                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                            // Cancelable uses the same fallback, so a null on the comprobante is
                            // covered by `ComprobanteModell` when it has a value.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.Cancelable ?? item.Comprobante?.ComprobanteModell?.Cancelable);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }

                        if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                        {

                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                            // The cancellation status uses the same fallback order.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, item.Comprobante?.EstatusCancelacion ?? item.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }


                        if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                        {

                            indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                            // The cancellation date is turned into text by `FechaCancelacionUtil`.
                            // Here `Comprobante` is dereferenced directly, not through `?.`.
                            _workbookManager.setCellValueBorder(fila, numeroFila + indexColumn, FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                            _workbookManager.getWorksheet().Column(indexColumn + numeroFila).AutoFit();
                        }
                        #endregion

                        // Moves to the next sheet row, so the next written item lands directly
                        // below this one.
                        fila++;
                        // Raised together with `fila`, so ordinals stay consecutive across written
                        // rows only.
                        numero8++;
                    }
                    // Batch log. `numero1` equals `value` until the first reset, so the first
                    // message fires at `value` 5001 with `numero2` 5001. It then resets to 0, is
                    // raised to 1, and fires again 5001 items later, at 10002.
                    if (numero1 > 5000)
                    {
                        LoggerService.LogInfo($"Total: {numero2} - {numero3 }", TipoLog.LOG_INFO);
                        numero1 = 0;
                    }
                    // Counted on every item, whether or not a row was written for it.
                    numero1++;
                    // After the increment, `numero2` equals `value + 1`, so the batch message
                    // shows how many items had been processed before the current one.
                    numero2++;
                }
            }
        }
    }
}
