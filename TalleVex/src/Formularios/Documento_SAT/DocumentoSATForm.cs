/*
 * Lists stored SAT document queries in two grids, constancia de situación fiscal (CSF, paged) and
 * opinión de cumplimiento (OC, all rows), and lets the user request new PDFs, open files or
 * folders, and delete queries. Loading runs through the bwCSF worker: DoWork fills the company
 * list and both query lists into fields on a background thread, and RunWorkerCompleted renders
 * both grids and recomputes the pager on the UI thread. The pager buttons, the RFC combo and the
 * refresh and clear buttons change the shared paging and filter fields and then start the worker.
 * The two download handlers build API parameters with setParametrosConstancia, then request,
 * verify and download the document. They save it under the RFC and month folder, record the
 * outcome with guardarConsulta and reload through recargarListados.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.IO;
using Common.src.Model;
using Common.src.Model.DrariVex;
using Common.src.Model.Documento_SAT;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Security;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Formularios.View;
using TalleVex.src.Impl.Forms.ListViewItemProcesar.DocumentoSAT;
using TalleVex.src.Utilerias.Worker;
using TalleVex.Properties;
using Guna.UI.WinForms;
using Negocio.Contractos;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Contratos.Documento_SAT;
using Negocio.src.Contratos.Empresas;
using Negocio.src.Servicio.DrariVex;
using Negocio.src.Servicio.Documento_SAT;
using Negocio.src.Servicio.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

//Contructor csf,oc
using APIBouzonTributariaSAT.src.Impl;
using APIBouzonTributariaSAT.src.Models;
using src.Negocio.Servicio;
using Negocio;

namespace TalleVex.src.Formularios.Documento_SAT
{
    public partial class DocumentoSATForm : Form
    {

        /// <summary>
        /// Shared by the services built in the constructor, by the per-lookup company service and
        /// by the RFC dialog opened in the download handlers.
        /// </summary>
        private IDbConnection _conexion;

        /// <summary>
        /// Root folder for downloads. The constructor replaces the initializer value with the
        /// configured storage path, and guardarConsulta stores it as each query's Path.
        /// </summary>
        public string pathDocumentoSAT { get; set; } = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.Descargas);
        /// <summary>
        /// Full path of the most recently saved PDF; each successful download overwrites it and
        /// then opens that file.
        /// </summary>
        public string pathOutCsfOc { get; set; } = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.Descargas);

        /// <summary>
        /// Configuration read once per form. It supplies the storage path and the development flag
        /// checked in ObtenerDatosContratacion, and it is passed to every service.
        /// </summary>
        private global::Common.src.Model.Configuraciones.Configuracion _con = Startup.Configuracion;

        /// <summary>
        /// Current CSF page and all OC rows, replaced by findAllCSF and findAllOC and rendered by
        /// readCSFViewAsync and readOCView; both start as empty lists in the constructor.
        /// </summary>
        private IEnumerable<ConsultaDocumentoSATModel> _listaConsultaCSF;
        private IEnumerable<ConsultaDocumentoSATModel> _listaConsultaOC;
        /// <summary>
        /// Company list loaded by findAllEmpresasAsync; only its RFC values are used, to fill the
        /// RFC combo.
        /// </summary>
        private IEnumerable<EmpresaDALROZOModel> _empresasCIEC;
        private EmpresaDalrozoService _empresaDalrozoService;
        private IConsultaDocumentoSATService _consultaDocumentoSATService;

        //Contrataciones
        private ConsultaImplCsfOC _consultaConstancias;
        /// <summary>
        /// Set by setParametrosConstancia and then passed to VerificarSolicitudCsfOC and the
        /// download calls, so it must be built for the same RFC before those calls run.
        /// </summary>
        private Parametros _parametrosConstancias;
        private ParametrosBuilderCsfOc _builderConstancias;
        /// <summary>
        /// API account credentials. ObtenerDatosContratacion fills them from the first
        /// authentication record unless the development flag matches; otherwise they keep their
        /// last values.
        /// </summary>
        private string RFC_CONTRATACION = "";
        private string PASSWORD_CONTRATACION = "";

        /// <summary>
        /// Either injected or created in the constructor from the connection and configuration.
        /// </summary>
        private readonly IAutenticacionService _autenticacionService;

        //Periodo de descarga
        private readonly string _PeriodoDescarga;

        /// <summary>
        /// Saved file names are the prefix, an underscore, a day-month-year_hour-minute-second
        /// stamp and this extension.
        /// </summary>
        private const string EXTENSION_PDF = ".pdf";
        private static string NOMBRE_CSF = "CONSTANCIA_DE_SITUACION_FISCAL";
        private static string NOMBRE_OC = "OPINION_DE_CUMPLIMIENTO";

        /// <summary>
        /// CSF filter. buscarAutomaticoCSF writes its RFC and BusquedaAvanzada, and findAllCSF,
        /// SetearNumericUpDownConsultasCSF and the CSF delete-all count read it.
        /// </summary>
        private ParametrosBusquedaSQL _parametrosCSF;
        /// <summary>
        /// OC filter. Nothing in this form sets any of its values, so findAllOC and the OC delete
        /// count always query with a default instance.
        /// </summary>
        private ParametrosBusquedaSQL _parametrosOC = new ParametrosBusquedaSQL();
        /// <summary>
        /// Combines path segments and writes the PDF content to disk for both download handlers.
        /// </summary>
        private DirectoryInfoService _directoryInfoService;

        /// <summary>
        /// Creates missing download folders through CreateDirectoryConPermisos; this is the
        /// injected service or a default DirectoryService.
        /// </summary>
        private IDirectoryService _directoryService;

        #region Variables Csf 
        /// <summary>
        /// NDesdeCSF is the row offset, and NFilasPaginaCSF and NReg_CSF are the page size.
        /// </summary>
        private int NPag_CSF = 1;
        /// <summary>
        /// Kept equal to (NPag_CSF − 1) × NReg_CSF by every pager button; 0 means the first page.
        /// </summary>
        private int NDesdeCSF = 0;
        private int NFilasPaginaCSF = 12;
        /// <summary>
        /// Fixed page size used by the offset, the page count and the range label; changing it
        /// changes both the SQL window and the pager.
        /// </summary>
        private int NReg_CSF = 12;
        #endregion

        /// <summary>
        /// Sort text passed unchanged to both list queries; nothing in this form changes it.
        /// </summary>
        private string SqlDescAscTodos = " DESC ";

        /// <summary>
        /// Services are built from the given connection; the optional parameters fall back to
        /// default implementations when null.
        /// </summary>
        public DocumentoSATForm(IDbConnection connection, IDirectoryService directoryService = null,
            IAutenticacionService autenticacionService = null)
        {
            InitializeComponent();

            _conexion = connection;

            this._autenticacionService = autenticacionService ?? new AutenticacionService(connection, _con, null);

            _consultaDocumentoSATService = new ConsultaDocumentoSATService(connection, _con);

            _empresaDalrozoService = new EmpresaDalrozoService(this._conexion, _con);

            this._directoryService = directoryService ?? new DirectoryService();
            _directoryInfoService = new DirectoryInfoService();



            /*
             * En esta parte estaríamos generando los pdf, puede usarse otras rutas, 
             * sin embargo como ya se crean las carpetas por rfc y catalogo, sirve para
             * copiar todos los pdfs generados en cada una de estas rutas
             */

            pathDocumentoSAT = _con.Storage.PathDocumentoSAT;
            // Both paths start at the configured storage folder, and downloads go into RFC and
            // month subfolders beneath it.
            pathOutCsfOc = _con.Storage.PathDocumentoSAT;

            // Equal minimum and maximum sizes fix the form at its designer size, which matches the
            // disabled maximize box.
            this.MinimumSize = new System.Drawing.Size(this.Width, this.Height);
            this.MaximumSize = new System.Drawing.Size(this.Width, this.Height);

            _listaConsultaCSF = new List<ConsultaDocumentoSATModel>();
            _listaConsultaOC = new List<ConsultaDocumentoSATModel>();

            _parametrosCSF = new ParametrosBusquedaSQL();

            // Month folder name: the upper-case Spanish (Mexico) month name, a space and the year.
            // It is computed once, so a form left open across a month change keeps saving into the
            // earlier month's folder.
            _PeriodoDescarga = DateTime.Now.ToString("MMMM", new CultureInfo("es-MX", false)).ToUpper() + " " + DateTime.Now.Year;
        }

        #region Events Actions Load and Tasks
        private async void DocumentoSATForm_Load(object sender, EventArgs e)
        {
            //Busqueda avanzada cargar la informacion general rápida
            await findAllEmpresasAsync();

            //Cargar empresas
            loadEmpresas();

            //Optimizar Datagrid
            editarDatagridCSF();

            //Cargar los datos
            if (!this.bwCSF.IsBusy)
            {
                // When companies were found, loadEmpresas selects index 0. That raises
                // SelectedIndexChanged, and buscarAutomaticoCSF then usually starts the worker
                // already, so IsBusy skips this second start.
                bwCSF.RunWorkerAsync();
            }
        }

        private async void loadEmpresas()
        {

            //Cargar los datos en el combobox
            loadEmpresasCSF();

        }

        private async void loadEmpresasCSF()
        {
            // The first entry is a placeholder. buscarAutomaticoCSF treats any combo text that
            // contains it as having no RFC filter.
            gunaComboBox1.Items.Clear();
            gunaComboBox1.Items.Add("Buscar por RFC");

            // With no company list, the combo keeps only the placeholder and no selection is made,
            // so no search is triggered from here.
            if (_empresasCIEC != null)
            {
                foreach (var comp in _empresasCIEC)
                {
                    gunaComboBox1.Items.Add(comp.RFC);
                }

                if (gunaComboBox1.Items.Count > 0)
                {
                    // After Clear, selecting index 0 raises SelectedIndexChanged, which resets the
                    // RFC filter and the page and starts bwCSF if it is idle. The count is never
                    // zero here because the placeholder was just added.
                    gunaComboBox1.SelectedIndex = 0;
                }
            }
        }

        private async Task findAllEmpresasAsync()
        {
            // Replaces the cached list on every call; it runs from Load, from the worker and from
            // recargarListados.
            _empresasCIEC = await _empresaDalrozoService.getAllAsync();
        }
        #endregion

        #region Worker

        /// <summary>
        /// Runs on a worker thread and only fills fields; the controls are updated afterwards in
        /// bwCSF_RunWorkerCompleted.
        /// </summary>
        private void bwCSF_DoWork(object sender, DoWorkEventArgs e)
        {

            // Raises ProgressChanged on the UI thread, which shows the thin progress bar along the
            // top of the CSF tab.
            bwCSF.ReportProgress(10);

            //Optimizacion del programa porque se realizaba los metodos de busqueda
            // de manera incongruente con el estilo.
            findAllEmpresasAsync().Wait();
            // The blocking Wait calls run the three loads one after another. An exception from any
            // of them ends DoWork early, and the completed handler still renders whatever lists
            // the fields hold.
            findAllCSF().Wait();
            findAllOC().Wait();

            // Cancellation is checked only after all loads have finished, so it marks the result
            // but does not shorten the work.
            if (bwCSF.CancellationPending)
            {
                e.Cancel = true;
            }

        }

        private void bwCSF_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Runs on the UI thread, so the grids are rebuilt here from the lists DoWork stored;
            // e.Error and e.Cancelled are not consulted.
            readCSFViewAsync();
            readOCView();
            // Recomputes the page count and the range label. It is async void, so the progress bar
            // below is hidden before the count returns.
            SetearNumericUpDownConsultasCSF();
            pbCSF.Visible = false;

        }

        private void bwCSF_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbCSF.Visible = true;
        }

        #endregion

        //Csf consulta masiva
        private async void gunaButton1_Click(object sender, EventArgs e)
        {
            // CSF download: ask for an RFC, hide this form behind a progress window, run the
            // request, verification and status check against the API, then save and record the
            // result. A cancelled dialog returns before anything changes; every other outcome ends
            // with a reload and the form shown again.
            var rfc = "";
            var source = new CancellationTokenSource();
            // The progress form receives the token source. The token is read only in the failure
            // branch, to tell a cancellation apart from an API error.
            var doWorker = new DoWorkerFormInfoCargaSinAbortar(TipoLog.LOG_INFO)
            {
                CancellationTokenSource = source
            };
            var token = source.Token;

            try
            {
                var formDialogo = new ConusltaDocumentoSATForm(_conexion, "Descargar Constancia de Situación Fiscal", "Descargar CSF");
                new transparentBg(this, formDialogo);

                // Cancel leaves the form visible and skips the reload at the end of the method.
                if (DialogResult.Cancel == formDialogo.DialogResult)
                {
                    return;
                }

                rfc = formDialogo.getRFC();

                // The form stays hidden for the whole download and is made visible again at the
                // end of the method, on success and on every error path.
                Visible = false;

                doWorker.startThread();
                doWorker.Mensaje = "Descargando la Constancia de Situación Fiscal desde el portal del SAT " + Environment.NewLine +
                    "RFC : " + rfc + " " + Environment.NewLine +
                    "Esto puede tardar unos segundos...";

                // setParametrosConstancia also stores _parametrosConstancias, which the verify and
                // download calls below receive. An RFC with no stored company throws here.
                _consultaConstancias = new ConsultaImplCsfOC(this.setParametrosConstancia(rfc));
                ResponseProgreso solicitud = _consultaConstancias.solicitudCSF();
                LoggerService.LogInfo("Solicitando la descarga de la Constancia de Situación Fiscal para el RFC: " + rfc, TipoLog.LOG_INFO);

                // The verification response is kept in verificar, but only the status string read
                // next decides the branch.
                ResponseProgreso verificar = _consultaConstancias.VerificarSolicitudCsfOC(solicitud.id, _parametrosConstancias);

                string estatus = _consultaConstancias.verificarEstatusConsulta();
                LoggerService.LogInfo("Solicitando la descarga de la Constancia de Situación Fiscal | Estatus : " + estatus, TipoLog.LOG_INFO);

                // Both of these statuses count as success; any other value, such as EN_PROCESO,
                // goes to the error branch.
                if (estatus == "EXITO" || estatus == "EXITO_WEBHOOK_ERROR")
                {
                    ResponseProgreso estatusFinal = _consultaConstancias.getEstatusFinal();
                    // The document id comes from the final status response, so getEstatusFinal
                    // must follow a successful verification.
                    document docu = _consultaConstancias.DescargarCSF(estatusFinal.document.id, _parametrosConstancias);

                    var documentoPDF = docu.pdf;

                    // Target folder is the storage root, then the upper-cased RFC, then the month
                    // folder from _PeriodoDescarga; it is created on first use.
                    var downloadsPath = _directoryInfoService.Combine(pathDocumentoSAT, rfc.ToUpper(), this._PeriodoDescarga);

                    if (!System.IO.Directory.Exists(downloadsPath))
                    {
                        this._directoryService.CreateDirectoryConPermisos(downloadsPath);
                    }

                    // The per-second timestamp keeps repeated downloads into the same folder from
                    // overwriting each other, unless two are saved within the same second.
                    pathOutCsfOc = System.IO.Path.Combine(downloadsPath, NOMBRE_CSF + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + EXTENSION_PDF);
                    await this._directoryInfoService.guardarPdfAsync(documentoPDF, pathOutCsfOc);

                    //Guardar en la base de datos 
                    guardarConsulta(rfc, estatus, TipoDocumentoSAT.CSF.ToString(), pathOutCsfOc, downloadsPath);

                    doWorker.stopThread();

                    var mensaje = "Constancia de Situación Fiscal descargado con éxito";
                    FormNotificacionConsulta.confirmacionForm(mensaje);

                    //Se abre el archivo una vez que sea descargado de manera exitosa
                    System.Diagnostics.Process.Start(pathOutCsfOc);
                }
                else
                {
                    // A cancellation is stored as ERROR and gets its own message.
                    if (token.IsCancellationRequested)
                    {
                        doWorker.stopThread();
                        estatus = "ERROR";
                        var mensaj = " CANCELADO" + Environment.NewLine +
                           "Se canceló la descarga de la  Constancia de Situación Fiscal" + Environment.NewLine;
                        FormNotificacionConsultaError.confirmacionForm(mensaj);
                    }
                    else
                    {
                        // An unfinished EN_PROCESO status is stored and shown as ERROR; other
                        // failure statuses are stored and shown as returned.
                        if (estatus == "EN_PROCESO" || estatus == "EXITO")
                        {
                            estatus = "ERROR";
                        }
                        doWorker.stopThread();

                        var mensaje = estatus.ToUpper() + Environment.NewLine +
                            "Hubo un error al descargar la Constancia de Situación Fiscal" + Environment.NewLine +
                            Environment.NewLine +
                            "¡Inténtalo de nuevo!";
                        FormNotificacionConsultaError.confirmacionForm(mensaje);
                    }

                    LoggerService.LogError(" Error al descargar la Constancia de Situación Fiscal: " + estatus, TipoLog.LOG_INFO);

                    // Failed attempts are still recorded, with an empty file path and the storage
                    // root as the folder.
                    guardarConsulta(rfc, estatus, TipoDocumentoSAT.CSF.ToString(), "", pathDocumentoSAT);
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing company or a failed save, closes the progress
                // window and is shown to the user, but no query row is recorded.
                doWorker.stopThread();
                LoggerService.LogError(" Error al descargar la Constancia de Situación Fiscal: " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }

            // recargarListados is async void and is not awaited, so the form reappears before the
            // grids finish reloading.
            recargarListados();
            Visible = true;
        }

        /// <summary>
        /// Opinión de cumplimiento (32-D): requested, verified and downloaded like the CSF, stored
        /// as an OC query and shown in the OC tab.
        /// </summary>
        private async void gunaButton2_Click(object sender, EventArgs e)
        {
            // Unlike the CSF handler, no cancellation token is created, so every non-success
            // status is reported as an API error.
            var rfc = "";
            var doWorker = new DoWorkerFormInfoCargaSinAbortar(TipoLog.LOG_INFO);
            try
            {
                var formDialogo = new ConusltaDocumentoSATForm(_conexion, "Descargar Opinión de Cumplimiento", "Descargar OC");
                new transparentBg(this, formDialogo);

                if (DialogResult.Cancel == formDialogo.DialogResult)
                {
                    return;
                }

                rfc = formDialogo.getRFC();
                Visible = false;

                doWorker.startThread();
                doWorker.Mensaje = "Descargando la Opinión de Cumplimiento desde el portal del SAT " + Environment.NewLine +
                    "RFC : " + rfc + " " + Environment.NewLine +
                    "Esto puede tardar unos segundos...";

                // A local ConsultaImplCsfOC instance is used here; _consultaConstancias holds only
                // the last CSF instance.
                var consultaOC = new ConsultaImplCsfOC(this.setParametrosConstancia(rfc));
                ResponseProgreso solicitud = consultaOC.solicitudOC();
                consultaOC.VerificarSolicitudCsfOC(solicitud.id, _parametrosConstancias);

                string estatus = consultaOC.verificarEstatusConsulta();
                LoggerService.LogInfo("Solicitando la descarga de la Opinión de Cumplimiento | Estatus : " + estatus, TipoLog.LOG_INFO);

                if (estatus == "EXITO" || estatus == "EXITO_WEBHOOK_ERROR")
                {
                    document docu = consultaOC.DescargarOC(consultaOC.getEstatusFinal().document.id, _parametrosConstancias);
                    var downloadsPath = _directoryInfoService.Combine(pathDocumentoSAT, rfc.ToUpper(), this._PeriodoDescarga);
                    if (!System.IO.Directory.Exists(downloadsPath))
                    {
                        this._directoryService.CreateDirectoryConPermisos(downloadsPath);
                    }
                    pathOutCsfOc = System.IO.Path.Combine(downloadsPath, NOMBRE_OC + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + EXTENSION_PDF);
                    await this._directoryInfoService.guardarPdfAsync(docu.pdf, pathOutCsfOc);

                    guardarConsulta(rfc, estatus, TipoDocumentoSAT.OC.ToString(), pathOutCsfOc, downloadsPath);
                    doWorker.stopThread();

                    FormNotificacionConsulta.confirmacionForm("Opinión de Cumplimiento descargada con éxito");
                    System.Diagnostics.Process.Start(pathOutCsfOc);
                }
                else
                {
                    if (estatus == "EN_PROCESO" || estatus == "EXITO")
                    {
                        estatus = "ERROR";
                    }
                    doWorker.stopThread();
                    FormNotificacionConsultaError.confirmacionForm(estatus.ToUpper() + Environment.NewLine +
                        "Hubo un error al descargar la Opinión de Cumplimiento" + Environment.NewLine +
                        Environment.NewLine +
                        "¡Inténtalo de nuevo!");
                    LoggerService.LogError(" Error al descargar la Opinión de Cumplimiento: " + estatus, TipoLog.LOG_INFO);
                    // As with CSF, the failure is stored with no file and the storage root as the
                    // folder.
                    guardarConsulta(rfc, estatus, TipoDocumentoSAT.OC.ToString(), "", pathDocumentoSAT);
                }
            }
            catch (Exception ex)
            {
                doWorker.stopThread();
                LoggerService.LogError(" Error al descargar la Opinión de Cumplimiento: " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }

            recargarListados();
            Visible = true;
        }

        private APIBouzonTributariaSAT.src.Models.CredencialesAuthModel ObtenerDatosContratacion()
        {

            // Stored credentials are read only when the development flag differs from IS_CLAVE;
            // otherwise the fields keep their current values, which are empty unless set earlier.
            if (_con.Extras.IsDesarrollo != ExtraUtileria.IS_CLAVE)
            {//Incase is dev, don't use this method
                var autenticacionModel = this._autenticacionService.getFirst();
                // With no authentication record, the previous credentials are sent, and those
                // start as empty strings.
                if (autenticacionModel != null)
                {
                    this.RFC_CONTRATACION = autenticacionModel.RFC;
                    this.PASSWORD_CONTRATACION = autenticacionModel.Password;
                }
            }

            return new CredencialesAuthModel(RFC_CONTRATACION, PASSWORD_CONTRATACION);
        }

        private APIBouzonTributariaSAT.src.Models.Parametros setParametrosConstancia(string rfc)
        {
            // A new builder is created on each call, so credentials from an earlier RFC are not
            // carried over.
            _builderConstancias = new ParametrosBuilderCsfOc();
            _builderConstancias.addCredecialesCS(this.ObtenerDatosContratacion());

            var empresaDalrozo = this.getEmpresaDalrozo(rfc);
            // The company password is stored encrypted and is decrypted here before being passed
            // on. An RFC with no stored company makes empresaDalrozo null; the resulting exception
            // ends in the caller's catch.
            _builderConstancias.addCredecialesSAT(new CredencialesSATModel(empresaDalrozo.RFC, EncryptAESHelp.DecryptKey(empresaDalrozo.Password)));

            // The assignment keeps the parameters in the field for the later verify and download
            // calls, and also returns them for the ConsultaImplCsfOC constructor.
            return _parametrosConstancias = new Parametros(_builderConstancias);
        }

        private EmpresaDALROZOModel getEmpresaDalrozo(string rfc)
        {
            // Creates a separate service instance on each lookup and returns whatever its get
            // returns for the RFC.
            var servicio = new EmpresaDalrozoService(this._conexion, _con);
            return servicio.@get(rfc);
        }

        /// <summary>
        /// Runs synchronously; ListViewCSF fills the CSF grid from the cached page list.
        /// </summary>
        public void readCSFViewAsync()
        {
            IListViewCSF implListView = new ListViewCSF();
            implListView.read(this.bunifuCustomDataGrid1, this._listaConsultaCSF);
        }

        public void readOCView()
        {
            new ListViewOC().read(this.bunifuCustomDataGrid2, this._listaConsultaOC);
        }

        /// <summary>
        /// Called once from Load, after InitializeComponent has applied the designer styles; it
        /// overrides the fonts, colours, borders and row height of the CSF grid.
        /// </summary>
        private void editarDatagridCSF()
        {
            bunifuCustomDataGrid1.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 8F);
            // Header back colour is set twice, and the later blue value wins, which keeps the
            // white header text readable.
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.BackColor = Color.WhiteSmoke;
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            bunifuCustomDataGrid1.AlternatingRowsDefaultCellStyle.BackColor = Color.WhiteSmoke;
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.Font = new Font("Corbel", 9, FontStyle.Bold);
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            bunifuCustomDataGrid1.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            bunifuCustomDataGrid1.BorderStyle = BorderStyle.FixedSingle;
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(27, 114, 183);
            // RowTemplate affects only rows created afterwards, which is why this runs before the
            // first load.
            bunifuCustomDataGrid1.RowTemplate.Height = 38;
            bunifuCustomDataGrid1.ColumnHeadersHeight = 35;

        }

        #region Action CSF

        public async Task findAllCSF()
        {

            // Requests only the current window: NFilasPaginaCSF rows starting at NDesdeCSF, with
            // the current filter and sort.
            this._listaConsultaCSF = await this._consultaDocumentoSATService
                            .getAllCsfAsync(this._parametrosCSF, this.NDesdeCSF, this.NFilasPaginaCSF, this.SqlDescAscTodos);
        }

        /// <summary>
        /// Every OC query, newest first in the grid.
        /// </summary>
        public async Task findAllOC()
        {
            // The count is used as the row limit so the OC list is never paged; with zero queries
            // the request asks for zero rows.
            int total = await this._consultaDocumentoSATService.countOc(this._parametrosOC);
            this._listaConsultaOC = await this._consultaDocumentoSATService
                            .getAllOcAsync(this._parametrosOC, 0, total, this.SqlDescAscTodos);
        }

        /// <summary>
        /// Reloads on the UI thread without the worker. loadEmpresas can start bwCSF through the
        /// combo, which then reloads the lists again in the background.
        /// </summary>
        private async void recargarListados()
        {

            //primero se respetan los filtros de busqueda guardados en this._parametrosCSF
            await findAllCSF();
            await findAllOC();
            await findAllEmpresasAsync();

            //Cargar empresas
            loadEmpresas();

            // Renders from the fields just loaded; a worker started by loadEmpresas may later
            // replace them and render again.
            readCSFViewAsync();
            readOCView();
        }


        #endregion

        /// <summary>
        /// Builds one query row. Path is always the storage root; Archivo and Carpeta carry the
        /// saved file and its folder on success, or an empty string and the root on failure.
        /// </summary>
        private void guardarConsulta(string rfc, string estatus, string tipoDocumento, string archivo, string carpeta)
        {
            //Guardar consultas en la tabla de documento sat
            var consultaDocumento = new ConsultaDocumentoSATModel()
            {
                RFC = rfc,
                Estatus = estatus,
                TipoDocumento = tipoDocumento,
                FechaSolicitud = DateTime.Now,
                Path = pathDocumentoSAT,
                Archivo = archivo,
                Carpeta = carpeta
            };

            this._consultaDocumentoSATService.add(consultaDocumento);
        }

        #region Entidad numeric updown CSF
        /// <summary>
        /// First page: NPag_CSF becomes 1, so the offset below becomes 0.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_CSF = 1;
                // The offset is (page × NReg_CSF) − NReg_CSF, and NFilasPaginaCSF is the page size.
                // Page 3 gives offset 24 and 12 rows, which are rows 25–36.
                NDesdeCSF = (NPag_CSF * NReg_CSF) - NReg_CSF;
                NFilasPaginaCSF = NReg_CSF;

                if (!this.bwCSF.IsBusy)
                {
                    bwCSF.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }


        }

        /// <summary>
        /// Previous page. Page 1 is the lower bound, so clicking there does nothing.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            try
            {
                if (NPag_CSF != 1)
                {
                    NPag_CSF--;
                    NDesdeCSF = (NPag_CSF * NReg_CSF) - NReg_CSF;
                    NFilasPaginaCSF = NReg_CSF;

                    if (!this.bwCSF.IsBusy)
                    {
                        bwCSF.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error buttom atrás | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }


        }

        /// <summary>
        /// Next page, bounded by the numeric control's Maximum, which
        /// SetearNumericUpDownConsultasCSF sets to the page count.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                // With a count of 30 the maximum is 3, so from page 3 no further request is made.
                if (NPag_CSF != Convert.ToInt64(numericUpDownCSF.Maximum))
                {
                    NPag_CSF++;
                    NDesdeCSF = (NPag_CSF * NReg_CSF) - NReg_CSF;
                    NFilasPaginaCSF = NReg_CSF;

                    if (!this.bwCSF.IsBusy)
                    {
                        bwCSF.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error buttom adelante | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom adelante | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }


        }

        /// <summary>
        /// Last page: jumps straight to Maximum, so Maximum 3 gives offset 24. Convert.ToInt16
        /// throws OverflowException when Maximum is above 32767, as with the designer value 9999999
        /// before a count has succeeded; the catch shows that message.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {

            try
            {
                NPag_CSF = Convert.ToInt16(numericUpDownCSF.Maximum);
                NDesdeCSF = (NPag_CSF * NReg_CSF) - NReg_CSF;
                NFilasPaginaCSF = NReg_CSF;

                if (!this.bwCSF.IsBusy)
                {
                    bwCSF.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error buttom adelante todos | Mensaje: " + ex.Message);
                LoggerService.LogError("Error buttom adelante todos | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
        }
        private void button1_Click(object sender, EventArgs e)
        {


        }
        private void button3_Click(object sender, EventArgs e)
        {


        }

        private void button2_Click(object sender, EventArgs e)
        {


        }
        /// <summary>
        /// Derives the page count from the total and updates the hidden numeric control and the
        /// visible range label. Any exception is swallowed, leaving the label as it was.
        /// </summary>
        public async void SetearNumericUpDownConsultasCSF()
        {
            int max = 0;
            int maxPagina = 0;
            try
            {

                int countConsulta = await this._consultaDocumentoSATService.countCsf(this._parametrosCSF, NDesdeCSF, NFilasPaginaCSF);

                //Para que ajustar la paginacion
                int auxConsultaCount = countConsulta;
                int auxComprobantesCount = auxConsultaCount;
                int auxNReg = NReg_CSF;
                // max is the truncated quotient plus one whenever that quotient is positive, while
                // maxPagina is the exact ceiling. A count of 30 gives max 3 and maxPagina 3; 24
                // gives max 3 but maxPagina 2; 5 gives max 0.
                max = (auxComprobantesCount) / (auxNReg);
                maxPagina = (int)Math.Ceiling((double)countConsulta / (double)NReg_CSF);
                if (auxComprobantesCount / auxNReg > 0)
                {
                    max += 1;
                }

                // Any count under NReg_CSF leaves max at 0, so the pager is pinned to a single
                // page.
                if (max <= 0)
                {
                    numericUpDownCSF.Maximum = 1;
                    numericUpDownCSF.Value = 1;

                    max = 1;
                }
                else
                {
                    // For exact multiples of the page size, such as 24, max is one too many; the
                    // ceiling is used instead, and the current page is moved to the last page.
                    if (maxPagina < max)
                    {
                        numericUpDownCSF.Maximum = maxPagina;
                        numericUpDownCSF.Value = maxPagina;
                    }
                    else
                    {
                        // Otherwise the current page is kept. NumericUpDown throws if Value lies
                        // outside Minimum..Maximum.
                        numericUpDownCSF.Maximum = max;
                        numericUpDownCSF.Value = NPag_CSF;
                    }
                }


                int x = 1;
                int y = 0;

                // x and y are the first and last row numbers of the page. Page 3 of 30 gives 25
                // and 36, and y is clipped to 30, so the label reads 25 a 30 de 30.
                x += NReg_CSF * (NPag_CSF - 1);
                y += NReg_CSF * NPag_CSF;

                if (y >= countConsulta)
                {
                    y = countConsulta;
                }

                // With no rows both ends become 0, giving 0 a 0 de 0.
                if (countConsulta < 1)
                {
                    x = countConsulta;
                }

                lbPaginaCSF.Text = x.ToString() + " a " + y.ToString() + " de " + countConsulta.ToString();
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Funtions Action CSF
        //csf consulta
        private void buscarAutomaticoCSF()
        {
            // Turns the combo text into the CSF filter and restarts at page 1; this runs on every
            // selection change, including the ones made by loadEmpresasCSF.
            try
            {
                this._parametrosCSF.BusquedaAvanzada = null;


                // The placeholder clears the RFC filter; any company entry becomes an upper-cased
                // RFC filter.
                if (!gunaComboBox1.Text.Contains("Buscar por RFC"))
                {
                    _parametrosCSF.RFC = gunaComboBox1.Text.ToUpper();
                }
                else
                {
                    _parametrosCSF.RFC = "";
                }

                // Removing the placeholder text makes BusquedaAvanzada empty for the placeholder
                // and the RFC text otherwise.
                String textRegulated = gunaComboBox1.Text.Replace("Buscar por RFC", "");

                this._parametrosCSF.BusquedaAvanzada = textRegulated;


                NPag_CSF = 1;
                // NFilasPaginaCSF is not reset here because it already equals NReg_CSF, both
                // initially and after any pager click.
                NDesdeCSF = 0;


                // If the worker is busy no new run starts, so the grid can keep showing the
                // earlier filter until the next refresh.
                if (!this.bwCSF.IsBusy)
                {
                    bwCSF.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void gunaComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void gunaComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            buscarAutomaticoCSF();
        }

        /// <summary>
        /// Refresh keeps the current filter and page.
        /// </summary>
        private void bunifuImageButton2_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.bwCSF.IsBusy)
                {
                    bwCSF.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error en recargar el listado de los CSF | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en recargar el listado de los CSF   | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }

        }

        private void bunifuImageButton4_Click(object sender, EventArgs e)
        {
        }

        private void bunifuImageButton1_Click(object sender, EventArgs e)
        {
            // When the index actually changes, selecting the placeholder already clears the filter
            // and starts the worker through SelectedIndexChanged. The lines below cover the case
            // where the index was already 0.
            gunaComboBox1.SelectedIndex = 0;

            try
            {
                NPag_CSF = 1;
                NDesdeCSF = 0;
                if (!this.bwCSF.IsBusy)
                {
                    bwCSF.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error en limpiar la busqueda  del listado de los CSF| Mensaje: " + ex.Message);
                LoggerService.LogError("Error en limpiar la busqueda  del listado de los CSF  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }

        }

        private async void btEliminarTodosCSF_Click(object sender, EventArgs e)
        {

            // Asks for confirmation, counts, deletes every CSF query and reloads. The form is
            // hidden only while deleting and is shown again at the end on every path, including a
            // No answer.
            try
            {
                if (System.Windows.Forms.MessageBox.Show(
                           "¿Estás seguro que desea eliminar todas las consultas de CSF?",
                           "Confirmación",
                           System.Windows.Forms.MessageBoxButtons.YesNo,
                           System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    var doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
                    try
                    {
                        // The total in the messages comes from countCsf with the current filter
                        // and paging values, while deleteAllCSF is called without them.
                        var total = await this._consultaDocumentoSATService.countCsf(this._parametrosCSF, this.NDesdeCSF, this.NFilasPaginaCSF);

                        if (total != 0)
                        {

                            doWorker.startThread();
                            this.Visible = false;

                            doWorker.Mensaje = $"Eliminando consultas CSF...";

                            // Called synchronously; the progress window stays up until it returns.
                            this._consultaDocumentoSATService.deleteAllCSF();
                            doWorker.stopThread();

                            FormNotificacionConsulta.confirmacionForm("Un total de " + total + " conusultas CSF fueron eliminadas del sistema exitosamente");
                            LoggerService.LogDebug("Un total de " + total + " conusultas CSF fueron eliminadas del sistema", TipoLog.LOG_INFO);
                        }
                        else
                        {
                            FormNotificacionConsultaError.confirmacionForm("No hay datos para eliminar");
                        }


                    }
                    catch (Exception ex)
                    {
                        // This inner catch closes the progress window; the outer catch only
                        // reports errors raised before the worker exists, such as from the
                        // confirmation box.
                        doWorker.stopThread();
                        LoggerService.LogError("Error vaciar el listado de las CSF | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
                        FormNotificacionConsultaError.confirmacionForm("Error vaciar el listado de las CSF | Mensaje: " + ex.Message);
                    }

                }
            }
            catch (Exception ex)
            {
            
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
            recargarListados();
            Visible = true;
        }

        private async void btEliminarTodosOC_Click(object sender, EventArgs e)
        {
            // Same confirm, count and delete sequence as for CSF, but with no progress window and
            // without hiding the form.
            try
            {
                if (System.Windows.Forms.MessageBox.Show(
                           "¿Estás seguro que desea eliminar todas las consultas de OC?",
                           "Confirmación",
                           System.Windows.Forms.MessageBoxButtons.YesNo,
                           System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    var total = await this._consultaDocumentoSATService.countOc(this._parametrosOC);
                    if (total != 0)
                    {
                        this._consultaDocumentoSATService.deleteAllOC();
                        FormNotificacionConsulta.confirmacionForm("Un total de " + total + " consultas OC fueron eliminadas del sistema exitosamente");
                        LoggerService.LogDebug("Un total de " + total + " consultas OC fueron eliminadas del sistema", TipoLog.LOG_INFO);
                    }
                    else
                    {
                        FormNotificacionConsultaError.confirmacionForm("No hay datos para eliminar");
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error vaciar el listado de las OC | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm("Error vaciar el listado de las OC | Mensaje: " + ex.Message);
            }
            recargarListados();
        }

        private void bunifuCustomDataGrid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            // Reads the hidden id, RFC, file path and folder path of the current row before
            // checking which column was clicked. A null value in any of them throws, and the catch
            // reports it.
            try
            {
                var idConsulta = bunifuCustomDataGrid1.CurrentRow.Cells["IdConsultaCSF"].Value.ToString();
                var rfc = bunifuCustomDataGrid1.CurrentRow.Cells["RfcCSF"].Value.ToString();
                var fullPathArchivo = bunifuCustomDataGrid1.CurrentRow.Cells["ArchivoPathFullCSF"].Value.ToString();
                var fullPathCarpeta = bunifuCustomDataGrid1.CurrentRow.Cells["PathCSF"].Value.ToString();

                //Eliminar consulta 
                if (bunifuCustomDataGrid1.Columns[e.ColumnIndex].Name == "EliminarCSF")
                {
                    if (System.Windows.Forms.MessageBox.Show(
                            "¿Estás seguro que desea eliminar esta consulta del " + rfc + "?",
                            "Confirmación",
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // delete reports whether the row was removed; in both cases the grid is
                        // cleared and reloaded.
                        bool band = this._consultaDocumentoSATService.delete(idConsulta);
                        if (band) {
                            FormNotificacionConsulta.confirmacionForm("Consulta eliminada con éxito");
                        }
                        else {
                            FormNotificacionConsultaError.confirmacionForm("Hubo un error al eliminar la consulta");
                        }
                        // Clearing first removes the stale rows at once, because recargarListados
                        // renders only after its queries finish.
                        bunifuCustomDataGrid1.Rows.Clear();

                        recargarListados();
                    }
                }

                //Descargar el archivo 
                else if (bunifuCustomDataGrid1.Columns[e.ColumnIndex].Name == "ArchivoCSF")
                {
                    if (!String.IsNullOrEmpty(fullPathArchivo))
                    {
                        bunifuCustomDataGrid1.Cursor = Cursors.Hand;
                        // Opens the saved PDF by passing its path to Process.Start; failed
                        // downloads have an empty path, so the click does nothing.
                        System.Diagnostics.Process.Start(fullPathArchivo);
                    }

                }

                //descargar la carpeta 
                else if (bunifuCustomDataGrid1.Columns[e.ColumnIndex].Name == "CarpetaCSF")
                {

                    if (!String.IsNullOrEmpty(fullPathCarpeta))
                    {
                        // The folder column uses the PathCSF value; an empty value shows a message
                        // instead of starting a process.
                        System.Diagnostics.Process.Start(fullPathCarpeta);
                    }
                    else
                    {
                        FormNotificacionConsultaError.confirmacionForm("Ruta no existe, no se puede visualizar la carpeta");
                    }

                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error al seleccionar una consulta | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm("Error al seleccionar una consulta| Mensaje: " + ex.Message);
            }
        }

        private void bunifuCustomDataGrid1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // A negative column index means the row header, so the default cursor is restored
            // there.
            if (e.ColumnIndex < 0)
            {
                bunifuCustomDataGrid1.Cursor = Cursors.Default;
                return;
            }

            var name = bunifuCustomDataGrid1.Columns[e.ColumnIndex].Name;

            // The hand cursor marks the three image columns that
            // bunifuCustomDataGrid1_CellContentClick acts on.
            if (name == "ArchivoCSF" || name == "CarpetaCSF" || name == "EliminarCSF")
            {
                bunifuCustomDataGrid1.Cursor = Cursors.Hand;
            }
            else
            {
                bunifuCustomDataGrid1.Cursor = Cursors.Default;
            }
        }
        #endregion


    }
}
