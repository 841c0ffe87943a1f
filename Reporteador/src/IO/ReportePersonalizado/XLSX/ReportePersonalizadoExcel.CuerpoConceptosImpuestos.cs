/*
 * Writes the body rows of a customizable Excel report of CFDI comprobantes. Each value goes into
 * the column whose header text sits at the same position in DictListaColulumnas.Values, shifted
 * one place right to leave column 1 for a row number. With no concept columns selected, it walks
 * _body newest first and writes one row per comprobante. Otherwise it walks _bodyConceptos the
 * same way and writes one row per transferred tax, one per retained tax, or a single row for a
 * concept with neither. The shared row cursor fila and the column dictionary must be set before
 * the call, and fila ends one past the last row written. Coded values go through CFDIUtil and
 * dates through FechaCancelacionUtil before they reach the worksheet held by _workbookManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public partial class ReportePersonalizadoExcel : IReportePersonalizado
    {
        /// <summary>
        /// Takes no arguments and returns nothing. It reads ListaColumnasConceptoSeleccionadas,
        /// _body, _bodyConceptos and DictListaColulumnas, and writes only through _workbookManager
        /// and the fila cursor. Whether ListaColumnasConceptoSeleccionadas has entries picks which
        /// list is walked and how many rows an entry yields. DictListaColulumnas picks which cells
        /// inside a row are filled. A header text missing from the dictionary causes no write, so
        /// that column keeps whatever the worksheet already had in the row.
        /// </summary>
        private void createConceptoImpuestoBody()
        {
            // Column offset. Column 1 holds the row number, and after the increment below the
            // offset becomes 2, so a header at position index lands in column index + 2. Example:
            // with dictionary values [UUID, Folio, Total], Total has index 2 and goes to column 4,
            // while UUID goes to column 2.
            int aumentarString = 1;
            // Number shown in column 1 on the per-comprobante path. It starts at 1 and advances
            // once per comprobante row, so the first comprobante shows 1, the second 2, and so on.
            int countRegister = 1;
            // Counts iterations since the last progress summary. It is compared with 5000 to emit
            // a summary log line and is then reset to 0.
            int calculoCount = 0;
            // Counts comprobantes processed on the first path. It is printed as the first figure
            // of the periodic summary line.
            int calculoCount2 = 0;
            // Holds the size of the list being walked. It is reassigned on every iteration with
            // the same value and printed as the second figure of each progress log line.
            int calculoCount3 = 0;
            // Number shown in column 1 on the per-concept path. It increments only when the UUID
            // differs from the previous concept entry, so consecutive concepts of one comprobante,
            // and every tax row they produce, share one number.
            int contadorFolio = 0;
            // Counts entries processed on either path and is printed before the total in the
            // per-entry log line. Example: while writing the third of 120 entries the line ends in
            // "Total: 3- 120".
            int contadorFolio2 = 0;
            // The current comprobante on the first path. Its Comprobante property supplies every
            // value written there.
            Reporteador.src.Impl.ParametrosReporteCompleto modelRC;
            // Receives the stamping date as converted by FechaCancelacionUtil for each entry on
            // both paths.
            String fechaTimbre;

            // Chooses the path. When no concept columns are selected, one row is written per
            // comprobante from _body; otherwise concept rows are written from _bodyConceptos.
            // Count is read before the null comparison runs, so ListaColumnasConceptoSeleccionadas
            // must be a non-null list when this method is called.
            if (ListaColumnasConceptoSeleccionadas.Count <= 0 || ListaColumnasConceptoSeleccionadas == null)
            {
                // Sorts newest first by Comprobante.Fecha and stores the result back into _body,
                // so the field keeps this order after the method returns. The key selector reads
                // Comprobante directly, so every element needs a non-null Comprobante.
                // OrderByDescending is a stable sort, so entries with equal dates keep their
                // earlier relative order.
                _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
                // Walks the sorted list by index. i only selects the comprobante; the sheet row
                // comes from the fila field, which starts wherever the caller left it rather than
                // at i.
                for (int i = 0; i < _body.Count(); i++)
                {
                    // Takes the i-th comprobante of the sorted list for this iteration.
                    modelRC = _body.ToList()[i];

                    // Total number of comprobantes. It is the same on every pass and serves as the
                    // denominator in both progress log lines.
                    calculoCount3 = _body.Count();

                    // Logs the total once per comprobante, before any cell of that comprobante's
                    // row is written.
                    LoggerService.LogInfo("Se iniciará  la escritura en el reporte personalizado: " + calculoCount3.ToString(), TipoLog.LOG_INFO);

                    // Advances to the 1-based position of the current comprobante. The next log
                    // line therefore reads, for the first of 250 comprobantes, "Generando el
                    // reporte personalizado | Total: 1- 250".
                    contadorFolio2++;

                    LoggerService.LogInfo($"Generando el reporte personalizado | Total: {contadorFolio2}- {calculoCount3.ToString()}", TipoLog.LOG_INFO);

                    // Converts the stamping date with FechaCancelacionUtil. TimbreFiscal is read
                    // here without a null check, so every comprobante in _body needs a
                    // TimbreFiscal, whichever columns are selected.
                    fechaTimbre = FechaCancelacionUtil.verifcarFechaCancelacionToString(modelRC.Comprobante.TimbreFiscal.FechaTimbrado);

                    // Within this branch ListaColumnasConceptoSeleccionadas has no entries, so
                    // this block runs for every comprobante and writes exactly one row each.
                    if (ListaColumnasConceptoSeleccionadas.Count == 0 || ListaColumnasConceptoSeleccionadas == null)
                    {
                        // Resets the offset to 1 so the numbering cell lands in column 1 of the
                        // current row.
                        aumentarString = 1;
                        // BGColor receives the current row together with the comprobante's Status
                        // and Tipo before any cell of the row is written.
                        BGColor(fila, modelRC.Comprobante.Status, modelRC.Comprobante.Tipo);
                        // Writes countRegister as text in column 1, passing a white font colour
                        // and RGB_COLOR_HEADER as the background. The concept path passes the same
                        // pair of colours with its own number.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, aumentarString, countRegister.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                        // Moves the offset to 2. From here on, each value is written to column
                        // aumentarString + index, where index is the header's position among the
                        // dictionary values.
                        aumentarString++;

                        // Shared by every lookup below. Each block overwrites it right before use,
                        // so a value left over from another header never selects a column.
                        int index = 0;

                        // Every block tests ContainsValue first, so Array.IndexOf never returns -1
                        // at the write. IndexOf returns the first matching position, so a header
                        // text stored under two keys only fills the first of its columns. Example:
                        // UUID at position 0 is written to column 2.
                        if (DictListaColulumnas.ContainsValue("UUID"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                            // Comprobante?. passes null instead of throwing when Comprobante is
                            // null. What ends up in the cell then depends on setCellValueBorder.
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.UUID);
                            // AutoFit runs on this column after each write. The column width is
                            // therefore recomputed once per row written for this header.
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Same lookup as UUID: the header's position in the dictionary values plus
                        // 2 gives the column. The Folio value is passed unchanged, with no
                        // CFDIUtil conversion.
                        if (DictListaColulumnas.ContainsValue("Folio"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Folio);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Writes Comprobante.Fecha, the same property used as the sort key. On
                        // this path, where each comprobante takes one row, the column therefore
                        // reads in descending order down the sheet.
                        if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Fecha);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Writes the FechaTimbrado value exactly as stored on the TimbreFiscal.
                        // The ?. guards only Comprobante, so TimbreFiscal itself must be non-null.
                        if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.TimbreFiscal.FechaTimbrado);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Movimiento is passed as stored and auto-fitted like the other text
                        // columns of this group.
                        if (DictListaColulumnas.ContainsValue("Movimiento"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Movimiento);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Version is the same property that the Factura Global block compares with
                        // "4.0" further down.
                        if (DictListaColulumnas.ContainsValue("Versión"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Version);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // The ?. covers Comprobante only. Receptor is dereferenced directly, so
                        // selecting any receiver header requires every comprobante to carry a
                        // Receptor.
                        if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Receptor.RFC);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Receptor.Nombre is written as stored under the receiver business-name
                        // header.
                        if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Receptor.Nombre);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // RegimenFiscalReceptor passes through CFDIUtil.convertRegimenFiscalUtil,
                        // and the sheet receives the converter's result rather than the raw code.
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRC.Comprobante?.Receptor.RegimenFiscalReceptor));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // DomicilioFiscalReceptor is written as stored, with no CFDIUtil
                        // conversion, unlike the regime and CFDI-use columns around it.
                        if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Receptor.DomicilioFiscalReceptor);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // UsoCFDI passes through CFDIUtil.convertUsoCFDIUtil before it is written.
                        // A null Comprobante hands the converter a null.
                        if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertUsoCFDIUtil(modelRC.Comprobante?.Receptor.UsoCFDI));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Emisor is dereferenced without a null check, the same rule that applies
                        // to Receptor above.
                        if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Emisor.RFC);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Emisor.Nombre is written as stored under the issuer business-name
                        // header.
                        if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Emisor.Nombre);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // The issuer's regime uses the same converter as the receiver's,
                        // convertRegimenFiscalUtil, this time applied to Emisor.RegimenFiscal.
                        if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRC.Comprobante?.Emisor.RegimenFiscal));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Exportacion passes through CFDIUtil.convertExportacionUtil before it is
                        // written.
                        if (DictListaColulumnas.ContainsValue("Exportación"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertExportacionUtil(modelRC.Comprobante?.Exportacion));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // The header text here has no spaces. ContainsValue and IndexOf on strings
                        // use ordinal, case-sensitive equality by default, so the dictionary value
                        // must match it exactly.
                        if (DictListaColulumnas.ContainsValue("PACCertificador"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.PacCertificador);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Status is written as stored. The same value was already handed to
                        // BGColor for this row.
                        if (DictListaColulumnas.ContainsValue("Estatus"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Status);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // TipoComprobante passes through convertTipoComprobante. BGColor above was
                        // given a different property, Tipo.
                        if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertTipoComprobante(modelRC.Comprobante?.TipoComprobante));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Serie is written as stored and its column auto-fitted.
                        if (DictListaColulumnas.ContainsValue("Serie"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Serie);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // LugarExpedicion is written as stored, without conversion.
                        if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.LugarExpedicion);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // MetodoPago passes through CFDIUtil.convertMetodoPago.
                        if (DictListaColulumnas.ContainsValue("Método de Pago"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMetodoPago(modelRC.Comprobante?.MetodoPago));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // FormaPago passes through CFDIUtil.convertFormaPagoUtil.
                        if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertFormaPagoUtil(modelRC.Comprobante?.FormaPago));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // CondicionesPago is written as stored, through the text writer.
                        if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.CondicionesPago);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Moneda passes through CFDIUtil.convertMoneda before reaching the cell.
                        if (DictListaColulumnas.ContainsValue("Moneda"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMoneda(modelRC.Comprobante?.Moneda));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // TipoCambio goes through setCellValueBorder, the text-style writer, and
                        // gets no NUMBER_FORMAT, unlike the amount columns below.
                        if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.TipoCambio);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // This column is not auto-fitted, so its width stays as it was before the
                        // body was written.
                        if (DictListaColulumnas.ContainsValue("Descripción"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Descripcion);
                        }

                        #region IMPUESTOS

                        // From here the tax totals go through setCellValueBorderNumber instead of
                        // setCellValueBorder. None of these columns is auto-fitted or given
                        // NUMBER_FORMAT in this block.
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.TotalTrasladadoIVA);
                        }

                        // Comprobante-level IEPS transferred total, written with the number
                        // writer.
                        if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.TotalTrasladadoIEPS);
                        }

                        // Comprobante-level IVA retained total.
                        if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.TotalRetenidoIVA);
                        }

                        // Comprobante-level IEPS retained total.
                        if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.TotalRetenidoIEPS);
                        }

                        // Comprobante-level ISR retained total.
                        if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.TotalRetenidoISR);
                        }

                        // TotalTrasladado is written under the header "Total Impuestos
                        // Trasladados", so the header text and the property name differ.
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.TotalTrasladado);
                        }

                        // TotalRetenidos is written under "Total Impuestos Retenidos".
                        if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.TotalRetenidos);
                        }

                        #endregion

                        // SubTotal is written with the number writer and no explicit
                        // NUMBER_FORMAT.
                        if (DictListaColulumnas.ContainsValue("SubTotal"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.SubTotal);
                        }

                        // MotivoDescuento is text, so it uses setCellValueBorder even though it
                        // sits among amount columns.
                        if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.MotivoDescuento);
                        }

                        // Descuento is the only comprobante amount in this row that also gets
                        // NUMBER_FORMAT set explicitly after the write.
                        if (DictListaColulumnas.ContainsValue("Descuento"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.Descuento);
                            // Formats the single cell at row fila and the same column by indexing
                            // the worksheet's Cells directly, outside _workbookManager's setters.
                            _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                        }

                        // Total is written with the number writer and no explicit NUMBER_FORMAT,
                        // like SubTotal.
                        if (DictListaColulumnas.ContainsValue("Total"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                            _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRC.Comprobante?.Total);
                        }

                        // Three outcomes. "Si" when the comprobante is version "4.0" and has
                        // InformacionGlobal, "No" when it is "4.0" without it, and an empty string
                        // otherwise. Example: a "3.3" comprobante always gets an empty cell here,
                        // with or without InformacionGlobal.
                        if (DictListaColulumnas.ContainsValue("Factura Global"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");

                            // The version is compared as an exact string, so only the text "4.0"
                            // selects the first two branches.
                            if (modelRC?.Comprobante?.InformacionGlobal != null && modelRC?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, "Si");
                            }
                            else if (modelRC?.Comprobante?.InformacionGlobal == null && modelRC?.Comprobante?.Version == "4.0")
                            {
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, "No");
                            }
                            else
                            {
                                // Reached for any version other than "4.0", and also when
                                // Comprobante is null, since both comparisons are then false.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, "");
                            }
                        }

                        // The ?. on InformacionGlobal passes null to the periodicity converter for
                        // comprobantes without a global-invoice block.
                        if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(modelRC.Comprobante?.InformacionGlobal?.Periodicidad));
                        }

                        // Meses is read through the same null-conditional chain and passed to
                        // convertMesesUtil.
                        if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMesesUtil(modelRC.Comprobante?.InformacionGlobal?.Meses));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // The year comes from InformacionGlobal.Ano without conversion. It is null
                        // when the comprobante has no InformacionGlobal.
                        if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.InformacionGlobal?.Ano);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // The ?? falls back to Comprobante.ComprobanteModell.UUIDSutitucion when
                        // the direct property is null. If both are null, null is passed to the
                        // writer.
                        if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.UUIDSutitucion ?? modelRC.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Same two-level fallback for the cancellation reason: first the direct
                        // Motivo, then ComprobanteModell.Motivo.
                        if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Motivo ?? modelRC.Comprobante?.ComprobanteModell?.Motivo);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Cancelable follows the same direct-then-ComprobanteModell fallback.
                        if (DictListaColulumnas.ContainsValue("Cancelable"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.Cancelable ?? modelRC.Comprobante?.ComprobanteModell?.Cancelable);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // EstatusCancelacion follows the same direct-then-ComprobanteModell
                        // fallback.
                        if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRC.Comprobante?.EstatusCancelacion ?? modelRC.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Unlike the other cancellation columns, this one reads Comprobante
                        // without ?. and has no ComprobanteModell fallback. The date goes through
                        // FechaCancelacionUtil, the helper already applied to the stamping date
                        // above.
                        if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                        {
                            index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                            _workbookManager.setCellValueBorder(fila, aumentarString + index, FechaCancelacionUtil.verifcarFechaCancelacionToString(modelRC.Comprobante.FechaCancelacion));
                            _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                        }

                        // Advances the shared row cursor only after every selected column of this
                        // comprobante is written, so the next comprobante starts on the following
                        // row.
                        fila++;

                        // Next number for column 1 of the following comprobante row.
                        countRegister++;
                    }

                    // Progress summary. calculoCount is tested before it is incremented, so from a
                    // fresh start the first summary appears on the 5002nd comprobante, when
                    // calculoCount2 reads 5001.
                    if (calculoCount > 5000)
                    {
                        LoggerService.LogInfo("Total: " + calculoCount2.ToString() + " - " + calculoCount3.ToString(), TipoLog.LOG_INFO);
                        // Reset to 0 and then incremented to 1 below. The next summary therefore
                        // needs another 5001 comprobantes and appears on the 10003rd.
                        calculoCount = 0;
                    }

                    // Counted after the test above, which gives the off-by-one timing of the
                    // summary.
                    calculoCount++;

                    // Total comprobantes processed so far on this path, printed first in the
                    // summary line.
                    calculoCount2++;
                }
            }
            else
            {
                // Holds the UUID of the previous concept entry. Comparing against it lets
                // consecutive concepts of one comprobante share a number. Example: entries with
                // UUIDs A, A, B, A get numbers 1, 1, 2, 3, so a comprobante whose concepts are not
                // adjacent shows two numbers.
                string validarUUID = "";
                // Same newest-first sort on Comprobante.Fecha, stored back into _bodyConceptos.
                // The sort is stable, and concepts of one comprobante share its Fecha, so they
                // keep their input order relative to each other.
                _bodyConceptos = _bodyConceptos.OrderByDescending(x => x.Comprobante.Fecha).ToList();

                // One iteration per concept entry. How many sheet rows an entry produces depends
                // on its tax lists, from one up to the number of its taxes.
                for (int j = 0; j < _bodyConceptos.Count(); j++)
                {
                    // Each entry pairs one Comprobante with one Concepto, so a comprobante with
                    // several concepts appears as several entries.
                    Reporteador.src.Parametros.ParametrosReporteConceptos modelRCC = _bodyConceptos.ToList()[j];

                    // Detects the first concept of a new comprobante by a change of UUID. UUID is
                    // read without ?., so every entry needs a non-null Comprobante.
                    if (validarUUID != modelRCC.Comprobante.UUID)
                    {
                        validarUUID = modelRCC.Comprobante.UUID;
                        contadorFolio++;
                    }

                    // Counts concept entries, not sheet rows. It feeds the per-entry log line.
                    contadorFolio2++;

                    // Total concept entries, printed after contadorFolio2 in the per-entry log
                    // line.
                    calculoCount3 = _bodyConceptos.Count();

                    // Incremented at the start of each iteration on this path. It is compared with
                    // 5000 only after the loop ends.
                    calculoCount++;

                    // One log line per concept entry. Example: the seventh of 40 entries logs
                    // "Generando el reporte personalizado | Total: 7- 40".
                    LoggerService.LogInfo("Generando el reporte personalizado | Total: " + contadorFolio2.ToString() + "- " + calculoCount3.ToString(), TipoLog.LOG_INFO);

                    // Same stamping-date conversion as on the first path. TimbreFiscal must be
                    // non-null on every concept entry.
                    fechaTimbre = FechaCancelacionUtil.verifcarFechaCancelacionToString(modelRCC.Comprobante.TimbreFiscal.FechaTimbrado);
                    // In this branch ListaColumnasConceptoSeleccionadas has entries, so this
                    // condition holds for every concept entry.
                    if (ListaColumnasConceptoSeleccionadas.Count > 0 || ListaColumnasConceptoSeleccionadas != null)
                    {
                        // Restarts at column 1 of the current row for this concept.
                        aumentarString = 1;
                        // BGColor gets the row and the comprobante's Status and Tipo, the same
                        // arguments the first path passes.
                        BGColor(fila, modelRCC.Comprobante.Status, modelRCC.Comprobante.Tipo);
                        // Writes the folio number in column 1 of the current row. Whichever block
                        // below writes this concept's first row rewrites the same cell with the
                        // same number, because fila has not moved yet.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, aumentarString, contadorFolio.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                        // Offset 2, matching the first path, so a header lands in the same column
                        // on either path.
                        aumentarString++;

                        // Reused by every lookup in the three row-writing blocks below. Each block
                        // sets it right before use.
                        int index = 0;

                        // A non-empty transferred-tax list gives one row per tax. A null list, or
                        // a null Concepto, makes the nullable Count compare false, so the block is
                        // skipped.
                        if (modelRCC?.Concepto?.ConceptoImpuestosTrasladados?.ToList().Count > 0)
                        {
                            // Taken straight from the concept. The null-conditional test above has
                            // already ruled out a null list here.
                            IList<ConceptoImpuestoTrasladadoModel> propiedadesImpuestosTrasladados = modelRCC.Concepto.ConceptoImpuestosTrasladados;

                            // Each transferred tax produces a full row that repeats every
                            // comprobante and concept field. A concept with 3 transferred taxes
                            // therefore takes 3 rows that differ only in the transferred-tax
                            // columns.
                            foreach (ConceptoImpuestoTrasladadoModel impuestosTrasladados in propiedadesImpuestosTrasladados)
                            {
                                // Every tax row starts again at column 1.
                                aumentarString = 1;
                                // BGColor is called again for each tax row, because each one is a
                                // new sheet row.
                                BGColor(fila, modelRCC.Comprobante.Status, modelRCC.Comprobante.Tipo);
                                // Each tax row shows the same contadorFolio, so every row of one
                                // comprobante carries one number in column 1.
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, aumentarString, contadorFolio.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                                // Back to offset 2 before the header lookups for this tax row.
                                aumentarString++;

                                #region COMPROBANTE

                                // COMPROBANTE block: the same header-to-column lookups as on the
                                // per-comprobante path, now read from modelRCC.Comprobante and
                                // repeated on each tax row.
                                if (DictListaColulumnas.ContainsValue("UUID"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.UUID);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Folio"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Folio);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                    // The emission date is also the sort key, so rows of newer
                                    // comprobantes come first on this path as well.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Fecha);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                                    // TimbreFiscal is dereferenced directly after Comprobante?.,
                                    // so it must be present on every entry.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.TimbreFiscal.FechaTimbrado);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Movimiento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Movimiento);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Versión"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Version);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                                    // Receptor is dereferenced without ?., as on the first path.
                                    // Entries without a receiver throw once this header is
                                    // selected.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.RFC);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.Nombre);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                                    // The receiver's regime code goes through the same CFDIUtil
                                    // converter as on the first path.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRCC.Comprobante?.Receptor.RegimenFiscalReceptor));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.DomicilioFiscalReceptor);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertUsoCFDIUtil(modelRCC.Comprobante?.Receptor.UsoCFDI));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Emisor.RFC);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Emisor.Nombre);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                                    // The issuer's regime is converted with the same method as the
                                    // receiver's.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRCC.Comprobante?.Emisor.RegimenFiscal));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Exportación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertExportacionUtil(modelRCC.Comprobante?.Exportacion));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("PACCertificador"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.PacCertificador);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Estatus"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");

                                    // Status is written as stored, matching the value BGColor
                                    // received for this row.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Status);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                                    // TipoComprobante is converted here, while BGColor received
                                    // the separate Tipo property.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertTipoComprobante(modelRCC.Comprobante?.TipoComprobante));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Serie"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Serie);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.LugarExpedicion);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Método de Pago"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMetodoPago(modelRCC.Comprobante?.MetodoPago));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                                    // FormaPago passes through convertFormaPagoUtil before it is
                                    // written.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertFormaPagoUtil(modelRCC.Comprobante?.FormaPago));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.CondicionesPago);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Moneda"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMoneda(modelRCC.Comprobante?.Moneda));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                                    // TipoCambio is written with the text writer and no number
                                    // format, as on the first path.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.TipoCambio);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Descripción"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                                    // Descripción is not auto-fitted on this path either.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Descripcion);
                                }

                                #endregion COMPROBANTE

                                #region CONCEPTO

                                // CONCEPTO block: fields of the single concept this entry carries.
                                // Concepto is non-null inside this loop, because its
                                // transferred-tax list was found.
                                if (DictListaColulumnas.ContainsValue("Concepto | Clave Producto Servicio"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave Producto Servicio");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.ClaveProductoServicio);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Descripción"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descripción");
                                    // The concept's own description, distinct from the
                                    // comprobante-level Descripción written above.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Descripcion);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Clave unidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave unidad");
                                    // ClaveUnidad is written as stored, without a CFDIUtil
                                    // conversion.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.ClaveUnidad);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Unidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Unidad");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Unidad);
                                }

                                // Cantidad goes through setCellValueBorder, the text-style writer,
                                // not the number writer used for the prices below.
                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Cantidad);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Número Identificación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Número Identificación");
                                    // NumeroIdentificacion is written as stored.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.NumeroIdentificacion);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Cantidad);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Valor Unitario"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Valor Unitario");
                                    // ValorUnitario goes through the number writer.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.ValorUnitario);
                                    // Then NUMBER_FORMAT is applied to that one cell.
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Objeto de Impuesto"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Objeto de Impuesto");
                                    // ObjetoImp passes through convertObjetoImpuestoUtil before it
                                    // is written.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertObjetoImpuestoUtil(modelRCC.Concepto?.ObjetoImp));
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Descuento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descuento");
                                    // The concept's discount is formatted with NUMBER_FORMAT, like
                                    // the comprobante-level Descuento.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.Descuento);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Importe"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Importe");
                                    // The concept's Importe is also formatted with NUMBER_FORMAT.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                // From here the transferred-tax columns take their values from
                                // impuestosTrasladados, the tax of the current iteration, so they
                                // differ from row to row of the same concept.
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosTrasladados.Impuesto);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                    // Base of the current transferred tax, written with the number
                                    // writer and no explicit NUMBER_FORMAT.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosTrasladados.Base);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                    // TipoFactor is passed to the number writer as it is stored on
                                    // the tax model.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosTrasladados.TipoFactor);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                    // TasaCouta of the current tax, passed to the number writer.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosTrasladados.TasaCouta);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                    // The transferred Importe is the one transferred-tax amount
                                    // that gets NUMBER_FORMAT on this row.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosTrasladados.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                //SECCIÓN CONCEPTO IMPUESTO RETENIDO
                                #region CONCEPTO IMPUESTO RETENIDO

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                                {
                                    // On a transferred-tax row the retained-tax columns are filled
                                    // with placeholders. Text-like fields get an empty string,
                                    // while Base and Importe get 0, so every selected column of
                                    // the row is written.
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                    // A numeric 0 followed by NUMBER_FORMAT, so the placeholder is
                                    // displayed like the other amounts.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, 0);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                    // Empty placeholder for the retained tax type or factor.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                    // Empty placeholder for the retained rate or fee.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                    // Zero placeholder for the retained amount, formatted with
                                    // NUMBER_FORMAT.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, 0);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                #endregion CONCEPTO IMPUESTO RETENIDO

                                //FIN DE SECCIÓN CONCEPTO IMPUESTO RETENIDO

                                #endregion CONCEPTO

                                //SECCIÓN IMPUESTO TRASLADADO
                                #region IMPUESTO TRASLADADO

                                if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                                {
                                    // Comprobante-level totals again. A comprobante with several
                                    // tax rows repeats them on every row, so summing this column
                                    // down the sheet counts each comprobante once per row.
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladadoIVA);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                                    // IEPS transferred total of the comprobante, the same value on
                                    // each of its rows.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladadoIEPS);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                                    // IVA retained total of the comprobante, repeated per tax row.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoIVA);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoIEPS);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                                    // ISR retained total of the comprobante, repeated per tax row.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoISR);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                                    // TotalTrasladado under the "Total Impuestos Trasladados"
                                    // header, as on the first path.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladado);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidos);
                                }

                                #endregion IMPUESTO TRASLADADO

                                if (DictListaColulumnas.ContainsValue("SubTotal"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                                    // SubTotal of the whole comprobante, not of the concept.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.SubTotal);
                                }

                                if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                                    // Text column among the amounts, so it uses the text writer.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.MotivoDescuento);
                                }

                                if (DictListaColulumnas.ContainsValue("Descuento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                                    // The comprobante-level discount is formatted with
                                    // NUMBER_FORMAT on each tax row.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.Descuento);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Total"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                                    // Total of the whole comprobante, repeated on every tax row.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.Total);
                                }

                                // Same three-way rule as on the first path: "Si" for version "4.0"
                                // with InformacionGlobal, "No" for "4.0" without it, and empty for
                                // anything else.
                                if (DictListaColulumnas.ContainsValue("Factura Global"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");

                                    if (modelRCC?.Comprobante?.InformacionGlobal != null && modelRCC?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, aumentarString + index, "Si");
                                    }
                                    else if (modelRCC?.Comprobante?.InformacionGlobal == null && modelRCC?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, aumentarString + index, "No");
                                    }
                                    else
                                    {
                                        // Any version other than "4.0", or a null Comprobante,
                                        // leaves the cell empty.
                                        _workbookManager.setCellValueBorder(fila, aumentarString + index, "");
                                    }
                                }

                                if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                                    // Periodicity is null-safe through both ?. operators and
                                    // converted by CFDIUtil.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(modelRCC.Comprobante?.InformacionGlobal?.Periodicidad));
                                }

                                if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                                    // Months of the global invoice go through convertMesesUtil,
                                    // and the column is auto-fitted.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMesesUtil(modelRCC.Comprobante?.InformacionGlobal?.Meses));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                                    // The year is written unconverted and is null without
                                    // InformacionGlobal.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.InformacionGlobal?.Ano);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                                    // The direct UUIDSutitucion is preferred, then the one on
                                    // ComprobanteModell.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.UUIDSutitucion ?? modelRCC.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                                    // The cancellation reason uses the same
                                    // direct-then-ComprobanteModell fallback.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Motivo ?? modelRCC.Comprobante?.ComprobanteModell?.Motivo);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Cancelable"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                                    // Cancelable uses the same fallback chain.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Cancelable ?? modelRCC.Comprobante?.ComprobanteModell?.Cancelable);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                                    // EstatusCancelacion uses the same fallback chain.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.EstatusCancelacion ?? modelRCC.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                                    // Comprobante is read here without ?., and the date goes
                                    // through FechaCancelacionUtil.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, FechaCancelacionUtil.verifcarFechaCancelacionToString(modelRCC.Comprobante.FechaCancelacion));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                // One row per transferred tax. The cursor moves inside the
                                // foreach, so the next tax, or the first retained tax, lands on
                                // the following row.
                                fila++;
                            }
                        }

                        // Runs after the transferred-tax rows of the same concept and
                        // independently of them. A concept with 2 transferred taxes and 1 retained
                        // tax therefore yields 3 rows, transfers first.
                        if (modelRCC?.Concepto?.ConceptoImpuestosRetenidos?.ToList().Count > 0)
                        {
                            // Taken directly from the concept, which is non-null once the test
                            // above succeeds.
                            IList<ConceptoImpuestoRetenidoModel> propiedadesImpuestoRetenido = modelRCC.Concepto.ConceptoImpuestosRetenidos;

                            // Each retained tax produces its own full row, mirroring the
                            // transferred-tax loop but with the roles of the two tax column groups
                            // swapped.
                            foreach (ConceptoImpuestoRetenidoModel impuestosRetenidos in propiedadesImpuestoRetenido)
                            {
                                // Restarts at column 1 for this retained-tax row.
                                aumentarString = 1;
                                // BGColor gets the new row with the same Status and Tipo as the
                                // concept's other rows.
                                BGColor(fila, modelRCC.Comprobante.Status, modelRCC.Comprobante.Tipo);
                                // Same contadorFolio as the transferred-tax rows of this concept.
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, aumentarString, contadorFolio.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                                // Offset 2 again before the header lookups.
                                aumentarString++;

                                #region COMPROBANTE

                                // COMPROBANTE block for retained rows: the same lookups and
                                // sources as in the transferred-tax loop, so these columns repeat
                                // on every row.
                                if (DictListaColulumnas.ContainsValue("UUID"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.UUID);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Folio"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Folio);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Fecha);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                                    // TimbreFiscal must be non-null here as well, since only
                                    // Comprobante is null-guarded.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.TimbreFiscal.FechaTimbrado);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Movimiento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Movimiento);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Versión"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Version);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                                    // Receptor must be non-null when this header is selected.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.RFC);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.Nombre);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRCC.Comprobante?.Receptor.RegimenFiscalReceptor));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.DomicilioFiscalReceptor);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertUsoCFDIUtil(modelRCC.Comprobante?.Receptor.UsoCFDI));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Emisor.RFC);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Emisor.Nombre);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                                    // The issuer's regime uses the same converter as the
                                    // receiver's.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRCC.Comprobante?.Emisor.RegimenFiscal));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Exportación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertExportacionUtil(modelRCC.Comprobante?.Exportacion));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("PACCertificador"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.PacCertificador);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Estatus"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                                    // Status is written as stored, matching what BGColor received.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Status);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertTipoComprobante(modelRCC.Comprobante?.TipoComprobante));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Serie"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Serie);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.LugarExpedicion);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Método de Pago"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                                    // MetodoPago passes through convertMetodoPago.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMetodoPago(modelRCC.Comprobante?.MetodoPago));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertFormaPagoUtil(modelRCC.Comprobante?.FormaPago));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.CondicionesPago);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Moneda"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMoneda(modelRCC.Comprobante?.Moneda));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                                    // TipoCambio uses the text writer, with no number format.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.TipoCambio);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Descripción"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                                    // The comprobante description is not auto-fitted.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Descripcion);
                                }

                                #endregion COMPROBANTE

                                #region CONCEPTO

                                // CONCEPTO block for retained rows. Concepto is non-null here
                                // because its retained-tax list was found.
                                if (DictListaColulumnas.ContainsValue("Concepto | Clave Producto Servicio"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave Producto Servicio");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.ClaveProductoServicio);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Descripción"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descripción");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Descripcion);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Clave unidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave unidad");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.ClaveUnidad);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Unidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Unidad");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Unidad);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    // Cantidad uses the text writer, as in the transferred loop.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Cantidad);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Número Identificación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Número Identificación");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.NumeroIdentificacion);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Cantidad);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Valor Unitario"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Valor Unitario");
                                    // Unit value written with the number writer.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.ValorUnitario);
                                    // NUMBER_FORMAT is then applied to that one cell.
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Objeto de Impuesto"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Objeto de Impuesto");
                                    // Tax-object code converted through convertObjetoImpuestoUtil.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertObjetoImpuestoUtil(modelRCC.Concepto?.ObjetoImp));
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Descuento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descuento");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.Descuento);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Importe"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Importe");
                                    // The concept's Importe, formatted with NUMBER_FORMAT.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                // From here the retained-tax columns read impuestosRetenidos, the
                                // retained tax of the current iteration.
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosRetenidos.Impuesto);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                    // Base of the current retained tax.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosRetenidos.Base);
                                    // In retained rows the retained Base gets NUMBER_FORMAT. In
                                    // transferred rows the transferred Base above did not.
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                    // Retained TipoFactor, passed to the number writer as stored.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosRetenidos.TipoFactor);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                    // Retained TasaCouta, passed to the number writer.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosRetenidos.TasaCouta);
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                    // The retained amount, formatted with NUMBER_FORMAT.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, impuestosRetenidos.Importe);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                // Transferred-tax columns are blanked on a retained row. Unlike
                                // the mirrored block in transferred rows, Base receives an empty
                                // string rather than 0, and only Importe gets 0 with
                                // NUMBER_FORMAT.
                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                    // An empty string, not 0, for the transferred Base on a
                                    // retained row.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                                }

                                if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                    // Zero placeholder for the transferred amount, formatted with
                                    // NUMBER_FORMAT.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, 0);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                #endregion CONCEPTO

                                //SECCIÓN IMPUESTO TRASLADADO
                                #region IMPUESTO TRASLADADO

                                if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                                {
                                    // Comprobante-level totals, repeated on each retained row as
                                    // on the transferred rows.
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladadoIVA);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                                    // IEPS transferred total of the whole comprobante.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladadoIEPS);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoIVA);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                                    // IEPS retained total of the whole comprobante.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoIEPS);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoISR);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                                    // TotalTrasladado under the "Total Impuestos Trasladados"
                                    // header.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladado);
                                }

                                if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                                    // TotalRetenidos under the "Total Impuestos Retenidos" header.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidos);
                                }

                                #endregion IMPUESTO TRASLADADO

                                //TERMINACION DE LA SECCIÓN IMPUESTO TRASLADADO
                                if (DictListaColulumnas.ContainsValue("SubTotal"))
                                {
                                    // SubTotal of the comprobante, repeated on this row.
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.SubTotal);
                                }

                                if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                                    // Text column, written with the text writer.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.MotivoDescuento);
                                }

                                if (DictListaColulumnas.ContainsValue("Descuento"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                                    // Comprobante discount, with NUMBER_FORMAT applied.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.Descuento);
                                    _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                                }

                                if (DictListaColulumnas.ContainsValue("Total"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                                    // Comprobante Total, repeated on this retained row.
                                    _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.Total);
                                }

                                if (DictListaColulumnas.ContainsValue("Factura Global"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");

                                    // Same version "4.0" test as everywhere else in this method,
                                    // comparing the exact string.
                                    if (modelRCC?.Comprobante?.InformacionGlobal != null && modelRCC?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, aumentarString + index, "Si");
                                    }
                                    else if (modelRCC?.Comprobante?.InformacionGlobal == null && modelRCC?.Comprobante?.Version == "4.0")
                                    {
                                        _workbookManager.setCellValueBorder(fila, aumentarString + index, "No");
                                    }
                                    else
                                    {
                                        // Non-"4.0" versions and a null Comprobante leave the cell
                                        // empty.
                                        _workbookManager.setCellValueBorder(fila, aumentarString + index, "");
                                    }
                                }

                                if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                                    // Periodicity converted by CFDIUtil, null-safe through the ?.
                                    // chain.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(modelRCC.Comprobante?.InformacionGlobal?.Periodicidad));
                                }

                                if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                                    // Months converted by convertMesesUtil.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMesesUtil(modelRCC.Comprobante?.InformacionGlobal?.Meses));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                                    // The year is written unconverted.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.InformacionGlobal?.Ano);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                                    // Substitution UUID, with the fallback to ComprobanteModell.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.UUIDSutitucion ?? modelRCC.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                                    // Cancellation reason, with the fallback to ComprobanteModell.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Motivo ?? modelRCC.Comprobante?.ComprobanteModell?.Motivo);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Cancelable"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                                    // Cancelable, with the same fallback.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Cancelable ?? modelRCC.Comprobante?.ComprobanteModell?.Cancelable);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                                    // Cancellation status, with the same fallback.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.EstatusCancelacion ?? modelRCC.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                                {
                                    index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                                    // Comprobante is read without ?., and the date is converted by
                                    // FechaCancelacionUtil.
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, FechaCancelacionUtil.verifcarFechaCancelacionToString(modelRCC.Comprobante.FechaCancelacion));
                                    _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                                }

                                // One row per retained tax. After the loop, fila points at the row
                                // after this concept's last tax row.
                                fila++;
                            }
                        }

                        // Fallback for concepts with no taxes of either kind. Any() != true is
                        // true for a null list, an empty list or a null Concepto, so such a
                        // concept still gets exactly one row. A concept with at least one tax of
                        // either kind never reaches this block.
                        if (modelRCC?.Concepto?.ConceptoImpuestosRetenidos?.Any() != true
                            && modelRCC?.Concepto?.ConceptoImpuestosTrasladados?.Any() != true)
                        {
                            // Restarts at column 1 of the single row for this tax-free concept.
                            aumentarString = 1;
                            // BGColor gets this row with the comprobante's Status and Tipo.
                            BGColor(fila, modelRCC.Comprobante.Status, modelRCC.Comprobante.Tipo);
                            // Rewrites the folio number already placed in this same cell before
                            // the tax checks, with the same value.
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, aumentarString, contadorFolio.ToString(), System.Drawing.Color.White, RGB_COLOR_HEADER);
                            // Offset 2 for the header lookups.
                            aumentarString++;

                            #region COMPROBANTE

                            // COMPROBANTE block for the tax-free row, using the same lookups as
                            // the tax rows.
                            if (DictListaColulumnas.ContainsValue("UUID"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.UUID);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Folio"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Folio");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Folio);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Fecha Emisión"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Emisión");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Fecha);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Fecha Timbrado"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Timbrado");
                                // TimbreFiscal must be non-null, as on the tax rows.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.TimbreFiscal.FechaTimbrado);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Movimiento"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Movimiento");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Movimiento);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Versión"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Versión");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Version);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("RFC Receptor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Receptor");
                                // Receptor must be non-null when this header is selected.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.RFC);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Razón Social Receptor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Receptor");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.Nombre);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Régimen Fiscal Receptor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Receptor");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRCC.Comprobante?.Receptor.RegimenFiscalReceptor));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Domicilio Fiscal Receptor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Domicilio Fiscal Receptor");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Receptor.DomicilioFiscalReceptor);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Uso CFDI Receptor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Uso CFDI Receptor");
                                // UsoCFDI passes through convertUsoCFDIUtil.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertUsoCFDIUtil(modelRCC.Comprobante?.Receptor.UsoCFDI));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("RFC Emisor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "RFC Emisor");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Emisor.RFC);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Razón Social Emisor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Razón Social Emisor");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Emisor.Nombre);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Régimen Fiscal Emisor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Régimen Fiscal Emisor");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertRegimenFiscalUtil(modelRCC.Comprobante?.Emisor.RegimenFiscal));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Exportación"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Exportación");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertExportacionUtil(modelRCC.Comprobante?.Exportacion));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("PACCertificador"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "PACCertificador");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.PacCertificador);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Estatus"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Status);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Tipo de Comprobante"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Comprobante");
                                // TipoComprobante passes through convertTipoComprobante.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertTipoComprobante(modelRCC.Comprobante?.TipoComprobante));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Serie"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Serie");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Serie);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Lugar Expedición"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Lugar Expedición");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.LugarExpedicion);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Método de Pago"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Método de Pago");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMetodoPago(modelRCC.Comprobante?.MetodoPago));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Forma de Pago"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Forma de Pago");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertFormaPagoUtil(modelRCC.Comprobante?.FormaPago));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Condiciones de Pago"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Condiciones de Pago");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.CondicionesPago);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Moneda"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Moneda");
                                // Moneda passes through convertMoneda.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMoneda(modelRCC.Comprobante?.Moneda));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Tipo de Cambio"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Tipo de Cambio");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.TipoCambio);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Descripción"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descripción");
                                // No AutoFit for the comprobante description.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Descripcion);
                            }

                            #endregion COMPROBANTE

                            #region CONCEPTO

                            // CONCEPTO block for the tax-free row. Concepto may be null here,
                            // since a null Concepto also reaches this block, so every value uses
                            // Concepto?. and becomes null.
                            if (DictListaColulumnas.ContainsValue("Concepto | Clave Producto Servicio"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave Producto Servicio");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.ClaveProductoServicio);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Descripción"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descripción");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Descripcion);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Clave unidad"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Clave unidad");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.ClaveUnidad);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Unidad"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Unidad");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Unidad);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                // Cantidad, written with the text writer.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Cantidad);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Número Identificación"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Número Identificación");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.NumeroIdentificacion);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Cantidad"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Cantidad");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Concepto?.Cantidad);
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Valor Unitario"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Valor Unitario");
                                // Unit value written with the number writer.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.ValorUnitario);
                                // NUMBER_FORMAT is applied to that one cell.
                                _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Objeto de Impuesto"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Objeto de Impuesto");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertObjetoImpuestoUtil(modelRCC.Concepto?.ObjetoImp));
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Descuento"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Descuento");
                                // The concept discount, formatted with NUMBER_FORMAT.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.Descuento);
                                _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Importe"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Importe");
                                // The concept amount, formatted with NUMBER_FORMAT.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Concepto?.Importe);
                                _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            //SECCIÓN CONCEPTO IMPUESTO RETENIDO
                            #region CONCEPTO IMPUESTO RETENIDO

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido"))
                            {
                                // With no taxes, the retained columns get the same placeholders
                                // used on transferred rows: empty text, and 0 for Base and
                                // Importe.
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Base"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Base");
                                // Zero placeholder for the retained Base, formatted like an
                                // amount.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, 0);
                                _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tipo o Factor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Tasa o Cuota"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Retenido Importe"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Retenido Importe");
                                // Zero placeholder for the retained Importe, formatted like an
                                // amount.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, 0);
                                _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            #endregion CONCEPTO IMPUESTO RETENIDO

                            //FIN DE SECCIÓN CONCEPTO IMPUESTO RETENIDO

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado"))
                            {
                                // Transferred-tax columns are blanked the same way as on retained
                                // rows: empty strings everywhere except Importe, which gets 0.
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Base"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Base");
                                // An empty string for the transferred Base.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tipo o Factor"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tipo o Factor");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Tasa o Cuota"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Tasa o Cuota");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, "");
                            }

                            if (DictListaColulumnas.ContainsValue("Concepto | Impuesto Traslado Importe"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Concepto | Impuesto Traslado Importe");
                                // Zero for the transferred Importe.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, 0);
                                // The placeholder is formatted with NUMBER_FORMAT.
                                _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            #endregion CONCEPTO

                            //SECCIÓN IMPUESTO TRASLADADO
                            #region IMPUESTO TRASLADADO

                            if (DictListaColulumnas.ContainsValue("Total Trasladado IVA"))
                            {
                                // Comprobante-level totals for the tax-free row.
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IVA");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladadoIVA);
                            }

                            if (DictListaColulumnas.ContainsValue("Total Trasladado IEPS"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Trasladado IEPS");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladadoIEPS);
                            }

                            if (DictListaColulumnas.ContainsValue("Total Retenido IVA"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IVA");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoIVA);
                            }

                            if (DictListaColulumnas.ContainsValue("Total Retenido IEPS"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido IEPS");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoIEPS);
                            }

                            if (DictListaColulumnas.ContainsValue("Total Retenido ISR"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Retenido ISR");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidoISR);
                            }

                            if (DictListaColulumnas.ContainsValue("Total Impuestos Trasladados"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Trasladados");
                                // TotalTrasladado under "Total Impuestos Trasladados".
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalTrasladado);
                            }

                            if (DictListaColulumnas.ContainsValue("Total Impuestos Retenidos"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total Impuestos Retenidos");
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.TotalRetenidos);
                            }

                            #endregion IMPUESTO TRASLADADO

                            if (DictListaColulumnas.ContainsValue("SubTotal"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "SubTotal");
                                // SubTotal of the comprobante.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.SubTotal);
                            }

                            if (DictListaColulumnas.ContainsValue("Motivo de Descuento"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo de Descuento");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.MotivoDescuento);
                            }

                            if (DictListaColulumnas.ContainsValue("Descuento"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Descuento");
                                // Comprobante discount.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.Descuento);
                                // NUMBER_FORMAT is applied to the discount cell.
                                _workbookManager.getWorksheet().Cells[fila, aumentarString + index].Style.Numberformat.Format = NUMBER_FORMAT;
                            }

                            if (DictListaColulumnas.ContainsValue("Total"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Total");
                                // Comprobante Total.
                                _workbookManager.setCellValueBorderNumber(fila, aumentarString + index, modelRCC.Comprobante?.Total);
                            }

                            // Same three-way global-invoice rule as the other row kinds.
                            if (DictListaColulumnas.ContainsValue("Factura Global"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global");

                                if (modelRCC?.Comprobante?.InformacionGlobal != null && modelRCC?.Comprobante?.Version == "4.0")
                                {
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, "Si");
                                }
                                else if (modelRCC?.Comprobante?.InformacionGlobal == null && modelRCC?.Comprobante?.Version == "4.0")
                                {
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, "No");
                                }
                                else
                                {
                                    _workbookManager.setCellValueBorder(fila, aumentarString + index, "");
                                }
                            }

                            if (DictListaColulumnas.ContainsValue("Factura Global | Periodicidad"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Periodicidad");
                                // Periodicity converted by CFDIUtil.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(modelRCC.Comprobante?.InformacionGlobal?.Periodicidad));
                            }

                            if (DictListaColulumnas.ContainsValue("Factura Global | Meses"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Meses");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, CFDIUtil.convertMesesUtil(modelRCC.Comprobante?.InformacionGlobal?.Meses));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Factura Global | Año"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Factura Global | Año");
                                // Year of the global invoice, unconverted.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.InformacionGlobal?.Ano);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("UUID Sustitución"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "UUID Sustitución");
                                // Substitution UUID, with the fallback to ComprobanteModell.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.UUIDSutitucion ?? modelRCC.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Motivo Cancelación"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Motivo Cancelación");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Motivo ?? modelRCC.Comprobante?.ComprobanteModell?.Motivo);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Cancelable"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Cancelable");
                                // Cancelable, with the same fallback.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.Cancelable ?? modelRCC.Comprobante?.ComprobanteModell?.Cancelable);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Estatus Cancelación"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Estatus Cancelación");
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, modelRCC.Comprobante?.EstatusCancelacion ?? modelRCC.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            if (DictListaColulumnas.ContainsValue("Fecha Cancelación"))
                            {
                                index = Array.IndexOf(DictListaColulumnas.Values.ToArray(), "Fecha Cancelación");
                                // Comprobante is read without ?., and the date is converted by
                                // FechaCancelacionUtil.
                                _workbookManager.setCellValueBorder(fila, aumentarString + index, FechaCancelacionUtil.verifcarFechaCancelacionToString(modelRCC.Comprobante.FechaCancelacion));
                                _workbookManager.getWorksheet().Column(index + aumentarString).AutoFit();
                            }

                            // Exactly one row for a tax-free concept, so every concept entry
                            // produces at least one sheet row.
                            fila++;
                        }//FIN DEL IF, SIEMPRE APARECE INFORMACION
                    }

                    // Counts concept entries. On this path column 1 shows contadorFolio instead.
                    countRegister++;
                }
                // Outside the loop, so it runs once after every concept entry is written.
                // calculoCount then equals the number of entries, so the summary is logged only
                // when there are more than 5000. calculoCount2 has not been advanced on this path
                // yet, so the first figure logged is 0.
                if (calculoCount > 5000)
                {
                    LoggerService.LogInfo("Total: " + calculoCount2.ToString() + " - " + calculoCount3.ToString(), TipoLog.LOG_INFO);
                    // Reset after the single summary.
                    calculoCount = 0;
                }

                calculoCount++;

                calculoCount2++;
            }
        }

    }
}
