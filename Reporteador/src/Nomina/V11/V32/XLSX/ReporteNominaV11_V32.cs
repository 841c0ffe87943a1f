/*
 * Builds one Excel worksheet of nómina 1.1 V3.2 payroll receipts through an IReporteadorEPPlus
 * workbook manager, with one data row per ParametrosReporteNomina item. create stores the input
 * and styles row 1. It then writes the data rows before the header row, because createBody derives
 * the concept header lists and their counts, which both creteHeaders and the per-row body methods
 * walk. Each row has 44 fixed columns, then variable blocks for percepciones, horas extras,
 * deducciones and incapacidades, plus totals and a NETO cell. The body methods pass a running
 * column index from one to the next so every row lines up with the headers. save writes the
 * workbook to a path, and Dispose releases the manager.
 */
using Aspose.Cells;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.Nomina.V11.V32.XLSX
{
    /// <summary>
    /// Each instance holds the state of one report: the input rows, the key mode, and the header
    /// lists and counts built by createBody. So create is called once per instance, before save.
    /// </summary>
    public class ReporteNominaV11_V32 : IReporteNomina, IReporter, IDisposable
    {
        #region Init

        /// <summary>
        /// The four header lists stay null until createBody fills them from the whole input. Each
        /// entry becomes one column group, in list order, both in the header row and in every data
        /// row.
        /// </summary>
        public List<PercepcionModel> PercepcionesEncabezados { set; get; }
        public List<DeduccionModel> DeduccionesEncabezados { set; get; }
        public List<IncapacidadModel> IncapacidadesEncabezados { set; get; }
        public List<HorasExtraModel> HorasExtrasEncabezados { set; get; }

        /// <summary>
        /// Every cell, style and save call goes through this manager, and Dispose disposes it even
        /// when the caller passed it to the constructor.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// These are the input rows set by create. createBody counts them, loops over them, and
        /// hands them to the grouping helpers.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;
        /// <summary>
        /// Each countMax value equals the length of its header list. It tells the body methods how
        /// many zero-filled groups to write for a receipt that lacks that section.
        /// </summary>
        private int countMaxPercepciones = 0, countMaxDeducciones = 0, countMaxIncapacidades = 0;
        /// <summary>
        /// This decides whether percepciones and deducciones are grouped, labelled and matched by
        /// Clave (CLAVE_INTERNA) or by TipoPercepcion/TipoDeduccion. The headers and the body read
        /// the same field, so they always agree.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina;
        private int countMaxHorasExtras = 0;

        /// <summary>
        /// This dark fill is used for the whole header row and for the N° cell of each data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// A null or omitted argument falls back to a new ExcelPackageManager.
        /// </summary>
        public ReporteNominaV11_V32(IReporteadorEPPlus workBookManager = null) => this._workbookManager = workBookManager != null ?
            workBookManager : new ExcelPackageManager();

        #endregion

        #region create
        /// <summary>
        /// Inicia la creacion del reporte de Nomima1.1 Version 3.2
        /// </summary>
        /// <param name="body">Parametros del reporte de nomima 1.1 de la version 3.2</param>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // Errors are logged and rethrown, so a partly written sheet is not saved.
            try
            {
                // Both values are kept in fields because createBody, creteHeaders and the body
                // methods read them there rather than receiving them as parameters.
                _body = body.ParametrosReporteNomina;
                _tipoclaveNomina = body.TipoclaveNomina;

                // init runs before any getWorksheet or cell call in this class, and it receives
                // the sheet title.
                _workbookManager.init("Nómina 1.1 V3.2");
                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte nomina 1.1 Versión 3.2");
                // Styling all of row 1 gives the header row a solid dark fill with white 12-point
                // text, including the cells past the last header.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12f;
                // The body is written before the headers because createBody fills the four concept
                // header lists that creteHeaders iterates over. If the two calls are swapped,
                // those lists are still null when the header loops run, and the resulting
                // exception is logged and rethrown by the catch below.
                createBody();
                creteHeaders();

            }
            catch (Exception ex)
            {
                // Only the message is logged. The bare throw keeps the original exception and
                // stack trace for the caller.
                Common.Loggin.LoggerService.LogError("Error en el reporte Nómina 1.1 Versión 3.2 | " + ex.Message);
                throw;
            }
            // Returning this lets a caller chain save after create.
            return this;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Creacion de los headers de reporte de nomina 1.1 Version 3.2
        /// </summary>
        private void creteHeaders()
        {
            // ramaindColumns changes only through the values returned by the header calls. So each
            // format call uses the same index as the header call right after it, and it sets that
            // column's width and alignment before the column is labelled.
            int ramaindColumns = 1;
            // The N° column is narrow (width 5), and its format includes a white font to match the
            // white-on-dark N° cells that createBody writes.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(ramaindColumns, 5, ExcelHorizontalAlignment.Left, Color.White);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 45, ExcelHorizontalAlignment.Left);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Fecha timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 20, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 45, ExcelHorizontalAlignment.Left);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 45, ExcelHorizontalAlignment.Left);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 45, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 20, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 20, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 15, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 20, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 40, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 30, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 20, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);

            // The employee block starts here. With the 23 receipt headers above, 44 fixed headers
            // come before the concept blocks, matching the 44 fixed cells each data row gets in
            // createBody. Adding, removing or reordering a header here needs the same change
            // there, or every later column shifts.
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Número Empleado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 25, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Registro Patronal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "CURP");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Tipo Régimen");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Número Seguridad Social");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Fecha Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Fecha Inicial Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Fecha Final Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Número Días Pagados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 45, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Departamento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 45, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "CLABE");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Banco");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Fecha Inicio RelLaboral");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Antiguedad");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Puesto");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Tipo Contrato");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Tipo Jornada");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Periodicidad Pago");
            // Because the format call uses the index returned by the previous header call, this
            // number format with right alignment applies to the column labelled next, Salario Base
            // CotApor, not to Periodicidad Pago.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Right);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Salario Base CotApor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Riesgo Puesto");
            // In the same way, this number format applies to the SalarioDiarioIntegrado column
            // labelled on the next line.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Right);

            // No format call follows this last fixed header, because each concept loop formats its
            // own columns before labelling them. With all lists empty, the next format call is for
            // the PERCEPCIÓNES total.
            ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "SalarioDiarioIntegrado");

            // Each percepción concept gets two columns, Gravado then Exento, in list order, and
            // bodyPercepciones writes its summed pair in the same order. The label prefix is Clave
            // for CLAVE_INTERNA and TipoPercepcion otherwise, which is the same key the body uses
            // to match items.
            foreach (var percepcion in PercepcionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, percepcion.Clave + " - " + percepcion.Concepto + " |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, percepcion.Clave + " - " + percepcion.Concepto + " | Exento");
                }
                else
                {

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, percepcion.TipoPercepcion + " - " + percepcion.Concepto + " |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, percepcion.TipoPercepcion + " - " + percepcion.Concepto + " | Exento");


                }
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Right);
            // A single totals column follows all percepción pairs. bodyPercepciones writes the
            // receipt's TotalPercepciones here for every row, or 0 when Nomina11 is null.
            ramaindColumns = _workbookManager.setCellValueHeaderBorderColor(ramaindColumns, "PERCEPCIÓNES", Color.FromArgb(33, 95, 19));

            // Each overtime type gets three columns (days, hours, amount), with no totals column
            // after them, matching the three cells per entry that bodyHorasExtras writes.
            foreach (var horasExtra in HorasExtrasEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
                ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Dias");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Center);
                ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Horas Extras");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Right);
                ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Importe Pagado");
            }

            // Deducciones use the same two-column layout and the same key choice as percepciones.
            foreach (var deduccion in DeduccionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, deduccion.Clave + " - " + deduccion.Concepto + " |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, deduccion.Clave + " - " + deduccion.Concepto + " | Exento");
                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, deduccion.TipoDeduccion + " - " + deduccion.Concepto + " |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 45, ExcelHorizontalAlignment.Right);
                    ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, deduccion.TipoDeduccion + " - " + deduccion.Concepto + " | Exento");
                }
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Right);
            // This is the totals column for deducciones. bodyDeducciones writes a value here on
            // every row, even when the receipt has no deducciones.
            ramaindColumns = _workbookManager.setCellValueHeaderBorderColor(ramaindColumns, "DEDUCCIONES", Color.FromArgb(146, 24, 13));

            // Each incapacidad type gets two columns, days then discount, with no totals column.
            foreach (var incapacidad in IncapacidadesEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Right);
                ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, " Días de Incapacidad");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 35, ExcelHorizontalAlignment.Right);
                ramaindColumns = _workbookManager.setCellValueHeader(ramaindColumns, "Descuento");

            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(ramaindColumns, 25, ExcelHorizontalAlignment.Right);
            // NETO is the last column. createBody writes TotalNomina, or 0, into it after the four
            // body methods have advanced the column index.
            ramaindColumns = _workbookManager.setCellValueHeaderBorderColor(ramaindColumns, "NETO", Color.FromArgb(0, 68, 255));
        }


        /// <summary>
        /// The header lists are built from the whole input before any row is written, so every row
        /// is laid out against the same set of concepts. Then one row is written per receipt.
        /// </summary>
        private void createBody()
        {
            // Row 1 holds the headers, so data starts at row 2. col is the running number shown in
            // the N° column and starts at 1. columnaParcial is the column index within the current
            // row.
            int row = 2, col = 1, columnaParcial = 1;

            // The grouping helpers receive the full input, so a concept gets a column when any
            // receipt has it. The percepción and deducción helpers also receive the key mode.
            PercepcionesEncabezados = ReporteNomina11Util.getListEncabezadoPercepcionGroupBy(_body, _tipoclaveNomina);
            HorasExtrasEncabezados = ReporteNomina11Util.getListEncabezadoHorasExtrasGroupBy(_body);
            DeduccionesEncabezados = ReporteNomina11Util.getListEncabezadoDeduccionGroupBy(_body, _tipoclaveNomina);
            IncapacidadesEncabezados = ReporteNomina11Util.getListEncabezadoIncapacidadesGroupBy(_body);

            // These counts drive the zero-filled groups in the body methods and must equal the
            // list lengths that creteHeaders walks.
            countMaxPercepciones = PercepcionesEncabezados.Count();
            countMaxHorasExtras = HorasExtrasEncabezados.Count();
            countMaxDeducciones = DeduccionesEncabezados.Count();
            countMaxIncapacidades = IncapacidadesEncabezados.Count();

            // cont counts rows since the last progress log, and cont1 counts all finished rows.
            // Both only feed logging.
            int cont = 0,
                cont1 = 0;
            
            int numeroEncabezado = 0;

            // The total receipt count is used only in the log messages.
            numeroEncabezado = _body.Count();
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte de nómina11 v32 total: " + numeroEncabezado.ToString());

            foreach (var parametrosReporteNomina in _body)
            { 
            
                // columnaParcial restarts at 1 for each receipt. Every write is followed by an
                // increment, so columnaParcial always holds the next free column.
                columnaParcial = 1;
                // The light blue fill is applied to the whole row first, so any cell below written
                // with its own background overrides it while the rest of the row keeps it.
                BGColor(row);

                // col is the 1-based running number, written as text in white on the header color.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, columnaParcial, col.ToString(), Color.White, RGB_COLOR_HEADER);
                columnaParcial++;
                // Each item must carry a Comprobante, and the stamp date cell also needs its
                // TimbreFiscal. Receptor, Emisor and Nomina11 are reached with ?., so when any of
                // them is null its cells receive null.
                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.UUID);
                columnaParcial++;

                // Emission and stamp dates are passed through DatetimeUtils.dateFormatMX before
                // they are written.
                _workbookManager.setCellValueBorder(row, columnaParcial, Common.src.Utilerias.DatetimeUtils.dateFormatMX(parametrosReporteNomina.Comprobante.Fecha));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, Common.src.Utilerias.DatetimeUtils.dateFormatMX(parametrosReporteNomina.Comprobante.TimbreFiscal.FechaTimbrado));
                columnaParcial++;
                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Movimiento);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Version);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Receptor?.RFC);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Receptor?.Nombre);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Emisor?.RFC);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Emisor?.Nombre);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Emisor?.RegimenFiscal);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.PacCertificador);
                columnaParcial++;

                // The Status cell and the converted TipoComprobante cell both take their
                // background from BGColorStatus of the Status, so they share one color per row.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, columnaParcial, parametrosReporteNomina.Comprobante.Status, Color.White, XColorExcelPackageUtils.BGColorStatus(parametrosReporteNomina.Comprobante.Status, true));
                columnaParcial++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, columnaParcial, CFDIUtil.convertTipoComprobante(parametrosReporteNomina.Comprobante.TipoComprobante), Color.White, XColorExcelPackageUtils.BGColorStatus(parametrosReporteNomina.Comprobante.Status, true));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Serie);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.Folio);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.LugarExpedicion);
                columnaParcial++;

                // Catalog codes such as MetodoPago, FormaPago, Moneda and UsoCFDI go through
                // CFDIUtil converters before they are written.
                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertMetodoPago(parametrosReporteNomina.Comprobante.MetodoPago));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertFormaPagoUtil(parametrosReporteNomina.Comprobante.FormaPago));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.CondicionesPago);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Comprobante.TipoCambio);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertMoneda(parametrosReporteNomina.Comprobante.Moneda));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertUsoCFDIUtil(parametrosReporteNomina.Comprobante.UsoCFDI));
                columnaParcial++;

                // The employee fields come from Nomina11. Using ?. means each cell gets null
                // instead of throwing when Nomina11 is missing, and the converters below then
                // receive null.
                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.NumeroEmpleado);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.RegistroPatronal);
                columnaParcial++;


                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.CURP);
                columnaParcial++;

                // TipoRegimen is converted with the régimen fiscal converter.
                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertRegimenFiscalUtil(parametrosReporteNomina.Nomina11?.TipoRegimen));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.NumeroSeguridadSocial);
                columnaParcial++;

                // FechaPago uses the number setter, unlike the other date cells, which are written
                // as plain values.
                _workbookManager.setCellValueBorderNumber(row, columnaParcial, parametrosReporteNomina.Nomina11?.FechaPago);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.FechaInicialPago);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.FechaFinalPago);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.NumeroDiasPagados);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.Departamento);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.Clabe);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.Banco);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.FechaInicialRelacionLaboral);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.Antiguedad);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.Puesto);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertTipoContratoUtil(parametrosReporteNomina.Nomina11?.TipoContracto));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertTipoJornadaUtil(parametrosReporteNomina.Nomina11?.TipoJornada));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertPeriodicidadPagoUtil(parametrosReporteNomina.Nomina11?.PeriodicidadPago));
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.SalarioBaseCoutaAportacion);
                columnaParcial++;

                _workbookManager.setCellValueBorder(row, columnaParcial, CFDIUtil.convertRiesgoPuestoUtil(parametrosReporteNomina.Nomina11?.RiesgoPuesto));
                columnaParcial++;

                // This is the 44th fixed cell, so columnaParcial is 45 when the concept blocks
                // start.
                _workbookManager.setCellValueBorder(row, columnaParcial, parametrosReporteNomina.Nomina11?.SalarioDiarioIntegreso);
                columnaParcial++;

                // Each body method writes from the given column and returns the next free one, and
                // their order must match the block order in creteHeaders. For example, with 3
                // percepción, 1 horas extra, 2 deducción and 1 incapacidad concepts, the blocks
                // take columns 45-51, 52-54, 55-59 and 60-61, and NETO lands in 62.
                columnaParcial = bodyPercepciones(parametrosReporteNomina.Nomina11, columnaParcial, row);
                columnaParcial = bodyHorasExtras(parametrosReporteNomina.Nomina11, columnaParcial, row);
                columnaParcial = bodyDeducciones(parametrosReporteNomina.Nomina11, columnaParcial, row);
                columnaParcial = bodyIncapacidad(parametrosReporteNomina.Nomina11, columnaParcial, row);

                // When Nomina11 is null, the body methods above and the NETO cell below are
                // written as zeros so the row keeps its column positions.
                if (parametrosReporteNomina.Nomina11 != null)
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, columnaParcial, parametrosReporteNomina.Nomina11.TotalNomina, Color.WhiteSmoke, Color.FromArgb(18, 7, 171));
                else
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, columnaParcial, 0, Color.WhiteSmoke, Color.FromArgb(18, 7, 171));
                // row and col advance together, so col always equals row minus 1.
                columnaParcial++;
                row++;
                col++;

 

               // Progress is logged when cont passes 50. The first message comes during the 52nd
               // receipt, with cont1 at 51. Later messages come every 51 receipts, because cont is
               // reset to 0 and then incremented to 1 in the same pass.
               if (cont > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("total: " + cont1.ToString() + " - " + numeroEncabezado.ToString());
               
                    cont = 0;
                }

                cont++;
                cont1++;
            }

            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte de nómina11 de la versión 3.2");

        }


        /// <summary>
        /// This method writes the percepción columns for one receipt starting at columna and
        /// returns the next free column. It writes zeros for each concept when the receipt has no
        /// percepción items.
        /// </summary>
        private int bodyPercepciones(NominaModel comprobante, int columna, int fila)
        {
            var totalColumnas = 0;
            IEnumerable<PercepcionModel> percepciones = null;
            try
            {

                // A receipt with Nomina11 gets either summed pairs or zero pairs, followed by its
                // TotalPercepciones. A null receipt gets zero pairs and a 0 total. Both cases use
                // 2 × countMaxPercepciones + 1 columns.
                if (comprobante != null)
                {

                    // When items exist, the loop walks the shared header list rather than the
                    // receipt's own items, so concepts this receipt lacks still get a pair of
                    // cells.
                    if (comprobante.Percepciones != null && comprobante.Percepciones?.Percepciones?.Count() > 0)
                    {

                        totalColumnas = comprobante.Percepciones.Percepciones.Count;
                        foreach (PercepcionModel percepcion in PercepcionesEncabezados)
                        {
                            // Items are matched by the same key the headers were grouped by. An
                            // unmatched concept gives an empty sequence, so both of its cells get
                            // 0.
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                                percepciones = comprobante.Percepciones.Percepciones.Where(cost => cost.Clave == percepcion.Clave);
                            else
                                percepciones = comprobante.Percepciones.Percepciones.Where(cost => cost.TipoPercepcion == percepcion.TipoPercepcion);

                            if (percepciones != null)
                            {
                                double importeGravado = 0;
                                double Importe = 0;

                                // Items with the same key are added together. For example,
                                // ImporteGravado 100 and 50 with ImporteExento 20 and 0 give 150
                                // in the Gravado cell and 20 in the Exento cell.
                                foreach (var per in percepciones)
                                {
                                    importeGravado += per.ImporteGravado;
                                    Importe += per.ImporteExento;
                                }

                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importeGravado, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, Importe, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;

                            }

                        }

                    }
                    else
                    {
                        // With no items, countMaxPercepciones zero pairs keep the row as wide as
                        // the header row. With zero concepts, nothing is written here.
                        if (countMaxPercepciones != 0)
                        {
                            for (int contPercepciones = 0; contPercepciones < countMaxPercepciones; contPercepciones++)
                            {

                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;
                            }

                        }
                    }

                    // The totals cell takes TotalPercepciones from the receipt, not the sum of the
                    // cells written above.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, comprobante.TotalPercepciones, Color.Black, Color.FromArgb(133, 183, 124));
                    columna++;

                }
                else
                {
                    // A null receipt gets the same zero pairs plus a 0 total, so its width still
                    // matches the headers.
                    for (int contPercepciones = 0; contPercepciones < countMaxPercepciones; contPercepciones++)
                    {
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                        columna++;
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                        columna++;
                    }
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                    columna++;
                }

            }
            catch (Exception)
            {
                throw;
            }

            return columna;
        }

        /// <summary>
        /// This method writes three cells per overtime concept starting at columna and returns the
        /// next free column. It writes zeros when HorasExtras is null or empty.
        /// </summary>
        private int bodyHorasExtras(NominaModel comprobante, int columna, int fila)
        {
            var totalColumnas = 0;
            var importePagado = 0.0;
            var horaExtra = "";
            var dias = "";
            IEnumerable<HorasExtraModel> horasExtra1 = null;
            try
            {

                // Nothing is written only when the receipt has no HorasExtras list and there are
                // no overtime headers. Otherwise the block is 3 × countMaxHorasExtras cells wide.
                if (comprobante?.HorasExtras != null || countMaxHorasExtras != 0)
                {

                    if (comprobante?.HorasExtras?.Count > 0)
                    {

                        totalColumnas = comprobante.HorasExtras.Count;
                        // As with percepciones, the loop walks the shared header list, so each
                        // overtime type gets its three cells whether or not this receipt has it.
                        foreach (HorasExtraModel horasExtra in HorasExtrasEncabezados)
                        {
                            importePagado = 0;
                            horaExtra = "";
                            dias = "";
                            // Items are matched by TipoHoras only. The key-mode switch does not
                            // apply here.
                            horasExtra1 = comprobante.HorasExtras.Where(cost => cost.TipoHoras == horasExtra.TipoHoras);

                            if (horasExtra1 != null)
                            {

                                // ImportePagado is added up, while dias and horaExtra keep the
                                // values of the last matching item. For example, two matches with
                                // ImportePagado 100 and 50 give 150 plus the second item's Dias
                                // and HoraExtra. No match leaves empty strings and 0.
                                foreach (var h in horasExtra1)
                                {
                                    importePagado += h.ImportePagado;
                                    horaExtra = h.HoraExtra;
                                    dias = h.Dias;
                                   }

                                // dias and horaExtra are strings but are written through the
                                // number-format setter.
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, dias, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, horaExtra, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importePagado, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;


                            }

                        }
                    }
                    else
                    {
                        // Zero triples keep the row aligned with the header row when this receipt
                        // has no overtime.
                        if (countMaxHorasExtras != 0)
                        {
                            for (int contPercepciones = 0; contPercepciones < countMaxHorasExtras; contPercepciones++)
                            {

                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return columna;
        }

        /// <summary>
        /// Writes one pair per deducción header plus the DEDUCCIONES total, starting at columna,
        /// and returns the next free column. It uses the same key choice and zero fill as
        /// bodyPercepciones.
        /// </summary>
        private int bodyDeducciones(NominaModel comprobante, int columna, int fila)
        {
            var totalColumnas = 0;
            IEnumerable<DeduccionModel> deducciones = null;
            try
            {
                // The pair block is skipped only when the receipt has no Deducciones object and
                // there are no deducción headers, in which case there are no pair columns to fill.
                if (comprobante?.Deducciones != null || countMaxDeducciones != 0)
                {

                    // This checks the inner list, so a Deducciones object whose list is null or
                    // empty falls to the zero-filled branch.
                    if (comprobante?.Deducciones?.Deducciones?.Count > 0)
                    {

                        totalColumnas = comprobante.Deducciones.Deducciones.Count;
                        foreach (DeduccionModel deducion in DeduccionesEncabezados)
                        {

                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                                deducciones = comprobante.Deducciones.Deducciones.Where(cost => cost.Clave == deducion.Clave);
                            else
                                deducciones = comprobante.Deducciones.Deducciones.Where(cost => cost.TipoDeduccion == deducion.TipoDeduccion);

                            if (deducciones != null)
                            {

                                double importeGravado = 0;
                                double Importe = 0;

                                // Gravado and exento amounts are summed per key, as in
                                // bodyPercepciones.
                                foreach (var dedu in deducciones)
                                {
                                    importeGravado += dedu.ImporteGravado;
                                    Importe += dedu.ImporteExento;
                                }

                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importeGravado, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, Importe, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;

                            }

                        }
                    }
                    else
                    {
                        if (countMaxDeducciones != 0)
                        {

                            for (int contDeducciones = 0; contDeducciones < countMaxDeducciones; contDeducciones++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;
                            }

                        }
                    }

                }

                // The totals cell is written outside the block condition, so every row gets one,
                // matching the DEDUCCIONES header that creteHeaders always adds.
                if (comprobante != null)
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, comprobante.TotalDeducciones, Color.Black, Color.FromArgb(238, 199, 197));
                else
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(238, 199, 197));
                columna++;
            }
            catch (Exception)
            {
                throw;
            }
            return columna;
        }

        /// <summary>
        /// Writes two cells per incapacidad header, days then summed Descuento, starting at
        /// columna, and returns the next free column. There is no totals cell.
        /// </summary>
        private int bodyIncapacidad(NominaModel comprobante, int columna, int fila)
        {
            var totalColumnas = 0;
            IEnumerable<IncapacidadModel> incapacidades = null;
            try
            {
                if (comprobante?.Incapacidades != null || countMaxIncapacidades != 0)
                {
                    if (comprobante?.Incapacidades?.Count > 0)
                    {

                        totalColumnas = comprobante.Incapacidades.Count;
                        foreach (IncapacidadModel incapacidad in IncapacidadesEncabezados)
                        {
                            double importeGravado = 0;
                            int DiasIncapacidad = 0;
                            // Items are matched by TipoIncapacidad, and each match's Descuento is
                            // added into importeGravado.
                            incapacidades = comprobante.Incapacidades.Where(cost => cost.TipoIncapacidad == incapacidad.TipoIncapacidad);

                            if (incapacidades != null)
                            {
                                foreach (var dedu in incapacidades)
                                {
                                    importeGravado += dedu.Descuento;
                                    // Days are not summed. Each DiasIncapacidad that
                                    // Convert.ToInt32 accepts replaces the running value, and one
                                    // that throws is ignored, leaving the previous value. For
                                    // example, matches with 3 and 5 end at 5.
                                    if (dedu.DiasIncapacidad != null)
                                    {
                                        if (dedu.DiasIncapacidad.Any())
                                        {
                                            try
                                            {
                                                DiasIncapacidad = Convert.ToInt32(dedu.DiasIncapacidad);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }

                                    }
                                }


                                // The days cell comes first, then the discount sum, matching the
                                // header order in creteHeaders.
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, DiasIncapacidad, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, importeGravado, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                            }

                        }
                    }
                    else
                    {
                        // Zero pairs keep the row aligned when this receipt has no incapacidades.
                        if (countMaxIncapacidades != 0)
                        {

                            for (int contDeducciones = 0; contDeducciones < countMaxIncapacidades; contDeducciones++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return columna;
        }

        /// <summary>
        /// The fill is set on the whole worksheet row, not just the written cells, so it also
        /// extends past the NETO column.
        /// </summary>
        private void BGColor(int row)
        {
            var BGcolor = Color.FromArgb(192, 211, 255);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BGcolor);
        }

        #endregion

        #region destroy
           /// <summary>
           /// Limpiar objectos
           /// </summary>
        public void Dispose()
        {
            // Dispose expects create to have run, because _body is assigned only there. It
            // disposes the workbook manager even when the caller supplied it, so that manager
            // cannot be used afterwards.
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            // This waits for pending finalizers and then requests a collection up to generation 2.
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect(2);
        }

        #endregion

        #region save
          /// <summary>
          /// Guardar el reporte
          /// </summary>
        public IReporter save(string path)
        {

            // Save errors are logged and rethrown, so the caller learns that the file was not
            // written.
            try
            {
                // Success is logged only after the manager's save returns. save comes after
                // create, which builds the sheet content.
                _workbookManager.save(path);
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en generar el reporte de Nómina 1.1 3.2 | " + ex.Message);
                throw;
            }
            return this;
        }

        #endregion
    }
}
