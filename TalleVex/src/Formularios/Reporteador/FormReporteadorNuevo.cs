/*
 * Collects the choices for a CFDI report export (origin, CFDI version, report kind, nómina key,
 * output format and output folder) and keeps them in private enum fields that getParametrosReporte
 * packs into a ParametrosBuilder. Radio-button and combo-box handlers write those fields as the
 * user clicks. The version handlers swap which report panel is visible and refill the two lists
 * through the addCombox methods. Specialised reports live in cbReportEspecializados and are
 * recognised by comparing their display text with the public string constants. The generate button
 * resolves version, origin and key from the checked buttons, rejects an empty path and closes with
 * DialogResult.OK, so the parameters are final only after that click.
 */
using TalleVex.src.Impl.Forms.ActualizarImportesTrasladadosIVA;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using Reporteador.src;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Negocio;

namespace TalleVex.src.Formularios.Reporteador
{
    public partial class FormReporteadorNuevo : Form
    {
        /// <summary>
        /// REPORTES V4.0 A PARTIR DE AQUÍ
        /// </summary>
        //Será ocupado para: exportación de datos de los XML v 4.0
        public static string REPORTE_COMPLETO__V40_IMPUESTOS_IPES_ESPECIALIZADO_V40 = "V4.0 -Reporte Completo Impuesto IEPS";
        /// <summary>
        /// Each constant's text is both the label shown in a list and the key that the
        /// SelectedIndexChanged handlers compare with ==. The strings must stay exactly equal,
        /// including the trailing space some carry, for example "V4.0 -Reporte Completo
        /// Especializado 1 ". Editing one string changes the label and the match together.
        /// </summary>
        public static string REPORTE_NOMINA_12_V40_ESPECIALIZADO_V40 = "V4.0 -Reporte de Nómina por columna v1.2(E)";
        public static string REPORTE_NOMINA_12_V40_COLUMNA_CLAVE_V40 = "V4.0 -Reporte de Nómina desglosado por columna v1.2 | Clave";
        public static string REPORTE_COMPLETO_DESGLOSADO_IVA_V40_ESPECIALIZADO_V40 = "V4.0 -Reporte Completo desglosado IVA trasladado";
        public static string REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN_V40 = "V4.0 -Reporte Completo del Complemento de Servicios Parciales de Contrucción";
        public static string REPORTE_COMPLETO_IMPUESTOS_LOCALES_40 = "V4.0 -Reporte Completo Impuestos Locales";
        public static string REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_V40 = "V4.0 -Reporte Completo Instituciones Educativas Privadas";

        /// <summary>
        /// The V4.0 third-party entries map to ConceptosCuentaTercero and
        /// ConceptosCuentaTerceroPorClavesColumna in cbReportEspecializados_SelectedIndexChanged.
        /// </summary>
        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_V40 = "V4.0 -Reporte desglosado de conceptos con terceros";
        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_V40 = "V4.0 -Reporte desglosado de conceptos con terceros por clave Columna";
        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_FILA_V40 = "V4.0 -Reporte desglosado de conceptos con terceros por clave Fila";

        public static string REPORTE_COMPLETO_V40_ESPECIALIZADO_2_V40 = "V4.0 -Reporte Completo Especializado 2 ";
        public static string REPORTE_COMPLETO_V40_ESPECIALIZADO_1_V40 = "V4.0 -Reporte Completo Especializado 1 ";
        public static string REPORTE_COMPLETO_V40_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO = "V4.0 -Reporte Completo Especializado Conversión Dolar a Peso ";
        /// <summary>
        /// addCombox40 adds this entry first and selects it, so it is what the V4.0 specialised
        /// list shows when first opened.
        /// </summary>
        public static string REPORTE_PAGOS_FILAS_V40 = "V4.0 -Reporte de Complemento de pagos por Filas";
        public static string REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_V40 = "V4.0 -Reporte Completo Especializado 3";

        /// <summary>
        /// REPORTES TODOS (LOCALES O SAT) A PARTIR DE AQUÍ
        /// </summary>
        //Será ocupado en todo aquello que sea existente en v3.3 y V 4.0 y quede igual; contemplar excepciones..
        public static string REPORTE_COMPLETO__TODAS_IMPUESTOS_IPES_ESPECIALIZADO_1_TODAS= "Todas -Reporte Completo Impuesto IEPS";
        /// <summary>
        /// The "Todas -" prefix keeps these keys distinct from the V3.3 and V4.0 ones that share
        /// the same wording. Because of that, the three comparison chains in
        /// cbReportEspecializados_SelectedIndexChanged never match the same text.
        /// </summary>
        public static string REPORTE_NOMINA_12_TODAS_ESPECIALIZADO_TODAS = "Todas -Reporte de Nómina por columna v1.2(E)";
        public static string REPORTE_NOMINA_12_TODAS_COLUMNA_CLAVE_TODAS = "Todas -Reporte de Nómina desglosado por columna v1.2 | Clave";
        public static string REPORTE_COMPLETO_DESGLOSADO_IVA_TODAS_ESPECIALIZADO_TODAS = "Todas -Reporte Completo desglosado IVA trasladado";
        public static string REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN_TODAS = "Todas -Reporte Completo del Complemento de Servicios Parciales de Contrucción";
        public static string REPORTE_COMPLETO_IMPUESTOS_LOCALES_TODAS = "Todas -Reporte Completo Impuestos Locales";
        /// <summary>
        /// This entry exists only in the list built by addComboxTodos and has no V3.3 or V4.0
        /// counterpart among these constants.
        /// </summary>
        public static string REPORTE_COMPLETO_SIN_o_CON_IMPUESTOS_LOCALES_TODAS = "Todas -Reporte Completo Sin o Con Impuestos Locales";
        public static string REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_TODAS = "Todas -Reporte Completo Instituciones Educativas Privadas";
        public static string REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_TODAS = "Todas -Reporte Completo Especializado 3";

        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_TODAS = "Todas -Reporte desglosado de conceptos con terceros";
        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_TODAS = "Todas -Reporte desglosado de conceptos con terceros por clave Columna";
        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_FILA_TODAS = "Todas -Reporte desglosado de conceptos con terceros por clave Fila";

        public static string REPORTE_COMPLETO_TODAS_ESPECIALIZADO_1_TODAS = "Todas -Reporte Completo Especializado 1 ";
        /// <summary>
        /// The Todas payments-by-rows text differs from its V3.3 and V4.0 siblings in its suffix as
        /// well as its prefix. gunaButton1_Click tests all three texts when it forces the row
        /// layout.
        /// </summary>
        public static string REPORTE_PAGOS_FILAS_TODAS = "Todas -Reporte de Complemento de pagos por Filas(3.3 y 4.0)";

        public static string REPORTE_COMPLETO_TODOS_ESPECIALIZADO_2_TODAS = "Todas -Reporte Completo Especializado 2 ";
        public static string REPORTE_COMPLETO_TODAS_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO = "Todas -Reporte Completo Especializado Conversión Dolar a Peso ";

        /// <summary>
        /// REPORTES V3.3 A PARTIR DE AQUÍ
        /// </summary>
        public static string REPORTE_COMPLETO_V33 = "V3.3 -Reporte Completo";
        /// <summary>
        /// The V3.3 standard entries are matched in cbTipoReportes_SelectedIndexChanged_1. There
        /// the nómina one enables CSV without forcing xlsx, unlike the V3.2 nómina entries.
        /// </summary>
        public static string REPORTE_CFDI_RELACIONADO_V33 = "V3.3 -Reporte de CFDIs Relacionados";
        public static string REPORTE_CONCEPTOS_V33 = "V3.3 -Reporte desglosado con conceptos";
        public static string REPORTE_NOMINA_12_V33 = "V3.3 -Reporte de Nómina desglosado por columna v1.2";
        public static string REPORTE_PAGOS_V33 = "V3.3 -Reporte de Complemento de pagos";

        //MOLDES PARA 4.0
        // Será ocupado para: exportación de datos de los XML v 3.3 y V 4.0 | TODAS
        public static string REPORTE_COMPLETO__V33_IMPUESTOS_IPES_ESPECIALIZADO = "V3.3 -Reporte Completo Impuesto IEPS";
        public static string REPORTE_NOMINA_12_V33_ESPECIALIZADO = "V3.3 -Reporte de Nómina por columna v1.2(E)";
        public static string REPORTE_NOMINA_12_V33_COLUMNA_CLAVE = "V3.3 -Reporte de Nómina desglosado por columna v1.2 | Clave";
        public static string REPORTE_COMPLETO_DESGLOSADO_IVA_V33_ESPECIALIZADO = "V3.3 -Reporte Completo desglosado IVA trasladado";
        public static string REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN = "V3.3 -Reporte Completo del Complemento de Servicios Parciales de Contrucción";
        public static string REPORTE_COMPLETO_IMPUESTOS_LOCALES = "V3.3 -Reporte Completo Impuestos Locales";
        public static string REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_V33 = "V3.3 -Reporte Completo Instituciones Educativas Privadas";
        public static string REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_V33 = "V3.3 -Reporte Completo Especializado 3";

        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_V33 = "V3.3 -Reporte desglosado de conceptos con terceros";
        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_V33 = "V3.3 -Reporte desglosado de conceptos con terceros por clave Columna";
        public static string REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_FILA_V33 = "V3.3 -Reporte desglosado de conceptos con terceros por clave Fila";

        public static string REPORTE_COMPLETO_V33_ESPECIALIZADO_1 = "V3.3 -Reporte Completo Especializado 1 ";
        /// <summary>
        /// The constant name says V40, but the text carries the "V3.3 -" prefix, and addCombox33
        /// puts it in the 3.3 specialised list.
        /// </summary>
        public static string REPORTE_COMPLETO_V40_ESPECIALIZADO_2_V33 = "V3.3 -Reporte Completo Especializado 2 ";
        public static string REPORTE_COMPLETO_V33_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO = "V3.3 -Reporte Completo Especializado Conversión Dolar a Peso ";
        public static string REPORTE_PAGOS_FILAS_V33 = "V3.3 -Reporte de Complemento de pagos por Filas";

        /// <summary>
        /// REPORTES V3.2 A PARTIR DE AQUÍ
        /// </summary>

        public static string REPORTE_COMPLETO_V32 = "V3.2 -Reporte Completo";
        /// <summary>
        /// addCombox32 loads four V3.2 entries into cbTipoReportes in this order: complete,
        /// concepts, nómina v1.1, nómina v1.2. Complete is preselected, which sets the report kind
        /// to Estandarized through cbTipoReportes_SelectedIndexChanged_1.
        /// </summary>
        public static string REPORTE_CONCEPTOS_V32 = "V3.2 -Reporte desglosado con conceptos";
        public static string REPORTE_NOMINA_12_V32 = "V3.2 -Reporte de Nómina desglosado por columna v1.2";
        /// <summary>
        /// This is the only list choice whose handling sets TipoVersionNomina.Version11; every
        /// other nómina choice sets Version12.
        /// </summary>
        public static string REPORTE_NOMINA_11_V32 = "V3.2 -Reporte de Nómina desglosado por columna v1.1";
        public static string REPORTE_NOMINA_12_V32_ESPECIALIZADO = "V3.2 -Reporte de Nómina por columna v1.1(E)";
        public static string REPORTE_NOMINA_11_V32_ESPECIALIZADO = "V3.2 -Reporte de Nómina por columna v1.2(E)";
        public static string REPORTE_NOMINA_12_V32_COLUMNA_CLAVE = "V3.2 -Reporte de Nómina desglosado por columna v1.2 | Clave";
        public static string REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_V32 = "V3.2 -Reporte Completo Especializado 3";

        //Reportes agregados en la procedencia "local" sin embargo se aplican para SAT y Ambos.
        public static string REPORTE_METADATA_AMBOS = "- Reporte de metadatos";
        /// <summary>
        /// Every branch of addComboxAmbos that adds its own items to cbTipoReportes adds this entry
        /// and preselects it. That selection makes Estandarized the starting report kind via
        /// cbTipoReportes_SelectedIndexChanged_1.
        /// </summary>
        public static string REPORTE_COMPLETO_AMBOS = "- Reporte completo";

        /// <summary>
        /// Only the folder dialog in button4_Click sets this property. getParametrosReporte reads
        /// txtPath.Text instead, so a path typed by hand still reaches the report while this
        /// property keeps the last dialog choice.
        /// </summary>
        public string Path { get; set;}

        /// <summary>
        /// Taken from Startup.Configuracion when the form is built. Load reads the report folder
        /// from it, button4_Click writes the chosen folder back and saves it, and the IVA update
        /// helper receives it.
        /// </summary>
        private Configuracion configuracion = Startup.Configuracion;

        /// <summary>
        /// rbXlsx_CheckedChanged and rbCsv_CheckedChanged keep this field in step with the format
        /// buttons, and gunaButton1_Click sets it again at generate time.
        /// </summary>
        private Common.src.Enum.TipoFormatoReporte _TipoFormatoReporte;

        /// <summary>
        /// Written only in gunaButton1_Click from the checked version button; before that click it
        /// holds the enum's default value.
        /// </summary>
        private Common.src.Enum.TipoVersion _TipoVersion;

        /// <summary>
        /// The last handler to run decides this value. Panel radio buttons, both combo boxes and
        /// the generate button's payments-by-rows check all overwrite it.
        /// </summary>
        private Common.src.Enum.TipoReportes _TipoReportes;

        /// <summary>
        /// The standard payments choices set COLUMNA and the specialised payments-by-rows entries
        /// set FILA. Other report kinds leave the value set last.
        /// </summary>
        private TipoReporteColumnaFila _TipoReporteColumnaFila;

        /// <summary>
        /// Only nómina choices set this field, to Version12 or Version11; other report kinds leave
        /// it unchanged.
        /// </summary>
        private TipoVersionNomina _TipoVersionNomina;

        /// <summary>
        /// Starts as CLAVE_INTERNA although the designer checks rbClaveExterna. gunaButton1_Click
        /// re-reads the buttons, so with the default selection the report goes out as
        /// CLAVE_EXTERNA.
        /// </summary>
        private TipoclaveNomina _TipoclaveNomina = TipoclaveNomina.CLAVE_INTERNA;

        /// <summary>
        /// Holds the origin passed to the constructor. In LISTADO_TODOS mode gunaButton1_Click
        /// replaces it with LISTADO_SAT or LISTADO_LOCAL from the origin buttons, and
        /// getParametrosReporte returns that narrowed value.
        /// </summary>
        private TipoProcedencia _TipoProcedencia;

        /// <summary>
        /// Stored only to hand to the IVA amount update helper in linkLabel1_LinkClicked; the form
        /// runs no queries on it itself.
        /// </summary>
        private readonly IDbConnection _connection;

        /// <summary>
        /// True while the specialised list is shown. cbReportEspecializados_SelectedIndexChanged
        /// ignores selections while it is false. rbCuatroCero_CheckedChanged reads it to decide
        /// whether the version panel stays disabled, and rbVersionAmbos_CheckedChanged uses it to
        /// reset the specialised view.
        /// </summary>
        private bool _isReportesEspecializados = false;

        /// <summary>
        /// True only when the form was opened with TipoProcedencia.LISTADO_TODOS. Only then does
        /// addComboxAmbos look at the SAT and Local buttons.
        /// </summary>
        private bool _isTodos = false;

        /// <summary>
        /// linkLabel1 shows this text only when an IVA-breakdown specialised entry is chosen. Most
        /// other choices blank linkLabel1, so the link that starts the amount update appears for
        /// those reports.
        /// </summary>
        private string validacionMensaje = "NOTA IMPORTANTE: Si al generar este reporte los importes Trasladados IVA del 0%, 8% y 16% salen en 0 da click aquí";

        public FormReporteadorNuevo(TipoProcedencia TipoProcedencia, IDbConnection connection)
        {
            // InitializeComponent must run first because it creates every control the handlers and
            // Load refer to. The origin and connection are only stored here and used later, in
            // Load, the generate button and the IVA link.
            InitializeComponent();
            _TipoProcedencia = TipoProcedencia;
            _connection = connection;
        }

        /// <summary>
        /// Builds the starting view to match the designer defaults, where rbVersionAmbos (Todas)
        /// and rbSAT are checked. The Todas panel replaces the 3.3 panel, and both lists are filled
        /// for that starting state.
        /// </summary>
        private void FormReporteadorNuevo_Load(object sender, EventArgs e)
        {
            panelReporte33.Visible = false;
            // (6, 22) is where the designer places panelReporte33, so the Todas panel takes its
            // slot. The 3.3 and 4.0 handlers move their panels to the same point.
            panelReporteTodos.Location = new Point(6, 22);
            panelReporteTodos.Visible = true;
            // With version Todas the report kind comes from the Todas panel buttons, so
            // cbTipoReportes starts disabled. addComboxAmbos below still fills it and preselects
            // an entry.
            cbTipoReportes.Enabled = false;

            txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de las  versiónes 3.2, 3.3 y 4.0";

            // Prefills the folder from the configuration's report path, the same property
            // button4_Click writes and saves.
            txtPath.Text = configuracion.Reporte.PathReporteListados;

            // Sets the combo box height to sixteen item rows; with an ItemHeight of 14, for
            // example, that requests 224 pixels.
            cbTipoReportes.Height = cbTipoReportes.ItemHeight * 16;
            // Only LISTADO_TODOS lets the user switch origin. For any other origin the origin
            // group is disabled and _isTodos stays false, so addComboxAmbos uses the fixed list
            // for that origin.
            if (_TipoProcedencia == TipoProcedencia.LISTADO_TODOS)
            {
                groupBox3.Enabled = true;
                this._isTodos = true;
            }
            else
            {
                groupBox3.Enabled = false;
                this._isTodos = false;
            }
            // The two calls fill different lists. With the defaults (SAT, Todas) in LISTADO_TODOS
            // mode, addComboxAmbos puts complete and metadata into cbTipoReportes and selects
            // complete. addComboxTodos then fills the specialised list for version Todas.
            addComboxAmbos();
            addComboxTodos();

            //Convierte en procedencia seleccionada a String
            String TipoProcedenccia = ParseTipoProcedencia.parceTipoProcedenciaToStringDescripcion(_TipoProcedencia);

        }

        //Metodo para guardar la configuracion
        private void saveConfig(Configuracion configuracion)
        {
            // Creates a fresh ConfiguracionService for each save and hands it the configuration
            // object; button4_Click is the caller.
            IConfiguracionService _configuracionService = new ConfiguracionService();
            _configuracionService.save(configuracion);

        }
        ///METODOS Y PROCEDIMIENTOS

        private void addComboxAmbos()
        {
            // Clearing first makes every call rebuild cbTipoReportes. addCombox33 and addCombox40
            // fill only cbReportEspecializados, so the branches that call them add nothing back
            // and leave the main list empty.
            cbTipoReportes.Items.Clear();

            //Seteo de variables de procedencia para facilitar la comparacion de reportes
            if (_isTodos)
            {
                //Seteo de variables de tipo de version y procedencia seleccionadas para hacer todas las comparaciones de escenarios
                if (rbSAT.Checked == true)
                {
                    // With SAT chosen the version buttons pick the list. 3.3 and 4.0 refill the
                    // specialised list, 3.2 refills cbTipoReportes and enables it, and Todas puts
                    // the version-independent entries in it. The return below keeps the Local test
                    // from running.
                    if (rbTresTres.Checked == true)
                    {
                        addCombox33();
                        rbCFDIRelacionado.Enabled = true;
                        rbComplementoPago.Enabled = true;
                        rbDesglosadoNomina12.Enabled = true;
                        rbDesglosadoConcepto.Enabled = true;
                        rbReporteCompleto.Enabled = true;
                        cbTipoReportes.Enabled = false;
                    }
                    else if (rbTresDos.Checked == true)
                    {
                        // 3.2 has no panel buttons, so the 3.3 buttons are disabled and
                        // cbTipoReportes becomes the only way to choose a report.
                        addCombox32();
                        cbTipoReportes.Enabled = true;
                        rbCFDIRelacionado.Enabled = false;
                        rbComplementoPago.Enabled = false;
                        rbDesglosadoNomina12.Enabled = false;
                        rbDesglosadoConcepto.Enabled = false;
                        rbReporteCompleto.Enabled = false;
                    }
                    else if (rbCuatroCero.Checked == true)
                    {
                        addCombox40();
                    }
                    else
                    {
                        // Complete is added and selected before metadata, so it sits at index 0
                        // and its selection sets Estandarized through
                        // cbTipoReportes_SelectedIndexChanged_1. Metadata then lands at index 1.
                        cbTipoReportes.DropDownStyle = ComboBoxStyle.DropDownList;
                        cbTipoReportes.Items.Add(REPORTE_COMPLETO_AMBOS);
                        cbTipoReportes.SelectedItem = REPORTE_COMPLETO_AMBOS;
                        cbTipoReportes.Items.Add(REPORTE_METADATA_AMBOS);
                    }
                    return;
                }

                // Reached only when SAT is not checked. Local follows the SAT branch, except that
                // 3.2 leaves the 3.3 buttons and the combo's enabled state as they were, and Todas
                // offers only the complete entry. With neither SAT nor Local checked, which is the
                // case for the hidden Ambos button, nothing is added.
                if (rbLocal.Checked == true)
                {
                    if (rbTresTres.Checked == true)
                    {
                        addCombox33();
                        rbCFDIRelacionado.Enabled = true;
                        rbComplementoPago.Enabled = true;
                        rbDesglosadoNomina12.Enabled = true;
                        rbDesglosadoConcepto.Enabled = true;
                        rbReporteCompleto.Enabled = true;
                        cbTipoReportes.Enabled = false;
                    }
                    else if (rbTresDos.Checked == true)
                    {
                        addCombox32();
                    }
                    else if (rbCuatroCero.Checked == true)
                    {
                        addCombox40();
                    }
                    else
                    {
                        cbTipoReportes.DropDownStyle = ComboBoxStyle.DropDownList;
                        cbTipoReportes.Items.Add(REPORTE_COMPLETO_AMBOS);
                        cbTipoReportes.SelectedItem = REPORTE_COMPLETO_AMBOS;
                    }
                }
            }
            else
            {
                // Outside LISTADO_TODOS the origin is fixed and the version buttons are not
                // consulted. LISTADO_SAT gets metadata at index 0 and complete at index 1,
                // selected; any other origin gets complete alone.
                if(_TipoProcedencia == TipoProcedencia.LISTADO_SAT)
                {
                    cbTipoReportes.DropDownStyle = ComboBoxStyle.DropDownList;
                    cbTipoReportes.Items.Add(REPORTE_METADATA_AMBOS);
                    cbTipoReportes.Items.Add(REPORTE_COMPLETO_AMBOS);
                    cbTipoReportes.SelectedItem = REPORTE_COMPLETO_AMBOS;
                }
                else
                {
                    cbTipoReportes.DropDownStyle = ComboBoxStyle.DropDownList;
                    cbTipoReportes.Items.Add(REPORTE_COMPLETO_AMBOS);
                    cbTipoReportes.SelectedItem = REPORTE_COMPLETO_AMBOS;
                }
            }
        }

        ///METODOS Y PROCEDIMIENTOS PARA agregar v3.3

        private void addCombox33()
        {
            // Rebuilds the 3.3 specialised list with eleven entries, payments-by-rows first.
            // Selecting that entry raises cbReportEspecializados_SelectedIndexChanged, which
            // disables cbTipoReportes but changes nothing else unless the specialised flag is
            // already set.
            cbReportEspecializados.Items.Clear();

                cbReportEspecializados.DropDownStyle = ComboBoxStyle.DropDownList;

                cbReportEspecializados.Items.Add(REPORTE_PAGOS_FILAS_V33);
                cbReportEspecializados.SelectedItem = REPORTE_PAGOS_FILAS_V33;
                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_DESGLOSADO_IVA_V33_ESPECIALIZADO);
                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN);

                cbReportEspecializados.Items.Add(REPORTE_CONCEPTOS_CUENTA_TERCERO_V33);
                cbReportEspecializados.Items.Add(REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_V33);

                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_V33_ESPECIALIZADO_1);
                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_IMPUESTOS_LOCALES);   
                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_V40_ESPECIALIZADO_2_V33);
                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_V33_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO);
                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_V33);  
                cbReportEspecializados.Items.Add(REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_V33);  
           
        }

        //Metodo para añadir al combox 4.0
        private void addCombox40()
        {
            // Same layout as the 3.3 list: eleven V4.0 entries with payments-by-rows preselected.
            // The V4.0 conversion entry added here is matched in the Todas comparison chain of
            // cbReportEspecializados_SelectedIndexChanged, not in the V4.0 one.
            cbReportEspecializados.Items.Clear();

            cbReportEspecializados.DropDownStyle = ComboBoxStyle.DropDownList;
            cbReportEspecializados.Items.Add(REPORTE_PAGOS_FILAS_V40);
            cbReportEspecializados.SelectedItem = REPORTE_PAGOS_FILAS_V40;
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_DESGLOSADO_IVA_V40_ESPECIALIZADO_V40);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN_V40);

            cbReportEspecializados.Items.Add(REPORTE_CONCEPTOS_CUENTA_TERCERO_V40);
            cbReportEspecializados.Items.Add(REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_V40);

            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_V40_ESPECIALIZADO_1_V40);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_IMPUESTOS_LOCALES_40);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_V40_ESPECIALIZADO_2_V40);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_V40_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_V40);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_V40);

        }

        private void addComboxTodos()
        {
            // Builds the version-independent list with twelve entries, one more than the 3.3 and
            // 4.0 lists because of the with-or-without local taxes report. Payments by rows is
            // again preselected.
            cbReportEspecializados.Items.Clear();

        cbReportEspecializados.DropDownStyle = ComboBoxStyle.DropDownList;
            cbReportEspecializados.Items.Add(REPORTE_PAGOS_FILAS_TODAS);
            cbReportEspecializados.SelectedItem = REPORTE_PAGOS_FILAS_TODAS;
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_DESGLOSADO_IVA_TODAS_ESPECIALIZADO_TODAS);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN_TODAS);

            cbReportEspecializados.Items.Add(REPORTE_CONCEPTOS_CUENTA_TERCERO_TODAS);
            cbReportEspecializados.Items.Add(REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_TODAS);

            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_TODAS_ESPECIALIZADO_1_TODAS);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_IMPUESTOS_LOCALES_TODAS);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_SIN_o_CON_IMPUESTOS_LOCALES_TODAS);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_TODOS_ESPECIALIZADO_2_TODAS);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_TODAS_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_TODAS);
            cbReportEspecializados.Items.Add(REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_TODAS);

        }

        /// <summary>
        /// METODOS Y PROCEDIMIENTOS PARA agregar v3.2
        /// </summary>
        private void addCombox32()
        {
            // Unlike the other list builders, this one fills cbTipoReportes rather than the
            // specialised list. Selecting the V3.2 complete entry runs
            // cbTipoReportes_SelectedIndexChanged_1, which sets Estandarized, forces xlsx and
            // disables the nómina key group.
            cbTipoReportes.Items.Clear();

            cbTipoReportes.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTipoReportes.Items.Add(REPORTE_COMPLETO_V32);
            cbTipoReportes.SelectedItem = REPORTE_COMPLETO_V32;
            cbTipoReportes.Items.Add(REPORTE_CONCEPTOS_V32);
            cbTipoReportes.Items.Add(REPORTE_NOMINA_11_V32);
            cbTipoReportes.Items.Add(REPORTE_NOMINA_12_V32);
        }

        private void cbTipoReportes_SelectedIndexChanged(object sender, EventArgs e)
        {
          txtDescripcion.Text = "";

            if (cbTipoReportes.Text == REPORTE_COMPLETO_V33)
            {
                _TipoReportes = TipoReportes.Estandarized;
                txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis.";
                desactivarGBClaveNomina();
                linkLabel1.Text = "";
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            else if (cbTipoReportes.Text == REPORTE_COMPLETO_V32)
            {
                _TipoReportes = TipoReportes.Estandarized;
                txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis";
                desactivarGBClaveNomina();
                linkLabel1.Text = "";
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if (cbTipoReportes.Text == REPORTE_CFDI_RELACIONADO_V33)
            {
                _TipoReportes = TipoReportes.CFDIRelacionado;
                txtDescripcion.Text = "Enlista los CFDIs relacionados a otros CFDI´s (ej. notas de crédito / débito, devoluciones, traslados, sustitución, entre otros).";
                desactivarGBClaveNomina();
                linkLabel1.Text = "";
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if (cbTipoReportes.Text == REPORTE_CONCEPTOS_V33)
            {
                _TipoReportes = TipoReportes.Conceptos;
                txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos incluidos en el XML para un análisis más detallado.";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            else if (cbTipoReportes.Text == REPORTE_CONCEPTOS_V32)
            {
                _TipoReportes = TipoReportes.Conceptos;
                txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos incluidos en el XML para un análisis más detallado.";
                linkLabel1.Text = "";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }

            if (cbTipoReportes.Text == REPORTE_NOMINA_12_V33)
            {
                _TipoReportes = TipoReportes.Nomina;
                _TipoVersionNomina = TipoVersionNomina.Version12;
                txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
                linkLabel1.Text = "";
                activarGBCLaveNomina();
                rbCsv.Enabled = true;
            }
            else if (cbTipoReportes.Text == REPORTE_NOMINA_12_V32)
            {
                _TipoReportes = TipoReportes.Nomina;
                _TipoVersionNomina = TipoVersionNomina.Version12;
                txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
                linkLabel1.Text = "";
                activarGBCLaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if (cbTipoReportes.Text == REPORTE_NOMINA_11_V32)
            {
                _TipoReportes = TipoReportes.Nomina;
                _TipoVersionNomina = TipoVersionNomina.Version11;
                txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
                linkLabel1.Text = "";
                activarGBCLaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }

            if (cbTipoReportes.Text == REPORTE_PAGOS_V33)
            {
                linkLabel1.Text = "";
                _TipoReportes = TipoReportes.ComplementoPago;
                txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago.";
                _TipoReporteColumnaFila = TipoReporteColumnaFila.COLUMNA;
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if (cbTipoReportes.Text == REPORTE_METADATA_AMBOS)
            {
                linkLabel1.Text = "";
                _TipoReportes = TipoReportes.Metadata;
                txtDescripcion.Text = "Con este reporte obtendrás los metadatos un reporte express";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if (cbTipoReportes.Text == REPORTE_COMPLETO_AMBOS)
            {
                _TipoReportes = TipoReportes.Estandarized;
                txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de las  versiónes 3.2, 3.3 y 4.0 " ;
                linkLabel1.Text = "";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
        }
        /// <summary>
        /// The key group starts disabled in the designer, and only nómina choices call this method,
        /// so the internal/SAT key option becomes editable just for nómina reports.
        /// </summary>
        public void activarGBCLaveNomina()
        {
            gbClaveNomina.Enabled = true;
        }

        /// <summary>
        /// Non-nómina choices call this so the key group greys out again after a nómina report. The
        /// checked key button is kept and is still read at generate time.
        /// </summary>
        public void desactivarGBClaveNomina()
        {
            gbClaveNomina.Enabled = false;
        }

        /// <summary>
        /// Packs the current field values and txtPath.Text into a ParametrosBuilder. The version,
        /// the narrowed origin and the key are fixed only in gunaButton1_Click. Reading this before
        /// an OK close returns the enum's default for the version and the constructor's origin.
        /// </summary>
        public ParametrosBuilder getParametrosReporte()
        {
            return new ParametrosBuilder()
                .addTipoVersion(_TipoVersion)
                .addTipoFormato(_TipoFormatoReporte)
                .addTipoReportes(_TipoReportes)
                .addTipoVersionNomina(_TipoVersionNomina)
                .addTipoProcedencia(_TipoProcedencia)
                .addTipoClaveNomina(_TipoclaveNomina)
                .addTipoReporteColumnaFila(_TipoReporteColumnaFila)
                .addPath(txtPath.Text);
        }

        /// <summary>
        /// Closes without setting DialogResult, so the code that opened the form does not see OK.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Switches between the standard report buttons and the specialised list. The current
        /// version's panel is disabled while the list is shown, so only the list drives the report
        /// kind. With 3.2 checked the link does nothing, because 3.2 has no specialised list.
        /// </summary>
        private void linkReporteEspecializados_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (rbTresDos.Checked == false)
            {
                if (this._isReportesEspecializados == false)
                {
                    linkReporteEspecializados.Text = "Ocultar Reportes Especializados";
                    txtReporteEspelizado.Visible = true;
                    cbReportEspecializados.Visible = true;
                    // Showing the list does not change its selection, so the preselected entry's
                    // settings are not applied here. The report kind stays as the panel last set
                    // it until the user picks an entry.
                    cbTipoReportes.Enabled = false;

                    this._isReportesEspecializados = true;
                    if (rbTresTres.Checked == true)
                    {
                        panelReporte33.Enabled= false;
                    }
                    else if (rbCuatroCero.Checked == true)
                    {
                        panelReporte40.Enabled= false;
                    }
                    else if(rbVersionAmbos.Checked == true)
                    {
                        panelReporteTodos.Enabled = false;
                    }
                }
                else
                {
                    // Hiding the list re-enables cbTipoReportes and the panel of whichever of 3.3,
                    // 4.0 or Todas is checked.
                    this._isReportesEspecializados = false;
                    linkReporteEspecializados.Text = "Mostrar Reportes Especializados";
                    txtReporteEspelizado.Visible = false;
                    cbReportEspecializados.Visible = false;
                    cbTipoReportes.Enabled = true;

                    if (rbTresTres.Checked == true)
                    {
                        panelReporte33.Enabled= true;
                    }
                    else if (rbCuatroCero.Checked == true)
                    {
                        panelReporte40.Enabled= true;
                    }
                    else if (rbVersionAmbos.Checked == true)
                    {
                        panelReporteTodos.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only an OK result changes anything. The folder goes into Path, the text box and the
        /// configuration's report folder, and saveConfig persists it at once.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                Path = fbd.SelectedPath.ToString();
                txtPath.Text = Path;
                configuracion.Reporte.PathReporteListados = Path;
                saveConfig(configuracion);
            }
        }

        /// <summary>
        /// Acts only when Local becomes checked. The group box already makes the origin buttons
        /// exclusive, and the explicit unchecks repeat that. The main list is then rebuilt for
        /// Local with the current version.
        /// </summary>
        private void rbLocal_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbLocal.Checked)
            {
                this.rbSAT.Checked = false;
                this.rbAmbos.Checked = false;

                addComboxAmbos();
            }
        }

        /// <summary>
        /// Because each origin handler acts only on its checked button, switching between SAT and
        /// Local rebuilds the list once rather than twice.
        /// </summary>
        private void rbSAT_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbSAT.Checked)
            {
                this.rbLocal.Checked = false;
                this.rbAmbos.Checked = false;

                addComboxAmbos();
            }
        }

        /// <summary>
        /// The designer hides and disables Ambos. Checking it clears the other origins but rebuilds
        /// no list, and gunaButton1_Click then keeps LISTADO_TODOS as the origin.
        /// </summary>
        private void rbAmbos_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbAmbos.Checked)
            {
                this.rbLocal.Checked = false;
                this.rbSAT.Checked = false;
            }
        }
        /// <summary>
        /// Runs when 3.3 is checked and also when it is cleared. When checked, it shows the 3.3
        /// panel in the shared slot, fills the 3.3 specialised list and checks the complete report;
        /// that button's handler sets Estandarized if it was not already checked. When cleared, it
        /// refills cbTipoReportes with the 3.2 entries, and the newly checked version's handler
        /// applies its own layout.
        /// </summary>
        private void rbTresTres_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTresTres.Checked)
            {
                panelReporte33.Enabled = true;
                this.rbTresDos.Checked = false;
                this.rbVersionAmbos.Checked = false;
                panelReporte40.Visible = false;
                panelReporteTodos.Visible = false;
                panelReporte33.Location = new Point(6, 22);
                panelReporte33.Visible = true;
                panelReporte33.Enabled = true;
                linkReporteEspecializados.Enabled = true;

                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de la versión 3.0";
                
                addCombox33();
                rbReporteCompleto.Checked = true;
                rbCFDIRelacionado.Enabled = true;
                rbComplementoPago.Enabled = true;
                rbDesglosadoNomina12.Enabled = true;
                rbDesglosadoConcepto.Enabled = true;
                rbReporteCompleto.Enabled = true;
                cbTipoReportes.Enabled = false;
                return;
            }
            addCombox32();
        }

        /// <summary>
        /// Only the checked case acts. 3.2 is driven by cbTipoReportes alone: all three report
        /// panels and the specialised list are disabled, and label1 names the list as the 3.2 one.
        /// </summary>
        private void rbTresDos_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTresDos.Checked)
            {
                label1.Text = "Más reportes CFDI V3.2:";
                this.rbTresTres.Checked = false;
                this.rbVersionAmbos.Checked = false;
                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de la versión 3.2";
                addCombox32();
                rbCFDIRelacionado.Enabled = false;
                rbComplementoPago.Enabled = false;
                rbDesglosadoNomina12.Enabled = false;
                rbDesglosadoConcepto.Enabled = false;
                rbReporteCompleto.Enabled = false;
                cbTipoReportes.Enabled = true;
                cbReportEspecializados.Enabled = false;
                panelReporte33.Enabled= false;
                panelReporte40.Enabled= false;
                panelReporteTodos.Enabled = false;
                return;
            }
        }

        private void rbVersionAmbos_CheckedChanged(object sender, EventArgs e)
        {
            // If the specialised list is showing, any change to Todas, checked or cleared, closes
            // the list, clears the flag and returns, so the panel layout below is skipped in that
            // call. cbTipoReportes ends disabled because its second assignment overrides the
            // first.
            if (this._isReportesEspecializados)
            {
                linkReporteEspecializados.Text = "Mostrar Reportes Especializados";
                    txtReporteEspelizado.Visible = false;
                    cbReportEspecializados.Visible = false;
                    cbTipoReportes.Enabled = true;
                    panelReporte33.Enabled= false;
                    panelReporte40.Enabled= false;
                    linkReporteEspecializados.Enabled = true;
                this._isReportesEspecializados = false;  
                cbTipoReportes.Enabled = false;
                    return;
            }

            // When Todas is checked, the Todas panel takes the shared slot and the Todas
            // specialised list is loaded. Clearing rbReporteCompleto raises its handler if it was
            // checked; that handler sets Estandarized and replaces the description written just
            // above.
            if (this.rbVersionAmbos.Checked)
            {
                this.rbTresDos.Checked = false;
                this.rbTresTres.Checked = false;
                this.rbCuatroCero.Checked = false;

                panelReporteTodos.Location = new Point(6, 22);
                panelReporteTodos.Visible = true;
                panelReporteTodos.Enabled = true;

                addComboxTodos();
                linkReporteEspecializados.Enabled = true;

                cbTipoReportes.Enabled = false;
                label1.Text = "Reporte de ambos versión:";
                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de las  versiónes 3.2, 3.3 y 4.0";
                rbCFDIRelacionado.Enabled = false;
                rbComplementoPago.Enabled = false;
                rbDesglosadoNomina12.Enabled = false;
                rbDesglosadoConcepto.Enabled = false;
                rbReporteCompleto.Enabled = false;
                cbTipoReportes.Enabled = false;
                this.rbReporteCompleto.Checked = false;
                cbReportEspecializados.Enabled = true;
                panelReporte33.Visible= false;
                panelReporte40.Visible = false;
            }
            else
            {
                // Cleared while the list is hidden: only the link is re-enabled here, and the
                // newly chosen version's handler does the rest.
                linkReporteEspecializados.Enabled = true;
            }
        }

        /// <summary>
        /// Wired to the SAT-key button but tests the internal-key button. When the user picks
        /// internal, the group clears rbClaveExterna; this handler then sees rbClaveInterna checked
        /// and records CLAVE_INTERNA.
        /// </summary>
        private void rbClaveExterna_CheckedChanged(object sender, EventArgs e)
        {
            if (rbClaveInterna.Checked)
            {
                rbClaveExterna.Checked = false;
                rbAmbasClave.Checked = false;
                _TipoclaveNomina = TipoclaveNomina.CLAVE_INTERNA;
            }
        }

        /// <summary>
        /// Mirror of the handler above: picking the SAT key clears rbClaveInterna, and this handler
        /// records CLAVE_EXTERNA. gunaButton1_Click reads the buttons again, so both paths end the
        /// same.
        /// </summary>
        private void rbClaveInterna_CheckedChanged(object sender, EventArgs e)
        {
            if (rbClaveExterna.Checked)
            {
                rbClaveInterna.Checked = false;
                rbAmbasClave.Checked = false;
                _TipoclaveNomina = TipoclaveNomina.CLAVE_EXTERNA;
            }
        }

        /// <summary>
        /// The two format handlers trigger each other, and both settle on the checked button.
        /// Example: setting rbXlsx.Checked while CSV is checked makes this handler uncheck CSV and
        /// store XLSX. rbCsv_CheckedChanged then sees CSV cleared, re-checks xlsx (no change) and
        /// stores XLSX again.
        /// </summary>
        private void rbXlsx_CheckedChanged(object sender, EventArgs e)
        {
            if (rbXlsx.Checked)
            {
                rbCsv.Checked = false;
                _TipoFormatoReporte = Common.src.Enum.TipoFormatoReporte.XLSX;
            }
            else
            {
                rbCsv.Checked = true;
                _TipoFormatoReporte = Common.src.Enum.TipoFormatoReporte.CSV;
            }
        }

        /// <summary>
        /// rbCsv starts disabled in the designer. Nómina choices and some specialised entries
        /// enable it, and setting Checked from code works even while it is disabled.
        /// </summary>
        private void rbCsv_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCsv.Checked)
            {
                rbXlsx.Checked = false;
                _TipoFormatoReporte = Common.src.Enum.TipoFormatoReporte.CSV;
            }
            else
            {
                rbXlsx.Checked = true;
                _TipoFormatoReporte = Common.src.Enum.TipoFormatoReporte.XLSX;
            }
        }

        /// <summary>
        /// Finalises the parameters from the checked buttons and closes with DialogResult.OK. Any
        /// exception inside the try, including the empty-path one, ends in the same empty-field
        /// message and leaves the form open.
        /// </summary>
        private void gunaButton1_Click(object sender, EventArgs e)
        {
            try
            {
                if (rbXlsx.Checked)
                {
                    _TipoFormatoReporte = Common.src.Enum.TipoFormatoReporte.XLSX;
                }
                else if (rbXlsx.Checked)
                {
                    _TipoFormatoReporte = Common.src.Enum.TipoFormatoReporte.CSV;
                }

                // With none of 3.3, 3.2 or 4.0 checked the choice is Todas, and that is sent as
                // TipoVersion.AMBOS.
                if (rbTresTres.Checked)
                {
                    _TipoVersion = TipoVersion.TRES_TRES;
                }
                else if (rbTresDos.Checked)
                {
                    _TipoVersion = TipoVersion.TRES_DOS;
                }
                else if (rbCuatroCero.Checked)
                {
                    _TipoVersion = TipoVersion.CUATRO_CERO;
                }
                else
                {
                    _TipoVersion = TipoVersion.AMBOS;
                }

                // Only a zero-length path is rejected; a path made of spaces passes this check.
                if (txtPath.Text.Length == 0)
                {
                    throw new Exception("La ruta del archivo se debe especificar");
                }

                // Applies only while the specialised list is showing; otherwise the choice made
                // through a panel or cbTipoReportes stands.
                if (_isReportesEspecializados)
                {
                    // Each list preselects its payments-by-rows entry while the flag is still
                    // false, so no selection change applies it. Setting it here covers a user who opens the
                    // list and keeps the first entry. Other specialised entries rely on what their
                    // SelectedIndexChanged set.
                    if (cbReportEspecializados.Text == REPORTE_PAGOS_FILAS_V33
                        || cbReportEspecializados.Text == REPORTE_PAGOS_FILAS_V40
                        || cbReportEspecializados.Text == REPORTE_PAGOS_FILAS_TODAS)
                    {
                        _TipoReportes = TipoReportes.ComplementoPago;
                        _TipoReporteColumnaFila = TipoReporteColumnaFila.FILA;
                    }
                }

                // In LISTADO_TODOS mode the checked origin button narrows the value: SAT gives
                // LISTADO_SAT and Local gives LISTADO_LOCAL. getParametrosReporte returns the
                // narrowed origin.
                if (_TipoProcedencia == TipoProcedencia.LISTADO_TODOS)
                {
                    if (rbSAT.Checked)
                    {
                        _TipoProcedencia = TipoProcedencia.LISTADO_SAT;
                    }
                    else if (rbLocal.Checked)
                    {
                        _TipoProcedencia = TipoProcedencia.LISTADO_LOCAL;
                    }
                    else if (rbAmbos.Checked)
                    {
                        _TipoProcedencia = TipoProcedencia.LISTADO_TODOS;
                    }
                }

                // The key is read from the buttons rather than from what their handlers recorded.
                // With the hidden Ambas button checked neither branch runs, and the earlier value
                // is kept.
                if (rbClaveInterna.Checked)
                {
                    _TipoclaveNomina = TipoclaveNomina.CLAVE_INTERNA;
                }
                else if (rbClaveExterna.Checked)
                {
                    _TipoclaveNomina = TipoclaveNomina.CLAVE_EXTERNA;
                }

                // Setting DialogResult before Close is what marks the close as OK for the code
                // that opened the form.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("No puedes dejar el campo vacio", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Maps the text of the chosen cbTipoReportes entry to the report kind and the matching UI:
        /// description, nómina key group, IVA link text and allowed formats. The ifs compare
        /// against distinct strings, so at most one block runs. An entry that matches none leaves
        /// the description blank and the kind unchanged.
        /// </summary>
        private void cbTipoReportes_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            txtDescripcion.Text = "";

            if (cbTipoReportes.Text == REPORTE_COMPLETO_V33)
            {
                _TipoReportes = TipoReportes.Estandarized;
                txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis.";
                desactivarGBClaveNomina();
                linkLabel1.Text = "";
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            else if (cbTipoReportes.Text == REPORTE_COMPLETO_V32)
            {
                _TipoReportes = TipoReportes.Estandarized;
                txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis";
                desactivarGBClaveNomina();
                linkLabel1.Text = "";
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if (cbTipoReportes.Text == REPORTE_CFDI_RELACIONADO_V33)
            {
                _TipoReportes = TipoReportes.CFDIRelacionado;
                txtDescripcion.Text = "Enlista los CFDIs relacionados a otros CFDI´s (ej. notas de crédito / débito, devoluciones, traslados, sustitución, entre otros).";
                desactivarGBClaveNomina();
                linkLabel1.Text = "";
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if (cbTipoReportes.Text == REPORTE_CONCEPTOS_V33)
            {
                _TipoReportes = TipoReportes.Conceptos;
                txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos incluidos en el XML para un análisis más detallado.";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            else if (cbTipoReportes.Text == REPORTE_CONCEPTOS_V32)
            {
                _TipoReportes = TipoReportes.Conceptos;
                txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos incluidos en el XML para un análisis más detallado.";
                linkLabel1.Text = "";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }

            // V3.3 nómina enables CSV but leaves the format buttons as they are, unlike the V3.2
            // nómina entries below, which force xlsx.
            if (cbTipoReportes.Text == REPORTE_NOMINA_12_V33)
            {
                _TipoReportes = TipoReportes.Nomina;
                _TipoVersionNomina = TipoVersionNomina.Version12;
                txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
                linkLabel1.Text = "";
                activarGBCLaveNomina();
                rbCsv.Enabled = true;
            }
            else if (cbTipoReportes.Text == REPORTE_NOMINA_12_V32)
            {
                _TipoReportes = TipoReportes.Nomina;
                _TipoVersionNomina = TipoVersionNomina.Version12;
                txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
                linkLabel1.Text = "";
                activarGBCLaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            // Nómina v1.1 shares the description and key group of v1.2; only the nómina version
            // stored differs.
            if (cbTipoReportes.Text == REPORTE_NOMINA_11_V32)
            {
                _TipoReportes =  TipoReportes.Nomina;
                _TipoVersionNomina =  TipoVersionNomina.Version11;
                txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
                linkLabel1.Text = "";
                activarGBCLaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }

            // The standard payments report is laid out by columns; the specialised
            // payments-by-rows entries set FILA instead.
            if (cbTipoReportes.Text == REPORTE_PAGOS_V33)
            {
                linkLabel1.Text = "";
                _TipoReportes = TipoReportes.ComplementoPago;
                txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago.";
                _TipoReporteColumnaFila = TipoReporteColumnaFila.COLUMNA;
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            // Metadata leaves the nómina version and the column/row fields untouched, so they keep
            // values from earlier choices.
            if (cbTipoReportes.Text == REPORTE_METADATA_AMBOS)
            {
                linkLabel1.Text = "";
                _TipoReportes = TipoReportes.Metadata;
                txtDescripcion.Text = "Con este reporte obtendrás los metadatos un reporte express";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
            if(cbTipoReportes.Text == REPORTE_COMPLETO_AMBOS)
            {
                _TipoReportes = TipoReportes.Estandarized;
                txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de las  versiónes 3.2, 3.3 y 4.0";
                linkLabel1.Text = "";
                desactivarGBClaveNomina();
                rbCsv.Enabled = false;
                rbXlsx.Checked = true;
            }
        }

        private void cbReportEspecializados_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including the programmatic preselection in the list
            // builders, before the flag is tested.
            cbTipoReportes.Enabled = false;
            // Three if/else-if chains follow, one per text prefix (V3.3, V4.0, Todas), and the
            // differing prefixes mean at most one branch matches. Each branch sets the report
            // kind, description, IVA link text, nómina key group and format.
            if (_isReportesEspecializados)
            {
                if (cbReportEspecializados.Text == REPORTE_PAGOS_FILAS_V33)
                {
                    cbTipoReportes.Enabled = false;
                    _TipoReportes = TipoReportes.ComplementoPago;
                    _TipoReporteColumnaFila = TipoReporteColumnaFila.FILA;
                    txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago desglosado por fila.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_DESGLOSADO_IVA_V33_ESPECIALIZADO)
                {
                    // The IVA breakdown entries are the ones that put validacionMensaje into
                    // linkLabel1, which makes the IVA amount update reachable.
                    _TipoReportes = TipoReportes.CompletoDesgIVAEspecializado;
                    txtDescripcion.Text = "Detalla por columna los impuestos trasladados IVA al 0%, 8% y 16% más la información contenida de los XMLs";
                    linkLabel1.Text = validacionMensaje;
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN)
                {
                    _TipoReportes = TipoReportes.CompletoServiciosParcialesDeConstruccion;
                    txtDescripcion.Text = "Detalla por columna los datos del complemento de servicios parciales de construcción, más la información contenida de los XMLs";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_CONCEPTOS_CUENTA_TERCERO_V33)
                {
                    _TipoReportes = TipoReportes.ConceptosCuentaTercero;
                    txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos junto con el complemento de tercero incluidos en el XML para un análisis más detallado.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_V33)
                {
                    _TipoReportes = TipoReportes.ConceptosCuentaTerceroPorClavesColumna;
                    txtDescripcion.Text = "Desglosa por columna cada uno de los conceptos de acuerdo a las claves 90111501, 90121502, 80141628 y 78111502 junto con el complemento de tercero incluidos en el XML para un análisis más detallado.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_V33_ESPECIALIZADO_1)
                {
                    // Forces CSV: the CSV button is enabled and checked, and rbCsv_CheckedChanged
                    // then stores CSV in the format field.
                    _TipoReportes = TipoReportes.Prinofen;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con nuevo ordenamieto de columnas.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = true;
                    rbCsv.Checked = true;
                    rbXlsx.Checked = false;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_V40_ESPECIALIZADO_2_V33)
                {
                    // Especializado 2 and the conversion reports check xlsx but leave
                    // rbCsv.Enabled as the previous choice set it.
                    _TipoReportes = TipoReportes.Prinofen40;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con nuevo ordenamieto de columnas, pintando las claves del tipo de comprobante (I, E, P, N, T) y quitando salto de linea en la descripción de los conceptos";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbXlsx.Enabled = true;
                    rbCsv.Checked = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_V33_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO)
                {
                    _TipoReportes = TipoReportes.PrinofenConversion;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con ordenamieto de columnas, haciendo la conversión de moneda en pesos";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbXlsx.Enabled = true;
                    rbCsv.Checked = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_IMPUESTOS_LOCALES)
                {
                    _TipoReportes = TipoReportes.ImpuestosLocales;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con el complemento impuesto local.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_V33)
                {
                    _TipoReportes = TipoReportes.InstitucionesEducativasPrivadas;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con el complemento concepto Instituciones Educativas Privadas.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_V33)
                {
                    // Checks CSV while xlsx stays selectable, so both formats remain available as
                    // the description says.
                    _TipoReportes = TipoReportes.Norvinix;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con columnas separados por pipe (|) disponible en ambos formatos (XLSX y CSV)";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = true;
                    rbCsv.Checked = true;
                }

                // Start of the V4.0 chain; its branches set the same report kinds as their V3.3
                // counterparts.
                if (cbReportEspecializados.Text == REPORTE_PAGOS_FILAS_V40)
                {
                    cbTipoReportes.Enabled = false;
                    _TipoReportes = TipoReportes.ComplementoPago;
                    _TipoReporteColumnaFila = TipoReporteColumnaFila.FILA;
                    txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago desglosado por fila.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_DESGLOSADO_IVA_V40_ESPECIALIZADO_V40)
                {
                    _TipoReportes = TipoReportes.CompletoDesgIVAEspecializado;
                    txtDescripcion.Text = "Detalla por columna los impuestos trasladados IVA al 0%, 8% y 16% más la información contenida de los XMLs";
                    linkLabel1.Text = validacionMensaje;
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN_V40)
                {
                    _TipoReportes = TipoReportes.CompletoServiciosParcialesDeConstruccion;
                    txtDescripcion.Text = "Detalla por columna los datos del complemento de servicios parciales de construcción, más la información contenida de los XMLs";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_CONCEPTOS_CUENTA_TERCERO_V40)
                {
                    _TipoReportes = TipoReportes.ConceptosCuentaTercero;
                    txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos junto con el complemento de tercero incluidos en el XML para un análisis más detallado.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_V40)
                {
                    _TipoReportes = TipoReportes.ConceptosCuentaTerceroPorClavesColumna;
                    txtDescripcion.Text = "Desglosa por columna cada uno de los conceptos de acuerdo a las claves 90111501, 90121502, 80141628 y 78111502 junto con el complemento de tercero incluidos en el XML para un análisis más detallado.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_V40_ESPECIALIZADO_1_V40)
                {
                    _TipoReportes = TipoReportes.Prinofen;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con nuevo ordenamieto de columnas.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = true;
                    rbCsv.Checked = true;
                    rbXlsx.Checked = false;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_V40_ESPECIALIZADO_2_V40)
                {
                    _TipoReportes =  TipoReportes.Prinofen40;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con nuevo ordenamieto de columnas, pintando las claves del tipo de comprobante (I, E, P, N, T) y quitando salto de linea en la descripción de los conceptos";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbXlsx.Enabled = true;
                    rbCsv.Checked = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_IMPUESTOS_LOCALES_40)
                {
                    _TipoReportes = TipoReportes.ImpuestosLocales;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con el complemento impuesto local.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_V40)
                {
                    _TipoReportes = TipoReportes.InstitucionesEducativasPrivadas;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con el complemento concepto Instituciones Educativas Privadas.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_V40)
                {
                    _TipoReportes = TipoReportes.Norvinix;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con columnas separados por pipe (|) disponible en ambos formatos (XLSX y CSV)";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = true;
                    rbCsv.Checked = true;
                }
                
                // Start of the Todas chain. Besides the Todas entries it also matches the V4.0
                // conversion entry further down, which the V4.0 chain does not test.
                if (cbReportEspecializados.Text == REPORTE_PAGOS_FILAS_TODAS)
                {
                    cbTipoReportes.Enabled = false;
                    _TipoReportes = TipoReportes.ComplementoPago;
                    _TipoReporteColumnaFila = TipoReporteColumnaFila.FILA;
                    txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago desglosado por fila.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_DESGLOSADO_IVA_TODAS_ESPECIALIZADO_TODAS)
                {
                    _TipoReportes = TipoReportes.CompletoDesgIVAEspecializado;
                    txtDescripcion.Text = "Detalla por columna los impuestos trasladados IVA al 0%, 8% y 16% más la información contenida de los XMLs";
                    linkLabel1.Text = validacionMensaje;
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_COMPLEMENTO_SERVICIOS_PARCIALES_DE_CONTRUCCIÓN_TODAS)
                {
                    _TipoReportes = TipoReportes.CompletoServiciosParcialesDeConstruccion;
                    txtDescripcion.Text = "Detalla por columna los datos del complemento de servicios parciales de construcción, más la información contenida de los XMLs";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_CONCEPTOS_CUENTA_TERCERO_TODAS)
                {
                    _TipoReportes = TipoReportes.ConceptosCuentaTercero;
                    txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos junto con el complemento de tercero incluidos en el XML para un análisis más detallado.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_CONCEPTOS_CUENTA_TERCERO_POR_CLAVES_COLUMNA_TODAS)
                {
                    _TipoReportes = TipoReportes.ConceptosCuentaTerceroPorClavesColumna;
                    txtDescripcion.Text = "Desglosa por columna cada uno de los conceptos de acuerdo a las claves 90111501, 90121502, 80141628 y 78111502 junto con el complemento de tercero incluidos en el XML para un análisis más detallado.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_TODAS_ESPECIALIZADO_1_TODAS)
                {
                    _TipoReportes = TipoReportes.Prinofen;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con nuevo ordenamieto de columnas.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = true;
                    rbCsv.Checked = true;
                    rbXlsx.Checked = false;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_IMPUESTOS_LOCALES_TODAS)
                {
                    _TipoReportes = TipoReportes.ImpuestosLocales;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con el complemento impuesto local.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_SIN_o_CON_IMPUESTOS_LOCALES_TODAS)
                {
                    // Only this Todas entry maps to a report kind of its own; the other Todas
                    // branches reuse the kinds of their V3.3 and V4.0 counterparts.
                    _TipoReportes = TipoReportes.Prinofen3;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis sin o con el complemento impuesto local.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }

                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_TODOS_ESPECIALIZADO_2_TODAS)
                {
                    _TipoReportes = TipoReportes.Prinofen40;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con nuevo ordenamieto de columnas, pintando las claves del tipo de comprobante (I, E, P, N, T) y quitando salto de linea en la descripción de los conceptos";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbXlsx.Enabled = true;
                    rbCsv.Checked = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_TODAS_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO)
                {
                    _TipoReportes = TipoReportes.PrinofenConversion;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con ordenamieto de columnas, haciendo la conversión de moneda en pesos";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbXlsx.Enabled = true;
                    rbCsv.Checked = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_V40_ESPECIALIZADO_CONVERSION_DOLAR_A_PESO)
                {
                    _TipoReportes = TipoReportes.PrinofenConversion;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con ordenamieto de columnas, haciendo la conversión de moneda en pesos";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbXlsx.Enabled = true;
                    rbCsv.Checked = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_INSTITUCIONES_EDUCATIVAS_PRIVADAS_TODAS)
                {
                    _TipoReportes = TipoReportes.InstitucionesEducativasPrivadas;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con el complemento concepto Instituciones Educativas Privadas.";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = false;
                    rbXlsx.Checked = true;
                }
                else if (cbReportEspecializados.Text == REPORTE_COMPLETO_ESPECIALIZADO_NORVINIX_TODAS)
                {
                    _TipoReportes = TipoReportes.Norvinix;
                    txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis con columnas separados por pipe (|) disponible en ambos formatos (XLSX y CSV)";
                    linkLabel1.Text = "";
                    desactivarGBClaveNomina();
                    rbCsv.Enabled = true;
                    rbCsv.Checked = true;
                }
            }
        }

        private void rbReporteCompleto_CheckedChanged(object sender, EventArgs e)
        {
            // The panel handlers do not test Checked, so each runs both when its button is checked
            // and when it is cleared. The report kind left behind comes from whichever handler of
            // the pair runs last.
            _TipoReportes = TipoReportes.Estandarized;
            txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis.";
            desactivarGBClaveNomina();
            linkLabel1.Text = "";
            rbCsv.Enabled = false;
            rbXlsx.Checked = true;
        }

        private void rbCFDIRelacionado_CheckedChanged(object sender, EventArgs e)
        {
            // Same settings as the V3.3 relations entry in cbTipoReportes_SelectedIndexChanged_1:
            // xlsx only, key group disabled and the IVA link blanked.
            _TipoReportes = TipoReportes.CFDIRelacionado;
            txtDescripcion.Text = "Enlista los CFDIs relacionados a otros CFDI´s (ej. notas de crédito / débito, devoluciones, traslados, sustitución, entre otros).";
            desactivarGBClaveNomina();
            linkLabel1.Text = "";
            rbCsv.Enabled = false;
            rbXlsx.Checked = true;
        }

        private void rbDesglosadoConcepto_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike its siblings, this handler leaves linkLabel1's text as it was.
            _TipoReportes = TipoReportes.Conceptos;
            txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos incluidos en el XML para un análisis más detallado.";
            desactivarGBClaveNomina();
            rbCsv.Enabled = false;
            rbXlsx.Checked = true;
        }

        private void rbDesglosadoNomina12_CheckedChanged(object sender, EventArgs e)
        {
            // Enables CSV for nómina without checking either format, so the current format carries
            // over, and makes the key group editable.
            _TipoReportes = TipoReportes.Nomina;
            _TipoVersionNomina = TipoVersionNomina.Version12;
            txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
            linkLabel1.Text = "";
            activarGBCLaveNomina();
            rbCsv.Enabled = true;
        }

        private void rbComplementoPago_CheckedChanged(object sender, EventArgs e)
        {
            // Payments by columns; the row layout is available only through the specialised lists.
            linkLabel1.Text = "";
            _TipoReportes = TipoReportes.ComplementoPago;
            txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago.";
            _TipoReporteColumnaFila = TipoReporteColumnaFila.COLUMNA;
            desactivarGBClaveNomina();
            rbCsv.Enabled = false;
            rbXlsx.Checked = true;
        }

        private void panel16_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Runs the IVA amount update after a Yes/No confirmation, and No cancels. The generate
        /// button is disabled across the await so no report is produced during the update.
        /// </summary>
        private async void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string mensaje = "Para generar el reporte correctamente se deben actualizar los importes Trasladados IVA del 0%, 8% y 16%. Esto puede demorar varios minutos.";
            DialogResult result = MessageBox.Show(mensaje + Environment.NewLine + Environment.NewLine + "¿Estás seguro que deseas realizar este proceso?" + Environment.NewLine + Environment.NewLine + "NOTA: Este proceso actualizará todos los importes Trasladados de todas las facturas que tengas descargadas.",
                                                  "Confirmación",
                                                  MessageBoxButtons.YesNo,
                                                  MessageBoxIcon.Question);
            if (result == DialogResult.No)
                return;
            gunaButton1.Enabled = false;
            // The helper receives the connection passed to the constructor and this form's
            // configuration.
            IActualizarImporteTralsadadoIVAHelper helper = new ActualizarImporteTralsadadoIVAHelper(_connection, configuracion);
            await helper.actualizarAsync();
            gunaButton1.Enabled = true;
        }

        /// <summary>
        /// Handles 4.0 being checked. When 4.0 is cleared it also lays out whichever of 3.3 or
        /// Todas is now checked, and it falls back to the 3.2 list otherwise.
        /// </summary>
        private void rbCuatroCero_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbCuatroCero.Checked)
            {
                panelReporte33.Visible = false;
                panelReporte40.Location = new Point(6, 22);
                // While the specialised list is shown, the 4.0 panel becomes visible but disabled,
                // so the list stays the active choice.
                if (this._isReportesEspecializados)
                {
                    panelReporte40.Visible = true;
                    panelReporte40.Enabled = false;
                }
                else
                {
                    panelReporte40.Visible = true; 
                    panelReporte40.Enabled = true;
                }

                panelReporteTodos.Visible = false;
                this.rbTresDos.Checked = false;
                this.rbVersionAmbos.Checked = false;
                this.rbTresTres.Checked = false;
                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de la versión 4.0";
                addCombox40();
                rbCFDIRelacionado.Enabled = false;
                rbComplementoPago.Enabled = false;
                rbDesglosadoNomina12.Enabled = false;
                rbDesglosadoConcepto.Enabled = false;
                rbReporteCompleto.Enabled = false;
                cbReportEspecializados.Enabled = true;
                cbTipoReportes.Enabled = false;
                linkReporteEspecializados.Enabled = true;
                return;
            }

            // Cleared while 3.3 is checked: applies the same 3.3 setup as
            // rbTresTres_CheckedChanged, so the result does not depend on which of the two
            // handlers runs last.
            if (this.rbTresTres.Checked)
            {
                this.rbTresDos.Checked = false;
                this.rbVersionAmbos.Checked = false;
                panelReporte33.Visible = true;
                panelReporte40.Visible = false;
                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de la versión 3.0";
                addCombox33();
                rbReporteCompleto.Checked = true;
                rbCFDIRelacionado.Enabled = true;
                rbComplementoPago.Enabled = true;
                rbDesglosadoNomina12.Enabled = true;
                rbDesglosadoConcepto.Enabled = true;
                rbReporteCompleto.Enabled = true;
                cbTipoReportes.Enabled = false;
                cbReportEspecializados.Enabled = true;
                return;
            }

            // Cleared while Todas is checked: applies the Todas setup and keeps the panel disabled
            // if the specialised list is shown.
            if (this.rbVersionAmbos.Checked)
            {
                panelReporte33.Visible = false;
                panelReporteTodos.Location = new Point(6, 22);

                if (this._isReportesEspecializados)
                {
                    panelReporteTodos.Visible = true;
                    panelReporteTodos.Enabled = false;
                }
                else
                {
                    panelReporteTodos.Visible = true;
                    panelReporteTodos.Enabled = true;
                }

                panelReporte33.Visible = false;
                this.rbTresDos.Checked = false;
                this.rbCuatroCero.Checked = false;
                this.rbTresTres.Checked = false;


                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de todas la versiones";
                addComboxTodos();
                rbCFDIRelacionado.Enabled = false;
                rbComplementoPago.Enabled = false;
                rbDesglosadoNomina12.Enabled = false;
                rbDesglosadoConcepto.Enabled = false;
                rbReporteCompleto.Enabled = false;
                cbReportEspecializados.Enabled = true;
                cbTipoReportes.Enabled = false;
                linkReporteEspecializados.Enabled = true;
                return;
            }
            // No other version is checked here, so the 3.2 list is loaded into cbTipoReportes.
            addCombox32();
        }

        private void rbReporteCompleto40_CheckedChanged(object sender, EventArgs e)
        {
            // Counterpart of rbReporteCompleto_CheckedChanged for the 4.0 panel, with the same
            // settings.
            this._TipoReportes = TipoReportes.Estandarized;
            this.txtDescripcion.Text = "Detalla por columna la información contenida en los XML para su análisis.";
            this.desactivarGBClaveNomina();
            linkLabel1.Text = "";
            this.rbCsv.Enabled = false;
            this.rbXlsx.Checked = true;
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // 4.0 panel relations button; it applies the same settings as the 3.3 relations
            // button.
            this._TipoReportes = TipoReportes.CFDIRelacionado;
            this.txtDescripcion.Text = "Enlista los CFDIs relacionados a otros CFDI´s (ej. notas de crédito / débito, devoluciones, traslados, sustitución, entre otros).";
            this.desactivarGBClaveNomina();
            linkLabel1.Text = "";
            this.rbCsv.Enabled = false;
            this.rbXlsx.Checked = true;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // 4.0 concepts button; like the 3.3 one, it leaves linkLabel1's text unchanged.
            this._TipoReportes = TipoReportes.Conceptos;
            this.txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos incluidos en el XML para un análisis más detallado.";
            this.desactivarGBClaveNomina();
            this.rbCsv.Enabled = false;
            this.rbXlsx.Checked = true;
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // 4.0 nómina button: stores Version12, enables the key group and allows CSV without
            // changing the checked format.
            this._TipoReportes = TipoReportes.Nomina;
            this._TipoVersionNomina = TipoVersionNomina.Version12;
            this.txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
            linkLabel1.Text = "";
            this.activarGBCLaveNomina();
            this.rbCsv.Enabled = true;
        }

        private void rbMetadata_CheckedChanged(object sender, EventArgs e)
        {
            // Metadata from the Todas panel; unlike the cbTipoReportes metadata entry, it leaves
            // linkLabel1 untouched.
            _TipoReportes = TipoReportes.Metadata;
            txtDescripcion.Text = "Con este reporte obtendrás los metadatos un reporte express";
            desactivarGBClaveNomina();
            rbCsv.Enabled = false;
            rbXlsx.Checked = true;
        }

        private void rbCompletoTodos_CheckedChanged(object sender, EventArgs e)
        {
            // The designer checks this button before attaching the handler, so the handler does
            // not run at start-up and first runs when another Todas button is picked.
            _TipoReportes = TipoReportes.Estandarized;
            txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida en los XML de las  versiónes 3.2, 3.3 y 4.0 " ;
            linkLabel1.Text = "";
            desactivarGBClaveNomina();
            rbCsv.Enabled = false;
            rbXlsx.Checked = true;
        }

        private void rbConceptosTodos_CheckedChanged(object sender, EventArgs e)
        {
            // Todas concepts button, with the same settings as the 3.3 and 4.0 concepts buttons.
            this._TipoReportes = TipoReportes.Conceptos;
            this.txtDescripcion.Text = "Desglosa por reglón cada uno de los conceptos incluidos en el XML para un análisis más detallado.";
            this.desactivarGBClaveNomina();
            this.rbCsv.Enabled = false;
            this.rbXlsx.Checked = true;
        }

        private void rbReelacionadosTodos_CheckedChanged(object sender, EventArgs e)
        {
            // Todas relations button, with the same settings as the 3.3 and 4.0 relations buttons.
            this._TipoReportes = TipoReportes.CFDIRelacionado;
            this.txtDescripcion.Text = "Enlista los CFDIs relacionados a otros CFDI´s (ej. notas de crédito / débito, devoluciones, traslados, sustitución, entre otros).";
            this.desactivarGBClaveNomina();
            linkLabel1.Text = "";
            this.rbCsv.Enabled = false;
            this.rbXlsx.Checked = true;
        }

        private void rbNomina12Todos_CheckedChanged(object sender, EventArgs e)
        {
            // Todas nómina button: stores Version12 and enables the key group and CSV.
            this._TipoReportes = TipoReportes.Nomina;
            this._TipoVersionNomina = TipoVersionNomina.Version12;
            this.txtDescripcion.Text = "Enlista los CFDIs de tipo Nómina y desglosa por columna los conceptos asociados para facilitar su análisis.";
            linkLabel1.Text = "";
            this.activarGBCLaveNomina();
            this.rbCsv.Enabled = true;
        }

        private void rbPagosTodos_CheckedChanged(object sender, EventArgs e)
        {
            // Todas payments button: a column layout with xlsx only, like the 3.3 and 4.0 payments
            // buttons.
            linkLabel1.Text = "";
            this._TipoReportes = TipoReportes.ComplementoPago;
            this.txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago.";
            this._TipoReporteColumnaFila = TipoReporteColumnaFila.COLUMNA; 
            this.desactivarGBClaveNomina();
            this.rbCsv.Enabled = false;
            this.rbXlsx.Checked = true;
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            // 4.0 payments button: a column layout; rows come only from the specialised list.
            linkLabel1.Text = "";
            this._TipoReportes = TipoReportes.ComplementoPago;
            this.txtDescripcion.Text = "Enlista únicamente los CFDIs de tipo Pago.";
            this._TipoReporteColumnaFila = TipoReporteColumnaFila.COLUMNA;
            this.desactivarGBClaveNomina();
            this.rbCsv.Enabled = false;
            this.rbXlsx.Checked = true;
        }

        private void rbAmbasClave_CheckedChanged(object sender, EventArgs e)
        {
            // Clears the other key buttons but records no key, so gunaButton1_Click finds neither
            // internal nor SAT checked and keeps the earlier _TipoclaveNomina.
            if (rbAmbasClave.Checked)
            {
                rbClaveInterna.Checked = false;
                rbClaveExterna.Checked =   false;
            }
        }
    }
}
