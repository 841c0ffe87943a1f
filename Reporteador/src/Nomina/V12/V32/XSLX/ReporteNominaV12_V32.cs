/*
 * Builds a one-sheet Excel report of payroll 1.2 receipts, with a header row and then one row per
 * receipt. Each row has 53 fixed columns, then variable sections for perceptions, other payments,
 * deductions and incapacities, then a final net column. create stores the receipts and the four
 * header lists from the builder, styles row 1, and writes the body before the headers: createBody
 * replaces any empty header list with one derived from the receipts, and creteHeaders labels
 * columns from those same lists. Both writers walk the columns in the same fixed order, and each
 * section writer returns the next free column so the next section starts where it ends. Dispose
 * assumes create has already run.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.Nomina.V12.V32.XSLX
{
    /// <summary>
    /// Implements IReporteNomina; create and save return the instance as IReporter, so calls can be
    /// chained, as in create(builder).save(path).
    /// </summary>
    public class ReporteNominaV12_V32 : IReporteNomina
    {
        /// <summary>
        /// Every cell, column and row style goes through this writer, and the worksheet is fetched
        /// from it again on each row-styling call rather than being kept in a field.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Receipts to report, one sheet row each. They are enumerated for the count, possibly
        /// again by the header group-by helpers, and again for the rows, and they stay referenced
        /// until Dispose.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;
        /// <summary>
        /// Dark fill shared by the whole header row and by the sequence-number cell that starts
        /// each data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Header lists come from the builder in create, and createBody replaces any empty one with
        /// a list derived from the receipts. creteHeaders and the body section writers both iterate
        /// the resulting lists, so these lists fix the column layout of the variable sections.
        /// </summary>
        public List<PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<Common.src.Model.Nomina._1_2.DeduccionModel> DeduccionesEncabezados { get; set; }
        public List<Common.src.Model.Nomina._1_2.OtroPagoModel> OtrosPagosEncabezados { get; set; }
        public List<Common.src.Model.Nomina._1_2.IncapacidadModel> IncapacidadesEncabezados { get; set; }

        /// <summary>
        /// Header counts taken in createBody after the fallback lists are in place. The section
        /// writers use them only to pad a receipt that has no entries in that section with zero
        /// cells, so its row keeps the header row's width.
        /// </summary>
        private int countMaxPercepciones = 0;
        private int countMaxOtrosPagos = 0;
        private int countMaxDeducciones = 0;
        private int countMaxIncapacidades = 0;

        /// <summary>
        /// Chooses how perceptions and deductions are keyed, both in header labels and in the
        /// matching that fills cells: CLAVE_INTERNA uses Clave, and any other value uses the type
        /// code. Other payments and incapacities ignore it.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina;
        public ReporteNominaV12_V32(IReporteadorEPPlus workBookManager = null)
        {
            // With no manager passed in, an ExcelPackageManager is created, so callers may supply
            // their own writer or rely on the default.
            _workbookManager = (workBookManager != null) ? workBookManager : new ExcelPackageManager();
        }
        /// <summary>
        /// Loads the receipts and the four header lists, then writes the body before the headers.
        /// Any exception is logged and rethrown to the caller.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosReporteNomina;
                PercepcionesEncabezados = body.PercepcionesEncabezados12;
                DeduccionesEncabezados = body.DeduccionesEncabezados12;
                OtrosPagosEncabezados = body.OtrosPagosEncabezados12;
                IncapacidadesEncabezados = body.IncapacidadesEncabezados12;

                _tipoclaveNomina = body.TipoclaveNomina;

                _workbookManager.init("Nómina 1.2 V3.2");
                LoggerService.LogInfo("Iniciando el reporte nomina 1.2 Versión 3.2");

                // The style is set on the entire row 1 rather than on single cells, so the dark
                // fill and white 12-point font also cover columns beyond the last header.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(this.RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The body must run first because createBody fills empty header lists from the
                // receipts and sets the count fields. creteHeaders then labels columns from those
                // lists; swapped, it would write labels from the unfilled lists while the rows use
                // the filled ones.
                this.createBody();
                this.creteHeaders();
            }
            catch (Exception ex)
            {
                // Only the message is logged here; the plain throw rethrows the original exception
                // with its stack trace intact.
                LoggerService.LogError("Error en el reporte Nómina 1.2 Versión 3.2 | " + ex.Message);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Writes the header labels from column 1 rightward. Each step first formats column j, then
        /// writes the label, and setCellValueHeader's return value becomes the next j. The fixed
        /// part spans 53 columns, so the first variable section starts at column 54. The column
        /// order here must match createBody exactly.
        /// </summary>
        private void creteHeaders()
        {

            int j = 1;

            // The sequence-number column gets a white font format to match the dark fill that
            // createBody gives those cells.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(j, 5, ExcelHorizontalAlignment.Left, Color.White);

            j = _workbookManager.setCellValueHeader(j, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(j, 45, ExcelHorizontalAlignment.Left);
            j = _workbookManager.setCellValueHeader(j, "UUID");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "Movimiento");

            _workbookManager.setCellValueColFormatToWith(j, 20);
            j = _workbookManager.setCellValueHeader(j, "Versión");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(j, 45, ExcelHorizontalAlignment.Left);
            j = _workbookManager.setCellValueHeader(j, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(j, 45, ExcelHorizontalAlignment.Left);
            j = _workbookManager.setCellValueHeader(j, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(j, 45, ExcelHorizontalAlignment.Center);
            j = _workbookManager.setCellValueHeader(j, "Régimen Fiscal");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "PACCertificador");

            _workbookManager.setCellValueColFormatToWith(j, 20);
            j = _workbookManager.setCellValueHeader(j, "Estatus");

            _workbookManager.setCellValueColFormatToWith(j, 20);
            j = _workbookManager.setCellValueHeader(j, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWith(j, 15);
            j = _workbookManager.setCellValueHeader(j, "Serie");

            _workbookManager.setCellValueColFormatToWith(j, 20);
            j = _workbookManager.setCellValueHeader(j, "Folio");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "Lugar Expedición");

            _workbookManager.setCellValueColFormatToWith(j, 40);
            j = _workbookManager.setCellValueHeader(j, "Método de Pago");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWith(j, 30);
            j = _workbookManager.setCellValueHeader(j, "Condiciones de Pago");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWith(j, 20);
            j = _workbookManager.setCellValueHeader(j, "Moneda");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "Uso CFDI");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "Tipo Nómina");

            _workbookManager.setCellValueColFormatToWith(j, 25);
            j = _workbookManager.setCellValueHeader(j, "Fecha de Pago");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Fecha Inicial de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(j, 35, ExcelHorizontalAlignment.Center);
            j = _workbookManager.setCellValueHeader(j, "Fecha Final de Pago");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Número de Días Pagados");

            // The three payroll total columns get a right-aligned number format, matching the
            // setCellValueBorderNumber calls that fill them in createBody.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeader(j, "Total de Percepciones");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeader(j, "Total de Deducciones");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeader(j, "Total de Otros Pagos");

            // From here come 4 emitter payroll columns and then 18 receptor payroll columns,
            // ending at column 53, in the order createBody writes them with shaded backgrounds.
            _workbookManager.setCellValueColFormatToWith(j, 45);
            j = _workbookManager.setCellValueHeader(j, "Origen Recurso (Emisor EntidadSNCF)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Curp (Emisor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 45);
            j = _workbookManager.setCellValueHeader(j, "Registro Patronal (Emisor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 45);
            j = _workbookManager.setCellValueHeader(j, "RFC Patron Origen (Emisor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Curp (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "NumSeguridadSocial (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "FechaInicioRelLaboral (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Antigüedad (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "TipoContrato (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Sindicalizado (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "TipoJornada (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "TipoRegimen (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "NumEmpleado (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Departamento (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Puesto (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "RiesgoPuesto (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "PeriodicidadPago (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "Banco (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "CuentaBancaria (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeader(j, "SalarioBaseCotApor (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeader(j, "SalarioDiarioIntegrado (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWith(j, 35);
            j = _workbookManager.setCellValueHeader(j, "ClaveEntFed (Receptor Nom)");

            // Each perception header makes two columns, Gravado then Exento, labelled with Clave
            // under CLAVE_INTERNA and with TipoPercepcion otherwise; bodyPercepciones writes its
            // two sums in that same order. Example: with 3 headers, the pairs occupy columns 54 to
            // 59.
            foreach (var perecepcion in this.PercepcionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                    j = _workbookManager.setCellValueHeader(j, perecepcion.Clave + " - " + perecepcion.Concepto + " |  Gravado");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                    j = _workbookManager.setCellValueHeader(j, perecepcion.Clave + " - " + perecepcion.Concepto + " | Exento");
                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                    j = _workbookManager.setCellValueHeader(j, perecepcion.TipoPercepcion + " - " + perecepcion.Concepto + " |  Gravado");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                    j = _workbookManager.setCellValueHeader(j, perecepcion.TipoPercepcion + " - " + perecepcion.Concepto + " | Exento");
                }
            }
            // Section total column after the last perception pair, column 60 in the 3-header
            // example; createBody fills it from the receipt's TotalPercepciones.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeaderBorderColor(j, "PERCEPCIÓNES", Color.FromArgb(33, 95, 19));

            // One column per other-payment header, always labelled by TipoOtroPago whatever
            // _tipoclaveNomina is, just as bodyOtrosPagos always matches by TipoOtroPago.
            foreach (var otros in this.OtrosPagosEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                j = _workbookManager.setCellValueHeader(j, otros.TipoOtroPago + " - " + otros.Concepto);
            }
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeaderBorderColor(j, "OTROS PAGOS", Color.FromArgb(33, 95, 19));

            // One column per deduction header, keyed the same way as perceptions but with a single
            // column per header instead of a pair.
            foreach (var deducion in this.DeduccionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                    j = _workbookManager.setCellValueHeader(j, deducion.Clave + " - " + deducion.Concepto);

                }
                else
                {

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                    j = _workbookManager.setCellValueHeader(j, deducion.TipoDeduccion + " - " + deducion.Concepto);
                }
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeaderBorderColor(j, "DEDUCCIONES", Color.FromArgb(146, 24, 13));

            // Labels include DiasIncapacidad, but the body matches on TipoIncapacidad alone, so
            // headers that share a type receive the same sum in their columns.
            foreach (var incapacidad in this.IncapacidadesEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 45, ExcelHorizontalAlignment.Right, null);
                j = _workbookManager.setCellValueHeader(j, incapacidad.TipoIncapacidad + " -  Días de Incapacidad:  " + incapacidad.DiasIncapacidad);
            }
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 35, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeaderBorderColor(j, "INCAPACIDADES", Color.FromArgb(146, 24, 13));

            // Last column of the row; createBody writes the receipt's TotalNomina there after the
            // incapacities section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(j, 25, ExcelHorizontalAlignment.Right, null);
            j = _workbookManager.setCellValueHeaderBorderColor(j, "NETO", Color.FromArgb(0, 68, 255));
        }
        /// <summary>
        /// Writes one row per receipt starting at row 2, below the header row. i is the sheet row,
        /// j the column within the row, and k the sequence number shown in column 1; countIterate
        /// and countWritten only drive progress logging.
        /// </summary>
        private void createBody()
        {
            int i = 2;
            int j = 1;
            int k = 1;
            int countIterate = 0;
            int countWritten = 0;
            int totalFor = 0;
            totalFor = _body.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de nómina v32 total: {totalFor}");
            // The header lists must be non-null here, because Count() on a null source throws. An
            // empty list is replaced by one grouped from the receipts through ReporteNomina12Util,
            // with perceptions and deductions grouped according to _tipoclaveNomina.
            if (PercepcionesEncabezados.Count() == 0)

            {
                PercepcionesEncabezados = ReporteNomina12Util.getListEncabezadoPercepcionGroupBy(_body, _tipoclaveNomina);
            }
            if (OtrosPagosEncabezados.Count() == 0)
            {
                OtrosPagosEncabezados = ReporteNomina12Util.getListEncabezadoOtrosPagosGroupBy(_body);
            }
            if (DeduccionesEncabezados.Count() == 0)
            {
                DeduccionesEncabezados = ReporteNomina12Util.getListEncabezadoDeduccionGroupBy(_body, _tipoclaveNomina);
            }
            if (IncapacidadesEncabezados.Count() == 0)
            {
                IncapacidadesEncabezados = ReporteNomina12Util.getListEncabezadoIncapacidadesGroupBy(_body);
            }

            // Counted after the fallback, so each pad count equals the section's header count. For
            // perceptions the pad writes two cells per count.
            this.countMaxPercepciones = (PercepcionesEncabezados).Count();
            this.countMaxOtrosPagos = (OtrosPagosEncabezados).Count();
            this.countMaxDeducciones = (DeduccionesEncabezados).Count();
            this.countMaxIncapacidades = (IncapacidadesEncabezados).Count();


            foreach (var by in _body)
            {

                j = 1;
                // Fills the whole row with a light background before any cell is written; cells
                // written below with their own background color override it.
                this.BGColor(i);

                // Column 1 shows k, a 1-based count independent of the sheet row: the first
                // receipt lands on row 2 with number 1.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, k.ToString(), Color.White, this.RGB_COLOR_HEADER);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.UUID);
                j++;

                // Both dates are written in the form returned by DatetimeUtils.dateFormatMX.
                _workbookManager.setCellValueBorder(i, j, DatetimeUtils.dateFormatMX(by.Comprobante.Fecha));
                j++;

                // TimbreFiscal is dereferenced without ?., so every receipt must carry one; a null
                // here throws out of create.
                _workbookManager.setCellValueBorder(i, j, DatetimeUtils.dateFormatMX(by.Comprobante.TimbreFiscal.FechaTimbrado));
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Movimiento);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Version);
                j++;

                // Receptor and Emisor are read with ?., so a missing node passes null to the
                // writer instead of throwing here.
                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Receptor?.RFC);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Receptor?.Nombre);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Emisor?.RFC);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Emisor?.Nombre);
                j++;

                // Coded fields such as regime, payment method and form, currency and CFDI use go
                // through CFDIUtil converters, so the cell holds the converted value rather than
                // the raw code.
                _workbookManager.setCellValueBorder(i, j, CFDIUtil.convertRegimenFiscalUtil(by.Comprobante.Emisor?.RegimenFiscal));
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.PacCertificador);
                j++;

                // Status and receipt type both take their fill from BGColorStatus of the status,
                // so the two cells always share one color.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Comprobante.Status, Color.White, XColorExcelPackageUtils.BGColorStatus(by.Comprobante.Status, true));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, CFDIUtil.convertTipoComprobante(by.Comprobante.TipoComprobante), Color.White, XColorExcelPackageUtils.BGColorStatus(by.Comprobante.Status, true));
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Serie);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.Folio);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.LugarExpedicion);
                j++;

                _workbookManager.setCellValueBorder(i, j, CFDIUtil.convertMetodoPago(by.Comprobante.MetodoPago));
                j++;

                _workbookManager.setCellValueBorder(i, j, CFDIUtil.convertFormaPagoUtil(by.Comprobante.FormaPago));
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.CondicionesPago);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Comprobante.TipoCambio);
                j++;

                _workbookManager.setCellValueBorder(i, j, CFDIUtil.convertMoneda(by.Comprobante.Moneda));
                j++;

                _workbookManager.setCellValueBorder(i, j, CFDIUtil.convertUsoCFDIUtil(by.Comprobante.UsoCFDI));
                j++;

                // Nomina12 is read with ?. through the fixed columns, so a missing payroll node
                // yields nulls here rather than an exception.
                _workbookManager.setCellValueBorder(i, j, CFDIUtil.convertTipoNomina(by.Nomina12?.TipoNomina));
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Nomina12?.FechaPago);
                j++;
                _workbookManager.setCellValueBorder(i, j, by.Nomina12?.FechaInicialPago);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Nomina12?.FechaFinalPago);
                j++;

                _workbookManager.setCellValueBorder(i, j, by.Nomina12?.NumeroDiasPagados);
                j++;
                // The three totals use the number writer, matching the number-formatted header
                // columns.
                _workbookManager.setCellValueBorderNumber(i, j, by.Nomina12?.TotalPercepciones);
                j++;
                _workbookManager.setCellValueBorderNumber(i, j, by.Nomina12?.TotalDeducciones);
                j++;
                _workbookManager.setCellValueBorderNumber(i, j, by.Nomina12?.TotalOtrosPagos);
                j++;

                // The four emitter payroll fields share one background and the receptor fields
                // below share another. Their order must stay matched with creteHeaders.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Emisor?.EntidadSNCFModel?.OrigenRecurso, Color.Black, Color.FromArgb(250, 247, 196));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Emisor?.Curp, Color.Black, Color.FromArgb(250, 247, 196));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Emisor?.RegistroPatronal, Color.Black, Color.FromArgb(250, 247, 196));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Emisor?.RFCPatronOrigen, Color.Black, Color.FromArgb(250, 247, 196));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.CURP, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.NumeroSeguridadSocial, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.FechaInicioRelacionLaboral, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.Antiguedad, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                // Contract type, workday type, regime, job risk and pay periodicity go through
                // CFDIUtil converters; the other receptor fields are written as stored.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, CFDIUtil.convertTipoContratoUtil(by.Nomina12?.Receptor?.TipoContracto), Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.Sindicalizado, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, CFDIUtil.convertTipoJornadaUtil(by.Nomina12?.Receptor?.TipoJornada), Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, CFDIUtil.convertTipoRegimenUtil(by.Nomina12?.Receptor?.TipoRegimen), Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.NumeroEmpleado, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.Departamento, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.Puesto, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, CFDIUtil.convertRiesgoPuestoUtil(by.Nomina12?.Receptor?.RiesgoPuesto), Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, CFDIUtil.convertPeriodicidadPagoUtil(by.Nomina12?.Receptor?.PeriodicidadPago), Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.Banco, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.CuentaBancario, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.SalarioBaseCoutaAportacion, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.SalarioDiarioIntegrado, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(i, j, by.Nomina12?.Receptor?.ClaveEntidadFederativa, Color.Black, Color.FromArgb(228, 213, 255));
                j++;

                // Nomina12 is dereferenced directly from here on, so every receipt needs a payroll
                // node even though the fixed columns above tolerate its absence. Each section
                // writer takes the current column and returns the next free one: with 3 perception
                // headers the perception section ends at 60, so other payments start at 61.
                j = this.bodyPercepciones(by.Nomina12.Percepciones, j, i, by.Nomina12.TotalPercepciones);
                j = this.bodyOtrosPagos(by.Nomina12.OtrosPagos, j, i, by.Nomina12.TotalOtrosPagos);
                j = this.bodyDeducciones(by.Nomina12.Deducciones, j, i, by.Nomina12.TotalDeducciones);
                j = this.bodyIncapacidad(by.Nomina12.Incapacidades, j, i, by.Nomina12.TotalIncapacidades);
                // TotalNomina is written as stored, not recomputed from the section cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(i, j, by.Nomina12.TotalNomina, Color.White, Color.FromArgb(18, 7, 171), null);
                j++;

                // Move to the next sheet row and sequence number; j is reset to 1 at the top of
                // the next iteration.
                i++;
                k++;

                // The check runs before the increment, so the first progress message is logged
                // while writing the 52nd receipt and reports 51 written; later messages follow
                // every 51 receipts.
                if (countIterate > 50)
                {
                    LoggerService.LogInfo("total: " + countWritten + " - " + totalFor);
                    countIterate = 0;
                }
                countIterate++;
                countWritten++;


            }
            LoggerService.LogInfo($"Se termino de generar el reporte de nómina12 de la versión 3.2");
        }

        /// <summary>
        /// Applies a solid light fill to the entire given row; createBody calls it once per data
        /// row, before any of that row's cells are written.
        /// </summary>
        private void BGColor(int row)
        {
            var color = Color.FromArgb(192, 211, 255);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }
        /// <summary>
        /// Writes one row's perception section starting at columna and returns the column after the
        /// section total. If the receipt has entries, each header gets a Gravado cell and an Exento
        /// cell; if not, countMaxPercepciones pairs of zeros are written. Either way the section
        /// total follows, so every row has the same width as the headers.
        /// </summary>
        private int bodyPercepciones(Common.src.Model.Nomina._1_2.PercepcionesModel per, int columna, int fila, double TotalPercepciones)
        {
            IEnumerable<Common.src.Model.Nomina._1_2.PercepcionModel> percepcionModels = null;
            List<PercepcionReporteModel> temp;
            try
            {
                // A missing perceptions node is treated as an empty list so the row is padded.
                temp = per?.PercepcionesReporte?.AsParallel().ToList() ?? new List<PercepcionReporteModel>();
                if (temp != null)
                {
                    var count = temp?.Count();

                    if (temp != null)
                    {

                        if (count > 0)
                        {
                            // The loop runs over the header list, not the receipt's entries, so
                            // cell positions follow the headers. Entries whose key matches no
                            // header add to no cell, although the section total still comes from
                            // TotalPercepciones.
                            foreach (var perecepcion in PercepcionesEncabezados)
                            {

                                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                                {
                                    // Matching uses equality, so a header key collects only
                                    // entries with that exact key.
                                    percepcionModels = temp.Where(cost => cost.Clave == perecepcion.Clave).Select(cost => new Common.src.Model.Nomina._1_2.PercepcionModel
                                    {
                                        ImporteExento = cost.ImporteExento,
                                        ImporteGravado = cost.ImporteGravado
                                    });
                                }
                                else
                                {
                                    // With any key type other than CLAVE_INTERNA, entries are
                                    // grouped by TipoPercepcion, so entries of the same type with
                                    // different Clave values add into one pair of cells.
                                    percepcionModels = temp.Where(cost => cost.TipoPercepcion == perecepcion.TipoPercepcion).Select(cost => new Common.src.Model.Nomina._1_2.PercepcionModel
                                    {
                                        ImporteExento = cost.ImporteExento,
                                        ImporteGravado = cost.ImporteGravado
                                    });
                                }
                                // A Where/Select query is never null, so this block runs for every
                                // header and writes both cells, 0 and 0 when no entry matches.
                                if (percepcionModels != null)
                                {
                                    // Sums start at 0 per header and accumulate as nullable
                                    // doubles; if an importe can be null, one null makes that sum
                                    // null by lifted addition. Example: gravado entries of 100 and
                                    // 250.5 give 350.5.
                                    double? SImporteGravado = 0;
                                    double? SImporteExento = 0;

                                    foreach (var per2 in percepcionModels)
                                    {
                                        SImporteGravado = SImporteGravado + per2.ImporteGravado;
                                        SImporteExento = SImporteExento + per2.ImporteExento;
                                    }
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, SImporteGravado, Color.Black, Color.FromArgb(133, 183, 124));
                                    columna++;

                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, SImporteExento, Color.Black, Color.FromArgb(133, 183, 124));
                                    columna++;
                                }
                                percepcionModels = Enumerable.Empty<Common.src.Model.Nomina._1_2.PercepcionModel>();
                                percepcionModels = null;
                            }
                        }
                        else
                        {
                            // countMaxPercepciones equals the header count, so this writes as many
                            // cells as the other branch: with 3 headers, six zeros.
                            if (countMaxPercepciones != 0)
                            {
                                for (var i = 0; i < countMaxPercepciones; i++)
                                {
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                    columna++;

                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                    columna++;
                                }
                            }
                        }
                    }
                    // Section total taken from the payroll node, written after the per-header
                    // cells in both branches.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalPercepciones, Color.Black, Color.FromArgb(133, 183, 124));
                    columna++;
                    temp = null;

                    per = null;
                }

            }
            catch (System.Exception)
            {

                throw;
            }

            return columna;
        }

        /// <summary>
        /// Same layout as perceptions, but with one cell per other-payment header, always matched
        /// by TipoOtroPago with equality.
        /// </summary>
        private int bodyOtrosPagos(IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> OtrosPagos, int columna, int fila, double TotalOtrosPagos)
        {
            IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> percepcionModels = null;
            // The parallel copy does not affect results: each cell is a sum per header, so entry
            // order makes no difference.
            List<Common.src.Model.Nomina._1_2.OtroPagoModel> temp = OtrosPagos?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.OtroPagoModel>();
            try
            {
                // A null list is treated as empty, and an empty list is padded with zeros.
                if (temp != null)
                {
                    var count = temp?.Count();

                    if (count > 0)
                    {
                        foreach (var otros in OtrosPagosEncabezados)
                        {

                            // Each header's cell sums Importe over entries with the same
                            // TipoOtroPago, and a header with no match gets 0. Example: two
                            // entries of the header's type with 10 and 5 give 15.
                            percepcionModels = temp.Where(cost => cost.TipoOtroPago == otros.TipoOtroPago).Select(cost => new Common.src.Model.Nomina._1_2.OtroPagoModel
                            {
                                Importe = cost.Importe,
                            });

                            if (percepcionModels != null)
                            {
                                double SImporte = 0;

                                foreach (var per2 in percepcionModels)
                                {
                                    SImporte = SImporte + per2.Importe;
                                }
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, SImporte, Color.Black, Color.FromArgb(111, 197, 111));
                                columna++;
                            }
                            percepcionModels = Enumerable.Empty<Common.src.Model.Nomina._1_2.OtroPagoModel>();
                        }
                    }
                    else
                    {
                        // When the receipt has no other payments, one zero is written per header,
                        // matching the header row's column count.
                        if (countMaxOtrosPagos != 0)
                        {
                            for (var i = 0; i < countMaxOtrosPagos; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(111, 197, 111));
                                columna++;
                            }
                        }
                    }
                    percepcionModels = null;
                }
                // Section total from TotalOtrosPagos, written after the per-header cells in every
                // case.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalOtrosPagos, Color.Black, Color.FromArgb(111, 197, 111));
                columna++;

                temp = null;

            }
            catch (System.Exception)
            {

                throw;
            }

            return columna;
        }

        /// <summary>
        /// One cell per deduction header, summed by Clave or TipoDeduccion with exact matching,
        /// then the section total.
        /// </summary>
        private int bodyDeducciones(Common.src.Model.Nomina._1_2.DeduccionesModel ded, int columna, int fila, double TotalDeducciones)
        {
            IEnumerable<Common.src.Model.Nomina._1_2.DeduccionModel> percepcionModels = null;

            List<Common.src.Model.Nomina._1_2.DeduccionModel> temp;
            try
            {
                // A missing deductions node is treated as an empty list so the row is padded.
                temp = ded?.DeduccionModel?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.DeduccionModel>();
                if (temp != null)
                {
                    var count = temp?.Count();

                    if (count > 0)
                    {
                        foreach (var deducion in DeduccionesEncabezados)
                        {

                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // Under CLAVE_INTERNA a deduction adds to the header with the same
                                // Clave; otherwise it adds to the header with the same
                                // TipoDeduccion.
                                percepcionModels = temp.Where(cost => cost.Clave == deducion.Clave).Select(cost => new Common.src.Model.Nomina._1_2.DeduccionModel
                                {
                                    Importe = cost.Importe,
                                });
                            }
                            else
                            {
                                percepcionModels = temp.Where(cost => cost.TipoDeduccion == deducion.TipoDeduccion).Select(cost => new Common.src.Model.Nomina._1_2.DeduccionModel
                                {
                                    Importe = cost.Importe,
                                });
                            }
                            if (percepcionModels != null)
                            {
                                // Nullable running sum, reset for each header as with perceptions;
                                // a header with no matching deduction gets 0.
                                double? SImporte = 0;

                                foreach (var ded2 in percepcionModels)
                                {
                                    SImporte = SImporte + ded2.Importe;
                                }
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, SImporte, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;
                            }
                            percepcionModels = Enumerable.Empty<Common.src.Model.Nomina._1_2.DeduccionModel>();
                            percepcionModels = null;
                        }
                    }
                    else
                    {
                        // When the receipt has no deductions, one zero is written per deduction
                        // header.
                        if (countMaxDeducciones != 0)
                        {
                            for (var i = 0; i < countMaxDeducciones; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;
                            }
                        }
                    }
                }
                temp = null;
                // Section total from TotalDeducciones, written after the per-header cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalDeducciones, Color.Black, Color.FromArgb(238, 199, 197));
                columna++;
            }
            catch (Exception)
            {

                throw;
            }

            return columna;
        }

        /// <summary>
        /// One cell per incapacity type, summing ImporteMonetario, then the section total. A null
        /// list is padded with zeros like an empty one.
        /// </summary>
        private int bodyIncapacidad(IEnumerable<Common.src.Model.Nomina._1_2.IncapacidadModel> Incapacidades, int columna, int fila, double TotalIncapacidades)
        {
            IEnumerable<Common.src.Model.Nomina._1_2.IncapacidadModel> incapacidadModels = null;
            List<Common.src.Model.Nomina._1_2.IncapacidadModel> temp;
            try
            {
                temp = Incapacidades?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.IncapacidadModel>();
                if (temp != null)
                {
                    var count = temp?.Count();

                    if (count > 0)
                    {
                        foreach (var incapacidad in IncapacidadesEncabezados)
                        {

                            // importe restarts at 0 for each header, so each cell holds only that
                            // header's sum, or 0 when nothing matches.
                            double? importe = 0;

                            // Matching uses StartsWith, not equality: an entry counts toward every
                            // header whose TipoIncapacidad is a prefix of its own, so a header
                            // typed A also collects an entry typed AB. Each entry's
                            // TipoIncapacidad must be non-null, or StartsWith throws.
                            incapacidadModels = temp.Where(cost => cost.TipoIncapacidad.StartsWith(incapacidad.TipoIncapacidad)).Select(cost => new Common.src.Model.Nomina._1_2.IncapacidadModel
                            {
                                ImporteMonetario = cost.ImporteMonetario,
                            });

                            if (incapacidadModels != null)
                            {
                                foreach (var inc2 in incapacidadModels)
                                {
                                    importe += inc2.ImporteMonetario;
                                }
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importe, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                            }
                            incapacidadModels = Enumerable.Empty<Common.src.Model.Nomina._1_2.IncapacidadModel>();
                            incapacidadModels = null;
                        }
                    }
                    else
                    {
                        // When the receipt has no incapacities, one zero is written per incapacity
                        // header.
                        if (countMaxIncapacidades != 0)
                        {
                            for (var i = 0; i < countMaxIncapacidades; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                            }
                        }
                    }
                }
                temp = null;

                // Section total from TotalIncapacidades, written after the per-header cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalIncapacidades, Color.Black, Color.FromArgb(231, 180, 180));
                columna++;
            }
            catch (Exception)
            {
                throw;
            }

            return columna;
        }

        /// <summary>
        /// Save failures are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line follows the save call, so it appears only when saving did not
                // throw.
                _workbookManager.save(path);
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de Nómina 1.2 3.2 | " + ex.Message);
                throw;
            }
            return this;

        }

        /// <summary>
        /// Drops the receipts reference, disposes the workbook manager, then waits for pending
        /// finalizers and forces a generation-2 collection. Call it once and only after create;
        /// otherwise _body is null, ToList throws, and the manager is not disposed.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
