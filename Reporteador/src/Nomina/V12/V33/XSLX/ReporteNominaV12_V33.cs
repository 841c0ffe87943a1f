/*
 * Builds a one-sheet Excel report of payroll CFDI documents through an IReporteadorEPPlus workbook
 * manager. A caller runs create, then save, then Dispose. create styles row 1, lets createBody
 * write one data row per document from row 2 down, and then lets creteHeaders fill row 1. The data
 * rows come first because createBody replaces any empty percepción, otros pagos, deducción or
 * incapacidad header list with one grouped from the documents, and creteHeaders walks those same
 * lists. Each data row has 53 fixed cells, then four sections with one or two cells per header
 * plus a section total, then a net cell. The header lists, their counts and _tipoclaveNomina are
 * shared state that keeps header columns and data columns in line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

namespace Reporteador.src.Nomina.V12.V33.XSLX
{
    /// <summary>
    /// Instances carry per-report state, so each report needs its own instance. create overwrites
    /// the header lists and counts, and createBody clears the Comprobante and Nomina12 of every
    /// entry it writes.
    /// </summary>
    public class ReporteNominaV12_V33 : IReporteNomina
    {
        /// <summary>
        /// Every cell write, column format and the worksheet itself go through this manager. save
        /// writes it to disk and Dispose releases it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Set by create from the builder, then replaced in createBody by a list sorted newest
        /// first. It holds the same entry objects the caller passed in, so changes made to them
        /// here show up for the caller too.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;
        private List<ParametrosReporteNomina> _bodyDivido;

        /// <summary>
        /// Headers for the percepción section, with two data columns per header: Gravado, then
        /// Exento. If the builder supplies an empty list, createBody replaces it with a list
        /// grouped from the documents before any header is written.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<string> PercepcionesEncabezadosString { get; set; }
        /// <summary>
        /// Headers for the deducción section, with one column each. In CLAVE_INTERNA mode they are
        /// keyed by Clave with an exact match, otherwise by TipoDeduccion with a prefix match.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.DeduccionModel> DeduccionesEncabezados { get; set; }
        /// <summary>
        /// Headers for the otros pagos section, with one column each. They are always keyed by a
        /// TipoOtroPago prefix, whatever the key mode.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.OtroPagoModel> OtrosPagosEncabezados { get; set; }
        /// <summary>
        /// Headers for the incapacidad section, with one column each, keyed by a TipoIncapacidad
        /// prefix. The header text also shows the DiasIncapacidad of the header entry itself.
        /// </summary>
        public List<Common.src.Model.Nomina._1_2.IncapacidadModel> IncapacidadesEncabezados { get; set; }
        /// <summary>
        /// Header counts are taken in createBody once the lists are final. The zero-fill branches
        /// of the section methods use them, so a row without a section still writes one cell per
        /// header, or one pair per header for percepciones, and its columns stay in line with row
        /// 1.
        /// </summary>
        private int countMaxPercepciones = 0;
        private int countMaxOtrosPagos = 0;
        private int countMaxDeducciones = 0;
        private int countMaxIncapacidades = 0;
        /// <summary>
        /// Picks the key for percepción and deducción columns: Clave with an exact match in
        /// CLAVE_INTERNA mode, otherwise the type code with a prefix match. create overwrites it
        /// from the builder before any header or cell is written.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina = TipoclaveNomina.CLAVE_INTERNA;
        /// <summary>
        /// Dark fill used for header row 1 and for the row-number cell in column 1 of every data
        /// row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Number of input entries, counted in create before any sorting takes place.
        /// </summary>
        private int globalTotal = 0;

        public ReporteNominaV12_V33(IReporteadorEPPlus workBookManager = null)
        {
            // Falls back to a new ExcelPackageManager when no manager is passed. The parameterless
            // form therefore writes a real package, and callers can still inject another
            // implementation.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Builds the whole sheet in memory and returns this so save can be chained. Any exception
        /// is logged and rethrown to the caller.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // The incoming sequence is counted here, counted again in createBody and then
                // sorted there. It is therefore enumerated several times and must give the same
                // entries each time.
                _body = body.ParametrosReporteNomina;
                globalTotal = _body.Count();
                PercepcionesEncabezados = body.PercepcionesEncabezados12;
                PercepcionesEncabezadosString = body.PercepcionesEncabezados12String;
                DeduccionesEncabezados = body.DeduccionesEncabezados12;
                OtrosPagosEncabezados = body.OtrosPagosEncabezados12;
                IncapacidadesEncabezados = body.IncapacidadesEncabezados12;
                // Must be set before createBody and creteHeaders run. Both branch on it, and they
                // must take the same branch so that the header labels and the matching keys
                // describe the same columns.
                _tipoclaveNomina = body.TipoclaveNomina;

                // init is called before the first getWorksheet or cell call, and every later call
                // in this class acts on the sheet it prepares.
                _workbookManager.init("Nómina 1.2 V3.3");
                LoggerService.LogInfo("Iniciando el reporte nomina 1.2 Versión 3.3");
                // Row 1 gets a solid dark fill and a white 12-point font as a row style. The
                // header cells that creteHeaders writes later therefore show on that background.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(
                    RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // createBody must run first. It may replace empty header lists with lists grouped
                // from the data, and it sets the count fields. creteHeaders then writes row 1 from
                // those final lists. With the calls swapped, any section derived from the data
                // would have cells but no headers.
                createBody();
                creteHeaders();
            }
            catch (Exception e)
            {
                // Only the message is logged here. The bare throw passes the original exception
                // and its stack trace on to the caller, including errors rethrown by the section
                // methods.
                LoggerService.LogError("Error en el reporte Nómina 1.2 Versión 3.3 | " + e.Message);
                throw;
            }

            // Returning this lets a caller chain save(path) straight after create.
            return this;
        }

        /// <summary>
        /// Writes header row 1. Each setCellValueColFormat call sets the width, the alignment and,
        /// in its FormatNumber variant, a number format for the column that the next
        /// setCellValueHeader call fills. setCellValueHeader returns the column for the next pair.
        /// Header order must match the order in which createBody writes cells, since no other link
        /// ties a header to its data.
        /// </summary>
        private void creteHeaders()
        {
            var numberColumn = 1;
            // Column 1 holds the row number. Its white font matches the white-on-dark number cells
            // that createBody writes there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(
                numberColumn,
                5,
                ExcelHorizontalAlignment.Left,
                Color.White);
            // The returned column becomes the target of the next format call, so each width below
            // belongs to the header written right after it.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                45,
                ExcelHorizontalAlignment.Left);
            // UUID sits in column 2, in the same place as the UUID cell written by createBody.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "UUID");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Fecha Emisión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Fecha Timbrado");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Movimiento");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                20,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Versión");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "RFC Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                45,
                ExcelHorizontalAlignment.Left);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Razón Social Receptor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "RFC Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                45,
                ExcelHorizontalAlignment.Left);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Razón Social Emisor");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                45,
                ExcelHorizontalAlignment.Center);
            // This run of headers, from régimen fiscal through uso CFDI, matches the
            // CFDIUtil-converted and plain comprobante cells in columns 11 to 23 of the data rows.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Régimen Fiscal");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "PACCertificador");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                20,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Estatus");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                20,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Tipo de Comprobante");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                15,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Serie");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                20,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Folio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Lugar Expedición");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                40,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Método de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Forma de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                30,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Condiciones de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Tipo de Cambio");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                20,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Moneda");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Uso CFDI");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            // Columns 24 to 28 hold the nómina type, the three payment dates and the days paid,
            // all read from Nomina12.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Tipo Nómina");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Fecha de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Fecha Inicial de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Fecha Final de Pago");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Número de Días Pagados");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            // These three totals come in the order Percepciones, Deducciones, Otros Pagos. The
            // variable sections further right come in the order Percepciones, Otros Pagos,
            // Deducciones, so the two orders differ.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Total de Percepciones");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Total de Deducciones");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Total de Otros Pagos");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                45,
                ExcelHorizontalAlignment.Center);

            // Columns 32 to 35 carry the nómina emisor fields. createBody gives all four data
            // cells one shared background.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Origen Recurso (Emisor EntidadSNCF)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);

            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Curp (Emisor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                45,
                ExcelHorizontalAlignment.Center);

            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Registro Patronal (Emisor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                45,
                ExcelHorizontalAlignment.Center);

            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "RFC Patron Origen (Emisor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);

            // Columns 36 to 53 carry the nómina receptor fields. createBody gives their data cells
            // a second shared background.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Curp (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "NumSeguridadSocial (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(
                numberColumn,
                "FechaInicioRelLaboral (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Antigüedad (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);

            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "TipoContrato (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Sindicalizado (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "TipoJornada (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "TipoRegimen (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);

            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "NumEmpleado (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Departamento (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Puesto (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "RiesgoPuesto (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "PeriodicidadPago (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);

            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "Banco (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "CuentaBancaria (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);

            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "SalarioBaseCotApor (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            numberColumn =
                _workbookManager.setCellValueHeader(numberColumn, "SalarioDiarioIntegrado (Receptor Nom)");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Center);
            // ClaveEntFed is the last fixed header, in column 53. The percepción section starts at
            // the column this call returns, which is column 54 in the data rows.
            numberColumn = _workbookManager.setCellValueHeader(numberColumn, "ClaveEntFed (Receptor Nom)");
            // Two headers per percepción, Gravado then Exento, in the order bodyPercepciones
            // writes its two amounts. The label key follows the same mode test as the matching in
            // bodyPercepciones.
            foreach (var percepcionHeader in PercepcionesEncabezados)
            {
                if(_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    // Each percepción column is numeric, 45 wide and right aligned. The format is
                    // set just before the header that names the column.
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                        numberColumn,
                        45,
                        ExcelHorizontalAlignment.Right);
                    numberColumn = _workbookManager.setCellValueHeader(
                        numberColumn,
                        percepcionHeader.Clave + " - " + percepcionHeader.Concepto + " |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                        numberColumn,
                        45,
                        ExcelHorizontalAlignment.Right);
                    numberColumn = _workbookManager.setCellValueHeader(
                        numberColumn,
                        percepcionHeader.Clave + " - " + percepcionHeader.Concepto + " | Exento");
                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                        numberColumn,
                        45,
                        ExcelHorizontalAlignment.Right);
                    // Outside CLAVE_INTERNA mode the label uses the type code instead of Clave,
                    // which fits the TipoPercepcion prefix lookup in bodyPercepciones.
                    numberColumn = _workbookManager.setCellValueHeader(
                        numberColumn,
                        percepcionHeader.TipoPercepcion + " - " + percepcionHeader.Concepto + " |  Gravado");
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                        numberColumn,
                        45,
                        ExcelHorizontalAlignment.Right);
                    numberColumn = _workbookManager.setCellValueHeader(
                        numberColumn,
                        percepcionHeader.TipoPercepcion + " - " + percepcionHeader.Concepto + " | Exento");
                }
            }

            // Format for the column that closes the percepción block. bodyPercepciones writes the
            // document's TotalPercepciones there.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            // setCellValueHeaderBorderColor marks a section total with a colored header. Like
            // setCellValueHeader, it returns the next column.
            numberColumn =
                _workbookManager.setCellValueHeaderBorderColor(
                    numberColumn,
                    "PERCEPCIÓNES",
                    Color.FromArgb(33, 95, 19));
            
            // One column per otros pagos header, labelled by type and concepto in both key modes,
            // because bodyOtrosPagos always matches on TipoOtroPago.
            foreach (var otros in OtrosPagosEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                    numberColumn,
                    45,
                    ExcelHorizontalAlignment.Right);
                numberColumn = _workbookManager.setCellValueHeader(
                    numberColumn,
                    otros.TipoOtroPago + " - " + otros.Concepto);
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            numberColumn =
                _workbookManager.setCellValueHeaderBorderColor(
                    numberColumn,
                    "OTROS PAGOS",
                    Color.FromArgb(33, 95, 19));
            
            // One column per deducción header. The label uses Clave or TipoDeduccion according to
            // the same mode test that bodyDeducciones uses for matching.
            foreach (var deducionHeader in DeduccionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                        numberColumn,
                        45,
                        ExcelHorizontalAlignment.Right);
                    numberColumn = _workbookManager.setCellValueHeader(
                        numberColumn,
                        deducionHeader.Clave + " - " + deducionHeader.Concepto);
                }
                else
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                        numberColumn,
                        45,
                        ExcelHorizontalAlignment.Right);
                    numberColumn = _workbookManager.setCellValueHeader(
                        numberColumn,
                        deducionHeader.TipoDeduccion + " - " + deducionHeader.Concepto);
                }
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            numberColumn =
                _workbookManager.setCellValueHeaderBorderColor(
                    numberColumn,
                    "DEDUCCIONES",
                    Color.FromArgb(146, 24, 13));
            

            // One column per incapacidad header. The label joins the type with the header entry's
            // own DiasIncapacidad, while the data cell under it holds a summed ImporteMonetario.
            foreach (var incapacidadesEncabezado in IncapacidadesEncabezados)
            {
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                    numberColumn,
                    45,
                    ExcelHorizontalAlignment.Right);
                numberColumn = _workbookManager.setCellValueHeader(
                    numberColumn,
                    incapacidadesEncabezado.TipoIncapacidad + " -  Días de Incapacidad:  " +
                    incapacidadesEncabezado.DiasIncapacidad);
            }

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                35,
                ExcelHorizontalAlignment.Right);
            numberColumn =
                _workbookManager.setCellValueHeaderBorderColor(
                    numberColumn,
                    "INCAPACIDADES",
                    Color.FromArgb(146, 24, 13));
            

            // The last column holds each document's TotalNomina. Nothing is written to its right.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(
                numberColumn,
                25,
                ExcelHorizontalAlignment.Right);
            numberColumn =
                _workbookManager.setCellValueHeaderBorderColor(
                    numberColumn,
                    "NETO",
                    Color.FromArgb(0, 68, 255));
        }

        /// <summary>
        /// Writes the data rows from row 2 down, one per entry, with the newest Comprobante.Fecha
        /// first. Before the loop it settles the four header lists and their counts. Each row then
        /// gets 53 fixed cells, the four sections written by the body helpers (each returns the
        /// next free column), and the net total. Each entry's Comprobante and Nomina12 are set to
        /// null once its row is written.
        /// </summary>
        private void createBody()
        {
            // Row 1 is left for the headers that creteHeaders writes after this method returns.
            var numberFila = 2;
            var numberColumn = 1;
            // i is the 1-based number shown in column 1, and it always equals numberFila minus 1.
            var i = 1;
            // limit and procesados drive the progress log. total is only reported.
            var limit = 0;
            var procesados = 0;
            var total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte nómina v33 total: " + total);
            // ToList fixes the sorted order once, so the header grouping below and the row loop
            // read the same sorted list without sorting again. Every entry needs a Comprobante,
            // because the sort key reads its Fecha.
            _body = _body.OrderByDescending(x => x.Comprobante.Fecha).ToList();
            // An empty header list means the builder gave no columns for that section. The list is
            // then grouped from the documents, and percepciones and deducciones are grouped with
            // the same key mode that the headers and matching use.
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
                DeduccionesEncabezados = ReporteNomina12Util.getListEncabezadoDeduccionGroupBy(_body,_tipoclaveNomina);
            }
            if (IncapacidadesEncabezados.Count() == 0)
            {
                IncapacidadesEncabezados = ReporteNomina12Util.getListEncabezadoIncapacidadesGroupBy(_body);
            }
            // Counts are taken only after the lists are final, so a zero-filled row writes as many
            // cells as creteHeaders writes headers. For example, 3 percepción headers give 6 zero
            // cells for a row without percepciones.
            this.countMaxPercepciones = PercepcionesEncabezados.Count();
            this.countMaxOtrosPagos = OtrosPagosEncabezados.Count();
            this.countMaxDeducciones = DeduccionesEncabezados.Count();
            this.countMaxIncapacidades = IncapacidadesEncabezados.Count();
            foreach (var item in _body)
            {
                // Every row starts again at column 1. All column positions come from this counter
                // and the values the helpers return.
                numberColumn = 1;
                // BGColor gives the whole worksheet row a light solid fill before any of its cells
                // are written.
                BGColor(numberFila);
                // The row number reuses the header colors, white on dark, so column 1 reads as a
                // label column.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    i.ToString(),
                    Color.White,
                    RGB_COLOR_HEADER);
                numberColumn++;
                // Comprobante is read directly here, and TimbreFiscal a few cells further on, so
                // every entry needs both.
                _workbookManager.setCellValueBorder(numberFila, numberColumn, item.Comprobante.UUID);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    DatetimeUtils.dateFormatMX(item.Comprobante.TimbreFiscal.FechaTimbrado));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Movimiento);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Version);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Receptor?.RFC);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Receptor?.Nombre);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Emisor?.RFC);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Emisor?.Nombre);
                numberColumn++;

                // Régimen fiscal, forma de pago, método de pago, moneda, uso CFDI and the other
                // catalog codes go through CFDIUtil converters, not the raw code.
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante?.PacCertificador);
                numberColumn++;
                // Both the Status cell and the Tipo de Comprobante cell below take their
                // background from BGColorStatus on Status. The comprobante type cell is therefore
                // colored by status, not by type.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Comprobante?.Status,
                    Color.White,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante),
                    Color.White,
                    XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Serie);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.Folio);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante.LugarExpedicion);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante?.CondicionesPago);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item?.Comprobante?.TipoCambio);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertUsoCFDIUtil(item?.Comprobante?.UsoCFDI));
                numberColumn++;
                // From here the fixed cells read Nomina12 with ?., but the section calls further
                // down read Nomina12 directly, so every entry still needs a Nomina12.
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertTipoNomina(item.Nomina12?.TipoNomina));
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.FechaPago);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.FechaInicialPago);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.FechaFinalPago);
                numberColumn++;
                _workbookManager.setCellValueBorder(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.NumeroDiasPagados);
                numberColumn++;
                // The three totals use the numeric writer, in the Percepciones, Deducciones, Otros
                // Pagos order of the fixed headers. The same values are written again as section
                // totals further right.
                _workbookManager.setCellValueBorderNumber(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.TotalPercepciones);
                numberColumn++;
                _workbookManager.setCellValueBorderNumber(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.TotalDeducciones);
                numberColumn++;
                _workbookManager.setCellValueBorderNumber(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.TotalOtrosPagos);

                numberColumn++;
                // Columns 32 to 35 hold the nómina emisor fields, all on one shared fill, in the
                // order of their headers.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Emisor?.EntidadSNCFModel?.OrigenRecurso,
                    Color.Black,
                    Color.FromArgb(250, 247, 196));

                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Emisor?.Curp,
                    Color.Black,
                    Color.FromArgb(250, 247, 196));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Emisor?.RegistroPatronal,
                    Color.Black,
                    Color.FromArgb(250, 247, 196));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Emisor?.RFCPatronOrigen,
                    Color.Black,
                    Color.FromArgb(250, 247, 196));

                numberColumn++;
                // Columns 36 to 53 hold the nómina receptor fields, all on a second shared fill.
                // Contract type, working-day type, regime, risk and pay periodicity go through
                // CFDIUtil converters.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.CURP,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.NumeroSeguridadSocial,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.FechaInicioRelacionLaboral,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.Antiguedad,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));

                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertTipoContratoUtil(item.Nomina12?.Receptor?.TipoContracto),
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.Sindicalizado,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertTipoJornadaUtil(item.Nomina12?.Receptor?.TipoJornada),
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertTipoRegimenUtil(item.Nomina12?.Receptor?.TipoRegimen),
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.NumeroEmpleado,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.Departamento,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.Puesto,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertRiesgoPuestoUtil(item.Nomina12?.Receptor?.RiesgoPuesto),
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    CFDIUtil.convertPeriodicidadPagoUtil(item.Nomina12?.Receptor?.PeriodicidadPago),
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.Banco,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.CuentaBancario,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.SalarioBaseCoutaAportacion,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.SalarioDiarioIntegrado,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                numberColumn++;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(
                    numberFila,
                    numberColumn,
                    item.Nomina12?.Receptor?.ClaveEntidadFederativa,
                    Color.Black,
                    Color.FromArgb(228, 213, 255));
                // This step moves past ClaveEntFed in column 53, so the first section cell lands
                // in column 54.
                numberColumn++;
                // The section methods treat a missing Percepciones, OtrosPagos, Deducciones or
                // Incapacidades node as an empty list and write zero cells.
                numberColumn = bodyPercepciones(
                    item.Nomina12.Percepciones,
                    numberColumn,
                    numberFila,item.Nomina12.TotalPercepciones);
                // Each helper returns the column after its own total, which is how the sections
                // chain together. With 3 percepción, 2 otros pagos, 4 deducción and 1 incapacidad
                // headers: percepciones fill 54 to 59 with the total in 60, otros pagos 61 to 62
                // with the total in 63, deducciones 64 to 67 with the total in 68, incapacidades
                // 69 with the total in 70, and the net total goes in 71.
                numberColumn = bodyOtrosPagos(
                    item.Nomina12.OtrosPagos,
                    numberColumn,
                    numberFila, item.Nomina12.TotalOtrosPagos);
                numberColumn = bodyDeducciones(
                    item.Nomina12.Deducciones,
                    numberColumn,
                    numberFila, item.Nomina12.TotalDeducciones);
                numberColumn = bodyIncapacidad(
                    item.Nomina12.Incapacidades,
                    numberColumn,
                    numberFila, item.Nomina12.TotalIncapacidades);
                // The net cell holds the document's TotalNomina. It is not worked out from the
                // section cells.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                    numberFila,
                    numberColumn,
                    item.Nomina12.TotalNomina,
                    Color.White,
                    Color.FromArgb(18, 7, 171));
                numberColumn++;
                numberFila++;
                i++;

                // The test runs before limit is incremented, so the first log comes on the 52nd
                // row with procesados at 51, and later logs come every 51 rows with procesados at
                // 102, 153 and so on.
                if(limit> 50)
                {
                    LoggerService.LogInfo("Generando el reporte nómina 12 v33: "+procesados.ToString() + " - "+ total.ToString());
                    limit = 0;
                }
                // Dropping both nodes lets their models be collected while the loop runs. The
                // caller's entries are the same objects, so they come back with these set to null,
                // and a second create over the same parameters would fail at the sort.
                item.Nomina12=null;
                item.Comprobante = null;
                limit++;
                procesados++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de nómina12 de la versión 3.3");
        }
        /// <summary>
        /// Sets a solid light fill as the style of the whole worksheet row, so the band continues
        /// past the last written cell.
        /// </summary>
        private void BGColor(int row)
        {
            Color rgbColor = Color.FromArgb(192, 211, 255);
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(rgbColor);
        }
        /// <summary>
        /// Writes the percepción section for one row, starting at columna, and returns the column
        /// after the section total. When the document has entries, each header gets a Gravado cell
        /// and an Exento cell holding the sums of its matching entries, or 0 when none match. When
        /// it has none, countMaxPercepciones pairs of zeros are written. The total always follows.
        /// </summary>
        private int bodyPercepciones(
            Common.src.Model.Nomina._1_2.PercepcionesModel per,
            int columna,
            int fila,double TotalPercepciones)
        {
            int? count = 0;
            Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel? row = null;
            try
            {
                // A missing per or PercepcionesReporte gives an empty list.
                var _data = per?.PercepcionesReporte?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel>();
                // _data is never null because of the ?? fallback above. The total cell is
                // therefore always written and the column count stays fixed.
                if (_data != null)
                {
                    count = _data?.Count();
                    // count is an int?. The test is false for an empty list, which sends the row
                    // to the zero-fill branch.
                    if(per != null && count > 0)
                    {
                        count =  count;
                        // The loop walks the header list, not the data, so there is one pair per
                        // header in header order. An entry that matches no header gets no cell of
                        // its own.
                        foreach (var _item in PercepcionesEncabezados)
                        {
                            if(_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // Matching is by equal Clave. Every entry whose Clave equals the
                                // header's Clave is included. GroupBy on a constant key folds all
                                // matches into one summed model. Example: matching entries with
                                // taxed 100.50 and 50 give 150.50. No matches means FirstOrDefault
                                // returns null.
                                row =  _data?.Where(cost => cost.Clave == _item.Clave)
                                    .GroupBy(x => 1, (k, g) =>
                                        new Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel
                                        {
                                            ImporteExento = g.Sum(x => x.ImporteExento),
                                            ImporteGravado = g.Sum(x => x.ImporteGravado)
                                        })
                                        .FirstOrDefault();
                            }
                            else
                            {
                                // Prefix match: an entry whose TipoPercepcion starts with the
                                // header's code is summed into that pair. A header code of 01
                                // would therefore also collect entries coded 012.
                                row =  _data?.Where(cost => cost.TipoPercepcion.StartsWith(_item.TipoPercepcion))
                                    .GroupBy(x => 1, (k, g) =>
                                        new Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel
                                        {
                                            ImporteExento = g.Sum(x => x.ImporteExento),
                                            ImporteGravado = g.Sum(x => x.ImporteGravado)
                                        })
                                        .FirstOrDefault(); ;
                            }
                                // Both amounts start at 0, so a header with no matching entry
                                // still writes its pair.
                                double imporGravado = 0;
                                double importExento = 0;

                                if (row != null)
                                {
                                    importExento = row?.ImporteExento ?? 0;
                                    imporGravado = row?.ImporteGravado ?? 0;
                                }
                                // Gravado is written before Exento, in the same order as the two
                                // headers for this percepción in creteHeaders.
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                    fila,
                                    columna,
                                    imporGravado,
                                    Color.Black,
                                    Color.FromArgb(133, 183, 124));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                    fila,
                                    columna,
                                    importExento,
                                    Color.Black,
                                    Color.FromArgb(133, 183, 124));
                                columna++;
                                row = null;
                        }
                    }
                    else
                    {
                        // countMaxPercepciones equals the number of headers, so this writes two
                        // zero cells per header. With 0 headers it writes nothing, and the total
                        // lands directly at columna.
                        if(countMaxPercepciones > 0)
                        {
                            for (int i = 0; i < countMaxPercepciones; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                    fila,
                                    columna,
                                    0,
                                    Color.Black,
                                    Color.FromArgb(133, 183, 124));
                                columna++;
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                    fila,
                                    columna,
                                    0,
                                    Color.Black,
                                    Color.FromArgb(133, 183, 124));
                                columna++;
                            }
                        }
                    }
                    // The section total is the document's own TotalPercepciones, not a sum of the
                    // cells to its left, so the two can differ when an entry matches no header.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                        fila,
                        columna,
                        TotalPercepciones,
                        Color.Black,
                        Color.FromArgb(133, 183, 124));
                    columna++;
                    _data = null;
                    per = null;
                }
            }
            catch (Exception e)
            {
                // Rethrown unchanged. create logs the message and passes the exception on.
                throw;
            }
            return columna;
        }


        /// <summary>
        /// Writes the otros pagos section for one row and returns the column after its total. With
        /// entries, each header gets the summed Importe of entries whose TipoOtroPago starts with
        /// the header's code. Without entries, countMaxOtrosPagos zeros are written. The document's
        /// TotalOtrosPagos follows in both cases.
        /// </summary>
        private int bodyOtrosPagos(
            IEnumerable<Common.src.Model.Nomina._1_2.OtroPagoModel> OtrosPagos,
            int columna,
            int fila, double TotalOtrosPagos)
        {
            int? count=0;
            Common.src.Model.Nomina._1_2.OtroPagoModel row = null;
            // A null OtrosPagos becomes an empty list, which leads to the zero-fill branch.
            var _data = OtrosPagos?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.OtroPagoModel>();
            try
            {
                if (_data != null)
                {
                    count = _data?.Count();
                    if(count > 0)
                    {
                        count =  count;
                        foreach (var _item in OtrosPagosEncabezados)
                        {
                            // Every match folds into one summed model, or null when nothing
                            // matches. For example, a header coded 01 over entries 01 with 200 and
                            // 012 with 50 writes 250.
                            row = _data?.Where(cost => cost.TipoOtroPago.StartsWith(_item.TipoOtroPago))
                                .GroupBy(x => 1, (k, g) =>
                                    new Common.src.Model.Nomina._1_2.OtroPagoModel
                                    {
                                        Importe = g.Sum(x => x.Importe)
                                    })
                                .FirstOrDefault();
                            // Stays 0 when no entry matches, so every header still gets its
                            // column.
                            double importe = 0;
                            if (row != null)
                            {
                                 importe = row.Importe;
                            }
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                fila,
                                columna,
                                importe,
                                Color.Black,
                                Color.FromArgb(111, 197, 111));
                            columna++;
                            row = null;
                        }
                    }
                    else
                    {
                        // One zero per otros pagos header keeps this row's later sections in the
                        // same columns as the other rows.
                        if (countMaxOtrosPagos > 0)
                        {
                            for (int i = 0; i < countMaxOtrosPagos; i++)
                            {
                               
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                    fila,
                                    columna,
                                    0,
                                    Color.Black,
                                    Color.FromArgb(111, 197, 111));
                                columna++;
                            }
                        }
                    }
                    // The total comes from the document itself and sits in the column that
                    // creteHeaders labels OTROS PAGOS.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                        fila,
                        columna,
                        TotalOtrosPagos,
                        Color.Black,
                        Color.FromArgb(111, 197, 111));
                    columna++;
                    _data = null;
                }
            }
            catch (Exception e)
            {
                throw;
            }

            return columna;
        }

        /// <summary>
        /// Writes the deducción section for one row and returns the column after its total. With
        /// entries, each header gets the summed Importe of matching entries, matched by exact Clave
        /// or by TipoDeduccion prefix according to _tipoclaveNomina. Without entries,
        /// countMaxDeducciones zeros are written. TotalDeducciones always follows.
        /// </summary>
        private int bodyDeducciones(
            Common.src.Model.Nomina._1_2.DeduccionesModel ded,
            int columna,
            int fila, double TotalDeducciones)
        {
            int? count = 0;
            Common.src.Model.Nomina._1_2.Reportes.DeduccionReporteModel? row = null;
            try
            {
                // A missing ded or DeduccionModel list becomes an empty list, which leads to the
                // zero-fill branch.
                var _data = ded?.DeduccionModel?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.DeduccionModel>();
                if (_data != null)
                {
                    count = _data?.Count();
                    if(count > 0)
                    {
                        count =  count;
                        foreach (var _item in DeduccionesEncabezados)
                        {
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // Exact match on Clave, or prefix match on TipoDeduccion, following
                                // the same field as creteHeaders. Matching amounts are summed.
                                row = _data?.Where(cost => cost.Clave == _item.Clave)
                                    .GroupBy(x => 1, (k, g) =>
                                        new Common.src.Model.Nomina._1_2.Reportes.DeduccionReporteModel
                                        {
                                            Importe = g.Sum(x => x.Importe)
                                        })
                                        .FirstOrDefault();
                            }
                            else
                            {
                                // Prefix match on TipoDeduccion, used whenever the mode is not
                                // CLAVE_INTERNA. This mirrors the percepción lookup.
                                row = _data?.Where(cost => cost.TipoDeduccion.StartsWith(_item.TipoDeduccion))
                                    .GroupBy(x => 1, (k, g) =>
                                        new Common.src.Model.Nomina._1_2.Reportes.DeduccionReporteModel
                                        {
                                            Importe = g.Sum(x => x.Importe)
                                        })
                                        .FirstOrDefault(); ;
                            }
                            double Importe = 0;
                            if (row != null)
                            {
                                // row is a nullable struct, so Value is read only after the null
                                // test. A null summed Importe still writes 0.
                                Importe = row.Value.Importe ?? 0;
                            }
                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                fila,
                                columna,
                                Importe,
                                Color.Black,
                                Color.FromArgb(238, 199, 197));
                            columna++;
                            row = null;
                        }
                    }
                    else
                    {
                        // One zero per deducción header keeps the incapacidad section and the net
                        // cell in their columns.
                        if (countMaxDeducciones > 0)
                        {
                            for (int i = 0; i < countMaxDeducciones; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                    fila,
                                    columna,
                                    0,
                                    Color.Black,
                                    Color.FromArgb(238, 199, 197));
                                columna++;
                            }
                        }
                    }
                    // The total is written after the per-header or zero cells, as in the other
                    // sections.
                    _data = null;
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                        fila,
                        columna,
                        TotalDeducciones,
                        Color.Black,
                        Color.FromArgb(238, 199, 197));
                    columna++;
                }
            }
            catch (Exception e)
            {
                throw;
            }

            return columna;
        }

        /// <summary>
        /// Writes the incapacidad section for one row and returns the column after its total. With
        /// entries, each header gets the summed ImporteMonetario of entries whose TipoIncapacidad
        /// starts with the header's code. Without entries, countMaxIncapacidades zeros are written.
        /// TotalIncapacidades always follows.
        /// </summary>
        private int bodyIncapacidad(
            IEnumerable<Common.src.Model.Nomina._1_2.IncapacidadModel> Incapacidades,
            int columna,
            int fila,
            double TotalIncapacidades)
        {
            int? count = 0;
            Common.src.Model.Nomina._1_2.IncapacidadModel row = null;
            try
            {
                // A null Incapacidades becomes an empty list, which leads to the zero-fill branch.
                var _data = Incapacidades?.AsParallel().ToList() ?? new List<Common.src.Model.Nomina._1_2.IncapacidadModel>();
                if (_data != null)
                {
                    count = _data?.Count();
                    if(count > 0)
                    {
                        count =  count;
                        foreach (var _item in IncapacidadesEncabezados)
                        {
                            var Importe = 0d;
                            // Only ImporteMonetario is summed. The days shown in the header label
                            // come from the header entry, not from these matches.
                            row = _data?
                                .Where(cost => cost.TipoIncapacidad.StartsWith(_item.TipoIncapacidad))
                                .GroupBy(x => 1, (k, g) =>
                                    new Common.src.Model.Nomina._1_2.IncapacidadModel
                                    {
                                        ImporteMonetario = g.Sum(x => x.ImporteMonetario)
                                    })
                                .FirstOrDefault();
                            if (row != null)
                            {
                                Importe = row.ImporteMonetario;
                            }

                            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                fila,
                                columna,
                                Importe,
                                Color.Black,
                                Color.FromArgb(231, 180, 180));
                            columna++;
                            row = null;
                        }
                    }
                    else
                    {
                        // With no entries, one zero per incapacidad header keeps the net cell in
                        // the same column as on the other rows.
                        if(countMaxIncapacidades > 0)
                        {
                            for (int i = 0; i < countMaxIncapacidades; i++)
                            {
                                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                                    fila,
                                    columna,
                                    0,
                                    Color.Black,
                                    Color.FromArgb(231, 180, 180));
                                columna++;
                            }
                        }
                    }
                    _data = null;
                    // The total comes from the document's TotalIncapacidades and closes the
                    // section just before the net cell.
                    _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(
                        fila,
                        columna,
                        TotalIncapacidades,
                        Color.Black,
                        Color.FromArgb(231, 180, 180));
                    columna++;
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return columna;
        }
        /// <summary>
        /// Saves the workbook to the given path. A failure is logged and rethrown, so callers
        /// learn that the file was not written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // The message is logged only after save returns, so it means the file was written.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch(Exception e)
            {
                LoggerService.LogError("Error en generar el reporte de Nómina 1.2 3.3 | " + e.Message);
                throw;
            }
            return this;
        }

        /// <summary>
        /// Releases the row list and the workbook manager, then forces a full collection. The
        /// manager is disposed here, so save has to be called before Dispose.
        /// </summary>
        public void Dispose()
        {
             _body = null;
            _workbookManager.Dispose();            
            // Waiting for pending finalizers first lets objects freed by finalizers be reclaimed
            // by the generation-2 collection that follows.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }

        /// <summary>
        /// Splits _body into consecutive chunks of at most numeroMax entries, keeping the current
        /// order. For example, 25,000 entries with the default 10,000 give chunks starting at 0,
        /// 10,000 and 20,000, with lengths 10,000, 10,000 and 5,000. An empty _body gives an empty
        /// outer list. numeroMax must be positive, or counter never passes the count.
        /// </summary>
        private List<List<ParametrosReporteNomina>> divirListaParametrosReporteNomina(int numeroMax = 10000)
        {
            var _totalListPrametrosReprteNomina = new List<List<ParametrosReporteNomina>>();
            int counter = 0;
            while (counter < _body.Count())
            {
                // The last chunk takes only what is left. With 25,000 entries and counter at
                // 20,000, it takes 5,000 instead of 10,000.
                int amountToTake = (_body.Count() - counter) > numeroMax
                    ? numeroMax
                    : (_body.Count() - counter);
               // ToList builds a new list on each pass and GetRange copies the slice. The chunks
               // are separate lists that hold references to the same entries.
               _totalListPrametrosReprteNomina.Add(_body.ToList().GetRange(counter, amountToTake));
                counter = counter + numeroMax;
            }

            return _totalListPrametrosReprteNomina;
        }
    }
}
