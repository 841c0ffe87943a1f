/*
 * Builds a custom Excel report from a ParametrosReporteBuilder. create copies the report data, the
 * selected column lists and the nómina flags into fields, and measures the largest tax and
 * related-document counts. It then expands the nómina group columns into their detail columns,
 * styles the header row and hands the workbook manager to a body writer chosen by report level.
 * The column list is shared by reference with the builder and edited in place, so its order after
 * agregarMasEncabezados fixes the positions that createDictionario maps for the body writers.
 * Every exception inside create is caught and logged, and the instance is returned either way.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    /// <summary>
    /// Implementación de `IReportePersonalizado` que genera reportes personalizados en Excel.
    /// Constructor y dependencias:
    /// - Se usa `IReporteadorEPPlus`/`ExcelPackageManager` para interactuar con Excel.
    /// </summary>
    public partial class ReportePersonalizadoExcel : IReportePersonalizado, IReporter, IDisposable
    {
        /// <summary>
        /// Gestor de la hoja de trabajo para escribir las celdas.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        /// <summary>
        /// Lista con la información principal del reporte.
        /// </summary>
        private List<ParametrosReporteCompleto> _body;

        /// <summary>
        /// Colección con la información del reporte de nóminas.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _bodyNominas;

        /// <summary>
        /// Modelo de la información reportada
        /// </summary>
        public ParametrosReporteBuilder _bodyReporte;

        /// <summary>
        /// Tipo de reporte específico que se solicitó generar.
        /// </summary>
        private TipoReportePersonalizado _TipoReportePersonalizado;

        /// <summary>
        /// Información de horas extra incluida en el reporte (si aplica).
        /// </summary>
        private List<HorasExtraModel> _horasExtra;

        /// <summary>
        /// Colección con la información del reporte de conceptos.
        /// </summary>
        private IEnumerable<ParametrosReporteConceptos> _bodyConceptos;

        /// <summary>
        /// Colección con la información del reporte de cfdis relacionados.
        /// </summary>
        private IEnumerable<ParametrosReporteCFDIRelacionados> _bodyCFDIRelacionados;

        /// <summary>
        /// Colección con la información del reporte de pagos.
        /// </summary>
        private IEnumerable<ParametrosReportePagos> _bodyPagos;

        /// <summary>
        /// Formato del reporte que se desea generar.
        /// </summary>
        public TipoFormatoReporte _TipoFormatoReporte;

        /// <summary>
        /// Número máximo detectado de retenciones por bloque.
        /// </summary>
        int countMaxRetenido;

        /// <summary>
        /// Número máximo detectado de traslados por bloque.
        /// </summary>
        int countMaxTrasladado;

        /// <summary>
        /// Número máximo de DR por bloque.
        /// </summary>
        int countMaxDocumentoRelacionadoRetenciones = 0;

        /// <summary>
        /// Número máximo de DR por bloque.
        /// </summary>
        int countMaxDocumentoRelacionadoTraslados = 0;

        /// <summary>
        /// Formato de número para celdas de tipo moneda.
        /// </summary>
        private string NUMBER_FORMAT = "_(\"$\"* #,##0.00_);_(\"$\"* \\(#,##0.00\\);_(\"$\"* \"-\"??_);_(@_)";

        /// <summary>
        /// Bool para saber si se agregó header extra para percepcion
        /// </summary>
        public bool _IsHorasExtra;
        /// <summary>
        /// These flags are copied straight from the builder in create, together with _IsHorasExtra,
        /// and are later forwarded to CrearBodyNomina.
        /// </summary>
        public bool _IsAccionesTitulos;
        public bool _IsJubilacionPensionRetiro;
        public bool _IsSeparacionIndemnizacion;
        public bool _IsSubsidioAlEmpleo;
        /// <summary>
        /// _IsPecepcion, _IsDeduccion, _IsOtrosPago and _IsIncapacidad are not read from the
        /// builder. agregarMasEncabezados sets each one to true only when its group has headers and
        /// the group's marker column was selected.
        /// </summary>
        public bool _IsPecepcion;
        public bool _IsDeduccion;
        public bool _IsOtrosPago;
        public bool _IsIncapacidad;
        public bool _IsCompensacionSaldosAFavor;

        #region  listas de columans seleccionadas
        /// <summary>
        /// The initializers only matter until create runs, because create replaces six of these
        /// lists with the builder's own list objects. After that, ListaColumnasTodasSeleccionadas
        /// and ListaColumnasTodasSeleccionadasFinal are the same list reference, so an edit made
        /// through one is seen through the other.
        /// </summary>
        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        public List<string> ListaColumnasTodasSeleccionadasAdicional = new List<string>();
        public List<string> ListaColumnasTodasSeleccionadasFinal = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        public List<string> ListaColumnasConceptoSeleccionadas = new List<string>();
        public List<string> ListaColumnasNominaSeleccionadas = new List<string>();
        public List<string> ListaColumnasPagosSeleccionadas = new List<string>();
        public List<string> ListaColumnasCFDIRelacionadosSeleccionadas = new List<string>();

        #endregion

        /// <summary>
        /// Maps a zero-based column position to its column name. createDictionario rebuilds it from
        /// the final column order, and every body writer receives it.
        /// </summary>
        private Dictionary<int, string> DictListaColulumnas = new Dictionary<int, string>();
        private double totalImpuestoTrasladado = 0;
        private double totalImpuestoRetenido = 0;
        private bool _isFechaEmisionsinHohras = false;
        /// <summary>
        /// Row counter that starts at 2 because row 1 holds the header row that create styles.
        /// </summary>
        private int fila = 2;
        /// <summary>
        /// Header fill colour. create applies it with a solid pattern, together with a white
        /// 12-point font, to the whole of row 1.
        /// </summary>
        private readonly System.Drawing.Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);
        private Color BGcOLOR = System.Drawing.Color.FromArgb(255, 237, 215);
        public List<string> _headers { get; }
        public List<PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<string> PercepcionesEncabezadosString { get; set; }
        public List<DeduccionModel> DeduccionesEncabezados { get; set; }
        public List<OtroPagoModel> OtrosPagosEncabezados { get; set; }
        public List<IncapacidadModel> IncapacidadesEncabezados { get; set; }
        public ReportePersonalizadoExcel(IReporteadorEPPlus workBookManager = null)
        {
            // A null argument falls back to a new ExcelPackageManager, so _workbookManager always
            // holds an instance after construction.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Crea el reporte.
        /// </summary>
        /// <param name="body">reporteCompleto</param>
        /// <returns>Instancia de <see cref="IReporter"/>.</returns>
        public IReporter create(ParametrosReporteBuilder body)
        {
            // All the steps below run inside one try block. A failure in any step stops the
            // remaining steps and is only logged: for example a null header list reaching Count, a
            // null HorasExtra reaching ToList, or the default branch of crearBodyReporte.
            try
            {
                #region Obtenemos los datos para hacer las columnas
                // The whole builder is kept because the pagos counts and every body writer read it
                // again later.
                _bodyReporte = body;
                _body = body.ParametrosReporteCompleto;
                _TipoFormatoReporte = body.TipoFormatoReporte;

                #region Agregamos las varibles de cada parametro
                _bodyConceptos = body.ParametrosReporteConceptos;
                _bodyCFDIRelacionados = body.ParametrosReporteCFDIRelacionados;
                _bodyNominas = body.ParametrosReporteNomina;
                _bodyPagos = body.ParametrosReportePagos;
                _IsHorasExtra = body.IsHorasExtra;
                _IsSeparacionIndemnizacion = body.IsSeparacionIndemnizacion;
                _IsSubsidioAlEmpleo = body.IsSubsidioAlEmpleo;
                _IsAccionesTitulos = body.IsAccionesTitulos;
                _IsCompensacionSaldosAFavor = body.IsCompensacionSaldosAFavor;
                _IsJubilacionPensionRetiro = body.IsJubilacionPensionRetiro;
                _TipoReportePersonalizado = body.TipoReporteEspecializado;
                PercepcionesEncabezados = body.PercepcionesEncabezados12;
                PercepcionesEncabezadosString = body.PercepcionesEncabezados12String;
                DeduccionesEncabezados = body.DeduccionesEncabezados12;
                OtrosPagosEncabezados = body.OtrosPagosEncabezados12;
                IncapacidadesEncabezados = body.IncapacidadesEncabezados12;
                // This is the builder's own list, not a copy, so agregarMasEncabezados and
                // removeHeaders also change the caller's column list.
                ListaColumnasTodasSeleccionadas = body.ListaColumnasTodasSeleccionadas;
                ListaColumnasComprobanteSeleccionadas = body.ListaColumnasComprobanteSeleccionadas;
                ListaColumnasConceptoSeleccionadas = body.ListaColumnasConceptoSeleccionadas;
                ListaColumnasPagosSeleccionadas = body.ListaColumnasPagosSeleccionadas;
                ListaColumnasNominaSeleccionadas = body.ListaColumnasNominaSeleccionadas;
                // Final points at the same list object as ListaColumnasTodasSeleccionadas, so it
                // reflects every insert and removal that agregarMasEncabezados makes.
                ListaColumnasTodasSeleccionadasFinal = body.ListaColumnasTodasSeleccionadas;
                #endregion

                #region Conteo Máximo de Impuestos
                // The maximum tax counts are computed only for a non-empty concept collection.
                // With null or empty data both counts keep their default of 0, which is the
                // condition removeHeaders checks before dropping the tax columns.
                if (_bodyConceptos != null)
                {
                    if (_bodyConceptos.Count() > 0)
                    {
                        countMaxRetenido = ReporteConceptosUtil.selectMaxCountConceptosImpuestoRetenidos(_bodyConceptos);
                        countMaxTrasladado = ReporteConceptosUtil.selectMaxCountConceptosImpuestoTrasladados(_bodyConceptos);
                    }
                }
                #endregion

                #region Conteo Máximo de DR
                // Pagos uses the same guard: the largest numbers of retention and transfer DR
                // entries are measured only when payments exist. Otherwise both counters keep
                // their initial 0.
                if (_bodyPagos != null)
                {
                    if (_bodyPagos.Count() > 0)
                    {
                        // _bodyReporte.ParametrosReportePagos is the same collection that was
                        // assigned to _bodyPagos above.
                        countMaxDocumentoRelacionadoRetenciones = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosRetencionesDRPerso(_bodyReporte.ParametrosReportePagos);
                        countMaxDocumentoRelacionadoTraslados = ReportePagoUtil.selectMaxCountPagoPagosDocumentosRelacionadosTrasladadsDRPerso(_bodyReporte.ParametrosReportePagos);
                    }
                }
                #endregion

                #region Conteo Máximo de Encabezados
                // Nómina column expansion needs _horasExtra filled first, because
                // agregarMasEncabezados calls _horasExtra.Count(). body.HorasExtra must be
                // non-null here or ToList throws. Without nómina data, _horasExtra stays null.
                if (_bodyNominas != null)
                {
                    if (_bodyNominas.Count() > 0)
                    {
                        _horasExtra = body.HorasExtra.ToList();
                        agregarMasEncabezados();
                    }
                }
                #endregion
                #endregion

                // The worksheet must exist before it can be styled, so init runs after all the
                // data preparation but before row 1 is formatted.
                _workbookManager.init("Reporte Personalizado");
                LoggerService.LogInfo("Iniciando el reporte personalizado", TipoLog.LOG_INFO);

                // The styling applies to the whole of row 1, not only to the cells that receive
                // headers.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(System.Drawing.Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // Order matters here. createDictionario numbers the columns from
                // ListaColumnasTodasSeleccionadas as it stands after agregarMasEncabezados, and
                // crearBodyReporte then passes that dictionary to the body writer. Building it
                // earlier would map positions to the unexpanded marker columns.
                createHeaders();
                createDictionario();
                crearBodyReporte();
            }
            catch (Exception e)
            {
                // Only the exception message is logged. create still returns this, so the caller
                // gets the instance whether or not the sheet was completed.
                LoggerService.LogError($"Error en el reporte personalizado | {e.Message}", TipoLog.LOG_INFO);
            }

            return this;
        }

        /// <summary>
        /// Replaces each selected nómina group marker (Percepciones, Deducciones, Incapacidades,
        /// Otros Pagos) with its detail columns, inserted right after the marker in a fixed order,
        /// and then removes the markers. A group is expanded only when its header list is non-empty
        /// and its marker is in the list. Every Contains check covers the whole list, so each
        /// column is inserted at most once across all groups and keeps the position where it was
        /// first placed. The four header lists must be non-null, because Count is read directly.
        /// </summary>
        public void agregarMasEncabezados()
        {
            if (PercepcionesEncabezados.Count > 0)
            {
                if (ListaColumnasTodasSeleccionadas.Contains("Nómina | Percepciones"))
                {
                    // indice starts at the marker, and each insert increments it first, so new
                    // columns land one after another right behind the marker. Example: [Folio,
                    // Nómina | Percepciones, Nómina | Total] gets Tipo at 2, ImporteGravado at 3,
                    // ImporteExento at 4, Clave at 5 and Concepto at 6, which pushes Total to 7.
                    int indice = ListaColumnasTodasSeleccionadas.IndexOf("Nómina | Percepciones");
                    _IsPecepcion = true;

                    // Only the first pass of this loop can insert anything. After it, all five
                    // columns are present, so the Contains checks skip them for every further
                    // header.
                    foreach (var percepcion in PercepcionesEncabezados)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | ImporteGravado"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | ImporteGravado");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | ImporteExento"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | ImporteExento");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Clave"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Clave");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Concepto"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Concepto");
                        }
                    }

                    // Horas extra columns follow the percepción detail columns. Tipo Percepción is
                    // shared with the acciones, jubilación and separación blocks below, so
                    // whichever block runs first inserts it and the others leave it where it is.
                    if (_horasExtra.Count() > 0)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo Percepción"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo Percepción");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Dias"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Dias");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | TipoHoras"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | TipoHoras");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | HorasExtra"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | HorasExtra");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | ImportePagado"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | ImportePagado");
                        }
                    }
                    // Acciones o títulos adds its two value columns after whatever has been
                    // inserted so far. An existing Tipo Percepción column is not moved.
                    if (_IsAccionesTitulos)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo Percepción"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo Percepción");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | ValorMercado"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | ValorMercado");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | PrecioAlOtorgarse"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | PrecioAlOtorgarse");
                        }
                    }
                    // IngresoAcumulable and IngresoNoAcumulable are also listed under separación.
                    // When both flags are set, they are inserted here and the separación block
                    // skips them.
                    if (_IsJubilacionPensionRetiro)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo Percepción"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo Percepción");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | TotalUnaExhibicion"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | TotalUnaExhibicion");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | TotalParcialidad"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | TotalParcialidad");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | MontoDiario"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | MontoDiario");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | IngresoAcumulable"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | IngresoAcumulable");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | IngresoNoAcumulable"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | IngresoNoAcumulable");
                        }
                    }
                    // If jubilación is also active, only TotalPagado, NumAñosServicio and
                    // UltimoSueldoMensOrd are new. They go right after the columns inserted so
                    // far, because indice keeps counting from the earlier blocks.
                    if (_IsSeparacionIndemnizacion)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo Percepción"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo Percepción");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | TotalPagado"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | TotalPagado");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | NumAñosServicio"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | NumAñosServicio");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | UltimoSueldoMensOrd"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | UltimoSueldoMensOrd");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | IngresoAcumulable"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | IngresoAcumulable");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | IngresoNoAcumulable"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | IngresoNoAcumulable");
                        }
                    }
                }
            }
            // Deducciones expand from their own marker, but Tipo, Clave and Concepto are checked
            // against the whole list. When Percepciones was already expanded, all three exist and
            // nothing is inserted here, yet _IsDeduccion still becomes true.
            if (DeduccionesEncabezados.Count > 0)
            {
                if (ListaColumnasTodasSeleccionadas.Contains("Nómina | Deducciones"))
                {
                    // The marker index is looked up after the Percepciones inserts, so it already
                    // reflects the shift they caused. This works only because the markers are
                    // removed at the very end.
                    int indice = ListaColumnasTodasSeleccionadas.IndexOf("Nómina | Deducciones");
                    _IsDeduccion = true;

                    foreach (var deduccion in DeduccionesEncabezados)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Clave"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Clave");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Concepto"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Concepto");
                        }
                    }
                }
            }
            // Incapacidades insert DiasIncapacidad, Clave and ImporteMonetario after their marker.
            // Clave is skipped if an earlier group already added it.
            if (IncapacidadesEncabezados.Count > 0)
            {
                if (ListaColumnasTodasSeleccionadas.Contains("Nómina | Incapacidades"))
                {
                    int indice = ListaColumnasTodasSeleccionadas.IndexOf("Nómina | Incapacidades");
                    _IsIncapacidad = true;

                    foreach (var incapacidad in IncapacidadesEncabezados)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | DiasIncapacidad"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | DiasIncapacidad");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Clave"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Clave");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | ImporteMonetario"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | ImporteMonetario");
                        }
                    }
                }
            }
            // For otros pagos, Tipo Otros Pagos is inserted once after the loop. The subsidio and
            // compensación columns then follow when their builder flags are set.
            if (OtrosPagosEncabezados.Count > 0)
            {
                if (ListaColumnasTodasSeleccionadas.Contains("Nómina | Otros Pagos"))
                {
                    int indice = ListaColumnasTodasSeleccionadas.IndexOf("Nómina | Otros Pagos");
                    _IsOtrosPago = true;

                    foreach (var otroPago in OtrosPagosEncabezados)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Clave"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Clave");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Concepto"))
                        {
                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Concepto");
                        }
                    }
                    if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Tipo Otros Pagos"))
                    {
                        indice++;
                        ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Tipo Otros Pagos");
                    }
                    if (_IsSubsidioAlEmpleo)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | SubsidioCausado"))
                        {

                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | SubsidioCausado");
                        }
                    }
                    // Compensación de saldos a favor adds three columns in the order SaldoAFavor,
                    // RemanenteSalFav, Año.
                    if (_IsCompensacionSaldosAFavor)
                    {
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | SaldoAFavor"))
                        {

                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | SaldoAFavor");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | RemanenteSalFav"))
                        {

                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | RemanenteSalFav");
                        }
                        if (!ListaColumnasTodasSeleccionadas.Contains("Nómina | Año"))
                        {

                            indice++;
                            ListaColumnasTodasSeleccionadas.Insert(indice, "Nómina | Año");
                        }
                    }
                }
            }
            // The markers are removed last so that the IndexOf lookups above could still find
            // them. List.Remove drops only the first occurrence and returns false for a marker
            // that was never selected. Each removal shifts every later column one place to the
            // left.
            ListaColumnasTodasSeleccionadas.Remove("Nómina | Percepciones");
            ListaColumnasTodasSeleccionadas.Remove("Nómina | Deducciones");
            ListaColumnasTodasSeleccionadas.Remove("Nómina | Incapacidades");
            ListaColumnasTodasSeleccionadas.Remove("Nómina | Otros Pagos");
        }

        /// <summary>
        /// Chooses the body writer by report level, and every writer shares the same workbook
        /// manager and column dictionary. An unknown level throws a plain Exception, which create
        /// catches and logs.
        /// </summary>
        private void crearBodyReporte()
        {
            switch (_TipoReportePersonalizado)
            {
                case TipoReportePersonalizado.NivelComprobante:
                    createBody();
                    break;
                case TipoReportePersonalizado.NivelComprobanteConcepto:
                    // The concepts writer receives the concept column selection, not the full
                    // column list.
                    CrearBodyConceptos createBodyConceptos = new CrearBodyConceptos(_workbookManager, _bodyReporte, _bodyConceptos, DictListaColulumnas, ListaColumnasConceptoSeleccionadas);
                    createBodyConceptos.createConceptoImpuestoBody();
                    break;
                case TipoReportePersonalizado.NivelComprobanteCFDIRelacionados:
                    // The related-CFDI writer gets the position dictionary as its only column
                    // input.
                    CrearBodyCFDIRelacionados createBodyCFDIRelacionados = new CrearBodyCFDIRelacionados(_workbookManager, _bodyReporte, _bodyCFDIRelacionados, DictListaColulumnas);
                    createBodyCFDIRelacionados.createBodyCFDIRelacionados();
                    break;
                case TipoReportePersonalizado.NivelComprobanteNomina:
                    // The nómina writer takes the expanded column list, every group flag and
                    // _horasExtra. _horasExtra is set only when create found nómina data.
                    CrearBodyNomina createBodyNomina = new CrearBodyNomina(_workbookManager, _bodyReporte, _bodyNominas, DictListaColulumnas,
                        ListaColumnasNominaSeleccionadas, ListaColumnasTodasSeleccionadas, ListaColumnasComprobanteSeleccionadas,
                        _IsHorasExtra, _IsAccionesTitulos, _IsJubilacionPensionRetiro, _IsSeparacionIndemnizacion, _IsSubsidioAlEmpleo,
                        _IsPecepcion, _IsDeduccion, _IsOtrosPago, _IsIncapacidad, _IsCompensacionSaldosAFavor, _horasExtra);
                    createBodyNomina.createNominaBody();
                    break;
                case TipoReportePersonalizado.NivelComprobantePagos:
                    // Pagos receives both the full column list and the pagos column selection.
                    CrearBodyPagos createBodyPagos = new CrearBodyPagos(_workbookManager, _bodyReporte, _bodyPagos, DictListaColulumnas, ListaColumnasTodasSeleccionadas, ListaColumnasPagosSeleccionadas);
                    createBodyPagos.createPagoBody();
                    break;
                default: throw new Exception();
            }
        }

        public void createDictionario()
        {
            // In the Select lambda, the first parameter (named index) is actually the element and
            // the second (named value) is its position, so ToDictionary keys the map by position.
            // Example: [Folio, Nómina | Tipo] becomes {0: Folio, 1: Nómina | Tipo}. Because the
            // keys are positions, repeated column names cannot cause a duplicate-key error.
            DictListaColulumnas = ListaColumnasTodasSeleccionadas.Select((index, value) => new { index, value }).ToDictionary(x => x.value, x => x.index);
            if (_TipoReportePersonalizado == TipoReportePersonalizado.NivelComprobantePagos)
            {
                // For pagos reports the map is rebuilt from
                // ListaColumnasTodasSeleccionadasAdicional, replacing the one just built. create
                // does not assign that list, so its contents are whatever the public field holds
                // at this point.
                DictListaColulumnas = ListaColumnasTodasSeleccionadasAdicional.Select((index, value) => new { index, value }).ToDictionary(x => x.value, x => x.index);
            }
        }

        /// <summary>
        /// Drops the concept tax column groups when no concept carries that kind of tax, using the
        /// counts computed in create. A count of 0 also results when there were no concepts at all.
        /// </summary>
        public void removeHeaders()
        {
            if (countMaxRetenido == 0)
            {
                // Final and TodasSeleccionadas are one list after create, so removing items while
                // iterating it directly would throw InvalidOperationException. The ToList snapshot
                // avoids that.
                foreach (var item in ListaColumnasTodasSeleccionadasFinal.ToList())
                {

                    if (item == "Concepto | Impuesto Retenido Importe")
                    {
                        ListaColumnasTodasSeleccionadas.Add(item);
                    }

                    // Remove deletes only the first match per call and returns false once none is
                    // left. Repeating the five removals on every pass therefore clears up to as
                    // many copies of each name as the snapshot has items.
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Retenido Importe");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Retenido Tipo o Factor");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Retenido Tasa o Cuota");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Retenido Base");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Retenido");
                }
            }
            if (countMaxTrasladado == 0)
            {
                // Here the snapshot is taken from ListaColumnasTodasSeleccionadas itself, and the
                // five transfer-tax removals repeat once per snapshot item in the same way.
                foreach (var item in ListaColumnasTodasSeleccionadas.ToList())
                {
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Traslado Importe");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Traslado Tipo o Factor");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Traslado Tasa o Cuota");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Traslado Base");
                    ListaColumnasTodasSeleccionadas.Remove("Concepto | Impuesto Traslado");
                }

            }
        }
    }
}
