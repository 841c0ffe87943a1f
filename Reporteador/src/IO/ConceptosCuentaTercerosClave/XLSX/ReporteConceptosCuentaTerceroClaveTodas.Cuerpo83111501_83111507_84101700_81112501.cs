/*
 * Writes the detail rows of an Excel report from four collections of report items (_body83111501,
 * _body83111507, _body84101700 and _body81112501), one method per collection, all in the same
 * 25-column layout. Each method first sorts its collection by Comprobante.Fecha, newest first, and
 * stores the sorted sequence back into the field. It then writes one row per item through
 * _workbookManager, taking invoice data from Comprobante, line data from Concepto and one value
 * from AerolineaModel. The methods share the fila field as the current worksheet row and the
 * BGcOLOR field as a band color that flips whenever the UUID changes from one row to the next.
 * Each method advances fila before writing and leaves it on the row after its last one, so the
 * methods can run one after another to stack their blocks down the sheet.
 */
using System;
using System.Linq;
using Common.Loggin;
using Common.src.Utilerias.CFDI;
using Common.src.Model;
using Common.src.Utilerias;
using Reporteador.src.Reportes;
using ReporteadorEnum = Common.src.Enum;
using Reporteador.src.Utils;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveTodas : IReporter, IDisposable
    {
        /// <summary>
        /// Writes one worksheet row per item of _body83111501, starting on the row after the
        /// current fila, and logs the item count first and a completion message at the end. Every
        /// item needs a non-null Comprobante with a non-null TimbreFiscal, because those are read
        /// without ?. guards. Concepto, PorCuentaTerceroModel and AerolineaModel may be null and
        /// then leave their cells empty. Columns 19 to 23 are computed from the concept's
        /// transferred taxes rather than copied.
        /// </summary>
        private void createBody83111501()
        {
            // fila points at the last row already used, such as a header row, so moving it on by
            // one gives the first data row. When this method runs straight after another body
            // method, fila already sits on a free row, so one blank row separates the two blocks.
            fila++;
            int columna = 1;
            int idx = 1;
            int numReg = 0;
            // uuidcheck holds the UUID of the previous row. Starting it empty makes the first item
            // start a new band whenever its UUID is non-empty.
            string uuidcheck = "";
            // progreso counts rows since the last progress log, and j counts finished rows for the
            // log text.
            int progreso = 0;
            int j = 0;
            int totalFilas = 0;
            // The count is taken before sorting and only feeds the log lines. An empty collection
            // logs 0, writes no rows and still logs the completion message.
            totalFilas = _body83111501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            // The sorted sequence replaces the field, so anything that reads _body83111501 after
            // this method sees it newest first. OrderByDescending is a stable sort, so items with
            // equal Fecha keep their input order, and rows of one comprobante stay adjacent if
            // they were adjacent before sorting.
            _body83111501 = _body83111501.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body83111501)
			{
                // A new band starts only when the UUID differs from the row just written, so
                // colors alternate per run of consecutive equal UUIDs, not per distinct UUID.
                // Example: with BGcOLOR starting at (192, 211, 255), UUIDs A, A, B, A get (255,
                // 237, 215), (255, 237, 215), (192, 211, 255), (255, 237, 215).
                if (uuidcheck != item.Comprobante.UUID)
                {
                    uuidcheck = item.Comprobante.UUID;
                    numReg++;
                    // Any starting BGcOLOR other than (192, 211, 255), including a default Color,
                    // makes the first UUID switch to (192, 211, 255). BGcOLOR is a field, so the
                    // band color carries on from a previous body method instead of restarting.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                //fondo
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                //uuid
                columna = 1;
				// Columns follow a fixed order, from 1 for the UUID to 25 for the TUA value. Each
				// value is written at columna and columna is then advanced, so inserting or
				// removing a column here shifts every later column in the row.
				_workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                //fecha
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                //fecha el timbrado
                columna++;
				// Both date cells go through DatetimeUtils.dateFormatMXNullToDateTime; this one
				// reads TimbreFiscal, which must be non-null.
				_workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                //Estado
                columna++;
				// The status cell and the type cell get black text on a background from
				// XColorExcelPackageUtils.BGColorStatus, independent of the UUID band color.
				_workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                //TipoComprobante
                columna++;
				// The cell text comes from TipoComprobante via CFDIUtil.convertTipoComprobante,
				// but its background is chosen from the Tipo property.
				_workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                //Serie
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                //Folio
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                //Moneda
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                //Tipo de cambio
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Clave del Producto o Servicio
                columna++;
				// The ?. chains leave a cell empty when Concepto or PorCuentaTerceroModel is null.
				// TOTAL below counts a missing Concepto as 0.
				_workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                //Descripcion del Concepto
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                //RFC del tercero
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                //Clave de la Unidad
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                //Unidad
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                //Cantidad
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                //NumeroIdentificacion
                columna++;
				_workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                //Valor unitario
                columna++;
				// Valor unitario and Importe go through the numeric setter; with a null Concepto
				// the value passed is null.
				_workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                //Importe
                columna++;
				_workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);
                
                // columna moves to 19 here, but the IVA cell is written only after the tax loop
                // below has summed it.
                columna++;
                // All of these figures restart for each row. IVA sums IVA amounts, TASA defaults
                // to 0.16, TASAIVA sums IVA bases (it holds an amount, not a rate), and TOTALX
                // adds every non-exempt tax amount to the concept Importe.
                double IVA = 0;
                string IVAX = "IVA";
                double TASA = 0.16;
                double TASAIVA = 0, TOTALX = 0;
				// TOTAL is null when Concepto is null, and then counts as 0.
				double? TOTAL = item.Concepto?.Importe;
                //IVA
                if (item.Concepto?.ConceptoImpuestosTrasladados != null) {
                    // Worked example: Importe 100 with an IVA entry "002" (Tasa 0.16, Base 100,
                    // Importe 16), a non-IVA entry with Importe 8 and an Exento entry. This gives
                    // IVA 16, TASA 0.16, TASAIVA 100 and TOTALX 100 + 16 + 8 = 124; the exempt
                    // entry adds nothing anywhere.
                    var impuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado in impuestosTrasladados)
                        {
                            // TipoFactor is trimmed and lowercased before the compare, so "
                            // Exento" and "EXENTO" are both skipped. Every other factor, for any
                            // tax, adds its Importe to TOTALX.
                            if (impuestoTrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TOTALX += impuestoTrasladado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (impuestoTrasladado.Impuesto == "002" || impuestoTrasladado.Impuesto == "IVA")
                                {
                                    IVA += impuestoTrasladado.Importe;
                                    TASAIVA += impuestoTrasladado.Base;
                                    // TASA is overwritten, not summed, so the last IVA entry's
                                    // TasaCouta wins. With IVA entries at 0.16 and then 0.08, the
                                    // cell shows 0.08 while IVA and TASAIVA hold the sums of both.
                                    TASA = Convert.ToDouble(impuestoTrasladado.TasaCouta);
                                }
                            }
                        }
                    }
                }
                // Adding the concept Importe last makes TOTALX the line amount plus all non-exempt
                // transferred taxes; for example 100 + 16 = 116 with a single IVA entry.
                TOTALX += TOTAL.GetValueOrDefault();
                // Column 19 gets the summed IVA, 0 when no IVA entry was found or every entry was
                // exempt.
                _workbookManager.setCellValueBorderNumber(fila, columna, IVA);
                //IVAX
                columna++;
				// Column 20 holds the literal label "IVA", and column 21 holds the rate, 0.16
				// unless an IVA entry gave its own.
				_workbookManager.setCellValueBorderNumber(fila, columna, IVAX);
                //TASA
                columna++;
				_workbookManager.setCellValueBorderNumber(fila, columna, TASA);
                //TASAIVA
                columna++;
				// Column 22 gets the summed Base of the IVA entries.
				_workbookManager.setCellValueBorderNumber(fila, columna, TASAIVA);
                //TOTALX
                columna++;
				// Column 23 gets TOTALX, the line amount plus non-exempt taxes.
				_workbookManager.setCellValueBorderNumber(fila, columna, TOTALX);
                //TUA
                columna++;
				// Column 24 holds the literal label TUA, and column 25 the value from
				// AerolineaModel, left empty when the item has no AerolineaModel.
				_workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                //TUA
                columna++;
				_workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);

				// fila advances after every item, so on exit it points at the first row after this
				// block; the next body method starts from that position.
				fila++;
                idx++;
                // A progress log fires when progreso reaches 51, and then progreso restarts at 1,
                // so logs appear at j = 51, 102, 153 and so on. j counts the rows finished before
                // the current one, which is already written at that point.
                if (progreso > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    progreso = 0;
                }
                progreso++;
                j++;
            }

            // Logged once after the loop, including when the collection was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", ReporteadorEnum.TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes the rows of _body83111507 with the same columns and tax figures as
        /// createBody83111501. It shares fila and BGcOLOR with the other body methods, so its first
        /// row and first band color depend on where the method run before it left them.
        /// </summary>
        private void createBody83111507()
        {
            // Advances past the row fila points at; right after another body method this leaves
            // one empty row between the blocks.
            fila++;
            int columna = 1;
            int idx = 1;
            int numReg = 0;
            string uuidcheck = "";
            int progreso = 0;
            int j = 0;
            int totalFilas = 0;
            // Counted before sorting, for the log only; an empty collection writes nothing but
            // still logs both messages.
            totalFilas = _body83111507.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            // Replaces _body83111507 with its sorted form, newest Fecha first; ties keep their
            // input order.
            _body83111507 = _body83111507.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body83111507)
            {
                // Band toggling compares only with the previous row's UUID, so a UUID that
                // reappears after another one starts a new band.
                if (uuidcheck != item.Comprobante.UUID)
                {
                    uuidcheck = item.Comprobante.UUID;
                    numReg++;
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                //fondo
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                //uuid
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                //fecha
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                //fecha el timbrado
                columna++;
                // TimbreFiscal is read without a guard, so every Comprobante here needs one; only
                // the Concepto chain and AerolineaModel tolerate null.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                //Estado
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                //TipoComprobante
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                //Serie
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                //Folio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                //Moneda
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                //Tipo de cambio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Clave del Producto o Servicio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                //Descripcion del Concepto
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                //RFC del tercero
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                //Clave de la Unidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                //Unidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                //Cantidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                //NumeroIdentificacion
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                //Valor unitario
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                //Importe
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);

                // Column 19 is selected now and filled after the tax loop.
                columna++;
                double IVA = 0;
                string IVAX = "IVA";
                double TASA = 0.16;
                double TASAIVA = 0, TOTALX = 0;
                // TOTAL is null when Concepto is null, and then counts as 0.
                double? TOTAL = item.Concepto?.Importe;
                //IVA
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    // Example: Importe 100 with two IVA entries, Base 50 Importe 8 at 0.16 and
                    // Base 50 Importe 4 at 0.08, gives IVA 12, TASAIVA 100, TASA 0.08 (the last
                    // entry's rate) and TOTALX 112.
                    var impuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado in impuestosTrasladados)
                        {
                            // Exempt entries are skipped case-insensitively and ignoring
                            // surrounding spaces; every other entry counts toward TOTALX whatever
                            // its tax.
                            if (impuestoTrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TOTALX += impuestoTrasladado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (impuestoTrasladado.Impuesto == "002" || impuestoTrasladado.Impuesto == "IVA")
                                {
                                    IVA += impuestoTrasladado.Importe;
                                    TASAIVA += impuestoTrasladado.Base;
                                    TASA = Convert.ToDouble(impuestoTrasladado.TasaCouta);
                                }
                            }
                        }
                    }
                }
                // TOTALX becomes the line amount plus the non-exempt taxes summed above.
                TOTALX += TOTAL.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, columna, IVA);
                //IVAX
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, IVAX);
                //TASA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TASA);
                //TASAIVA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TASAIVA);
                //TOTALX
                columna++;
                // Column 23 holds TOTALX, so changing which entries feed it changes this cell.
                _workbookManager.setCellValueBorderNumber(fila, columna, TOTALX);
                //TUA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                //TUA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);

                // Leaves fila on the first row after this block.
                fila++;
                idx++;
                // Same progress rhythm as the first method: a log pair every 51 rows, first at j =
                // 51.
                if (progreso > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    progreso = 0;
                }
                progreso++;
                j++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", ReporteadorEnum.TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes the rows of _body84101700 in the same 25-column layout, continuing the shared
        /// fila and BGcOLOR state from any body method run before it.
        /// </summary>
        private void createBody84101700()
        {
            fila++;
            int columna = 1;
            int idx = 1;
            int numReg = 0;
            string uuidcheck = "";
            int progreso = 0;
            int j = 0;
            int totalFilas = 0;
            // The count feeds only the log lines; the rows written come from the sorted sequence
            // below.
            totalFilas = _body84101700.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            // After this assignment the field holds the date-descending sequence that the loop
            // walks.
            _body84101700 = _body84101700.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body84101700)
            {
                // Rows of one UUID share a band color only while they are consecutive; the
                // descending date sort is what normally brings them together.
                if (uuidcheck != item.Comprobante.UUID)
                {
                    uuidcheck = item.Comprobante.UUID;
                    numReg++;
                    // An unset or other starting color makes the first band (192, 211, 255);
                    // otherwise the two colors simply swap.
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                //fondo
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                //uuid
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                //fecha
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                //fecha el timbrado
                columna++;
                // Reads TimbreFiscal unguarded, as in the other body methods.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                //Estado
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                //TipoComprobante
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                //Serie
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                //Folio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                //Moneda
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                //Tipo de cambio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Clave del Producto o Servicio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                //Descripcion del Concepto
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                //RFC del tercero
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                //Clave de la Unidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                //Unidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                //Cantidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                //NumeroIdentificacion
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                //Valor unitario
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                //Importe
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);

                columna++;
                double IVA = 0;
                string IVAX = "IVA";
                // A concept whose entries are all exempt keeps these defaults: IVA 0, TASA 0.16,
                // TASAIVA 0, and TOTALX then equals the concept Importe.
                double TASA = 0.16;
                double TASAIVA = 0, TOTALX = 0;
                // TOTAL is null when Concepto is null, and then counts as 0.
                double? TOTAL = item.Concepto?.Importe;
                //IVA
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    // Reached only when Concepto and its ConceptoImpuestosTrasladados are both
                    // non-null; otherwise IVA, TASAIVA and TOTALX stay 0 and TASA stays 0.16.
                    var impuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado in impuestosTrasladados)
                        {
                            // The exempt test uses the trimmed, lowercased TipoFactor.
                            if (impuestoTrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                TOTALX += impuestoTrasladado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (impuestoTrasladado.Impuesto == "002" || impuestoTrasladado.Impuesto == "IVA")
                                {
                                    IVA += impuestoTrasladado.Importe;
                                    TASAIVA += impuestoTrasladado.Base;
                                    // The rate is overwritten by each IVA entry, so only the last
                                    // one shows in column 21.
                                    TASA = Convert.ToDouble(impuestoTrasladado.TasaCouta);
                                }
                            }
                        }
                    }
                }
                // With no taxes and a null Concepto, TOTALX ends at 0.
                TOTALX += TOTAL.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, columna, IVA);
                //IVAX
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, IVAX);
                //TASA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TASA);
                //TASAIVA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TASAIVA);
                //TOTALX
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TOTALX);
                //TUA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                //TUA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);

                // fila ends one past this block's last row.
                fila++;
                idx++;
                // Logs twice every 51 rows, first at j = 51, with j counting the rows finished
                // before the current one.
                if (progreso > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    progreso = 0;
                }
                progreso++;
                j++;
            }

            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", ReporteadorEnum.TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Writes the rows of _body81112501 in the same layout and with the same tax arithmetic as
        /// the other three methods, continuing the shared row and band-color state.
        /// </summary>
        private void createBody81112501()
        {
            // The first data row is one below fila's current value.
            fila++;
            int columna = 1;
            int idx = 1;
            int numReg = 0;
            string uuidcheck = "";
            int progreso = 0;
            int j = 0;
            int totalFilas = 0;
            totalFilas = _body81112501.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalFilas, ReporteadorEnum.TipoLog.LOG_INFO);
            // The field is replaced by the newest-first sequence, which later readers of
            // _body81112501 will also see.
            _body81112501 = _body81112501.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body81112501)
            {
                // A change of UUID from the previous row flips BGcOLOR before that row is written.
                if (uuidcheck != item.Comprobante.UUID)
                {
                    uuidcheck = item.Comprobante.UUID;
                    numReg++;
                    if (BGcOLOR == System.Drawing.Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = System.Drawing.Color.FromArgb(192, 211, 255);
                    }
                }
                //fondo
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                //uuid
                columna = 1;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.UUID);
                //fecha
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                //fecha el timbrado
                columna++;
                // Needs TimbreFiscal on every Comprobante.
                _workbookManager.setCellValueBorder(fila, columna, DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                //Estado
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, item.Comprobante.Status, System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                //TipoComprobante
                columna++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), System.Drawing.Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                //Serie
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Serie);
                //Folio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Comprobante.Folio);
                //Moneda
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                //Tipo de cambio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                //Clave del Producto o Servicio
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveProductoServicio);
                //Descripcion del Concepto
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Descripcion);
                //RFC del tercero
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.PorCuentaTerceroModel?.RFC);
                //Clave de la Unidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.ClaveUnidad);
                //Unidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Unidad);
                //Cantidad
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.Cantidad);
                //NumeroIdentificacion
                columna++;
                _workbookManager.setCellValueBorder(fila, columna, item.Concepto?.NumeroIdentificacion);
                //Valor unitario
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.ValorUnitario);
                //Importe
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, item.Concepto?.Importe);

                // Column 19 is reserved here for the IVA sum computed next.
                columna++;
                double IVA = 0;
                string IVAX = "IVA";
                double TASA = 0.16;
                double TASAIVA = 0, TOTALX = 0;
                // TOTAL is null when Concepto is null, and then counts as 0.
                double? TOTAL = item.Concepto?.Importe;
                //IVA
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    // A null ConceptoImpuestosTrasladados skips the loop entirely, so only the
                    // concept Importe reaches TOTALX.
                    var impuestosTrasladados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (impuestosTrasladados.Count() > 0)
                    {
                        foreach (ConceptoImpuestoTrasladadoModel impuestoTrasladado in impuestosTrasladados)
                        {
                            if (impuestoTrasladado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                // Non-IVA taxes raise TOTALX but do not touch the IVA, TASA or
                                // TASAIVA columns.
                                TOTALX += impuestoTrasladado.Importe;
                                // Only IVA entries give the IVA amount, its base and its rate.
                                if (impuestoTrasladado.Impuesto == "002" || impuestoTrasladado.Impuesto == "IVA")
                                {
                                    IVA += impuestoTrasladado.Importe;
                                    TASAIVA += impuestoTrasladado.Base;
                                    // Only the last IVA entry's rate survives, while amounts and
                                    // bases are summed across all IVA entries.
                                    TASA = Convert.ToDouble(impuestoTrasladado.TasaCouta);
                                }
                            }
                        }
                    }
                }
                // Example: Importe 200 with one IVA entry of Importe 32 gives TOTALX 232.
                TOTALX += TOTAL.GetValueOrDefault();
                _workbookManager.setCellValueBorderNumber(fila, columna, IVA);
                //IVAX
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, IVAX);
                //TASA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TASA);
                //TASAIVA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TASAIVA);
                //TOTALX
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, TOTALX);
                //TUA
                columna++;
                _workbookManager.setCellValueBorderNumber(fila, columna, "TUA");
                //TUA
                columna++;
                // Column 25, empty without an AerolineaModel.
                _workbookManager.setCellValueBorderNumber(fila, columna, item?.AerolineaModel?.TUA);

                // On exit fila points at the row after this block, ready for whatever is written
                // next.
                fila++;
                idx++;
                if (progreso > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + j.ToString() + " - " + totalFilas.ToString(), ReporteadorEnum.TipoLog.LOG_INFO);
                    progreso = 0;
                }
                progreso++;
                j++;
            }

            // Logged once at the end, even when no rows were written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3", ReporteadorEnum.TipoLog.LOG_INFO);
        }
    }
}
