/*
 * Lists the download requests made to the SAT web service with an e.firma, creates new ones,
 * refreshes their status, and downloads and processes the CFDIs of requests that have finished.
 * Rows are read a page at a time from IConsultasWSSATService. LoadTabla and the paging buttons
 * start bwWSSAT, whose DoWork fills _consultasWSSAT and whose completion handler sets the page
 * counters and redraws lwFacturasWSST. A status refresh goes through a new ConsultaSATImpl, which
 * authenticates and verifies one request by its UUID; the result is written back to the stored row
 * and the list is reloaded. timerWSSAT runs a silent refresh of all pending requests on each tick,
 * and the manual actions stop it while they run. Processing unpacks the request's ZIP, hands the
 * XML or metadata to ProcesarImplSAT and marks the row with status "7", with a static semaphore of
 * three slots limiting how many runs overlap.
 */
using Common.src.Enum;
using Common.src.Model.Certificados;
using Common.src.Model.Parametros;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Formularios.View;
using TalleVex.src.Impl;
using TalleVex.src.Impl.Forms.ListViewItemProcesar.WSSAT;
using TalleVex.src.Impl.Bloqueos;
using TalleVex.src.Impl.ConsumirWS.Descomprimir;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using TalleVex.src.Impl.ConsumirWS.Procesar;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Contratos.Empresas;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using Negocio.src.Servicio.DrariVex;
using Negocio.src.Impl.WS_SAT;
using Negocio.src.Certificados;
using Negocio.src.Certificados.EFirma;
using Negocio.src.Mappers;
using Negocio.src.Servicio.WS_SAT;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;
using SolsaRen;
using Bunifu.Framework.UI;
using AccesoDatos.src.Contratos.Auth;
using System.Diagnostics.CodeAnalysis;
using Common.src.Utilerias;
using Negocio;

namespace TalleVex.src.Formularios.WS_SAT
{
    public partial class FormListadoWSSAT : Form
    {
        /// <summary>
        /// Holds the UUID of the last request finished by procesar or either procesarAsync
        /// overload; it is public, so code holding the form can read it.
        /// </summary>
        public string UUIDConsulta { get; set; }
        /// <summary>
        /// The same connection is passed to every service built in this form and, through
        /// ParametrosBusquedaWSSAT.connection, to the decompression and processing classes.
        /// </summary>
        private readonly IDbConnection connection;
        /// <summary>
        /// The progress window shown during long actions. Each action creates a new instance before
        /// starting it. statusConsulta, statusConsultaAsync and statusConsultaWorker write to
        /// whichever instance is current through Mensaje, so their callers must create one first;
        /// actualizarUnaConsulta(Async) and actualizarTodasConsultas(Async) do.
        /// </summary>
        private IDoWorker _doWorkerFormInfoCarga;
        /// <summary>
        /// Resolved once, when the type is first used; Button2_Click searches this folder and its
        /// subfolders for the newest .txt log.
        /// </summary>
        private static string logDir = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.log);
        private static string zipWsSAT = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.ZIPWSSAT);
        /// <summary>
        /// This is the paging state. NPag_SAT is the 1-based page, NDesdeSAT the row offset, and
        /// NFilasPaginaSAT the page size passed to getAllWhereAsync. The offset is (page * NReg_SAT) - NReg_SAT,
        /// so page 3 starts at row 200.
        /// </summary>
        private int NPag_SAT = 1;
        /// <summary>
        /// Row offset passed to getAllWhereAsync; it is recomputed from NPag_SAT by every paging
        /// handler and by FormListadoWSSAT_VisibleChanged, so it is never set on its own.
        /// </summary>
        private int NDesdeSAT = 0;
        /// <summary>
        /// Page size passed to getAllWhereAsync; the first, previous, next and last buttons reset
        /// it to NReg_SAT before each load.
        /// </summary>
        private int NFilasPaginaSAT = 100;
        /// <summary>
        /// Rows per page used in three places: the offset formula, the page count in
        /// SetearNumericUpDown_Proveedores, and the range shown in LabelPaginas_Todos.
        /// </summary>
        private int NReg_SAT = 100;
        /// <summary>
        /// Replaced by a new ConsultaSATImpl for every request or verification made through it;
        /// statusConsultaAsync and statusConsultaSinWorkedAsync use a local instance instead, so
        /// refresh tasks that run at the same time each get their own.
        /// </summary>
        private IConsultaSATImpl _impl;
        private IContratacionLoginService _contratacionLoginService;
        /// <summary>
        /// Reads, adds, updates and deletes the stored requests; both solicituFiel methods replace
        /// it with a fresh ConsultasWSSATService just before adding the new row.
        /// </summary>
        private IConsultasWSSATService _consultaService;
        /// <summary>
        /// Looks up the EmpresaFIELModel of an RFC; its PathPxfFull and Password go into every
        /// ParametrosBusquedaWSSAT built here.
        /// </summary>
        private IFirmaService _firmaService;
        private int _ancho;
        private int _alto;
        private int inMemoryRisazeTodos = 0;
        /// <summary>
        /// The current page of requests, null until the first load finishes. findAllWSSAT writes
        /// it, sometimes on the worker thread; readProvedoresViewAsync and loadDatagrid read it on
        /// the UI thread.
        /// </summary>
        private IEnumerable<ConsultaWSSATModel> _consultasWSSAT;
        /// <summary>
        /// Filter for the page query and the row count. Load and LoadTabla replace it with a new
        /// empty instance, so every refresh reads without a filter.
        /// </summary>
        private ParametrosBusquedaSQL _paremetros;
        private bool primero = false;
        /// <summary>
        /// The shared Startup.Configuracion object. btnProcesar_Click may change its SAT settings
        /// and saves them back through ConfiguracionService.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// _status, _totalXml and _uuidConsulta hold the result of the last verification made by
        /// any status method. actualizarUnaConsulta and actualizarUnaConsultaAsync read them to
        /// build the message they show. When refresh tasks run in parallel, they hold the values of
        /// whichever task wrote last.
        /// </summary>
        private string _status = "";
        private int _totalXml = 0;
        private string _uuidConsulta = "";
        /// <summary>
        /// Set to true after a successful processing run; FormListadoWSSAT_FormClosed turns it into
        /// DialogResult.OK.
        /// </summary>
        public bool _isProcesado { get; set; } = false;
        /// <summary>
        /// Session token for the licence checks and for FormDialogWSSATNuevo.
        /// </summary>
        private string _TOKEN;
        /// <summary>
        /// UUIDs of requests currently being processed. btnProcesar_Click adds the UUID,
        /// procesarAsync removes it after success, and the selection handler keeps Procesar
        /// disabled for any UUID listed here.
        /// </summary>
        public IList<string> UUIDProcesandos = new List<string>();
        private readonly IAutenticacionService _autenticacionService;

        /// <summary>
        /// Static, so it is shared by every instance of the form. The constructor creates it with
        /// three slots, and procesarAsync takes one slot per run and refuses new runs when none is
        /// free.
        /// </summary>
        private static SemaphoreSlim _semaphore;
        private static SemaphoreSlim _semaphore2;

        /// <summary>
        /// While true, btnProcesar_Click restores IsEstatus and IsRevalidarEstatus from the two
        /// strings below after processing and saves the configuration.
        /// </summary>
        private bool _isVerificarEstusInstantaneo = false;
        private string _IsEstatusPredefinido;
        private string _IsRevalidarEstatusPredefinido;
        #region constructor
        /// <summary>
        /// Every service argument left as null is replaced by the concrete implementation built on
        /// connection and configuracion, so callers can pass their own instances or rely on the
        /// defaults.
        /// </summary>
        public FormListadoWSSAT(IDbConnection connection,
            string TOKEN = null,
            IList<string> uuidProcesandos = null,
            DoWorkerFormInfoCarga doWorkerFormInfoCarga = null,
            IConsultaSATImpl impl = null,
            IConsultasWSSATService consultaService = null,
            IFirmaService firmaService = null,
            IContratacionLoginService contratacionLoginService = null,
            IAutenticacionService autenticacionService = null
        )
        {
            InitializeComponent();
            this.connection = connection;
            _doWorkerFormInfoCarga = doWorkerFormInfoCarga;
            _impl = impl;
            _TOKEN = TOKEN;
            // The field takes the caller's list reference. Callers that use Procesar must pass a
            // list, because the handlers call Contains, Add and Remove on it.
            UUIDProcesandos = uuidProcesandos;
            _contratacionLoginService = contratacionLoginService != null ? contratacionLoginService : new ContratacionLoginService();
            _consultaService = consultaService != null ? consultaService :
                new ConsultasWSSATService(connection, configuracion);
            _firmaService = firmaService != null ? firmaService :
                new FirmaService(connection, configuracion);
            _paremetros = new ParametrosBusquedaSQL();
            _autenticacionService = autenticacionService != null ? autenticacionService :
                new AutenticacionService(connection, configuracion);
            // Both semaphores are recreated on each construction, so each new form starts with
            // three free processing slots.
            _semaphore = new SemaphoreSlim(3);
            _semaphore2 = new SemaphoreSlim(1);
        }
        #endregion
        #region eventos
        /// <summary>
        /// Records the size, clears the filter, starts the first page load on bwWSSAT and starts
        /// timerWSSAT. The timer's first tick comes one full interval, 30000 ms, after this call.
        /// </summary>
        private async void FormListadoWSSAT_Load(object sender, EventArgs e)
        {
            _ancho = Width;
            _alto = Height;
            _paremetros = new ParametrosBusquedaSQL();
            if (!bwWSSAT.IsBusy)
            {
                bwWSSAT.RunWorkerAsync();
            }
            timerWSSAT.Start();
        }
        /// <summary>
        /// Reloads the current page after a request is added, refreshed or deleted. If bwWSSAT is
        /// already busy, the call does nothing, and the list shows the result of the load already
        /// running.
        /// </summary>
        private void LoadTabla()
        {
            _ancho = Width;
            _alto = Height;
            _paremetros = new ParametrosBusquedaSQL();

            if (!bwWSSAT.IsBusy)
            {
                bwWSSAT.RunWorkerAsync();
            }
        }
        #endregion
        #region métodos del procesar
        /// <summary>
        /// This loads one page into _consultasWSSAT: NFilasPaginaSAT rows from offset NDesdeSAT, using
        /// the current _paremetros. When called from DoWork it runs on the worker thread.
        /// </summary>
        public async Task findAllWSSAT()
        {
            _consultasWSSAT = await _consultaService.getAllWhereAsync(_paremetros, NDesdeSAT, NFilasPaginaSAT);
        }
        /// <summary>
        /// Fills bunifuCustomDataGrid2 from _consultasWSSAT. p stays 0, so each item is inserted at
        /// the top and the cells of row 0 are set. With three items, the rows from top to bottom
        /// read N° 3, 2, 1.
        /// </summary>
        private void loadDatagrid()
        {
            int i = 1, p = 0;
            p = i - 1;
            try
            {
                bunifuCustomDataGrid2.Rows.Clear();
                if (_consultasWSSAT != null)
                {
                    foreach (var item in _consultasWSSAT)
                    {
                        bunifuCustomDataGrid2.Rows.Insert(p, "");
                        bunifuCustomDataGrid2.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        bunifuCustomDataGrid2.Rows[p].Cells[bunifuCustomDataGrid2.Columns.IndexOf(Nombre)].Value = item.Descripcion;
                        bunifuCustomDataGrid2.Rows[p].Cells[bunifuCustomDataGrid2.Columns.IndexOf(Numero)].Value = i.ToString();
                        // The stored status code is shown through StatusWSSATParse.Parse, which
                        // turns it into display text.
                        bunifuCustomDataGrid2.Rows[p].Cells[bunifuCustomDataGrid2.Columns.IndexOf(Estatus)].Value = StatusWSSATParse.Parse(item.Estatus);
                        bunifuCustomDataGrid2.Rows[p].Cells[bunifuCustomDataGrid2.Columns.IndexOf(Folio)].Value = item.UUID;
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los logos | Mensaje: " + ex.Message);
                FormNotificacionConsultaError.confirmacionForm("Error en cargar los logos| Mensaje: " + ex.Message);
            }
        }
        /// <summary>
        /// Fills lwFacturasWSST from _consultasWSSAT through ListViewWSSAT. It touches a control,
        /// so it runs on the UI thread, from RunWorkerCompleted and the click handlers, and never
        /// from DoWork.
        /// </summary>
        public void readProvedoresViewAsync()
        {
            IListViewWSSAT listViewReader = new ListViewWSSAT();
            listViewReader.read(lwFacturasWSST, _consultasWSSAT, 1);
        }
        /// <summary>
        /// Sets the page selector and the range label from the total row count. Pages are a ceiling
        /// division: 250 rows at NReg_SAT 100 gives 250 / 100 = 2, remainder 50 &gt; 0, so 3 pages.
        /// Any exception, such as NPag_SAT lying above the new Maximum when Value is set, is only
        /// logged.
        /// </summary>
        public void SetearNumericUpDown_Proveedores()
        {
            int paginas = 0;
            try
            {
                int totalregistros = _consultaService.count(_paremetros);
                int registros = totalregistros;
                int registrosPorPagina = NReg_SAT;
                //divido
                paginas = registros / registrosPorPagina;
                //modulo
                if ((registros % registrosPorPagina) > 0)
                { paginas = paginas + 1; }

                // With no rows the selector is still given one page, so Maximum and Value stay at
                // least 1, the designer's Minimum.
                if (paginas <= 0) { NumericUpDown2SAT.Maximum = 1; NumericUpDown2SAT.Value = 1; paginas = 1; }
                else
                {
                    NumericUpDown2SAT.Maximum = paginas; NumericUpDown2SAT.Value = NPag_SAT;
                }
                // The label shows the row range of the current page against the total. For page 2
                // of 250 rows it reads "100 - 200 de 250".
                int totaldepaginasString = 0, totalregistrosString = 0;
                totaldepaginasString = totaldepaginasString + (NReg_SAT * (NPag_SAT - 1));
                totalregistrosString = totalregistrosString + (NReg_SAT * NPag_SAT);
                LabelPaginas_Todos.Text = totaldepaginasString.ToString() + " - " + totalregistrosString.ToString() + " de " + totalregistros.ToString();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en el enpaginado " + ex.Message);
            }
        }
        #endregion
        #region buscar con e.firma
        /// <summary>
        /// Stops the silent refresh while a new request is created and restarts it afterwards.
        /// solicituFielAsync catches its own exceptions, so the timer restarts after a failure too.
        /// </summary>
        private async void ButtonFacturasDesdeSAT_Click(object sender, EventArgs e)
        {
            timerWSSAT.Stop();
            await solicituFielAsync();

            timerWSSAT.Start();
        }
        /// <summary>
        /// Blocking variant of solicituFielAsync. It shows the dialog with ShowDialog, hides this
        /// form during the search, and stores RFCReceptor from the single receptor instead of the
        /// joined list.
        /// </summary>
        private void solicituFiel()
        {
            FormDialogWSSATNuevo formDialogo = new FormDialogWSSATNuevo(connection, _TOKEN);
            string UUID = "";

            try
            {
                // The licence gate applies only when IsDesarrollo differs from
                // ExtraUtileria.IS_CLAVE. For a plan where isLFIEL is true and no FIEL requests
                // are available, it shows the allowed count and returns before the dialog opens.
                if (configuracion.Extras.IsDesarrollo != ExtraUtileria.IS_CLAVE)
                {
                    if (_contratacionLoginService.isLFIEL(_TOKEN, configuracion.Extras.TipoLicenciamiento))
                    {
                        int numeroDisponibles = _contratacionLoginService.getDisponibles(TipoConsumible.Fiel, _TOKEN, configuracion.Extras.TipoLicenciamiento);
                        int numeroConsumible = _contratacionLoginService.getConsumibles(TipoConsumible.Fiel, _TOKEN, configuracion.Extras.TipoLicenciamiento);
                        if (numeroDisponibles == 0)
                        {
                            FormNotificacionConsultaError.confirmacionForm(
                                "Estimado usuario para el plan Demo únicamente " + string.Format("se pueden generar {0} consultas con la e.firma (FIEL)", numeroConsumible));
                            return;
                        }
                    }
                }
                if (formDialogo.ShowDialog() == DialogResult.OK)
                {
                    _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
                    _doWorkerFormInfoCarga.startThread();
                    _doWorkerFormInfoCarga.Mensaje = "Iniciando la búsqueda";
                    this.Visible = false;

                    ParametrosBusquedaWSSAT parametrosBusqueda = formDialogo.getParametrosWSSAT();
                    // The culture is set on the current thread so that Convert.ToDateTime below
                    // parses the date strings from the parameters as es-MX; the setting stays on
                    // that thread after the method returns.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("es-MX");
                    _impl = new ConsultaSATImpl(configuracion);
                    _impl.consultaAutenticaciónAndSolicitudAndVerificarImpl(parametrosBusqueda);
                    // The request UUID returned by the web service; it becomes the key of the
                    // stored row and is shown in the confirmation.
                    UUID = _impl.getSolicitudService().getSolicitud();


                    ConsultaWSSATModel consultaModel = null;
                    consultaModel = new ConsultaWSSATModel();
                    consultaModel.UUID = UUID;
                    consultaModel.RFCSolicitante = _impl.getParametrosSAT().RFCSolicitane.getValor();
                    consultaModel.FechaInicio = Convert.ToDateTime(_impl.getParametrosSAT().FechaInicial);
                    consultaModel.FechaFinal = Convert.ToDateTime(_impl.getParametrosSAT().FechaFinal);
                    consultaModel.TipoSolicitud = _impl.getParametrosSAT().TipoSolicitud.ToString();
                    consultaModel.Tipo = parametrosBusqueda.Tipo;
                    consultaModel.RFCEmisor = _impl.getParametrosSAT().RFCEmisor != null ? _impl.getParametrosSAT().RFCEmisor.getValor() : "";
                    consultaModel.RFCReceptor = _impl.getParametrosSAT().RFCReceptor != null ? _impl.getParametrosSAT().RFCReceptor.getValor() : "";
                    consultaModel.Estatus = _impl.getVerificarService().getEstadoSolicitud();
                    consultaModel.Descripcion = _impl.getVerificarService().getCodigoEstadoSolicitud();
                    consultaModel.PathPfxFull = parametrosBusqueda.FirmaModel.PathPxfFull;
                    consultaModel.Password = parametrosBusqueda.FirmaModel.Password;
                    consultaModel.RFCReceptores = _impl.getParametrosSAT().RFCReceptores;

                    _consultaService = new ConsultasWSSATService(connection, configuracion);
                    _consultaService.add(consultaModel);
                    _doWorkerFormInfoCarga.stopThread();
                    _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                    this.Visible = true;
                    FormNotificacionConsulta.confirmacionForm("La consulta " + UUID + " " + Environment.NewLine + "se agregó correctamente");
                    LoadTabla();
                }
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                this.Visible = true;
                Common.Loggin.LoggerService.LogError("Error en solicitar la consulta del WS -SAT: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates a new download request. It checks the licence, shows FormDialogWSSATNuevo, sends
        /// authentication, request and verification through ConsultaSATImpl, builds a
        /// ConsultaWSSATModel from the sent parameters and the verification result, saves it and
        /// reloads the list. Every failure ends in the catch, which closes the progress window if
        /// one exists and shows the message.
        /// </summary>
        private async Task solicituFielAsync()
        {
            FormDialogWSSATNuevo formDialogo = new FormDialogWSSATNuevo(connection, _TOKEN);
            string UUID = "";
            try
            {
                // The download limit of the licence is checked before the dialog opens; a reached
                // limit shows its notice and no request is made.
                if (BloquearFIEL.bloquear(this, _TOKEN, _contratacionLoginService))
                {
                    return;
                }
                // The dialog is passed to transparentBg; its result is read afterwards from
                // formDialogo.DialogResult and not from a ShowDialog return value.
                new transparentBg(this, formDialogo);
                if (configuracion.Extras.IsDesarrollo != ExtraUtileria.IS_CLAVE)
                {
                    if (_contratacionLoginService.isLFIEL(_TOKEN, configuracion.Extras.TipoLicenciamiento))
                    {
                        int numeroDisponibles = _contratacionLoginService.getDisponibles(TipoConsumible.Fiel, _TOKEN, configuracion.Extras.TipoLicenciamiento);
                        int numeroConsumible = _contratacionLoginService.getConsumibles(TipoConsumible.Fiel, _TOKEN, configuracion.Extras.TipoLicenciamiento);
                        if (numeroDisponibles == 0)
                        {
                            FormNotificacionConsultaError.confirmacionForm(
                                "Estimado usuario para el plan Demo únicamente " + string.Format("se pueden generar {0} consultas con la e.firma (FIEL)", numeroConsumible));
                            return;
                        }
                    }
                }
                // Any result other than OK leaves the method without calling the web service or
                // saving anything.
                if (formDialogo.DialogResult == DialogResult.OK)
                {
                    // The progress window is opened only after the dialog, which is why the catch
                    // below checks it for null.
                    _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
                    _doWorkerFormInfoCarga.startThread();
                    _doWorkerFormInfoCarga.Mensaje = "Iniciando la búsqueda";
                    Common.Loggin.LoggerService.LogInfo("Iniciando la consulta: ", Common.src.Enum.TipoLog.LOG_INFO);

                    ParametrosBusquedaWSSAT parametrosBusqueda = formDialogo.getParametrosWSSAT();
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("es-MX");
                    _impl = new ConsultaSATImpl(configuracion);
                    // A single awaited call runs authentication, request and verification.
                    // Afterwards getSolicitudService, getVerificarService and getParametrosSAT
                    // hold the results read below.
                    await _impl.consultaAutenticaciónAndSolicitudAndVerificarImplAsync(parametrosBusqueda);
                    ISolicitudService obtenerSolicitud = _impl.getSolicitudService();
                    // Without a solicitud service there is no UUID to key the row, so an exception
                    // is raised and reported by the catch; nothing is saved.
                    if(obtenerSolicitud != null)
                    {
                        UUID = _impl.getSolicitudService().getSolicitud();
                        Common.Loggin.LoggerService.LogInfo("Obteniendo el uuid de consulta: " + UUID, Common.src.Enum.TipoLog.LOG_INFO);
                    }
                    else
                    {
                        throw new Exception("Hubo un error por favor intenta de nuevo, ID de la consulta no encontrado");
                    }


                    // The receptor RFCs are joined with " | " after each one: ["AAA", "BBB"]
                    // becomes "AAA | BBB | ", which is stored in RFCReceptor; the list itself goes
                    // to RFCReceptores.
                    string rfcs = string.Empty;
                    List<string> receptores = _impl.getParametrosSAT()?.RFCReceptores;

                    ConsultaWSSATModel consultaModel = new ConsultaWSSATModel();
                    consultaModel.UUID = UUID;
                    consultaModel.RFCSolicitante = _impl.getParametrosSAT()?.RFCSolicitane?.getValor();
                    consultaModel.FechaInicio = Convert.ToDateTime(_impl.getParametrosSAT().FechaInicial);
                    consultaModel.FechaFinal = Convert.ToDateTime(_impl.getParametrosSAT().FechaFinal);
                    consultaModel.TipoSolicitud = _impl.getParametrosSAT().TipoSolicitud.ToString();
                    consultaModel.Tipo = parametrosBusqueda.Tipo;
                    consultaModel.RFCEmisor = _impl.getParametrosSAT().RFCEmisor != null ? _impl.getParametrosSAT().RFCEmisor.getValor() : "";
                    consultaModel.Estatus = _impl.getVerificarService().getEstadoSolicitud();
                    consultaModel.Descripcion = _impl.getVerificarService().getCodigoEstadoSolicitud();
                    consultaModel.PathPfxFull = parametrosBusqueda.FirmaModel.PathPxfFull;
                    consultaModel.Password = parametrosBusqueda.FirmaModel.Password;
                    consultaModel.RFCReceptores = _impl.getParametrosSAT()?.RFCReceptores;
                    consultaModel.TipoConsulta = TipoCredencial.FIEL.ToString();
                    foreach (string rfc in receptores)
                    {
                        rfcs += rfc + " | ";
                    }
                    consultaModel.RFCReceptor = rfcs;

                    // A status of "5" is written to the error log with its description, but the
                    // row is still saved below.
                    if (consultaModel.Estatus == "5")
                    {
                        Common.Loggin.LoggerService.LogError("WS-SAT: " + consultaModel.Estatus + " - " + consultaModel.Descripcion, Common.src.Enum.TipoLog.LOG_INFO);
                    }

                    consultaModel.Complemento = _impl.getParametrosSAT()?.Complemento;
                    consultaModel.RfcACuentaTerceros = _impl.getParametrosSAT()?.RfcACuentaTerceros;
                    consultaModel.TipoComprobante = _impl.getParametrosSAT()?.TipoComprobante;
                    consultaModel.EstadoComprobante = _impl.getParametrosSAT()?.EstadoComprobante;
                    consultaModel.UUIDBusqueda = _impl.getParametrosSAT()?.UUID;

                    // int.Parse of the CFDI count throws on a non-numeric value. That goes to the
                    // catch before addAsync, so the request is not stored.
                    consultaModel.TotalCFDIS = int.Parse(_impl.getVerificarService().getNumeroCFDI());

                    _consultaService = new ConsultasWSSATService(connection, configuracion);
                    await _consultaService.addAsync(consultaModel);
                    Common.Loggin.LoggerService.LogInfo("Agregando la consulta a la BD", Common.src.Enum.TipoLog.LOG_INFO);
                    _doWorkerFormInfoCarga.stopThread();
                    _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                    FormNotificacionConsulta.confirmacionForm("La consulta " + UUID + " " + Environment.NewLine + "se agregó correctamente");
                    // Reloads the page so the new row appears; if a load is already running, this
                    // call is skipped.
                    LoadTabla();
                }
            }
            catch (Exception ex)
            {
                // A failure before the search started (licence checks) has no progress window.
                if (_doWorkerFormInfoCarga != null)
                {
                    _doWorkerFormInfoCarga.stopThread();
                    _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                }
                Common.Loggin.LoggerService.LogError("Error en solicitar la consulta del WS -SAT: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm("Error: " + ex.Message);
            }
        }

        #endregion

        #region métodos de buscar, eliminar y actualizar estatus (status)
        /// <summary>
        /// This and the three methods after it each pass a fixed web address to Process.Start for
        /// the icon buttons in panel55. A failure is shown in a MessageBox and not logged.
        /// </summary>
        private void processStartFacebookCS()
        {
            try
            {
                Process.Start("https://www.facebook.com/ExampleVendor/");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        private void proccessStartHomeCS()
        {
            try
            {
                Process.Start("https://vendor.example/");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        private void proccessStartYoutubeCS()
        {
            try
            {
                Process.Start("https://www.youtube.com/watch?v=EXAMPLE_VIDEO");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        private void proccessStartSoporteCS()
        {
            try
            {
                Process.Start("http://ayuda.vendor.example/support/tickets/new");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }
        private void button43_Click(object sender, EventArgs e)
        {
            processStartFacebookCS();
        }

        private void button42_Click(object sender, EventArgs e)
        {
            proccessStartYoutubeCS();
        }

        private void button44_Click(object sender, EventArgs e)
        {
            proccessStartHomeCS();
        }

        private void button45_Click(object sender, EventArgs e)
        {
            proccessStartSoporteCS();
        }
        /// <summary>
        /// Opens the most recent log file so the user can read it.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(logDir); // logDir = carpeta Logs
                // Files are ordered by creation time and Last takes the newest; of two logs, the
                // one created later is opened. With no .txt file, Last throws
                // InvalidOperationException, which the catch reports as a missing file.
                var files = di.GetFiles("*.txt", SearchOption.AllDirectories).OrderBy(file => file.CreationTime)
                    .Select(file => new
                    {
                        FullName = file.FullName,
                        Fecha = file.CreationTime
                    }).Last();

                if (File.Exists(files.FullName))
                {
                    Process.Start(files.FullName);
                }

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Archivo no encontrado o cambio de ruta | " + ex.Message);
                FormNotificacionConsultaError.confirmacionForm("Archivo no encontrado | " + ex.Message);
            }
        }

        #endregion
        /// <summary>
        /// Stops the silent refresh while the selected request is verified, then restarts the
        /// timer; actualizarUnaConsultaAsync catches its own exceptions, so the restart always
        /// runs.
        /// </summary>
        private async void btnActualizar_Click(object sender, EventArgs e)
        {
            timerWSSAT.Stop();
            await actualizarUnaConsultaAsync();
            timerWSSAT.Start();
        }
        /// <summary>
        /// Blocking status refresh of one request. It loads the e.firma and the stored row,
        /// rebuilds the search parameters, verifies the UUID with a new ConsultaSATImpl and writes
        /// the returned status, description and CFDI count back with update. The return value is
        /// the result of that update.
        /// </summary>
        private bool statusConsulta(string uuid, string rfcSolicitante, string mensaje = "")
        {
            bool isActualizado = false;
            EmpresaFIELModel firmaModel = _firmaService.get(rfcSolicitante);
            ConsultaWSSATModel consultaWSSAT = _consultaService.get(uuid);
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("es-MX");
            ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
            {
                RFC = consultaWSSAT.RFCSolicitante,
                FechaInicio = Convert.ToString(consultaWSSAT.FechaInicio),
                FechaFinal = Convert.ToString(consultaWSSAT.FechaFinal),
                Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT.Tipo : "1",
                FirmaModel = firmaModel,
                TipoSolicitud = consultaWSSAT.TipoSolicitud,
                Configuracion = configuracion,
                RFCReceptores = consultaWSSAT.RFCReceptores,

            };
            // A non-empty mensaje is shown in the progress window and followed by a 5-second
            // pause. The single refresh passes an empty one and skips the pause, while
            // actualizarTodasConsultas passes one per row, so each row there costs five extra
            // seconds.
            if (mensaje.Count() > 0)
            {
                _doWorkerFormInfoCarga.Mensaje = mensaje;
                Thread.Sleep(5000);
            }
            _doWorkerFormInfoCarga.Mensaje = "Actualizando la consulta: " + uuid;
            _impl = new ConsultaSATImpl(configuracion);
            _impl.consultaAutenticaciónAndVerificarImpl(parametrosBusqueda, uuid);
            ConsultaWSSATModel consultaModel = null;
            try
            {
                consultaModel = new ConsultaWSSATModel();
                // The shared result fields are written here so that the caller can build its
                // message from them after the method returns.
                _status = _impl.getVerificarService().getEstadoSolicitud();
                _uuidConsulta = uuid;
                _totalXml = Convert.ToInt32(_impl.getVerificarService().getNumeroCFDI());
                consultaModel.UUID = uuid;
                consultaModel.RFCSolicitante = _impl.getParametrosSAT().RFCSolicitane.getValor();
                consultaModel.FechaInicio = Convert.ToDateTime(_impl.getParametrosSAT().FechaInicial);
                consultaModel.FechaFinal = Convert.ToDateTime(_impl.getParametrosSAT().FechaFinal);
                consultaModel.TipoSolicitud = _impl.getParametrosSAT().TipoSolicitud.ToString();
                consultaModel.RFCEmisor = _impl.getParametrosSAT().RFCEmisor != null ? _impl.getParametrosSAT().RFCEmisor.getValor() : "";
                consultaModel.RFCReceptor = _impl.getParametrosSAT().RFCReceptor != null ? _impl.getParametrosSAT().RFCReceptor.getValor() : "";
                consultaModel.Estatus = _status;
                consultaModel.Descripcion = _impl.getVerificarService().getCodigoEstadoSolicitud();
                consultaModel.PathPfxFull = parametrosBusqueda.FirmaModel.PathPxfFull;
                consultaModel.Password = parametrosBusqueda.FirmaModel.Password;
                consultaModel.Tipo = consultaWSSAT.Tipo;
                consultaModel.RFCReceptores = _impl.getParametrosSAT().RFCReceptores;
                consultaModel.TotalCFDIS = _totalXml;
                consultaModel.RFCReceptores = _impl.getParametrosSAT().RFCReceptores;
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogInfo(mensaje, Common.src.Enum.TipoLog.LOG_INFO);
            }
            // The row is written by update with the model built above, and the method returns what
            // update reports.
            isActualizado = _consultaService.update(consultaModel);
            return isActualizado;
        }
        /// <summary>
        /// Awaitable status refresh of one request, used by the single and the bulk refresh. It
        /// builds the parameters from the stored row and the e.firma, verifies with a local
        /// ConsultaSATImpl, and writes the result inside the try with the blocking update.
        /// </summary>
        private async Task<bool> statusConsultaAsync(string uuid, string rfcSolicitante, string mensaje = "")
        {
            bool isActualizado = false;
            EmpresaFIELModel firmaModel = await _firmaService.getAsync(rfcSolicitante);
            ConsultaWSSATModel consultaWSSAT = await _consultaService.getAsync(uuid);
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("es-MX");
            ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
            {
                RFC = consultaWSSAT?.RFCSolicitante,
                FechaInicio = Convert.ToString(consultaWSSAT?.FechaInicio),
                FechaFinal = Convert.ToString(consultaWSSAT?.FechaFinal),
                Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT?.Tipo : "1",
                FirmaModel = firmaModel,
                TipoSolicitud = consultaWSSAT?.TipoSolicitud,
                Configuracion = configuracion,

            };
            // As in statusConsulta, a message adds a 5-second Thread.Sleep. In the bulk refresh
            // this call runs inside Task.Run, so the pause blocks a pool thread and not the UI.
            if (mensaje.Count() > 0)
            {
                _doWorkerFormInfoCarga.Mensaje = mensaje;
                Thread.Sleep(5000);
            }
            _doWorkerFormInfoCarga.Mensaje = "Actualizando la consulta: " + uuid;
            IConsultaSATImpl impl = new ConsultaSATImpl(configuracion);
            await impl.consultaAutenticaciónAndVerificarImplAsync(parametrosBusqueda, uuid);
            ConsultaWSSATModel consultaModel = null;
            try
            {
                consultaModel = new ConsultaWSSATModel();
                _status = impl.getVerificarService().getEstadoSolicitud();
                _uuidConsulta = uuid;
                _totalXml = Convert.ToInt32(impl.getVerificarService().getNumeroCFDI());
                consultaModel.UUID = uuid;
                consultaModel.RFCSolicitante = impl.getParametrosSAT().RFCSolicitane.getValor();
                consultaModel.FechaInicio = Convert.ToDateTime(impl.getParametrosSAT().FechaInicial);
                consultaModel.FechaFinal = Convert.ToDateTime(impl.getParametrosSAT().FechaFinal);
                consultaModel.TipoSolicitud = impl.getParametrosSAT().TipoSolicitud.ToString();
                consultaModel.RFCEmisor = impl.getParametrosSAT().RFCEmisor != null ? impl.getParametrosSAT().RFCEmisor.getValor() : "";
                consultaModel.RFCReceptor = impl.getParametrosSAT().RFCReceptor != null ? impl.getParametrosSAT().RFCReceptor.getValor() : "";
                consultaModel.Estatus = impl.getVerificarService().getEstadoSolicitud();
                consultaModel.Descripcion = impl.getVerificarService().getCodigoEstadoSolicitud();
                consultaModel.PathPfxFull = parametrosBusqueda.FirmaModel.PathPxfFull;
                consultaModel.Password = parametrosBusqueda.FirmaModel.Password;
                consultaModel.Tipo = consultaWSSAT.Tipo;
                consultaModel.TotalCFDIS = Convert.ToInt32(impl.getVerificarService().getNumeroCFDI());
                consultaModel.FechaProcesado = consultaWSSAT.FechaProcesado;
                consultaModel.RFCReceptores = impl.getParametrosSAT().RFCReceptores;

                // The row is written when the model has a UUID or a status other than "0",
                // provided the status is not null.
                if (consultaModel.UUID != null || consultaModel.Estatus != "0")
                {
                    if (consultaModel.Estatus != null)
                    {
                        _consultaService.update(consultaModel);
                    }
                }

                // A second write happens when the verification reports zero CFDIs with status "3".
                if(consultaModel.TotalCFDIS == 0 && consultaModel.Estatus == "3")
                {
                    if (consultaModel.Estatus != null)
                    {
                        _consultaService.update(consultaModel);
                    }
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogInfo(mensaje, Common.src.Enum.TipoLog.LOG_INFO);
            }

            // The returned flag is true only when this awaited update runs and succeeds. Writes
            // made in the try block above leave it false, and the caller then takes its branch
            // that reloads the table without a message.
            if (_status != "3" && _status == "" && consultaModel.UUID == null)
            {
                isActualizado = await _consultaService.updateAsync(consultaModel);
            }
            return isActualizado;
        }

        /// <summary>
        /// Status refresh used by the timer. It opens no progress window and does not change
        /// visibility. When the e.firma or the stored row is missing, it skips verification and
        /// returns false with whatever _status held before.
        /// </summary>
        private async Task<Tuple<bool,string>> statusConsultaSinWorkedAsync(string uuid, string rfcSolicitante, string mensaje = "")
        {
            bool isActualizado = false;
            EmpresaFIELModel firmaModel = await _firmaService.getAsync(rfcSolicitante);
            ConsultaWSSATModel consultaWSSAT = await _consultaService.getAsync(uuid);

            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("es-MX");
            if (firmaModel != null && consultaWSSAT != null)
            {
                ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
                {
                    RFC = consultaWSSAT?.RFCSolicitante,
                    FechaInicio = Convert.ToString(consultaWSSAT?.FechaInicio),
                    FechaFinal = Convert.ToString(consultaWSSAT?.FechaFinal),
                    Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT?.Tipo : "1",
                    FirmaModel = firmaModel,
                    TipoSolicitud = consultaWSSAT?.TipoSolicitud,
                    Configuracion = configuracion,
                    RFCReceptores = consultaWSSAT.RFCReceptores

                };
                // With a message the call still pauses 5 seconds, but nothing is displayed. The
                // timer path always passes a message, so each refreshed row takes at least five
                // seconds.
                if (mensaje.Count() > 0)
                {
                    Thread.Sleep(5000);
                }

                IConsultaSATImpl impl = new ConsultaSATImpl(configuracion);
                await impl.consultaAutenticaciónAndVerificarImplAsync(parametrosBusqueda, uuid);
                ConsultaWSSATModel consultaModel = null;
                try
                {
                    consultaModel = new ConsultaWSSATModel();
                    _status = impl.getVerificarService().getEstadoSolicitud();
                    _uuidConsulta = uuid;
                    _totalXml = Convert.ToInt32(impl.getVerificarService().getNumeroCFDI());

                    consultaModel.UUID = uuid;
                    consultaModel.RFCSolicitante = impl.getParametrosSAT().RFCSolicitane.getValor();
                    consultaModel.FechaInicio = Convert.ToDateTime(impl.getParametrosSAT().FechaInicial);
                    consultaModel.FechaFinal = Convert.ToDateTime(impl.getParametrosSAT().FechaFinal);
                    consultaModel.TipoSolicitud = impl.getParametrosSAT().TipoSolicitud.ToString();
                    consultaModel.RFCEmisor = impl.getParametrosSAT().RFCEmisor != null ? impl.getParametrosSAT().RFCEmisor.getValor() : "";
                    consultaModel.RFCReceptor = impl.getParametrosSAT().RFCReceptor != null ? impl.getParametrosSAT().RFCReceptor.getValor() : "";
                    consultaModel.Estatus = impl.getVerificarService().getEstadoSolicitud();
                    consultaModel.Descripcion = impl.getVerificarService().getCodigoEstadoSolicitud();
                    consultaModel.PathPfxFull = parametrosBusqueda.FirmaModel.PathPxfFull;
                    consultaModel.Password = parametrosBusqueda.FirmaModel.Password;
                    consultaModel.Tipo = consultaWSSAT.Tipo;
                    consultaModel.TotalCFDIS = Convert.ToInt32(impl.getVerificarService().getNumeroCFDI());
                    consultaModel.FechaProcesado = consultaWSSAT.FechaProcesado;
                    consultaModel.RFCReceptores = impl.getParametrosSAT().RFCReceptores;
                }
                catch (Exception e)
                {
                    Common.Loggin.LoggerService.LogInfo(mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                }
                // Same write condition as in statusConsultaAsync, but the update is awaited and
                // its result is the first item of the returned tuple.
                if (consultaModel.UUID != null || consultaModel.Estatus != "0")
                {
                    if (consultaModel.Estatus != null)
                    {
                        isActualizado = await _consultaService.updateAsync(consultaModel);
                    }

                }
            }
            // The second item is the status from this verification, or the previous one when
            // verification was skipped.
            return new Tuple<bool, string>(isActualizado,_status);
        }

        /// <summary>
        /// Blocking status refresh that manages its own progress window and hides this form while
        /// it runs. It takes the description from getCodigoEstatus().getDescripcion() instead of
        /// getCodigoEstadoSolicitud. Any exception closes the window, shows the form again and
        /// reports the error.
        /// </summary>
        private bool statusConsultaWorker(string uuid, string rfcSolicitante, string mensaje = "")
        {
            bool isActualizado = false;
            try
            {
                EmpresaFIELModel firmaModel = _firmaService.get(rfcSolicitante);
                ConsultaWSSATModel consultaWSSAT = _consultaService.get(uuid);
                _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
                _doWorkerFormInfoCarga.startThread();
                this.Visible = false;
                ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
                {
                    RFC = consultaWSSAT.RFCSolicitante,
                    FechaInicio = Convert.ToString(consultaWSSAT.FechaInicio),
                    FechaFinal = Convert.ToString(consultaWSSAT.FechaFinal),
                    Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT.Tipo : "1",
                    FirmaModel = firmaModel,
                    TipoSolicitud = consultaWSSAT.TipoSolicitud,
                    Configuracion = configuracion,
                    RFCReceptores = consultaWSSAT.RFCReceptores
                };
                if (mensaje.Count() > 0)
                {
                    _doWorkerFormInfoCarga.Mensaje = mensaje;
                    Thread.Sleep(5000);
                }
                _doWorkerFormInfoCarga.Mensaje = "Actualizando la consulta: " + uuid;
                _impl = new ConsultaSATImpl(configuracion);
                _impl.consultaAutenticaciónAndVerificarImpl(parametrosBusqueda, uuid);
                ConsultaWSSATModel consultaModel = null;
                try
                {
                    consultaModel = new ConsultaWSSATModel();
                    _status = _impl.getVerificarService().getEstadoSolicitud();
                    _uuidConsulta = uuid;
                    _totalXml = Convert.ToInt32(_impl.getVerificarService().getNumeroCFDI());
                    consultaModel.UUID = uuid;
                    consultaModel.RFCSolicitante = _impl.getParametrosSAT().RFCSolicitane.getValor();
                    consultaModel.FechaInicio = Convert.ToDateTime(_impl.getParametrosSAT().FechaInicial);
                    consultaModel.FechaFinal = Convert.ToDateTime(_impl.getParametrosSAT().FechaFinal);
                    consultaModel.TipoSolicitud = _impl.getParametrosSAT().TipoSolicitud.ToString();
                    consultaModel.RFCEmisor = _impl.getParametrosSAT().RFCEmisor != null ? _impl.getParametrosSAT().RFCEmisor.getValor() : "";
                    consultaModel.RFCReceptor = _impl.getParametrosSAT().RFCReceptor != null ? _impl.getParametrosSAT().RFCReceptor.getValor() : "";
                    consultaModel.Estatus = _status;
                    consultaModel.Descripcion = _impl.getVerificarService().getCodigoEstatus().getDescripcion();
                    consultaModel.PathPfxFull = parametrosBusqueda.FirmaModel.PathPxfFull;
                    consultaModel.Password = parametrosBusqueda.FirmaModel.Password;
                    consultaModel.Tipo = consultaWSSAT.Tipo;
                    consultaModel.TotalCFDIS = _totalXml;
                    consultaModel.RFCReceptores = _impl.getParametrosSAT().RFCReceptores;
                }
                catch (Exception e)
                {
                    Common.Loggin.LoggerService.LogInfo(mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                }
                isActualizado = _consultaService.update(consultaModel);

                _doWorkerFormInfoCarga.stopThread();
                _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                this.Visible = true;
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                this.Visible = true;
                FormNotificacionConsultaError.confirmacionForm("Error al actualizar: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error al actualizar: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return isActualizado;
        }

        #region PROCESAR
        /// <summary>
        /// Reacts to the selected request. It shows its status, colours the status label and the
        /// Procesar border by that status, and enables Procesar, the ZIP menu, Actualizar and
        /// Eliminar to match. With nothing selected, every action button is disabled and the label
        /// is cleared.
        /// </summary>
        private void ListViewFacturasSAT_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lwFacturasWSST.SelectedItems.Count > 0)
            {
                string status = "";
                // Subitems are read at the index of each designer column through Columns.IndexOf,
                // so the order in which ListViewWSSAT writes subitems must match the column order.
                status = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColEstatus10WSST)].Text;
                var uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
                var rfc = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColRFCSolicitante4WSST)].Text;
                ConsultaWSSATModel consulta = _consultaService.get(uuid);
                // Each request keeps its ZIP content in a folder named after its UUID under
                // configuracion.Storage.PathZIPWSSAT; loadZIPAsync creates that same path.
                var pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, uuid);
                // A finished request without its ZIP folder gets a hint appended to the label. If
                // the folder exists, the stored row is set to "7" and saved, while the label keeps
                // showing "Terminada" until the next reload.
                if(status == "Terminada")
                {
                    if(!Directory.Exists(pathZIP))
                    {
                        status += " (da clic en el botón Procesar consulta para descargar los CFDIs)";
                        zIPToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        consulta.Estatus = "7";
                        _consultaService.update(consulta);
                    }
                }
                btnEliminar.Enabled = true;
                label3.Text = status;

                // The status comparisons match display text exactly, including the appended hint,
                // so a change to that hint text has to be repeated here and in the Procesar check
                // below.
                if (status == "Terminada" || status == "Terminada (da clic en el botón Procesar consulta para descargar los CFDIs)")
                {
                    label3.ForeColor = Color.FromArgb(44, 204, 108);
                    //el color que utilizaré para sig. botón "Procesar consulta"
                    btnProcesar.FlatAppearance.BorderColor = Color.Green;
                    btnProcesar.FlatAppearance.BorderSize = 2;
                }
                else if (status == "En Proceso" || status == "En Espera")
                {
                    label3.ForeColor = Color.FromArgb(64, 64, 64);
                    //el color default que utilizaré para sig. botón "Procesar consulta"
                    btnProcesar.BackColor = SystemColors.Control;
                    btnProcesar.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
                    btnProcesar.FlatAppearance.BorderSize = 1;
                }
                else if (status == "Procesada")
                {
                    label3.ForeColor = Color.FromArgb(135, 206, 250);
                    //el color que utilizaré para sig. botón "Procesar consulta"
                    btnProcesar.FlatAppearance.BorderColor = Color.Green;
                    btnProcesar.FlatAppearance.BorderSize = 2;
                }
                else
                {
                    label3.ForeColor = Color.FromArgb(227, 75, 59);
                    //el color default que utilizaré para sig. botón "Procesar consulta"
                    btnProcesar.BackColor = SystemColors.Control;
                    btnProcesar.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
                    btnProcesar.FlatAppearance.BorderSize = 1;
                }


                // Procesar is enabled only for finished or processed requests that are not already
                // in UUIDProcesandos; a request being processed keeps the button disabled and
                // grey.
                if ((status == "Terminada" || status == "Procesada") || status == "Terminada (da clic en el botón Procesar consulta para descargar los CFDIs)")
                {
                    if (!UUIDProcesandos.Contains(uuid))
                    {
                        btnProcesar.Enabled = true;
                        zIPToolStripMenuItem.Enabled = true;
                        btnActualizar.Enabled = false;
                    }
                    else
                    {
                        btnProcesar.Enabled = false;
                        btnProcesar.BackColor = SystemColors.Control;
                        btnProcesar.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
                    }
                }
                else
                {
                    btnProcesar.Enabled = false;
                    zIPToolStripMenuItem.Enabled = false;
                }
                btnActualizar.Enabled = true;
            }
            else
            {
                btnActualizar.Enabled = false;
                btnEliminar.Enabled = false;
                btnProcesar.Enabled = false;
                btnProcesar.BackColor = SystemColors.Control;
                btnProcesar.FlatAppearance.BorderColor = Color.FromArgb(64, 64, 64);
                label3.Text = "";
            }
        }


        /// <summary>
        /// Deletes the selected request after a yes/no confirmation, with the progress window shown
        /// around deleteAsync. The success notice is shown and logged only when the service reports
        /// the deletion.
        /// </summary>
        private async void btnEliminar_Click(object sender, EventArgs e)
        {
            _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            try
            {
                if (lwFacturasWSST.SelectedItems.Count > 0)
                {
                    string uuid = "";
                    uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
                    DialogResult dialogResult = MessageBox.Show("Está seguro que desea eliminar la consulta " + uuid + "?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        _doWorkerFormInfoCarga.startThread();
                        bool isDelete = await _consultaService.deleteAsync(uuid);
                        _doWorkerFormInfoCarga.stopThread();
                        if (isDelete)
                        {
                            var mensaje = "Consulta " + uuid + " eliminada correctamente";
                            FormNotificacionConsulta.confirmacionForm(mensaje);
                            Common.Loggin.LoggerService.LogInfo(mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                        }
                    }

                    // The page is reloaded after either answer, so the list always reflects the
                    // stored rows when the handler ends.
                    if(!bwWSSAT.IsBusy)
                    {
                        bwWSSAT.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }
        /// <summary>
        /// Returns the same list instance held in UUIDProcesandos, so changes made through it are
        /// seen by this form.
        /// </summary>
        public IList<string> getListaUUIDsProcesando()
        {
            return UUIDProcesandos;
        }

        /// <summary>
        /// Processes the selected request. A row must be selected, because SelectedItems[0] is read
        /// at once; the button is enabled only by the selection handler. The total is parsed from
        /// the Total Comprobantes column, and a non-numeric value throws before anything starts.
        /// </summary>
        private async void btnProcesar_Click(object sender, EventArgs e)
        {
            var uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
            var totalEncontrado = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColTotalComprobantes14WSST)].Text;
            int total = Convert.ToInt32(totalEncontrado);

            // Both settings are compared as the string "true". With either one on and more than
            // 250 CFDIs, the current values are saved in fields and
            // ConfirmacionVerificarEstatusForm is shown with the configuration, before processing
            // starts.
            if(configuracion.Settings.SAT.IsEstatus == "true" || configuracion.Settings.SAT.IsRevalidarEstatus == "true")
            {
                if(total >250)
                {
                    _IsEstatusPredefinido = configuracion.Settings.SAT.IsEstatus;
                    _IsRevalidarEstatusPredefinido = configuracion.Settings.SAT.IsRevalidarEstatus;
                    _isVerificarEstusInstantaneo = true;
                    ConfirmacionVerificarEstatusForm confirmacionVerificar = new ConfirmacionVerificarEstatusForm(configuracion, this, total);
                    new transparentBg(this, confirmacionVerificar);
                }
            }
            // The UUID is added before processing so that the selection handler keeps Procesar
            // disabled for it while the run is in progress.
            UUIDProcesandos.Add(uuid);
            await procesarAsync();
            // After processing, the page is read again and redrawn so the new status appears.
            await findAllWSSAT();
            readProvedoresViewAsync();
            // Puts back the two settings saved before the confirmation form and persists them, so
            // any change made for this run does not stay in the saved configuration.
            if(_isVerificarEstusInstantaneo)
            {
                IConfiguracionService configuracionService = new ConfiguracionService();
                configuracion.Settings.SAT.IsEstatus = _IsEstatusPredefinido;
                configuracion.Settings.SAT.IsRevalidarEstatus = _IsRevalidarEstatusPredefinido;

                configuracionService.save(configuracion);
            }
        }

        /// <summary>
        /// Blocking processing of the selected request. It unpacks the ZIP with DescomprimirImplSAT
        /// and processes the XML paths with ProcesarImplSAT, exporting when Monitor.IsExportacion
        /// is "true". It then asks the user, through FornNotificacionConsultaFIELVerListado, and
        /// closes the form with DialogResult.OK if they confirm.
        /// </summary>
        private void procesar()
        {
            try
            {
                string uuid = "";
                string rfc = "";
                int total = 0;
                if (lwFacturasWSST.Items.Count > 0)
                {
                    uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
                    rfc = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColRFCSolicitante4WSST)].Text;
                    EmpresaFIELModel firmaModel = _firmaService.get(rfc);
                    ConsultaWSSATModel consultaWSSAT = _consultaService.get(uuid);

                    _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
                    _doWorkerFormInfoCarga.startThread();
                    this.Visible = false;
                    _doWorkerFormInfoCarga.Mensaje = "Iniciando la descarga de los comprobantes del WS -SAT: " + uuid;
                    ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
                    {
                        RFC = consultaWSSAT.RFCSolicitante,
                        FechaInicio = Convert.ToString(consultaWSSAT.FechaInicio),
                        FechaFinal = Convert.ToString(consultaWSSAT.FechaFinal),
                        Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT.Tipo : "1",
                        FirmaModel = firmaModel,
                        TipoSolicitud = consultaWSSAT.TipoSolicitud,
                        Configuracion = configuracion,
                        connection = connection,
                        RFCReceptores = consultaWSSAT.RFCReceptores
                    };
                    _doWorkerFormInfoCarga.stopThread();
                    IDescomprimirImpl descomprimirImpl = new DescomprimirImplSAT(parametrosBusqueda, uuid);
                    descomprimirImpl.descomprimir();
                    IProcesarImpl procesarImplSAT = new ProcesarImplSAT(rfc);
                    // The last argument tags the processed XML with the request UUID, and the
                    // exportation flag comes from the Monitor settings as the string "true".
                    procesarImplSAT.procesar(connection, descomprimirImpl.getListPathXML(), configuracion.Monitor.IsExportacion == "true", uuid);
                    total = descomprimirImpl.getListPathXML().Count();
                    UUIDConsulta = uuid;
                }
                this.Visible = true;
                var confirmacion = FornNotificacionConsultaFIELVerListado.confirmacionForm(string.Format("Se procesarón {0} comprobantes correctamente", total));
                if (confirmacion)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                this.Visible = true;
                FormNotificacionConsultaError.confirmacionForm("Error procesar la consulta | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error procesar la consult | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Awaitable processing of the selected request, limited to three runs at a time by
        /// _semaphore. It reads the selection, loads the e.firma and the stored row, and then
        /// either handles metadata or unpacks and processes XML files. It finally removes the UUID
        /// from UUIDProcesandos, sets the stored status to "7" and reports how many items were
        /// handled.
        /// </summary>
        private async Task procesarAsync()
        {
            // A free count of 0 means three runs already hold slots, so the user is told and
            // nothing starts; the slot itself is taken later, inside each branch.
            var numero = _semaphore.CurrentCount;
            if(numero == 0)
            {
                FormNotificacionConsultaError.confirmacionForm("Has alcanzado el límite de 3 consultas simultáneas, por favor inténtalo cuando haya terminado al menos una consulta");
                return;
            }
            try
            {
                string uuid = "";
                string rfc = "";
                int total = 0;
                if (lwFacturasWSST.Items.Count > 0)
                {
                    uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
                    rfc = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColRFCSolicitante4WSST)].Text;
                    List<Task> tasks = new List<Task>();
                    EmpresaFIELModel firmaModel = await _firmaService.getAsync(rfc);
                    ConsultaWSSATModel consultaWSSAT = await _consultaService.getAsync(uuid);
                    // Clearing the selection fires SelectedIndexChanged with no selection, which
                    // disables Procesar, Actualizar and Eliminar while this run continues.
                    lwFacturasWSST.SelectedItems.Clear();
                    _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
                    _doWorkerFormInfoCarga.startThread();
                    _doWorkerFormInfoCarga.Mensaje = "Iniciando la descarga de los comprobantes del WS -SAT: " + uuid;
                    ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
                    {
                        RFC = consultaWSSAT.RFCSolicitante,
                        FechaInicio = Convert.ToString(consultaWSSAT.FechaInicio),
                        FechaFinal = Convert.ToString(consultaWSSAT.FechaFinal),
                        Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT.Tipo : "2",
                        FirmaModel = firmaModel,
                        TipoSolicitud = consultaWSSAT.TipoSolicitud,
                        Configuracion = configuracion,
                        connection = connection,
                        RFCReceptores = consultaWSSAT.RFCReceptores

                    };
                    _doWorkerFormInfoCarga.stopThread();
                    // Metadata requests are unpacked with descomprimirMetadataFIELAsync, mapped to
                    // CFDI metadata and stored with procesarMetadataAsync. Every other type goes
                    // through the XML branch.
                    if(consultaWSSAT.TipoSolicitud == "Metadata")
                    {
                        // The metadata branch waits for its slot and works on the calling context,
                        // and it adds nothing to tasks.
                        await _semaphore.WaitAsync();
                        IDescomprimirFIELMetadata descomprimirImpl = new DescomprimirImplSAT(parametrosBusqueda);
                        await descomprimirImpl.descomprimirMetadataFIELAsync(uuid);
                        var listaMetadata = descomprimirImpl.getListaMetadata();
                        var listaCFDIMeta = listaMetadata.MapingIEnumerableToCFDIMeta();
                        IProcesarImplFIELSAT procesarImplSAT = new ProcesarImplSAT(rfc);
                        await procesarImplSAT.procesarMetadataAsync(connection, listaCFDIMeta, false, uuid, true, parametrosBusqueda);
                        total = listaMetadata.Count();
                        _semaphore.Release();
                    }
                    else
                    {
                        // The XML branch runs inside Task.Run and takes its slot there; total is
                        // captured by the lambda and set when processing ends.
                        tasks.Add(
                            Task.Run(async () =>
                            {
                                List<string> listaXMl = new List<string>();
                                await _semaphore.WaitAsync();
                                IDescomprimirImpl descomprimirImpl = new DescomprimirImplSAT(parametrosBusqueda);
                                await descomprimirImpl.descomprimirAsync(uuid);
                                // Distinct drops repeated paths before processing: a list of 5
                                // paths with 2 repeats sends 3. total is then set from the full
                                // list, so 5 is reported.
                                listaXMl = descomprimirImpl.getListPathXML()?.Distinct().ToList();
                                IProcesarImpl procesarImplSAT = new ProcesarImplSAT(rfc);
                                await procesarImplSAT.procesarAsync(connection, listaXMl, configuracion.Monitor.IsExportacion == "true", uuid);
                                total = descomprimirImpl.getListPathXML().Count();
                                _semaphore.Release();
                            })
                        );
                    }

                    // With the metadata branch, tasks is empty and WhenAll completes at once; with
                    // the XML branch, it waits for the single run to finish.
                    await Task.WhenAll(tasks.ToArray());
                    _isProcesado = true;
                    UUIDProcesandos.Remove(uuid);
                    UUIDConsulta = uuid;
                    //Validación de actualización a proceso terminado
                    var consultaSAT = _consultaService.get(uuid);
                    // The row loaded before processing is given status "7", which the code marks
                    // as Procesada, and written back with update.
                    consultaWSSAT.Estatus = "7"; //Procesada
                    _consultaService.update(consultaWSSAT);
                    FormNotificacionConsulta.confirmacionForm(string.Format("Se procesarón {0} comprobantes correctamente", total));

                }
            }
            catch (Exception ex)
            {
                _semaphore.Release();
                _doWorkerFormInfoCarga.stopThread();
                FormNotificacionConsultaError.confirmacionForm("Error procesar la consulta | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error procesar la consult | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Same processing steps for an explicit UUID and RFC. It uses no semaphore, leaves
        /// UUIDProcesandos and the stored status unchanged, and still requires lwFacturasWSST to
        /// have at least one item.
        /// </summary>
        private async Task procesarAsync(string uuid, string rfc)
        {
            try
            {
                int total = 0;
                if (lwFacturasWSST.Items.Count > 0)
                {
                    List<Task> tasks = new List<Task>();
                    EmpresaFIELModel firmaModel = await _firmaService.getAsync(rfc);
                    ConsultaWSSATModel consultaWSSAT = await _consultaService.getAsync(uuid);

                    _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
                    _doWorkerFormInfoCarga.startThread();
                    _doWorkerFormInfoCarga.Mensaje = "Iniciando la descarga de los comprobantes del WS -SAT: " + uuid;
                    ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
                    {
                        RFC = consultaWSSAT.RFCSolicitante,
                        FechaInicio = Convert.ToString(consultaWSSAT.FechaInicio),
                        FechaFinal = Convert.ToString(consultaWSSAT.FechaFinal),
                        Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT.Tipo : "2",
                        FirmaModel = firmaModel,
                        TipoSolicitud = consultaWSSAT.TipoSolicitud,
                        Configuracion = configuracion,
                        connection = connection,
                        RFCReceptores = consultaWSSAT.RFCReceptores

                    };
                    _doWorkerFormInfoCarga.stopThread();
                    if (consultaWSSAT.TipoSolicitud == "Metadata")
                    {
                        IDescomprimirFIELMetadata descomprimirImpl = new DescomprimirImplSAT(parametrosBusqueda);
                        await descomprimirImpl.descomprimirMetadataFIELAsync(uuid);
                        var listaMetadata = descomprimirImpl.getListaMetadata();
                        var listaCFDIMeta = listaMetadata.MapingIEnumerableToCFDIMeta();
                        IProcesarImplFIELSAT procesarImplSAT = new ProcesarImplSAT(rfc);
                        await procesarImplSAT.procesarMetadataAsync(connection, listaCFDIMeta, false, uuid, true, parametrosBusqueda);
                        total = listaMetadata.Count();
                    }
                    else
                    {
                        List<string> listaXMl = new List<string>();
                        IDescomprimirImpl descomprimirImpl = new DescomprimirImplSAT(parametrosBusqueda);
                        await descomprimirImpl.descomprimirAsync(uuid);
                        listaXMl = descomprimirImpl.getListPathXML()?.Distinct().ToList();
                        IProcesarImpl procesarImplSAT = new ProcesarImplSAT(rfc);
                        await procesarImplSAT.procesarAsync(connection, listaXMl, configuracion.Monitor.IsExportacion == "true", uuid);
                        total = descomprimirImpl.getListPathXML().Count();
                    }

                    _isProcesado = true;
                    UUIDConsulta = uuid;
                    FormNotificacionConsulta.confirmacionForm(string.Format("Se procesarón {0} comprobantes correctamente", total));

                }
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                FormNotificacionConsultaError.confirmacionForm("Error procesar la consulta | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error procesar la consult | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        #endregion
        /// <summary>
        /// Refreshes every pending request with the progress window while the timer is stopped;
        /// actualizarTodasConsultasAsync catches its own errors, so the timer always restarts.
        /// </summary>
        private async void button1_Click(object sender, EventArgs e)
        {
            timerWSSAT.Stop();
            await actualizarTodasConsultasAsync(false);
            timerWSSAT.Start();
        }

        /// <summary>
        /// Blocking refresh of the selected request through statusConsulta, hiding the form
        /// meanwhile. On success it reloads the page and shows the UUID with its parsed status;
        /// every path closes the progress window and makes the form visible again.
        /// </summary>
        public void actualizarUnaConsulta()
        {
            string uuid = "";
            string rfcSolicitante = "";
            _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            _doWorkerFormInfoCarga.startThread();
            this.Visible = false;
            try
            {
                if (lwFacturasWSST.SelectedItems.Count > 0)
                {
                    uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
                    rfcSolicitante = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColRFCSolicitante4WSST)].Text;
                    bool isActualizado = statusConsulta(uuid, rfcSolicitante, "");
                    if (isActualizado)
                    {
                        var mensaje = "Consulta: " + _uuidConsulta + " " + Environment.NewLine +
                            "Estatus: " + StatusWSSATParse.Parse(_status);
                        _doWorkerFormInfoCarga.stopThread();
                        _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                        this.Visible = true;
                        LoadTabla();
                        Common.Loggin.LoggerService.LogInfo(mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                        FormNotificacionConsulta.confirmacionForm(mensaje);
                    }
                    else
                    {
                        _doWorkerFormInfoCarga.stopThread();
                        _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                        this.Visible = true;
                    }
                }
                else
                {
                    _doWorkerFormInfoCarga.stopThread();
                    _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                    this.Visible = true;
                }
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                this.Visible = true;
                FormNotificacionConsultaError.confirmacionForm("Error al actualizar: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error al actualizar: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Awaitable refresh of the selected request through statusConsultaAsync. A true result
        /// shows the UUID and parsed status and reloads; a false one only reloads. The list view is
        /// redrawn at the end on every path.
        /// </summary>
        public async Task actualizarUnaConsultaAsync()
        {
            string uuid = "";
            string rfcSolicitante = "";
            CancellationTokenSource source = new CancellationTokenSource();
            _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            _doWorkerFormInfoCarga.startThread();
            try
            {
                if (lwFacturasWSST.SelectedItems.Count > 0)
                {
                    uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
                    rfcSolicitante = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColRFCSolicitante4WSST)].Text;
                    bool isActualizado = await statusConsultaAsync(uuid, rfcSolicitante, "");
                    if (isActualizado)
                    {
                        var mensaje = "Consulta: " + _uuidConsulta + " " + Environment.NewLine +
                            "Estatus: " + StatusWSSATParse.Parse(_status);
                        _doWorkerFormInfoCarga.stopThread();
                        _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                        LoadTabla();
                        Common.Loggin.LoggerService.LogInfo(mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                        FormNotificacionConsulta.confirmacionForm(mensaje);
                    }
                    else
                    {
                        _doWorkerFormInfoCarga.stopThread();
                        _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                        LoadTabla();
                    }
                }
                else
                {
                    _doWorkerFormInfoCarga.stopThread();
                    _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                }
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                FormNotificacionConsultaError.confirmacionForm("Error al actualizar: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error al actualizar: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            findAllWSSAT();
            readProvedoresViewAsync();
        }

        /// <summary>
        /// Downloads the ZIP of the selected request into its UUID folder and then opens that
        /// folder. It reads SelectedItems[0], so a row must be selected whenever the list has
        /// items.
        /// </summary>
        private async Task loadZIPAsync()
        {
            try
            {
                _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
                string pathZIP = "";
                if (lwFacturasWSST.Items.Count > 0)
                {
                    var uuid = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColUUID3WSST)].Text;
                    var rfc = lwFacturasWSST.SelectedItems[0].SubItems[lwFacturasWSST.Columns.IndexOf(ColRFCSolicitante4WSST)].Text;
                    pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, uuid);
                    // The folder is created before the download, so it exists even when
                    // descargarZIPAsync fails; the selection handler then treats the request as
                    // already having its ZIP.
                    if (!Directory.Exists(pathZIP))
                    {
                        Directory.CreateDirectory(pathZIP);
                    }

                    EmpresaFIELModel firmaModel = _firmaService.get(rfc);
                    ConsultaWSSATModel consultaWSSAT = _consultaService.get(uuid);

                    _doWorkerFormInfoCarga.startThread();
                    _doWorkerFormInfoCarga.Mensaje = "Iniciando la descarga de los comprobantes del WS -SAT: " + uuid;
                    ParametrosBusquedaWSSAT parametrosBusqueda = new ParametrosBusquedaWSSAT
                    {
                        RFC = consultaWSSAT.RFCSolicitante,
                        FechaInicio = Convert.ToString(consultaWSSAT.FechaInicio),
                        FechaFinal = Convert.ToString(consultaWSSAT.FechaFinal),
                        Tipo = consultaWSSAT.Tipo != null ? consultaWSSAT.Tipo : "1",
                        FirmaModel = firmaModel,
                        TipoSolicitud = consultaWSSAT.TipoSolicitud,
                        Configuracion = configuracion,
                        connection = connection,
                        RFCReceptores = consultaWSSAT.RFCReceptores

                    };
                    _doWorkerFormInfoCarga.stopThread();
                    IDescomprimirImpl descomprimirImpl = new DescomprimirImplSAT(parametrosBusqueda, uuid);
                    // The download target comes from the parameters and the UUID passed to
                    // DescomprimirImplSAT.
                    await descomprimirImpl.descargarZIPAsync();
                }

                // pathZIP is set only when the list had items; the folder path is then started as
                // a process so the user sees the downloaded files.
                if (pathZIP != "" && pathZIP != null)
                {
                    Process proceso = new Process();
                    proceso.StartInfo.FileName = pathZIP;
                    proceso.Start();
                }
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                Common.Loggin.LoggerService.LogError(ex.Message);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }
        /// <summary>
        /// Blocking refresh of every request returned by findAllWhereEstatus, hiding the form
        /// meanwhile. Each row goes through statusConsulta with a message, so four rows take 3
        /// seconds plus 4 × 5 seconds of pauses in addition to the web-service calls. With iniciar
        /// true, an empty result shows no notice.
        /// </summary>
        public void actualizarTodasConsultas(bool iniciar = false)
        {
            int count = 0;
            _doWorkerFormInfoCarga = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            _doWorkerFormInfoCarga.startThread();
            this.Visible = false;
            try
            {
                // findAllWhereEstatus is called twice, once here for the count and once for the
                // loop, so rows that change status in between can make the two differ.
                var existencia = _consultaService.findAllWhereEstatus().Count();
                if (existencia > 0)
                {
                    _doWorkerFormInfoCarga.Mensaje = "Se consultarán un total de " + existencia.ToString();
                    Thread.Sleep(3000);
                    foreach (var consultas in _consultaService.findAllWhereEstatus())
                    {
                        count++;
                        string uuid = "";
                        string rfcSolicitante = "";
                        string mensaje = "";
                        uuid = consultas.UUID;
                        rfcSolicitante = consultas.RFCSolicitante;
                        mensaje = "Actualizando la consulta " + uuid + " " + Environment.NewLine + " Número: " + count.ToString();
                        statusConsulta(uuid, rfcSolicitante, mensaje);
                        Common.Loggin.LoggerService.LogInfo(mensaje);
                    }
                    _doWorkerFormInfoCarga.stopThread();
                    _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                    this.Visible = true;
                    if (count != 0)
                    {
                        FormNotificacionConsulta.confirmacionForm("Se actualizaron un total de " + count.ToString() + " consultas");
                    }
                }
                else
                {
                    _doWorkerFormInfoCarga.stopThread();
                    _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                    this.Visible = true;
                    if (!iniciar)
                    {
                        FormNotificacionConsulta.confirmacionForm("No se encontrarón consultas para actualizar");
                    }
                }
                LoadTabla();
            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                this.Visible = true;
                FormNotificacionConsultaError.confirmacionForm("Error al actualizar: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error al actualizar: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Refreshes every pending request, starting one Task.Run per row and waiting for all of
        /// them. The progress window is the non-aborting variant and is given a
        /// CancellationTokenSource. With iniciar true, the empty case shows no notice.
        /// </summary>
        public async Task actualizarTodasConsultasAsync(bool iniciar = false)
        {
            int count = 0;
            CancellationTokenSource source = new CancellationTokenSource();
            _doWorkerFormInfoCarga = new DoWorkerFormInfoCargaSinAbortar(Common.src.Enum.TipoLog.LOG_INFO);
            _doWorkerFormInfoCarga.startThread();
            _doWorkerFormInfoCarga.CancellationTokenSource = source;
            var token = source.Token;
            // The page is reloaded before the refresh starts and again after it ends.
            LoadTabla();


            try
            {
                int totalConsultar = 0;
                var consultaEstatus = await _consultaService.findAllWhereEstatusAsync();
                if (consultaEstatus != null)
                {
                    totalConsultar = consultaEstatus.Count();
                    if (totalConsultar > 0)
                    {
                        _doWorkerFormInfoCarga.Mensaje = "Se consultarán un total de " + totalConsultar.ToString();
                        var tasks = new List<Task>();
                        foreach (var consultas in consultaEstatus)
                        {
                            // Each row runs statusConsultaAsync on a pool thread, so several
                            // verifications can overlap; all of them share _status, _totalXml and
                            // _uuidConsulta.
                            tasks.Add(
                                Task.Run(async () =>
                                {
                                    count++;
                                    string uuid = "";
                                    string rfcSolicitante = "";
                                    string mensaje = "";
                                    uuid = consultas.UUID;
                                    rfcSolicitante = consultas.RFCSolicitante;
                                    mensaje = "Actualizando la consulta " + uuid + " " + Environment.NewLine + " Número: " + count.ToString();
                                    await statusConsultaAsync(uuid, rfcSolicitante, mensaje);
                                    Common.Loggin.LoggerService.LogInfo(mensaje);
                                }, token)
                            );
                            // The token is checked after each row is started; once cancellation is
                            // requested, no further rows are started and the method returns
                            // without waiting for those already running.
                            if (token.IsCancellationRequested)
                            {
                                Console.WriteLine("Method1 canceled");
                                return;
                            }
                            // A 10-second pause between launches spaces the calls out: three rows
                            // start at 0, 10 and 20 seconds, and each then spends at least 5
                            // seconds in its own message pause.
                            await Task.Delay(10000);

                        }
                        // The completion notice is shown only after every started refresh has
                        // finished.
                        await Task.WhenAll(tasks.ToArray());
                        _doWorkerFormInfoCarga.stopThread();
                        _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                        if (count != 0)
                        {
                            FormNotificacionConsulta.confirmacionForm("Se actualizaron un total de " + count.ToString() + " consultas");
                        }

                    }
                    else
                    {
                        _doWorkerFormInfoCarga.stopThread();
                        _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";

                        if (!iniciar)
                        {
                            FormNotificacionConsulta.confirmacionForm("No se encontrarón consultas para actualizar");
                        }
                    }
                    LoadTabla();
                }

            }
            catch (Exception ex)
            {
                _doWorkerFormInfoCarga.stopThread();
                _doWorkerFormInfoCarga.Mensaje = "Fin de la búsqueda";
                FormNotificacionConsultaError.confirmacionForm("Error al actualizar: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error al actualizar: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }


        /// <summary>
        /// Silent refresh of all pending requests, run by the timer. It opens no progress window
        /// and shows progress only in the window title. Rows are verified one after another inside
        /// a single Task.Run, and any failure outside that task is only logged.
        /// </summary>
        public async Task actualizarTodasConsultasAsyncSinDoWorker(bool iniciar = false)
        {
            int count = 0;
            try
            {
                int totalConsultar = 0;
                var consultaEstatus = await _consultaService.findAllWhereEstatusAsync();
                if (consultaEstatus != null)
                {
                    totalConsultar = consultaEstatus.Count();
                    if (totalConsultar > 0)
                    {
                        // The title shows that a refresh is running and is reset at the end of
                        // this block.
                        this.Text = "Descargar con e.firma (FIEL) | Actualizando las consultas";
                        Common.Loggin.LoggerService.LogInfo("Se consultarán un total de " + totalConsultar.ToString());
                        // The 3-second pause runs on the calling thread before the background task
                        // starts; from the timer, that is the UI thread.
                        Thread.Sleep(3000);
                        var tasks = new List<Task>();
                        // Every row goes through statusConsultaSinWorkedAsync in turn inside one
                        // task, so at most one verification from this path is in flight at a time.
                        tasks.Add(
                            Task.Run(async () =>
                            {
                                foreach (var consultas in consultaEstatus)
                                {
                                    // Each row has its own try, so a failing request is logged and
                                    // reported and the loop moves on to the next one.
                                    try
                                    {
                                        count++;
                                        string uuid = "";
                                        string rfcSolicitante = "";
                                        string mensaje = "";
                                        uuid = consultas.UUID;
                                        rfcSolicitante = consultas.RFCSolicitante;
                                        mensaje = "Actualizando la consulta " + uuid + " " + Environment.NewLine + " Número: " + count.ToString();

                                        await statusConsultaSinWorkedAsync(uuid, rfcSolicitante, mensaje);
                                        Common.Loggin.LoggerService.LogInfo(mensaje);
                                    }
                                    catch (Exception ex)
                                    {
                                        Common.Loggin.LoggerService.LogError(ex.Message);
                                        FormNotificacionConsultaError.confirmacionForm(ex.Message);
                                    }
                                }
                            })
                        );


                        await Task.WhenAll(tasks.ToArray());
                        Common.Loggin.LoggerService.LogInfo("Fin de la búsqueda");
                        if (count != 0)
                        {
                            Common.Loggin.LoggerService.LogInfo("Se actualizaron un total de " + count.ToString() + " consultas");
                        }
                        LoadTabla();
                    }
                    else
                    {

                        if (!iniciar)
                        {
                            Common.Loggin.LoggerService.LogDebug("No se encontrarón consultas para actualizar");
                        }
                    }
                    this.Text = "Descargar con e.firma (FIEL) ";
                }

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error al actualizar: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        #region BACKGROUNDWORKER
        /// <summary>
        /// Runs on a pool thread. It shows the progress bar through ReportProgress, whose value 10
        /// the handler ignores, then blocks on findAllWSSAT until the page is read. Cancellation is
        /// checked only after the read.
        /// </summary>
        private void bwWSSAT_DoWork(object sender, DoWorkEventArgs e)
        {
            bwWSSAT.ReportProgress(10);
            findAllWSSAT().Wait();
            if (bwWSSAT.CancellationPending)
            {
                e.Cancel = true;
            }
        }
        #endregion
        #region buttons
        /// <summary>
        /// Goes to the first page: NPag_SAT 1 gives offset (1 × 100) − 100 = 0. The load starts
        /// only if bwWSSAT is idle.
        /// </summary>
        private void button34_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = 1;
                NDesdeSAT = ((NPag_SAT * NReg_SAT) - NReg_SAT);
                NFilasPaginaSAT = NReg_SAT;

                if (!bwWSSAT.IsBusy)
                {
                    bwWSSAT.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// On page 1 nothing happens; otherwise it moves back one page, so from page 3 the offset
        /// becomes (2 × 100) − 100 = 100.
        /// </summary>
        private void button35_Click(object sender, EventArgs e)
        {
            try
            {
                if (NPag_SAT == 1)
                {
                    return;
                }
                else
                {
                    NPag_SAT--;
                    NDesdeSAT = ((NPag_SAT * NReg_SAT) - NReg_SAT);
                    NFilasPaginaSAT = NReg_SAT;

                    if (!bwWSSAT.IsBusy)
                    {
                        bwWSSAT.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Stops at the last page known from NumericUpDown2SAT.Maximum. Convert.ToInt16 throws
        /// OverflowException when Maximum exceeds 32767, and the catch shows and logs it.
        /// </summary>
        private void button32_Click(object sender, EventArgs e)
        {
            try
            {
                if (NPag_SAT == Convert.ToInt16(NumericUpDown2SAT.Maximum))
                {
                    return;
                }
                else
                {
                    NPag_SAT++;
                    NDesdeSAT = ((NPag_SAT * NReg_SAT) - NReg_SAT);
                    NFilasPaginaSAT = NReg_SAT;
                    if (!bwWSSAT.IsBusy)
                    {
                        bwWSSAT.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom adelante | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error buttom adelante | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Goes to the last page given by NumericUpDown2SAT.Maximum; with 3 pages, the offset
        /// becomes (3 × 100) − 100 = 200.
        /// </summary>
        private void button36_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = Convert.ToInt16(NumericUpDown2SAT.Maximum);
                NDesdeSAT = ((NPag_SAT * NReg_SAT) - NReg_SAT);
                NFilasPaginaSAT = NReg_SAT;
                if (!bwWSSAT.IsBusy)
                {
                    bwWSSAT.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom adelante todos | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error buttom adelante todos | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        private void nupNumeroPaginaTodos_Click(object sender, EventArgs e)
        {
            try
            {
                // NumericUpDown2Todos is bounded 1 to 9999 in the designer, not by the page count.
                // NFilasPaginaSAT keeps its current value here.
                NPag_SAT = Convert.ToInt16(NumericUpDown2Todos.Value);
                // A selector value of 4 gives offset (4 × 100) − 100 = 300.
                NDesdeSAT = ((NPag_SAT * NReg_SAT) - NReg_SAT);
                if (!bwWSSAT.IsBusy)
                {
                    bwWSSAT.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error buttom  todos | Mensaje: " + ex.Message);
                Common.Loggin.LoggerService.LogError("Error  atrás todos| Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        private void Panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion
        #region eventos visible
        /// <summary>
        /// Recomputes the offset whenever the form is shown or hidden; the page number itself does
        /// not change.
        /// </summary>
        private void FormListadoWSSAT_VisibleChanged(object sender, EventArgs e)
        {
            NDesdeSAT = ((NPag_SAT * NReg_SAT) - NReg_SAT);
        }

        /// <summary>
        /// Raised on the UI thread by ReportProgress in DoWork; it only makes the progress bar
        /// visible.
        /// </summary>
        private void bwWSSAT_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbTodos.Visible = true;
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. It sets the page selector and range label from a
        /// fresh count, redraws lwFacturasWSST from _consultasWSSAT and hides the progress bar.
        /// </summary>
        private void bwWSSAT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetearNumericUpDown_Proveedores();
            findAllWSSAT();
            readProvedoresViewAsync();
            pbTodos.Visible = false;
        }

        /// <summary>
        /// Toggles the gbProveedores search box. The first call records the height and shows the
        /// box at (16, 10); the next call resets inMemoryRisazeTodos to 0 and hides it.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            if (inMemoryRisazeTodos == 0)
            {
                inMemoryRisazeTodos = Height;
                _ancho = Width;
                _alto = Height;
                gbProveedores.Location = new Point(16, 10);
                gbProveedores.Visible = true;
            }
            else if (Height == Height)
            {
                inMemoryRisazeTodos = 0;
                _ancho = Width;
                _alto = Height;
                gbProveedores.Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// Context-menu entry that downloads the selected request's ZIP and opens its folder;
        /// loadZIPAsync reports its own errors.
        /// </summary>
        private async void zIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await loadZIPAsync();
        }


        /// <summary>
        /// Context-menu entry for the same single refresh as btnActualizar, but it does not stop
        /// timerWSSAT while it runs.
        /// </summary>
        private async void actualizarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await actualizarUnaConsultaAsync();
        }

        private void pbTodos_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each tick awaits a silent refresh of all pending requests. The Forms timer keeps firing
        /// every 30000 ms while this handler awaits, and the trailing delay only postpones the end
        /// of this handler.
        /// </summary>
        private async void timer1_Tick(object sender, EventArgs e)
        {
            await actualizarTodasConsultasAsyncSinDoWorker(false);
            await Task.Delay(30000);
        }

        /// <summary>
        /// Stops and disposes the timer so no refresh starts after the form closes. The dialog
        /// result tells the caller whether anything was processed: OK after a processing run,
        /// Cancel otherwise.
        /// </summary>
        private void FormListadoWSSAT_FormClosed(object sender, FormClosedEventArgs e)
        {

            timerWSSAT.Stop();
            timerWSSAT.Dispose();

            if (_isProcesado)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void bunifuCustomDataGrid2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
