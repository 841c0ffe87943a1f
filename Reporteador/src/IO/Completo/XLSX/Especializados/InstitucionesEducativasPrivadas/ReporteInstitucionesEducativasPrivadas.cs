/*
 * Writes a list of CFDI comprobantes to one Excel worksheet through an IReporteadorEPPlus. Each
 * comprobante gets one row of 53 columns, ending with the student fields (name, CURP, education
 * level, payment RFC, AutRVOE) and a black-list flag, and a block of totals follows the rows.
 * create drives the work: it styles row 1, then calls createBody to write the data rows from row 2
 * down, creteHeaders to fill row 1 and format the columns, and importesTotalesFinal to write the
 * totals below the last row. createBody and importesTotalesFinal share the field fila and the six
 * running totals that totales updates for each row, so importesTotalesFinal has to run after
 * createBody. save writes the workbook to a path, and Dispose releases the manager.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Completo;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.InstitucionesEducativasPrivadas
{
    /// <summary>
    /// The row counter and the running totals are fields that get their starting values only when
    /// the instance is built, so every row written by an instance adds to them.
    /// </summary>
    public class ReporteInstitucionesEducativasPrivadas : IReporteCompleto
    {
        /// <summary>
        /// Every worksheet operation goes through this manager, and Dispose disposes it whether it
        /// was passed in or created by the constructor.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Holds the caller's list until createBody replaces it with a new list sorted by
        /// descending Comprobante.Fecha, so the caller's own list is not reordered.
        /// </summary>
        private List<Impl.ParametrosReporteCompleto> _body;
        public List<string> _headers { get; }

        /// <summary>
        /// Running sums in the units of Comprobante.Total, filled by totales for each written row
        /// and printed by importesTotalesFinal. _totalFinal is recomputed from the other sums on
        /// each call rather than accumulated.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalTraslados = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;
        private double _totalNominas = 0;

        /// <summary>
        /// Next free worksheet row. It starts at 2 because row 1 holds the headers, createBody
        /// advances it once per comprobante, and create passes its final value to
        /// importesTotalesFinal. Example: with three comprobantes the data fills rows 2 to 4 and
        /// fila ends at 5.
        /// </summary>
        int fila = 2;
        /// <summary>
        /// Dark fill for the header row, also used as the background of each N° cell in the body.
        /// </summary>
        readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// A null argument, which is also the default, makes the report create its own
        /// ExcelPackageManager.
        /// </summary>
        public ReporteInstitucionesEducativasPrivadas(IReporteadorEPPlus workBookManager = null)
            => _workbookManager = workBookManager ?? new ExcelPackageManager();

        #region Reporte Completo
        /// <summary>
        /// Errors are logged and rethrown, so the caller does not get this instance back for a sheet
        /// that is only partly written.
        /// </summary>
        public IReporter create(Parametros.ParametrosReporteBuilder body)
        {
            try
            {
                // Kept by reference; nothing is written to the sheet until the calls below.
                _body = body.ParametrosReporteCompleto;

                // In this class, init runs before every getWorksheet call and every cell write,
                // since the styling and writers below all work on the sheet it sets up.
                _workbookManager.init("Reporte Completo Todos");

                LoggerService.LogInfo("Iniciando el reporte completo versión 3.2, 3.3 y 4.0", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Iniciando el reporte completo versión 3.2, 3.3 y 4.0", TipoLog.LOG_INFO);

                //Estilo para fila 1
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                // Row 1 gets a solid dark fill with white 12-point text before any header is
                // written; BGColor later gives each data row its own fill in the same way.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The body is written before the headers and the totals come last.
                // importesTotalesFinal reads fila and the sums that createBody leaves behind, so
                // calling it earlier would print zero totals at rows 4 to 9, where the body would
                // then write.
                createBody();
                creteHeaders();
                importesTotalesFinal(fila);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte completo Versión 3.2, 3.3 y 4.0 | "  + ex.Message, TipoLog.LOG_INFO);
                // throw; keeps the original exception and stack trace, while the log line records
                // only its message text.
                throw;
            }
            // Returning this lets a caller call save directly on the result of create.
            return this;
        }

        #region Create headers

        /// <summary>
        /// Writes the 53 header cells of row 1 from column 1 rightward. Each pair of calls formats
        /// the column at cell, then writes the title, and setCellValueHeader returns the column to
        /// use next, which is the only way cell moves. The titles must stay in the same order as
        /// the cells createBody writes, because both sides only count columns and nothing matches
        /// them by name.
        /// </summary>
        private void creteHeaders()
        {
            int cell = 1;
            // Only the N° column uses the variant that also takes a font color, here gray.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(cell, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, System.Drawing.Color.Gray);
            cell = _workbookManager.setCellValueHeader(cell, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 10, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 55, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Régimen Fiscal Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Domicilio Fiscal Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Uso CFDI");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 55, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Régimen Fiscal Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Exportación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "PACCertificador");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Lugar Expedición");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Método de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Condiciones de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 55, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Descripción");

            // From Total Trasladado IVA to Subtotal, and again for Descuento and Importe, the
            // columns use the number-format variant, and createBody writes these columns with
            // setCellValueBorderNumber.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Total Trasladado IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Total Trasladado IEPS");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Total Retenido IVA");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Total Retenido IEPS");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Total Retenido ISR");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Total Impuestos Trasladados");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Total Impuestos Retenidos");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Subtotal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            cell = _workbookManager.setCellValueHeader(cell, "Motivo de Descuento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            cell = _workbookManager.setCellValueHeader(cell, "Descuento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            // The Importe column receives Comprobante.Total in createBody.
            cell = _workbookManager.setCellValueHeader(cell, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Fecha Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Motivo Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "UUID Sustitución");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 60, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Cancelable");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Estatus Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            // These four columns are filled from Comprobante.InformacionGlobal, which createBody
            // reads with null-conditional access, so a comprobante without it still gets four
            // cells.
            cell = _workbookManager.setCellValueHeader(cell, "Factura Global");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Periodicidad");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Meses");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Año");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 50, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            // The five student columns read Comprobante.InstitucionesEducativasPrivadas, and when
            // that object is null each of them receives null.
            cell = _workbookManager.setCellValueHeader(cell, "Nombre Alumno");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "CURP");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "Nivel Educativo");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "RFC Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            cell = _workbookManager.setCellValueHeader(cell, "AutRVOE");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(cell, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            // Lista Negra is the last column, and a new column added here also needs a matching
            // write in createBody at the same position.
            cell = _workbookManager.setCellValueHeader(cell, "Lista Negra");
        }

        #endregion Create headers

        #region Create body

        /// <summary>
        /// Writes one row per comprobante starting at fila and feeds each row's status, type and
        /// total to totales. cell is reset to 1 for each row and incremented once after every
        /// write, including inside each branch of the if/else blocks, so a branch without cell++
        /// would shift every later column. An empty list writes no rows and leaves fila at 2.
        /// </summary>
        private void createBody()
        {
            int cell = 1;
            int indexBody = 1;
            int total = 0;
            int countLog = 0;
            // procesados counts finished rows and only feeds the progress log, as does total.
            int procesados = 0;

            total = _body.Count();

            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo Instituciones Educativas Privadas total: " + total, TipoLog.LOG_INFO);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo Instituciones Educativas Privadas todas total: " + total, TipoLog.LOG_INFO);

            // The sort reads Comprobante.Fecha of every row before the first cell is written.
            // OrderByDescending is stable, so rows with the same Fecha keep their input order, and
            // indexBody numbers the rows in this sorted order.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            foreach (Impl.ParametrosReporteCompleto row in _body)
            {
                cell = 1;
                // The stamping date is read without a null check. A row whose Comprobante or
                // TimbreFiscal is null throws here, and create logs and rethrows it, so the report
                // stops at that row.
                string haveTimbre = FechaCancelacionUtil.verifcarFechaCancelacionToString(row.Comprobante.TimbreFiscal.FechaTimbrado);

                // The whole row is filled with a color chosen from status and type; the N° cell
                // then gets its own colors on top of it.
                BGColor(fila, row.Comprobante?.Status, row.Comprobante?.TipoComprobante);

                // N° reuses the header colors, white text on the dark fill, and shows indexBody,
                // which starts at 1.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, cell, indexBody.ToString(), Color.White, RGB_COLOR_HEADER);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.UUID);
                cell++;

                // Fecha is written as it comes from the comprobante, unlike the stamping date,
                // which goes through FechaCancelacionUtil.
                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Fecha);
                cell++;

                // When the stamping date gives an empty or null string, the certificate date is
                // used if there is one. DateTime.Parse throws on text it cannot read, and create
                // logs and rethrows that exception too.
                if ((haveTimbre == null || haveTimbre == "") && row?.Comprobante?.FechaCertificado != null)
                {
                    // Example: an empty stamping-date string with FechaCertificado set shows the
                    // certificate date, parsed and then formatted by the same helper used for the
                    // stamping date.
                    _workbookManager.setCellValueBorder(fila, cell, FechaCancelacionUtil.verifcarFechaCancelacionToString(DateTime.Parse(row?.Comprobante?.FechaCertificado)));
                    cell++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, cell, haveTimbre);
                    cell++;
                }

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Movimiento);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Version);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Receptor?.RFC);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Receptor?.Nombre);
                cell++;

                // Coded fields such as régimen fiscal, uso CFDI, exportación, tipo de comprobante,
                // método and forma de pago, moneda, periodicidad and meses go through a CFDIUtil
                // converter, while the plain text fields are written as they come.
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertRegimenFiscalUtil(row.Comprobante?.Receptor?.RegimenFiscalReceptor));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Receptor?.DomicilioFiscalReceptor);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertUsoCFDIUtil(row.Comprobante?.Receptor?.UsoCFDI));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Emisor?.RFC);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Emisor?.Nombre);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertRegimenFiscalUtil(row.Comprobante?.Emisor?.RegimenFiscal));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertExportacionUtil(row.Comprobante?.ComprobanteModell?.Exportacion));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.PacCertificador);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.Status);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertTipoComprobante(row.Comprobante.TipoComprobante));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante.Serie);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante.Folio);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante.LugarExpedicion);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMetodoPago(row.Comprobante.MetodoPago));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertFormaPagoUtil(row.Comprobante.FormaPago));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante.CondicionesPago);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMoneda(row.Comprobante.Moneda));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante.TipoCambio);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante.Descripcion);
                cell++;

                // Tax amounts and totals go through the number writer, matching the
                // number-formatted columns set in creteHeaders.
                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.TotalTrasladadoIVA);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.TotalTrasladadoIEPS);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.TotalRetenidoIVA);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.TotalRetenidoIEPS);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.TotalRetenidoISR);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.TotalTrasladado);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.TotalRetenidos);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.SubTotal);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante?.ComprobanteModell?.MotivoDescuento);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante?.ComprobanteModell?.Descuento);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante.Total);
                cell++;

                // Fecha Cancelación goes through the same FechaCancelacionUtil helper as the
                // stamping date.
                _workbookManager.setCellValueBorder(fila, cell, FechaCancelacionUtil.verifcarFechaCancelacionToString(row.Comprobante.FechaCancelacion));
                cell++;

                // For the four cancellation fields the value on Comprobante wins, and the one on
                // ComprobanteModell is used only when it is null; an empty but non-null value is
                // kept.
                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante?.Motivo ?? row.Comprobante?.ComprobanteModell?.Motivo);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante?.UUIDSutitucion ?? row.Comprobante?.ComprobanteModell?.UUIDSutitucion);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante?.Cancelable ?? row.Comprobante?.ComprobanteModell?.Cancelable);
                cell++;

                _workbookManager.setCellValueBorderNumber(fila, cell, row.Comprobante?.EstatusCancelacion ?? row.Comprobante?.ComprobanteModell?.EstatusCancelacion);
                cell++;

                // Example: a 4.0 comprobante with InformacionGlobal shows Si, a 4.0 without it
                // shows No, and a 3.3 shows an empty cell whatever InformacionGlobal holds. The
                // version must be exactly the string 4.0.
                if (row?.Comprobante?.InformacionGlobal != null && row?.Comprobante?.Version == "4.0")
                {
                    _workbookManager.setCellValueBorder(fila, cell, "Si");
                    cell++;
                }
                else if (row?.Comprobante?.InformacionGlobal == null && row?.Comprobante?.Version == "4.0")
                {
                    _workbookManager.setCellValueBorder(fila, cell, "No");
                    cell++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, cell, "");
                    cell++;
                }

                // When InformacionGlobal is null, Periodicidad and Meses pass null to their
                // converters and Año is written as null.
                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertPeriodicidalInformacionGlobalUtil(row.Comprobante?.InformacionGlobal?.Periodicidad));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, CFDIUtil.convertMesesUtil(row.Comprobante?.InformacionGlobal?.Meses));
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.InformacionGlobal?.Ano);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.InstitucionesEducativasPrivadas?.NombreAlumno);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.InstitucionesEducativasPrivadas?.CURP);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.InstitucionesEducativasPrivadas?.NivelEducativo);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.InstitucionesEducativasPrivadas?.RfcPago);
                cell++;

                _workbookManager.setCellValueBorder(fila, cell, row.Comprobante?.InstitucionesEducativasPrivadas?.AutRVOE);
                cell++;

                // Example: an IsBlackList of 2, null, empty or only spaces shows No, while 1 or
                // any other text shows Si.
                if (row.Comprobante.IsBlackList == "2" || string.IsNullOrWhiteSpace(row.Comprobante.IsBlackList))
                {
                    _workbookManager.setCellValueBorder(fila, cell, "No");
                    cell++;
                }
                else
                {
                    _workbookManager.setCellValueBorder(fila, cell, "Si");
                    cell++;
                }

                // totales runs after all of the row's cells are written, using the same Status,
                // TipoComprobante and Total that the row shows.
                totales(row.Comprobante.Status, row.Comprobante.TipoComprobante, row.Comprobante.Total);

                // fila moves to the next row only once every cell of this row and its totals are
                // done.
                fila++;
                indexBody++;

                // The check comes before countLog is incremented, so the first progress line is
                // written on the 52nd row and reports 51 processed. After the reset, a line comes
                // every 51 rows.
                if (countLog > 50)
                {
                    LoggerService.LogInfo("Total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Total: " + procesados + " - " + total, TipoLog.LOG_INFO);
                    countLog = 0;
                }

                countLog++;
                procesados++;
            }
        }

        #endregion Create body

        /// <summary>
        /// Adds one comprobante's amount to the running totals. The status is lower-cased first, so
        /// Vigente and VIGENTE count the same, but the type code is compared exactly against
        /// uppercase I, E, T and N, and a null status throws from ToLower. Vigente or sin_estatus
        /// rows add to the sum for their type, and any other type adds nothing. Cancelado rows add
        /// to _totalCancelados whatever their type, and every other status is ignored.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            status = status.ToLower();
            if (status == "vigente" || status == "sin_estatus")
            {
                if (tipoComprobante == "I")
                {
                    _totalIngresos = _totalIngresos + importe;
                }
                if (tipoComprobante == "E")
                {
                    _totalEgresos = _totalEgresos + importe;
                }
                if (tipoComprobante == "T")
                {
                    _totalTraslados = _totalTraslados + importe;
                }
                if (tipoComprobante == "N")
                {
                    _totalNominas = _totalNominas + importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalCancelados = _totalCancelados + importe;
            }

            // Worked example: vigente I 1000, vigente E 200, sin_estatus N 300 and cancelado I 500
            // give ingresos 1000, egresos 200, nóminas 300, cancelados 500 and a final 1000 - 200
            // - 300 = 500. Traslados and cancelled amounts never enter the final figure.
            _totalFinal = _totalIngresos - _totalEgresos - _totalNominas;
        }

        /// <summary>
        /// Writes six label and amount pairs, with labels in column 3 and amounts in column 4,
        /// starting two rows below filaa, the first free row after the body. Example: with three
        /// comprobantes filaa is 5, rows 5 and 6 stay empty and the totals take rows 7 to 12. With
        /// no comprobantes filaa is 2 and the totals take rows 4 to 9, every amount being 0.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            // This local fila hides the field of the same name, so the field keeps the value
            // createBody left.
            int fila = filaa + 2;
            int columna = 3;
            // Light fill for the first five totals; the TOTAL FINAL row uses its own fill color
            // instead.
            Color ah = Color.FromArgb(226, 219, 218);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL INGRESOS :", Color.Black, ah);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalIngresos, Color.Black, ah);
            fila++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL EGRESOS :", Color.Black, ah);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalEgresos, Color.Black, ah);
            fila++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL NOMINAS :", Color.Black, ah);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalNominas, Color.Black, ah);
            fila++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL TRASLADOS :", Color.Black, ah);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalTraslados, Color.Black, ah);
            fila++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL CANCELADOS :", Color.Black, ah);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalCancelados, Color.Black, ah);
            fila++;

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));
            fila++;
        }

        /// <summary>
        /// Gives the whole worksheet row a solid fill in the color that XColorExcelPackageUtils
        /// picks from status and type. EPPlus needs a fill pattern before it accepts a background
        /// color, which is why PatternType is set first, as it is for row 1 in create.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            Color rgb = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(rgb);
        }

        /// <summary>
        /// Disposes the manager whether it was passed to the constructor or created there.
        /// </summary>
        public void Dispose() => _workbookManager.Dispose();

        /// <summary>
        /// A failed save is logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            // The info line is written only after _workbookManager.save returns without throwing,
            // so it never appears for a failed save.
            try
            {
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte Completo Versión 3.2, 3.3 y 4.0| " + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            return this;
        }

        #endregion Reporte Completo
    }
}
