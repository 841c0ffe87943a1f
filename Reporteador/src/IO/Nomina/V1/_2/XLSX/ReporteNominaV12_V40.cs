/*
 * Builds a payroll receipt spreadsheet on an EPPlus worksheet through a workbook manager, with one
 * data row per receipt under a styled header row. create takes the receipts, the four concept
 * header lists and the key mode from a builder. It writes the body first, which may rebuild empty
 * header lists from the receipts and sets the filler counts, and then writes the header row from
 * those same lists, so both follow the same column order. Each row has 53 fixed columns, then four
 * concept blocks (earnings as taxed and exempt pairs, other payments, deductions, disabilities),
 * each closed by the receipt's own total, and a final net column. Concept amounts are summed per
 * header, by exact Clave or by type prefix depending on _tipoclaveNomina. After create, save
 * writes the file and Dispose releases the manager and forces a collection.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Nomina;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.IO.Nomina.V1._2.XLSX
{
    /// <summary>
    /// Holds the state of one report run: the receipts, the header lists and the filler counts that
    /// createBody, creteHeaders and the four block writers share through fields rather than
    /// parameters.
    /// </summary>
    internal class ReporteNominaV12_V40 : IReporteNomina, IReporter
    {
        /// <summary>
        /// Every cell value, header and column format goes through this manager. Its worksheet is
        /// used directly only for the row-wide fills and the header-row font.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Assigned in create from the builder. createBody replaces it with a date-sorted list and
        /// clears each item's Nomina12 and Comprobante as its row is written. Dispose sets it to
        /// null.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;
        /// <summary>
        /// Each header list drives one block of concept columns. creteHeaders writes one label set
        /// per entry and the matching block writer emits one value set per entry, so both must read
        /// the same list contents.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<string> PercepcionesEncabezadosString { get; set; }
        /// <summary>
        /// Deduction headers use DeduccionModel, the same type as the receipt's own deduction
        /// entries, and each header gives a single column.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.DeduccionModel> DeduccionesEncabezados { get; set; }
        /// <summary>
        /// Other-payment headers are labelled and matched on TipoOtroPago in both key modes.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.OtroPagoModel> OtrosPagosEncabezados { get; set; }
        /// <summary>
        /// Each disability header gives one column. Its DiasIncapacidad is shown only in the label
        /// text.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.IncapacidadModel> IncapacidadesEncabezados { get; set; }
        private List<ParametrosReporteNomina> _bodyDivido;
        /// <summary>
        /// Entry counts of the four header lists, set in createBody once the lists are final. A
        /// receipt with no entries of a kind gets that many zero cells in the block, or twice that
        /// many for earnings, which take two columns per header.
        /// </summary>
        private int countMaxPercepciones, countMaxOtrosPagos, countMaxDeducciones, countMaxIncapacidades;
        /// <summary>
        /// Chooses how earnings and deductions are labelled and matched: CLAVE_INTERNA uses the
        /// Clave field with exact equality, and any other value uses the type field with a prefix
        /// match.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina;
        /// <summary>
        /// Fill for header row 1 and for the running-number cell that opens each data row, so
        /// column 1 reads as part of the header styling.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        private int globalTotal;

        /// <summary>
        /// Dispose disposes this manager even when the caller supplied it, so the report takes
        /// ownership of any manager passed in.
        /// </summary>
        public ReporteNominaV12_V40(IReporteadorEPPlus workBookManager = null)
        {
            // When no manager is supplied, an ExcelPackageManager is created, which lets a
            // different manager be passed in instead.
            _workbookManager = workBookManager != null ? workBookManager : new ExcelPackageManager();
        }

        /// <summary>
        /// Copies the receipts, header lists and key mode from the builder, initialises the
        /// workbook, styles row 1, writes the data rows and then the header row, and returns this.
        /// The header lists must be non-null, though they may be empty, because createBody calls
        /// Count on each of them.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Any failure, including one from the row and block writers, is logged with its
            // message and rethrown with throw;, which keeps the original stack trace for the
            // caller.
            try
            {
                // Held as given. If the builder supplies a lazy sequence, it is run again by each
                // Count call and by the sort in createBody.
                _body = body.ParametrosReporteNomina;
                // globalTotal counts the receipts before any sorting or clearing takes place.
                globalTotal = _body.Count();
                // Taken by reference from the builder. createBody only reassigns these properties
                // when a list is empty; it does not add entries to the lists it received.
                PercepcionesEncabezados = body.PercepcionesEncabezados12;
                PercepcionesEncabezadosString = body.PercepcionesEncabezados12String;
                DeduccionesEncabezados = body.DeduccionesEncabezados12;
                OtrosPagosEncabezados = body.OtrosPagosEncabezados12;
                IncapacidadesEncabezados = body.IncapacidadesEncabezados12;
                // Read once here, so creteHeaders and the earnings and deductions writers always
                // agree on which key field labels a column and which one matches entries to it.
                _tipoclaveNomina = body.TipoclaveNomina;
                // Called before the getWorksheet calls that follow, which style row 1 of the
                // worksheet the manager holds.
                _workbookManager.init("Nómina 1.2 V4.0");
                LoggerService.LogInfo("Iniciando el reporte nomina 1.2 Versión 4.0", TipoLog.LOG_INFO);
                // Row 1 is styled as a whole here, and per-cell header styles are applied later by
                // creteHeaders.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                // EPPlus accepts a fill colour only after the fill pattern type is set, so the
                // Solid pattern assignment just above must stay before this call.
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // The body is written before the headers because createBody may replace the header
                // lists with ones grouped from the receipts, and creteHeaders must lay out the
                // same columns from those final lists.
                createBody();
                // Header columns must match createBody one for one, in the same order and with the
                // same per-concept expansion, or values will sit under the wrong titles.
                creteHeaders();
            }
            catch (Exception ex) { LoggerService.LogError("Error en el reporte Nómina 1.2 Versión 4.0 | " + ex.Message); throw; }
            // Returning the same instance lets a caller chain save directly onto create.
            return this;
        }

        /// <summary>
        /// Writes row 1 from left to right, passing one column counter through every call. Each
        /// format call targets the column the next header will occupy, and the value returned by
        /// setCellValueHeader becomes the counter for the following format and header.
        /// </summary>
        private void creteHeaders()
        {
            // Column 1 is the running-number column that createBody fills for each data row.
            var index = 1;
            // Only this first column's format call sets a white font, which matches the white
            // running numbers the body writes on the header colour.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(index, 5, ExcelHorizontalAlignment.Left, Color.White);
            index = _workbookManager.setCellValueHeader(index, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 20, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 20, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 20, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 15, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 20, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 40, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 20, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Tipo Nómina");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 25, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Fecha de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Fecha Inicial de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Fecha Final de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Número de Días Pagados");
            // The three totals columns that follow get the numeric format and right alignment. The
            // paid-days column before them was formatted without it.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            index = _workbookManager.setCellValueHeader(index, "Total de Percepciones");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            index = _workbookManager.setCellValueHeader(index, "Total de Deducciones");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            index = _workbookManager.setCellValueHeader(index, "Total de Otros Pagos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Origen Recurso (Emisor EntidadSNCF)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Curp (Emisor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Registro Patronal (Emisor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "RFC Patron Origen (Emisor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);

            // Receptor Nom
            index = _workbookManager.setCellValueHeader(index, "Curp (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "NumSeguridadSocial (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "FechaInicioRelLaboral (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Antigüedad (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "TipoContrato (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Sindicalizado (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "TipoJornada (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "TipoRegimen (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "NumEmpleado (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Departamento (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Puesto (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "RiesgoPuesto (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "PeriodicidadPago (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Banco (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "CuentaBancaria (Receptor Nom)");
            // Numeric format goes to the two salary columns, SalarioBaseCotApor and
            // SalarioDiarioIntegrado. Each format call belongs to the header written right after
            // it, not the one before.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            index = _workbookManager.setCellValueHeader(index, "SalarioBaseCotApor (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            index = _workbookManager.setCellValueHeader(index, "SalarioDiarioIntegrado (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 35, ExcelHorizontalAlignment.Center);
            // ClaveEntFed is the 53rd fixed column, matching the 53 fixed cells createBody writes,
            // so the concept blocks start at column 54.
            index = _workbookManager.setCellValueHeader(index, "ClaveEntFed (Receptor Nom)");
            // Each earning concept takes two columns, taxed then exempt. The label uses Clave
            // under SAT keys and TipoPercepcion otherwise, and bodyPercepciones must pick the same
            // field.
            foreach (var perecepcion in PercepcionesEncabezados)
            {
                // Both branches produce the same two columns per concept. Only the key printed
                // before the concept name differs.
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                    index = _workbookManager.setCellValueHeader(index, $"{perecepcion.Clave} - {perecepcion.Concepto} |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                    index = _workbookManager.setCellValueHeader(index, $"{perecepcion.Clave} - {perecepcion.Concepto} | Exento");
                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                    index = _workbookManager.setCellValueHeader(index, $"{perecepcion.TipoPercepcion} - {perecepcion.Concepto} |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                    index = _workbookManager.setCellValueHeader(index, $"{perecepcion.TipoPercepcion} - {perecepcion.Concepto} | Exento");
                }
            }
            // Format for the earnings total column. This column is written even when
            // PercepcionesEncabezados is empty, so the block never has zero width.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            // The closing column of each block holds that block's total from the receipt and is
            // marked by a coloured border.
            index = _workbookManager.setCellValueHeaderBorderColor(index, "PERCEPCIÓNES", Color.FromArgb(33, 95, 19));
            // Labelled by TipoOtroPago regardless of the key mode, matching bodyOtrosPagos, which
            // matches entries only on that field.
            foreach (var otros in OtrosPagosEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                index = _workbookManager.setCellValueHeader(index, $"{otros.TipoOtroPago} - {otros.Concepto}");
            }
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            index = _workbookManager.setCellValueHeaderBorderColor(index, "OTROS PAGOS", Color.FromArgb(33, 95, 19));
            // Deductions take one column per header, unlike the two-column earnings block.
            foreach (var deducion in DeduccionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                    index = _workbookManager.setCellValueHeader(index, $"{deducion.Clave} - {deducion.Concepto}");
                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                    index = _workbookManager.setCellValueHeader(index, $"{deducion.TipoDeduccion} - {deducion.Concepto}");
                }
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            // Earnings and other payments mark their total columns with a green border, and
            // deductions and disabilities with a red one.
            index = _workbookManager.setCellValueHeaderBorderColor(index, "DEDUCCIONES", Color.FromArgb(146, 24, 13));
            foreach (var incapacidad in IncapacidadesEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 45, ExcelHorizontalAlignment.Right);
                // The label shows the days from the header entry only; cell values under it are
                // summed amounts, not days.
                index = _workbookManager.setCellValueHeader(index, $"{incapacidad.TipoIncapacidad} -  Días de Incapacidad:  {incapacidad.DiasIncapacidad}");
            }
            // With no disability headers the block consists of this total column alone.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 35, ExcelHorizontalAlignment.Right);
            index = _workbookManager.setCellValueHeaderBorderColor(index, "INCAPACIDADES", Color.FromArgb(146, 24, 13));

            // Netos
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(index, 25, ExcelHorizontalAlignment.Right);
            // Last column of the sheet. For example, with 2 earnings headers, 1 other payment, 1
            // deduction and no disabilities: earnings take 54 to 57, PERCEPCIÓNES is 58, the other
            // payment 59, OTROS PAGOS 60, the deduction 61, DEDUCCIONES 62, INCAPACIDADES 63 and
            // NETO 64. createBody writes each row in exactly that order.
            index = _workbookManager.setCellValueHeaderBorderColor(index, "NETO", Color.FromArgb(0, 68, 255));
            
        }

        /// <summary>
        /// Writes one row per receipt from row 2 down and settles the header lists and filler
        /// counts used by creteHeaders and the block writers. For each receipt it writes the 53
        /// fixed cells, then the four concept blocks and the net amount, and then releases the
        /// receipt's data.
        /// </summary>
        private void createBody()
        {
            // Worksheet row of the receipt being written. Row 1 is left for the headers that
            // creteHeaders writes afterwards.
            var countIndex = 2;
            var index = 1;
            // Running number shown in column 1. countTotalProceso counts the same rows starting
            // from 0 and is the figure the progress log reports.
            var countProceso = 1;
            var countProceso2 = 0;
            var countTotalProceso = 0;
            var total = 0;

            // Taken before sorting, and used as the denominator in the progress log lines.
            total = _body.Count();

            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte nómina V4.0 total: {total.ToString()}", TipoLog.LOG_INFO);
            // Rows are written newest first by Comprobante.Fecha, and the list is materialised so
            // the sort runs once and the loop that follows sees the same order.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            // Header lists passed in by the caller take precedence. Only an empty list is rebuilt
            // from the receipts themselves, so a caller-supplied list fixes the column set even
            // when some receipts carry concepts it lacks.
            if (PercepcionesEncabezados.Count() == 0)
                PercepcionesEncabezados = ReporteNomina12Util.getListEncabezadoPercepcionGroupBy(_body, _tipoclaveNomina);

            // Other payments and disabilities are grouped without the key mode, matching their
            // writers, which always match on the type field.
            if (OtrosPagosEncabezados.Count() == 0)
                OtrosPagosEncabezados = ReporteNomina12Util.getListEncabezadoOtrosPagosGroupBy(_body);

            if (DeduccionesEncabezados.Count() == 0)
                DeduccionesEncabezados = ReporteNomina12Util.getListEncabezadoDeduccionGroupBy(_body, _tipoclaveNomina);

            if (IncapacidadesEncabezados.Count() == 0)
                IncapacidadesEncabezados = ReporteNomina12Util.getListEncabezadoIncapacidadesGroupBy(_body);

            // These counts give the number of filler cells written for a receipt with no entries
            // of a given kind. They must be read after the header lists are settled, or blank rows
            // would be shorter than the header row.
            countMaxPercepciones = PercepcionesEncabezados.Count();
            countMaxOtrosPagos = OtrosPagosEncabezados.Count();
            countMaxDeducciones = DeduccionesEncabezados.Count();
            countMaxIncapacidades = IncapacidadesEncabezados.Count();

            // The loop only sets properties on each item and never adds or removes list entries,
            // so clearing Nomina12 and Comprobante inside it does not disturb the enumeration.
            foreach (ParametrosReporteNomina _param in _body)
            {
                // Every row restarts at column 1. Each write below advances index by exactly one,
                // so the fixed cells line up with the 53 fixed headers.
                index = 1;

                // The band colour is applied to the whole row first, and the cells written after
                // it lay their own colours over it.
                BGColor(countIndex);
                // Column 1 holds a running number starting at 1, so it follows the date-sorted
                // order and not the input order.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, countProceso.ToString(), Color.White, RGB_COLOR_HEADER);
                index++;

                // Comprobante is read here without ?., and its TimbreFiscal is read the same way
                // two cells later, so each receipt must carry both for the row to be written.
                _workbookManager.setCellValueBorder(countIndex, index, _param.Comprobante.UUID);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, DatetimeUtils.dateFormatMXNullToDateTime(_param.Comprobante.Fecha));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, DatetimeUtils.dateFormatMX(_param.Comprobante.TimbreFiscal.FechaTimbrado));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Movimiento);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Version);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Receptor?.RFC);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Receptor?.Nombre);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Emisor?.RFC);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Emisor?.Nombre);
                index++;
                // When the emitter is absent, CFDIUtil receives null for the regime and the row
                // continues.
                _workbookManager.setCellValueBorder(countIndex, index, CFDIUtil.convertRegimenFiscalUtil(_param.Comprobante.Emisor?.RegimenFiscal));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante?.PacCertificador);
                index++;
                // Both the status cell and the receipt-type cell take their background from the
                // status, so a cancelled or active receipt is marked across the two cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Comprobante?.Status, Color.White, XColorExcelPackageUtils.BGColorStatus(_param.Comprobante.Status, true));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, CFDIUtil.convertTipoComprobante(_param.Comprobante.TipoComprobante), Color.White, XColorExcelPackageUtils.BGColorStatus(_param.Comprobante.Status, true));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Serie);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.Folio);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante.LugarExpedicion);
                index++;
                // Coded fields such as payment method, payment form, currency and CFDI use are
                // written through CFDIUtil conversions rather than as stored on the receipt.
                _workbookManager.setCellValueBorder(countIndex, index, CFDIUtil.convertMetodoPago(_param?.Comprobante?.MetodoPago));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, CFDIUtil.convertFormaPagoUtil(_param?.Comprobante?.FormaPago));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante?.CondicionesPago);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param?.Comprobante?.TipoCambio);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, CFDIUtil.convertMoneda(_param?.Comprobante?.Moneda));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, CFDIUtil.convertUsoCFDIUtil(_param?.Comprobante?.UsoCFDI));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, CFDIUtil.convertTipoNomina(_param.Nomina12?.TipoNomina));
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param.Nomina12?.FechaPago);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param.Nomina12?.FechaInicialPago);
                index++;
                _workbookManager.setCellValueBorder(countIndex, index, _param.Nomina12?.FechaFinalPago);
                index++;
                // Paid days go through the plain writer, while the three totals after it use
                // setCellValueBorderNumber. This matches the numeric format creteHeaders gives
                // only to those three columns.
                _workbookManager.setCellValueBorder(countIndex, index, _param.Nomina12?.NumeroDiasPagados);
                index++;
                _workbookManager.setCellValueBorderNumber(countIndex, index, _param.Nomina12?.TotalPercepciones);
                index++;
                _workbookManager.setCellValueBorderNumber(countIndex, index, _param.Nomina12?.TotalDeducciones);
                index++;
                _workbookManager.setCellValueBorderNumber(countIndex, index, _param.Nomina12?.TotalOtrosPagos);
                index++;
                // The four Emisor Nom cells share one pale fill and the eighteen receptor cells
                // below share another, so each group reads as a band over the row colour set by
                // BGColor.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Emisor?.EntidadSNCFModel?.OrigenRecurso, Color.Black, Color.FromArgb(250, 247, 196));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Emisor?.Curp, Color.Black, Color.FromArgb(250, 247, 196));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Emisor?.RegistroPatronal, Color.Black, Color.FromArgb(250, 247, 196));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Emisor?.RFCPatronOrigen, Color.Black, Color.FromArgb(250, 247, 196));
                index++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.CURP, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.NumeroSeguridadSocial, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.FechaInicioRelacionLaboral, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.Antiguedad, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, CFDIUtil.convertTipoContratoUtil(_param.Nomina12?.Receptor?.TipoContracto), Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.Sindicalizado, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, CFDIUtil.convertTipoJornadaUtil(_param.Nomina12?.Receptor?.TipoJornada), Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, CFDIUtil.convertTipoRegimenUtil(_param.Nomina12?.Receptor?.TipoRegimen), Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.NumeroEmpleado, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.Departamento, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.Puesto, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, CFDIUtil.convertRiesgoPuestoUtil(_param.Nomina12?.Receptor?.RiesgoPuesto), Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, CFDIUtil.convertPeriodicidadPagoUtil(_param.Nomina12?.Receptor?.PeriodicidadPago), Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.Banco, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.CuentaBancario, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.SalarioBaseCoutaAportacion, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.SalarioDiarioIntegrado, Color.Black, Color.FromArgb(228, 213, 255));
                index++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(countIndex, index, _param.Nomina12?.Receptor?.ClaveEntidadFederativa, Color.Black, Color.FromArgb(228, 213, 255));
                index++;

                // The four concept blocks each return the next free column and must run in this
                // order to match the header layout: earnings, other payments, deductions,
                // disabilities, then the net amount.
                index = bodyPercepciones(_param.Nomina12.Percepciones, index, countIndex, _param.Nomina12.TotalPercepciones);
                index = bodyOtrosPagos(_param.Nomina12.OtrosPagos, index, countIndex, _param.Nomina12.TotalOtrosPagos);
                index = bodyDeducciones(_param.Nomina12.Deducciones, index, countIndex, _param.Nomina12.TotalDeducciones);
                index = bodyIncapacidad(_param.Nomina12.Incapacidades, index, countIndex, _param.Nomina12.TotalIncapacidades);
                // The net amount is the receipt's TotalNomina, not a value computed from the
                // blocks, and it lands in the column labelled NETO.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(countIndex, index, _param.Nomina12.TotalNomina, Color.White, Color.FromArgb(18, 7, 171));
                index++;

                // The row and the running number advance only after the whole row, net column
                // included, has been written.
                countIndex++;
                countProceso++;

                // A progress line is logged about every 51 receipts, because countProceso2
                // restarts at 0 and is incremented after this check.
                if (countProceso2 > 50)
                {
                    // Trace: countProceso2 first reaches 51 when the check runs for the 52nd
                    // receipt, so that message reports 51 finished receipts. The next message
                    // appears at the 103rd receipt and reports 102.
                    LoggerService.LogInfo($"Generando el reporte nómina 12 V4.0: {countTotalProceso.ToString()} - {total.ToString()}", TipoLog.LOG_INFO);
                    countProceso2 = 0;
                }

                // Each receipt's data is released once its row is written, so _body cannot be
                // walked again for data after createBody.
                _param.Nomina12 = null;
                _param.Comprobante = null;

                countProceso2++;
                countTotalProceso++;
            }

            LoggerService.LogInfo($"Se termino de generar el reporte de nómina12 de la versión 4.0", TipoLog.LOG_INFO);
        }
       
        /// <summary>
        /// Applied to every data row with one fixed colour, so all rows share the same band with no
        /// alternation.
        /// </summary>
        private void BGColor(int row)
        {
            Color prueba = Color.FromArgb(192, 211, 255);
            // The pattern type must be Solid before EPPlus accepts the background colour on the
            // next line.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(prueba);
        }

        /// <summary>
        /// Writes one taxed and one exempt cell per header concept, then the receipt's earnings
        /// total, and returns the next free column.
        /// </summary>
        private int bodyPercepciones(Common.src.Model.Nomina._1_2.PercepcionesModel per, int columna, int fila, double TotalPercepciones)
        {
            int? countMax = 0;
            // Declared outside the header loop, so it has to be cleared at the end of each pass.
            Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel? findPercepcion = null;
            try
            {
                // AsParallel followed by ToList still yields a plain list, and every lookup below
                // runs sequentially over it.
                var percepciones = per?.PercepcionesReporte.AsParallel().ToList();
                // With a non-null per, AsParallel needs a non-null PercepcionesReporte, so
                // percepciones is null only when per is null. That case still enters this branch
                // through per == null, so its filler and total cells are written.
                if (percepciones != null || per == null)
                {
                    // Comparing a null int? with 0 yields false in C#, so a null count routes to
                    // the zero-filled branch.
                    int? countElement = percepciones?.Count();
                    // A null per is written like a receipt without perceptions.
                    if (per != null && countElement > 0)
                    {
                        countMax = countElement;
                        // Iterates headers, not entries, so exactly two cells are written per
                        // header whatever the receipt holds. An entry whose key matches no header
                        // appears in no concept column.
                        foreach (var perecepcion in PercepcionesEncabezados)
                        {
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // All entries whose Clave equals the header Clave are summed
                                // together. A header key that is a prefix of another therefore
                                // does not collect the longer key's amounts. For example, with entries 001
                                // (100) and 0010 (50), header 001 gives 100.
                                var findValue = percepciones.Where(cost => cost.Clave == perecepcion.Clave).GroupBy(cost => 1).Select(g => new Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel
                                {
                                    ImporteExento = g.Sum(x => x.ImporteExento),
                                    ImporteGravado = g.Sum(x => x.ImporteGravado)
                                });

                                // GroupBy on a constant puts every match into one group, so the
                                // query yields one summed result or none. Because the query is
                                // deferred, Count runs the filter and sums, and FirstOrDefault
                                // runs them again to fetch that result.
                                if (findValue.Count() != 0)
                                {
                                    findPercepcion = findValue.FirstOrDefault();
                                    findValue = null;
                                }
                            }
                            else
                            {
                                // Prefix match on TipoPercepcion: with entries 001 (100) and 0010
                                // (50), header 001 gets 150 here, where the Clave branch would
                                // give 100. Each entry needs a non-null TipoPercepcion for
                                // StartsWith.
                                var findValue = percepciones.Where(cost => cost.TipoPercepcion.StartsWith(perecepcion.TipoPercepcion)).GroupBy(cost => 1).Select(g => new Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel
                                {
                                    ImporteExento = g.Sum(x => x.ImporteExento),
                                    ImporteGravado = g.Sum(x => x.ImporteGravado)
                                });

                                if (findValue.Count() != 0)
                                {
                                    findPercepcion = findValue.FirstOrDefault();
                                    findValue = null;
                                }
                            }

                            // Both start at 0, which is what a header with no matching entry
                            // writes.
                            double? opGravado = 0;
                            double? opExento = 0;

                            if (findPercepcion != null)
                            {
                                opExento = findPercepcion?.ImporteExento;
                                opGravado = findPercepcion?.ImporteGravado;
                            }

                            // Taxed then exempt, the same order as the Gravado and Exento labels
                            // in creteHeaders.
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, opGravado, Color.Black, Color.FromArgb(133, 183, 124));
                            columna++;
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, opExento, Color.Black, Color.FromArgb(133, 183, 124));
                            columna++;
                            // Reset before the next concept so a value found for one header does
                            // not carry over into the next.
                            findPercepcion = null;
                        }
                    }
                    else
                    {
                        // Reached for a receipt with no earnings entries, or with per null. Two
                        // zeros per header keep the total aligned: with 3 headers, six zeros fill
                        // columns 54 to 59 and the total goes into 60.
                        if (this.countMaxPercepciones > 0)
                        {
                            for (int i = 0; i < this.countMaxPercepciones; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;
                            }
                        }
                    }
                    // The total comes from the receipt field, not from summing the cells above, so
                    // the two can differ when some entries match no header.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalPercepciones, Color.Black, Color.FromArgb(133, 183, 124));
                    columna++;
                }

                // Clearing these locals drops only this method's references. The receipt's
                // Percepciones stays reachable until createBody clears Nomina12.
                percepciones = null;
                per = null;
            }
            catch(Exception)
            {
                // throw; rethrows the exception unchanged, so create's handler logs the original
                // exception.
                throw;
            }

            // The next free column, where bodyOtrosPagos starts.
            return columna;
        }

        
        /// <summary>
        /// Writes one cell per other-payment header, summing the importes whose TipoOtroPago starts
        /// with the header's type, then the total, and returns the next free column.
        /// </summary>
        private int bodyOtrosPagos(IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> OtrosPagos, int columna, int fila, double TotalOtrosPagos)
        {
            int? countMax = 0;
            // Declared outside the header loop and cleared after each header.
            Common.src.Model.Nomina._1_2.OtroPagoModel otro = null;
            // A null OtrosPagos becomes an empty list, which sends the receipt to the zero-filled
            // branch below.
            var listOtrosPagos = OtrosPagos?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.OtroPagoModel>();
            
            try
            {
                if (listOtrosPagos != null)
                {
                    int? countElement = listOtrosPagos?.Count();
                    if (countElement > 0)
                    {
                        countMax = countElement;
                        foreach (var otros in OtrosPagosEncabezados)
                        {
                            // Prefix match on TipoOtroPago in both key modes. Each entry needs a
                            // non-null TipoOtroPago for StartsWith.
                            var findValue = listOtrosPagos.Where(cost => cost.TipoOtroPago.StartsWith(otros.TipoOtroPago)).GroupBy(cost => 1).Select(g => new Common.src.Model.Nomina._1_2.OtroPagoModel
                            {
                                Importe = g.Sum(x => x.Importe)
                            });

                            // The constant GroupBy makes the result either empty or a single
                            // summed entry, so FirstOrDefault picks that sum.
                            if (findValue.Count() != 0)
                            {
                                otro = findValue.FirstOrDefault();
                            }

                            // Starts at 0 for each header, so an unmatched header writes 0.
                            double val = 0;
                            if (otro != null)
                            {
                                val = otro.Importe;
                            }
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, val, Color.Black, Color.FromArgb(111, 197, 111));
                            columna++;
                            // Cleared so an unmatched header writes 0 and not the previous
                            // header's amount.
                            otro = null;
                        }
                    }
                    else
                    {
                        // One zero per header, because other payments use a single column each.
                        if (this.countMaxOtrosPagos > 0)
                        {
                            for (int i = 0; i < this.countMaxOtrosPagos; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(111, 197, 111));
                                columna++;
                            }
                        }
                    }

                    // Written whenever the list check passes, with the receipt's own
                    // TotalOtrosPagos.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalOtrosPagos, Color.Black, Color.FromArgb(111, 197, 111));
                    columna++;
                }
                listOtrosPagos = null;
            }
            catch (Exception)
            {
                throw;
            }

            // The next free column, where bodyDeducciones starts.
            return columna;
        }

        /// <summary>
        /// Same layout as the other blocks: one summed importe per deduction header, chosen by
        /// Clave under SAT keys or TipoDeduccion otherwise, then the total.
        /// </summary>
        private int bodyDeducciones(Common.src.Model.Nomina._1_2.DeduccionesModel ded, int columna, int fila, double TotalDeducciones)
        {
            int? countMax = 0;
            // The ? together with the .Value read below makes this a Nullable of a struct, so
            // clearing it with null is what marks "no match" for the next header.
            Common.src.Model.Nomina._1_2.Reportes.DeduccionReporteModel? findDeduccion = null;
            try
            {
                // A null ded becomes an empty list, so a receipt without deductions writes one
                // zero per header followed by its total.
                var lisDeduciones = ded?.DeduccionModel.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.DeduccionModel>();
                if (lisDeduciones != null)
                {
                    int? countElement = lisDeduciones?.Count();
                    if (lisDeduciones != null && countElement > 0)
                    {
                        countMax = countElement;
                        foreach (var deducion in DeduccionesEncabezados)
                        {
                            // Exact equality on Clave: with entries 001 (40) and 0010 (10), header
                            // 001 gets 40.
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                var findValue = lisDeduciones.Where(cost => cost.Clave == deducion.Clave).GroupBy(cost => 1).Select(g => new Common.src.Model.Nomina._1_2.Reportes.DeduccionReporteModel
                                {
                                    Importe = g.Sum(x => x.Importe)
                                });
                                if (findValue.Count() != 0)
                                {
                                    findDeduccion = findValue.FirstOrDefault();
                                }
                            }
                            else
                            {
                                // Prefix match on TipoDeduccion: with the same entries, header 001
                                // gets 50. Each entry needs a non-null TipoDeduccion.
                                var findValue = lisDeduciones.Where(cost => cost.TipoDeduccion.StartsWith(deducion.TipoDeduccion)).GroupBy(cost => 1).Select(g => new Common.src.Model.Nomina._1_2.Reportes.DeduccionReporteModel
                                {
                                    Importe = g.Sum(x => x.Importe)
                                });
                                if (findValue.Count() != 0)
                                {
                                    findDeduccion = findValue.FirstOrDefault();
                                }
                            }

                            double? op = 0;
                            if (findDeduccion != null)
                            {
                                // .Value unwraps the Nullable struct. The Count guard above
                                // ensures a real summed result was stored.
                                op = findDeduccion.Value.Importe;
                            }

                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, op, Color.Black, Color.FromArgb(238, 199, 197));
                            columna++;
                            findDeduccion = null;
                        }
                    }
                    else
                    {
                        // One zero per header keeps the DEDUCCIONES total under its own label.
                        if (this.countMaxDeducciones > 0)
                        {
                            for (int i = 0; i < this.countMaxDeducciones; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;
                            }
                        }
                    }
                }
                lisDeduciones = null;
                // Unlike the earnings and other-payments blocks, the total cell here is written
                // even when the list check fails, so the block always ends with one total column.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalDeducciones, Color.Black, Color.FromArgb(238, 199, 197));
                columna++;
            }
            catch (Exception)
            {
                throw;
            }

            // The next free column, where bodyIncapacidad starts.
            return columna;
        }

        /// <summary>
        /// One summed ImporteMonetario per disability type, then the total. Types are matched by
        /// prefix, the same way as the other blocks.
        /// </summary>
        private int bodyIncapacidad(IEnumerable<Common.src.Model.Nomina._1_2.IncapacidadModel> Incapacidades, int columna, int fila, double TotalIncapacidades)
        {
            int? countMax = 0;
            // Declared outside the loop and cleared after each header, like the other block
            // writers.
            Common.src.Model.Nomina._1_2.IncapacidadModel incap = null;
            // A null list becomes empty, so the receipt writes one zero per disability header and
            // then its total.
            var listIncapacidades = Incapacidades?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.IncapacidadModel>();
            
            try
            {
                if (listIncapacidades != null)
                {
                    int? countElement = listIncapacidades?.Count();
                    if (countElement > 0)
                    {
                        countMax = countElement;
                        foreach (var incapacidad in IncapacidadesEncabezados)
                        {
                            // Reset for each header, so only amounts matched by this header are
                            // written.
                            double val = 0;

                            // Prefix match on TipoIncapacidad, summing ImporteMonetario. Each
                            // entry needs a non-null TipoIncapacidad for StartsWith.
                            var findValue = listIncapacidades.Where(cost => cost.TipoIncapacidad.StartsWith(incapacidad.TipoIncapacidad)).GroupBy(cost => 1).Select(g => new Common.src.Model.Nomina._1_2.IncapacidadModel
                            {
                                ImporteMonetario = g.Sum(x => x.ImporteMonetario)
                            });

                            if (findValue.Count() != 0)
                            {
                                incap = findValue.FirstOrDefault();
                            }

                            if (incap != null)
                            {
                                val = incap.ImporteMonetario;
                            }
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, val, Color.Black, Color.FromArgb(231, 180, 180));
                            columna++;
                            incap = null;
                        }
                    }
                    else
                    {
                        // One zero per header. With no headers, only the total cell below is
                        // written.
                        if (this.countMaxIncapacidades > 0)
                        {
                            for (int i = 0; i < this.countMaxIncapacidades; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                            }
                        }
                    }
                }
                listIncapacidades = null;
                // The receipt's TotalIncapacidades, written whether or not any header matched.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalIncapacidades, Color.Black, Color.FromArgb(231, 180, 180));
                columna++;
            }
            catch (Exception)
            {
                throw;
            }

            // The column after the disabilities total, which createBody uses for the net amount.
            return columna;
        }


        /// <summary>
        /// A failure to save is logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line runs only after the manager's save returns without throwing.
                _workbookManager.save(path);
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_INFO);
            }
            catch (Exception ex) { LoggerService.LogError($"Error en generar el reporte de Nómina 1.2 4.0 | " + ex.Message); throw; }
            // Returning this keeps save chainable after create.
            return this;
        }

        /// <summary>
        /// Releases the package and then forces a full collection, since large workbooks can leave
        /// a lot of memory held after a run.
        /// </summary>
        public void Dispose()
        {
            // Drops this instance's reference to the receipt list, whose items were already
            // emptied by createBody.
            this._body = null;
            // Disposes the manager, including one that was passed to the constructor.
            _workbookManager.Dispose();
            // Waiting for pending finalizers first means objects freed by those finalizers can be
            // reclaimed by the generation 2 collection that follows.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }

        /// <summary>
        /// Splits _body into consecutive chunks of at most numeroMax items. For example, 25000
        /// receipts with the default gives chunks of 10000, 10000 and 5000.
        /// </summary>
        private List<List<ParametrosReporteNomina>> divirListaParametrosReporteNomina(int numeroMax = 10000)
        {
            // The chunks reference the same receipt objects as _body; GetRange copies references,
            // not receipts.
            var retorno = new List<List<ParametrosReporteNomina>>();
            // numeroMax must be greater than zero, since it is the step of i. An empty _body gives
            // an empty result.
            for (int i = 0; i < _body.Count(); i += numeroMax)
            {
                // The last chunk takes only what remains, so GetRange never reads past the end of
                // the list.
                int diferencia = _body.Count() - i > numeroMax ? numeroMax : _body.Count() - i;
                // Count and ToList are evaluated again on each pass. With 25000 receipts, i takes
                // the values 0, 10000 and 20000, and the last pass takes 5000.
                retorno.Add(_body.ToList().GetRange(i, diferencia));
            }
            // Chunks are in _body's current order, which is newest first once createBody has run.
            return retorno;
        }
    }
}
