/*
 * Shows a modal dialog that collects report options for one catalog type and hands them back as a
 * report parameter builder. The catalog passed to the constructor is applied only when Load fires:
 * it fills the report combo with a single entry, and only for withholdings it fills the
 * complements list and enables csv. The combo and radio handlers keep the report-type and format
 * fields current as the user interacts. The generate button checks the path and collects the
 * checked complements. The caller then reads everything through getParametrosReporte once the
 * dialog has closed. Choosing a folder writes it into the shared configuration and saves it at
 * once, so the next dialog opens with that folder.
 */
using Common.src.Enum;
using TalleVex.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using Common.src.Model.Configuraciones;
using TalleVex.src.Impl.Forms.ListViewItemProcesar.WSSAT.CIEC;
using Negocio;
namespace TalleVex.src.Formularios.Reporteador
{
    /// <summary>
    /// Dialog that gathers format, output folder, report type and, for withholdings only, the
    /// selected complements; the caller reads the result through getParametrosReporte after it
    /// closes.
    /// </summary>
    public class FormsReporteadorCatalogo : Form
    {
        /// <summary>
        /// These labels are both the combo's items and the values
        /// cbTipoReportes_SelectedIndexChanged compares the combo's Text with, so a label change
        /// must keep the two ends equal.
        /// </summary>
        public static string REPORTE_COMPLETO = "- Reporte Completo";
        public static string REPORTE_PROVEEDORES = "- Reporte Proveedores";
        public static string REPORTE_CLIENTES = "- Reporte Clientes";
        public static string REPORTE_HISTORIAL = "- Reporte Historial Consulta CIEC";
        public static string REPORTE_RETENCION = "- Reporte Retenciones";
        public static string REPORTE_EMPLEADOS = "- Reporte Empleados";

        /// <summary>
        /// Set once in the constructor and read only from Load onward; it decides the report entry
        /// offered, whether complements are listed and whether csv is enabled.
        /// </summary>
        private readonly TipoCatalogo _tipoCatalogo;
        public string Path { get; set; }
        /// <summary>
        /// Taken from Startup.Configuracion when the form is constructed. Load reads the saved
        /// folder from it, and button4_Click writes the new folder into it before saving.
        /// </summary>
        Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// Holds the enum's default until a radio handler or the generate click assigns it.
        /// </summary>
        private TipoFormatoReporte _TipoFormatoReporte;
        /// <summary>
        /// Assigned only in cbTipoReportes_SelectedIndexChanged, which addCombox triggers during
        /// Load.
        /// </summary>
        private TipoReportes _TipoReportes;
        /// <summary>
        /// Filled only for withholdings; for other catalogs it stays null and the list box stays
        /// empty.
        /// </summary>
        private List<CheckedListBoxItem> _listaComplementos;
        /// <summary>
        /// Null until the generate button is clicked, so getParametrosReporte passes null if it is
        /// called before that.
        /// </summary>
        private List<string> _listaComplementosReporte;

        private Panel panel1;
        internal GroupBox groupBox2;
        internal RadioButton rbXlsx;
        internal RadioButton rbCsv;
        internal GroupBox GbComplemento;
        internal LinkLabel linkReporteEspecializados;
        internal Label txtReporteEspelizado;
        internal ComboBox cbReportEspecializados;
        internal Label label2;
        internal Label label1;
        internal ComboBox cbTipoReportes;
        internal Label txtDescripcion;
        internal Button button1;
        internal Button BtnIniciarPrueba;
        private GroupBox groupBox1;
        internal TextBox txtPath;
        internal Button button4;
        private Panel panel2;
        private Guna.UI.WinForms.GunaElipse gunaElipse1;
        private CheckedListBox checkedListBox1;
        internal Label label3;
        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components = null;

        public FormsReporteadorCatalogo(TipoCatalogo tipoCatalogo)
        {
            // Must run before anything touches a control, since it creates every control and
            // attaches every handler, Load included.
            InitializeComponent();
            this._tipoCatalogo = tipoCatalogo;
        }

        private void FormsReporteadorCatalogo_Load(object sender, EventArgs e)
        {
            // Leaves the box empty for catalogs other than withholdings, so BtnIniciarPrueba finds
            // no checked items for them.
            checkedListBox1.Items.Clear();
            // The complements list is enabled and filled only for withholdings; for every other
            // catalog it stays disabled and empty.
            if (_tipoCatalogo == TipoCatalogo.Retenciones)
            {
                checkedListBox1.Enabled = true;
                label3.Enabled = true;
                addComplementos();
            }
            // Replaces the designer title with one naming the catalog.
            this.Text = "Reporteador " + TipoCatalogoParse.parseEnumToString(_tipoCatalogo);
            // Runs after the complements are filled; selecting the single entry here is what sets
            // _TipoReportes.
            this.addCombox();
            // Preloads the folder last chosen in button4_Click, which writes it to the settings.
            this.txtPath.Text = configuracion.Reporte.PathReporteCatalogos;
        }

        private void saveConfig(Configuracion configuracion)
        {
            // A fresh service is built for each save; only button4_Click calls this method.
            IConfiguracionService configuracionService = new ConfiguracionService();
            configuracionService.save(configuracion);
        }

        private void addComplementos()
        {
            // Rebuilt on each call, so calling again replaces the items rather than appending to
            // them.
            _listaComplementos = new List<CheckedListBoxItem>();
            //Set the list of entities
            _listaComplementos.Add(
                new CheckedListBoxItem { RFC = "Intereses" });
            _listaComplementos.Add(
                new CheckedListBoxItem { RFC = "Dividendos" });
            _listaComplementos.Add(
                new CheckedListBoxItem { RFC = "Arrendamiento En Fideicomiso" });
            _listaComplementos.Add(
              new CheckedListBoxItem { RFC = "Operaciones con derivados" });
            _listaComplementos.Add(
                new CheckedListBoxItem { RFC = "Servicios Plataformas Tecnologicas" });
            _listaComplementos.Add(
               new CheckedListBoxItem { RFC = "Intereses Hipotecarios" });
            //Listar elementos agregados
            this.checkedListBox1.Items.Clear();
            // BtnIniciarPrueba later stores each checked item's ToString() result, so the report
            // receives whatever text CheckedListBoxItem produces, not the item object.
            this.checkedListBox1.Items.AddRange(_listaComplementos.ToArray());
        }


        /// <summary>
        /// Each catalog adds exactly one entry. If no branch matches, the combo stays empty and
        /// _TipoReportes keeps its default.
        /// </summary>
        private void addCombox()
        {
            this.cbTipoReportes.Items.Clear();
            // DropDownList makes Text equal to the selected item, which
            // cbTipoReportes_SelectedIndexChanged compares against these constants.
            this.cbTipoReportes.DropDownStyle = ComboBoxStyle.DropDownList;
            // Only the Cliente and Proveedor checks are chained with else. The rest are separate
            // ifs, but the catalog equals one value, so at most one branch adds an entry.
            if (this._tipoCatalogo == TipoCatalogo.Cliente)
            {
                this.cbTipoReportes.Items.Add(REPORTE_CLIENTES);
                // Setting SelectedItem raises SelectedIndexChanged, which fills the description
                // and the report type on load.
                this.cbTipoReportes.SelectedItem = REPORTE_CLIENTES;
            }
            else if (this._tipoCatalogo == TipoCatalogo.Proveedor)
            {
                this.cbTipoReportes.Items.Add(REPORTE_PROVEEDORES);
                this.cbTipoReportes.SelectedItem = REPORTE_PROVEEDORES;
            }
            if (this._tipoCatalogo == TipoCatalogo.Empleado)
            {
                this.cbTipoReportes.Items.Add(REPORTE_EMPLEADOS);
                this.cbTipoReportes.SelectedItem = REPORTE_EMPLEADOS;
            }
            if (this._tipoCatalogo == TipoCatalogo.Consultas)
            {
                this.cbTipoReportes.Items.Add(REPORTE_HISTORIAL);
                this.cbTipoReportes.SelectedItem = REPORTE_HISTORIAL;
            }
            if (this._tipoCatalogo == TipoCatalogo.Retenciones)
            {
                this.cbTipoReportes.Items.Add(REPORTE_RETENCION);
                this.cbTipoReportes.SelectedItem = REPORTE_RETENCION;
                // csv stays disabled by the designer for every other catalog, so they can only
                // produce xlsx.
                this.rbCsv.Enabled = true;
            }

           
        }

        /// <summary>
        /// Takes the path from txtPath rather than Path, so a folder preloaded from settings is
        /// used even if the picker is never opened.
        /// </summary>
        public global::Reporteador.src.ParametrosBuilder getParametrosReporte()
        {
           // Returns the builder itself, holding whatever the handlers left in the fields at the
           // moment of the call.
           return new global::Reporteador.src.ParametrosBuilder()
                .addTipoFormato(_TipoFormatoReporte)
                .addTipoReportes(this._TipoReportes)
                .addTipoCatalogo(this._tipoCatalogo)
                .addListaComplementosRetencion(this._listaComplementosReporte)
                .addPath(this.txtPath.Text);
        }

        /// <summary>
        /// The chosen folder is written to the shared configuration and saved immediately, without
        /// waiting for the report to be generated.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            // On Cancel nothing changes, so txtPath keeps the preloaded or earlier folder and the
            // settings are not saved.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                Path = folderBrowserDialog1.SelectedPath.ToString();
                this.txtPath.Text = this.Path;
                configuracion.Reporte.PathReporteCatalogos = Path;
                saveConfig(configuracion);
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// This button's DialogResult is OK, so the form closes once this handler returns, unless the
        /// handler resets DialogResult on an error; whatever fields it has set by then are what
        /// getParametrosReporte passes on.
        /// </summary>
        private void BtnIniciarPrueba_Click(object sender, EventArgs e)
        {
            // A new list on every click, so checks from an earlier click do not pile up; until the
            // first click the list is null.
            _listaComplementosReporte = new List<string>();

            // Any exception here, including the one for an empty path, shows the same message and
            // keeps the dialog open.
            try
            {

                // The format is read again from the radios here because the designer checks rbXlsx
                // before its CheckedChanged handler is attached, so that handler never ran for the
                // initial state.
                if (rbXlsx.Checked)
                {
                    _TipoFormatoReporte = TipoFormatoReporte.XLSX;

                }
                else if (rbCsv.Checked)
                {
                    _TipoFormatoReporte = TipoFormatoReporte.CSV;
                }
                // txtPath is disabled in the designer, so only the folder picker or the saved
                // setting can fill it. An empty saved setting with no folder picked ends here.
                if (this.txtPath.Text.Length == 0)
                {
                    throw new Exception("La ruta del archivo se debe especificar");
                }

                // Outside the withholdings catalog the list box is left empty, so nothing is added
                // and the list stays empty.
                if (checkedListBox1.CheckedItems.Count > 0)
                {
                    foreach (object lista in checkedListBox1.CheckedItems)
                    {
                        _listaComplementosReporte.Add(lista.ToString());
                    }
                }

            }
            catch (Exception)
            {
                MessageBox.Show("No puedes dejar el campo vacio", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Resetting to None cancels the close that the button's OK result would otherwise
                // cause, so the user can pick a folder and retry.
                this.DialogResult = DialogResult.None;
            }
        }

        private void cbTipoReportes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first, so text matching no constant leaves the description empty and
            // _TipoReportes unchanged.
            this.txtDescripcion.Text = "";

            // For example, for the withholdings catalog addCombox selects "- Reporte Retenciones",
            // the last branch matches and _TipoReportes becomes REPORTE_RETENCIONES. The other
            // four entries all assign REPORTE_EMPLEADOS and differ only in description.
            if (this.cbTipoReportes.Text == REPORTE_EMPLEADOS)
            {
                this._TipoReportes = TipoReportes.REPORTE_EMPLEADOS;
                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida de los empleados.";
            }
            else if (this.cbTipoReportes.Text == REPORTE_PROVEEDORES)
            {
                this._TipoReportes = TipoReportes.REPORTE_EMPLEADOS;
                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida de los proveedores.";
            }
            else if (this.cbTipoReportes.Text == REPORTE_CLIENTES)
            {
                this._TipoReportes = TipoReportes.REPORTE_EMPLEADOS;
                this.txtDescripcion.Text = "En este reporte encontraras en un listado la información mas relevante contenida de los clientes.";
            }
            else if (this.cbTipoReportes.Text == REPORTE_HISTORIAL)
            {
                this._TipoReportes = TipoReportes.REPORTE_EMPLEADOS;
                this.txtDescripcion.Text = "En este reporte encontraras en un listado de las consultas hechas por la CIEC";
            }
            else if (this.cbTipoReportes.Text == REPORTE_RETENCION)
            {
                this._TipoReportes = TipoReportes.REPORTE_RETENCIONES;
                this.txtDescripcion.Text = "En este reporte encontraras la información detallada por columna de los CFDIs de retención";
            }
        }

        /// <summary>
        /// The two radio handlers set each other, and the recursion ends because Checked raises
        /// CheckedChanged only when its value actually changes.
        /// </summary>
        private void rbXlsx_CheckedChanged(object sender, EventArgs e)
        {
            if (rbXlsx.Checked)
            {
                this.rbCsv.Checked = false;
                this._TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
            else
            {
                this.rbCsv.Checked = true;
                this._TipoFormatoReporte = TipoFormatoReporte.CSV;
            }
        }

        /// <summary>
        /// Clicking csv shows the trace. rbCsv turns true and this handler sets rbXlsx false.
        /// rbXlsx's handler then sees it unchecked and sets rbCsv true, which raises nothing
        /// because it is already true, and assigns CSV. Back here CSV is assigned again.
        /// </summary>
        private void rbCsv_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCsv.Checked)
            {
                this.rbXlsx.Checked = false;
                this._TipoFormatoReporte = TipoFormatoReporte.CSV;
            }
            else
            {
                this.rbXlsx.Checked = true;
                this._TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
        }

        /// <summary>
        /// ItemCheck fires before the box updates its own state, so e.NewValue, not the current
        /// state, is copied into the item.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Every item comes from addComplementos, so the cast always yields a
            // CheckedListBoxItem.
            CheckedListBoxItem item = checkedListBox1.Items[e.Index] as CheckedListBoxItem;
            item.CheckState = e.NewValue;
        }

        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran. It owns the components
            // registered with it, such as the Guna ellipse.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and attaches the handlers. Catalog-specific state is applied later
        /// by Load. button1, the specialised-report link, its label and its combo are created
        /// hidden and have no handlers attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormsReporteadorCatalogo));
            this.panel1 = new Panel();
            this.groupBox2 = new GroupBox();
            this.rbXlsx = new RadioButton();
            this.rbCsv = new RadioButton();
            this.GbComplemento = new GroupBox();
            this.linkReporteEspecializados = new LinkLabel();
            this.txtReporteEspelizado = new Label();
            this.cbReportEspecializados = new ComboBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.cbTipoReportes = new ComboBox();
            this.txtDescripcion = new Label();
            this.button1 = new Button();
            this.groupBox1 = new GroupBox();
            this.txtPath = new TextBox();
            this.button4 = new Button();
            this.panel2 = new Panel();
            this.BtnIniciarPrueba = new Button();
            this.gunaElipse1 = new Guna.UI.WinForms.GunaElipse(this.components);
            this.checkedListBox1 = new CheckedListBox();
            this.label3 = new Label();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.GbComplemento.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.txtReporteEspelizado);
            this.panel1.Controls.Add(this.cbReportEspecializados);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.GbComplemento);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(483, 481);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbXlsx);
            this.groupBox2.Controls.Add(this.rbCsv);
            this.groupBox2.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new Point(12, 339);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(452, 55);
            this.groupBox2.TabIndex = 89;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Formato";
            // 
            // rbXlsx
            // 
            this.rbXlsx.AutoSize = true;
            this.rbXlsx.Checked = true;
            this.rbXlsx.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rbXlsx.Location = new Point(98, 22);
            this.rbXlsx.Name = "rbXlsx";
            this.rbXlsx.Size = new Size(50, 22);
            this.rbXlsx.TabIndex = 2;
            this.rbXlsx.TabStop = true;
            this.rbXlsx.Tag = "";
            this.rbXlsx.Text = "xlsx";
            this.rbXlsx.UseVisualStyleBackColor = true;
            this.rbXlsx.CheckedChanged += new EventHandler(this.rbXlsx_CheckedChanged);
            // 
            // rbCsv
            // 
            this.rbCsv.AutoSize = true;
            this.rbCsv.Enabled = false;
            this.rbCsv.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rbCsv.Location = new Point(319, 22);
            this.rbCsv.Name = "rbCsv";
            this.rbCsv.Size = new Size(45, 22);
            this.rbCsv.TabIndex = 75;
            this.rbCsv.Text = "csv";
            this.rbCsv.UseVisualStyleBackColor = true;
            this.rbCsv.CheckedChanged += new EventHandler(this.rbCsv_CheckedChanged);
            // 
            // GbComplemento
            // 
            this.GbComplemento.Controls.Add(this.label3);
            this.GbComplemento.Controls.Add(this.checkedListBox1);
            this.GbComplemento.Controls.Add(this.linkReporteEspecializados);
            this.GbComplemento.Controls.Add(this.label2);
            this.GbComplemento.Controls.Add(this.label1);
            this.GbComplemento.Controls.Add(this.cbTipoReportes);
            this.GbComplemento.Controls.Add(this.txtDescripcion);
            this.GbComplemento.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GbComplemento.Location = new Point(12, 81);
            this.GbComplemento.Name = "GbComplemento";
            this.GbComplemento.Size = new Size(452, 259);
            this.GbComplemento.TabIndex = 88;
            this.GbComplemento.TabStop = false;
            this.GbComplemento.Text = "Tipo de Reporte";
            // 
            // linkReporteEspecializados
            // 
            this.linkReporteEspecializados.AutoSize = true;
            this.linkReporteEspecializados.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.linkReporteEspecializados.LinkColor = Color.FromArgb(67, 157, 230);
            this.linkReporteEspecializados.Location = new Point(240, 18);
            this.linkReporteEspecializados.Name = "linkReporteEspecializados";
            this.linkReporteEspecializados.Size = new Size(188, 15);
            this.linkReporteEspecializados.TabIndex = 76;
            this.linkReporteEspecializados.TabStop = true;
            this.linkReporteEspecializados.Text = "Mostrar Reportes Especializados";
            this.linkReporteEspecializados.Visible = false;
            // 
            // txtReporteEspelizado
            // 
            this.txtReporteEspelizado.AutoSize = true;
            this.txtReporteEspelizado.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtReporteEspelizado.Location = new Point(28, 382);
            this.txtReporteEspelizado.Name = "txtReporteEspelizado";
            this.txtReporteEspelizado.Size = new Size(143, 15);
            this.txtReporteEspelizado.TabIndex = 75;
            this.txtReporteEspelizado.Text = "Reportes Especializados:";
            this.txtReporteEspelizado.Visible = false;
            // 
            // cbReportEspecializados
            // 
            this.cbReportEspecializados.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReportEspecializados.FlatStyle = FlatStyle.System;
            this.cbReportEspecializados.Font = new Font("Calibri", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cbReportEspecializados.FormattingEnabled = true;
            this.cbReportEspecializados.Location = new Point(28, 398);
            this.cbReportEspecializados.Name = "cbReportEspecializados";
            this.cbReportEspecializados.Size = new Size(403, 22);
            this.cbReportEspecializados.TabIndex = 74;
            this.cbReportEspecializados.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(19, 183);
            this.label2.Name = "label2";
            this.label2.Size = new Size(76, 15);
            this.label2.TabIndex = 73;
            this.label2.Text = "Descripción:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(16, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(58, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Reportes:";
            // 
            // cbTipoReportes
            // 
            this.cbTipoReportes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTipoReportes.FlatStyle = FlatStyle.System;
            this.cbTipoReportes.Font = new Font("Calibri", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cbTipoReportes.FormattingEnabled = true;
            this.cbTipoReportes.Location = new Point(19, 40);
            this.cbTipoReportes.Name = "cbTipoReportes";
            this.cbTipoReportes.Size = new Size(403, 22);
            this.cbTipoReportes.TabIndex = 0;
            this.cbTipoReportes.SelectedIndexChanged += new EventHandler(this.cbTipoReportes_SelectedIndexChanged);
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.BackColor = Color.White;
            this.txtDescripcion.BorderStyle = BorderStyle.FixedSingle;
            this.txtDescripcion.FlatStyle = FlatStyle.Flat;
            this.txtDescripcion.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDescripcion.Location = new Point(20, 198);
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(399, 54);
            this.txtDescripcion.TabIndex = 72;
            // 
            // button1
            // 
            this.button1.BackColor = Color.FromArgb(44, 204, 108);
            this.button1.DialogResult = DialogResult.Yes;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(-57, 18);
            this.button1.Name = "button1";
            this.button1.Size = new Size(161, 41);
            this.button1.TabIndex = 82;
            this.button1.Text = "Previsualización";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPath);
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new Point(12, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(452, 57);
            this.groupBox1.TabIndex = 86;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ruta del reporte";
            // 
            // txtPath
            // 
            this.txtPath.Enabled = false;
            this.txtPath.Location = new Point(19, 19);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(400, 23);
            this.txtPath.TabIndex = 5;
            // 
            // button4
            // 
            this.button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button4.FlatAppearance.BorderSize = 0;
            this.button4.FlatStyle = FlatStyle.Flat;
            this.button4.Font = new Font("Microsoft Sans Serif", 8F);
            this.button4.ForeColor = Color.White;
            this.button4.Image = Resources.carpeta_abierta_variante_blanco_y_negro__1_;
            this.button4.Location = new Point(418, 19);
            this.button4.Name = "button4";
            this.button4.Size = new Size(31, 24);
            this.button4.TabIndex = 6;
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.WhiteSmoke;
            this.panel2.Controls.Add(this.BtnIniciarPrueba);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 405);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(483, 76);
            this.panel2.TabIndex = 90;
            // 
            // BtnIniciarPrueba
            // 
            this.BtnIniciarPrueba.BackColor = Color.FromArgb(44, 204, 108);
            this.BtnIniciarPrueba.DialogResult = DialogResult.OK;
            this.BtnIniciarPrueba.FlatAppearance.BorderSize = 0;
            this.BtnIniciarPrueba.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 192, 0);
            this.BtnIniciarPrueba.FlatStyle = FlatStyle.Flat;
            this.BtnIniciarPrueba.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.BtnIniciarPrueba.ForeColor = Color.White;
            this.BtnIniciarPrueba.Location = new Point(110, 18);
            this.BtnIniciarPrueba.Name = "BtnIniciarPrueba";
            this.BtnIniciarPrueba.Size = new Size(266, 41);
            this.BtnIniciarPrueba.TabIndex = 74;
            this.BtnIniciarPrueba.Text = "Generar Reporte";
            this.BtnIniciarPrueba.UseVisualStyleBackColor = false;
            this.BtnIniciarPrueba.Click += new EventHandler(this.BtnIniciarPrueba_Click);
            // 
            // gunaElipse1
            // 
            this.gunaElipse1.Radius = 3;
            this.gunaElipse1.TargetControl = this.BtnIniciarPrueba;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.BackColor = Color.White;
            this.checkedListBox1.BorderStyle = BorderStyle.FixedSingle;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Enabled = false;
            this.checkedListBox1.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new Point(19, 82);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new Size(403, 92);
            this.checkedListBox1.TabIndex = 91;
            this.checkedListBox1.ItemCheck += new ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(19, 65);
            this.label3.Name = "label3";
            this.label3.Size = new Size(383, 15);
            this.label3.TabIndex = 92;
            this.label3.Text = "Complementos (Selecciona los complementos a pintar en el reporte):";
            // 
            // FormsReporteadorCatalogo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(483, 481);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new Size(499, 520);
            this.Name = "FormsReporteadorCatalogo";
            this.RightToLeftLayout = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Generador de reportes";
            this.Load += new EventHandler(this.FormsReporteadorCatalogo_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.GbComplemento.ResumeLayout(false);
            this.GbComplemento.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
