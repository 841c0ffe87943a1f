/*
 * Shows company logos ten rows per page in a grid, with add, edit, delete and search. The fields
 * NPag_SAT, NDesdeSAT and NFilasPaginaSAT hold the paging state, and _paremetros holds the search
 * filter. The navigation buttons, the search combo and the form's VisibleChanged event change that
 * state and then start bwLogo, which runs the query on a worker thread. When the worker finishes,
 * the page label and the grid are refreshed. Adding or editing opens FormAddLogo modally while
 * this window is hidden, and showing it again triggers the reload.
 */
using AccesoDatos.src.Contratos.Logos;
using Bunifu.Framework.UI;
using TalleVex.src.Impl.Forms.ListViewItemProcesar.Catalogos.Logos;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.Properties;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Guna.UI.WinForms;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Servicio.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Catalogos
{
    /// <summary>
    /// Catalog window for company logos keyed by RFC. Rows are fetched ten at a time by bwLogo, and
    /// the grid is only filled in RunWorkerCompleted, which runs back on the UI thread.
    /// </summary>
    public class FormLogosCatalogos : Form
    {
        /// <summary>
        /// Created in the constructor. It serves the paged query, the unfiltered full list used for
        /// counting and for the combo, and deletion by RFC.
        /// </summary>
        private LogoService _logoService;

        /// <summary>
        /// Kept so that each FormAddLogo dialog can be given the same connection and configuration.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Holds the most recently fetched page. findAllLogo replaces it, sometimes from the worker
        /// thread, and readLogoViewAsync reads it on the UI thread.
        /// </summary>
        private IEnumerable<LogoModel> _logos;

        private Configuracion _configuracion;

        /// <summary>
        /// Stays null until Load runs. findAllLogo writes into it, so it must exist before any
        /// query starts.
        /// </summary>
        private ParametrosBusquedaSQL _paremetros;

        private Panel panel1;
        private Panel panel27;
        internal Panel panel16;
        private Panel panel12;
        private BunifuImageButton bunifuImageButton9;
        private Panel panel29;
        internal Button button4;
        internal Button button6;
        internal Button button8;
        internal Label LabelPaginas_SAT;
        internal Button button11;
        private Panel panel2;
        internal Button button9;
        private Label label7;
        private BunifuElipse bunifuElipse1;
        internal Button button2;
        private BunifuElipse bunifuElipse2;
        private BunifuElipse bunifuElipse3;
        private BunifuDragControl bunifuDragControl1;
        private BunifuDragControl bunifuDragControl2;
        private BunifuCustomDataGrid bunifuCustomDataGrid1;
        private BackgroundWorker bwLogo;
        internal ProgressBar pbTodos;
        private GunaButton gunaButton1;
        internal NumericUpDown NumericUpDown2SAT;
        private BunifuElipse bunifuElipse4;
        private Panel panel7;
        private BunifuImageButton bunifuImageButton2;
        private BunifuImageButton bunifuImageButton1;
        private GunaComboBox gunaComboBox1;
        private DataGridViewTextBoxColumn Numero;
        private DataGridViewTextBoxColumn RFC;
        private DataGridViewTextBoxColumn FechaCreacion;
        private DataGridViewTextBoxColumn FechaActualizacion;
        private DataGridViewImageColumn Logo;
        private DataGridViewImageColumn Modificar;
        private DataGridViewImageColumn Eliminar;
        /// <summary>
        /// The hidden Path column carries the logo's file path, which the delete and edit actions
        /// read from the current row.
        /// </summary>
        private DataGridViewTextBoxColumn Path;

        /// <summary>
        /// Current page, 1-based. It is never below 1 and never above NumericUpDown2SAT.Maximum.
        /// </summary>
        private int NPag_SAT = 1;

        /// <summary>
        /// Row offset and page size passed to the query.
        /// Page 3 gives offset (3 * 10) - 10 = 20 and fetches 10 rows.
        /// </summary>
        private int NDesdeSAT = 0;
        /// <summary>
        /// Row count sent to the query. The navigation handlers reset it to NReg_SAT each time they
        /// move.
        /// </summary>
        private int NFilasPaginaSAT = 10;

        /// <summary>
        /// Rows per page, used both for the offset formula and for the page count in
        /// SetearNumericUpDown_Logos.
        /// </summary>
        private int NReg_SAT = 10;

        /// <summary>
        /// Sort direction passed to the query. The spaces around it are part of the value.
        /// </summary>
        private string SqlDescAscTodos = " DESC ";

        private IContainer components = null;

        /// <summary>
        /// The service is built only after both the connection and the configuration are stored,
        /// because it takes both.
        /// </summary>
        public FormLogosCatalogos(IDbConnection connection, Configuracion configuracion)
        {
            _connection = connection;

            InitializeComponent();
            
            _configuracion = configuracion;

            _logoService = new LogoService(_connection, _configuracion);

            // Starts as an empty list so the grid can be read before the first query finishes.
            _logos = new List<LogoModel>();
        }

        /// <summary>
        /// Closes the form. The window has no border, so this button stands in for the title bar
        /// close box.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormLogosCatalogos_Load(object sender, EventArgs e)
        {
            // A new parameter object on each Load means the search text starts empty.
            _paremetros = new ParametrosBusquedaSQL(); 

            // Not awaited, so the list may not be loaded when the next line runs. The grid is
            // filled by the bwLogo run started below.
            findAllLogo();

            // Setting SelectedIndex to 0 in loadLogos raises SelectedIndexChanged, which also
            // tries to start bwLogo. Whichever start comes second is skipped while the worker is
            // busy.
            loadLogos();
            
            if (!bwLogo.IsBusy)
            {
                bwLogo.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Stamps the source type on the shared parameters, then queries one page with the current
        /// offset, page size and sort order. Load and the cell-click handler await it on the UI
        /// thread, and bwLogo_DoWork blocks on it.
        /// </summary>
        public async Task findAllLogo()
        {
            _paremetros.TipoProcedencia = TipoProcedencia.CatalogoLogos;
            
            _logos = await _logoService.getAllWhereAsync(_paremetros, NDesdeSAT, NFilasPaginaSAT, SqlDescAscTodos);

            return;
        }

        /// <summary>
        /// Runs synchronously on the UI thread. It passes the grid and the current _logos to
        /// ListViewLogo.read.
        /// </summary>
        public void readLogoViewAsync()
        {
            IListViewLogo listViewLogo = new ListViewLogo();

            listViewLogo.read(bunifuCustomDataGrid1, _logos);
        }

        /// <summary>
        /// Runs on every repaint of a row, so the number and height are written again each time the
        /// row is drawn.
        /// </summary>
        private void bunifuCustomDataGrid1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Column 0 shows the row position within the current page, so every page is numbered
            // from 1.
            bunifuCustomDataGrid1.Rows[e.RowIndex].Cells[0].Value = (e.RowIndex + 1).ToString();
            // Tall rows leave room for the logo image column.
            bunifuCustomDataGrid1.Rows[e.RowIndex].Height = 80;
        }

        /// <summary>
        /// Declared async void because it is an event handler. Exceptions thrown inside the try
        /// block are logged and shown to the user, not propagated.
        /// </summary>
        private async void bunifuCustomDataGrid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Compares the column Name set in InitializeComponent, not the header text.
                if (bunifuCustomDataGrid1.Columns[e.ColumnIndex].Name == "Eliminar")
                {
                    // These values come from CurrentRow. Clicking a cell's content makes its row
                    // current first.
                    string RFCEmpresa = bunifuCustomDataGrid1.CurrentRow.Cells["RFC"].Value.ToString();
                    string path = bunifuCustomDataGrid1.CurrentRow.Cells["Path"].Value.ToString();

                    if (MessageBox.Show("¿Estás seguro que desea eliminar el logo de " + RFCEmpresa + "?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The success notice appears only when delete returns true. The file
                        // removal below runs whatever the result.
                        bool isDelete = _logoService.delete(RFCEmpresa);

                        if (isDelete)
                        {
                            FormNotificacionConsulta.confirmacionForm("Logo eliminado con éxito");
                        }

                        // The file at the hidden Path column is deleted only after the user
                        // confirms.
                        DirectoryInfoService directoryInfoService = new DirectoryInfoService();

                        directoryInfoService.deleteFile(path);
                    }
                }
                else if (bunifuCustomDataGrid1.Columns[e.ColumnIndex].Name == "Modificar")
                {
                    string RFCEmpresa = bunifuCustomDataGrid1.CurrentRow.Cells["RFC"].Value.ToString();
                    string path = bunifuCustomDataGrid1.CurrentRow.Cells["Path"].Value.ToString();
                    string fechaCreacion = bunifuCustomDataGrid1.CurrentRow.Cells["FechaCreacion"].Value.ToString();

                    // The form is hidden while the edit dialog is open. Showing it again raises
                    // VisibleChanged, which starts a reload.
                    Visible = false;

                    // Passes the row's RFC, path and creation date so the dialog opens in edit
                    // mode. The add button passes nulls here instead.
                    FormAddLogo formAddLogo = new FormAddLogo(_connection, _configuracion, RFCEmpresa, path, fechaCreacion, null);

                    formAddLogo.ShowDialog();

                    Visible = true;
                }

                // Both the delete and edit branches fall through to here. The grid is emptied and
                // the current page and combo list are fetched again.
                bunifuCustomDataGrid1.Rows.Clear();

                // A click in any other column, such as RFC or Logo, also reaches this
                // clear-and-reload.
                await findAllLogo();

                // Rebuilding the combo sets SelectedIndex to 0. That runs buscarAutomatico, which
                // resets to page 1 and starts bwLogo, and the worker refills the grid that was
                // just cleared.
                loadLogos();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error al seleccionar un logo| Mensaje: " + ex.Message);

                FormNotificacionConsultaError.confirmacionForm("Error al seleccionar un logo| Mensaje: " + ex.Message);
            }
        }

        /// <summary>
        /// Fires on both hide and show, so closing an add or edit dialog refreshes the page.
        /// </summary>
        private void FormLogosCatalogos_VisibleChanged(object sender, EventArgs e)
        {
            // A start is skipped while the worker is busy, so hide and show in quick succession
            // produce a single reload.
            if (!bwLogo.IsBusy)
            {
                bwLogo.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it touches no controls. The grid is updated only in the
        /// completion handler.
        /// </summary>
        private void bwLogo_DoWork(object sender, DoWorkEventArgs e)
        {
            // The value is ignored. Reporting progress only makes pbTodos visible.
            bwLogo.ReportProgress(10);

            // Blocks the worker thread until the query completes. This keeps _logos set before
            // RunWorkerCompleted reads it.
            findAllLogo().Wait();

            // Cancellation is checked only after the query has finished. Setting e.Cancel still
            // raises RunWorkerCompleted, and that handler fills the grid regardless.
            if (bwLogo.CancellationPending)
            {
                e.Cancel = true;

                return;
            }
        }

        /// <summary>
        /// Derives the page count from the total. With 23 logos: floor(23 / 10) = 2, and the
        /// remainder 3 adds one page, giving 3. With zero logos it falls back to a single page.
        /// </summary>
        public void SetearNumericUpDown_Logos()
        {
            int cantidad_paginas = 0;
            try
            {
                // The total comes from getAll, which is called without the search parameters.
                int total_registros = _logoService.getAll().Count();
                double dtotal_registros = total_registros;
                double dcantidad_registros = NReg_SAT;

                // Division is done in double so that Floor and the remainder check work on exact
                // values. For 20 logos the result is floor(2.0) = 2 with remainder 0, so there are
                // 2 pages.
                cantidad_paginas = Convert.ToInt32(Math.Floor(dtotal_registros / dcantidad_registros));
                if ((dtotal_registros % dcantidad_registros) > 0)
                    cantidad_paginas += 1;

                if (cantidad_paginas <= 0)
                {
                    // Maximum is set before Value because Value must lie within Minimum..Maximum.
                    // The hidden control only stores the page limit.
                    NumericUpDown2SAT.Maximum = 1;
                    NumericUpDown2SAT.Value = 1;
                    cantidad_paginas = 1;
                }
                else
                {
                    NumericUpDown2SAT.Maximum = Convert.ToInt64(cantidad_paginas);
                    // If NPag_SAT exceeds the new Maximum, setting Value throws
                    // ArgumentOutOfRangeException. The catch below logs it, and the label keeps
                    // its old text.
                    NumericUpDown2SAT.Value = Convert.ToInt64(NPag_SAT);
                }
                int desde = 0;
                int hasta = 0;
                // Page 2 shows "10 - 20 de total".
                desde += NReg_SAT * (NPag_SAT - 1);
                hasta += NReg_SAT * NPag_SAT;

                LabelPaginas_SAT.Text = desde.ToString() + " - " + hasta.ToString() + " de " + total_registros.ToString();
            }
            catch (Exception ex)
            {
                // Errors are only logged here, so the label and the page limit keep their previous
                // values.
                LoggerService.LogError("Error en el enpaginado " + ex.Message);
            }
        }

        /// <summary>
        /// Raised on the UI thread, which is why the progress bar can be shown from here.
        /// </summary>
        private void bwLogo_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbTodos.Visible = true;
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, so _logos already holds the new page. The
        /// page count and label are set first, then the grid is filled, then the bar is hidden.
        /// </summary>
        private void bwLogo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetearNumericUpDown_Logos();

            readLogoViewAsync();

            pbTodos.Visible = false;
        }

        private void gunaButton1_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and showing this form again triggers the VisibleChanged reload.
            Visible = false;

            FormAddLogo formAddLogo = new FormAddLogo(_connection, _configuracion, null, null, null, null);

            formAddLogo.ShowDialog();

            Visible = true;

            // The reload started by VisibleChanged completes through the UI thread only after this
            // handler returns. Clearing here therefore happens before the grid is refilled.
            bunifuCustomDataGrid1.Rows.Clear();
        }

        /// <summary>
        /// Next page. Moving from page 2 to page 3 sets the offset to (3 * 10) - 10 = 20.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops at the last page so the offset never passes the computed page count.
                if (NPag_SAT == Convert.ToInt64(NumericUpDown2SAT.Maximum))
                {
                    return;
                }

                NPag_SAT = NPag_SAT + 1;
                NDesdeSAT = (NPag_SAT * NReg_SAT) - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;

                if (!bwLogo.IsBusy)
                {
                    bwLogo.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom adelante | Mensaje: " + ex.Message);

                LoggerService.LogError("Error buttom adelante | Mensaje: " + ex.Message);
            }
        }

        /// <summary>
        /// Previous page. Moving from page 3 to page 2 sets the offset to (2 * 10) - 10 = 10.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            try
            {
                // Already at the first page, so there is nothing to do.
                if (NPag_SAT == 1)
                {
                    return;
                }

                NPag_SAT = NPag_SAT - 1;
                NDesdeSAT = (NPag_SAT * NReg_SAT) - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;

                if (!bwLogo.IsBusy)
                {
                    bwLogo.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);

                LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message);
            }
        }

        //Metodo para buscar automaticamente
        private void buscarAutomatico()
        {
            // Called through SelectedIndexChanged, both when the user picks an RFC and when
            // loadLogos resets the combo.
            try
            {
                _paremetros.BusquedaAvanzada = null;

                // Removes the placeholder text. Choosing item 0 therefore searches with an empty
                // filter.
                string str = gunaComboBox1.Text.Replace("Buscar logo empresa", "");

                // Picking an RFC item sets the filter to that RFC.
                _paremetros.BusquedaAvanzada = str;
               
                // A new filter always restarts paging from the first page.
                NPag_SAT = 1;
                NDesdeSAT = 0;

                if (!bwLogo.IsBusy)
                {
                    bwLogo.RunWorkerAsync();
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Rebuilds the search combo from the full unfiltered list, one item per logo, placed after
        /// the placeholder.
        /// </summary>
        private void loadLogos()
        {
            gunaComboBox1.Items.Clear();
            // The placeholder must stay at index 0. buscarAutomatico strips it, and the clear
            // button selects it.
            gunaComboBox1.Items.Add("Buscar logo empresa");

            IEnumerable<LogoModel> logoModels = _logoService.getAll();

            // A null result leaves only the placeholder in the list.
            if (logoModels != null)
            {
                foreach (LogoModel logoModel in logoModels)
                {
                    gunaComboBox1.Items.Add(logoModel.RFCEmpresa);
                }
            }

            // After Items.Clear the index is -1, so this always changes the selection and raises
            // SelectedIndexChanged.
            gunaComboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// Last page. With a limit of 3 the offset becomes (3 * 10) - 10 = 20. A limit above
        /// Int16.MaxValue makes Convert.ToInt16 throw, and the catch reports it.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            try
            {
                // Jumps to the last page using the page limit stored by SetearNumericUpDown_Logos.
                NPag_SAT = Convert.ToInt16(NumericUpDown2SAT.Maximum);
                NDesdeSAT = (NPag_SAT * NReg_SAT) - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;

                if (!bwLogo.IsBusy)
                {
                    bwLogo.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom adelante todos | Mensaje: " + ex.Message);

                LoggerService.LogError("Error buttom adelante todos | Mensaje: " + ex.Message);
            }
        }

        /// <summary>
        /// First page. (1 * 10) - 10 gives offset 0.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = 1;
                NDesdeSAT = (NPag_SAT * NReg_SAT) - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;

                if (!bwLogo.IsBusy)
                {
                    bwLogo.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);

                LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message);
            }
        }

        /// <summary>
        /// Each change of selection, whether made by the user or by code, starts a search.
        /// </summary>
        private void gunaComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            buscarAutomatico();
        }

        private void bunifuImageButton1_Click(object sender, EventArgs e)
        {
            // Selecting the placeholder clears the filter through SelectedIndexChanged before the
            // reload below.
            gunaComboBox1.SelectedIndex = 0;

            try
            {
                // If the combo was already at index 0, no event fires, and this block is what
                // starts the reload. Otherwise the search has already started the worker, and this
                // start is skipped.
                NPag_SAT = 1;
                NDesdeSAT = 0;

                if (!bwLogo.IsBusy)
                {
                    bwLogo.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en limpiar la busqueda  del listado de los logos| Mensaje: " + ex.Message);

                LoggerService.LogError("Error en limpiar la busqueda  del listado de los logos  | Mensaje: " + ex.Message); ;
            }
        }

        /// <summary>
        /// Reloads the current page with the current filter and page, without resetting either.
        /// </summary>
        private void bunifuImageButton2_Click(object sender, EventArgs e)
        {

            try
            {
                if (!bwLogo.IsBusy)
                {
                    bwLogo.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en recargar el listado de los logos | Mensaje: " + ex.Message);

                LoggerService.LogError("Error en recargar el listado de los logos   | Mensaje: " + ex.Message);
            }
        }

        /// <summary>
        /// A new ToolTip object is created on every hover.
        /// </summary>
        private void bunifuImageButton1_MouseHover_1(object sender, EventArgs e)
        {
            ToolTip t = new ToolTip();
            t.IsBalloon = true;
            t.SetToolTip(bunifuImageButton1, "Limpiar");
        }

        private void bunifuImageButton2_MouseHover_1(object sender, EventArgs e)
        {
            ToolTip t = new ToolTip();
            t.IsBalloon = true;
            t.SetToolTip(bunifuImageButton2, "Refrescar");
        }

        private void bunifuCustomDataGrid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ellipse and drag helpers created with it in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: it builds the controls, nests the panels, wires every event handler
        /// used above and sets the hidden NumericUpDown2SAT to a range of 1..9999999. The paired
        /// SuspendLayout/BeginInit calls and ResumeLayout/EndInit calls hold back layout until all
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLogosCatalogos));
            panel1 = new Panel();
            gunaComboBox1 = new GunaComboBox();
            gunaButton1 = new GunaButton();
            bunifuCustomDataGrid1 = new BunifuCustomDataGrid();
            Numero = new DataGridViewTextBoxColumn();
            RFC = new DataGridViewTextBoxColumn();
            FechaCreacion = new DataGridViewTextBoxColumn();
            FechaActualizacion = new DataGridViewTextBoxColumn();
            Logo = new DataGridViewImageColumn();
            Modificar = new DataGridViewImageColumn();
            Eliminar = new DataGridViewImageColumn();
            Path = new DataGridViewTextBoxColumn();
            panel2 = new Panel();
            button2 = new Button();
            button9 = new Button();
            label7 = new Label();
            panel7 = new Panel();
            bunifuImageButton2 = new BunifuImageButton();
            bunifuImageButton1 = new BunifuImageButton();
            panel27 = new Panel();
            panel16 = new Panel();
            panel12 = new Panel();
            bunifuImageButton9 = new BunifuImageButton();
            panel29 = new Panel();
            NumericUpDown2SAT = new NumericUpDown();
            button4 = new Button();
            button6 = new Button();
            button8 = new Button();
            LabelPaginas_SAT = new Label();
            button11 = new Button();
            bunifuElipse1 = new BunifuElipse(components);
            bunifuElipse2 = new BunifuElipse(components);
            bunifuElipse3 = new BunifuElipse(components);
            bunifuDragControl1 = new BunifuDragControl(components);
            bunifuDragControl2 = new BunifuDragControl(components);
            bwLogo = new BackgroundWorker();
            pbTodos = new ProgressBar();
            bunifuElipse4 = new BunifuElipse(components);
            panel1.SuspendLayout();
            ((ISupportInitialize)bunifuCustomDataGrid1).BeginInit();
            panel2.SuspendLayout();
            panel7.SuspendLayout();
            ((ISupportInitialize)bunifuImageButton2).BeginInit();
            ((ISupportInitialize)bunifuImageButton1).BeginInit();
            panel27.SuspendLayout();
            panel12.SuspendLayout();
            ((ISupportInitialize)bunifuImageButton9).BeginInit();
            panel29.SuspendLayout();
            ((ISupportInitialize)NumericUpDown2SAT).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.ButtonFace;
            panel1.Controls.Add(gunaComboBox1);
            panel1.Controls.Add(gunaButton1);
            panel1.Controls.Add(bunifuCustomDataGrid1);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(panel7);
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(800, 450);
            panel1.TabIndex = 0;
            // 
            // gunaComboBox1
            // 
            gunaComboBox1.BackColor = Color.Transparent;
            gunaComboBox1.BaseColor = Color.White;
            gunaComboBox1.BorderColor = Color.FromArgb(27, 114, 183);
            gunaComboBox1.DrawMode = DrawMode.OwnerDrawFixed;
            gunaComboBox1.DropDownHeight = 150;
            gunaComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            gunaComboBox1.FocusedColor = Color.Empty;
            gunaComboBox1.Font = new Font("Segoe UI", 9F);
            gunaComboBox1.ForeColor = Color.Black;
            gunaComboBox1.FormattingEnabled = true;
            gunaComboBox1.IntegralHeight = false;
            gunaComboBox1.Location = new Point(626, 62);
            gunaComboBox1.MaxDropDownItems = 100;
            gunaComboBox1.Name = "gunaComboBox1";
            gunaComboBox1.OnHoverItemBaseColor = Color.FromArgb(27, 114, 183);
            gunaComboBox1.OnHoverItemForeColor = Color.White;
            gunaComboBox1.Radius = 2;
            gunaComboBox1.Size = new Size(151, 24);
            gunaComboBox1.TabIndex = 110;
            gunaComboBox1.SelectedIndexChanged += new EventHandler(gunaComboBox1_SelectedIndexChanged);
            // 
            // gunaButton1
            // 
            gunaButton1.AnimationHoverSpeed = 0.07F;
            gunaButton1.AnimationSpeed = 0.03F;
            gunaButton1.BackColor = Color.Transparent;
            gunaButton1.BaseColor = Color.White;
            gunaButton1.BorderColor = Color.FromArgb(27, 114, 183);
            gunaButton1.BorderSize = 2;
            gunaButton1.DialogResult = DialogResult.None;
            gunaButton1.FocusedColor = Color.Empty;
            gunaButton1.Font = new Font("Segoe UI", 9F);
            gunaButton1.ForeColor = Color.Black;
            gunaButton1.Image = Resources.iconfinder_Plus_1891033__1_;
            gunaButton1.ImageSize = new Size(20, 20);
            gunaButton1.Location = new Point(21, 52);
            gunaButton1.Name = "gunaButton1";
            gunaButton1.OnHoverBaseColor = Color.FromArgb(27, 114, 183);
            gunaButton1.OnHoverBorderColor = Color.DodgerBlue;
            gunaButton1.OnHoverForeColor = Color.White;
            gunaButton1.OnHoverImage = null;
            gunaButton1.OnPressedColor = Color.Black;
            gunaButton1.Radius = 7;
            gunaButton1.Size = new Size(122, 35);
            gunaButton1.TabIndex = 108;
            gunaButton1.Text = "Agregar Logo";
            gunaButton1.Click += new EventHandler(gunaButton1_Click);
            // 
            // bunifuCustomDataGrid1
            // 
            bunifuCustomDataGrid1.AllowUserToAddRows = false;
            alternatingRowsStyle.BackColor = Color.FromArgb(224, 224, 224);
            bunifuCustomDataGrid1.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            bunifuCustomDataGrid1.BackgroundColor = Color.White;
            bunifuCustomDataGrid1.BorderStyle = BorderStyle.None;
            bunifuCustomDataGrid1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = Color.FromArgb(27, 114, 183);
            columnHeadersStyle.Font = new Font("Century Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            columnHeadersStyle.ForeColor = Color.White;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            bunifuCustomDataGrid1.ColumnHeadersHeight = 40;
            bunifuCustomDataGrid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            bunifuCustomDataGrid1.Columns.AddRange(new DataGridViewColumn[] { Numero, RFC, FechaCreacion, FechaActualizacion, Logo, Modificar, Eliminar, Path });
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.InactiveBorder;
            defaultCellStyle.SelectionForeColor = Color.FromArgb(0, 0, 192);
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            bunifuCustomDataGrid1.DefaultCellStyle = defaultCellStyle;
            bunifuCustomDataGrid1.DoubleBuffered = true;
            bunifuCustomDataGrid1.EnableHeadersVisualStyles = false;
            bunifuCustomDataGrid1.GridColor = Color.White;
            bunifuCustomDataGrid1.HeaderBgColor = Color.FromArgb(27, 114, 183);
            bunifuCustomDataGrid1.HeaderForeColor = Color.White;
            bunifuCustomDataGrid1.Location = new Point(21, 93);
            bunifuCustomDataGrid1.Name = "bunifuCustomDataGrid1";
            bunifuCustomDataGrid1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.GradientInactiveCaption;
            rowHeadersStyle.SelectionForeColor = Color.FromArgb(0, 0, 192);
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            bunifuCustomDataGrid1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            bunifuCustomDataGrid1.Size = new Size(756, 298);
            bunifuCustomDataGrid1.TabIndex = 107;
            bunifuCustomDataGrid1.CellContentClick += new DataGridViewCellEventHandler(bunifuCustomDataGrid1_CellContentClick);
            bunifuCustomDataGrid1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(bunifuCustomDataGrid1_ColumnHeaderMouseClick);
            bunifuCustomDataGrid1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(bunifuCustomDataGrid1_RowPostPaint);
            // 
            // Numero
            // 
            Numero.HeaderText = "N°";
            Numero.Name = "Numero";
            Numero.SortMode = DataGridViewColumnSortMode.NotSortable;
            Numero.Width = 50;
            // 
            // RFC
            // 
            RFC.HeaderText = "RFC Empresa";
            RFC.Name = "RFC";
            RFC.SortMode = DataGridViewColumnSortMode.NotSortable;
            RFC.Width = 105;
            // 
            // FechaCreacion
            // 
            FechaCreacion.HeaderText = "Fecha Creación";
            FechaCreacion.Name = "FechaCreacion";
            FechaCreacion.SortMode = DataGridViewColumnSortMode.NotSortable;
            FechaCreacion.Width = 140;
            // 
            // FechaActualizacion
            // 
            FechaActualizacion.HeaderText = "Fecha Actualización";
            FechaActualizacion.Name = "FechaActualizacion";
            FechaActualizacion.Width = 170;
            // 
            // Logo
            // 
            Logo.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Logo.FillWeight = 200F;
            Logo.HeaderText = "Logo";
            Logo.MinimumWidth = 80;
            Logo.Name = "Logo";
            Logo.Width = 80;
            // 
            // Modificar
            // 
            Modificar.HeaderText = "Modificar";
            Modificar.Name = "Modificar";
            Modificar.Resizable = DataGridViewTriState.True;
            Modificar.ToolTipText = "Modifcar";
            Modificar.Width = 102;
            // 
            // Eliminar
            // 
            Eliminar.HeaderText = "Eliminar";
            Eliminar.Name = "Eliminar";
            Eliminar.Resizable = DataGridViewTriState.True;
            Eliminar.ToolTipText = "Eliminar";
            Eliminar.Width = 102;
            // 
            // Path
            // 
            Path.HeaderText = "Path";
            Path.Name = "Path";
            Path.Visible = false;
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(2, 136, 211);
            panel2.Controls.Add(button2);
            panel2.Controls.Add(button9);
            panel2.Controls.Add(label7);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(800, 34);
            panel2.TabIndex = 58;
            panel2.Paint += new PaintEventHandler(panel2_Paint);
            // 
            // button2
            // 
            button2.FlatAppearance.BorderColor = Color.White;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Image = Resources.formas_y_simbolos__2_;
            button2.Location = new Point(771, -5);
            button2.Name = "button2";
            button2.Size = new Size(34, 43);
            button2.TabIndex = 99;
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // 
            // button9
            // 
            button9.FlatAppearance.BorderColor = Color.White;
            button9.FlatStyle = FlatStyle.Popup;
            button9.ForeColor = Color.Black;
            button9.Image = Resources.formas_y_simbolos__2_;
            button9.Location = new Point(905, 0);
            button9.Name = "button9";
            button9.Size = new Size(33, 30);
            button9.TabIndex = 98;
            button9.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Century Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.ForeColor = Color.White;
            label7.Location = new Point(4, 6);
            label7.Name = "label7";
            label7.Size = new Size(150, 20);
            label7.TabIndex = 12;
            label7.Text = "Catálogo de Logos";
            // 
            // panel7
            // 
            panel7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel7.Controls.Add(bunifuImageButton2);
            panel7.Controls.Add(bunifuImageButton1);
            panel7.Location = new Point(554, 57);
            panel7.Name = "panel7";
            panel7.Size = new Size(74, 36);
            panel7.TabIndex = 112;
            // 
            // bunifuImageButton2
            // 
            bunifuImageButton2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bunifuImageButton2.BackColor = SystemColors.Control;
            bunifuImageButton2.Cursor = Cursors.Hand;
            bunifuImageButton2.Image = Resources.process_512;
            bunifuImageButton2.ImageActive = null;
            bunifuImageButton2.Location = new Point(41, 7);
            bunifuImageButton2.Name = "bunifuImageButton2";
            bunifuImageButton2.Size = new Size(29, 21);
            bunifuImageButton2.SizeMode = PictureBoxSizeMode.Zoom;
            bunifuImageButton2.TabIndex = 88;
            bunifuImageButton2.TabStop = false;
            bunifuImageButton2.Zoom = 10;
            bunifuImageButton2.Click += new EventHandler(bunifuImageButton2_Click);
            bunifuImageButton2.MouseHover += new EventHandler(bunifuImageButton2_MouseHover_1);
            // 
            // bunifuImageButton1
            // 
            bunifuImageButton1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bunifuImageButton1.BackColor = SystemColors.Control;
            bunifuImageButton1.Cursor = Cursors.Hand;
            bunifuImageButton1.Image = Resources.icons8_broom_26;
            bunifuImageButton1.ImageActive = null;
            bunifuImageButton1.Location = new Point(15, 6);
            bunifuImageButton1.Name = "bunifuImageButton1";
            bunifuImageButton1.Size = new Size(27, 23);
            bunifuImageButton1.SizeMode = PictureBoxSizeMode.Zoom;
            bunifuImageButton1.TabIndex = 89;
            bunifuImageButton1.TabStop = false;
            bunifuImageButton1.Zoom = 10;
            bunifuImageButton1.Click += new EventHandler(bunifuImageButton1_Click);
            bunifuImageButton1.MouseHover += new EventHandler(bunifuImageButton1_MouseHover_1);
            // 
            // panel27
            // 
            panel27.BackColor = Color.White;
            panel27.Controls.Add(panel16);
            panel27.Controls.Add(panel12);
            panel27.Controls.Add(panel29);
            panel27.Dock = DockStyle.Bottom;
            panel27.Location = new Point(0, 394);
            panel27.Name = "panel27";
            panel27.Size = new Size(800, 56);
            panel27.TabIndex = 96;
            // 
            // panel16
            // 
            panel16.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel16.BackColor = Color.FromArgb(2, 136, 211);
            panel16.Location = new Point(-3, 50);
            panel16.Name = "panel16";
            panel16.Size = new Size(800, 5);
            panel16.TabIndex = 94;
            // 
            // panel12
            // 
            panel12.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            panel12.Controls.Add(bunifuImageButton9);
            panel12.Location = new Point(643, 9);
            panel12.Name = "panel12";
            panel12.Size = new Size(151, 42);
            panel12.TabIndex = 56;
            // 
            // bunifuImageButton9
            // 
            bunifuImageButton9.BackColor = Color.White;
            bunifuImageButton9.Image = Resources.CSReporter;
            bunifuImageButton9.ImageActive = null;
            bunifuImageButton9.Location = new Point(14, 4);
            bunifuImageButton9.Name = "bunifuImageButton9";
            bunifuImageButton9.Size = new Size(122, 28);
            bunifuImageButton9.SizeMode = PictureBoxSizeMode.Zoom;
            bunifuImageButton9.TabIndex = 29;
            bunifuImageButton9.TabStop = false;
            bunifuImageButton9.Zoom = 10;
            // 
            // panel29
            // 
            panel29.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel29.Controls.Add(NumericUpDown2SAT);
            panel29.Controls.Add(button4);
            panel29.Controls.Add(button6);
            panel29.Controls.Add(button8);
            panel29.Controls.Add(LabelPaginas_SAT);
            panel29.Controls.Add(button11);
            panel29.Location = new Point(151, 9);
            panel29.Name = "panel29";
            panel29.Size = new Size(495, 42);
            panel29.TabIndex = 55;
            // 
            // NumericUpDown2SAT
            // 
            NumericUpDown2SAT.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            NumericUpDown2SAT.Font = new Font("Calibri", 11F, FontStyle.Regular, GraphicsUnit.Point, 0);
            NumericUpDown2SAT.Location = new Point(409, 8);
            NumericUpDown2SAT.Maximum = new decimal(new int[] { 9999999, 0, 0, 0 });
            NumericUpDown2SAT.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            NumericUpDown2SAT.Name = "NumericUpDown2SAT";
            NumericUpDown2SAT.Size = new Size(77, 25);
            NumericUpDown2SAT.TabIndex = 52;
            NumericUpDown2SAT.Value = new decimal(new int[] { 1, 0, 0, 0 });
            NumericUpDown2SAT.Visible = false;
            // 
            // button4
            // 
            button4.Anchor = AnchorStyles.Bottom;
            button4.FlatAppearance.BorderSize = 0;
            button4.FlatStyle = FlatStyle.Flat;
            button4.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button4.ForeColor = Color.Black;
            button4.Image = Resources.Play_icon;
            button4.Location = new Point(318, 6);
            button4.Name = "button4";
            button4.Size = new Size(35, 26);
            button4.TabIndex = 47;
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button4_Click);
            // 
            // button6
            // 
            button6.Anchor = AnchorStyles.Bottom;
            button6.FlatAppearance.BorderSize = 0;
            button6.FlatStyle = FlatStyle.Flat;
            button6.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button6.ForeColor = Color.Black;
            button6.Image = Resources.Skip_backward_icon;
            button6.Location = new Point(98, 6);
            button6.Name = "button6";
            button6.Size = new Size(35, 26);
            button6.TabIndex = 45;
            button6.UseVisualStyleBackColor = true;
            button6.Click += new EventHandler(button6_Click);
            // 
            // button8
            // 
            button8.Anchor = AnchorStyles.Bottom;
            button8.FlatAppearance.BorderSize = 0;
            button8.FlatStyle = FlatStyle.Flat;
            button8.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button8.ForeColor = Color.Black;
            button8.Image = Resources.Play_icon_Back;
            button8.Location = new Point(139, 6);
            button8.Name = "button8";
            button8.Size = new Size(35, 26);
            button8.TabIndex = 46;
            button8.UseVisualStyleBackColor = true;
            button8.Click += new EventHandler(button8_Click);
            // 
            // LabelPaginas_SAT
            // 
            LabelPaginas_SAT.Anchor = AnchorStyles.Bottom;
            LabelPaginas_SAT.ForeColor = Color.Black;
            LabelPaginas_SAT.Location = new Point(180, 11);
            LabelPaginas_SAT.Name = "LabelPaginas_SAT";
            LabelPaginas_SAT.Size = new Size(132, 13);
            LabelPaginas_SAT.TabIndex = 49;
            LabelPaginas_SAT.Text = "0";
            LabelPaginas_SAT.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // button11
            // 
            button11.Anchor = AnchorStyles.Bottom;
            button11.FlatAppearance.BorderSize = 0;
            button11.FlatStyle = FlatStyle.Flat;
            button11.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button11.ForeColor = Color.Black;
            button11.Image = Resources.Skip_forward_icon;
            button11.Location = new Point(359, 6);
            button11.Name = "button11";
            button11.Size = new Size(35, 26);
            button11.TabIndex = 48;
            button11.UseVisualStyleBackColor = true;
            button11.Click += new EventHandler(button11_Click);
            // 
            // bunifuElipse1
            // 
            bunifuElipse1.ElipseRadius = 15;
            bunifuElipse1.TargetControl = this;
            // 
            // bunifuElipse2
            // 
            bunifuElipse2.ElipseRadius = 7;
            bunifuElipse2.TargetControl = this;
            // 
            // bunifuElipse3
            // 
            bunifuElipse3.ElipseRadius = 15;
            bunifuElipse3.TargetControl = this;
            // 
            // bunifuDragControl1
            // 
            bunifuDragControl1.Fixed = true;
            bunifuDragControl1.Horizontal = true;
            bunifuDragControl1.TargetControl = panel2;
            bunifuDragControl1.Vertical = true;
            // 
            // bunifuDragControl2
            // 
            bunifuDragControl2.Fixed = true;
            bunifuDragControl2.Horizontal = true;
            bunifuDragControl2.TargetControl = label7;
            bunifuDragControl2.Vertical = true;
            // 
            // bwLogo
            // 
            bwLogo.WorkerReportsProgress = true;
            bwLogo.WorkerSupportsCancellation = true;
            bwLogo.DoWork += new DoWorkEventHandler(bwLogo_DoWork);
            bwLogo.ProgressChanged += new ProgressChangedEventHandler(bwLogo_ProgressChanged);
            bwLogo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwLogo_RunWorkerCompleted);
            // 
            // pbTodos
            // 
            pbTodos.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pbTodos.Location = new Point(-125, 34);
            pbTodos.Name = "pbTodos";
            pbTodos.Size = new Size(1050, 5);
            pbTodos.TabIndex = 98;
            pbTodos.Value = 99;
            pbTodos.Visible = false;
            // 
            // bunifuElipse4
            // 
            bunifuElipse4.ElipseRadius = 12;
            bunifuElipse4.TargetControl = this;
            // 
            // FormLogosCatalogos
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(pbTodos);
            Controls.Add(panel27);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FormLogosCatalogos";
            StartPosition = FormStartPosition.CenterParent;
            Text = "FormLogosCatalogos";
            Load += new EventHandler(FormLogosCatalogos_Load);
            VisibleChanged += new EventHandler(FormLogosCatalogos_VisibleChanged);
            panel1.ResumeLayout(false);
            ((ISupportInitialize)bunifuCustomDataGrid1).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel7.ResumeLayout(false);
            ((ISupportInitialize)bunifuImageButton2).EndInit();
            ((ISupportInitialize)bunifuImageButton1).EndInit();
            panel27.ResumeLayout(false);
            panel12.ResumeLayout(false);
            ((ISupportInitialize)bunifuImageButton9).EndInit();
            panel29.ResumeLayout(false);
            ((ISupportInitialize)NumericUpDown2SAT).EndInit();
            ResumeLayout(false);
        }
    }
}
