/*
 * Builds an Excel worksheet of payroll receipts under the 1.2 payroll complement, with one row per
 * receipt. Each row has 53 fixed columns, starting with a running number, then perception,
 * other-payment, deduction and disability sections, then a net total. create copies the receipts
 * and header lists from the builder, styles row 1, and runs createBody before creteHeaders. That
 * order matters because createBody fills any empty header list from the receipts, and those lists
 * decide which section columns exist. createBody writes rows from row 2 and passes a running
 * column index through one writer per section, each of which pads a receipt lacking that section
 * so its values stay under their headers.
 */
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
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
    /// Holds the report state that create sets up, namely the receipts, header lists, clave mode
    /// and per-section counts. createBody, creteHeaders and the section writers all read that
    /// state, so one instance builds one report. save writes whatever create put into the workbook
    /// manager, so create comes first, and Dispose comes last.
    /// </summary>
    public class ReporteNominaV12_Todas : IReporteNomina
    {
        /// <summary>
        /// Every cell value, column width and style goes through this manager. The constructor
        /// falls back to an ExcelPackageManager when none is passed, and Dispose disposes it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Receipts to report. createBody replaces this with a list sorted by Comprobante.Fecha,
        /// newest first, and Dispose sets it to null.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;
        private List<ParametrosReporteNomina> _bodyDivido;

        /// <summary>
        /// Number of header concepts per section, captured in createBody after the header lists are
        /// resolved. The section writers use these counts to know how many filler cells a receipt
        /// without that section needs. For perceptions, each counted header stands for two cells:
        /// taxed and exempt.
        /// </summary>
        private int countMaxPercepciones;
        private int countMaxOtrosPagos;
        private int countMaxDeducciones;
        private int countMaxCompensacion;
        private int countMaxIncapacidades;

        /// <summary>
        /// Chooses how perceptions and deductions are labelled and matched. With CLAVE_INTERNA they
        /// match by exact Clave; otherwise they match by a TipoPercepcion or TipoDeduccion prefix.
        /// Other payments and disabilities always match by type prefix, whatever this value is.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina;

        private int globalTotal;

        /// <summary>
        /// Header concepts for the perception section. create copies them from the builder, and
        /// createBody replaces the list with one derived from the receipts when it arrives empty.
        /// Its order sets the column order of both the titles and the cells.
        /// </summary>
        public List<PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<string> PercepcionesEncabezadosString { get; set; }

        /// <summary>
        /// Header concepts for the deduction, other-payment and disability sections, handled like
        /// PercepcionesEncabezados. They come from the builder, are derived from the receipts in
        /// createBody when empty, and are walked in the same order by creteHeaders and by the
        /// section writers.
        /// </summary>
        public List<DeduccionModel> DeduccionesEncabezados { get; set; }
        public List<OtroPagoModel> OtrosPagosEncabezados { get; set; }
        public List<IncapacidadModel> IncapacidadesEncabezados { get; set; }

        /// <summary>
        /// Dark fill of the header row. It is also the background of the running-number cell that
        /// createBody writes in each data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        private bool _isCompensasionSaldoFavor = false;
        private bool _isSubsidio = false;

        /// <summary>
        /// Takes an optional workbook manager; passing null or nothing makes the report create its
        /// own ExcelPackageManager.
        /// </summary>
        public ReporteNominaV12_Todas(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }
        /// <summary>
        /// Fills the worksheet and returns this report so the caller can chain save. Any exception
        /// is logged here and rethrown, so the caller never gets a partly written sheet back.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // The builder's receipts and header lists are stored on the instance before any
                // writing, because createBody, creteHeaders and the section writers read them from
                // fields.
                _body = body.ParametrosReporteNomina;
                globalTotal = _body.Count();

                PercepcionesEncabezados = body.PercepcionesEncabezados12;
                PercepcionesEncabezadosString = body.PercepcionesEncabezados12String;
                DeduccionesEncabezados = body.DeduccionesEncabezados12;
                OtrosPagosEncabezados = body.OtrosPagosEncabezados12;
                IncapacidadesEncabezados = body.IncapacidadesEncabezados12;
                _tipoclaveNomina = body.TipoclaveNomina;

                // init runs before any worksheet access in this class; the row 1 styling below and
                // all later cell writes come after it.
                _workbookManager.init("Nómina 1.2 Todas");

                Common.Loggin.LoggerService.LogInfo("Iniciando el reporte nomina 1.2 de todas las versiones", TipoLog.LOG_INFO, null);

                // Row 1 gets a solid dark fill and a white 12-point font. It holds the column
                // titles that creteHeaders writes after the body.
                _workbookManager.getWorksheet()
                    .Row(1)
                    .Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                _workbookManager.getWorksheet()
                    .Row(1)
                    .Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet()
                    .Row(1)
                    .Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet()
                    .Row(1)
                    .Style.Font.Size = 12;

                // The order matters. createBody may replace empty header lists with lists derived
                // from the receipts and sets the countMax values, and creteHeaders then titles
                // exactly those columns. Running creteHeaders first would write titles from the
                // builder's lists, possibly empty, while the rows used the derived ones, leaving
                // values under the wrong titles.
                createBody();
                creteHeaders();

            }
            catch (Exception e)
            {
                // The exception text is logged, then the bare throw rethrows the same exception
                // with its original stack trace.
                Common.Loggin.LoggerService.LogError("Error en el reporte Nómina 1.2 Versión 3.3 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }

            return this;
        }

        /// <summary>
        /// Writes row 1. The first 53 titles cover fixed columns 1 to 53, matching the 53 fixed
        /// cells createBody writes per row. Then come the section columns, sized by the same header
        /// lists the section writers walk. Each pair of calls formats the column at the current
        /// index; setCellValueHeader then writes the title there, and its return value becomes the
        /// index for the next title.
        /// </summary>
        private void creteHeaders()
        {
            var column = 1;

            // Column 1 holds the running number. Besides width and alignment, it gets a white
            // font, matching the white text createBody writes on the dark number cells.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(column, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            column = _workbookManager.setCellValueHeader(column, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Fecha Timbrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Versión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left);
            column = _workbookManager.setCellValueHeader(column, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Régimen Fiscal");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "PACCertificador");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Tipo de Comprobante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 15, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Serie");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Folio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Lugar Expedición");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 40, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Método de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Forma de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 30, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Condiciones de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Tipo de Cambio");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 20, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Moneda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Uso CFDI");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Tipo Nómina");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Fecha de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Fecha Inicial de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Fecha Final de Pago");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Número de Días Pagados");

            // The three total columns use the variant that also applies a number format,
            // right-aligned, as do the two salary columns and every section column below.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "Total de Percepciones");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "Total de Deducciones");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "Total de Otros Pagos");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            // From here, the titles name fields of the payroll complement's emitter and then its
            // receiver. createBody gives each of these two groups its own background colour in the
            // data rows.
            column = _workbookManager.setCellValueHeader(column, "Origen Recurso (Emisor EntidadSNCF)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Curp (Emisor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Registro Patronal (Emisor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "RFC Patron Origen (Emisor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Curp (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "NumSeguridadSocial (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "FechaInicioRelLaboral (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Antigüedad (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "TipoContrato (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Sindicalizado (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "TipoJornada (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "TipoRegimen (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "NumEmpleado (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Departamento (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Puesto (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "RiesgoPuesto (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "PeriodicidadPago (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "Banco (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "CuentaBancaria (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "SalarioBaseCotApor (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeader(column, "SalarioDiarioIntegrado (Receptor Nom)");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
            column = _workbookManager.setCellValueHeader(column, "ClaveEntFed (Receptor Nom)");

            // Adds two columns per perception header, taxed then exempt, in list order, matching
            // the two cells bodyPercepciones writes per header. Under CLAVE_INTERNA the title
            // starts with Clave; otherwise it starts with TipoPercepcion, the same field
            // bodyPercepciones matches on. Example: with two headers, columns 54 to 57 hold the
            // pairs and column 58 holds the section total.
            foreach (var percepcion in PercepcionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    column = _workbookManager.setCellValueHeader(column, $"{percepcion.Clave} - {percepcion.Concepto} |  Gravado");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    column = _workbookManager.setCellValueHeader(column, $"{percepcion.Clave} - {percepcion.Concepto} | Exento");

                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    column = _workbookManager.setCellValueHeader(column, $"{percepcion.TipoPercepcion} - {percepcion.Concepto} |  Gravado");

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    column = _workbookManager.setCellValueHeader(column, $"{percepcion.TipoPercepcion} - {percepcion.Concepto} | Exento");
                }
            }

            // The section total column is written even when there are no perception headers, with
            // a coloured border title. bodyPercepciones writes TotalPercepciones beneath it for
            // every receipt.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeaderBorderColor(column, "PERCEPCIÓNES", Color.FromArgb(33, 95, 19));

            // Adds one column per other-payment header, titled by TipoOtroPago, the field
            // bodyOtrosPagos matches by prefix.
            foreach (var otros in OtrosPagosEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                column = _workbookManager.setCellValueHeader(column, $"{otros.TipoOtroPago} - {otros.Concepto}");
            }
            // The four extra columns (subsidy, favourable balance, year, remaining balance) exist
            // only when there is at least one other-payment header. bodyOtrosPagos writes the same
            // four cells for a receipt with items. For a receipt without items, it writes them
            // only when countMaxOtrosPagos is above zero.
            if (OtrosPagosEncabezados.Count() > 0)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                column = _workbookManager.setCellValueHeader(column, $"OTROS PAGOS -  Subsidio Causado ");

                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                column = _workbookManager.setCellValueHeader(column, $"OTROS PAGOS -  Saldo Favor ");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 22, OfficeOpenXml.Style.ExcelHorizontalAlignment.Center);
                column = _workbookManager.setCellValueHeader(column, $"OTROS PAGOS -  Año ");
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                column = _workbookManager.setCellValueHeader(column, $"OTROS PAGOS -  Remanente Saldo Favor ");


            }
            // The other-payments total column is present whether or not there are headers, and
            // sits above TotalOtrosPagos in each row.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeaderBorderColor(column, "OTROS PAGOS", Color.FromArgb(33, 95, 19));

            // Adds one column per deduction header, titled by Clave under CLAVE_INTERNA or by
            // TipoDeduccion otherwise, mirroring the match bodyDeducciones applies. The
            // DEDUCCIONES total column follows.
            foreach (var deducion in DeduccionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    column = _workbookManager.setCellValueHeader(column, $"{deducion.Clave} - {deducion.Concepto}");
                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                    column = _workbookManager.setCellValueHeader(column, $"{deducion.TipoDeduccion} - {deducion.Concepto}");
                }

            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeaderBorderColor(column, "DEDUCCIONES", Color.FromArgb(146, 24, 13));


            // Disability titles combine TipoIncapacidad and DiasIncapacidad, but bodyIncapacidad
            // matches only on the TipoIncapacidad prefix. Two headers with the same type therefore
            // receive the same summed amount.
            foreach (var incapacidad in IncapacidadesEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 45, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
                column = _workbookManager.setCellValueHeader(column, $"{incapacidad.TipoIncapacidad} -  Días de Incapacidad:  {incapacidad.DiasIncapacidad}");

            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 35, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeaderBorderColor(column, "INCAPACIDADES", Color.FromArgb(146, 24, 13));

            // The last column, NETO, sits above the TotalNomina cell that createBody writes after
            // the disability section.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(column, 25, OfficeOpenXml.Style.ExcelHorizontalAlignment.Right);
            column = _workbookManager.setCellValueHeaderBorderColor(column, "NETO", Color.FromArgb(0, 68, 255));
        }

        /// <summary>
        /// Writes one row per receipt and fixes the variable columns. It sorts the receipts,
        /// derives any empty header list from them and records the per-section counts. For each
        /// receipt it then writes 53 fixed cells and hands the column index to bodyPercepciones,
        /// bodyOtrosPagos, bodyDeducciones and bodyIncapacidad in that order, each returning the
        /// next free column. A receipt with a null Comprobante or Nomina12 throws, because several
        /// reads below use no null-conditional access.
        /// </summary>
        private void createBody()
        {
            // Row 1 is the header row, so data starts at row 2. column is reset to 1 for each
            // receipt.
            var row = 2;
            var column = 1;
            // Running number shown in column 1: after the sort below, the newest receipt gets 1,
            // the next gets 2, and so on.
            var noColumn = 1;
            // counter drives periodic progress logging, and globalCounter counts rows already
            // written; both start at zero.
            var counter = 0;
            var globalCounter = 0;

            var total = 0;
            total = _body.Count();
            Common.Loggin.LoggerService.LogInfo("Se iniciará  la escritura en el reporte nómina 12 de todas las versiones total: " + total.ToString(), TipoLog.LOG_INFO);

            // Sorts newest first by Comprobante.Fecha. ToList materialises the sorted order once,
            // so the header derivations and the loop below all see the same list without sorting
            // again.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();

            // An empty header list from the builder is derived from all receipts by
            // ReporteNomina12Util, with the clave mode passed for perceptions and deductions. A
            // non-empty list is kept as given, so items matching none of its headers get no column
            // of their own. A null list throws in Count.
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

            // The counts are taken after the derivations, so the padding in the section writers
            // uses the final header sizes.
            countMaxPercepciones = PercepcionesEncabezados.Count();
            countMaxOtrosPagos = OtrosPagosEncabezados.Count();
            countMaxDeducciones = DeduccionesEncabezados.Count();
            countMaxIncapacidades = IncapacidadesEncabezados.Count();
            countMaxCompensacion = IncapacidadesEncabezados.Count();

            foreach (ParametrosReporteNomina collection in _body)
            {

                column = 1;
                // Gives the whole row the light fill before its cells are written.
                BGColor(row);

                // Writes the running number in white on the header colour.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, noColumn.ToString(), Color.White, RGB_COLOR_HEADER);
                column++;

                // Comprobante is read directly here and in the next two cells, so each receipt
                // needs a Comprobante and a TimbreFiscal. Later cells use null-conditional access
                // and pass null to the manager for missing parts.
                _workbookManager.setCellValueBorder(row, column, collection.Comprobante.UUID);
                column++;

                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMXNullToDateTime(collection.Comprobante.Fecha));
                column++;

                _workbookManager.setCellValueBorder(row, column, DatetimeUtils.dateFormatMX(collection.Comprobante.TimbreFiscal.FechaTimbrado));
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Movimiento);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Version);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Receptor?.RFC);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Receptor?.Nombre);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Emisor?.RFC);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Emisor?.Nombre);
                column++;

                // Coded values such as regimen, payment method, payment form, currency and CFDI
                // use go through CFDIUtil converters before being written.
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertRegimenFiscalUtil(collection.Comprobante.Emisor?.RegimenFiscal));
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante?.PacCertificador);
                column++;

                // The status cell and the receipt-type cell share a background chosen by
                // XColorExcelPackageUtils.BGColorStatus from the status, so both cells change
                // colour together.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Comprobante?.Status, Color.White, XColorExcelPackageUtils.BGColorStatus(collection.Comprobante.Status, true));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertTipoComprobante(collection.Comprobante.TipoComprobante), Color.White, XColorExcelPackageUtils.BGColorStatus(collection.Comprobante.Status, true));
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Serie);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.Folio);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante.LugarExpedicion);
                column++;

                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMetodoPago(collection?.Comprobante?.MetodoPago));
                column++;

                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertFormaPagoUtil(collection?.Comprobante?.FormaPago));
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante?.CondicionesPago);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection?.Comprobante?.TipoCambio);
                column++;

                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertMoneda(collection?.Comprobante?.Moneda));
                column++;

                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertUsoCFDIUtil(collection?.Comprobante?.UsoCFDI));
                column++;

                // From here the payroll complement fields begin. Up to the last fixed column they
                // use Nomina12?., so a missing part passes null for that cell instead of throwing.
                _workbookManager.setCellValueBorder(row, column, CFDIUtil.convertTipoNomina(collection.Nomina12?.TipoNomina));
                column++;

                _workbookManager.setCellValueBorder(row, column, collection.Nomina12?.FechaPago);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection.Nomina12?.FechaInicialPago);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection.Nomina12?.FechaFinalPago);
                column++;

                _workbookManager.setCellValueBorder(row, column, collection.Nomina12?.NumeroDiasPagados);
                column++;

                _workbookManager.setCellValueBorderNumber(row, column, collection.Nomina12?.TotalPercepciones);
                column++;

                _workbookManager.setCellValueBorderNumber(row, column, collection.Nomina12?.TotalDeducciones);
                column++;

                _workbookManager.setCellValueBorderNumber(row, column, collection.Nomina12?.TotalOtrosPagos);
                column++;

                // Emitter fields of the complement share one background, and receiver fields, from
                // the CURP cell on, share another.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Emisor?.EntidadSNCFModel?.OrigenRecurso, Color.Black, Color.FromArgb(250, 247, 196));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Emisor?.Curp, Color.Black, Color.FromArgb(250, 247, 196));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Emisor?.RegistroPatronal, Color.Black, Color.FromArgb(250, 247, 196));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Emisor?.RFCPatronOrigen, Color.Black, Color.FromArgb(250, 247, 196));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.CURP, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.NumeroSeguridadSocial, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.FechaInicioRelacionLaboral, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.Antiguedad, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertTipoContratoUtil(collection.Nomina12?.Receptor?.TipoContracto), Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.Sindicalizado, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertTipoJornadaUtil(collection.Nomina12?.Receptor?.TipoJornada), Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertTipoRegimenUtil(collection.Nomina12?.Receptor?.TipoRegimen), Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.NumeroEmpleado, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.Departamento, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.Puesto, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertRiesgoPuestoUtil(collection.Nomina12?.Receptor?.RiesgoPuesto), Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, CFDIUtil.convertPeriodicidadPagoUtil(collection.Nomina12?.Receptor?.PeriodicidadPago), Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.Banco, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.CuentaBancario, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.SalarioBaseCoutaAportacion, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.SalarioDiarioIntegrado, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                // ClaveEntidadFederativa fills fixed column 53. The increment leaves column at 54,
                // where the perception section starts.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, column, collection.Nomina12?.Receptor?.ClaveEntidadFederativa, Color.Black, Color.FromArgb(228, 213, 255));
                column++;

                // Each section writer receives the next free column and returns the column after
                // its last cell, so the sections follow each other without gaps. Nomina12 is read
                // without null-conditional access here, so this line throws for a receipt whose
                // Nomina12 is null.
                column = bodyPercepciones(collection.Nomina12.Percepciones, column, row, collection.Nomina12.TotalPercepciones);

                // Besides the items and the total, other payments need the receipt UUID.
                // bodyOtrosPagos uses it to pick this receipt's subsidy and balance-compensation
                // entries from the two lists carried by the complement.
                column = bodyOtrosPagos(collection.Nomina12.OtrosPagos, column, row, collection.Nomina12.TotalOtrosPagos, collection.Comprobante.UUID, collection.Nomina12.SubsidioAlEmpleoModel, collection.Nomina12.CompensacionSaldosFavorModel);

                column = bodyDeducciones(collection.Nomina12.Deducciones, column, row, collection.Nomina12.TotalDeducciones);

                column = bodyIncapacidad(collection.Nomina12.Incapacidades, column, row, collection.Nomina12.TotalIncapacidades);

                // Writes the receipt's net total under the NETO header, white on blue with number
                // format.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(row, column, collection.Nomina12.TotalNomina, Color.White, Color.FromArgb(18, 7, 171));
                column++;




                // The next receipt goes on the next row with the next running number.
                row++;
                noColumn++;


                // Progress is logged once counter passes 50. counter starts at 0 and is
                // incremented after this check, so the first log fires on the 52nd receipt with
                // globalCounter at 51. The counter then resets to 0, is incremented to 1, and the
                // next log comes at globalCounter 102, so one log follows every 51 receipts.
                if (counter > 50)
                {
                    Common.Loggin.LoggerService.LogInfo("Generando el reporte nómina 12 de todas las versiones: " + globalCounter.ToString() + " - " + total.ToString(), TipoLog.LOG_INFO);
                    counter = 0;
                }

                // Once the row is written, clears both references on the caller's receipt object,
                // so after create the builder's receipts no longer carry Comprobante or Nomina12.
                // Nothing later in this class reads them, and the models become collectable if
                // nothing else holds them.
                collection.Nomina12 = null;
                collection.Comprobante = null;

                counter++;
                globalCounter++;
            }

            Common.Loggin.LoggerService.LogInfo("Se termino de generar el reporte de nómina 12 de todas las versiones", TipoLog.LOG_INFO);
        }
        /// <summary>
        /// Applies a solid light fill to one whole worksheet row; createBody calls it for each data
        /// row before writing cells.
        /// </summary>
        private void BGColor(int row)
        {

            System.Drawing.Color col = System.Drawing.Color.FromArgb(192, 211, 255);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(col);
        }
        /// <summary>
        /// Writes the perception section of one row: taxed and exempt amounts per header concept,
        /// then the perception total. Returns the next free column. A null per is written like a
        /// receipt without perceptions. If PercepcionesReporte is null, ToList throws. The exception
        /// is rethrown here and logged and rethrown by create.
        /// </summary>
        private int bodyPercepciones(PercepcionesModel per, int columna, int fila, double TotalPercepciones)
        {
            int count = 0;
            PercepcionReporteModel? itemPercepcion = null;
            try
            {
                // AsParallel().ToList() copies the items into a list whose order may differ from
                // the source. Order does not matter here, because the cells below only hold sums.
                var List = per?.PercepcionesReporte
                    .AsParallel()
                    .ToList() ?? new List<PercepcionReporteModel>();

                if (List != null)
                {
                    int? PercepcionesReporte = List?.Count();
                    if (List != null)
                    {
                        // A receipt with perceptions gets one taxed and one exempt cell for every
                        // header, even for headers it has no items for. A receipt without any gets
                        // the same number of zero cells in the else branch.
                        if (PercepcionesReporte > 0)
                        {
                            count = (int)PercepcionesReporte;
                            foreach (PercepcionReporteModel perecepcion in PercepcionesEncabezados)
                            {
                                // Chooses exact matching on Clave, where an item with a null Clave
                                // throws in Equals, or the prefix match of the else branch.
                                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                                {
                                    // Every item whose Clave equals the header's Clave is
                                    // summed together. GroupBy on a constant
                                    // turns all matches into one group, and no matches means no
                                    // group at all, which leaves the cell values at zero. Example:
                                    // items with taxed amounts 100 and 50 under the same key give
                                    // 150 in the taxed cell.
                                    var itemPercepciones = List
                                    .Where(cost => cost.Clave.Equals(perecepcion.Clave))
                                    .GroupBy(cost => 1)
                                    .Select(g => new PercepcionReporteModel
                                    {
                                        ImporteExento = g.Sum(x => x.ImporteExento),
                                        ImporteGravado = g.Sum(x => x.ImporteGravado),
                                    });
                                    // Count runs the deferred query once to see whether any item
                                    // matched, and FirstOrDefault runs it again to take the single
                                    // summed group.
                                    if (itemPercepciones.Count() != 0)
                                    {
                                        itemPercepcion = itemPercepciones.FirstOrDefault();
                                        itemPercepciones = null;
                                    }
                                }
                                else
                                {
                                    // Outside CLAVE_INTERNA the match is a prefix test on
                                    // TipoPercepcion, so a header value "AB" also takes items
                                    // whose TipoPercepcion is "ABC". An item with a null
                                    // TipoPercepcion throws in StartsWith.
                                    var itemPercepciones = List
                                    .Where(cost => cost.TipoPercepcion.StartsWith(perecepcion.TipoPercepcion))
                                    .GroupBy(cost => 1)
                                    .Select(g => new PercepcionReporteModel
                                    {
                                        ImporteExento = g.Sum(x => x.ImporteExento),
                                        ImporteGravado = g.Sum(x => x.ImporteGravado),
                                    });

                                    if (itemPercepciones.Count() != 0)
                                    {
                                        itemPercepcion = itemPercepciones.FirstOrDefault();
                                        itemPercepciones = null;
                                    }
                                }

                                // Both cells keep zero for a header with no matching item;
                                // otherwise they take the summed group's amounts.
                                double? ImporteGravado = 0;
                                double? ImporteExento = 0;
                                if (itemPercepcion != null)
                                {
                                    ImporteExento = itemPercepcion?.ImporteExento;
                                    ImporteGravado = itemPercepcion?.ImporteGravado;
                                }

                                // Writes taxed first, then exempt, matching the title order of the
                                // pair creteHeaders wrote.
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, ImporteGravado, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, ImporteExento, Color.Black, Color.FromArgb(133, 183, 124));
                                columna++;
                                // Reset so a header with no match does not reuse the previous
                                // header's sums. itemPercepcion is declared outside the loop and
                                // is only assigned when a match exists.
                                itemPercepcion = null;
                            }
                        }
                        else
                        {
                            // Padding keeps the row aligned with two zero cells per header.
                            // Example: with countMaxPercepciones at 3 it writes six zeros, and the
                            // total then lands in the same column as for a receipt with
                            // perceptions.
                            if (countMaxPercepciones != 0)
                            {
                                for (int i = 0; i < countMaxPercepciones; i++)
                                {
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                    columna++;
                                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(133, 183, 124));
                                    columna++;
                                }

                            }
                        }
                    }
                    // The section total is the passed TotalPercepciones rather than a sum of the
                    // cells above, so the two can differ when some items match no header.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalPercepciones, Color.Black, Color.FromArgb(133, 183, 124));
                    columna++;
                    List = null;
                    per = null;
                }

            }
            catch (Exception)
            {

                throw;
            }
            return columna;
        }

        /// <summary>
        /// Writes the other-payments section of one row. It writes one cell per header concept.
        /// Then, when there are concepts, it adds subsidy, favourable balance, year and remaining
        /// balance. Last comes the other-payments total. Returns the next free column. When
        /// OtrosPagos is null it is treated as an empty list, so the row keeps the same cells.
        /// </summary>
        private int bodyOtrosPagos(IEnumerable<OtroPagoModel> OtrosPagos, int columna, int fila, double TotalOtrosPagos, string uuid = null, IEnumerable<SubsidioAlEmpleoModel> subsidioAlEmpleoModels = null, IEnumerable<CompensacionSaldosFavorModel> compensacionSaldosFavorModels = null)
        {
            int count = 0;
            OtroPagoModel itemOtros = null;
            IEnumerable<OtroPagoModel> listaOtrosPagos = new List<OtroPagoModel>();

            SubsidioAlEmpleoModel itemSubsidioAlEmpleoModel = null;
            CompensacionSaldosFavorModel itemCompensacion = null;
            // A null OtrosPagos leaves listaOtrosPagos as the empty list from its declaration,
            // which sends the receipt to the padding branch.
            if (OtrosPagos != null)
            {
                listaOtrosPagos = OtrosPagos
                    .AsParallel()
                    .ToList();

            }

            try
            {
                if (listaOtrosPagos != null)
                {
                    int? OtrosPagosReporte = listaOtrosPagos?.Count();
                    if (OtrosPagosReporte > 0)
                    {
                        count = (int)OtrosPagosReporte;
                        // Writes one cell per header in header order. Matching here is always a
                        // TipoOtroPago prefix test, whatever _tipoclaveNomina says.
                        foreach (OtroPagoModel otros in OtrosPagosEncabezados)
                        {
                            // Sums Importe over every item whose TipoOtroPago starts with the
                            // header's value. FirstOrDefault gives null when nothing matched,
                            // which leaves Importe at 0. Example: items of 200 and 30 matching one
                            // header give 230.
                            itemOtros = listaOtrosPagos
                                .Where(cost => cost.TipoOtroPago.StartsWith(otros.TipoOtroPago))
                                .GroupBy(cost => 1)
                                .Select(g => new OtroPagoModel
                                {
                                    Importe = g.Sum(x => x.Importe)
                                }).FirstOrDefault();

                            double Importe = 0;

                            if (itemOtros != null)
                            {
                                Importe = itemOtros.Importe;
                            }

                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, Importe, Color.Black, Color.FromArgb(111, 197, 111));
                            columna++;
                            itemOtros = null;
                        }
                        // SubsidioCausado is the sum over every entry of subsidioAlEmpleoModels
                        // whose UUID equals this receipt's UUID. Entries of 10 and 5 give 15, and
                        // no entry gives 0. Both optional lists must be non-null on this path,
                        // because Where throws ArgumentNullException on null.
                        double SubsidioCausado = 0;
                        var ItemSubsidioAlEmpleoN = subsidioAlEmpleoModels.Where(cost => cost.UUID == uuid)
                                .GroupBy(cost => 1)
                                .Select(g => new SubsidioAlEmpleoModel
                                {
                                    SubsidioCausado = g.Sum(x => x.SubsidioCausado),

                                });
                        if (ItemSubsidioAlEmpleoN != null) itemSubsidioAlEmpleoModel = ItemSubsidioAlEmpleoN.FirstOrDefault();
                        if (itemSubsidioAlEmpleoModel != null)
                        {
                            SubsidioCausado = itemSubsidioAlEmpleoModel.SubsidioCausado;
                        }


                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, SubsidioCausado, Color.Black, Color.FromArgb(111, 197, 111));
                        columna++;
                        // Balance compensation is not summed. The first entry with this receipt's
                        // UUID supplies SaldoFavor, Ano and RemanenteSaldoFavor; with no such
                        // entry, the three cells receive null.
                        var ItemCompensacionSaldosFavor = compensacionSaldosFavorModels.Where(cost => cost.UUID == uuid);
                        if (ItemCompensacionSaldosFavor != null) itemCompensacion = ItemCompensacionSaldosFavor.FirstOrDefault();

                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, itemCompensacion?.SaldoFavor, Color.Black, Color.FromArgb(111, 197, 111));
                        columna++;
                        // Ano goes through the setter without number formatting, unlike the
                        // amounts on either side of it.
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, itemCompensacion?.Ano, Color.Black, Color.FromArgb(111, 197, 111));
                        columna++;
                        _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, itemCompensacion?.RemanenteSaldoFavor, Color.Black, Color.FromArgb(111, 197, 111));
                        columna++;
                    }



                    else
                    {
                        // A receipt without other payments is padded only when there are headers,
                        // matching creteHeaders, which adds the four extra titles only in that
                        // case. Example: with countMaxOtrosPagos at 2, it writes two zeros and a
                        // zero subsidy, then three cells from itemCompensacion. That value is
                        // still null here, because it is only assigned in the branch above.
                        if (countMaxOtrosPagos != 0)
                        {
                            for (int i = 0; i < countMaxOtrosPagos; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(111, 197, 111));
                                columna++;
                            }
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(111, 197, 111));
                            columna++;

                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, itemCompensacion?.SaldoFavor, Color.Black, Color.FromArgb(111, 197, 111));
                            columna++;
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, itemCompensacion?.Ano, Color.Black, Color.FromArgb(111, 197, 111));
                            columna++;
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, itemCompensacion?.RemanenteSaldoFavor, Color.Black, Color.FromArgb(111, 197, 111));
                            columna++;




                        }
                    }
                    // The total column takes TotalOtrosPagos and is written for every receipt
                    // after the cells above.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, TotalOtrosPagos, Color.Black, Color.FromArgb(111, 197, 111));
                    columna++;

                    listaOtrosPagos = null;
                }
            }
            catch (Exception)
            {

                throw;
            }


            return columna;
        }
        /// <summary>
        /// Writes the deduction section of one row: one cell per header with the summed Importe of
        /// matching items, then TotalDeducciones, and returns the next free column. A null ded is
        /// written like a receipt without deductions. A non-null ded whose DeduccionModel is null
        /// throws in AsParallel.
        /// </summary>
        private int bodyDeducciones(DeduccionesModel ded, int columna, int fila, double TotalDeducciones)
        {
            int count = 0;
            DeduccionReporteModel? itemDeduccion = null;
            try
            {
                var deducciones = ded?.DeduccionModel
                    .AsParallel()
                    .ToList() ?? new List<DeduccionModel>();
                if (deducciones != null)
                {
                    int? DeduccionesReporte = deducciones?.Count();



                    // When items are present, writes a cell for every header. Otherwise the else
                    // branch writes countMaxDeducciones zeros, the same count as the headers, so
                    // the total lands in the same column either way.
                    if (DeduccionesReporte > 0)
                    {
                        count = (int)DeduccionesReporte;
                        foreach (DeduccionModel deducion in DeduccionesEncabezados)
                        {
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // Exact match on Clave, or prefix match on TipoDeduccion,
                                // depending on _tipoclaveNomina, with matching amounts summed.
                                // DeduccionReporteModel is a value type here, hence the nullable
                                // wrapper and .Value.
                                var itemDeducciones = deducciones
                                   .Where(x => x.Clave.Equals(deducion.Clave))
                                   .GroupBy(cost => 1)
                                   .Select(g => new DeduccionReporteModel
                                   {
                                       Importe = g.Sum(x => x.Importe)
                                   });

                                if (itemDeducciones.Count() != 0)
                                {
                                    itemDeduccion = itemDeducciones.FirstOrDefault();
                                }
                            }
                            else
                            {
                                var itemDeducciones = deducciones
                                  .Where(x => x.TipoDeduccion.StartsWith(deducion.TipoDeduccion))
                                  .GroupBy(cost => 1)
                                  .Select(g => new DeduccionReporteModel
                                  {
                                      Importe = g.Sum(x => x.Importe)
                                  });

                                if (itemDeducciones.Count() != 0)
                                {
                                    itemDeduccion = itemDeducciones.FirstOrDefault();
                                }
                            }

                            // Zero stays for a header with no matching item. itemDeduccion is
                            // reset after each cell so one header's sum is not carried into the
                            // next.
                            double? Importe = 0;
                            if (itemDeduccion != null)
                            {
                                Importe = itemDeduccion.Value.Importe;
                            }

                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, Importe, Color.Black, Color.FromArgb(238, 199, 197));
                            columna++;
                            itemDeduccion = null;
                        }
                    }
                    else
                    {
                        if (countMaxDeducciones != 0)
                        {
                            for (int i = 0; i < countMaxDeducciones; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(238, 199, 197));
                                columna++;
                            }

                        }
                    }
                }


                deducciones = null;
                // The total is written for every receipt, outside the branch, using the passed
                // TotalDeducciones rather than a sum of the cells.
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
        /// Writes the disability section of one row: summed ImporteMonetario per header type, then
        /// TotalIncapacidades. Returns the next free column. A null Incapacidades is written like an
        /// empty one.
        /// </summary>
        private int bodyIncapacidad(IEnumerable<IncapacidadModel> Incapacidades, int columna, int fila, double TotalIncapacidades)
        {
            int count = 0;
            IncapacidadModel itemIncapacidad = null;
            try
            {
                var incapacidades = Incapacidades?
                   .AsParallel()
                   .ToList() ?? new List<IncapacidadModel>();
                if (incapacidades != null)
                {
                    int? IncapacidadesReporte = incapacidades?.Count();



                    // Follows the same shape as the deductions: one cell per header when the
                    // receipt has disabilities, countMaxIncapacidades zeros otherwise, and the
                    // total last.
                    if (IncapacidadesReporte > 0)
                    {
                        count = (int)IncapacidadesReporte;
                        foreach (IncapacidadModel incapacidad in IncapacidadesEncabezados)
                        {

                            double Importe = 0;
                            // Sums ImporteMonetario over items whose TipoIncapacidad starts with
                            // the header's type; DiasIncapacidad plays no part in the match.
                            // Example: two matching items of 300 and 150 give 450.
                            var itemIncapacidadesList = incapacidades
                                .Where(cost => cost.TipoIncapacidad.StartsWith(incapacidad.TipoIncapacidad))
                                .GroupBy(cost => 1)
                                .Select(g => new IncapacidadModel
                                {
                                    ImporteMonetario = g.Sum(x => x.ImporteMonetario)
                                });

                            if (itemIncapacidadesList.Count() != 0)
                            {
                                itemIncapacidad = itemIncapacidadesList.FirstOrDefault();
                            }

                            if (itemIncapacidad != null)
                            {
                                Importe = itemIncapacidad.ImporteMonetario;
                            }

                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, Importe, Color.Black, Color.FromArgb(231, 180, 180));
                            columna++;
                            // Reset for the next header, as with perceptions, because
                            // itemIncapacidad is only assigned on a match.
                            itemIncapacidad = null;
                        }

                    }
                    else
                    {
                        if (countMaxIncapacidades != 0)
                        {
                            for (int i = 0; i < countMaxIncapacidades; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, columna, 0, Color.Black, Color.FromArgb(231, 180, 180));
                                columna++;
                            }
                        }
                    }
                }

                incapacidades = null;

                // Writes TotalIncapacidades under the INCAPACIDADES total column. createBody then
                // writes the net total in the column this method returns.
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
        /// Writes the workbook to path and returns this. Failures are logged and rethrown, so a
        /// failed save reaches the caller.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // Writes the workbook first; the info log with the path is reached only if that
                // call returned without an exception.
                _workbookManager.save(path);
                Common.Loggin.LoggerService.LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en generar el reporte de Nómina 1.2 de todas las versiones | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }

            return this;
        }
        /// <summary>
        /// Drops the receipt reference and disposes the workbook manager, then waits for pending
        /// finalizers and forces a full collection.
        /// </summary>
        public void Dispose()
        {
            _body = null;
            _workbookManager.Dispose();
            // WaitForPendingFinalizers lets finalizers queued by earlier collections finish before
            // GC.Collect(2) runs a collection of all generations.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
        private List<List<ParametrosReporteNomina>> divirListaParametrosReporteNomina(int numeroMax = 10000)
        {
            var lista = new List<List<ParametrosReporteNomina>>();

            for (int i = 0; i < _body.Count(); i += numeroMax)
            {
                int j = _body.Count() - i > numeroMax ? numeroMax : _body.Count() - i;
                lista.Add(_body.ToList().GetRange(i, j));
            }

            return lista;
        }
    }
}
