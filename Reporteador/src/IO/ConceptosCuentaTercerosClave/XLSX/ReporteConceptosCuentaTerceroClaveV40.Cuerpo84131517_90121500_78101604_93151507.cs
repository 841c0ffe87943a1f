/*
 * Writes four report sections into a spreadsheet, each from its own collection of concept
 * parameters. Each method advances the shared row cursor fila, sorts its collection by
 * Comprobante.Fecha with the newest first, and writes one 25-column row per element through
 * _workbookManager. It flips the shared BGcOLOR field whenever an element's UUID differs from the
 * previous row's. Besides copying comprobante and concept fields, every row gets a computed
 * transferred-tax sum, a base derived at a fixed 0.16 rate, that sum added to the concept amount,
 * and a TUA value. Because all four methods move the same fila, the order in which they are called
 * decides where each section lands.
 */
using System;
using System.Linq;
using System.Drawing;
using Common.Loggin;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Reportes;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter, IDisposable
    {
        /// <summary>
        /// Writes one row per element of _body84131517. It starts one row below the fila it finds
        /// and leaves fila on the row after the last one written, where the next section continues.
        /// With an empty collection only the opening increment and the log calls happen. Each row
        /// fills columns 1 to 25 in a fixed sequence.
        /// </summary>
        private void createBody84131517()
        {
            // Moves past the row fila points to on entry before any cell is written; inside the
            // loop fila advances only after a full row is written.
            fila++;
            // Column cursor, 1-based. It is reset to 1 on every row and bumped after each cell, so
            // adding or removing a cell shifts every later column by one.
            int    contador    = 1;
            int    conceptCount = 1;
            int    contUUID     = 0;
            string UUID_aux     = "";

            // contadorr counts rows since the last progress message, total counts rows already
            // written, and tamanio holds the collection size shown in those messages.
            int contadorr = 0;
            int total     = 0;
            int tamanio = 0;
            // Count() walks the unsorted source once for the size log; the ordering below is a
            // separate pass over the data.
            tamanio = _body84131517.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
            // Reassigns the field itself, so after this method any reader of _body84131517 gets
            // the date-descending sequence rather than the original order.
            _body84131517 = _body84131517.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave84131517 input in _body84131517)
            {
                // Alternation looks only at the previous row's UUID. Consecutive concepts of one
                // comprobante keep one color, and BGcOLOR flips each time a different UUID
                // follows. A UUID that reappears later, after another one, flips it again. BGcOLOR
                // is a field, so the alternation continues from whatever state an earlier section
                // left.
                if (UUID_aux != input.Comprobante.UUID)
                {
                    UUID_aux = input.Comprobante.UUID;
                    contUUID++;

                    // Two-way toggle: the first RGB value becomes the second, and the second or
                    // any other value becomes the first.
                    BGcOLOR = BGcOLOR == Color.FromArgb(192, 211, 255)
                        ? Color.FromArgb(255, 237, 215)
                        : Color.FromArgb(192, 211, 255);
                }

                // Runs for every row after the UUID check has settled BGcOLOR for it, and before
                // any cell of the row is written.
                BGColor(fila, input.Comprobante.Status, input.Comprobante.Tipo);
                contador = 1;

                #region conceptos

                // 01. UUID
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.UUID);
                contador++;

                // 08. FECHA EMISIÓN
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.Fecha));
                contador++;

                // 09. FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.TimbreFiscal.FechaTimbrado));
                // The stamp date reads Comprobante.TimbreFiscal without ?., so each element needs
                // a non-null TimbreFiscal, as well as a non-null Comprobante, for its row to be
                // written.
                contador++;

                // 06. ESTADO
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    input.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Status, true));
                // The status cell gets a black font and a background that
                // XColorExcelPackageUtils.BGColorStatus picks from the Status value.
                contador++;

                // 07. TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    CFDIUtil.convertTipoComprobante(input.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Tipo, true));
                // The type cell shows TipoComprobante converted by CFDIUtil, but takes its
                // background from the separate Tipo field.
                contador++;

                // 03. SERIE
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Serie);
                contador++;

                // 04. FOLIO
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Folio);
                contador++;

                // 05. MONEDA
                _workbookManager.setCellValueBorder(fila, contador, CFDIUtil.convertMoneda(input.Comprobante.Moneda));
                contador++;

                // 06. TIPO DE CAMBIO
                _workbookManager.setCellValueBorder(fila, contador,
                    CFDIUtil.convertMoneda(input.Comprobante.TipoCambio));
                // Columns 1 to 9 come from Comprobante. From column 10 on, the concept fields are
                // read through ?., so a missing Concepto leaves those cells null instead of
                // throwing.
                contador++;

                // 27. CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveProductoServicio);
                contador++;

                // 26. DESCRIPCION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Descripcion);
                contador++;

                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.PorCuentaTerceroModel?.RFC);
                // Column 12 holds the third-party RFC. The ?. chain yields null when either
                // Concepto or its PorCuentaTerceroModel is absent.
                contador++;

                // 27. CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveUnidad);
                contador++;

                // 28. "UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Unidad);
                contador++;

                // 29. CANTIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Cantidad);
                contador++;

                // 30. NO.IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.NumeroIdentificacion);
                contador++;

                // 31. VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.ValorUnitario);
                contador++;

                // 32. IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.Importe);
                // Columns 17 and 18, the unit value and the amount, go through the numeric setter;
                // the earlier concept columns use setCellValueBorder.
                contador++;

                double totalTasaOCuotaIVA = 0;
                var    impuesto           = "IVA";
                double tasaIVA            = 0.16;
                double baseIVA            = 0;
                double prueba11           = 0;
                double? importe           = input.Concepto?.Importe;
                // With no transferred-tax list, the sum and the base stay 0 and the total in
                // column 23 equals the concept amount alone.
                if (input.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var xdt1v = input.Concepto.ConceptoImpuestosTrasladados;
                    if (xdt1v.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado2 in xdt1v)
                        {
                            // TipoFactor is trimmed and lowercased before the comparison, so "
                            // Exento" and "EXENTO" are skipped as well. Every other factor adds
                            // its Importe to the sum. TipoFactor must be non-null, or Trim()
                            // throws.
                            if (impuestoTrasladado2.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalTasaOCuotaIVA += impuestoTrasladado2.Importe;
                            }
                        }
                    }

                    // The base divides the sum by the fixed 0.16 rather than by each tax's own
                    // rate. For example, taxes of 16.00 and an exempt 0.00 give a sum of 16.00 and
                    // a base of 16.00 / 0.16 = 100.00. An empty list gives 0 / 0.16 = 0.
                    baseIVA = (totalTasaOCuotaIVA / tasaIVA);
                }

                // Adds the tax sum to the concept amount: an Importe of 100.00 with 16.00 of tax
                // gives 116.00. The cast needs Concepto and its Importe to be present, because
                // casting a null double? throws InvalidOperationException.
                prueba11 = totalTasaOCuotaIVA + (double)importe;

                // 33. TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, totalTasaOCuotaIVA);
                // Columns 19 to 23 hold the tax sum, the "IVA" label, 0.16, the base and the
                // total. All of them go through the numeric setter, including the text label.
                contador++;

                // 33. Impuesto TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, impuesto);
                contador++;

                // 34. TASA O CUOTA
                _workbookManager.setCellValueBorderNumber(fila, contador, tasaIVA);
                contador++;

                // 35. BASE
                _workbookManager.setCellValueBorderNumber(fila, contador, baseIVA);
                contador++;

                // 36. TOTAL
                _workbookManager.setCellValueBorderNumber(fila, contador, prueba11);
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, "TUA");
                // Columns 24 and 25 pair a fixed "TUA" label with the airline value.
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, input?.AerolineaModel?.TUA);
                // The ?. on input and on AerolineaModel yields null for column 25 when no
                // AerolineaModel is attached, instead of throwing.
                contador++;

                #endregion
                // The row cursor advances only after all 25 cells of this row are written.
                fila++;
                conceptCount++;

                // Progress is logged once contadorr exceeds 50. That first happens on the 52nd
                // row, when total is 51. After the reset and the increment below, it reaches 51
                // again 51 rows later, so messages come every 51 rows. A collection of 51 or fewer
                // elements logs no progress line.
                if (contadorr > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + tamanio);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + tamanio, Common.src.Enum.TipoLog.LOG_CONSOLE);

                    contadorr = 0;
                }

                // Both counters rise after the check, so the logged total is the number of rows
                // written before the current one.
                contadorr++;
                total++;
            }
            // Logged once after the loop, including when the collection was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }
        /// <summary>
        /// Same 25-column layout and computations as createBody84131517, fed from _body90121500. It
        /// starts from the fila left by whichever section ran before it, so changing the call order
        /// moves the sections in the sheet.
        /// </summary>
        private void createBody90121500()
        {
            fila++;
            int    contador    = 1;
            int    conceptCount = 1;
            int    contUUID     = 0;
            string UUID_aux     = "";

            int contadorr = 0;
            int total     = 0;
            int tamanio = 0;
            // Counts the unsorted source for the size log before it is replaced by its ordering.
            tamanio = _body90121500.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
            // _body90121500 is reassigned to the date-descending sequence, newest
            // Comprobante.Fecha first.
            _body90121500 = _body90121500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave90121500 input in _body90121500)
            {
                // BGcOLOR is not reset at the start of this section, so the color of its first
                // rows depends on how the previous section ended.
                if (UUID_aux != input.Comprobante.UUID)
                {
                    UUID_aux = input.Comprobante.UUID;
                    contUUID++;

                    BGcOLOR = BGcOLOR == Color.FromArgb(192, 211, 255)
                        ? Color.FromArgb(255, 237, 215)
                        : Color.FromArgb(192, 211, 255);
                }

                BGColor(fila, input.Comprobante.Status, input.Comprobante.Tipo);
                contador = 1;

                #region conceptos

                // 01. UUID
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.UUID);
                contador++;

                // 08. FECHA EMISIÓN
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.Fecha));
                contador++;

                // 09. FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.TimbreFiscal.FechaTimbrado));
                // TimbreFiscal is dereferenced without ?., so every element here also needs a
                // stamp for its row to be written.
                contador++;

                // 06. ESTADO
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    input.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Status, true));
                contador++;

                // 07. TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    CFDIUtil.convertTipoComprobante(input.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Tipo, true));
                contador++;

                // 03. SERIE
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Serie);
                contador++;

                // 04. FOLIO
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Folio);
                contador++;

                // 05. MONEDA
                _workbookManager.setCellValueBorder(fila, contador, CFDIUtil.convertMoneda(input.Comprobante.Moneda));
                contador++;

                // 06. TIPO DE CAMBIO
                _workbookManager.setCellValueBorder(fila, contador,
                    CFDIUtil.convertMoneda(input.Comprobante.TipoCambio));
                contador++;

                // 27. CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveProductoServicio);
                contador++;

                // 26. DESCRIPCION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Descripcion);
                contador++;

                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.PorCuentaTerceroModel?.RFC);
                // Column 12: the third-party RFC, null when Concepto or PorCuentaTerceroModel is
                // missing.
                contador++;

                // 27. CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveUnidad);
                contador++;

                // 28. "UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Unidad);
                contador++;

                // 29. CANTIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Cantidad);
                contador++;

                // 30. NO.IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.NumeroIdentificacion);
                contador++;

                // 31. VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.ValorUnitario);
                contador++;

                // 32. IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.Importe);
                contador++;

                double totalTasaOCuotaIVA = 0;
                var    impuesto           = "IVA";
                double tasaIVA            = 0.16;
                double baseIVA            = 0;
                double prueba11           = 0;
                double? importe           = input.Concepto?.Importe;
                if (input.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var xdt1v = input.Concepto.ConceptoImpuestosTrasladados;
                    if (xdt1v.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado2 in xdt1v)
                        {
                            // Any factor except "exento" (compared after trimming and lowercasing)
                            // adds its Importe, whatever rate that tax used.
                            if (impuestoTrasladado2.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalTasaOCuotaIVA += impuestoTrasladado2.Importe;
                            }
                        }
                    }

                    // A single non-exempt tax of 8.00 gives a base of 8.00 / 0.16 = 50.00. If all
                    // entries are exempt, the sum and the base are both 0.
                    baseIVA = (totalTasaOCuotaIVA / tasaIVA);
                }

                // With an Importe of 50.00 and 8.00 of tax, the total is 58.00. The cast throws if
                // Concepto or its Importe is null.
                prueba11 = totalTasaOCuotaIVA + (double)importe;

                // 33. TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, totalTasaOCuotaIVA);
                contador++;

                // 33. Impuesto TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, impuesto);
                contador++;

                // 34. TASA O CUOTA
                _workbookManager.setCellValueBorderNumber(fila, contador, tasaIVA);
                contador++;

                // 35. BASE
                _workbookManager.setCellValueBorderNumber(fila, contador, baseIVA);
                contador++;

                // 36. TOTAL
                _workbookManager.setCellValueBorderNumber(fila, contador, prueba11);
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, "TUA");
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, input?.AerolineaModel?.TUA);
                // The TUA value in column 25 is null when the element has no AerolineaModel.
                contador++;

                #endregion
                fila++;
                conceptCount++;

                // Same cadence as the first section: the first message comes on the 52nd row, then
                // one every 51 rows.
                if (contadorr > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + tamanio);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + tamanio, Common.src.Enum.TipoLog.LOG_CONSOLE);

                    contadorr = 0;
                }

                contadorr++;
                total++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }
        /// <summary>
        /// Third section with the same row layout, fed from _body78101604. Like the others, it
        /// starts one row below the current fila and leaves fila on the row after its last one.
        /// </summary>
        private void createBody78101604()
        {
            fila++;
            int    contador    = 1;
            int    conceptCount = 1;
            int    contUUID     = 0;
            string UUID_aux     = "";

            int contadorr = 0;
            int total     = 0;
            int tamanio = 0;
            // tamanio is taken before sorting and is used only in the log messages.
            tamanio = _body78101604.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
            // After this line the field holds the ordered sequence, so any later use of
            // _body78101604 sees the rows newest first.
            _body78101604 = _body78101604.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave78101604 input in _body78101604)
            {
                // Rows of one comprobante that sit next to each other share a color. The flip
                // happens only when the UUID differs from the row just written.
                if (UUID_aux != input.Comprobante.UUID)
                {
                    UUID_aux = input.Comprobante.UUID;
                    contUUID++;

                    BGcOLOR = BGcOLOR == Color.FromArgb(192, 211, 255)
                        ? Color.FromArgb(255, 237, 215)
                        : Color.FromArgb(192, 211, 255);
                }

                BGColor(fila, input.Comprobante.Status, input.Comprobante.Tipo);
                // Restarts at column 1, so each row writes the same 25 columns regardless of the
                // row before it.
                contador = 1;

                #region conceptos

                // 01. UUID
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.UUID);
                contador++;

                // 08. FECHA EMISIÓN
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.Fecha));
                contador++;

                // 09. FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.TimbreFiscal.FechaTimbrado));
                // This cell reads Comprobante.TimbreFiscal without ?., so a missing stamp stops
                // the section here.
                contador++;

                // 06. ESTADO
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    input.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Status, true));
                contador++;

                // 07. TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    CFDIUtil.convertTipoComprobante(input.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Tipo, true));
                contador++;

                // 03. SERIE
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Serie);
                contador++;

                // 04. FOLIO
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Folio);
                contador++;

                // 05. MONEDA
                _workbookManager.setCellValueBorder(fila, contador, CFDIUtil.convertMoneda(input.Comprobante.Moneda));
                contador++;

                // 06. TIPO DE CAMBIO
                _workbookManager.setCellValueBorder(fila, contador,
                    CFDIUtil.convertMoneda(input.Comprobante.TipoCambio));
                contador++;

                // 27. CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveProductoServicio);
                contador++;

                // 26. DESCRIPCION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Descripcion);
                contador++;

                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.PorCuentaTerceroModel?.RFC);
                // RFC column, reached through ?. on both Concepto and PorCuentaTerceroModel.
                contador++;

                // 27. CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveUnidad);
                contador++;

                // 28. "UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Unidad);
                contador++;

                // 29. CANTIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Cantidad);
                contador++;

                // 30. NO.IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.NumeroIdentificacion);
                contador++;

                // 31. VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.ValorUnitario);
                contador++;

                // 32. IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.Importe);
                contador++;

                double totalTasaOCuotaIVA = 0;
                var    impuesto           = "IVA";
                double tasaIVA            = 0.16;
                double baseIVA            = 0;
                double prueba11           = 0;
                double? importe           = input.Concepto?.Importe;
                if (input.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var xdt1v = input.Concepto.ConceptoImpuestosTrasladados;
                    if (xdt1v.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado2 in xdt1v)
                        {
                            // Entries are excluded only when their trimmed, lowercased TipoFactor
                            // equals "exento"; a null TipoFactor throws on Trim().
                            if (impuestoTrasladado2.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalTasaOCuotaIVA += impuestoTrasladado2.Importe;
                            }
                        }
                    }

                    // The base assumes 16% on the whole sum. A sum of 32.00 gives 32.00 / 0.16 =
                    // 200.00.
                    baseIVA = (totalTasaOCuotaIVA / tasaIVA);
                }

                // Concept amount plus tax sum. For example, 200.00 + 32.00 = 232.00. Importe must
                // be non-null for the cast.
                prueba11 = totalTasaOCuotaIVA + (double)importe;

                // 33. TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, totalTasaOCuotaIVA);
                contador++;

                // 33. Impuesto TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, impuesto);
                contador++;

                // 34. TASA O CUOTA
                _workbookManager.setCellValueBorderNumber(fila, contador, tasaIVA);
                contador++;

                // 35. BASE
                _workbookManager.setCellValueBorderNumber(fila, contador, baseIVA);
                contador++;

                // 36. TOTAL
                _workbookManager.setCellValueBorderNumber(fila, contador, prueba11);
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, "TUA");
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, input?.AerolineaModel?.TUA);
                // Column 25 holds the TUA value, or null when there is no AerolineaModel.
                contador++;

                #endregion
                fila++;
                conceptCount++;

                // contadorr is checked before it is incremented, which makes the first progress
                // message fall on the 52nd row.
                if (contadorr > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + tamanio);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + tamanio, Common.src.Enum.TipoLog.LOG_CONSOLE);

                    contadorr = 0;
                }

                contadorr++;
                total++;
            }
            // Emitted after the loop ends, even when nothing was written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }
        /// <summary>
        /// Fourth section with the same layout, fed from _body93151507. Since it also moves the
        /// shared fila, its rows land wherever the previously called section stopped.
        /// </summary>
        private void createBody93151507()
        {
            fila++;
            int    contador    = 1;
            int    conceptCount = 1;
            int    contUUID     = 0;
            string UUID_aux     = "";

            int contadorr = 0;
            int total     = 0;
            int tamanio = 0;
            // Size of the unsorted collection, shown only in the log lines.
            tamanio = _body93151507.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString());
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + tamanio.ToString(), Common.src.Enum.TipoLog.LOG_CONSOLE);
            // Replaces _body93151507 with its ordering by Comprobante.Fecha, newest first.
            _body93151507 = _body93151507.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (ParametrosConceptosClave93151507 input in _body93151507)
            {
                // Each change of UUID from the previous row flips BGcOLOR. The starting color is
                // whatever the previous section left in the field.
                if (UUID_aux != input.Comprobante.UUID)
                {
                    UUID_aux = input.Comprobante.UUID;
                    contUUID++;

                    BGcOLOR = BGcOLOR == Color.FromArgb(192, 211, 255)
                        ? Color.FromArgb(255, 237, 215)
                        : Color.FromArgb(192, 211, 255);
                }

                BGColor(fila, input.Comprobante.Status, input.Comprobante.Tipo);
                // The column cursor goes back to 1 before any cell of this row is written.
                contador = 1;

                #region conceptos

                // 01. UUID
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.UUID);
                contador++;

                // 08. FECHA EMISIÓN
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.Fecha));
                contador++;

                // 09. FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, contador,
                    DatetimeUtils.dateFormatMXNullToDateTime(input.Comprobante.TimbreFiscal.FechaTimbrado));
                // As in the other sections, Comprobante and its TimbreFiscal must both be non-null
                // for this cell.
                contador++;

                // 06. ESTADO
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    input.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Status, true));
                contador++;

                // 07. TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, contador,
                    CFDIUtil.convertTipoComprobante(input.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(input.Comprobante.Tipo, true));
                contador++;

                // 03. SERIE
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Serie);
                contador++;

                // 04. FOLIO
                _workbookManager.setCellValueBorder(fila, contador, input.Comprobante.Folio);
                contador++;

                // 05. MONEDA
                _workbookManager.setCellValueBorder(fila, contador, CFDIUtil.convertMoneda(input.Comprobante.Moneda));
                contador++;

                // 06. TIPO DE CAMBIO
                _workbookManager.setCellValueBorder(fila, contador,
                    CFDIUtil.convertMoneda(input.Comprobante.TipoCambio));
                contador++;

                // 27. CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveProductoServicio);
                contador++;

                // 26. DESCRIPCION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Descripcion);
                contador++;

                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.PorCuentaTerceroModel?.RFC);
                // Third-party RFC. Null when Concepto or PorCuentaTerceroModel is absent.
                contador++;

                // 27. CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.ClaveUnidad);
                contador++;

                // 28. "UNIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Unidad);
                contador++;

                // 29. CANTIDAD
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.Cantidad);
                contador++;

                // 30. NO.IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, contador, input.Concepto?.NumeroIdentificacion);
                contador++;

                // 31. VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.ValorUnitario);
                contador++;

                // 32. IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, contador, input.Concepto?.Importe);
                contador++;

                double totalTasaOCuotaIVA = 0;
                var    impuesto           = "IVA";
                double tasaIVA            = 0.16;
                double baseIVA            = 0;
                double prueba11           = 0;
                double? importe           = input.Concepto?.Importe;
                if (input.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    var xdt1v = input.Concepto.ConceptoImpuestosTrasladados;
                    if (xdt1v.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado2 in xdt1v)
                        {
                            // The sum collects the Importe of every entry whose TipoFactor is not
                            // "exento", ignoring case and surrounding spaces.
                            if (impuestoTrasladado2.TipoFactor.Trim().ToLower() != "exento")
                            {
                                totalTasaOCuotaIVA += impuestoTrasladado2.Importe;
                            }
                        }
                    }

                    // The base is the sum divided by 0.16. For example, a sum of 4.80 gives 30.00.
                    // It stays 0 when the concept has no transferred-tax list.
                    baseIVA = (totalTasaOCuotaIVA / tasaIVA);
                }

                // Total of tax sum and concept amount: 4.80 + 30.00 = 34.80. The cast of Importe
                // throws when the concept or its Importe is missing.
                prueba11 = totalTasaOCuotaIVA + (double)importe;

                // 33. TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, totalTasaOCuotaIVA);
                contador++;

                // 33. Impuesto TOTAL TOTAL IMPUESTOS TRASLADADOS - CALCULADO
                _workbookManager.setCellValueBorderNumber(fila, contador, impuesto);
                contador++;

                // 34. TASA O CUOTA
                _workbookManager.setCellValueBorderNumber(fila, contador, tasaIVA);
                contador++;

                // 35. BASE
                _workbookManager.setCellValueBorderNumber(fila, contador, baseIVA);
                contador++;

                // 36. TOTAL
                _workbookManager.setCellValueBorderNumber(fila, contador, prueba11);
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, "TUA");
                contador++;

                _workbookManager.setCellValueBorderNumber(fila, contador, input?.AerolineaModel?.TUA);
                // Column 25 holds the airline TUA, or null when AerolineaModel is absent.
                contador++;

                #endregion
                fila++;
                conceptCount++;

                // Progress lines appear on the 52nd row and then every 51 rows, and show the rows
                // already written against tamanio.
                if (contadorr > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + total + " - " + tamanio);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + total + " - " + tamanio, Common.src.Enum.TipoLog.LOG_CONSOLE);

                    contadorr = 0;
                }

                contadorr++;
                total++;
            }
            // Final message after all rows of this section, written whether or not the collection
            // had elements.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0");
        }
    }
}
