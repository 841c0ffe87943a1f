/*
 * Runs a dialog that lets the user pick a company RFC. On Load it builds an EmpresaDalrozoService
 * from the injected connection and the startup configuration, then a BackgroundWorker fetches the
 * company list into _empresasCIEC, and its completion handler fills a sorted drop-down. Typing in
 * the search box filters the drop-down from that cached list and queues another server query with
 * the typed text. The OK button stores the chosen RFC in _RFC, readable through getRFC after
 * closing, and sets DialogResult to OK; Cancel sets DialogResult to Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Guna.UI.WinForms;
using src.Negocio.Servicio;
using System.Linq;
using Negocio.src.Contratos.Empresas;
using Common.src.Model;
using Common.src.Model.Parametros;
using Common.src.Model.Configuraciones;
using System.Data;
using AccesoDatos.src.Contratos;
using TalleVex.src.Formularios.Notificacion;
using Negocio;

namespace TalleVex.src.Formularios.Documento_SAT
{
    public class ConusltaDocumentoSATForm : Form
    {   
        private IDbConnection _conexion;
        /// <summary>
        /// Read once, when the form is constructed, and handed to the service in the Load handler.
        /// </summary>
        private Configuracion _con = Startup.Configuracion;

        /// <summary>
        /// Read by the worker thread in findAllEmpresasAsync and replaced on the UI thread by
        /// busquedaAutomatica; the worker uses whichever instance is current when the fetch starts.
        /// </summary>
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;
        private IEnumerable<EmpresaDALROZOModel> _empresasCIEC;
        private EmpresaDalrozoService _empresaDalrozoService;
        /// <summary>
        /// The same value getRFC returns; the caller can read either one.
        /// </summary>
        public string _RFC = "";

        public string _Titulo = "Consulta Documento SAT";
        public string _TituloBoton = "Descargar";

        private Panel panel1;
        internal GroupBox GroupBox1;
        private GunaComboBox comboBoxRFC;
        internal Label Label1;
        private Panel panel2;
        private GunaAdvenceButton gunaAdvenceButton2;
        private GunaAdvenceButton gunaAdvenceButton1;
        private BackgroundWorker bwConsulta;
        internal ProgressBar pbConuslta;
        private TextBox txtBuscarRFC;
        internal Label label6;
        private IContainer components = null;

        public ConusltaDocumentoSATForm(IDbConnection connection, string titulo = null, string tituloBoton = null)
        {
            // InitializeComponent must run first: the size lock reads the designer Width and
            // Height, and the button must exist before its text is set.
            InitializeComponent();
            _conexion = connection;

            // Equal minimum and maximum sizes fix the dialog at its designer size.
            this.MinimumSize = new Size(this.Width, this.Height);
            this.MaximumSize = new Size(this.Width, this.Height);
            _Titulo = titulo;
            _TituloBoton = tituloBoton;
            this.Text = _Titulo;
            this.gunaAdvenceButton1.Text = _TituloBoton;
            this._parametrosBusquedaSQL = new ParametrosBusquedaSQL();
        }

        private void bwConsulta_DoWork(object sender, DoWorkEventArgs e)
        {
            // ProgressChanged is raised on the UI thread, so this report reaches
            // bwConsulta_ProgressChanged there rather than on the worker thread.
            bwConsulta.ReportProgress(10);
            // DoWork runs off the UI thread, so blocking on the fetch here is allowed; it also
            // guarantees _empresasCIEC is set before RunWorkerCompleted fires.
            this.findAllEmpresasAsync().Wait();
            // The flag is read only after the fetch has returned, so cancelling cannot stop a
            // query already in progress.
            if (bwConsulta.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void bwConsulta_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The report from DoWork is the only progress event, and its handler only hides the
            // bar.
            this.pbConuslta.Visible = false;
        }

        private void bwConsulta_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised back on the thread that started the worker, so the
            // combo can be filled directly here.
            this.loadEmpresas();
            pbConuslta.Visible = false;
        }

        /// <summary>
        /// Contains no await, so despite the async modifier it runs to completion synchronously on
        /// the calling thread.
        /// </summary>
        private async void loadEmpresas()
        {
            this.comboBoxRFC.Items.Clear();

            if (this._empresasCIEC != null)
            {
                foreach (var empresa in this._empresasCIEC)
                {
                    this.comboBoxRFC.Items.Add(empresa.RFC);
                }
                // SelectedIndex = 0 on an empty list would throw. Because the combo is Sorted,
                // index 0 is the alphabetically first RFC: "AAA010101AAA" before "BBB020202BBB".
                if (this.comboBoxRFC.Items.Count > 0)
                {
                    this.comboBoxRFC.SelectedIndex = 0;
                }
            }
        }

        private void ConusltaDocumentoSATForm_Load(object sender, EventArgs e)
        {
            // Built here rather than in the constructor. It must exist before RunWorkerAsync,
            // because findAllEmpresasAsync calls it from the worker thread.
            _empresaDalrozoService = new EmpresaDalrozoService(_conexion, _con, null, null);

            // RunWorkerAsync throws InvalidOperationException while a run is in progress, so a
            // load already underway is left to finish instead.
            if (!bwConsulta.IsBusy)
            {
                bwConsulta.RunWorkerAsync();
            }
        }

        private async Task findAllEmpresasAsync()
        {
            // Uses the current _parametrosBusquedaSQL. On the first load that is the empty object
            // from the constructor; on reruns it carries the Empresa filter and IsAutomatico flag
            // set by busquedaAutomatica.
            _empresasCIEC = await _empresaDalrozoService.FindAllAsync(_parametrosBusquedaSQL, null, 0, 10000000);
        }

        /// <summary>
        /// Empty until an RFC is selected or confirmed with the OK button.
        /// </summary>
        public string getRFC()
        {
            return this._RFC;
        }


        private void gunaAdvenceButton1_Click(object sender, EventArgs e)
        {
            // Set before Close, so closing keeps OK instead of the Cancel result that Close
            // assigns when DialogResult is None.
            this.DialogResult = DialogResult.OK;
            try
            {
                // An RFC already recorded by SelectedIndexChanged is kept. The combo's current
                // item is read only when none was recorded.
                if (string.IsNullOrWhiteSpace(this._RFC))
                {
                    this._RFC = this.comboBoxRFC.SelectedItem?.ToString();
                    if (string.IsNullOrWhiteSpace(_RFC))
                    {
                        throw new Exception("No se ha seleccionado ningún RFC, para eso ingrese al menos un RFC");
                    }
                }
                
                this.Close();
            }
            catch (Exception ex)
            {

                FormNotificacionConsultaError.confirmacionForm(ex.Message);
                // If the form is shown modally, assigning Cancel also ends the dialog once this
                // handler returns.
                this.DialogResult = DialogResult.Cancel;
            }

            
        }

        private void gunaAdvenceButton2_Click(object sender, EventArgs e)
        {
            // Close keeps this Cancel value, so the caller sees Cancel whether or not an RFC was
            // recorded.
            this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        private void txtBuscarRFC_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this._empresasCIEC != null)
                {   
                    // TextChanged is raised on the UI thread, so Invoke runs the delegate
                    // synchronously here.
                    Invoke(new Action(() =>
                    {
                        comboBoxRFC.Items.Clear();
                        if (!string.IsNullOrEmpty(this.txtBuscarRFC.Text))
                        {
                            foreach (var empresa in this._empresasCIEC)
                            {
                                // String.Contains is ordinal and case-sensitive: typing "abc" does
                                // not match an RFC stored as "ABC".
                                if (empresa.RFC.Contains(this.txtBuscarRFC.Text))
                                {
                                    comboBoxRFC.Items.Add(empresa.RFC);
                                }
                            }
                        }
                        else
                        {
                            foreach (var empresa in this._empresasCIEC)
                            {
                                comboBoxRFC.Items.Add(empresa.RFC);
                            }
                        }
                        // Runs after the local filter. When the rerun it may start completes,
                        // loadEmpresas refills the combo from the new query result.
                        busquedaAutomatica();
                    }));
                     
                }
            }
            catch (Exception ex)
            {

            }
            
        }

        public void busquedaAutomatica()
        {
            try
            {
                // A fresh parameter object means no field from an earlier search carries into this
                // one.
                _parametrosBusquedaSQL = new ParametrosBusquedaSQL();

                string buscar = "";

                // The server filter is upper-cased while the local filter above uses the raw text:
                // typing "abc" sends "ABC" as Empresa.
                buscar = this.txtBuscarRFC.Text.ToUpper();

                // This placeholder string must match the designer text and the values used in
                // Enter and Leave; otherwise the hint itself would be sent as a company filter.
                if (this.txtBuscarRFC.Text == "Buscar (RFC o Razón Social)")
                {
                    buscar = "";
                }

               
                this._parametrosBusquedaSQL.Empresa = buscar;
                this._parametrosBusquedaSQL.IsAutomatico = true;

                // A search typed during a load starts no second query; the parameters set above
                // are used only by a later run.
                if (!bwConsulta.IsBusy)
                {
                    // Completion of this run goes through bwConsulta_RunWorkerCompleted, which
                    // replaces the combo contents.
                    this.bwConsulta.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en buscar empresa | Mensaje: " + ex.Message); ;
            }
        }

        private void txtBuscarRFC_Leave(object sender, EventArgs e)
        {
            // Leaving the box empty restores the grey hint, and the combo is refilled with every
            // loaded RFC.
            if (this.txtBuscarRFC.Text == "")
            {
                // Assigning Text raises TextChanged before the refill below. The local filter then
                // looks for the hint inside each RFC and usually empties the combo, and
                // busquedaAutomatica treats the hint as an empty filter. The refill that follows
                // restores the full list.
                this.txtBuscarRFC.Text = "Buscar (RFC o Razón Social)";
                this.txtBuscarRFC.ForeColor = Color.DimGray;
                this.label6.Visible = false;
            }
            this.comboBoxRFC.Items.Clear();
            if (this._empresasCIEC != null)
            {
                foreach (var empresa in this._empresasCIEC)
                {
                    this.comboBoxRFC.Items.Add(empresa.RFC);
                }
            }
        }

        private void txtBuscarRFC_Enter(object sender, EventArgs e)
        {
            // Only the hint is cleared on entry; text the user typed earlier is kept.
            if (this.txtBuscarRFC.Text == "Buscar (RFC o Razón Social)")
            {
                // Assigning the empty string raises TextChanged, which lists every RFC and calls
                // busquedaAutomatica with an empty filter.
                this.txtBuscarRFC.Text = "";
                this.txtBuscarRFC.ForeColor = Color.DimGray;
                this.label6.Visible = true;
            }
        }


        private void comboBoxRFC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With DropDownList style, Text is the selected item's text, so _RFC follows every
            // selection.
            this._RFC = this.comboBoxRFC.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires every event handler used above. comboBoxRFC is set to Sorted and DropDownList
        /// here, which loadEmpresas and comboBoxRFC_SelectedIndexChanged rely on, and pbConuslta
        /// starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConusltaDocumentoSATForm));
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.gunaAdvenceButton2 = new GunaAdvenceButton();
            this.gunaAdvenceButton1 = new GunaAdvenceButton();
            this.GroupBox1 = new GroupBox();
            this.txtBuscarRFC = new TextBox();
            this.comboBoxRFC = new GunaComboBox();
            this.Label1 = new Label();
            this.bwConsulta = new BackgroundWorker();
            this.pbConuslta = new ProgressBar();
            this.label6 = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.GroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.GroupBox1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(400, 166);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.WhiteSmoke;
            this.panel2.Controls.Add(this.gunaAdvenceButton2);
            this.panel2.Controls.Add(this.gunaAdvenceButton1);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 114);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(400, 52);
            this.panel2.TabIndex = 2;
            // 
            // gunaAdvenceButton2
            // 
            this.gunaAdvenceButton2.AnimationHoverSpeed = 0.07F;
            this.gunaAdvenceButton2.AnimationSpeed = 0.03F;
            this.gunaAdvenceButton2.BackColor = Color.Transparent;
            this.gunaAdvenceButton2.BaseColor = Color.White;
            this.gunaAdvenceButton2.BorderColor = Color.FromArgb(244, 67, 54);
            this.gunaAdvenceButton2.BorderSize = 1;
            this.gunaAdvenceButton2.CheckedBaseColor = Color.FromArgb(244, 67, 54);
            this.gunaAdvenceButton2.CheckedBorderColor = Color.FromArgb(244, 67, 54);
            this.gunaAdvenceButton2.CheckedForeColor = Color.White;
            this.gunaAdvenceButton2.CheckedImage = (Image)resources.GetObject("gunaAdvenceButton2.CheckedImage");
            this.gunaAdvenceButton2.CheckedLineColor = Color.DimGray;
            this.gunaAdvenceButton2.DialogResult = DialogResult.None;
            this.gunaAdvenceButton2.FocusedColor = Color.Empty;
            this.gunaAdvenceButton2.Font = new Font("Segoe UI", 9F);
            this.gunaAdvenceButton2.ForeColor = Color.FromArgb(244, 67, 54);
            this.gunaAdvenceButton2.Image = null;
            this.gunaAdvenceButton2.ImageSize = new Size(20, 20);
            this.gunaAdvenceButton2.LineColor = Color.FromArgb(66, 58, 170);
            this.gunaAdvenceButton2.Location = new Point(12, 15);
            this.gunaAdvenceButton2.Name = "gunaAdvenceButton2";
            this.gunaAdvenceButton2.OnHoverBaseColor = Color.FromArgb(244, 67, 54);
            this.gunaAdvenceButton2.OnHoverBorderColor = Color.FromArgb(244, 67, 54);
            this.gunaAdvenceButton2.OnHoverForeColor = Color.White;
            this.gunaAdvenceButton2.OnHoverImage = null;
            this.gunaAdvenceButton2.OnHoverLineColor = Color.FromArgb(244, 67, 54);
            this.gunaAdvenceButton2.OnPressedColor = Color.Black;
            this.gunaAdvenceButton2.Radius = 4;
            this.gunaAdvenceButton2.Size = new Size(123, 27);
            this.gunaAdvenceButton2.TabIndex = 3;
            this.gunaAdvenceButton2.Text = "Cancelar";
            this.gunaAdvenceButton2.TextAlign = HorizontalAlignment.Center;
            this.gunaAdvenceButton2.Click += new EventHandler(this.gunaAdvenceButton2_Click);
            // 
            // gunaAdvenceButton1
            // 
            this.gunaAdvenceButton1.AnimationHoverSpeed = 0.07F;
            this.gunaAdvenceButton1.AnimationSpeed = 0.03F;
            this.gunaAdvenceButton1.BackColor = Color.Transparent;
            this.gunaAdvenceButton1.BaseColor = Color.White;
            this.gunaAdvenceButton1.BorderColor = Color.FromArgb(27, 114, 183);
            this.gunaAdvenceButton1.BorderSize = 1;
            this.gunaAdvenceButton1.CheckedBaseColor = Color.Gray;
            this.gunaAdvenceButton1.CheckedBorderColor = Color.Black;
            this.gunaAdvenceButton1.CheckedForeColor = Color.White;
            this.gunaAdvenceButton1.CheckedImage = (Image)resources.GetObject("gunaAdvenceButton1.CheckedImage");
            this.gunaAdvenceButton1.CheckedLineColor = Color.DimGray;
            this.gunaAdvenceButton1.DialogResult = DialogResult.None;
            this.gunaAdvenceButton1.FocusedColor = Color.Empty;
            this.gunaAdvenceButton1.Font = new Font("Segoe UI", 9F);
            this.gunaAdvenceButton1.ForeColor = Color.FromArgb(27, 114, 183);
            this.gunaAdvenceButton1.Image = null;
            this.gunaAdvenceButton1.ImageSize = new Size(20, 20);
            this.gunaAdvenceButton1.LineColor = Color.FromArgb(66, 58, 170);
            this.gunaAdvenceButton1.Location = new Point(253, 14);
            this.gunaAdvenceButton1.Name = "gunaAdvenceButton1";
            this.gunaAdvenceButton1.OnHoverBaseColor = Color.FromArgb(27, 114, 183);
            this.gunaAdvenceButton1.OnHoverBorderColor = Color.DodgerBlue;
            this.gunaAdvenceButton1.OnHoverForeColor = Color.White;
            this.gunaAdvenceButton1.OnHoverImage = null;
            this.gunaAdvenceButton1.OnHoverLineColor = Color.FromArgb(27, 114, 183);
            this.gunaAdvenceButton1.OnPressedColor = Color.Black;
            this.gunaAdvenceButton1.Radius = 4;
            this.gunaAdvenceButton1.Size = new Size(135, 27);
            this.gunaAdvenceButton1.TabIndex = 2;
            this.gunaAdvenceButton1.Text = "Descargar";
            this.gunaAdvenceButton1.TextAlign = HorizontalAlignment.Center;
            this.gunaAdvenceButton1.Click += new EventHandler(this.gunaAdvenceButton1_Click);
            // 
            // GroupBox1
            // 
            this.GroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.GroupBox1.Controls.Add(this.label6);
            this.GroupBox1.Controls.Add(this.txtBuscarRFC);
            this.GroupBox1.Controls.Add(this.comboBoxRFC);
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Font = new Font("Calibri", 11F, FontStyle.Bold);
            this.GroupBox1.Location = new Point(12, 9);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new Size(376, 101);
            this.GroupBox1.TabIndex = 1;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Selecciona un RFC";
            // 
            // txtBuscarRFC
            // 
            this.txtBuscarRFC.Font = new Font("Segoe UI", 10F);
            this.txtBuscarRFC.ForeColor = SystemColors.ButtonShadow;
            this.txtBuscarRFC.Location = new Point(184, 28);
            this.txtBuscarRFC.Name = "txtBuscarRFC";
            this.txtBuscarRFC.Size = new Size(180, 25);
            this.txtBuscarRFC.TabIndex = 132;
            this.txtBuscarRFC.Text = "Buscar (RFC o Razón Social)";
            this.txtBuscarRFC.TextChanged += new EventHandler(this.txtBuscarRFC_TextChanged);
            this.txtBuscarRFC.Enter += new EventHandler(this.txtBuscarRFC_Enter);
            this.txtBuscarRFC.Leave += new EventHandler(this.txtBuscarRFC_Leave);
            // 
            // comboBoxRFC
            // 
            this.comboBoxRFC.BackColor = Color.Transparent;
            this.comboBoxRFC.BaseColor = Color.White;
            this.comboBoxRFC.BorderColor = Color.Silver;
            this.comboBoxRFC.BorderSize = 1;
            this.comboBoxRFC.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxRFC.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRFC.FocusedColor = Color.Empty;
            this.comboBoxRFC.Font = new Font("Segoe UI", 10F);
            this.comboBoxRFC.ForeColor = Color.Black;
            this.comboBoxRFC.FormattingEnabled = true;
            this.comboBoxRFC.Location = new Point(184, 61);
            this.comboBoxRFC.Name = "comboBoxRFC";
            this.comboBoxRFC.OnHoverItemBaseColor = Color.FromArgb(1, 135, 210);
            this.comboBoxRFC.OnHoverItemForeColor = Color.White;
            this.comboBoxRFC.Radius = 4;
            this.comboBoxRFC.Size = new Size(182, 26);
            this.comboBoxRFC.Sorted = true;
            this.comboBoxRFC.TabIndex = 5;
            this.comboBoxRFC.SelectedIndexChanged += new EventHandler(this.comboBoxRFC_SelectedIndexChanged);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new Font("Calibri", 10F, FontStyle.Bold);
            this.Label1.Location = new Point(145, 66);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(36, 17);
            this.Label1.TabIndex = 67;
            this.Label1.Text = "RFC :";
            // 
            // bwConsulta
            // 
            this.bwConsulta.WorkerReportsProgress = true;
            this.bwConsulta.WorkerSupportsCancellation = true;
            this.bwConsulta.DoWork += new DoWorkEventHandler(this.bwConsulta_DoWork);
            this.bwConsulta.ProgressChanged += new ProgressChangedEventHandler(this.bwConsulta_ProgressChanged);
            this.bwConsulta.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwConsulta_RunWorkerCompleted);
            // 
            // pbConuslta
            // 
            this.pbConuslta.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pbConuslta.Location = new Point(-17, -2);
            this.pbConuslta.Name = "pbConuslta";
            this.pbConuslta.Size = new Size(487, 5);
            this.pbConuslta.TabIndex = 115;
            this.pbConuslta.Value = 99;
            this.pbConuslta.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Calibri", 10F);
            this.label6.Location = new Point(13, 33);
            this.label6.Name = "label6";
            this.label6.Size = new Size(168, 17);
            this.label6.TabIndex = 134;
            this.label6.Text = "Buscar (RFC o Razón Social) :";
            this.label6.Visible = false;
            // 
            // ConusltaDocumentoSATForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 166);
            this.Controls.Add(this.pbConuslta);
            this.Controls.Add(this.panel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConusltaDocumentoSATForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Consulta Documento SAT";
            this.Load += new EventHandler(this.ConusltaDocumentoSATForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
