/*
 * Lists invoices that carry related-CFDI references, 100 rows to a page, and shows in a second
 * list the invoices referenced by the selected row. Every search path works the same way: Load,
 * the three filter combos, the search box, the advanced search button and the page buttons edit
 * the shared _parametros and the page fields, then start bwComprobante. Its DoWork fetches one
 * filtered page and the company list on a worker thread. RunWorkerCompleted then clears both
 * lists, refills the company combo, recomputes the page counter and fills the left list on the UI
 * thread. Selecting a row resolves each referenced UUID into the right-hand list, and the report
 * button builds an Excel report from the same _parametros. _isInicialPagos must be raised around
 * code-made combo changes, or their events would start extra searches.
 */
using AccesoDatos.Contratos;
using AccesoDatos.src.Contratos;
using Common;
using Common.src.Model;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using TalleVex.src.Formularios.View;
using TalleVex.src.Impl;
using TalleVex.src.Impl.Forms.BusquedaAvanzadaListado;
using TalleVex.src.Impl.FormReporte.ListViewItemCollection;
using TalleVex.src.Impl.Forms.ListViewItemProcesar.CFDIRelacionado;
using TalleVex.src.Utilerias;
using TalleVex.src.Utilerias.Worker;
using Negocio;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Empresas;
using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio.Empresas_;
using Negocio.Servicio;
using Reporteador.src.Impl.Utils;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Forms;
using Reporteador.src;
using Reporteador.src.Impl;
using System.Collections.Generic;
using System.ComponentModel;
using Negocio.src.Contratos.CRUD.Find.GetAsync;

namespace TalleVex.src.Formularios.CFDI_Relacionado
{
    public class CFDIRelacionadoForm : Form
    {
        /// <summary>
        /// Static, so these lists are shared by every open instance of this form.
        /// </summary>
        private static List<ComprobanteModel> _comprobantes = new List<ComprobanteModel>();
        /// <summary>
        /// Holds the rows for the right-hand list of the current selection.
        /// readCFDIsRelacionadosListView passes it on as it is, and
        /// LwCFDIRelacionado_SelectedIndexChanged replaces it with a fresh list before each fill.
        /// </summary>
        private static List<CFDITodosModel> _comprobantesRelacionado = null;
        private static IEnumerable<ComprobanteModel> _listaComprobantes = new List<ComprobanteModel>();
        /// <summary>
        /// Base width for MetodoResize's percentage scaling. Load, button10_Click and every scaled
        /// resize overwrite it with the current width.
        /// </summary>
        private int _ancho;
        /// <summary>
        /// Base height, paired with _ancho and updated at the same points.
        /// </summary>
        private int _alto;
        /// <summary>
        /// One-based number of the page on screen. Every search resets it to 1, and the navigation
        /// buttons step it or jump it to 1 or to NumericUpDown2SAT.Maximum.
        /// </summary>
        private  int NPag_SAT = 1;
        /// <summary>
        /// Zero-based row offset sent to getAllWhereAsync for the page query. Each navigation
        /// handler derives it from NPag_SAT, and each search resets it to 0.
        /// </summary>
        private  int NDesdeSAT = 0;
        /// <summary>
        /// NFilasPaginaSAT is passed as the row count for a page, while NReg_SAT drives the page count
        /// and label. Both are 100, and the page math assumes they match.
        /// </summary>
        private  int NFilasPaginaSAT = 100;
        private  int NReg_SAT = 100;
        /// <summary>
        /// Zero while the advanced search group is hidden. While it is shown, it holds the form
        /// height recorded when it opened.
        /// </summary>
        private int inMemoryRisazeTodos = 0;
        /// <summary>
        /// Set by the first MetodoResize call, which returns without scaling.
        /// </summary>
        private bool primero = false;
        /// <summary>
        /// Raised when the search text changes during a run. RunWorkerCompleted lowers it and
        /// starts one more run, so several keystrokes made during one load collapse into a single
        /// reload.
        /// </summary>
        private bool busquedaPendiente = false;
       
        /// <summary>
        /// Passed unchanged to the right-hand list helper's read method; no code in this form
        /// changes it.
        /// </summary>
        private int countListadoReladionados = 1;
        /// <summary>
        /// Passed unchanged to the left-hand list helper's read method; no code in this form
        /// changes it.
        /// </summary>
        private int countListadoReladionado = 1;

        /// <summary>
        /// Sort direction text given to both the page query and the count query, so the page
        /// contents and the total follow the same order; the trailing space is part of the value.
        /// </summary>
        private string SqlDescAscTodos = "DESC ";
        /// <summary>
        /// Read from Startup once per form instance and handed to every service, the procedencia
        /// factory and the report builder.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion configuracion = Startup.Configuracion;
        private ICFDITodosService _CFDITodosService;
        /// <summary>
        /// Current page after the IsCFDI_Relacionado filter. It is a deferred LINQ Where, so the
        /// filter runs again each time the list helper enumerates it.
        /// </summary>
        private IEnumerable<CFDITodosModel> _cfdiTodos;
        /// <summary>
        /// Search state created in Load. Every search handler edits this one object in place before
        /// starting the worker, and the report path reads it too, so its values outlive each
        /// search.
        /// </summary>
        private ParametrosBusquedaSQL _parametros;
        /// <summary>
        /// Recreated on every fill of the left list.
        /// </summary>
        private IListViewCFDIRelacionado _listViewCFDIRelacionado;
        /// <summary>
        /// Recreated on every fill of the right list.
        /// </summary>
        private IListViewCFDIsRelacionados _listViewCFDIsRelacionados;
        private IDbConnection _connection;
        private readonly IComprobanteService _comprobanteService;
        /// <summary>
        /// UUID of the row last selected in the left list, taken from sub-item 19.
        /// </summary>
        private string _uuid = "";
        /// <summary>
        /// Starts as an empty string; Load copies it into _parametros.UUID for the first search.
        /// </summary>
        private string _uuidBusqueda = "";
        /// <summary>
        /// Company list refreshed on every worker run. It stays null until the first run completes,
        /// and addIEnumerableEMpresas does nothing while it is null.
        /// </summary>
        private IEnumerable<EmpresaModel> empresas = null;
        /// <summary>
        /// Guard raised around combo changes made from code; busquedaAutomaticaCFDIRelacionado does
        /// nothing while it is true.
        /// </summary>
        private bool _isInicialPagos = false;
        private EmpresasService _empresasService;
        /// <summary>
        /// Read by addIEnumerableEMpresas after each run to decide whether the company combo may be
        /// rebuilt.
        /// </summary>
        private bool isBusquedaAvanzadaListadoEmpresa = false;
        private readonly ICFDIRelacionadoService _cfdiRelacionadoService;
        /// <summary>
        /// Reference records of the selected invoice, stored by findUUIDCfdiRelacionado and walked
        /// right after by the selection handler.
        /// </summary>
        private IEnumerable<CFDIRelacionadoModel> _listaCfdiRelacionados;

        /// <summary>
        /// All four services share this connection, and the form does not dispose it; Dispose only
        /// releases the designer components.
        /// </summary>
        public CFDIRelacionadoForm(IDbConnection connection)
        {
            InitializeComponent();
            this._connection = connection;
            _cfdiRelacionadoService = new CFDIRelacionadoService(_connection, configuracion);
            _comprobanteService = new ComprobanteService(connection, configuracion);
            _CFDITodosService = new Negocio.src.Servicio.CFDITodosService(_connection, configuracion);
            _empresasService = new EmpresasService(connection, configuracion);
        }

        /// <summary>
        /// Pushes _comprobantesRelacionado into LwCFDIRelacionados through a new helper. Callers
        /// must be on the UI thread, since the helper fills the control.
        /// </summary>
        public void readCFDIsRelacionadosListView()
        {
            this._listViewCFDIsRelacionados = new ListViewCFDIsRelacionados();
            this._listViewCFDIsRelacionados.read(LwCFDIRelacionados, _comprobantesRelacionado, this.countListadoReladionados);
        }

        /// <summary>
        /// Pushes _cfdiTodos into LwCFDIRelacionado. It is called from RunWorkerCompleted, so it
        /// runs on the UI thread after the worker has set the field.
        /// </summary>
        public void readCFDIRelacionadoListView()
        {
            this._listViewCFDIRelacionado = new ListViewCFDIRelacionado();
            this._listViewCFDIRelacionado.read(LwCFDIRelacionado, _cfdiTodos, this.countListadoReladionado);
        }

        /// <summary>
        /// Stores its result in _listaCfdiRelacionados instead of returning it. The selection
        /// handler then iterates that field, so the two calls must stay in this order.
        /// </summary>
        public void findUUIDCfdiRelacionado(string uuid, string procedencia)

        {
            _listaCfdiRelacionados = this._cfdiRelacionadoService.getListWhereUUIDAndTipoProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Appends one entry per referenced UUID to _comprobantesRelacionado, which must already be
        /// a list.
        /// </summary>
        public void findCfdiRelacionado(string uuid)
        {
            // One lookup per referenced UUID, so an invoice with ten references costs ten queries.
            CFDITodosModel cFDITodosModel = _CFDITodosService.getCFDI(uuid);
            if (cFDITodosModel == null)
            {
                cFDITodosModel = new CFDITodosModel();
                // Placeholder row for a reference whose record is not found, so the right-hand
                // list still shows one line per referenced UUID.
                cFDITodosModel.UUID = uuid + " ( XML no disponible ) ";
            }
            _comprobantesRelacionado.Add(cFDITodosModel);
        }
        #region llenado de busquedas
        /// <summary>
        /// Shows, for the selected invoice, every invoice it references, looked up one at a time by
        /// UUID.
        /// </summary>
        private void LwCFDIRelacionado_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With MultiSelect off at most one row is selected. The event also fires when the
                // selection is cleared, and then the count is 0 and the right list keeps what it
                // showed.
                if (LwCFDIRelacionado.SelectedItems.Count > 0)
                {
                    // Fixed positions: 19 is where ColUUID2Pago sits in Columns.AddRange, and 20
                    // is read as the procedencia description. Both must match how the rows are
                    // filled, or the lookup below runs with the wrong UUID or origin.
                    this._uuid = LwCFDIRelacionado.SelectedItems[0].SubItems[19].Text;
                    string procedenciaDescription = LwCFDIRelacionado.SelectedItems[0].SubItems[20].Text;
                    // The procedencia text narrows the reference lookup to the origin shown in the
                    // row.
                    this.findUUIDCfdiRelacionado(this._uuid, procedenciaDescription);
                    // Rebuilt here, before the loop, because findCfdiRelacionado appends to it.
                    // The static field starts as null, so calling that method before a first
                    // selection would throw.
                    _comprobantesRelacionado = new List<CFDITodosModel>();
                    // Each reference record adds exactly one row to the right list, whether or not
                    // its CFDI is found.
                    foreach (CFDIRelacionadoModel cfdiRelacionado in _listaCfdiRelacionados)
                    {
                        this.findCfdiRelacionado(cfdiRelacionado.UUIDRelacionado);
                    }
                    // The right list is filled only after every lookup has finished, in the order
                    // of _listaCfdiRelacionados.
                    this.readCFDIsRelacionadosListView();
                }
            }
            catch (Exception error)
            {
                // A failure anywhere in the lookup is only logged, and the right list keeps its
                // previous contents.
                Common.Loggin.LoggerService.LogError("Error al seleccionar el comprobante del listado CFDI Relacionado | " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        private void uUIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the column's index, so this copy follows the column order, unlike the fixed
                // sub-item positions read on selection.
                ItemsCollectionView.copiarListViewItemSubItem(LwCFDIRelacionado.SelectedItems, LwCFDIRelacionado.Columns.IndexOf(ColUUID2Pago));
            }
            catch (System.Exception error)
            {
                Common.Loggin.LoggerService.LogError("Error en copiar el UUID | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// The left list's menu items pass ColUUID2Pago and the right list's pass
        /// ColUUID3CFDIRelacionado. IndexOf uses the order of the Columns collection, not
        /// DisplayIndex, so in the right list the UUID is read from collection index 2 even though
        /// it is displayed second.
        /// </summary>
        private void descargarXMLToolStripMenuItem_Click(object sender, EventArgs e) => abrirComprobante(LwCFDIRelacionado, ColUUID2Pago, false);
        private void pDFToolStripMenuItem_Click(object sender, EventArgs e) => abrirComprobante(LwCFDIRelacionado, ColUUID2Pago, true);
        private void descargarXMLToolStripMenuItem1_Click(object sender, EventArgs e) => abrirComprobante(LwCFDIRelacionados, ColUUID3CFDIRelacionado, false);
        private void pDFToolStripMenuItem2_Click(object sender, EventArgs e) => abrirComprobante(LwCFDIRelacionados, ColUUID3CFDIRelacionado, true);

        /// <summary>
        /// Opens the stored XML, or writes and opens the PDF, of the selected row's CFDI, as the
        /// payments screen does. A UUID with no stored CFDI does nothing.
        /// </summary>
        private void abrirComprobante(ListView lista, ColumnHeader columnaUUID, bool isPDF)
        {
            try
            {
                if (lista.SelectedItems.Count > 0)
                {
                    // The looked-up key is the cell text as displayed. For a placeholder row, that
                    // text carries the " ( XML no disponible ) " suffix added in
                    // findCfdiRelacionado.
                    ComprobanteModel comprobanteModel = this._comprobanteService.get(lista.SelectedItems[0].SubItems[lista.Columns.IndexOf(columnaUUID)].Text);
                    // Both branches need a non-null model. A null from get matches neither
                    // condition, so the click has no visible effect.
                    if (comprobanteModel != null && isPDF)
                        new ProcessPDF(null, null, null).open(comprobanteModel.PathFull, comprobanteModel.UUID, comprobanteModel.Status, false, null, comprobanteModel.FechaCancelacion.ToString(), comprobanteModel.Motivo, comprobanteModel.UUIDSutitucion);
                    else if (comprobanteModel != null)
                        new ProcessXML(null).open(comprobanteModel.PathFull);
                }
            }
            catch (Exception error)
            {
                // The message box appears for any exception, including one raised inside
                // ProcessPDF or ProcessXML.
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        #endregion
        /// <summary>
        /// Loads one page of rows starting at NDesdeSAT and keeps only those marked
        /// IsCFDI_Relacionado == 1.
        /// </summary>
        public async Task findAllComprobantes()
        {
            // Set again on every run because busquedaAutomaticaCFDIRelacionado replaces
            // _parametros with the helper's result.
            _parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.CFDIRelacionado;

            // Runs from bwComprobante_DoWork through Wait(). It reads _parametros, NDesdeSAT and
            // NFilasPaginaSAT as they are at that moment on the worker thread.
            IEnumerable<CFDITodosModel> todos = await _CFDITodosService.getAllWhereAsync(_parametros, NDesdeSAT, NFilasPaginaSAT, SqlDescAscTodos);
            // The filter runs after the page of NFilasPaginaSAT rows comes back, so a page can show
            // fewer than 100 rows.
            this._cfdiTodos = todos.Where(x => x.IsCFDI_Relacionado == 1);
        }

        /// <summary>
        /// Called by all three filter combos. It rebuilds the company, type and month filters from
        /// their current selections and reloads from page 1.
        /// </summary>
        public void busquedaAutomaticaCFDIRelacionado()
        {
            try
            {
                // The flag is raised while combos are filled or reset from code. The
                // SelectedIndexChanged events that this causes then do not start a search.
                if (!_isInicialPagos)
                {
                    // Blanked before the helper runs, so a value from an earlier search cannot
                    // leak into the helper's input.
                    _parametros.Mes = "";
                    _parametros.RFCEmpresa = "";
                    _parametros.Movimiento = "";
                    _parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.CFDIRelacionado;
                    _parametros.IsCFDIRelacionado = 1;

                    string empresaSelected = "";
                    string tipoSelected = "";
                    string mesSelected = "";
                    // No control sets this value; it goes to the helper as initialized.
                    string procedenciaSelected = "";

                    // SelectedItem is null when nothing is selected, and the empty catch leaves
                    // the value as "" in that case.
                    try
                    {
                        empresaSelected = cbEmpresaTodos.SelectedItem.ToString().ToUpper();
                    }
                    catch (Exception) { }
                    try
                    {
                        tipoSelected = cbTipoTodos.SelectedItem.ToString().ToUpper();
                    }
                    catch (Exception) { }
                    try
                    {
                        mesSelected = cbMesTodos.SelectedItem.ToString().ToUpper();
                    }
                    catch (Exception) { }

                    // Sets the flag that addIEnumerableEMpresas reads when this run completes, so
                    // the combo keeps the company just chosen.
                    isEmpresaBusquedaAvanzadaListados(empresaSelected);
                    // The helper's result replaces _parametros. The assignments below then
                    // override Mes, RFCEmpresa and both RFC fields with the selected company
                    // value.
                    _parametros = BusquedaAvanzadaListadosUtil.convertListadoTodos(this._parametros, empresaSelected, tipoSelected, mesSelected, procedenciaSelected);
                    _parametros.Mes = mesSelected.ToUpper();
                    _parametros.RFCEmpresa = empresaSelected;
                    _parametros.isBusquedaAvanzadaPanelListado = true;
                    _parametros.RFC_Emisor = empresaSelected;
                    _parametros.RFC_Receptor = empresaSelected;

                    // Any filter change restarts at page 1 with offset 0, so a short result set is
                    // not asked for from a page past its end.
                    NPag_SAT = 1;
                    NDesdeSAT = 0;
                    // A request made while the worker is busy is dropped, not queued. The changed
                    // parameters only take effect on the next run.
                    if (!bwComprobante.IsBusy)
                        bwComprobante.RunWorkerAsync();
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("Error en recargar el listado CFDI Relacionado | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error en recargar el listado CFDI Relacionado  | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Records whether a single company is chosen; addIEnumerableEMpresas keeps the combo as is
        /// while this is true.
        /// </summary>
        public void isEmpresaBusquedaAvanzadaListados(string rfcEmpresa)
        {
            if (!string.Equals(rfcEmpresa, "Todos", StringComparison.OrdinalIgnoreCase))
            {
                isBusquedaAvanzadaListadoEmpresa = true;
            }
            else
            {
                isBusquedaAvanzadaListadoEmpresa = false;
            }
        }

        /// <summary>
        /// Reloads the companies on every worker run and stores them in empresas for
        /// addIEnumerableEMpresas.
        /// </summary>
        private async Task findAllEmpresasAsync()
        {
            empresas = await this._empresasService.getAllAsync();
        }

        /// <summary>
        /// Runs on a worker thread and only fills fields. RunWorkerCompleted then moves them into
        /// the controls on the UI thread.
        /// </summary>
        private void bwComprobante_DoWork(object sender, DoWorkEventArgs e)
        {
            // The value is not used; any progress report only makes pbTodos visible.
            bwComprobante.ReportProgress(10);
            // Wait() runs the async queries to completion on the worker thread. A failure arrives
            // wrapped in an AggregateException in RunWorkerCompleted's e.Error.
            findAllComprobantes().Wait();
            // Runs only after the page query has finished, so the two queries on the shared
            // connection do not overlap.
            findAllEmpresasAsync().Wait();
            // Checked once, after both queries have finished.
            if (bwComprobante.CancellationPending)
                e.Cancel = true;
        }
        /// <summary>
        /// Raised on the UI thread. The designer fixes pbTodos.Value at 99, so the bar appears as a
        /// full strip rather than showing progress.
        /// </summary>
        private void bwComprobante_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbTodos.Visible = true;
        }

        /// <summary>
        /// Clears both lists first, so the related invoices of a previous selection do not stay on
        /// screen beside a new page.
        /// </summary>
        private void bwComprobante_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork, so the fields filled on the worker thread are
            // now moved into controls.
            this.clearTodos();
            // Must follow the run because empresas is fetched in DoWork. The guard inside keeps
            // the combo refill from starting another search.
            this.addIEnumerableEMpresas();
            // Not awaited, so the list below fills while the count query is still running. Its
            // errors stay inside its own catch.
            SetearNumericUpDown_Todos();
            readCFDIRelacionadoListView();
            pbTodos.Visible = false;
            // The rerun reads _parametros as they are now, so it uses the latest search text.
            if (busquedaPendiente)
            {
                busquedaPendiente = false;
                bwComprobante.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Started from RunWorkerCompleted on the UI thread. The await resumes there through the
        /// WinForms synchronization context, so the later control updates run on the UI thread.
        /// </summary>
        public async Task SetearNumericUpDown_Todos()
        {
            int max = 0;

            try
            {
                // Counts by fetching every row from the first one with a limit of 1000000000 and
                // filtering in memory. That keeps the total under the same IsCFDI_Relacionado rule
                // as the page list.
                IEnumerable<CFDITodosModel> todos = await _CFDITodosService.getAllWhereAsync(_parametros, 0, 1000000000, SqlDescAscTodos);
                // x? turns a null entry into a non-match instead of throwing.
                IEnumerable<CFDITodosModel> cfdiTodos = todos.Where(x => x?.IsCFDI_Relacionado == 1);
                int countComprobante = cfdiTodos.Count();

                // Page count is the ceiling of count / NReg_SAT. For example, 250 rows at 100 per
                // page give 2 with remainder 50, so 3 pages.
                int auxComprobantesCount = countComprobante, auxNReg = this.NReg_SAT;
                max = auxComprobantesCount / auxNReg;
                if (auxComprobantesCount % auxNReg > 0)
                    max += 1;

                // With no rows the page box still shows 1, since the designer sets Minimum to 1
                // and Value cannot go below it.
                if (max <= 0)
                {
                    // Maximum is lowered before Value is set, so with Minimum 1 this pair always
                    // lands at 1.
                    NumericUpDown2SAT.Maximum = 1;
                    NumericUpDown2SAT.Value = 1;
                    max = 1;
                }
                else
                {
                    // Maximum is set before Value, so setting Value checks against the new page
                    // count.
                    NumericUpDown2SAT.Maximum = max;
                    // NumericUpDown throws when Value exceeds Maximum. That lands in the catch
                    // below and leaves the label as it was.
                    NumericUpDown2SAT.Value = NPag_SAT;
                }

                // Both ends are derived from NPag_SAT alone. Example: page 1 reads "0 - 100 de N"
                // whatever the total N is.
                int paginasIni = 0;
                int paginasFin = 0;

                // The range shown is NReg_SAT * (page - 1) to NReg_SAT * page and is not clamped
                // to the total. For example, page 3 of 250 rows reads "200 - 300 de 250".
                paginasIni += NReg_SAT * (NPag_SAT - 1);
                paginasFin += NReg_SAT * (NPag_SAT);

                LabelPaginas_SAT.Text = paginasIni.ToString() + " - " + paginasFin.ToString() + " de " + countComprobante.ToString();
            }
            catch (Exception error)
            {
                Common.Loggin.LoggerService.LogError("Error en el enpaginado " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Rebuilds the company combo from empresas after each run. The guard raised around the
        /// rebuild keeps Items.Clear and the SelectedItem change from calling
        /// busquedaAutomaticaCFDIRelacionado, which would otherwise start a new run after every
        /// run.
        /// </summary>
        private void addIEnumerableEMpresas()
        {
            if (empresas != null)
            {
                _isInicialPagos = true;

                // With a specific company selected the combo is left as is, so the refill does not
                // wipe the user's choice.
                if (!isBusquedaAvanzadaListadoEmpresa)
                {
                    cbEmpresaTodos.Items.Clear();
                    cbEmpresaTodos.Items.Add("Todos");
                    cbEmpresaTodos.SelectedItem = "Todos";
                    foreach (EmpresaModel empresa in empresas)
                        cbEmpresaTodos.Items.Add(empresa.RFC);
                }
                _isInicialPagos = false;
            }
        }

        /// <summary>
        /// Fills the company combo straight from the service under the same guard. It is async
        /// void, so a caller cannot await it.
        /// </summary>
        private async void loadEmpresas()
        {
            _isInicialPagos = true;

            cbEmpresaTodos.Items.Clear();
            cbEmpresaTodos.Items.Add("Todos");
            // The await resumes on the UI thread, so the Items.Add calls below run there.
            IEnumerable<EmpresaModel> listadoEmpresas = await this._empresasService.getAllAsync();
            if (listadoEmpresas != null)
                foreach (EmpresaModel empresa in listadoEmpresas)
                    this.cbEmpresaTodos.Items.Add(empresa.RFC);
           
            // Selected while the guard is still up, so this change does not start a search.
            cbEmpresaTodos.SelectedIndex = 0;
            _isInicialPagos = false;
        }

        private void loadMeses()
        {
            cbMesTodos.Items.Clear();

            convertMeses fechas = new convertMeses();
            CultureInfo provider = new CultureInfo("es-MX");
            // Months run from January 2011 to now. ParseExact uses es-MX only for parsing; the
            // item text below uses the current thread culture.
            int countMonth = fechas.GetMonthsBetween(DateTime.ParseExact("2011-01", "yyyy-MM", provider), DateTime.Now);
            List<DateTime> lsMeses = fechas.calcularListaMeses(countMonth);
            var datosOrdenadoDesc = lsMeses.OrderByDescending(mes => mes);
            cbMesTodos.SelectedItem = "Todos";

            cbMesTodos.Items.Add("Todos");

            foreach (var item in datosOrdenadoDesc)
            {
                // Items are upper-cased "MMMM-yyyy" strings. busquedaAutomaticaCFDIRelacionado
                // passes the selected text on, upper-cased, as Mes.
                cbMesTodos.Items.Add(item.ToString("MMMM-yyyy").ToUpper());
            }
        }
        /// <summary>
        /// Empties both lists and repaints panel16 and panel17 with the same blue the designer
        /// gives them.
        /// </summary>
        public  void clearTodos()
        {
            clearLWComprobantes();
            clearLwRelacionados();
            panel16.BackColor = Color.FromArgb(1, 166, 214);
            panel17.BackColor = Color.FromArgb(1, 166, 214);
        }
        public void clearLWComprobantes()
        {
            LwCFDIRelacionado.Items.Clear();
        }
        public void clearLwRelacionados()
        {
            this.LwCFDIRelacionados.Items.Clear();
        }
        /// <summary>
        /// Sets up the filters and starts the first load. It runs before any user search, so
        /// _parametros exists for every later handler.
        /// </summary>
        private void CFDIRelacionadoForm_Load(object sender, EventArgs e)
        {
            // Sizes are stored before any resize so MetodoResize has a non-zero base.
            _ancho = this.Width;
            _alto = this.Height;

            cbEstadoPago.Select();
            loadMeses();

            // A fresh parameters object; the CFDI Relacionado flag and procedencia set here are
            // what the first page is filtered by.
            this._parametros = new ParametrosBusquedaSQL();
            this._parametros.IsCFDIRelacionado = 1;
            this._parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.CFDIRelacionado;
            

            // Resets the text filters so the first load is filtered only by _uuidBusqueda and the
            // flags set above.
            if (_uuidBusqueda != null)
            {
                _parametros.BusquedaAvanzada = null;
                _parametros.RFCEmisorRazonSocial = "";
                _parametros.RFCReceptorRazonSocial = "";
                _parametros.RFC_Emisor = "";
                _parametros.RFC_Receptor = "";
                _parametros.UUID = this._uuidBusqueda;
                _parametros.Folio = "";
                _parametros.Serie = "";
                _parametros.TipoComprobantePago = "";
                // An unchecked date box turns the date filter off; when checked, isFecha keeps the
                // value it has.
                if (!CheckBoxFechaEmision_SAT.Checked)
                    _parametros.isFecha = false;
                this.NPag_SAT = 1;
                this.NDesdeSAT = 0;
            }
            // Setting the two combos under the guard keeps their SelectedIndexChanged from each
            // starting a search; the single run starts below.
            _isInicialPagos = true;

            this.cbTipoTodos.SelectedItem = "Todos";
            this.cbMesTodos.SelectedItem = "Todos";

            _isInicialPagos = false;
            // Starts the first load; when it finishes, RunWorkerCompleted fills the company combo
            // and the first page.
            if (!bwComprobante.IsBusy)
                bwComprobante.RunWorkerAsync();
        }

        /// <summary>
        /// Sets the "Buscar" hint each time the pointer rests on the box.
        /// </summary>
        private void txBusquedaSAT_MouseHover(object sender, EventArgs e)
        {
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.IsBalloon = true;
            ToolTip1.ShowAlways = true;
            ToolTip1.SetToolTip(this.txBusquedaSAT, "Buscar");
        }

        /// <summary>
        /// Raised on each change of the text, so typing starts a reload per change; a change made
        /// while a load is running starts one more reload when that load ends.
        /// </summary>
        private void txBusquedaSAT_OnValueChanged(object sender, EventArgs e)
        {
            // Both lists are emptied at once, so old rows disappear while the new page loads.
            this.clearTodos();
            _parametros.BusquedaAvanzada = null;

            // Single quotes are removed from the typed text before it goes into the parameters;
            // btnBuscar does the same for every field.
            string busquedaAvanzada = this.txBusquedaSAT.Text.Replace("'", "");
            _parametros.BusquedaAvanzada = busquedaAvanzada;
            // Flag and procedencia are set again with each keystroke, matching what the page query
            // expects.
            _parametros.IsCFDIRelacionado = 1;
            _parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.CFDIRelacionado;

            NPag_SAT = 1;
            NDesdeSAT = 0;
            // A change made during a run is not lost: busquedaPendiente makes RunWorkerCompleted
            // start one more run.
            if (!bwComprobante.IsBusy)
                bwComprobante.RunWorkerAsync();
            else
                busquedaPendiente = true;
        }

        private void txBusquedaSAT_Enter(object sender, EventArgs e)
        {
            // Matches the designer's initial Text, leading space included. Changing one without
            // the other leaves the hint in the box on focus.
            if (this.txBusquedaSAT.Text == " Buscar...")
            {
                this.txBusquedaSAT.Text = "";
                this.txBusquedaSAT.ForeColor = System.Drawing.Color.Black;
            }
        }
    
        public void clear()
        {
            LwCFDIRelacionados.Items.Clear();
            LwCFDIRelacionado.Items.Clear();
        }
        /// <summary>
        /// Clears every text box, the date filter and the three combos, resets the matching
        /// parameter fields, and reloads page 1.
        /// </summary>
        private void bunifuImageButton1_Click(object sender, EventArgs e)
        {
            clear();

            txBusquedaSAT.Text = "";
            this.txtRFCEmisor.Clear();
            this.txtUUID.Clear();
            this.txtReceptor.Clear();
            this.txtFolio.Clear();
            this.txtSerie.Clear();

            // Unchecking fires CheckedChanged, which disables both date pickers again.
            CheckBoxFechaEmision_SAT.Checked = false;

            // Both free-text fields are cleared so the next query carries no text filter.
            this._parametros.BusquedaAvanzada = null;
            _parametros.isBusquedaAvanzadaListado = false;

            panel16.BackColor = Color.FromArgb(1, 166, 214);
            panel17.BackColor = Color.FromArgb(1, 166, 214);
            // Each combo change here that alters the selection raises SelectedIndexChanged. That
            // can start a load before the parameter fields further down are reset, and the
            // RunWorkerAsync at the end is skipped if that load is still running.
            cbMesTodos.SelectedItem = "Todos";
            cbTipoTodos.SelectedItem = "Todos";
            cbEmpresaTodos.SelectedItem = "Todos";
            // Lowered after the combo reset, so the next refill rebuilds the full company list.
            this.isBusquedaAvanzadaListadoEmpresa = false;
           
            cbEstadoPago.Text = "Todos";
            this._parametros.UUID = "";
            this._parametros.Folio = "";
            this._parametros.Serie = "";
            this._parametros.RFCEmisorRazonSocial = "";
            this._parametros.RFCReceptorRazonSocial = "";
            this._parametros.RFC_Emisor = "";
            this._parametros.RFC_Receptor = "";
            try
            {
                NPag_SAT = 1;
                NDesdeSAT = 0;
                if (!bwComprobante.IsBusy)
                    bwComprobante.RunWorkerAsync();
            }
            catch (Exception error)
            {
                MessageBox.Show("Error en limpiar la busqueda avanzada del listado CFDI Relacionado | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error en limpiar la busqueda avanzada del listado de CFDI Relacionado  | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

       
        /// <summary>
        /// Keeps every current filter and reloads page 1.
        /// </summary>
        private void bunifuImageButton2_Click(object sender, EventArgs e)
        {
            try
            {
                clear();
                NPag_SAT = 1;
                NDesdeSAT = 0;
                if (!bwComprobante.IsBusy)
                    bwComprobante.RunWorkerAsync();
            }
            catch (Exception error)
            {
                MessageBox.Show("Error en recargar el listado de CFDI Relacionado | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error en recargar de los CFDI Relacionado   | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        private void bunifuImageButton3_Click(object sender, EventArgs e)
        {
            Colores.FormColorCatalogo colorCatalogo = null;
            new transparentBg(this, colorCatalogo = new Colores.FormColorCatalogo());
        }

        private void bunifuImageButton2_MouseHover(object sender, EventArgs e)
        {
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.IsBalloon = true;
            ToolTip1.SetToolTip(this.bunifuImageButton2, "Refrescar");
        }

        private void bunifuImageButton1_MouseHover(object sender, EventArgs e)
        {
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.IsBalloon = true;
            ToolTip1.SetToolTip(this.bunifuImageButton1, "Limpiar");
        }

        private void bunifuImageButton3_MouseHover(object sender, EventArgs e)
        {
            ToolTip ToolTip1 = new ToolTip { IsBalloon = true, ShowAlways = true };
            ToolTip1.SetToolTip(this.bunifuImageButton3, "Ver código de color");
        }

        /// <summary>
        /// All three filter combos go through the same method, which reads all three selections
        /// each time.
        /// </summary>
        private void cbEmpresaTodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.busquedaAutomaticaCFDIRelacionado();
        }
        private void cbTipoTodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.busquedaAutomaticaCFDIRelacionado();
        }

        private void cbMesTodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.busquedaAutomaticaCFDIRelacionado();
        }
    
        /// <summary>
        /// Jumps to the first page; the offset works out to 0.
        /// </summary>
        private void ButtonAtrasTope_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = 1;
                // The offset for page n is n * NReg_SAT - NReg_SAT, so page 3 starts at row 200, and all
                // four navigation handlers fetch NReg_SAT rows.
                NDesdeSAT = NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;
                if (!bwComprobante.IsBusy)
                    bwComprobante.RunWorkerAsync();
            }
            catch (Exception error)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error buttom atrás | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Steps back one page unless the first page is on screen.
        /// </summary>
        private void ButtonAtras_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                // On page 1 nothing changes and no reload starts.
                if (NPag_SAT == 1)
                    return;
                --NPag_SAT;
                NDesdeSAT = NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;
                if (!bwComprobante.IsBusy)
                    bwComprobante.RunWorkerAsync();
            }
            catch (Exception error)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error buttom atrás | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Steps forward one page unless the last page counted by SetearNumericUpDown_Todos is on
        /// screen.
        /// </summary>
        private void ButtonAdelante_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToInt16 throws OverflowException above 32767 pages, and the catch below
                // reports it.
                if (NPag_SAT == System.Convert.ToInt16(NumericUpDown2SAT.Maximum))
                    return;
                // Example: from page 2 this gives page 3 and an offset of 3 * 100 - 100 = 200.
                ++NPag_SAT;
                NDesdeSAT = NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;
                if (!bwComprobante.IsBusy)
                    bwComprobante.RunWorkerAsync();
            }
            catch (Exception error)
            {
                MessageBox.Show("Error buttom adelante | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error buttom adelante | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Jumps to the last page as last counted. Example: 250 rows give a Maximum of 3, so the
        /// offset is 200 and the page holds rows 200 to 249.
        /// </summary>
        private void ButtonAdelanteTope_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = System.Convert.ToInt16(NumericUpDown2SAT.Maximum);
                NDesdeSAT = NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;
                if (!bwComprobante.IsBusy)
                    bwComprobante.RunWorkerAsync();
            }
            catch (Exception error)
            {
                MessageBox.Show("Error buttom adelante todos | Mensaje: " + error.Message);
                Common.Loggin.LoggerService.LogError("Error buttom adelante todos | Mensaje: " + error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Shows or hides the advanced search group, resizing Panel2 to fit it.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            // The stored height is zero while the panel is hidden, so a resize while it is shown
            // does not make the next click expand it again.
            if (inMemoryRisazeTodos == 0)
            {
                cbEmpresaTodos.Enabled = false;
                cbMesTodos.Enabled = false;
                cbTipoTodos.Enabled = false;

                // Resetting the combos fires SelectedIndexChanged, which can start a load with
                // these filters cleared.
                cbMesTodos.SelectedItem = "Todos";
                cbTipoTodos.SelectedItem = "Todos";
                cbEmpresaTodos.SelectedItem = "Todos";

                button10.Text = "    &Ocultar búsqueda avanzada";
                // A non-zero value records that the group is open; the next click takes the other
                // branch.
                inMemoryRisazeTodos = Height;

                _ancho = this.Width;
                _alto = this.Height;
                // 170 leaves room for gbPagos, which is 123 high at y 40, so its bottom is at 163.
                Panel2.Size = new Size(300, 170);
                gbPagos.Location = new Point(18, 40);
                gbPagos.Visible = true;
            }
            else if (Height == this.Height)
            {
                cbEmpresaTodos.Enabled = true;
                cbMesTodos.Enabled = true;
                cbTipoTodos.Enabled = true;

                button10.Text = "    &Mostrar búsqueda avanzada";
                // Back to zero, so the next click opens the group again.
                inMemoryRisazeTodos = 0;
                _ancho = Width;
                _alto = Height;
                gbPagos.Visible = false;
                // Shrinks Panel2 back to a single row of controls once the group is hidden.
                Panel2.Size = new Size(300, 60);
            }
        }

        /// <summary>
        /// Every resize of the form rescales its direct children.
        /// </summary>
        private void CFDIRelacionadoForm_Resize(object sender, EventArgs e)
        {
            MetodoResize();
        }
            /// <summary>
            /// Scales each direct child by the ratio of the new form size to the stored one.
            /// </summary>
            public void MetodoResize()
        {
            try
            {
                double ancho = 0, alto = 0;


                // A minimized form reports a much smaller size, and scaling to it would shrink
                // every control.
                if (this.WindowState == FormWindowState.Minimized) { return; }

                // The first Resize after creation is skipped. If it comes before Load has stored
                // _ancho and _alto, they are still 0 and the division below would throw.
                if (!primero)
                {
                    primero = true;
                    return;
                }

                // Integer percent, truncated: a width change from 962 to 1203 gives 120300 / 962 =
                // 125.
                ancho = ((this.Width * 100) / _ancho);
                // Height is handled like width. Example: a height change from 649 to 811 gives
                // 81100 / 649 = 124.
                alto = ((this.Height * 100) / _alto);

                // Only the form's direct children are scaled. The shown layout adds just Panel1
                // here, so nested controls are not touched by this loop.
                foreach (Control c in this.Controls)
                {
                    // Each edge is multiplied by the percent and divided by 100. Example: Top 63
                    // at 124 percent becomes 78.12, which Convert.ToInt32 rounds to 78.
                    c.Top = Convert.ToInt32((c.Top * alto) / 100);
                    c.Left = Convert.ToInt32((c.Left * ancho) / 100);
                    c.Width = Convert.ToInt32((c.Width * ancho) / 100);
                    c.Height = Convert.ToInt32((c.Height * alto) / 100);
                }

                // The new size becomes the base for the next resize, so each step scales relative
                // to the last one and rounding accumulates.
                _ancho = this.Width;
                _alto = Height;
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Runs the advanced search from the group's text boxes and date range and reloads page 1.
        /// </summary>
        private void btnBuscar_Click(object sender, EventArgs e)
        {
            clearTodos();

            _parametros.BusquedaAvanzada = null;
            // Marks the parameters as coming from the advanced panel rather than from the combo
            // path, which sets this to true.
            _parametros.isBusquedaAvanzadaPanelListado = false;

            // Each box is stripped of single quotes, trimmed and upper-cased, so " abc1 " is sent
            // as "ABC1".
            string RFCEmisor = txtRFCEmisor.Text.Replace("'", "").Trim().ToUpper();
            string Receptor = txtReceptor.Text.Replace("'", "").Trim().ToUpper();
            string RFCEUUID = txtUUID.Text.Replace("'", "").Trim().ToUpper();
            string Folio = this.txtFolio.Text.Replace("'", "").Trim().ToUpper();
            string Serie = this.txtSerie.Text.Replace("'", "").Trim().ToUpper();
            DateTime fechaDesde = dtFechaInicial.Value;
            DateTime fechaHasta = dtFechaFinal.Value;

            // The same emitter text fills both the name field and the RFC field, so one box
            // matches either; the receptor box works the same way.
            _parametros.RFCEmisorRazonSocial = RFCEmisor;
            _parametros.RFCReceptorRazonSocial = Receptor;
            _parametros.RFC_Emisor = RFCEmisor;
            _parametros.RFC_Receptor = Receptor;
            _parametros.UUID = RFCEUUID;
            _parametros.Folio = Folio;
            _parametros.Serie = Serie;

            // The date filter applies only while the checkbox is ticked.
            if (CheckBoxFechaEmision_SAT.Checked)
            {
                this._parametros.isFecha = true;
                // Compares dates only, so the same day with different times is accepted.
                if (this.dtFechaInicial.Value.Date.CompareTo(this.dtFechaFinal.Value.Date) <= 0)
                {
                    this._parametros.FechaDesde = fechaDesde;
                    this._parametros.FechaHasta = fechaHasta;
                }
                else
                {
                    // On a reversed range only the message is shown. isFecha stays true, and
                    // FechaDesde and FechaHasta keep their previous values for the search below.
                    MessageBox.Show("La fecha Desde no puede ser mayor que la fecha Hasta");
                }
            }
            else
                this._parametros.isFecha = false;
            // The reload starts even after the reversed-date message.
            NPag_SAT = 1;
            NDesdeSAT = 0;
            if (!bwComprobante.IsBusy)
                bwComprobante.RunWorkerAsync();
        }
        /// <summary>
        /// The date pickers can only be edited while the checkbox is ticked. btnBuscar reads
        /// Checked, not Enabled.
        /// </summary>
        private void CheckBoxFechaEmision_SAT_CheckedChanged(object sender, EventArgs e)
        {
            if (this.CheckBoxFechaEmision_SAT.Checked)
            {
                this.dtFechaInicial.Enabled = true;
                this.dtFechaFinal.Enabled = true;
            }
            else
            {
                this.dtFechaInicial.Enabled = false;
                this.dtFechaFinal.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the report dialog and, if it is confirmed, builds the report from the current
        /// search parameters while a wait window shows.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            // Created before the try so the catch can stop it on any failure.
            DoWorkerFormInfoCarga doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            try
            {
                // The form is hidden while the report dialog is open and shown again on both the
                // success and the error path.
                this.Visible = false;

                Reporteador.FormReporteadorCFDIRelacionado formReporteador = new Reporteador.FormReporteadorCFDIRelacionado();
                if (formReporteador.ShowDialog() == DialogResult.OK)
                {
                    // The wait window is only started once the user confirms the dialog.
                    doWorkerFormInfoCarga.startThread();
                    doWorkerFormInfoCarga.Mensaje = "Generando el reporte, esto puede tardar unos minutos...";
                    // Runs on the UI thread, so the form stays hidden and unresponsive until the
                    // report is written.
                    selectReporteador(formReporteador.getParametrosReporte());
                    doWorkerFormInfoCarga.stopThread();
                }
                // Only reached when no exception was thrown; the catch restores visibility on its
                // own.
                this.Visible = true;
            }
            catch (Exception error)
            {
                // Also called when the dialog step failed before startThread.
                doWorkerFormInfoCarga.stopThread();
                this.Visible = true;
                Notificacion.FormNotificacionConsultaError.confirmacionForm(error.Message);
                Common.Loggin.LoggerService.LogError(error.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Forces the CFDI Relacionado type and version on the shared parameters before building
        /// the report. The report therefore uses the current filters with those two fixed.
        /// </summary>
        public void selectReporteador(global::Reporteador.src.ParametrosBuilder parametrosBuilder)
        {
            this._parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.CFDIRelacionado;
            // These values stay on _parametros after the report, so later searches keep them.
            this._parametros.TipoVersion = Common.src.Enum.TipoVersion.AMBOS;
            this._parametros.IsCFDIRelacionado = 1;
            this._parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.CFDIRelacionado;
            
            ProcedenciaFactory procedenciaFactory = new ProcedenciaFactory(this._parametros, this._connection, parametrosBuilder.TipoCatalogo, this.configuracion);
            // Fetches every matching row for the report, with no paging.
            ProcedenciaModel procedencia = procedenciaFactory.getAll();

            // An empty result throws; button18_Click shows it as a notification and logs it.
            if (!(procedencia.comprobantes.Count() > 0))
                throw new Exception("No se encontró ninguna información a generar");

            // The builder receives the same parameters and connection used for the on-screen list,
            // plus the row count and rows from the query above.
            ParametrosReportes parametrosReportes = parametrosBuilder
                .addIDBConnection(this._connection)
                .addTipoProcedencia(this._parametros.TipoProcedencia)
                .addTipoReportes(Common.src.Enum.TipoReportes.RelacionedosCFDIXLS)
                .addConfiguraciones(this.configuracion)
                .addParametrosSQL(this._parametros)
                .addTotalCFDIs(procedencia.comprobantes.Count())
                .addComprobantes(procedencia.comprobantes)
                .Build();
            IGeneraradorReporteImpl generardorReporte = new GeneraradorReporteImpl(parametrosReportes);
            // Writes the report with the parameters built above; any exception goes up to
            // button18_Click.
            generardorReporte.generar();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components, such as the two context menus, that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases only the designer components; the services and the connection passed in are
        /// left open.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFDIRelacionadoForm));
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Panel4 = new System.Windows.Forms.Panel();
            this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.Panel5 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.LwCFDIRelacionado = new System.Windows.Forms.ListView();
            this.ColumnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.ColNPago = new System.Windows.Forms.ColumnHeader();
            this.colMovimiento = new System.Windows.Forms.ColumnHeader();
            this.ColFechaEmisión18Pago = new System.Windows.Forms.ColumnHeader();
            this.ColSerie7Pago = new System.Windows.Forms.ColumnHeader();
            this.ColFolio8Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRFCEmisor3Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRazónSocialEmisor4Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRFCReceptor5Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRazónSocialReceptor6Pago = new System.Windows.Forms.ColumnHeader();
            this.ColMétododePago9Pago = new System.Windows.Forms.ColumnHeader();
            this.ColFormadePago10Pago = new System.Windows.Forms.ColumnHeader();
            this.ColCondicionesdePago11Pago = new System.Windows.Forms.ColumnHeader();
            this.ColSubtotal12Pago = new System.Windows.Forms.ColumnHeader();
            this.ColTotal13Pago = new System.Windows.Forms.ColumnHeader();
            this.ColMoneda14Pago = new System.Windows.Forms.ColumnHeader();
            this.ColTipodeCambio15Pago = new System.Windows.Forms.ColumnHeader();
            this.ColTipodeComprobante16Pago = new System.Windows.Forms.ColumnHeader();
            this.ColEstatus17Pago = new System.Windows.Forms.ColumnHeader();
            this.ColUUID2Pago = new System.Windows.Forms.ColumnHeader();
            this.ColFechaValidación19Pago = new System.Windows.Forms.ColumnHeader();
            this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
            this.colProcedencia = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copiarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rFCEmisorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rFCReceptorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descargarXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LinkLabel1 = new System.Windows.Forms.LinkLabel();
            this.Button1 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
            this.Panel7 = new System.Windows.Forms.Panel();
            this.SplitContainer2 = new System.Windows.Forms.SplitContainer();
            this.LwCFDIRelacionados = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ColNCFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColUUID3CFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.colFechaEmisión = new System.Windows.Forms.ColumnHeader();
            this.colMovimientoCFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColSerieCFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColFolioCFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.colRFCEmisorCFDRelacionado = new System.Windows.Forms.ColumnHeader();
            this.colRazonSEmisorCfdiRelacionado = new System.Windows.Forms.ColumnHeader();
            this.colRFCReceptorCfdiRelacionado = new System.Windows.Forms.ColumnHeader();
            this.colRazonSReceptorCfdiRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColStatus7FDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.colTipoComprobanteCfdiRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ctRelacionados = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copiarToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDCFDIRelacionadoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDCFDIRelacionadoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDComprobanteOrigenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.serieToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.serieCFDIRelacionadaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serieComprobanteOrigenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.folioToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.folioCFDIRelacionadoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folioComprobanteOrigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descargarXMLToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel14 = new System.Windows.Forms.Panel();
            this.lbPagos = new System.Windows.Forms.LinkLabel();
            this.SplitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel17 = new System.Windows.Forms.Panel();
            this.Panel3 = new System.Windows.Forms.Panel();
            this.Panel6 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.Panel9 = new System.Windows.Forms.Panel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.panel71 = new System.Windows.Forms.Panel();
            this.bunifuImageButton9 = new Bunifu.Framework.UI.BunifuImageButton();
            this.NumericUpDown2SAT = new System.Windows.Forms.NumericUpDown();
            this.ButtonAdelanteTope_SAT = new System.Windows.Forms.Button();
            this.ButtonIrApagina_SAT = new System.Windows.Forms.Button();
            this.ButtonAdelante_SAT = new System.Windows.Forms.Button();
            this.ButtonAtrasTope_SAT = new System.Windows.Forms.Button();
            this.ButtonAtras_SAT = new System.Windows.Forms.Button();
            this.LabelPaginas_SAT = new System.Windows.Forms.Label();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.panel38 = new System.Windows.Forms.Panel();
            this.panelMesTodos = new System.Windows.Forms.Panel();
            this.cbMesTodos = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.panelTipoTodos = new System.Windows.Forms.Panel();
            this.cbTipoTodos = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.panelEmpresaTodos = new System.Windows.Forms.Panel();
            this.cbEmpresaTodos = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.bunifuImageButton5 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton3 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton2 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton1 = new Bunifu.Framework.UI.BunifuImageButton();
            this.button18 = new System.Windows.Forms.Button();
            this.pbTodos = new System.Windows.Forms.ProgressBar();
            this.button10 = new System.Windows.Forms.Button();
            this.panelBusquedaSAT = new System.Windows.Forms.Panel();
            this.txBusquedaSAT = new Bunifu.Framework.UI.BunifuMaterialTextbox();
            this.gbPagos = new System.Windows.Forms.GroupBox();
            this.txtSerie = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtFolio = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.cbEstadoPago = new System.Windows.Forms.ComboBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.Label3 = new System.Windows.Forms.Label();
            this.dtFechaFinal = new System.Windows.Forms.DateTimePicker();
            this.Label4 = new System.Windows.Forms.Label();
            this.dtFechaInicial = new System.Windows.Forms.DateTimePicker();
            this.Label5 = new System.Windows.Forms.Label();
            this.CheckBoxFechaEmision_SAT = new System.Windows.Forms.CheckBox();
            this.txtUUID = new System.Windows.Forms.TextBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.txtRFCEmisor = new System.Windows.Forms.TextBox();
            this.txtReceptor = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.Panel10 = new System.Windows.Forms.Panel();
            this.Panel11 = new System.Windows.Forms.Panel();
            this.bwComprobante = new System.ComponentModel.BackgroundWorker();
            this.bwRelacionados = new System.ComponentModel.BackgroundWorker();
            this.Panel1.SuspendLayout();
            this.Panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).BeginInit();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.Panel5.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.Panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer2)).BeginInit();
            this.SplitContainer2.Panel1.SuspendLayout();
            this.SplitContainer2.Panel2.SuspendLayout();
            this.SplitContainer2.SuspendLayout();
            this.ctRelacionados.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer3)).BeginInit();
            this.SplitContainer3.Panel2.SuspendLayout();
            this.SplitContainer3.SuspendLayout();
            this.Panel3.SuspendLayout();
            this.Panel6.SuspendLayout();
            this.Panel9.SuspendLayout();
            this.panel71.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).BeginInit();
            this.Panel2.SuspendLayout();
            this.panel38.SuspendLayout();
            this.panelMesTodos.SuspendLayout();
            this.panelTipoTodos.SuspendLayout();
            this.panelEmpresaTodos.SuspendLayout();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).BeginInit();
            this.panelBusquedaSAT.SuspendLayout();
            this.gbPagos.SuspendLayout();
            this.Panel10.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel1
            // 
            this.Panel1.BackColor = System.Drawing.Color.White;
            this.Panel1.Controls.Add(this.Panel4);
            this.Panel1.Controls.Add(this.Panel3);
            this.Panel1.Controls.Add(this.Panel2);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(962, 649);
            this.Panel1.TabIndex = 2;
            // 
            // Panel4
            // 
            this.Panel4.Controls.Add(this.SplitContainer1);
            this.Panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel4.Location = new System.Drawing.Point(0, 63);
            this.Panel4.Name = "Panel4";
            this.Panel4.Size = new System.Drawing.Size(962, 533);
            this.Panel4.TabIndex = 2;
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer1.Name = "SplitContainer1";
            this.SplitContainer1.Panel1.Controls.Add(this.Panel5);
            this.SplitContainer1.Panel2.Controls.Add(this.Panel7);
            this.SplitContainer1.Size = new System.Drawing.Size(962, 533);
            this.SplitContainer1.SplitterDistance = 545;
            this.SplitContainer1.TabIndex = 0;
            // 
            // Panel5
            // 
            this.Panel5.BackColor = System.Drawing.Color.White;
            this.Panel5.Controls.Add(this.panel13);
            this.Panel5.Controls.Add(this.panel8);
            this.Panel5.Controls.Add(this.LwCFDIRelacionado);
            this.Panel5.Controls.Add(this.LinkLabel1);
            this.Panel5.Controls.Add(this.Button1);
            this.Panel5.Controls.Add(this.Button2);
            this.Panel5.Controls.Add(this.Button3);
            this.Panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel5.Location = new System.Drawing.Point(0, 0);
            this.Panel5.Name = "Panel5";
            this.Panel5.Size = new System.Drawing.Size(541, 529);
            this.Panel5.TabIndex = 2;
            // 
            // panel13
            // 
            this.panel13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel13.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            this.panel13.Location = new System.Drawing.Point(1, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(568, 5);
            this.panel13.TabIndex = 99;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            this.panel8.Location = new System.Drawing.Point(1, 524);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(568, 5);
            this.panel8.TabIndex = 98;
            this.panel8.Visible = false;
            // 
            // LwCFDIRelacionado
            // 
            this.LwCFDIRelacionado.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LwCFDIRelacionado.BackColor = System.Drawing.Color.White;
            this.LwCFDIRelacionado.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader1,
            this.ColNPago,
            this.colMovimiento,
            this.ColFechaEmisión18Pago,
            this.ColSerie7Pago,
            this.ColFolio8Pago,
            this.ColRFCEmisor3Pago,
            this.ColRazónSocialEmisor4Pago,
            this.ColRFCReceptor5Pago,
            this.ColRazónSocialReceptor6Pago,
            this.ColMétododePago9Pago,
            this.ColFormadePago10Pago,
            this.ColCondicionesdePago11Pago,
            this.ColSubtotal12Pago,
            this.ColTotal13Pago,
            this.ColMoneda14Pago,
            this.ColTipodeCambio15Pago,
            this.ColTipodeComprobante16Pago,
            this.ColEstatus17Pago,
            this.ColUUID2Pago,
            this.ColFechaValidación19Pago,
            this.columnHeader41,
            this.colProcedencia});
            this.LwCFDIRelacionado.ContextMenuStrip = this.contextMenuStrip1;
            this.LwCFDIRelacionado.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LwCFDIRelacionado.FullRowSelect = true;
            this.LwCFDIRelacionado.GridLines = true;
            this.LwCFDIRelacionado.HideSelection = false;
            this.LwCFDIRelacionado.Location = new System.Drawing.Point(15, 29);
            this.LwCFDIRelacionado.MultiSelect = false;
            this.LwCFDIRelacionado.Name = "LwCFDIRelacionado";
            this.LwCFDIRelacionado.ShowItemToolTips = true;
            this.LwCFDIRelacionado.Size = new System.Drawing.Size(509, 469);
            this.LwCFDIRelacionado.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LwCFDIRelacionado.TabIndex = 67;
            this.LwCFDIRelacionado.UseCompatibleStateImageBehavior = false;
            this.LwCFDIRelacionado.View = System.Windows.Forms.View.Details;
            this.LwCFDIRelacionado.VirtualListSize = 1;
            this.LwCFDIRelacionado.SelectedIndexChanged += new System.EventHandler(this.LwCFDIRelacionado_SelectedIndexChanged);
            // 
            // ColumnHeader1
            // 
            this.ColumnHeader1.Width = 1;
            // 
            // ColNPago
            // 
            this.ColNPago.Text = "N°";
            this.ColNPago.Width = 40;
            // 
            // colMovimiento
            // 
            this.colMovimiento.Text = "Movimiento";
            this.colMovimiento.Width = 90;
            // 
            // ColFechaEmisión18Pago
            // 
            this.ColFechaEmisión18Pago.Text = "Fecha Emisión";
            this.ColFechaEmisión18Pago.Width = 120;
            // 
            // ColSerie7Pago
            // 
            this.ColSerie7Pago.Text = "Serie";
            this.ColSerie7Pago.Width = 80;
            // 
            // ColFolio8Pago
            // 
            this.ColFolio8Pago.Text = "Folio";
            this.ColFolio8Pago.Width = 120;
            // 
            // ColRFCEmisor3Pago
            // 
            this.ColRFCEmisor3Pago.Text = "RFC Emisor";
            this.ColRFCEmisor3Pago.Width = 100;
            // 
            // ColRazónSocialEmisor4Pago
            // 
            this.ColRazónSocialEmisor4Pago.Text = "Razón Social Emisor";
            this.ColRazónSocialEmisor4Pago.Width = 170;
            // 
            // ColRFCReceptor5Pago
            // 
            this.ColRFCReceptor5Pago.Text = "RFC Receptor";
            this.ColRFCReceptor5Pago.Width = 100;
            // 
            // ColRazónSocialReceptor6Pago
            // 
            this.ColRazónSocialReceptor6Pago.Text = "Razón Social Receptor";
            this.ColRazónSocialReceptor6Pago.Width = 170;
            // 
            // ColMétododePago9Pago
            // 
            this.ColMétododePago9Pago.Text = "Método de Pago";
            this.ColMétododePago9Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColMétododePago9Pago.Width = 80;
            // 
            // ColFormadePago10Pago
            // 
            this.ColFormadePago10Pago.Text = "Forma de Pago";
            this.ColFormadePago10Pago.Width = 80;
            // 
            // ColCondicionesdePago11Pago
            // 
            this.ColCondicionesdePago11Pago.Text = "Condiciones de Pago";
            this.ColCondicionesdePago11Pago.Width = 80;
            // 
            // ColSubtotal12Pago
            // 
            this.ColSubtotal12Pago.Text = "Subtotal";
            this.ColSubtotal12Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ColTotal13Pago
            // 
            this.ColTotal13Pago.Text = "Total";
            this.ColTotal13Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ColMoneda14Pago
            // 
            this.ColMoneda14Pago.Text = "Moneda";
            this.ColMoneda14Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColMoneda14Pago.Width = 80;
            // 
            // ColTipodeCambio15Pago
            // 
            this.ColTipodeCambio15Pago.Text = "Tipo de Cambio";
            this.ColTipodeCambio15Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTipodeCambio15Pago.Width = 80;
            // 
            // ColTipodeComprobante16Pago
            // 
            this.ColTipodeComprobante16Pago.Text = "Tipo de Comprobante";
            this.ColTipodeComprobante16Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTipodeComprobante16Pago.Width = 120;
            // 
            // ColEstatus17Pago
            // 
            this.ColEstatus17Pago.Text = "Estatus";
            this.ColEstatus17Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColEstatus17Pago.Width = 100;
            // 
            // ColUUID2Pago
            // 
            this.ColUUID2Pago.Text = "UUID";
            this.ColUUID2Pago.Width = 200;
            // 
            // ColFechaValidación19Pago
            // 
            this.ColFechaValidación19Pago.Text = "Fecha Validación";
            this.ColFechaValidación19Pago.Width = 0;
            // 
            // columnHeader41
            // 
            this.columnHeader41.Width = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copiarToolStripMenuItem,
            this.descargarXMLToolStripMenuItem,
            this.pDFToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(154, 70);
            // 
            // copiarToolStripMenuItem
            // 
            this.copiarToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDToolStripMenuItem,
            this.rFCEmisorToolStripMenuItem,
            this.rFCReceptorToolStripMenuItem,
            this.folioToolStripMenuItem,
            this.serieToolStripMenuItem});
            this.copiarToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.copiarToolStripMenuItem.Name = "copiarToolStripMenuItem";
            this.copiarToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.copiarToolStripMenuItem.Text = "Copiar";
            // 
            // uUIDToolStripMenuItem
            // 
            this.uUIDToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDToolStripMenuItem.Name = "uUIDToolStripMenuItem";
            this.uUIDToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.uUIDToolStripMenuItem.Text = "UUID";
            this.uUIDToolStripMenuItem.Click += new System.EventHandler(this.uUIDToolStripMenuItem_Click);
            // 
            // rFCEmisorToolStripMenuItem
            // 
            this.rFCEmisorToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.rFCEmisorToolStripMenuItem.Name = "rFCEmisorToolStripMenuItem";
            this.rFCEmisorToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.rFCEmisorToolStripMenuItem.Text = "RFC Emisor";
            // 
            // rFCReceptorToolStripMenuItem
            // 
            this.rFCReceptorToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.rFCReceptorToolStripMenuItem.Name = "rFCReceptorToolStripMenuItem";
            this.rFCReceptorToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.rFCReceptorToolStripMenuItem.Text = "RFC Receptor";
            // 
            // folioToolStripMenuItem
            // 
            this.folioToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.folioToolStripMenuItem.Name = "folioToolStripMenuItem";
            this.folioToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.folioToolStripMenuItem.Text = "Folio";
            // 
            // serieToolStripMenuItem
            // 
            this.serieToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.serieToolStripMenuItem.Name = "serieToolStripMenuItem";
            this.serieToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.serieToolStripMenuItem.Text = "Serie";
            // 
            // descargarXMLToolStripMenuItem
            // 
            this.descargarXMLToolStripMenuItem.Image = global::TalleVex.Properties.Resources.simbolo_de_formato_de_archivo_xml;
            this.descargarXMLToolStripMenuItem.Name = "descargarXMLToolStripMenuItem";
            this.descargarXMLToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.descargarXMLToolStripMenuItem.Text = "Descargar XML";
            this.descargarXMLToolStripMenuItem.Click += new System.EventHandler(this.descargarXMLToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Image = global::TalleVex.Properties.Resources.icons8_pdf_16;
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.pDFToolStripMenuItem.Text = "PDF";
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
            // 
            // LinkLabel1
            // 
            this.LinkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LinkLabel1.AutoSize = true;
            this.LinkLabel1.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LinkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabel1.LinkColor = System.Drawing.Color.Black;
            this.LinkLabel1.Location = new System.Drawing.Point(11, 7);
            this.LinkLabel1.Name = "LinkLabel1";
            this.LinkLabel1.Size = new System.Drawing.Size(234, 18);
            this.LinkLabel1.TabIndex = 66;
            this.LinkLabel1.TabStop = true;
            this.LinkLabel1.Text = "Comprobantes con CFDI Relacionado";
            // 
            // Button1
            // 
            this.Button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button1.FlatAppearance.BorderSize = 0;
            this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button1.ForeColor = System.Drawing.Color.Transparent;
            this.Button1.Location = new System.Drawing.Point(916, 424);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(24, 21);
            this.Button1.TabIndex = 65;
            this.Button1.UseVisualStyleBackColor = true;
            // 
            // Button2
            // 
            this.Button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button2.FlatAppearance.BorderSize = 0;
            this.Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button2.ForeColor = System.Drawing.Color.Black;
            this.Button2.Location = new System.Drawing.Point(879, 424);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(24, 21);
            this.Button2.TabIndex = 64;
            this.Button2.UseVisualStyleBackColor = true;
            // 
            // Button3
            // 
            this.Button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button3.FlatAppearance.BorderSize = 0;
            this.Button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button3.ForeColor = System.Drawing.Color.Black;
            this.Button3.Location = new System.Drawing.Point(840, 424);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(24, 21);
            this.Button3.TabIndex = 63;
            this.Button3.UseVisualStyleBackColor = true;
            // 
            // Panel7
            // 
            this.Panel7.BackColor = System.Drawing.Color.White;
            this.Panel7.Controls.Add(this.SplitContainer2);
            this.Panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel7.Location = new System.Drawing.Point(0, 0);
            this.Panel7.Name = "Panel7";
            this.Panel7.Size = new System.Drawing.Size(409, 529);
            this.Panel7.TabIndex = 1;
            // 
            // SplitContainer2
            // 
            this.SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer2.Name = "SplitContainer2";
            this.SplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.SplitContainer2.Panel1.BackColor = System.Drawing.Color.White;
            this.SplitContainer2.Panel1.Controls.Add(this.LwCFDIRelacionados);
            this.SplitContainer2.Panel1.Controls.Add(this.panel14);
            this.SplitContainer2.Panel1.Controls.Add(this.lbPagos);
            this.SplitContainer2.Panel2.Controls.Add(this.SplitContainer3);
            this.SplitContainer2.Size = new System.Drawing.Size(409, 529);
            this.SplitContainer2.SplitterDistance = 500;
            this.SplitContainer2.TabIndex = 69;
            // 
            // LwCFDIRelacionados
            // 
            this.LwCFDIRelacionados.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LwCFDIRelacionados.BackColor = System.Drawing.Color.White;
            this.LwCFDIRelacionados.BackgroundImageTiled = true;
            this.LwCFDIRelacionados.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.ColNCFDIRelacionado,
            this.ColUUID3CFDIRelacionado,
            this.colFechaEmisión,
            this.colMovimientoCFDIRelacionado,
            this.ColSerieCFDIRelacionado,
            this.ColFolioCFDIRelacionado,
            this.colRFCEmisorCFDRelacionado,
            this.colRazonSEmisorCfdiRelacionado,
            this.colRFCReceptorCfdiRelacionado,
            this.colRazonSReceptorCfdiRelacionado,
            this.ColStatus7FDIRelacionado,
            this.colTipoComprobanteCfdiRelacionado});
            this.LwCFDIRelacionados.ContextMenuStrip = this.ctRelacionados;
            this.LwCFDIRelacionados.Font = new System.Drawing.Font("Calibri", 10F);
            this.LwCFDIRelacionados.FullRowSelect = true;
            this.LwCFDIRelacionados.GridLines = true;
            this.LwCFDIRelacionados.HideSelection = false;
            this.LwCFDIRelacionados.Location = new System.Drawing.Point(4, 29);
            this.LwCFDIRelacionados.MultiSelect = false;
            this.LwCFDIRelacionados.Name = "LwCFDIRelacionados";
            this.LwCFDIRelacionados.ShowItemToolTips = true;
            this.LwCFDIRelacionados.Size = new System.Drawing.Size(396, 468);
            this.LwCFDIRelacionados.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LwCFDIRelacionados.TabIndex = 29;
            this.LwCFDIRelacionados.UseCompatibleStateImageBehavior = false;
            this.LwCFDIRelacionados.View = System.Windows.Forms.View.Details;
            this.LwCFDIRelacionados.VirtualListSize = 1;
            // 
            // columnHeader2
            // 
            this.columnHeader2.DisplayIndex = 7;
            this.columnHeader2.Width = 0;
            // 
            // ColNCFDIRelacionado
            // 
            this.ColNCFDIRelacionado.DisplayIndex = 0;
            this.ColNCFDIRelacionado.Text = "N°";
            this.ColNCFDIRelacionado.Width = 40;
            // 
            // ColUUID3CFDIRelacionado
            // 
            this.ColUUID3CFDIRelacionado.DisplayIndex = 1;
            this.ColUUID3CFDIRelacionado.Text = "UUID Relacionado";
            this.ColUUID3CFDIRelacionado.Width = 300;
            // 
            // colFechaEmisión
            // 
            this.colFechaEmisión.DisplayIndex = 2;
            this.colFechaEmisión.Text = "Fecha Emisión";
            this.colFechaEmisión.Width = 150;
            // 
            // colMovimientoCFDIRelacionado
            // 
            this.colMovimientoCFDIRelacionado.DisplayIndex = 3;
            this.colMovimientoCFDIRelacionado.Text = "Movimiento";
            // 
            // ColSerieCFDIRelacionado
            // 
            this.ColSerieCFDIRelacionado.DisplayIndex = 4;
            this.ColSerieCFDIRelacionado.Text = "Serie";
            // 
            // ColFolioCFDIRelacionado
            // 
            this.ColFolioCFDIRelacionado.DisplayIndex = 5;
            this.ColFolioCFDIRelacionado.Text = "Folio";
            // 
            // colRFCEmisorCFDRelacionado
            // 
            this.colRFCEmisorCFDRelacionado.DisplayIndex = 8;
            this.colRFCEmisorCFDRelacionado.Text = "RFC Emisor";
            // 
            // colRazonSEmisorCfdiRelacionado
            // 
            this.colRazonSEmisorCfdiRelacionado.DisplayIndex = 9;
            this.colRazonSEmisorCfdiRelacionado.Text = "Razón Social Emisor";
            // 
            // colRFCReceptorCfdiRelacionado
            // 
            this.colRFCReceptorCfdiRelacionado.DisplayIndex = 10;
            this.colRFCReceptorCfdiRelacionado.Text = "RFC Receptor";
            // 
            // colRazonSReceptorCfdiRelacionado
            // 
            this.colRazonSReceptorCfdiRelacionado.DisplayIndex = 11;
            this.colRazonSReceptorCfdiRelacionado.Text = "Razón Social Receptor";
            // 
            // ColStatus7FDIRelacionado
            // 
            this.ColStatus7FDIRelacionado.DisplayIndex = 6;
            this.ColStatus7FDIRelacionado.Text = "Estatus";
            // 
            // colTipoComprobanteCfdiRelacionado
            // 
            this.colTipoComprobanteCfdiRelacionado.Text = "Tipo Comprobante";
            // 
            // ctRelacionados
            // 
            this.ctRelacionados.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copiarToolStripMenuItem2,
            this.descargarXMLToolStripMenuItem1,
            this.pDFToolStripMenuItem2});
            this.ctRelacionados.Name = "ctRelacionados";
            this.ctRelacionados.Size = new System.Drawing.Size(154, 70);
            // 
            // copiarToolStripMenuItem2
            // 
            this.copiarToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDCFDIRelacionadoToolStripMenuItem,
            this.serieToolStripMenuItem1,
            this.folioToolStripMenuItem1});
            this.copiarToolStripMenuItem2.Image = global::TalleVex.Properties.Resources.copiar2;
            this.copiarToolStripMenuItem2.Name = "copiarToolStripMenuItem2";
            this.copiarToolStripMenuItem2.Size = new System.Drawing.Size(153, 22);
            this.copiarToolStripMenuItem2.Text = "Copiar";
            // 
            // uUIDCFDIRelacionadoToolStripMenuItem
            // 
            this.uUIDCFDIRelacionadoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDCFDIRelacionadoToolStripMenuItem1,
            this.uUIDComprobanteOrigenToolStripMenuItem1});
            this.uUIDCFDIRelacionadoToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDCFDIRelacionadoToolStripMenuItem.Name = "uUIDCFDIRelacionadoToolStripMenuItem";
            this.uUIDCFDIRelacionadoToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.uUIDCFDIRelacionadoToolStripMenuItem.Text = "UUID";
            // 
            // uUIDCFDIRelacionadoToolStripMenuItem1
            // 
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Name = "uUIDCFDIRelacionadoToolStripMenuItem1";
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Size = new System.Drawing.Size(223, 22);
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Text = "UUID (CFDIRelacionado)";
            // 
            // uUIDComprobanteOrigenToolStripMenuItem1
            // 
            this.uUIDComprobanteOrigenToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDComprobanteOrigenToolStripMenuItem1.Name = "uUIDComprobanteOrigenToolStripMenuItem1";
            this.uUIDComprobanteOrigenToolStripMenuItem1.Size = new System.Drawing.Size(223, 22);
            this.uUIDComprobanteOrigenToolStripMenuItem1.Text = "UUID (Comprobante origen)";
            // 
            // serieToolStripMenuItem1
            // 
            this.serieToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serieCFDIRelacionadaToolStripMenuItem,
            this.serieComprobanteOrigenToolStripMenuItem1});
            this.serieToolStripMenuItem1.Name = "serieToolStripMenuItem1";
            this.serieToolStripMenuItem1.Size = new System.Drawing.Size(101, 22);
            this.serieToolStripMenuItem1.Text = "Serie";
            // 
            // serieCFDIRelacionadaToolStripMenuItem
            // 
            this.serieCFDIRelacionadaToolStripMenuItem.Name = "serieCFDIRelacionadaToolStripMenuItem";
            this.serieCFDIRelacionadaToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.serieCFDIRelacionadaToolStripMenuItem.Text = "Serie(CFDIRelacionado)";
            // 
            // serieComprobanteOrigenToolStripMenuItem1
            // 
            this.serieComprobanteOrigenToolStripMenuItem1.Name = "serieComprobanteOrigenToolStripMenuItem1";
            this.serieComprobanteOrigenToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.serieComprobanteOrigenToolStripMenuItem1.Text = "Serie(Comprobante Origen)";
            // 
            // folioToolStripMenuItem1
            // 
            this.folioToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.folioCFDIRelacionadoToolStripMenuItem,
            this.folioComprobanteOrigenToolStripMenuItem});
            this.folioToolStripMenuItem1.Name = "folioToolStripMenuItem1";
            this.folioToolStripMenuItem1.Size = new System.Drawing.Size(101, 22);
            this.folioToolStripMenuItem1.Text = "Folio";
            // 
            // folioCFDIRelacionadoToolStripMenuItem
            // 
            this.folioCFDIRelacionadoToolStripMenuItem.Name = "folioCFDIRelacionadoToolStripMenuItem";
            this.folioCFDIRelacionadoToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.folioCFDIRelacionadoToolStripMenuItem.Text = "Folio(CFDIRelacionado)";
            // 
            // folioComprobanteOrigenToolStripMenuItem
            // 
            this.folioComprobanteOrigenToolStripMenuItem.Name = "folioComprobanteOrigenToolStripMenuItem";
            this.folioComprobanteOrigenToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.folioComprobanteOrigenToolStripMenuItem.Text = "Folio(Comprobante Origen)";
            // 
            // descargarXMLToolStripMenuItem1
            // 
            this.descargarXMLToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.xml;
            this.descargarXMLToolStripMenuItem1.Name = "descargarXMLToolStripMenuItem1";
            this.descargarXMLToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.descargarXMLToolStripMenuItem1.Text = "Descargar XML";
            this.descargarXMLToolStripMenuItem1.Click += new System.EventHandler(this.descargarXMLToolStripMenuItem1_Click);
            // 
            // pDFToolStripMenuItem2
            // 
            this.pDFToolStripMenuItem2.Image = global::TalleVex.Properties.Resources.icons8_pdf_16;
            this.pDFToolStripMenuItem2.Name = "pDFToolStripMenuItem2";
            this.pDFToolStripMenuItem2.Size = new System.Drawing.Size(153, 22);
            this.pDFToolStripMenuItem2.Text = "PDF";
            this.pDFToolStripMenuItem2.Click += new System.EventHandler(this.pDFToolStripMenuItem2_Click);
            // 
            // panel14
            // 
            this.panel14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel14.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            this.panel14.Location = new System.Drawing.Point(2, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(422, 5);
            this.panel14.TabIndex = 100;
            // 
            // lbPagos
            // 
            this.lbPagos.AutoSize = true;
            this.lbPagos.Font = new System.Drawing.Font("Calibri", 11F);
            this.lbPagos.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lbPagos.LinkColor = System.Drawing.Color.Black;
            this.lbPagos.Location = new System.Drawing.Point(-1, 10);
            this.lbPagos.Name = "lbPagos";
            this.lbPagos.Size = new System.Drawing.Size(115, 18);
            this.lbPagos.TabIndex = 68;
            this.lbPagos.TabStop = true;
            this.lbPagos.Text = "CFDI Relacionado";
            // 
            // SplitContainer3
            // 
            this.SplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer3.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer3.Name = "SplitContainer3";
            this.SplitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.SplitContainer3.Panel1.BackColor = System.Drawing.Color.White;
            this.SplitContainer3.Panel2.BackColor = System.Drawing.Color.White;
            this.SplitContainer3.Panel2.Controls.Add(this.panel17);
            this.SplitContainer3.Panel2.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SplitContainer3.Size = new System.Drawing.Size(409, 25);
            this.SplitContainer3.SplitterDistance = 25;
            this.SplitContainer3.TabIndex = 69;
            // 
            // panel17
            // 
            this.panel17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel17.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            this.panel17.Location = new System.Drawing.Point(2, 19);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(422, 5);
            this.panel17.TabIndex = 102;
            // 
            // Panel3
            // 
            this.Panel3.Controls.Add(this.Panel6);
            this.Panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel3.Location = new System.Drawing.Point(0, 596);
            this.Panel3.Name = "Panel3";
            this.Panel3.Size = new System.Drawing.Size(962, 53);
            this.Panel3.TabIndex = 1;
            // 
            // Panel6
            // 
            this.Panel6.Controls.Add(this.panel15);
            this.Panel6.Controls.Add(this.Panel9);
            this.Panel6.Controls.Add(this.NumericUpDown2SAT);
            this.Panel6.Controls.Add(this.ButtonAdelanteTope_SAT);
            this.Panel6.Controls.Add(this.ButtonIrApagina_SAT);
            this.Panel6.Controls.Add(this.ButtonAdelante_SAT);
            this.Panel6.Controls.Add(this.ButtonAtrasTope_SAT);
            this.Panel6.Controls.Add(this.ButtonAtras_SAT);
            this.Panel6.Controls.Add(this.LabelPaginas_SAT);
            this.Panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel6.Location = new System.Drawing.Point(0, 0);
            this.Panel6.Name = "Panel6";
            this.Panel6.Size = new System.Drawing.Size(962, 53);
            this.Panel6.TabIndex = 0;
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel15.Location = new System.Drawing.Point(0, 0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(547, 5);
            this.panel15.TabIndex = 101;
            // 
            // Panel9
            // 
            this.Panel9.Controls.Add(this.panel16);
            this.Panel9.Controls.Add(this.panel71);
            this.Panel9.Dock = System.Windows.Forms.DockStyle.Right;
            this.Panel9.Location = new System.Drawing.Point(547, 0);
            this.Panel9.Name = "Panel9";
            this.Panel9.Size = new System.Drawing.Size(415, 53);
            this.Panel9.TabIndex = 0;
            // 
            // panel16
            // 
            this.panel16.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel16.Location = new System.Drawing.Point(0, 0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(415, 5);
            this.panel16.TabIndex = 102;
            // 
            // panel71
            // 
            this.panel71.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel71.Controls.Add(this.bunifuImageButton9);
            this.panel71.Location = new System.Drawing.Point(262, 6);
            this.panel71.Name = "panel71";
            this.panel71.Size = new System.Drawing.Size(151, 42);
            this.panel71.TabIndex = 55;
            // 
            // bunifuImageButton9
            // 
            this.bunifuImageButton9.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton9.Image = global::TalleVex.Properties.Resources.TalleVex;
            this.bunifuImageButton9.ImageActive = null;
            this.bunifuImageButton9.Location = new System.Drawing.Point(14, 7);
            this.bunifuImageButton9.Name = "bunifuImageButton9";
            this.bunifuImageButton9.Size = new System.Drawing.Size(122, 28);
            this.bunifuImageButton9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton9.TabIndex = 29;
            this.bunifuImageButton9.TabStop = false;
            this.bunifuImageButton9.Zoom = 10;
            // 
            // NumericUpDown2SAT
            // 
            this.NumericUpDown2SAT.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.NumericUpDown2SAT.Font = new System.Drawing.Font("Calibri", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NumericUpDown2SAT.Location = new System.Drawing.Point(464, 16);
            this.NumericUpDown2SAT.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.NumericUpDown2SAT.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericUpDown2SAT.Name = "NumericUpDown2SAT";
            this.NumericUpDown2SAT.Size = new System.Drawing.Size(77, 25);
            this.NumericUpDown2SAT.TabIndex = 61;
            this.NumericUpDown2SAT.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ButtonAdelanteTope_SAT
            // 
            this.ButtonAdelanteTope_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAdelanteTope_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAdelanteTope_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAdelanteTope_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAdelanteTope_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAdelanteTope_SAT.Image = global::TalleVex.Properties.Resources.Skip_forward_icon;
            this.ButtonAdelanteTope_SAT.Location = new System.Drawing.Point(324, 16);
            this.ButtonAdelanteTope_SAT.Name = "ButtonAdelanteTope_SAT";
            this.ButtonAdelanteTope_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAdelanteTope_SAT.TabIndex = 59;
            this.ButtonAdelanteTope_SAT.UseVisualStyleBackColor = true;
            this.ButtonAdelanteTope_SAT.Click += new System.EventHandler(this.ButtonAdelanteTope_SAT_Click);
            // 
            // ButtonIrApagina_SAT
            // 
            this.ButtonIrApagina_SAT.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ButtonIrApagina_SAT.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonIrApagina_SAT.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonIrApagina_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonIrApagina_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonIrApagina_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonIrApagina_SAT.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonIrApagina_SAT.Location = new System.Drawing.Point(362, 15);
            this.ButtonIrApagina_SAT.Name = "ButtonIrApagina_SAT";
            this.ButtonIrApagina_SAT.Size = new System.Drawing.Size(96, 26);
            this.ButtonIrApagina_SAT.TabIndex = 60;
            this.ButtonIrApagina_SAT.Text = "Ir a &página";
            this.ButtonIrApagina_SAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonIrApagina_SAT.UseVisualStyleBackColor = false;
            // 
            // ButtonAdelante_SAT
            // 
            this.ButtonAdelante_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAdelante_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAdelante_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAdelante_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAdelante_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAdelante_SAT.Image = global::TalleVex.Properties.Resources.Play_icon;
            this.ButtonAdelante_SAT.Location = new System.Drawing.Point(283, 16);
            this.ButtonAdelante_SAT.Name = "ButtonAdelante_SAT";
            this.ButtonAdelante_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAdelante_SAT.TabIndex = 58;
            this.ButtonAdelante_SAT.UseVisualStyleBackColor = true;
            this.ButtonAdelante_SAT.Click += new System.EventHandler(this.ButtonAdelante_SAT_Click);
            // 
            // ButtonAtrasTope_SAT
            // 
            this.ButtonAtrasTope_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAtrasTope_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAtrasTope_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAtrasTope_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAtrasTope_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAtrasTope_SAT.Image = global::TalleVex.Properties.Resources.Skip_backward_icon;
            this.ButtonAtrasTope_SAT.Location = new System.Drawing.Point(63, 16);
            this.ButtonAtrasTope_SAT.Name = "ButtonAtrasTope_SAT";
            this.ButtonAtrasTope_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAtrasTope_SAT.TabIndex = 56;
            this.ButtonAtrasTope_SAT.UseVisualStyleBackColor = true;
            this.ButtonAtrasTope_SAT.Click += new System.EventHandler(this.ButtonAtrasTope_SAT_Click);
            // 
            // ButtonAtras_SAT
            // 
            this.ButtonAtras_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAtras_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAtras_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAtras_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAtras_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAtras_SAT.Image = global::TalleVex.Properties.Resources.Play_icon_Back;
            this.ButtonAtras_SAT.Location = new System.Drawing.Point(104, 16);
            this.ButtonAtras_SAT.Name = "ButtonAtras_SAT";
            this.ButtonAtras_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAtras_SAT.TabIndex = 57;
            this.ButtonAtras_SAT.UseVisualStyleBackColor = true;
            this.ButtonAtras_SAT.Click += new System.EventHandler(this.ButtonAtras_SAT_Click);
            // 
            // LabelPaginas_SAT
            // 
            this.LabelPaginas_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.LabelPaginas_SAT.ForeColor = System.Drawing.Color.Black;
            this.LabelPaginas_SAT.Location = new System.Drawing.Point(145, 25);
            this.LabelPaginas_SAT.Name = "LabelPaginas_SAT";
            this.LabelPaginas_SAT.Size = new System.Drawing.Size(132, 13);
            this.LabelPaginas_SAT.TabIndex = 62;
            this.LabelPaginas_SAT.Text = "0";
            this.LabelPaginas_SAT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Panel2
            // 
            this.Panel2.Controls.Add(this.panel38);
            this.Panel2.Controls.Add(this.panel12);
            this.Panel2.Controls.Add(this.button18);
            this.Panel2.Controls.Add(this.pbTodos);
            this.Panel2.Controls.Add(this.button10);
            this.Panel2.Controls.Add(this.panelBusquedaSAT);
            this.Panel2.Controls.Add(this.gbPagos);
            this.Panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel2.Location = new System.Drawing.Point(0, 0);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new System.Drawing.Size(962, 63);
            this.Panel2.TabIndex = 0;
            // 
            // panel38
            // 
            this.panel38.Controls.Add(this.panelMesTodos);
            this.panel38.Controls.Add(this.panelTipoTodos);
            this.panel38.Controls.Add(this.panelEmpresaTodos);
            this.panel38.Location = new System.Drawing.Point(248, 9);
            this.panel38.Name = "panel38";
            this.panel38.Size = new System.Drawing.Size(458, 31);
            this.panel38.TabIndex = 101;
            // 
            // panelMesTodos
            // 
            this.panelMesTodos.Controls.Add(this.cbMesTodos);
            this.panelMesTodos.Controls.Add(this.label10);
            this.panelMesTodos.Location = new System.Drawing.Point(300, 1);
            this.panelMesTodos.Name = "panelMesTodos";
            this.panelMesTodos.Size = new System.Drawing.Size(155, 31);
            this.panelMesTodos.TabIndex = 76;
            // 
            // cbMesTodos
            // 
            this.cbMesTodos.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbMesTodos.BackColor = System.Drawing.SystemColors.Control;
            this.cbMesTodos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMesTodos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbMesTodos.Font = new System.Drawing.Font("Calibri", 9.5F);
            this.cbMesTodos.FormattingEnabled = true;
            this.cbMesTodos.Items.AddRange(new object[] {
            "Todos"});
            this.cbMesTodos.Location = new System.Drawing.Point(35, 6);
            this.cbMesTodos.Name = "cbMesTodos";
            this.cbMesTodos.Size = new System.Drawing.Size(115, 23);
            this.cbMesTodos.TabIndex = 64;
            this.cbMesTodos.SelectedIndexChanged += new System.EventHandler(this.cbMesTodos_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(4, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 15);
            this.label10.TabIndex = 62;
            this.label10.Text = "Mes:";
            // 
            // panelTipoTodos
            // 
            this.panelTipoTodos.Controls.Add(this.cbTipoTodos);
            this.panelTipoTodos.Controls.Add(this.label11);
            this.panelTipoTodos.Location = new System.Drawing.Point(176, 1);
            this.panelTipoTodos.Name = "panelTipoTodos";
            this.panelTipoTodos.Size = new System.Drawing.Size(142, 31);
            this.panelTipoTodos.TabIndex = 75;
            // 
            // cbTipoTodos
            // 
            this.cbTipoTodos.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbTipoTodos.BackColor = System.Drawing.SystemColors.Control;
            this.cbTipoTodos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTipoTodos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbTipoTodos.Font = new System.Drawing.Font("Calibri", 9.5F);
            this.cbTipoTodos.FormattingEnabled = true;
            this.cbTipoTodos.Items.AddRange(new object[] {
            "Todos",
            "Recibidas",
            "Emitidas"});
            this.cbTipoTodos.Location = new System.Drawing.Point(38, 6);
            this.cbTipoTodos.Name = "cbTipoTodos";
            this.cbTipoTodos.Size = new System.Drawing.Size(83, 23);
            this.cbTipoTodos.TabIndex = 59;
            this.cbTipoTodos.SelectedIndexChanged += new System.EventHandler(this.cbTipoTodos_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(4, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 15);
            this.label11.TabIndex = 58;
            this.label11.Text = "Tipo:";
            // 
            // panelEmpresaTodos
            // 
            this.panelEmpresaTodos.Controls.Add(this.cbEmpresaTodos);
            this.panelEmpresaTodos.Controls.Add(this.label12);
            this.panelEmpresaTodos.Location = new System.Drawing.Point(4, 1);
            this.panelEmpresaTodos.Name = "panelEmpresaTodos";
            this.panelEmpresaTodos.Size = new System.Drawing.Size(174, 31);
            this.panelEmpresaTodos.TabIndex = 87;
            // 
            // cbEmpresaTodos
            // 
            this.cbEmpresaTodos.BackColor = System.Drawing.SystemColors.Control;
            this.cbEmpresaTodos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEmpresaTodos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbEmpresaTodos.Font = new System.Drawing.Font("Calibri", 9.5F);
            this.cbEmpresaTodos.FormattingEnabled = true;
            this.cbEmpresaTodos.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbEmpresaTodos.Location = new System.Drawing.Point(60, 6);
            this.cbEmpresaTodos.Name = "cbEmpresaTodos";
            this.cbEmpresaTodos.Size = new System.Drawing.Size(110, 23);
            this.cbEmpresaTodos.TabIndex = 0;
            this.cbEmpresaTodos.SelectedIndexChanged += new System.EventHandler(this.cbEmpresaTodos_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(0, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(71, 22);
            this.label12.TabIndex = 1;
            this.label12.Text = "Empresa:";
            // 
            // panel12
            // 
            this.panel12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel12.Controls.Add(this.bunifuImageButton5);
            this.panel12.Controls.Add(this.bunifuImageButton3);
            this.panel12.Controls.Add(this.bunifuImageButton2);
            this.panel12.Controls.Add(this.bunifuImageButton1);
            this.panel12.Location = new System.Drawing.Point(665, 9);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(127, 36);
            this.panel12.TabIndex = 100;
            // 
            // bunifuImageButton5
            // 
            this.bunifuImageButton5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton5.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton5.Image = global::TalleVex.Properties.Resources.administrative_tools_512;
            this.bunifuImageButton5.ImageActive = null;
            this.bunifuImageButton5.Location = new System.Drawing.Point(10, 6);
            this.bunifuImageButton5.Name = "bunifuImageButton5";
            this.bunifuImageButton5.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton5.TabIndex = 91;
            this.bunifuImageButton5.TabStop = false;
            this.bunifuImageButton5.Zoom = 10;
            // 
            // bunifuImageButton3
            // 
            this.bunifuImageButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton3.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton3.Image = global::TalleVex.Properties.Resources.iconfinder_ic_invert_colors_on_48px_352462__1_;
            this.bunifuImageButton3.ImageActive = null;
            this.bunifuImageButton3.Location = new System.Drawing.Point(39, 6);
            this.bunifuImageButton3.Name = "bunifuImageButton3";
            this.bunifuImageButton3.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton3.TabIndex = 90;
            this.bunifuImageButton3.TabStop = false;
            this.bunifuImageButton3.Zoom = 10;
            this.bunifuImageButton3.Click += new System.EventHandler(this.bunifuImageButton3_Click);
            this.bunifuImageButton3.MouseHover += new System.EventHandler(this.bunifuImageButton3_MouseHover);
            // 
            // bunifuImageButton2
            // 
            this.bunifuImageButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton2.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton2.Image = global::TalleVex.Properties.Resources.process_512;
            this.bunifuImageButton2.ImageActive = null;
            this.bunifuImageButton2.Location = new System.Drawing.Point(96, 7);
            this.bunifuImageButton2.Name = "bunifuImageButton2";
            this.bunifuImageButton2.Size = new System.Drawing.Size(29, 21);
            this.bunifuImageButton2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton2.TabIndex = 88;
            this.bunifuImageButton2.TabStop = false;
            this.bunifuImageButton2.Zoom = 10;
            this.bunifuImageButton2.Click += new System.EventHandler(this.bunifuImageButton2_Click);
            this.bunifuImageButton2.MouseHover += new System.EventHandler(this.bunifuImageButton2_MouseHover);
            // 
            // bunifuImageButton1
            // 
            this.bunifuImageButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton1.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton1.Image = global::TalleVex.Properties.Resources.icons8_broom_26;
            this.bunifuImageButton1.ImageActive = null;
            this.bunifuImageButton1.Location = new System.Drawing.Point(68, 6);
            this.bunifuImageButton1.Name = "bunifuImageButton1";
            this.bunifuImageButton1.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton1.TabIndex = 89;
            this.bunifuImageButton1.TabStop = false;
            this.bunifuImageButton1.Zoom = 10;
            this.bunifuImageButton1.Click += new System.EventHandler(this.bunifuImageButton1_Click);
            this.bunifuImageButton1.MouseHover += new System.EventHandler(this.bunifuImageButton1_MouseHover);
            // 
            // button18
            // 
            this.button18.BackColor = System.Drawing.SystemColors.Control;
            this.button18.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.button18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button18.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button18.ForeColor = System.Drawing.Color.Black;
            this.button18.Image = global::TalleVex.Properties.Resources.iconfinder_Excel_D_104853;
            this.button18.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button18.Location = new System.Drawing.Point(166, 15);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(78, 24);
            this.button18.TabIndex = 91;
            this.button18.Text = "    &Reporte";
            this.button18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button18.UseVisualStyleBackColor = false;
            this.button18.Click += new System.EventHandler(this.button18_Click);
            // 
            // pbTodos
            // 
            this.pbTodos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTodos.Location = new System.Drawing.Point(0, 2);
            this.pbTodos.Name = "pbTodos";
            this.pbTodos.Size = new System.Drawing.Size(975, 5);
            this.pbTodos.TabIndex = 90;
            this.pbTodos.Value = 99;
            this.pbTodos.Visible = false;
            // 
            // button10
            // 
            this.button10.BackColor = System.Drawing.SystemColors.Control;
            this.button10.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.button10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button10.Font = new System.Drawing.Font("Calibri Light", 8.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button10.ForeColor = System.Drawing.Color.Black;
            this.button10.Image = global::TalleVex.Properties.Resources.icons8_búsqueda_de_propiedad_24;
            this.button10.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button10.Location = new System.Drawing.Point(17, 15);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(145, 24);
            this.button10.TabIndex = 80;
            this.button10.Text = "    &Búsqueda avanzada";
            this.button10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // panelBusquedaSAT
            // 
            this.panelBusquedaSAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBusquedaSAT.Controls.Add(this.txBusquedaSAT);
            this.panelBusquedaSAT.Location = new System.Drawing.Point(747, 12);
            this.panelBusquedaSAT.Name = "panelBusquedaSAT";
            this.panelBusquedaSAT.Size = new System.Drawing.Size(205, 31);
            this.panelBusquedaSAT.TabIndex = 79;
            // 
            // txBusquedaSAT
            // 
            this.txBusquedaSAT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txBusquedaSAT.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txBusquedaSAT.Font = new System.Drawing.Font("Calibri", 9F);
            this.txBusquedaSAT.ForeColor = System.Drawing.Color.Gray;
            this.txBusquedaSAT.HintForeColor = System.Drawing.Color.Empty;
            this.txBusquedaSAT.HintText = "";
            this.txBusquedaSAT.isPassword = false;
            this.txBusquedaSAT.LineFocusedColor = System.Drawing.Color.Blue;
            this.txBusquedaSAT.LineIdleColor = System.Drawing.Color.Gray;
            this.txBusquedaSAT.LineMouseHoverColor = System.Drawing.Color.Blue;
            this.txBusquedaSAT.LineThickness = 2;
            this.txBusquedaSAT.Location = new System.Drawing.Point(45, 4);
            this.txBusquedaSAT.Margin = new System.Windows.Forms.Padding(4);
            this.txBusquedaSAT.Name = "txBusquedaSAT";
            this.txBusquedaSAT.Size = new System.Drawing.Size(158, 22);
            this.txBusquedaSAT.TabIndex = 1;
            this.txBusquedaSAT.Text = " Buscar...";
            this.txBusquedaSAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txBusquedaSAT.OnValueChanged += new System.EventHandler(this.txBusquedaSAT_OnValueChanged);
            this.txBusquedaSAT.Enter += new System.EventHandler(this.txBusquedaSAT_Enter);
            this.txBusquedaSAT.MouseHover += new System.EventHandler(this.txBusquedaSAT_MouseHover);
            // 
            // gbPagos
            // 
            this.gbPagos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPagos.Controls.Add(this.txtSerie);
            this.gbPagos.Controls.Add(this.label9);
            this.gbPagos.Controls.Add(this.txtFolio);
            this.gbPagos.Controls.Add(this.Label1);
            this.gbPagos.Controls.Add(this.cbEstadoPago);
            this.gbPagos.Controls.Add(this.Label2);
            this.gbPagos.Controls.Add(this.btnBuscar);
            this.gbPagos.Controls.Add(this.Label3);
            this.gbPagos.Controls.Add(this.dtFechaFinal);
            this.gbPagos.Controls.Add(this.Label4);
            this.gbPagos.Controls.Add(this.dtFechaInicial);
            this.gbPagos.Controls.Add(this.Label5);
            this.gbPagos.Controls.Add(this.CheckBoxFechaEmision_SAT);
            this.gbPagos.Controls.Add(this.txtUUID);
            this.gbPagos.Controls.Add(this.Label6);
            this.gbPagos.Controls.Add(this.txtRFCEmisor);
            this.gbPagos.Controls.Add(this.txtReceptor);
            this.gbPagos.Controls.Add(this.Label7);
            this.gbPagos.Controls.Add(this.Label8);
            this.gbPagos.Controls.Add(this.Panel10);
            this.gbPagos.ForeColor = System.Drawing.Color.Black;
            this.gbPagos.Location = new System.Drawing.Point(11, 8);
            this.gbPagos.Name = "gbPagos";
            this.gbPagos.Size = new System.Drawing.Size(920, 123);
            this.gbPagos.TabIndex = 47;
            this.gbPagos.TabStop = false;
            this.gbPagos.Visible = false;
            // 
            // txtSerie
            // 
            this.txtSerie.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtSerie.Location = new System.Drawing.Point(436, 44);
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Size = new System.Drawing.Size(142, 20);
            this.txtSerie.TabIndex = 31;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(396, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(38, 14);
            this.label9.TabIndex = 32;
            this.label9.Text = "Serie:";
            // 
            // txtFolio
            // 
            this.txtFolio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtFolio.Location = new System.Drawing.Point(716, 45);
            this.txtFolio.Name = "txtFolio";
            this.txtFolio.Size = new System.Drawing.Size(142, 20);
            this.txtFolio.TabIndex = 28;
            // 
            // Label1
            // 
            this.Label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label1.AutoSize = true;
            this.Label1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new System.Drawing.Point(677, 48);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(38, 14);
            this.Label1.TabIndex = 29;
            this.Label1.Text = "Folio:";
            // 
            // cbEstadoPago
            // 
            this.cbEstadoPago.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbEstadoPago.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEstadoPago.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbEstadoPago.FormattingEnabled = true;
            this.cbEstadoPago.Items.AddRange(new object[] {
            "Todos",
            "PAGADO",
            "PARCIALMENTE PAGADO",
            "SIN PAGOS",
            "PAGO EN EXCEDENTE"});
            this.cbEstadoPago.Location = new System.Drawing.Point(259, 48);
            this.cbEstadoPago.Name = "cbEstadoPago";
            this.cbEstadoPago.Size = new System.Drawing.Size(122, 22);
            this.cbEstadoPago.TabIndex = 25;
            this.cbEstadoPago.Visible = false;
            // 
            // Label2
            // 
            this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(231, 51);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(98, 14);
            this.Label2.TabIndex = 24;
            this.Label2.Text = "Estado del pago:";
            this.Label2.Visible = false;
            // 
            // btnBuscar
            // 
            this.btnBuscar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBuscar.BackColor = System.Drawing.Color.FromArgb(1, 135, 210);
            this.btnBuscar.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnBuscar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuscar.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBuscar.ForeColor = System.Drawing.Color.White;
            this.btnBuscar.Image = global::TalleVex.Properties.Resources.Find1;
            this.btnBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBuscar.Location = new System.Drawing.Point(759, 83);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(99, 24);
            this.btnBuscar.TabIndex = 8;
            this.btnBuscar.Text = "    &Buscar";
            this.btnBuscar.UseVisualStyleBackColor = false;
            this.btnBuscar.Click += new System.EventHandler(this.btnBuscar_Click);
            // 
            // Label3
            // 
            this.Label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label3.AutoSize = true;
            this.Label3.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.Location = new System.Drawing.Point(532, 88);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(42, 14);
            this.Label3.TabIndex = 15;
            this.Label3.Text = "Hasta:";
            // 
            // dtFechaFinal
            // 
            this.dtFechaFinal.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.dtFechaFinal.Enabled = false;
            this.dtFechaFinal.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtFechaFinal.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFechaFinal.Location = new System.Drawing.Point(575, 84);
            this.dtFechaFinal.Name = "dtFechaFinal";
            this.dtFechaFinal.Size = new System.Drawing.Size(158, 24);
            this.dtFechaFinal.TabIndex = 7;
            // 
            // Label4
            // 
            this.Label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label4.AutoSize = true;
            this.Label4.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label4.Location = new System.Drawing.Point(313, 89);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(45, 14);
            this.Label4.TabIndex = 13;
            this.Label4.Text = "Desde:";
            // 
            // dtFechaInicial
            // 
            this.dtFechaInicial.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.dtFechaInicial.Enabled = false;
            this.dtFechaInicial.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtFechaInicial.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtFechaInicial.Location = new System.Drawing.Point(358, 85);
            this.dtFechaInicial.Name = "dtFechaInicial";
            this.dtFechaInicial.Size = new System.Drawing.Size(158, 24);
            this.dtFechaInicial.TabIndex = 6;
            this.dtFechaInicial.Value = new System.DateTime(2019, 12, 4, 0, 0, 0, 0);
            // 
            // Label5
            // 
            this.Label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label5.AutoSize = true;
            this.Label5.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label5.Location = new System.Drawing.Point(180, 88);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(107, 14);
            this.Label5.TabIndex = 11;
            this.Label5.Text = "Fecha de emisión:";
            // 
            // CheckBoxFechaEmision_SAT
            // 
            this.CheckBoxFechaEmision_SAT.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CheckBoxFechaEmision_SAT.AutoSize = true;
            this.CheckBoxFechaEmision_SAT.Location = new System.Drawing.Point(287, 88);
            this.CheckBoxFechaEmision_SAT.Name = "CheckBoxFechaEmision_SAT";
            this.CheckBoxFechaEmision_SAT.Size = new System.Drawing.Size(15, 14);
            this.CheckBoxFechaEmision_SAT.TabIndex = 5;
            this.CheckBoxFechaEmision_SAT.UseVisualStyleBackColor = true;
            this.CheckBoxFechaEmision_SAT.CheckedChanged += new System.EventHandler(this.CheckBoxFechaEmision_SAT_CheckedChanged);
            // 
            // txtUUID
            // 
            this.txtUUID.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtUUID.Location = new System.Drawing.Point(155, 19);
            this.txtUUID.Name = "txtUUID";
            this.txtUUID.Size = new System.Drawing.Size(142, 20);
            this.txtUUID.TabIndex = 2;
            // 
            // Label6
            // 
            this.Label6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label6.AutoSize = true;
            this.Label6.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label6.Location = new System.Drawing.Point(116, 22);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(38, 14);
            this.Label6.TabIndex = 6;
            this.Label6.Text = "UUID:";
            // 
            // txtRFCEmisor
            // 
            this.txtRFCEmisor.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtRFCEmisor.Location = new System.Drawing.Point(434, 19);
            this.txtRFCEmisor.Name = "txtRFCEmisor";
            this.txtRFCEmisor.Size = new System.Drawing.Size(142, 20);
            this.txtRFCEmisor.TabIndex = 0;
            // 
            // txtReceptor
            // 
            this.txtReceptor.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtReceptor.Location = new System.Drawing.Point(716, 19);
            this.txtReceptor.Name = "txtReceptor";
            this.txtReceptor.Size = new System.Drawing.Size(142, 20);
            this.txtReceptor.TabIndex = 1;
            // 
            // Label7
            // 
            this.Label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label7.AutoSize = true;
            this.Label7.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label7.Location = new System.Drawing.Point(318, 22);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(117, 14);
            this.Label7.TabIndex = 2;
            this.Label7.Text = "Nombre/RFC Emisor:";
            // 
            // Label8
            // 
            this.Label8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label8.AutoSize = true;
            this.Label8.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label8.Location = new System.Drawing.Point(587, 22);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(128, 14);
            this.Label8.TabIndex = 0;
            this.Label8.Text = "Nombre/RFC Receptor:";
            // 
            // Panel10
            // 
            this.Panel10.Controls.Add(this.Panel11);
            this.Panel10.Location = new System.Drawing.Point(180, 76);
            this.Panel10.Name = "Panel10";
            this.Panel10.Size = new System.Drawing.Size(564, 35);
            this.Panel10.TabIndex = 30;
            // 
            // Panel11
            // 
            this.Panel11.Location = new System.Drawing.Point(124, 3);
            this.Panel11.Name = "Panel11";
            this.Panel11.Size = new System.Drawing.Size(437, 30);
            this.Panel11.TabIndex = 0;
            // 
            // bwComprobante
            // 
            this.bwComprobante.WorkerReportsProgress = true;
            this.bwComprobante.WorkerSupportsCancellation = true;
            this.bwComprobante.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwComprobante_DoWork);
            this.bwComprobante.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwComprobante_ProgressChanged);
            this.bwComprobante.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwComprobante_RunWorkerCompleted);
            // 
            // CFDIRelacionadoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(962, 649);
            this.Controls.Add(this.Panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CFDIRelacionadoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CFDI Relacionado";
            this.Load += new System.EventHandler(this.CFDIRelacionadoForm_Load);
            this.Resize += new System.EventHandler(this.CFDIRelacionadoForm_Resize);
            this.Panel1.ResumeLayout(false);
            this.Panel4.ResumeLayout(false);
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).EndInit();
            this.SplitContainer1.ResumeLayout(false);
            this.Panel5.ResumeLayout(false);
            this.Panel5.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.Panel7.ResumeLayout(false);
            this.SplitContainer2.Panel1.ResumeLayout(false);
            this.SplitContainer2.Panel1.PerformLayout();
            this.SplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer2)).EndInit();
            this.SplitContainer2.ResumeLayout(false);
            this.ctRelacionados.ResumeLayout(false);
            this.SplitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer3)).EndInit();
            this.SplitContainer3.ResumeLayout(false);
            this.Panel3.ResumeLayout(false);
            this.Panel6.ResumeLayout(false);
            this.Panel9.ResumeLayout(false);
            this.panel71.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).EndInit();
            this.Panel2.ResumeLayout(false);
            this.panel38.ResumeLayout(false);
            this.panelMesTodos.ResumeLayout(false);
            this.panelMesTodos.PerformLayout();
            this.panelTipoTodos.ResumeLayout(false);
            this.panelTipoTodos.PerformLayout();
            this.panelEmpresaTodos.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).EndInit();
            this.panelBusquedaSAT.ResumeLayout(false);
            this.gbPagos.ResumeLayout(false);
            this.gbPagos.PerformLayout();
            this.Panel10.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        internal System.Windows.Forms.Panel Panel1;
        internal System.Windows.Forms.Panel Panel4;
        internal System.Windows.Forms.SplitContainer SplitContainer1;
        internal System.Windows.Forms.Panel Panel5;
        internal System.Windows.Forms.Panel panel13;
        internal System.Windows.Forms.Panel panel8;
        /// <summary>
        /// Left list of 23 columns. In Columns order ColUUID2Pago is index 19 and
        /// ColFechaValidación19Pago is index 20, the positions the selection handler reads.
        /// </summary>
        internal System.Windows.Forms.ListView LwCFDIRelacionado;
        /// <summary>
        /// Column 0 shows each item's own Text; a width of 1 keeps it almost hidden.
        /// </summary>
        internal System.Windows.Forms.ColumnHeader ColumnHeader1;
        internal System.Windows.Forms.ColumnHeader ColNPago;
        private System.Windows.Forms.ColumnHeader colMovimiento;
        internal System.Windows.Forms.ColumnHeader ColFechaEmisión18Pago;
        internal System.Windows.Forms.ColumnHeader ColSerie7Pago;
        internal System.Windows.Forms.ColumnHeader ColFolio8Pago;
        internal System.Windows.Forms.ColumnHeader ColRFCEmisor3Pago;
        internal System.Windows.Forms.ColumnHeader ColRazónSocialEmisor4Pago;
        internal System.Windows.Forms.ColumnHeader ColRFCReceptor5Pago;
        internal System.Windows.Forms.ColumnHeader ColRazónSocialReceptor6Pago;
        internal System.Windows.Forms.ColumnHeader ColMétododePago9Pago;
        internal System.Windows.Forms.ColumnHeader ColFormadePago10Pago;
        internal System.Windows.Forms.ColumnHeader ColCondicionesdePago11Pago;
        internal System.Windows.Forms.ColumnHeader ColSubtotal12Pago;
        internal System.Windows.Forms.ColumnHeader ColTotal13Pago;
        internal System.Windows.Forms.ColumnHeader ColMoneda14Pago;
        internal System.Windows.Forms.ColumnHeader ColTipodeCambio15Pago;
        internal System.Windows.Forms.ColumnHeader ColTipodeComprobante16Pago;
        internal System.Windows.Forms.ColumnHeader ColEstatus17Pago;
        internal System.Windows.Forms.ColumnHeader ColUUID2Pago;
        /// <summary>
        /// Width 0 keeps this column out of sight, though its cells still hold data.
        /// </summary>
        internal System.Windows.Forms.ColumnHeader ColFechaValidación19Pago;
        private System.Windows.Forms.ColumnHeader columnHeader41;
        internal System.Windows.Forms.LinkLabel LinkLabel1;
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.Button Button2;
        internal System.Windows.Forms.Button Button3;
        internal System.Windows.Forms.Panel Panel7;
        internal System.Windows.Forms.SplitContainer SplitContainer2;
        internal System.Windows.Forms.Panel panel14;
        internal System.Windows.Forms.SplitContainer SplitContainer3;
        /// <summary>
        /// Right list. DisplayIndex reorders only what is shown; code that finds a column by
        /// IndexOf gets its Columns position.
        /// </summary>
        internal System.Windows.Forms.ListView LwCFDIRelacionados;
        /// <summary>
        /// First in Columns but displayed eighth, with width 0, so the item Text it holds is not
        /// visible.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader2;
        internal System.Windows.Forms.ColumnHeader ColNCFDIRelacionado;
        private System.Windows.Forms.ColumnHeader colFechaEmisión;
        private System.Windows.Forms.ColumnHeader ColSerieCFDIRelacionado;
        private System.Windows.Forms.ColumnHeader ColFolioCFDIRelacionado;
        internal System.Windows.Forms.ColumnHeader ColStatus7FDIRelacionado;
        internal System.Windows.Forms.ColumnHeader ColUUID3CFDIRelacionado;
        internal System.Windows.Forms.LinkLabel lbPagos;
        internal System.Windows.Forms.Panel panel17;
        internal System.Windows.Forms.Panel Panel3;
        internal System.Windows.Forms.Panel Panel6;
        internal System.Windows.Forms.Panel Panel9;
        private System.Windows.Forms.Panel panel71;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton9;
        /// <summary>
        /// Page selector. The designer sets Maximum to 9999999 and Minimum to 1; after each load
        /// SetearNumericUpDown_Todos replaces Maximum with the page count, which the forward
        /// buttons read as the last page.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown NumericUpDown2SAT;
        internal System.Windows.Forms.Button ButtonAdelanteTope_SAT;
        internal System.Windows.Forms.Button ButtonIrApagina_SAT;
        internal System.Windows.Forms.Button ButtonAdelante_SAT;
        internal System.Windows.Forms.Button ButtonAtrasTope_SAT;
        internal System.Windows.Forms.Button ButtonAtras_SAT;
        /// <summary>
        /// Shows the row range and total as "start - end de total".
        /// </summary>
        internal System.Windows.Forms.Label LabelPaginas_SAT;
        internal System.Windows.Forms.Panel Panel2;
        private System.Windows.Forms.Panel panel38;
        private System.Windows.Forms.Panel panelMesTodos;
        /// <summary>
        /// Month filter; changing its selection calls busquedaAutomaticaCFDIRelacionado unless the
        /// guard is up.
        /// </summary>
        public System.Windows.Forms.ComboBox cbMesTodos;
        internal System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panelTipoTodos;
        public System.Windows.Forms.ComboBox cbTipoTodos;
        internal System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panelEmpresaTodos;
        public System.Windows.Forms.ComboBox cbEmpresaTodos;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel12;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton5;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton3;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton2;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton1;
        internal System.Windows.Forms.Button button18;
        /// <summary>
        /// Hidden in the designer; shown by ProgressChanged and hidden again when a run completes.
        /// </summary>
        internal System.Windows.Forms.ProgressBar pbTodos;
        internal System.Windows.Forms.Button button10;
        private System.Windows.Forms.Panel panelBusquedaSAT;
        private Bunifu.Framework.UI.BunifuMaterialTextbox txBusquedaSAT;
        /// <summary>
        /// Advanced search group, hidden until button10 opens it.
        /// </summary>
        internal System.Windows.Forms.GroupBox gbPagos;
        internal System.Windows.Forms.TextBox txtFolio;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ComboBox cbEstadoPago;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Button btnBuscar;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.DateTimePicker dtFechaFinal;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.DateTimePicker dtFechaInicial;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.CheckBox CheckBoxFechaEmision_SAT;
        internal System.Windows.Forms.TextBox txtUUID;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.TextBox txtRFCEmisor;
        internal System.Windows.Forms.TextBox txtReceptor;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.Label Label8;
        internal System.Windows.Forms.Panel Panel10;
        internal System.Windows.Forms.Panel Panel11;
        internal System.Windows.Forms.Panel panel15;
        internal System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.ColumnHeader colProcedencia;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copiarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uUIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rFCEmisorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rFCReceptorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem descargarXMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip ctRelacionados;
        private System.Windows.Forms.ToolStripMenuItem copiarToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem uUIDCFDIRelacionadoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uUIDCFDIRelacionadoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem uUIDComprobanteOrigenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem serieToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem serieCFDIRelacionadaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serieComprobanteOrigenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem folioToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem folioCFDIRelacionadoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folioComprobanteOrigenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem descargarXMLToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem2;
        /// <summary>
        /// Single worker for every load. WorkerReportsProgress is set in the designer, which
        /// ReportProgress in DoWork needs, and IsBusy checks keep one run at a time.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwComprobante;
        private System.ComponentModel.BackgroundWorker bwRelacionados;
        internal System.Windows.Forms.TextBox txtSerie;
        internal System.Windows.Forms.Label label9;
        private System.Windows.Forms.ColumnHeader colMovimientoCFDIRelacionado;
        private System.Windows.Forms.ColumnHeader colRFCEmisorCFDRelacionado;
        private System.Windows.Forms.ColumnHeader colRazonSEmisorCfdiRelacionado;
        private System.Windows.Forms.ColumnHeader colRFCReceptorCfdiRelacionado;
        private System.Windows.Forms.ColumnHeader colRazonSReceptorCfdiRelacionado;
        private System.Windows.Forms.ColumnHeader colTipoComprobanteCfdiRelacionado;

        #endregion
    }

}
