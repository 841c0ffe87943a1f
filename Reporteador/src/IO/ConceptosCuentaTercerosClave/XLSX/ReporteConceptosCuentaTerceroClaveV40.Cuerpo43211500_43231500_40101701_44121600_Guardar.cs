/*
 * Writes four sections of rows into one shared Excel worksheet, one section per collection of
 * comprobante and concept records, and also saves and disposes the report. Each createBody method
 * moves the shared row cursor fila down, sorts its collection newest first by comprobante date,
 * and writes one row per record across 25 columns. Those columns hold comprobante fields, concept
 * fields, a transferred-tax summary computed for that row, and an airline TUA value. The sections
 * share fila and the colour field BGcOLOR, so where a section starts depends on which sections ran
 * before it. The workbook manager must stay live through every createBody call and save, so
 * Dispose comes last.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV40 : IReporter
    {
        /// <summary>
        /// Writes every record of _body43211500 as one row, starting one row below the current
        /// fila, and leaves fila on the row after the last record so that a following section
        /// continues below it. Comprobante and its TimbreFiscal are read without null checks, so
        /// each record needs both. Concepto and AerolineaModel may be null, and their values are
        /// then passed on as null.
        /// </summary>
        private void createBody43211500()
        {
            // Moving down first puts the section one row below fila, so if fila already points at
            // the next free row, one blank row is left above this section.
            fila++;
            var id = 1;
            var index = 1;
            var cont = 0;
            var uuid = "";
            var cont2 = 0;
            var completo = 0;
            int total = 0;
            // total is used only in the progress log lines, where it appears next to completo as
            // the number of records to write.
            total = _body43211500.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);

            // OrderByDescending is stable, so records that share a Fecha keep their input order.
            // The lazy query is stored back into the field, so the foreach below runs the sort,
            // and any later enumeration of _body43211500 sees the sorted order.
            _body43211500 = _body43211500.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var re in _body43211500)
            {
                // Only the previous row's UUID is compared, so the concepts of one comprobante
                // form a single group only when they end up next to each other after the sort.
                if (uuid != re.Comprobante.UUID)
                {
                    uuid = re.Comprobante.UUID;
                    cont++;

                    // BGcOLOR is a class field shared by all four sections, so the alternation
                    // does not restart with each section. A section whose last group ended on
                    // (192, 211, 255) hands the other colour to the next section's first group.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Fills the whole row white before any cell is set, so the status and type cells
                // written below, which get their own backgrounds, sit on a white row.
                BGColor(fila, re.Comprobante.Status, re.Comprobante.Tipo);
                // The column index restarts at 1 for every row. Only the order of the calls below
                // fixes the 25 columns, so inserting or removing a call shifts every column after
                // it.
                id = 1;
                this._workbookManager.setCellValueBorder(fila, id, re.Comprobante.UUID); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.Fecha)); id++;
                // TimbreFiscal is dereferenced directly, so a record without it throws here, and
                // the rest of the section is not written.
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.TimbreFiscal.FechaTimbrado)); id++;
                // Status and type get black text on a background that BGColorStatus chooses. The
                // type cell shows the converted TipoComprobante but takes its colour from Tipo.
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    re.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Status)); id++;
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    CFDIUtil.convertTipoComprobante(re.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Tipo)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Serie); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Folio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.Moneda)); id++;
                // TipoCambio goes through the same convertMoneda conversion that the currency code
                // uses.
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.TipoCambio)); id++;
                // The concept columns use ?., so a record without a Concepto still gets its row.
                this._workbookManager.setCellValueBorder(fila, id, re.Concepto?.ClaveProductoServicio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Descripcion); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.PorCuentaTerceroModel?.RFC); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.ClaveUnidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Unidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Cantidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.NumeroIdentificacion); id++;
                // Unit value and amount use the numeric setter, unlike the text-style concept
                // columns before them.
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.ValorUnitario); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.Importe); id++;
                // The five tax columns are recomputed for each row from this concept alone. The
                // "IVA" label and the 0.16 rate are fixed and are not read from the tax entries.
                double impTrasladados = 0;
                string impTrasladoClaveFindClaveAduanera = "IVA";
                double impTrasladoTasaFindClaveAduanera = 0.16;
                double impClaveFindClaveAduanera = 0;
                double totalClaveFindClaveAduanera = 0;
                // With no Concepto this is null, and the total counts it as 0.
                double? subTotalClaveFindClaveAduanera = re.Concepto?.Importe;
                // With no transferred-tax list, impTrasladados and impClaveFindClaveAduanera stay
                // 0, and the total equals the concept amount.
                if (re.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impTras = re.Concepto?.ConceptoImpuestosTrasladados;
                    if (impTras.Count() > 0)
                    {
                        foreach (var impTra in impTras)
                        {
                            // An entry whose TipoFactor reads "exento" in any letter case, even
                            // with surrounding spaces such as " Exento ", adds nothing. TipoFactor
                            // must be non-null because Trim is called on it directly. Every other
                            // entry's Importe is added whatever its tax or rate.
                            if (impTra.TipoFactor.Trim().ToLower() != "exento")
                                impTrasladados += impTra.Importe;
                        }
                    }
                    // Derives a base from the summed tax by dividing it by the fixed rate. For
                    // example, 16.00 of tax gives 100.00, and an empty list gives 0 / 0.16 = 0.
                    impClaveFindClaveAduanera = impTrasladados / impTrasladoTasaFindClaveAduanera;
                }
                // For example, an amount of 100.00 with 16.00 of non-exempt tax gives a total of
                // 116.00.
                totalClaveFindClaveAduanera = impTrasladados + subTotalClaveFindClaveAduanera.GetValueOrDefault();
                //Impuestos
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladados); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoTasaFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    totalClaveFindClaveAduanera); id++;
                //Aérolinea
                this._workbookManager.setCellValueBorderNumber(fila, id, "TUA"); id++;
                // re?. applies to the record itself. When AerolineaModel is null, the TUA cell
                // receives null while the "TUA" label column is still written.
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re?.AerolineaModel?.TUA); id++;

                // The row advances only after all 25 cells are written. index counts rows
                // alongside fila.
                fila++;
                index++;

                // cont2 is tested before it is incremented. The first progress line therefore
                // comes while writing the 52nd record, with completo at 51. The next comes 51
                // records later, on the 103rd record with completo at 102, and so on.
                if (cont2 > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    cont2 = 0;
                }
                cont2++; completo++;
            }
            // This line is logged even for an empty collection. In that case the only effect of
            // the call is fila moving down by one.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Writes _body43231500 with the same 25-column layout and tax calculation as
        /// createBody43211500. It shares fila and BGcOLOR with the other sections, so its start row
        /// and the colour of its first group depend on which sections ran before it.
        /// </summary>
        private void createBody43231500()
        {
            // Starting with an increment leaves one row gap after the previous section's last row.
            fila++;
            var id = 1;
            var index = 1;
            var cont = 0;
            var uuid = "";
            var cont2 = 0;
            var completo = 0;
            int total = 0;
            total = _body43231500.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);

            // Storing the lazy sorted query back into the field means each later enumeration
            // re-sorts by Fecha, newest first.
            _body43231500 = _body43231500.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var re in _body43231500)
            {
                // A new UUID flips BGcOLOR between the two fixed colours, carrying on from
                // whatever value the previous section left.
                if (uuid != re.Comprobante.UUID)
                {
                    uuid = re.Comprobante.UUID;
                    cont++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // The row is filled white before its cells are set, whatever the status and type.
                BGColor(fila, re.Comprobante.Status, re.Comprobante.Tipo);
                id = 1;
                this._workbookManager.setCellValueBorder(fila, id, re.Comprobante.UUID); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.Fecha)); id++;
                // Each record needs a non-null TimbreFiscal here, or the method stops with an
                // exception partway through the section.
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.TimbreFiscal.FechaTimbrado)); id++;
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    re.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Status)); id++;
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    CFDIUtil.convertTipoComprobante(re.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Tipo)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Serie); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Folio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.Moneda)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.TipoCambio)); id++;
                this._workbookManager.setCellValueBorder(fila, id, re.Concepto?.ClaveProductoServicio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Descripcion); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.PorCuentaTerceroModel?.RFC); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.ClaveUnidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Unidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Cantidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.NumeroIdentificacion); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.ValorUnitario); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.Importe); id++;
                double impTrasladados = 0;
                string impTrasladoClaveFindClaveAduanera = "IVA";
                double impTrasladoTasaFindClaveAduanera = 0.16;
                double impClaveFindClaveAduanera = 0;
                double totalClaveFindClaveAduanera = 0;
                // A missing Concepto leaves this null and the amount column empty, and the total
                // is then just the summed tax, which is also 0 because the tax list is
                // unreachable.
                double? subTotalClaveFindClaveAduanera = re.Concepto?.Importe;
                if (re.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impTras = re.Concepto?.ConceptoImpuestosTrasladados;
                    if (impTras.Count() > 0)
                    {
                        foreach (var impTra in impTras)
                        {
                            // Exempt entries are skipped by their trimmed, lower-cased TipoFactor.
                            // All others add their Importe into a single sum regardless of rate.
                            if (impTra.TipoFactor.Trim().ToLower() != "exento")
                                impTrasladados += impTra.Importe;
                        }
                    }
                    // Dividing by the fixed 0.16 means 8.00 of tax is shown as a base of 50.00,
                    // even if the entries used another rate.
                    impClaveFindClaveAduanera = impTrasladados / impTrasladoTasaFindClaveAduanera;
                }
                totalClaveFindClaveAduanera = impTrasladados + subTotalClaveFindClaveAduanera.GetValueOrDefault();
                //Impuestos
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladados); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoTasaFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    totalClaveFindClaveAduanera); id++;
                //Aérolinea
                this._workbookManager.setCellValueBorderNumber(fila, id, "TUA"); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re?.AerolineaModel?.TUA); id++;

                fila++;
                index++;

                // Progress is logged on record 52 and then every 51 records, reporting completo
                // against total.
                if (cont2 > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    cont2 = 0;
                }
                cont2++; completo++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Writes _body40101701 with the same row layout, sort and tax summary as the other
        /// createBody methods, sharing fila and BGcOLOR with them.
        /// </summary>
        private void createBody40101701()
        {
            fila++;
            var id = 1;
            var index = 1;
            var cont = 0;
            var uuid = "";
            var cont2 = 0;
            var completo = 0;
            int total = 0;
            total = _body40101701.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);

            // Records are written newest comprobante first, and ties on Fecha keep their input
            // order.
            _body40101701 = _body40101701.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var re in _body40101701)
            {
                // Group detection looks only at the previous row, so one comprobante split by
                // another record with an equal Fecha counts as two groups.
                if (uuid != re.Comprobante.UUID)
                {
                    uuid = re.Comprobante.UUID;
                    cont++;

                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, re.Comprobante.Status, re.Comprobante.Tipo);
                id = 1;
                this._workbookManager.setCellValueBorder(fila, id, re.Comprobante.UUID); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.Fecha)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.TimbreFiscal.FechaTimbrado)); id++;
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    re.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Status)); id++;
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    CFDIUtil.convertTipoComprobante(re.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Tipo)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Serie); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Folio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.Moneda)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.TipoCambio)); id++;
                // Concept fields may be null when Concepto is null, and the row is still written.
                this._workbookManager.setCellValueBorder(fila, id, re.Concepto?.ClaveProductoServicio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Descripcion); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.PorCuentaTerceroModel?.RFC); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.ClaveUnidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Unidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Cantidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.NumeroIdentificacion); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.ValorUnitario); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.Importe); id++;
                double impTrasladados = 0;
                string impTrasladoClaveFindClaveAduanera = "IVA";
                double impTrasladoTasaFindClaveAduanera = 0.16;
                double impClaveFindClaveAduanera = 0;
                double totalClaveFindClaveAduanera = 0;
                double? subTotalClaveFindClaveAduanera = re.Concepto?.Importe;
                if (re.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impTras = re.Concepto?.ConceptoImpuestosTrasladados;
                    if (impTras.Count() > 0)
                    {
                        foreach (var impTra in impTras)
                        {
                            // An entry with a null TipoFactor throws here, because Trim is called
                            // without a null check.
                            if (impTra.TipoFactor.Trim().ToLower() != "exento")
                                impTrasladados += impTra.Importe;
                        }
                    }
                    // This computed base is written in the column after the fixed rate: 16.00 of
                    // tax gives 100.00.
                    impClaveFindClaveAduanera = impTrasladados / impTrasladoTasaFindClaveAduanera;
                }
                // The total adds the non-exempt tax to the concept amount, for example 50.00 +
                // 8.00 = 58.00.
                totalClaveFindClaveAduanera = impTrasladados + subTotalClaveFindClaveAduanera.GetValueOrDefault();
                //Impuestos
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladados); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoTasaFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    totalClaveFindClaveAduanera); id++;
                //Aérolinea
                this._workbookManager.setCellValueBorderNumber(fila, id, "TUA"); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re?.AerolineaModel?.TUA); id++;

                fila++;
                index++;

                // cont2 resets to 0 here and is incremented right after, so later progress lines
                // come every 51 records.
                if (cont2 > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    cont2 = 0;
                }
                cont2++; completo++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// Writes _body44121600 with the same row layout, ordering and tax columns as the other
        /// createBody methods, continuing from the current fila and BGcOLOR.
        /// </summary>
        private void createBody44121600()
        {
            fila++;
            var id = 1;
            var index = 1;
            var cont = 0;
            var uuid = "";
            var cont2 = 0;
            var completo = 0;
            int total = 0;
            // Counting enumerates the collection once, before the sort replaces the field with a
            // sorted query.
            total = _body44121600.Count();

            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + total, TipoLog.LOG_INFO);

            _body44121600 = _body44121600.OrderByDescending(x => x.Comprobante.Fecha);

            foreach (var re in _body44121600)
            {
                if (uuid != re.Comprobante.UUID)
                {
                    uuid = re.Comprobante.UUID;
                    cont++;

                    // Colour alternation happens only when the UUID differs from the previous
                    // row's UUID.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, re.Comprobante.Status, re.Comprobante.Tipo);
                id = 1;
                this._workbookManager.setCellValueBorder(fila, id, re.Comprobante.UUID); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.Fecha)); id++;
                // A record lacking TimbreFiscal stops this section with an exception, and the rows
                // already written stay in the sheet.
                this._workbookManager.setCellValueBorder(fila, id,
                    Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(re.Comprobante.TimbreFiscal.FechaTimbrado)); id++;
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    re.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Status)); id++;
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, id,
                    CFDIUtil.convertTipoComprobante(re.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(re.Comprobante.Tipo)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Serie); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Comprobante.Folio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.Moneda)); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    CFDIUtil.convertMoneda(re.Comprobante.TipoCambio)); id++;
                this._workbookManager.setCellValueBorder(fila, id, re.Concepto?.ClaveProductoServicio); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Descripcion); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.PorCuentaTerceroModel?.RFC); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.ClaveUnidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Unidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.Cantidad); id++;
                this._workbookManager.setCellValueBorder(fila, id,
                    re.Concepto?.NumeroIdentificacion); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.ValorUnitario); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re.Concepto?.Importe); id++;
                double impTrasladados = 0;
                string impTrasladoClaveFindClaveAduanera = "IVA";
                double impTrasladoTasaFindClaveAduanera = 0.16;
                double impClaveFindClaveAduanera = 0;
                double totalClaveFindClaveAduanera = 0;
                double? subTotalClaveFindClaveAduanera = re.Concepto?.Importe;
                if (re.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<Common.src.Model.ConceptoImpuestoTrasladadoModel> impTras = re.Concepto?.ConceptoImpuestosTrasladados;
                    if (impTras.Count() > 0)
                    {
                        foreach (var impTra in impTras)
                        {
                            // "EXENTO", "exento" and " Exento " are all skipped. Any other
                            // TipoFactor adds its Importe.
                            if (impTra.TipoFactor.Trim().ToLower() != "exento")
                                impTrasladados += impTra.Importe;
                        }
                    }
                    // A concept with an empty tax list still runs this division and gets 0 as its
                    // base.
                    impClaveFindClaveAduanera = impTrasladados / impTrasladoTasaFindClaveAduanera;
                }
                totalClaveFindClaveAduanera = impTrasladados + subTotalClaveFindClaveAduanera.GetValueOrDefault();
                //Impuestos
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladados); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impTrasladoTasaFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    impClaveFindClaveAduanera); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    totalClaveFindClaveAduanera); id++;
                //Aérolinea
                this._workbookManager.setCellValueBorderNumber(fila, id, "TUA"); id++;
                this._workbookManager.setCellValueBorderNumber(fila, id,
                    re?.AerolineaModel?.TUA); id++;

                fila++;
                index++;

                // Progress lines repeat every 51 records after the first on record 52.
                if (cont2 > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + completo + " - " + total, TipoLog.LOG_INFO);
                    cont2 = 0;
                }
                cont2++; completo++;
            }
            // Logged once per call, including when the collection had no records.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 4.0", TipoLog.LOG_INFO);
        }

        /// <summary>
        /// EPPlus needs the fill PatternType to be Solid before a BackgroundColor can be set, so
        /// the order of these two statements matters. The whole worksheet row ends up solid white.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            this._workbookManager
                .getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            this._workbookManager
                .getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(Color.White);
        }

        /// <summary>
        /// Writes the workbook to path through _workbookManager. An exception is caught and logged
        /// with its message only, and this is returned either way, so a failed save shows only in
        /// the log and the success line is logged only when saving returned normally.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                this._workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de conceptos terceros 4.0 | " + ex.Message);
            }
            return this;
        }

        public void Dispose()
        {
            // Each of the three fields must be non-null when Dispose runs, because ToList is
            // called on it. A second Dispose call therefore throws once the fields have been set
            // to null.
            this._body78111502.ToList().Clear(); this._body78111502 = null;
            this._body80141628.ToList().Clear(); this._body80141628 = null;
            this._body90111501.ToList().Clear(); this._body90111501 = null;
            // The workbook manager is disposed here, so no createBody method and no save may run
            // after Dispose.
            this._workbookManager.Dispose();

            // The finalizer wait and the forced generation-2 collection run on every Dispose, and
            // both block the calling thread.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
