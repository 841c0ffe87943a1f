/*
 * Shows a paged history of stored download requests, twelve rows at a time, optionally filtered by
 * an RFC picked from a combo box that is filled from the company list. Every reload goes through
 * the single BackgroundWorker: DoWork fetches the page and the company list on a pool thread, and
 * RunWorkerCompleted rebuilds the grid and then recomputes the page count and the "x a y de z"
 * label on the UI thread. The paging fields, _conteoColumna and _paremetros are shared by all
 * handlers and are set before the worker starts, so a run always uses whatever filter and offset
 * were last written. The form can also delete every request after confirmation and export the
 * current filter's rows to CSV through the report generator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.src.Model.Certificados;
using TalleVex.src.Utilerias;
using TalleVex.src.Utilerias.Worker;
using TalleVex.src.Formularios.Notificacion;
using Common.src.Utilerias;
using Reporteador.src;
using Common.src.Model;
using src.Negocio.Servicio;
using TalleVex.src.Formularios.Reporteador;
using Bunifu.Framework.UI;
using Guna.UI.WinForms;
using Reporteador.src.Impl;
using Negocio.src.Servicio.Certificados;
using Common.Loggin;
using Reporteador.src.Impl.Utils;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Certificados;
using AccesoDatos.src.Contratos.Certificados;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Empresas;
using AccesoDatos.src.Contratos;
using TalleVex.Properties;
using Negocio;

namespace TalleVex.src.Formularios.Generardor_Consultas
{
    /// <summary>
    /// Lists the stored download requests twelve per page. All grid and label updates happen on the
    /// UI thread, either in Load or when bwConsultaCIEC completes.
    /// </summary>
    public class HistorialConsultasForm : Form
    {
        /// <summary>
        /// Source of the page rows, the counts that drive paging and the delete-all call.
        /// </summary>
        private IConsultasWSSATService _consultaService;
        /// <summary>
        /// One connection shared by both services, the report factory and the report parameters.
        /// </summary>
        private readonly IDbConnection connection;
        /// <summary>
        /// Read once when the form is created and handed to both services and to
        /// ProcedenciaFactory.
        /// </summary>
        Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// Current page of rows. findAllWSSAT writes it, from the worker thread in DoWork or the UI
        /// thread in recargarListados, and loadDatagrid reads it on the UI thread.
        /// </summary>
        private IEnumerable<ConsultaWSSATModel> _ListaConsultas;
        /// <summary>
        /// Next value shown in the Numero column. loadDatagrid increments it once per row, so after
        /// a 12-row page starting at 1 it holds 13.
        /// </summary>
        private int _conteoColumna = 1;
        /// <summary>
        /// NPag_OC is the 1-based page. NDesdeOC is the row offset sent to the query, always
        /// (NPag_OC * NReg_OC) - NReg_OC. NFilasPaginaOC is the page size. Page 3 gives
        /// offset 24 and size 12.
        /// </summary>
        private int NPag_OC = 1;
        private int NDesdeOC = 0;
        private int NFilasPaginaOC = 12;
        /// <summary>
        /// Every navigation handler copies NReg_OC into NFilasPaginaOC, so the two stay equal. The
        /// page count and the label are computed from NReg_OC.
        /// </summary>
        private int NReg_OC = 12;
        /// <summary>
        /// One filter object shared by the page query, both counts and the CSV export.
        /// buscarAutomatico writes RFC and BusquedaAvanzada, and selectReporteador writes
        /// TipoProcedencia.
        /// </summary>
        private ParametrosBusquedaSQL _paremetros;
        /// <summary>
        /// Always built in the constructor. Its list fills the RFC combo box.
        /// </summary>
        private EmpresaDalrozoService _empresaDalrozoService;
        /// <summary>
        /// Refreshed by findAllEmpresasAsync, including in every worker run, but the combo box is
        /// rebuilt only by loadEmpresas.
        /// </summary>
        private IEnumerable<EmpresaDALROZOModel> _empresasCIEC;

        /// <summary>
        /// Nothing in InitializeComponent assigns this container, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private BunifuCustomDataGrid bunifuCustomDataGrid1;
        /// <summary>
        /// The only path that reloads the grid. Each caller checks IsBusy first, so a request made
        /// during a run is dropped rather than queued.
        /// </summary>
        private BackgroundWorker bwConsultaCIEC;
        private GunaButton btEliminarTodosOC;
        private GunaComboBox gunaComboBox2;
        private Panel panel6;
        private BunifuImageButton bunifuImageButton3;
        private BunifuImageButton bunifuImageButton4;
        private Panel panel3;
        private Panel panel8;
        private BunifuImageButton bunifuImageButton5;
        private Panel panel9;
        /// <summary>
        /// Hidden in the designer. Its Maximum carries the last page number computed by
        /// SetearNumericUpDownConsultas.
        /// </summary>
        internal NumericUpDown numericUpDownOC;
        internal Button button1;
        internal Button button2;
        internal Button button3;
        internal Label lbPaginaOC;
        internal Button button5;
        internal Button button18;
        private DataGridViewImageColumn ValidacionConsulta;
        private DataGridViewTextBoxColumn Numero;
        private DataGridViewTextBoxColumn FechaSolicitud;
        private DataGridViewTextBoxColumn RFC;
        private DataGridViewTextBoxColumn Tipo;
        private DataGridViewTextBoxColumn Estatus;
        private DataGridViewTextBoxColumn FechaInicial;
        private DataGridViewTextBoxColumn FechaFinal;
        private DataGridViewTextBoxColumn Total;
        private DataGridViewTextBoxColumn TipoDato;
        private DataGridViewTextBoxColumn EstatusConsulta;
        private DataGridViewTextBoxColumn Descripcion;
        private DataGridViewTextBoxColumn Complemento;
        private DataGridViewTextBoxColumn UUIDConsulta;
        private GunaButton gunaButton4;

        /// <summary>
        /// consultaService can be passed in to replace the default ConsultasWSSATService built on
        /// the same connection.
        /// </summary>
        public HistorialConsultasForm(IDbConnection conexion, IConsultasWSSATService consultaService = null)
        {
            // Must run before the size lines below, so Size already holds the designer's value
            // when it is copied into both limits.
            InitializeComponent();
            this.connection = conexion;
            _consultaService = consultaService != null ? consultaService : new ConsultasWSSATService(connection, configuracion, null, null);
            // Unlike the query service, this one cannot be passed in. It receives the same two
            // null arguments as the default query service.
            _empresaDalrozoService = new EmpresaDalrozoService(connection: connection,configuracion: configuracion,null,null);
            // Starts with no RFC or free-text filter. buscarAutomatico fills it before the first
            // real query.
            _paremetros = new ParametrosBusquedaSQL();
            // Pinning both limits to the designer size makes the window non-resizable.
            MaximumSize = Size;
            MinimumSize = Size;
        }

        /// <summary>
        /// loadEmpresas is not awaited, so loadDatagrid runs while _ListaConsultas is still null
        /// and leaves the grid empty. The first real fill comes from loadEmpresas selecting index
        /// 0, which raises SelectedIndexChanged and starts the worker.
        /// </summary>
        private void HistorialConsultasForm_Load(object sender, EventArgs e)
        {
            loadEmpresas();
            loadDatagrid();
        }

        /// <summary>
        /// Only assigns the field and does not touch controls, which is why DoWork can call it off
        /// the UI thread.
        /// </summary>
        public async Task findAllWSSAT()
        {
            _ListaConsultas = await _consultaService.findAllCIECAsync(_paremetros,NDesdeOC, NFilasPaginaOC);
        }
        /// <summary>
        /// Replaces _empresasCIEC with a fresh list. Callers decide whether the combo box is
        /// rebuilt.
        /// </summary>
        private async Task findAllEmpresasAsync()
        {
            _empresasCIEC = await _empresaDalrozoService.getAllAsync();
        }
        /// <summary>
        /// Rebuilds the grid from _ListaConsultas. A null list leaves it cleared.
        /// </summary>
        private void loadDatagrid()
        {
            int i = 1;
            int contadorAux = 0;
           
            // contadorAux stays 0, so every item is inserted at the top and the list comes out
            // reversed. The sort by Numero below puts the rows back in query order.
            contadorAux = i - 1;
            // On the first page numbering restarts at 1. On other pages it continues from whatever
            // _conteoColumna holds, e.g. 13 for page 2.
            if (NDesdeOC == 0)
            {
                _conteoColumna = 1;
            }
            try
            {
                // Loaded once per fill. Each row receives its own 15x15 scaled copy.
                Image icon_true = Resources.icons8_checkmark_48;
                Image icon_false =  Resources.icons8_delete_48;
                if (bunifuCustomDataGrid1 != null)
                {
                    // Clearing before the null check means a null list leaves an empty grid rather
                    // than the previous page.
                    bunifuCustomDataGrid1.Rows.Clear();
                    bunifuCustomDataGrid1.RowHeadersVisible = false;
                    if (_ListaConsultas != null)
                    {
                        foreach (var item in _ListaConsultas)
                        {
                            // Kept for both the icon choice and the EstatusConsulta column.
                            string estatus = item.Estatus;

                            // The row is created first and then filled cell by cell by column
                            // Name, so these names must match the designer's column Name values.
                            bunifuCustomDataGrid1.Rows.Insert(contadorAux, new object[] { "" });
                            bunifuCustomDataGrid1.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            // Post-increment: the row shows the current value and the field moves
                            // on by one.
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["Numero"].Value = _conteoColumna++;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["RFC"].Value = item.RFCSolicitante;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["FechaInicial"].Value = item.FechaInicio;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["FechaFinal"].Value = item.FechaFinal;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["FechaSolicitud"].Value = item.FechaProcesado;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["UUIDConsulta"].Value = item.UUID.ToUpper();
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["Total"].Value = item.TotalCFDIS;
                            // TipoDato shows item.Tipo, while the Tipo column, headed "Tipo
                            // Movimiento", shows item.TipoSolicitud.
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["TipoDato"].Value = item.Tipo;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["Tipo"].Value = item.TipoSolicitud;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["Estatus"].Value = item.EstadoComprobante;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["Descripcion"].Value = item.Descripcion;
                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["Complemento"].Value = item.Complemento;
                            
                            // A null Estatus or UUID throws here or above. The catch logs it, the
                            // remaining rows are skipped and editarDatagrid still runs.
                            if (estatus.Contains("COMPLETADO")){
                                // The test is a case-sensitive substring match, so any status
                                // containing COMPLETADO gets the check icon and every other status
                                // gets the cross.
                                bunifuCustomDataGrid1.Rows[contadorAux].Cells["ValidacionConsulta"].Value = ResizeImagenUtil.resizeImagen(icon_true, 15, 15);
                            }else{
                                bunifuCustomDataGrid1.Rows[contadorAux].Cells["ValidacionConsulta"].Value = ResizeImagenUtil.resizeImagen(icon_false, 15, 15);
                            }

                            bunifuCustomDataGrid1.Rows[contadorAux].Cells["EstatusConsulta"].Value = estatus;
                            ((DataGridViewImageColumn)bunifuCustomDataGrid1.Columns["ValidacionConsulta"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                            // The sort runs after every inserted row, and the order left by the
                            // last sort is what appears. Numero holds ints, so 10 sorts after 9.
                            bunifuCustomDataGrid1.Sort(bunifuCustomDataGrid1.Columns["Numero"], ListSortDirection.Ascending);
                            bunifuCustomDataGrid1.Columns["Numero"].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Logged through LogError but tagged with the LOG_INFO type, like the other
                // handlers in this form.
                LoggerService.LogError("Excepcion | " + ex, TipoLog.LOG_INFO);
            }
            editarDatagrid();
        }

        /// <summary>
        /// Replaces the designer styling on every fill. Of the two header BackColor assignments,
        /// the later FromArgb one is in effect. AutoSizeColumnsMode None makes the designer widths
        /// apply.
        /// </summary>
        private void editarDatagrid()
        {
            bunifuCustomDataGrid1.DefaultCellStyle.Font = new Font("Segoe UI", 8);
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.BackColor = Color.WhiteSmoke;
            // White header text is readable against the blue header color set further down.
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            bunifuCustomDataGrid1.AlternatingRowsDefaultCellStyle.BackColor = Color.WhiteSmoke;
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.Font = new Font("Corbel", 9, FontStyle.Bold);
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            bunifuCustomDataGrid1.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            bunifuCustomDataGrid1.BorderStyle = BorderStyle.None;
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(27, 114, 183);
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            // RowTemplate only shapes rows created later. Load already runs this on an empty grid,
            // so every real row gets height 38.
            bunifuCustomDataGrid1.RowTemplate.Height = 38;
            bunifuCustomDataGrid1.ColumnHeadersHeight = 35;
            bunifuCustomDataGrid1.AllowUserToResizeColumns = true;
            bunifuCustomDataGrid1.AllowUserToResizeRows = true;
            bunifuCustomDataGrid1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            bunifuCustomDataGrid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        }

        /// <summary>
        /// Runs on a pool thread, so blocking with Wait does not freeze the UI. An exception
        /// arrives in RunWorkerCompleted as e.Error, which is not read, and the grid redraws from
        /// the previous _ListaConsultas.
        /// </summary>
        private void bwConsultaCIEC_DoWork(object sender, DoWorkEventArgs e)
        {
            // Page rows are fetched before the company list. If either throws, the exception ends
            // DoWork and the other result is not refreshed.
            findAllWSSAT().Wait();
            findAllEmpresasAsync().Wait();
            // Cancellation is checked only after both queries finish, so it cannot cut a query
            // short.
            if (bwConsultaCIEC.CancellationPending == true)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// DoWork never calls ReportProgress, so this stays unused.
        /// </summary>
        private void bwConsultaCIEC_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
           
        }

        /// <summary>
        /// Runs on the UI thread, which is why the grid and page label are touched here rather than
        /// in DoWork.
        /// </summary>
        private void bwConsultaCIEC_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            loadDatagrid();
            // This is async void, so it returns at its first await. The label and page count
            // update after this handler has finished.
            SetearNumericUpDownConsultas();
            
        }

        /// <summary>
        /// The placeholder item means no filter: RFC becomes "" and so does BusquedaAvanzada once
        /// the placeholder text is removed. Any new filter returns to page 1. If the worker is
        /// busy, the run is skipped but the updated _paremetros is used by the next one.
        /// </summary>
        private void buscarAutomatico()
        {
            try
            {
                _paremetros.BusquedaAvanzada = null;

                // Selecting "ABC010101XX1", for example, sets RFC to the upper-cased text and,
                // because Replace finds nothing to remove, BusquedaAvanzada to the same text.
                if (!gunaComboBox2.Text.Contains("Buscar por RFC"))
                {
                    _paremetros.RFC = gunaComboBox2.Text.ToUpper();
                }
                else
                {
                    _paremetros.RFC = "";
                }

                string buscarReceptor = this.gunaComboBox2.Text.Replace("Buscar por RFC", "");
                _paremetros.BusquedaAvanzada = buscarReceptor;
                NPag_OC = 1;
                NDesdeOC = 0;
                _conteoColumna = 1;

                // A dropped run still leaves the new filter and page 1 in place for the next
                // worker run.
                if (!this.bwConsultaCIEC.IsBusy)
                {
                    this.bwConsultaCIEC.RunWorkerAsync();
                }
            }
            catch (Exception)
            {

            }
        }

        private void gunaComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            buscarAutomatico();
        }

        private void bunifuImageButton4_Click(object sender, EventArgs e)
        {
            // If the index actually changes, SelectedIndexChanged starts the worker and the call
            // below is skipped as busy. If it was already 0, no event fires and only the call
            // below reloads, keeping the current page.
            this.gunaComboBox2.SelectedIndex = 0;

            try
            {
                if (!this.bwConsultaCIEC.IsBusy)
                {
                    this.bwConsultaCIEC.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // The same text goes to the user and to the log.
                MessageBox.Show("Error en limpiar la busqueda  del listado de las consultas CIEC| Mensaje: " + ex.Message);
                LoggerService.LogError("Error en limpiar la busqueda  del listado de las consultas CIEC  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }

        }

        /// <summary>
        /// Reloads the current page with the current filter.
        /// </summary>
        private void bunifuImageButton3_Click(object sender, EventArgs e)
        {

            try
            {
               
                if (!this.bwConsultaCIEC.IsBusy)
                {
                    this.bwConsultaCIEC.RunWorkerAsync();
                }

            }
            catch (Exception ex)
            {

                MessageBox.Show("Error en recargar el listado de las consultas CIEC | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en recargar el listado de las consultas CIEC   | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// The count uses the current filter and is only used for the message and the empty check.
        /// Whether or not the user confirms, the lists reload and the form is made visible again at
        /// the end.
        /// </summary>
        private async void btEliminarTodosOC_Click(object sender, EventArgs e)
        {
            try
            {
                // Only Yes continues. No skips straight to the reload after the outer try.
                if (MessageBox.Show("¿Estás seguro que desea eliminar todas las consultas CIEC?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The waiting indicator is started only when there is something to delete.
                    DoWorkerFormInfoCargaSinAbortar doWorker = new DoWorkerFormInfoCargaSinAbortar(TipoLog.LOG_INFO);
                    try
                    {
                        // The total is taken before the delete so the message can report it.
                        // deleteAllCIEC takes no filter argument.
                        int total = await this._consultaService.countCIEC(_paremetros,NDesdeOC,10000);

                        if (total != 0)
                        {
                            doWorker.startThread();
                            // The form stays hidden until the end of this handler, whatever the
                            // outcome.
                            Visible = false;
                            doWorker.Mensaje = "Eliminando consultas CIEC...";
                            await _consultaService.deleteAllCIEC();
                            doWorker.stopThread();
                            FormNotificacionConsulta.confirmacionForm("Un total de " + total + " conusultas CIEC fueron eliminadas del sistema exitosamente");
                            LoggerService.LogDebug("Un total de " + total + " conusultas CIEC fueron eliminadas del sistema", TipoLog.LOG_INFO);
                        }
                        else
                        {
                            FormNotificacionConsultaError.confirmacionForm("No hay datos para eliminar");
                        }
                    }
                    catch (Exception ex)
                    {
                        // stopThread is called on every failure, including ones raised before
                        // startThread ran.
                        doWorker.stopThread();
                        LoggerService.LogError("Error vaciar el listado de las consultas CIEC | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
                        FormNotificacionConsultaError.confirmacionForm("Error vaciar el listado de las consultas CIEC | Mensaje: " + ex.Message);
                    }
                }





            }
            catch (Exception ex)
            {
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
            recargarListados();
            // recargarListados is async void and is not awaited, so the form reappears while the
            // reload is still in progress.
            Visible = true;
        }

        /// <summary>
        /// Clearing Items resets SelectedIndex to -1, so setting 0 always raises
        /// SelectedIndexChanged and a page-1 search. The Count check always passes once the
        /// placeholder is added. When the company list is null, no search is started.
        /// </summary>
        private async void loadEmpresas()
        {
            
                // Awaited on the UI context, so the combo box edits below run on the UI thread.
                await findAllEmpresasAsync();
                gunaComboBox2.Items.Clear();
                // The placeholder is always item 0, and buscarAutomatico reads it as "no filter".
                gunaComboBox2.Items.Add("Buscar por RFC");
                if (_empresasCIEC != null)
                {
                    foreach (EmpresaDALROZOModel empresa in _empresasCIEC)
                    {
                        // One item per company, in list order. Equal RFCs appear as separate
                        // items.
                        gunaComboBox2.Items.Add(empresa.RFC);
                    }
                    if (gunaComboBox2.Items.Count > 0)
                    {
                        gunaComboBox2.SelectedIndex = 0;

                    }
                }

        }

        /// <summary>
        /// The grid is repainted only through the search that loadEmpresas triggers, not from the
        /// findAllWSSAT result directly.
        /// </summary>
        private async void recargarListados()
        {
            // The page fetched here is replaced by the worker run that loadEmpresas starts.
            // loadEmpresas also fetches the company list again itself.
            await findAllWSSAT();
            await findAllEmpresasAsync();
            loadEmpresas();
        }

        /// <summary>
        /// Offset 0 makes loadDatagrid restart numbering at 1.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {

                this.NPag_OC = 1;
                // Page 1 gives (1 * 12) - 12 = 0.
                this.NDesdeOC = (NPag_OC * NReg_OC) - NReg_OC;
                this.NFilasPaginaOC = NReg_OC;

                if (!this.bwConsultaCIEC.IsBusy)
                {
                    this.bwConsultaCIEC.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }

        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {

                // Already on the first page: nothing is reloaded.
                if (this.NPag_OC == 1)
                {
                    return;
                }

                this.NPag_OC = this.NPag_OC - 1;
                this.NDesdeOC = (NPag_OC * NReg_OC) - NReg_OC;
                this.NFilasPaginaOC = NReg_OC;
                // Page 2 gives offset 12, so numbering starts at 13.
                this._conteoColumna = (this.NDesdeOC + 1);
                if (!this.bwConsultaCIEC.IsBusy)
                {
                    this.bwConsultaCIEC.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Stops at numericUpDownOC.Maximum, the last page computed after each load. Numbering
        /// continues from the value the previous fill left in _conteoColumna.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {

                // Maximum is a decimal, so it is converted before being compared with the int page
                // number.
                if (this.NPag_OC == Convert.ToInt64(numericUpDownOC.Maximum))
                {
                    return;
                }
                // Going from page 1 to page 2 gives offset (2 * 12) - 12 = 12.
                this.NPag_OC = this.NPag_OC + 1;
                this.NDesdeOC = (NPag_OC * NReg_OC) - NReg_OC;
                this.NFilasPaginaOC = NReg_OC;

                if (!this.bwConsultaCIEC.IsBusy)
                {
                    this.bwConsultaCIEC.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom adelante | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom adelante | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            try
            {

                // Already on the last page: nothing is reloaded.
                if (this.NPag_OC == Convert.ToInt64(numericUpDownOC.Maximum)) { return; }

                // Convert.ToInt16 throws OverflowException above 32767 pages, and the catch below
                // reports it.
                this.NPag_OC = Convert.ToInt16(numericUpDownOC.Maximum);
                // With Maximum 5, the offset is 48 and numbering starts at 49.
                this.NDesdeOC = (NPag_OC * NReg_OC) - NReg_OC;
                this.NFilasPaginaOC = NReg_OC;
                this._conteoColumna = (this.NDesdeOC + 1);

                if (!this.bwConsultaCIEC.IsBusy)
                {
                    this.bwConsultaCIEC.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom adelante todos | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom adelante todos | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// numericUpDownOC is hidden and only stores the page count used by the next and last
        /// buttons. The result is Maximum = ceil(count / 12), at least 1. For 30 rows, 30/12 = 2
        /// plus 1 gives 3, and ceil also gives 3, so Value is set to the current page. For 24 rows,
        /// 2 plus 1 gives 3 but ceil gives 2, so Maximum and Value become 2. For 0 to 11 rows, both
        /// are 1. Exceptions are swallowed and the label keeps its old text.
        /// </summary>
        public async void SetearNumericUpDownConsultas()
        {
            int max = 0;
            int maxPagina = 0;
            try
            {
                // The result is used as the total number of rows that match _paremetros.
                int countConsulta = await _consultaService.countCIEC(_paremetros,NDesdeOC , NFilasPaginaOC);
                int auxConsultaCount = countConsulta;


                int auxComprobantesCount = auxConsultaCount;
                int auxNReg = this.NReg_OC;

                // Integer division: 30 rows give 2 and 11 rows give 0.
                max = auxComprobantesCount / auxNReg;

                maxPagina = (int)Math.Ceiling((double)countConsulta / (double)NReg_OC);

                // Adds one page whenever at least one full page exists, so the result can be one
                // page above the real count; maxPagina then corrects it.
                if ((auxComprobantesCount / auxNReg) > 0)
                {
                    max += 1;
                }
                if (max <= 0)
                {
                    this.numericUpDownOC.Maximum = 1;
                    this.numericUpDownOC.Value = 1;
                    max = 1;
                }
                else
                {
                    if (maxPagina < max)
                    {
                        numericUpDownOC.Maximum = maxPagina;
                        numericUpDownOC.Value = maxPagina;
                    }
                    else
                    {
                        this.numericUpDownOC.Maximum = max;
                        // A Value above the new Maximum makes NumericUpDown throw
                        // ArgumentOutOfRangeException. The empty catch swallows it before the
                        // label is written.
                        this.numericUpDownOC.Value = this.NPag_OC;

                    }

                }


                // paginacion label
                int vDesde = 1;
                int vHasta = 0;

                // For page 2 of 30 rows this gives "13 a 24 de 30", and page 3 gives "25 a 30 de
                // 30". With no rows it reads "0 a 0 de 0".
                vDesde = vDesde + (NReg_OC * (NPag_OC - 1));
                vHasta = vHasta + (NReg_OC * NPag_OC);

                // Clamps the last page, so 30 rows on page 3 end at 30 rather than 36.
                if (vHasta >= countConsulta) { vHasta = countConsulta; }
                if (countConsulta <= 0) { vDesde = countConsulta; }

                // Read by the user only, never parsed back.
                lbPaginaOC.Text = (vDesde).ToString() + " a " + (vHasta).ToString() + " de " + countConsulta.ToString();
            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// The form is hidden while the catalog dialog is open. Generation runs on the UI thread
        /// while doWorker shows the waiting message.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            // Created before the try so the catch can stop it.
            DoWorkerFormInfoCarga doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            try
            {
                Visible = false;
                FormsReporteadorCatalogo formsReporteadorCatalogo = new FormsReporteadorCatalogo(TipoCatalogo.Consultas);
                // Cancelling the dialog just shows the form again with no export.
                if (formsReporteadorCatalogo.ShowDialog() == DialogResult.OK)
                {
                    doWorker.startThread();
                    doWorker.Mensaje = "Generando el reporte, esto puede tardar unos minutos...";
                    // Blocks the UI thread until the report is written. Any throw, including the
                    // "no rows" one, goes to the catch below.
                    selectReporteador(formsReporteadorCatalogo.getParametrosReporte());  
                    doWorker.stopThread();
                }
                Visible = true;
            }
            catch (Exception ex)
            {
                doWorker.stopThread();
                Visible = true;
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This sets TipoProcedencia on the same _paremetros the grid queries use, so the export
        /// follows the current RFC filter. When there are no rows, it throws and the caller shows
        /// the message. The output is always CSV.
        /// </summary>
        public void selectReporteador(ParametrosBuilder parametrosBuilder)
        {
            // The value stays on the shared filter after the export, so later grid queries see it
            // too.
            _paremetros.TipoProcedencia = TipoProcedencia.ConsultaDescargaXMLxRFCxCIEC;

            // Reads with the same filter the grid uses, so the export follows the selected RFC.
            ProcedenciaFactory procedenciaFactory = new ProcedenciaFactory(_paremetros, connection, parametrosBuilder.TipoCatalogo, configuracion);
            var procedencia = procedenciaFactory.getAll();
            // Count() walks the sequence once, only to check that it is not empty.
            if (!(procedencia.consultasCIEC.Count() > 0))
            {
                throw new Exception("No se encontró ninguna información a generar"); 
            }

            // Every call in the chain adds one setting to the builder returned by the dialog, and
            // Build produces the report parameters.
            ParametrosReportes parametroReporteCIEC = parametrosBuilder
                .addIDBConnection(connection)
                .addTipoProcedencia(_paremetros.TipoProcedencia)
                .addTipoReportes(TipoReportes.CSV)
                .addConsultas(procedencia.consultasCIEC)
                .Build();
            IGeneraradorReporteImpl generador = new GeneraradorReporteImpl(parametroReporteCIEC);
            // Output location and naming are decided by the generator and the dialog's parameters,
            // not by this form.
            generador.generar();
        }

        /// <summary>
        /// If this form is shown modally, the button's DialogResult of OK closes it once this
        /// handler returns.
        /// </summary>
        private void gunaButton4_Click(object sender, EventArgs e)
        {
            // Same flow as button18, which is hidden in the designer. This button is the reachable
            // export and differs only in its waiting message.
            DoWorkerFormInfoCarga doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            try
            {
                Visible = false;
                FormsReporteadorCatalogo formsReporteadorCatalogo = new FormsReporteadorCatalogo(TipoCatalogo.Consultas);
                if (formsReporteadorCatalogo.ShowDialog() == DialogResult.OK)
                {
                    doWorker.startThread();
                    doWorker.Mensaje = "Enviando a excel, esto puede tardar unos minutos...";
                    selectReporteador(formsReporteadorCatalogo.getParametrosReporte());
                    doWorker.stopThread();

                }
                Visible = true;
            }
            catch (Exception ex)
            {
                doWorker.stopThread();
                Visible = true;
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Disposes the designer container when there is one, then lets Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. loadDatagrid depends on the column Name values set here,
        /// numericUpDownOC and button18 start hidden, bunifuImageButton5 has no Click handler, and
        /// the grid, buttons, combo box, worker and Load events are all wired at the end of each
        /// control's block.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HistorialConsultasForm));
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.panel8 = new Panel();
            this.bunifuImageButton5 = new BunifuImageButton();
            this.panel9 = new Panel();
            this.numericUpDownOC = new NumericUpDown();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.lbPaginaOC = new Label();
            this.button5 = new Button();
            this.gunaComboBox2 = new GunaComboBox();
            this.panel6 = new Panel();
            this.bunifuImageButton3 = new BunifuImageButton();
            this.bunifuImageButton4 = new BunifuImageButton();
            this.btEliminarTodosOC = new GunaButton();
            this.panel2 = new Panel();
            this.bunifuCustomDataGrid1 = new BunifuCustomDataGrid();
            this.bwConsultaCIEC = new BackgroundWorker();
            this.button18 = new Button();
            this.ValidacionConsulta = new DataGridViewImageColumn();
            this.Numero = new DataGridViewTextBoxColumn();
            this.FechaSolicitud = new DataGridViewTextBoxColumn();
            this.RFC = new DataGridViewTextBoxColumn();
            this.Tipo = new DataGridViewTextBoxColumn();
            this.Estatus = new DataGridViewTextBoxColumn();
            this.FechaInicial = new DataGridViewTextBoxColumn();
            this.FechaFinal = new DataGridViewTextBoxColumn();
            this.Total = new DataGridViewTextBoxColumn();
            this.TipoDato = new DataGridViewTextBoxColumn();
            this.EstatusConsulta = new DataGridViewTextBoxColumn();
            this.Descripcion = new DataGridViewTextBoxColumn();
            this.Complemento = new DataGridViewTextBoxColumn();
            this.UUIDConsulta = new DataGridViewTextBoxColumn();
            this.gunaButton4 = new GunaButton();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel8.SuspendLayout();
            ((ISupportInitialize)(this.bunifuImageButton5)).BeginInit();
            this.panel9.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownOC)).BeginInit();
            this.panel6.SuspendLayout();
            ((ISupportInitialize)(this.bunifuImageButton3)).BeginInit();
            ((ISupportInitialize)(this.bunifuImageButton4)).BeginInit();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.bunifuCustomDataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.gunaButton4);
            this.panel1.Controls.Add(this.button18);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.gunaComboBox2);
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.btEliminarTodosOC);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(802, 627);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.WhiteSmoke;
            this.panel3.Controls.Add(this.panel8);
            this.panel3.Controls.Add(this.panel9);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Location = new Point(0, 571);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(802, 56);
            this.panel3.TabIndex = 136;
            // 
            // panel8
            // 
            this.panel8.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.panel8.Controls.Add(this.bunifuImageButton5);
            this.panel8.Location = new Point(645, 9);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(151, 42);
            this.panel8.TabIndex = 56;
            // 
            // bunifuImageButton5
            // 
            this.bunifuImageButton5.BackColor = Color.White;
            this.bunifuImageButton5.Image = Resources.CSReporter;
            this.bunifuImageButton5.ImageActive = null;
            this.bunifuImageButton5.Location = new Point(14, 4);
            this.bunifuImageButton5.Name = "bunifuImageButton5";
            this.bunifuImageButton5.Size = new Size(122, 28);
            this.bunifuImageButton5.SizeMode = PictureBoxSizeMode.Zoom;
            this.bunifuImageButton5.TabIndex = 29;
            this.bunifuImageButton5.TabStop = false;
            this.bunifuImageButton5.Zoom = 10;
            // 
            // panel9
            // 
            this.panel9.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel9.Controls.Add(this.numericUpDownOC);
            this.panel9.Controls.Add(this.button1);
            this.panel9.Controls.Add(this.button2);
            this.panel9.Controls.Add(this.button3);
            this.panel9.Controls.Add(this.lbPaginaOC);
            this.panel9.Controls.Add(this.button5);
            this.panel9.Location = new Point(148, 9);
            this.panel9.Name = "panel9";
            this.panel9.Size = new Size(500, 42);
            this.panel9.TabIndex = 55;
            // 
            // numericUpDownOC
            // 
            this.numericUpDownOC.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.numericUpDownOC.Font = new Font("Calibri", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownOC.Location = new Point(414, 8);
            this.numericUpDownOC.Maximum = new decimal(new int[] { 9999999, 0, 0, 0 });
            this.numericUpDownOC.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownOC.Name = "numericUpDownOC";
            this.numericUpDownOC.Size = new Size(77, 25);
            this.numericUpDownOC.TabIndex = 52;
            this.numericUpDownOC.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownOC.Visible = false;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.MouseDownBackColor = Color.White;
            this.button1.FlatAppearance.MouseOverBackColor = Color.White;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = Color.Black;
            this.button1.Image = Resources.Play_icon;
            this.button1.Location = new Point(321, 6);
            this.button1.Name = "button1";
            this.button1.Size = new Size(35, 26);
            this.button1.TabIndex = 47;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatAppearance.MouseDownBackColor = Color.White;
            this.button2.FlatAppearance.MouseOverBackColor = Color.White;
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = Color.Black;
            this.button2.Image = Resources.Skip_backward_icon;
            this.button2.Location = new Point(101, 6);
            this.button2.Name = "button2";
            this.button2.Size = new Size(35, 26);
            this.button2.TabIndex = 45;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Anchor = AnchorStyles.Bottom;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatAppearance.MouseDownBackColor = Color.White;
            this.button3.FlatAppearance.MouseOverBackColor = Color.White;
            this.button3.FlatStyle = FlatStyle.Flat;
            this.button3.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = Color.Black;
            this.button3.Image = Resources.Play_icon_Back;
            this.button3.Location = new Point(142, 6);
            this.button3.Name = "button3";
            this.button3.Size = new Size(35, 26);
            this.button3.TabIndex = 46;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // lbPaginaOC
            // 
            this.lbPaginaOC.Anchor = AnchorStyles.Bottom;
            this.lbPaginaOC.ForeColor = Color.Black;
            this.lbPaginaOC.Location = new Point(183, 11);
            this.lbPaginaOC.Name = "lbPaginaOC";
            this.lbPaginaOC.Size = new Size(132, 13);
            this.lbPaginaOC.TabIndex = 49;
            this.lbPaginaOC.Text = "0";
            this.lbPaginaOC.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // button5
            // 
            this.button5.Anchor = AnchorStyles.Bottom;
            this.button5.FlatAppearance.BorderSize = 0;
            this.button5.FlatAppearance.MouseDownBackColor = Color.White;
            this.button5.FlatAppearance.MouseOverBackColor = Color.White;
            this.button5.FlatStyle = FlatStyle.Flat;
            this.button5.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button5.ForeColor = Color.Black;
            this.button5.Image = Resources.Skip_forward_icon;
            this.button5.Location = new Point(362, 6);
            this.button5.Name = "button5";
            this.button5.Size = new Size(35, 26);
            this.button5.TabIndex = 48;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // gunaComboBox2
            // 
            this.gunaComboBox2.BackColor = Color.Transparent;
            this.gunaComboBox2.BaseColor = Color.White;
            this.gunaComboBox2.BorderColor = Color.FromArgb(27, 114, 183);
            this.gunaComboBox2.BorderSize = 1;
            this.gunaComboBox2.DrawMode = DrawMode.OwnerDrawFixed;
            this.gunaComboBox2.DropDownHeight = 150;
            this.gunaComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.gunaComboBox2.FocusedColor = Color.Empty;
            this.gunaComboBox2.Font = new Font("Segoe UI", 10F);
            this.gunaComboBox2.ForeColor = Color.Black;
            this.gunaComboBox2.FormattingEnabled = true;
            this.gunaComboBox2.IntegralHeight = false;
            this.gunaComboBox2.Location = new Point(647, 28);
            this.gunaComboBox2.MaxDropDownItems = 100;
            this.gunaComboBox2.Name = "gunaComboBox2";
            this.gunaComboBox2.OnHoverItemBaseColor = Color.FromArgb(27, 114, 183);
            this.gunaComboBox2.OnHoverItemForeColor = Color.White;
            this.gunaComboBox2.Radius = 2;
            this.gunaComboBox2.Size = new Size(141, 26);
            this.gunaComboBox2.TabIndex = 134;
            this.gunaComboBox2.SelectedIndexChanged += new EventHandler(this.gunaComboBox2_SelectedIndexChanged);
            // 
            // panel6
            // 
            this.panel6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel6.Controls.Add(this.bunifuImageButton3);
            this.panel6.Controls.Add(this.bunifuImageButton4);
            this.panel6.Location = new Point(558, 25);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(86, 35);
            this.panel6.TabIndex = 135;
            // 
            // bunifuImageButton3
            // 
            this.bunifuImageButton3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bunifuImageButton3.BackColor = Color.White;
            this.bunifuImageButton3.Cursor = Cursors.Hand;
            this.bunifuImageButton3.Image = Resources.process_512;
            this.bunifuImageButton3.ImageActive = null;
            this.bunifuImageButton3.Location = new Point(53, 7);
            this.bunifuImageButton3.Name = "bunifuImageButton3";
            this.bunifuImageButton3.Size = new Size(29, 21);
            this.bunifuImageButton3.SizeMode = PictureBoxSizeMode.Zoom;
            this.bunifuImageButton3.TabIndex = 88;
            this.bunifuImageButton3.TabStop = false;
            this.bunifuImageButton3.Zoom = 10;
            this.bunifuImageButton3.Click += new EventHandler(this.bunifuImageButton3_Click);
            // 
            // bunifuImageButton4
            // 
            this.bunifuImageButton4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bunifuImageButton4.BackColor = Color.White;
            this.bunifuImageButton4.Cursor = Cursors.Hand;
            this.bunifuImageButton4.Image = Resources.icons8_broom_26;
            this.bunifuImageButton4.ImageActive = null;
            this.bunifuImageButton4.Location = new Point(23, 6);
            this.bunifuImageButton4.Name = "bunifuImageButton4";
            this.bunifuImageButton4.Size = new Size(27, 23);
            this.bunifuImageButton4.SizeMode = PictureBoxSizeMode.Zoom;
            this.bunifuImageButton4.TabIndex = 89;
            this.bunifuImageButton4.TabStop = false;
            this.bunifuImageButton4.Zoom = 10;
            this.bunifuImageButton4.Click += new EventHandler(this.bunifuImageButton4_Click);
            // 
            // btEliminarTodosOC
            // 
            this.btEliminarTodosOC.AnimationHoverSpeed = 0.07F;
            this.btEliminarTodosOC.AnimationSpeed = 0.03F;
            this.btEliminarTodosOC.BackColor = Color.Transparent;
            this.btEliminarTodosOC.BaseColor = Color.White;
            this.btEliminarTodosOC.BorderColor = Color.Tomato;
            this.btEliminarTodosOC.BorderSize = 1;
            this.btEliminarTodosOC.DialogResult = DialogResult.None;
            this.btEliminarTodosOC.FocusedColor = Color.Empty;
            this.btEliminarTodosOC.Font = new Font("Corbel", 9.75F);
            this.btEliminarTodosOC.ForeColor = Color.FromArgb(244, 67, 54);
            this.btEliminarTodosOC.Image = Resources.icons8_cancel_48;
            this.btEliminarTodosOC.ImageSize = new Size(20, 20);
            this.btEliminarTodosOC.Location = new Point(155, 23);
            this.btEliminarTodosOC.Name = "btEliminarTodosOC";
            this.btEliminarTodosOC.OnHoverBaseColor = Color.FromArgb(244, 67, 54);
            this.btEliminarTodosOC.OnHoverBorderColor = Color.FromArgb(244, 67, 54);
            this.btEliminarTodosOC.OnHoverForeColor = Color.White;
            this.btEliminarTodosOC.OnHoverImage = null;
            this.btEliminarTodosOC.OnPressedColor = Color.AliceBlue;
            this.btEliminarTodosOC.Radius = 3;
            this.btEliminarTodosOC.Size = new Size(133, 35);
            this.btEliminarTodosOC.TabIndex = 133;
            this.btEliminarTodosOC.Text = "Eliminar todos";
            this.btEliminarTodosOC.Click += new EventHandler(this.btEliminarTodosOC_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.Controls.Add(this.bunifuCustomDataGrid1);
            this.panel2.Location = new Point(3, 75);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(796, 490);
            this.panel2.TabIndex = 0;
            // 
            // bunifuCustomDataGrid1
            // 
            this.bunifuCustomDataGrid1.AllowUserToAddRows = false;
            this.bunifuCustomDataGrid1.AllowUserToDeleteRows = false;
            this.bunifuCustomDataGrid1.AllowUserToOrderColumns = true;
            alternatingRowsStyle.BackColor = Color.White;
            this.bunifuCustomDataGrid1.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.bunifuCustomDataGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bunifuCustomDataGrid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.bunifuCustomDataGrid1.BackgroundColor = Color.White;
            this.bunifuCustomDataGrid1.BorderStyle = BorderStyle.None;
            this.bunifuCustomDataGrid1.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.bunifuCustomDataGrid1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = Color.SeaGreen;
            columnHeadersStyle.Font = new Font("Century Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = Color.SeaGreen;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.bunifuCustomDataGrid1.ColumnHeadersHeight = 35;
            this.bunifuCustomDataGrid1.Columns.AddRange(new DataGridViewColumn[] {
            this.ValidacionConsulta,
            this.Numero,
            this.FechaSolicitud,
            this.RFC,
            this.Tipo,
            this.Estatus,
            this.FechaInicial,
            this.FechaFinal,
            this.Total,
            this.TipoDato,
            this.EstatusConsulta,
            this.Descripcion,
            this.Complemento,
            this.UUIDConsulta});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = Color.FromArgb(231, 229, 255);
            defaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.bunifuCustomDataGrid1.DefaultCellStyle = defaultCellStyle;
            this.bunifuCustomDataGrid1.DoubleBuffered = true;
            this.bunifuCustomDataGrid1.EnableHeadersVisualStyles = false;
            this.bunifuCustomDataGrid1.GridColor = Color.FromArgb(231, 229, 255);
            this.bunifuCustomDataGrid1.HeaderBgColor = Color.SeaGreen;
            this.bunifuCustomDataGrid1.HeaderForeColor = Color.SeaGreen;
            this.bunifuCustomDataGrid1.Location = new Point(10, 4);
            this.bunifuCustomDataGrid1.Name = "bunifuCustomDataGrid1";
            this.bunifuCustomDataGrid1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = Color.FromArgb(231, 229, 255);
            rowHeadersStyle.SelectionForeColor = SystemColors.ControlText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.bunifuCustomDataGrid1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.bunifuCustomDataGrid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.bunifuCustomDataGrid1.Size = new Size(784, 483);
            this.bunifuCustomDataGrid1.TabIndex = 0;
            // 
            // bwConsultaCIEC
            // 
            this.bwConsultaCIEC.DoWork += new DoWorkEventHandler(this.bwConsultaCIEC_DoWork);
            this.bwConsultaCIEC.ProgressChanged += new ProgressChangedEventHandler(this.bwConsultaCIEC_ProgressChanged);
            this.bwConsultaCIEC.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwConsultaCIEC_RunWorkerCompleted);
            // 
            // button18
            // 
            this.button18.Anchor = AnchorStyles.Top;
            this.button18.BackColor = SystemColors.ButtonHighlight;
            this.button18.FlatAppearance.BorderColor = Color.DodgerBlue;
            this.button18.FlatStyle = FlatStyle.Flat;
            this.button18.Font = new Font("Corbel", 9.75F);
            this.button18.ForeColor = Color.Black;
            this.button18.Image = Resources.excel3;
            this.button18.ImageAlign = ContentAlignment.MiddleLeft;
            this.button18.Location = new Point(411, 23);
            this.button18.Name = "button18";
            this.button18.Size = new Size(115, 35);
            this.button18.TabIndex = 137;
            this.button18.Text = "    &Enviar a Excel";
            this.button18.UseVisualStyleBackColor = false;
            this.button18.Visible = false;
            this.button18.Click += new EventHandler(this.button18_Click);
            // 
            // ValidacionConsulta
            // 
            this.ValidacionConsulta.HeaderText = "         ";
            this.ValidacionConsulta.MinimumWidth = 20;
            this.ValidacionConsulta.Name = "ValidacionConsulta";
            this.ValidacionConsulta.Resizable = DataGridViewTriState.True;
            this.ValidacionConsulta.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ValidacionConsulta.Width = 59;
            // 
            // Numero
            // 
            this.Numero.HeaderText = "       N°";
            this.Numero.MinimumWidth = 10;
            this.Numero.Name = "Numero";
            this.Numero.Width = 67;
            // 
            // FechaSolicitud
            // 
            this.FechaSolicitud.HeaderText = "       Fecha Solicitud";
            this.FechaSolicitud.Name = "FechaSolicitud";
            this.FechaSolicitud.Width = 145;
            // 
            // RFC
            // 
            this.RFC.HeaderText = "       RFC Solicitante";
            this.RFC.Name = "RFC";
            this.RFC.Width = 143;
            // 
            // Tipo
            // 
            this.Tipo.HeaderText = "       Tipo Movimiento";
            this.Tipo.Name = "Tipo";
            this.Tipo.Width = 152;
            // 
            // Estatus
            // 
            this.Estatus.HeaderText = "       Estatus";
            this.Estatus.Name = "Estatus";
            this.Estatus.Width = 94;
            // 
            // FechaInicial
            // 
            this.FechaInicial.HeaderText = "         Fecha Inicial  ";
            this.FechaInicial.Name = "FechaInicial";
            this.FechaInicial.Width = 140;
            // 
            // FechaFinal
            // 
            this.FechaFinal.HeaderText = "           Fecha Final    ";
            this.FechaFinal.Name = "FechaFinal";
            this.FechaFinal.Width = 144;
            // 
            // Total
            // 
            this.Total.HeaderText = "       Total Encontrado";
            this.Total.Name = "Total";
            this.Total.Width = 154;
            // 
            // TipoDato
            // 
            this.TipoDato.HeaderText = "       Tipo Dato";
            this.TipoDato.Name = "TipoDato";
            this.TipoDato.Width = 110;
            // 
            // EstatusConsulta
            // 
            this.EstatusConsulta.HeaderText = "       Estatus Solicitud";
            this.EstatusConsulta.Name = "EstatusConsulta";
            this.EstatusConsulta.Width = 149;
            // 
            // Descripcion
            // 
            this.Descripcion.HeaderText = "       Descripción Búsqueda     ";
            this.Descripcion.Name = "Descripcion";
            this.Descripcion.Width = 200;
            // 
            // Complemento
            // 
            this.Complemento.HeaderText = "       Complemento";
            this.Complemento.Name = "Complemento";
            this.Complemento.Width = 139;
            // 
            // UUIDConsulta
            // 
            this.UUIDConsulta.HeaderText = "       UUID Consulta";
            this.UUIDConsulta.Name = "UUIDConsulta";
            this.UUIDConsulta.Width = 136;
            // 
            // gunaButton4
            // 
            this.gunaButton4.AnimationHoverSpeed = 0.07F;
            this.gunaButton4.AnimationSpeed = 0.03F;
            this.gunaButton4.BackColor = Color.Transparent;
            this.gunaButton4.BaseColor = Color.White;
            this.gunaButton4.BorderColor = Color.FromArgb(27, 114, 183);
            this.gunaButton4.BorderSize = 1;
            this.gunaButton4.DialogResult = DialogResult.OK;
            this.gunaButton4.FocusedColor = Color.Empty;
            this.gunaButton4.Font = new Font("Segoe UI", 9F);
            this.gunaButton4.ForeColor = Color.Black;
            this.gunaButton4.Image = Resources.excel1;
            this.gunaButton4.ImageSize = new Size(20, 20);
            this.gunaButton4.Location = new Point(13, 23);
            this.gunaButton4.Name = "gunaButton4";
            this.gunaButton4.OnHoverBaseColor = Color.FromArgb(27, 114, 183);
            this.gunaButton4.OnHoverBorderColor = Color.DodgerBlue;
            this.gunaButton4.OnHoverForeColor = Color.White;
            this.gunaButton4.OnHoverImage = null;
            this.gunaButton4.OnPressedColor = Color.Black;
            this.gunaButton4.Radius = 3;
            this.gunaButton4.Size = new Size(133, 35);
            this.gunaButton4.TabIndex = 138;
            this.gunaButton4.Text = "Enviar a Excel";
            this.gunaButton4.Click += new EventHandler(this.gunaButton4_Click);
            // 
            // HistorialConsultasForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(802, 627);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HistorialConsultasForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Historial Consultas CIEC";
            this.Load += new EventHandler(this.HistorialConsultasForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((ISupportInitialize)(this.bunifuImageButton5)).EndInit();
            this.panel9.ResumeLayout(false);
            ((ISupportInitialize)(this.numericUpDownOC)).EndInit();
            this.panel6.ResumeLayout(false);
            ((ISupportInitialize)(this.bunifuImageButton3)).EndInit();
            ((ISupportInitialize)(this.bunifuImageButton4)).EndInit();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.bunifuCustomDataGrid1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
