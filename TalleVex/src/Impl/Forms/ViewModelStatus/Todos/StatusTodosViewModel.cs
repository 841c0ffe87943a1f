using AccesoDatos.src.Contratos;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using ConsultaEstatusCFDI;
using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio;
using Negocio.src.Servicio.StatusSAT;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Negocio;

namespace TalleVex.src.Impl.Forms.ViewModelStatus.Todos
{
    public class StatusTodosViewModel
    {
        /// <summary>
        /// Supplies the RFCs, UUID, total and estatus for the single-comprobante check; only
        /// verificarStatusUUID reads it.
        /// </summary>
        private readonly ParametrosEstatus _parametrosEstatus;

        private readonly IDbConnection _connection;

        /// <summary>
        /// A new worker is created at the start of each check method, so each startThread and
        /// stopThread pair belongs to one run.
        /// </summary>
        private IDoWorker _dowoker;

        private IStatusSATService _statusService;

        /// <summary>
        /// Holds the text set by the most recent verificar or verificarAsync call: either the new
        /// status or the no-change message. verificarStatusUUID displays it.
        /// </summary>
        private String _mensaje;

        private ICFDITodosService _CFDITodoslService;

        /// <summary>
        /// Filter for both list checks. They set TipoProcedencia on it before querying, so a null
        /// here raises inside their try and ends in the error form.
        /// </summary>
        private ParametrosBusquedaSQL _parametrosBusquedaSQLTodos;

        /// <summary>
        /// Order text passed only to findAllWhereFull in the synchronous list check.
        /// </summary>
        private String _SqlDescAscTodos;

        /// <summary>
        /// Taken from Startup.Configuracion when the instance is built. It provides the proxy
        /// settings and is passed to the service when saving.
        /// </summary>
        private Configuracion configuracion = Startup.Configuracion;

        /// <summary>
        /// Reset at the start of each verificar or verificarAsync call and set only when that call
        /// found a change to vigente. verificarStatusListUUID reads it immediately after each call.
        /// </summary>
        private bool _isVigente = false;

        private bool _isCancelado = false;

        /// <summary>
        /// Running totals that verificarAsync increments through addIsCancelado and addIsVigente;
        /// this class only adds to them.
        /// </summary>
        public int TotalCancelados { get; set; } = 0;

        public int TotalVigentes { get; set; } = 0;

        /// <summary>
        /// Row counter for the async list check. It starts at 1, is shown in progress and log text,
        /// and prefixes the change messages from verificarAsync.
        /// </summary>
        private int _count = 1;

        public StatusTodosViewModel(ParametrosEstatus parametrosEstatus, IDbConnection connection,
            ParametrosBusquedaSQL parametrosBusquedaSQLTodos = null, String SqlDescAscLocal = null,
            IStatusSATService statusService = null, 
            ICFDITodosService cfdiTodosService = null)
        {
            this._parametrosEstatus = parametrosEstatus;

            this._connection = connection;

            this._parametrosBusquedaSQLTodos = parametrosBusquedaSQLTodos;

            this._SqlDescAscTodos = SqlDescAscLocal;

            this._statusService = statusService ?? new StatusSATService();

            // The default list service works over the same connection and configuracion that the
            // checks later use for saving.
            this._CFDITodoslService = cfdiTodosService ?? new CFDITodosService(connection: this._connection, configuracion: this.configuracion);
        }

      
       


        /// <summary>
        /// Enum values other than Normal and Todos do nothing.
        /// </summary>
        public void checkTipoBusquedaStatus(TipoBusquedaStatusView tipoBusqueda)
        {

            switch (tipoBusqueda)
            {
                case TipoBusquedaStatusView.Normal:

                    this.verificarStatusUUID();

                    break;

                case TipoBusquedaStatusView.Todos:

                    this.verificarStatusListUUID();

                    break;

            }
        }

        /// <summary>
        /// Shows the progress worker with the UUID, runs verificar, stops the worker and then
        /// displays _mensaje. On any exception it stops the worker, logs the error and shows the
        /// exception message in the error form.
        /// </summary>
        private bool verificarStatusUUID()
        {


            _dowoker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);

            var rfcEmisor = "";

            var rfcReceptor = "";

            var uuid = "";

            var total = "";

            var isStatus = false;

            var status = "";

            try
            {
                rfcEmisor = this._parametrosEstatus.RFCEmisor;

                rfcReceptor = this._parametrosEstatus.RFCReceptor;

                uuid = this._parametrosEstatus.UUID;

                // The total is sent as text; verificar strips currency symbols and thousands
                // separators from it.
                total = this._parametrosEstatus.Total.ToString();

                status = this._parametrosEstatus.Estatus;

                // The worker is started before the blocking query so progress is visible during
                // it; both the success path and the catch stop it.
                this._dowoker.startThread();

                this._dowoker.Mensaje = "Consulta el comprobante " + uuid;

                isStatus = this.verificar(rfcEmisor, rfcReceptor, uuid, total, status);

                this._dowoker.stopThread();

                FormNotificacionConsulta.confirmacionForm(this._mensaje);


            }
            catch (Exception ex)
            {
                this._dowoker.stopThread();

                Common.Loggin.LoggerService.LogError("Error el consultar status en los Locales | Consulta | "  + ex.Message, TipoLog.LOG_INFO);

                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }

            return isStatus;
        }




        /// <summary>
        /// Queries the filtered list and checks each comprobante in turn on the calling thread,
        /// counting the changes to vigente and cancelado. At the end it logs and shows a summary.
        /// If the query returns null, nothing is shown.
        /// </summary>
        private void verificarStatusListUUID()
        {
            this._dowoker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);

            var isStatus = false;


            try
            {

                _parametrosBusquedaSQLTodos.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;

                var collection = this._CFDITodoslService.findAllWhereFull(this._parametrosBusquedaSQLTodos, this._SqlDescAscTodos);


                if (collection != null)
                {

                    // Count() walks the collection once to get the total, and the foreach walks it
                    // again.
                    int totalCollection = collection.Count();

                    int count = 1;

                    int totalStatusCambiadosVigentes = 0;

                    int totalStatusCambiadosCancelados = 0;

                    this._dowoker.startThread();

                    this._dowoker.Mensaje = "Se consultarán un total de: " + totalCollection.ToString();

                    foreach (var item in collection)
                    {

                        String rfcEmisor = "";

                        String rfcReceptor = "";

                        String uuid = "";

                        String total = "";

                        String status = "";

                        // Each item has its own try block, so one failed check is logged and the
                        // loop goes on with the next item.
                        try
                        {

                            rfcEmisor = item.RFCEmisor;

                            rfcReceptor = item.RFCReceptor;

                            uuid = item.UUID;

                            total = item.Total.ToString();

                            status = item.Status;

                            this._dowoker.Mensaje = "Consulta el comprobante " + uuid + " " + Environment.NewLine
                                + "N: " + count.ToString() + " - " + totalCollection.ToString() + " ";

                            isStatus = this.verificar(rfcEmisor, rfcReceptor, uuid, total, status);

                            // The flags are read right after verificar, which resets them at its
                            // start, so each changed comprobante adds exactly one to one counter.
                            // A check that throws skips these lines.
                            if(this._isVigente)
                            {
                                totalStatusCambiadosVigentes++;
                            }


                            if (this._isCancelado)
                            {
                                totalStatusCambiadosCancelados++;
                            }

                            // count is advanced only inside the try, so a failed item does not
                            // advance it. For example, if item 2 fails, item 3 is shown as "N: 2".
                            count++;

                            


                        }catch(Exception ex)
                        {

                        
                         Common.Loggin.LoggerService.LogError("Error en consultar el uuid " + uuid 

                                    + " count: " + count.ToString()

                                    + " | " + ex.Message, TipoLog.LOG_INFO);
                        }


                    }

                    this._dowoker.stopThread();


                    
                    // Summary of changes in this run only. For example, with 2 items changed to
                    // vigente and 1 to cancelado, it reads "Nuevos comprobantes vigentes: 2" and
                    // then "Nuevos comprobantes cancelados: 1".
                    var mensajeFinal = "Nuevos comprobantes vigentes: " + totalStatusCambiadosVigentes.ToString() + " " + Environment.NewLine
                        +" Nuevos comprobantes cancelados: " + totalStatusCambiadosCancelados.ToString();




                    Common.Loggin.LoggerService.LogInfo(mensajeFinal, TipoLog.LOG_INFO);

                    FormNotificacionConsulta.confirmacionForm(mensajeFinal);

                }

            }
            catch(Exception ex)
            {
                // Reached when the query or the setup fails; per-item failures are handled by the
                // inner catch.
                this._dowoker.stopThread();

                Common.Loggin.LoggerService.LogError("Error el consultar los status de todos los comprobantes ante el listado todos | Consulta | " + ex.Message, TipoLog.LOG_INFO);

                FormNotificacionConsultaError.confirmacionForm(ex.Message);
 
            }

        }


        /// <summary>
        /// Async form of the list check. It queries with getAllWhereAsync, runs the whole loop
        /// inside one Task.Run, awaits verificarAsync for each item in sequence, and stops early
        /// when cancellation is requested.
        /// </summary>
        public async Task verificarStatusListUUIDSATAsync()
        {

            var source = new System.Threading.CancellationTokenSource();

            this._dowoker = new DoWorkerFormInfoCargaSinAbortar(TipoLog.LOG_INFO);

            // The token source is handed to the worker. The loop reads its token after each item
            // and leaves when cancellation has been requested.
            this._dowoker.CancellationTokenSource = source;

            var token = source.Token;

            try
            {


                _parametrosBusquedaSQLTodos.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;

                // Only the filter is passed here; the order text is not used by this query.
                var collection = await this._CFDITodoslService.getAllWhereAsync(this._parametrosBusquedaSQLTodos);


                if (collection != null)
                {

                    int totalCollection = collection.Count();

                    int totalStatusCambiadosVigentes = 0;

                    int totalStatusCambiadosCancelados = 0;

                    this._dowoker.startThread();

                   

                    this._dowoker.Mensaje = "Se consultarán un total de: " + totalCollection.ToString();

                    List<Task> tasks = new List<Task>();
                    

                   
                    // Passing the token to Task.Run means that, if cancellation is already
                    // requested, the task never starts; awaiting it then throws, and the outer
                    // catch handles that.
                    tasks.Add(Task.Run(async () => {

                        foreach (var item in collection)
                        {

                            var rfcEmisor = "";

                            var rfcReceptor = "";

                            var uuid = "";

                            var total = "";

                            

                           

                                try
                                {
                                    rfcEmisor = item.RFCEmisor;

                                    rfcReceptor = item.RFCReceptor;

                                    uuid = item.UUID;

                                    total = item.Total.ToString();

                                    this._dowoker.Mensaje = "Consulta el comprobante " + uuid + " " + Environment.NewLine
                                        + "N: " + this._count.ToString() + " - " + totalCollection.ToString() + " ";

                                    (bool isVigente, bool isCancelado) = await this.verificarAsync(rfcEmisor, rfcReceptor, uuid, total);

                                    // The counters are driven by the tuple returned by
                                    // verificarAsync, not by the shared flags, and they live only
                                    // for this call.
                                    if (isVigente)
                                    {
                                        totalStatusCambiadosVigentes++;
                                    }

                                    if (isCancelado)
                                    {
                                        totalStatusCambiadosCancelados++;
                                    }



                                }
                                catch (Exception ex)
                                {
                                    Common.Loggin.LoggerService.LogError("Error en consultar el uuid " + uuid

                                                + " count: " + this._count.ToString()

                                                + " | " + ex.Message, TipoLog.LOG_INFO);
                                }
                            
                            // _count advances after the try, so failed items are numbered too. The
                            // third item processed shows "N: 3 - total".
                            this._count++;

                            // Cancellation is checked only after an item finishes, so the current
                            // check always completes. break ends the loop normally and the summary
                            // still shows the counts reached so far.
                            if (token.IsCancellationRequested)
                            {
                                System.Console.WriteLine("Method1 canceled");
                                break;
                            }
                        }

                    }, token));


                    
                    


                    // Checked once, right after scheduling; if cancellation was already requested,
                    // the method returns before any summary.
                    if (token.IsCancellationRequested)
                    {
                        System.Console.WriteLine("Method1 canceled");
                        return;
                    }

                    // Waits for the loop task, so stopThread and the summary run only after every
                    // item has been processed or the loop was cancelled.
                    await Task.WhenAll(tasks.ToArray());



                    this._dowoker.stopThread();



                    var mensajeFinal = "Nuevos comprobantes vigentes: " + totalStatusCambiadosVigentes.ToString() + " " + Environment.NewLine
                        + " Nuevos comprobantes cancelados: " + totalStatusCambiadosCancelados.ToString();

                    



                    Common.Loggin.LoggerService.LogInfo(mensajeFinal, TipoLog.LOG_INFO);

                    FormNotificacionConsulta.confirmacionForm(mensajeFinal);

                }

            }
            catch (Exception ex)
            {
                this._dowoker.stopThread();

                Common.Loggin.LoggerService.LogError("Error el consultar los status de todos los comprobantes ante el SAT | Consulta | " + ex.Message, TipoLog.LOG_INFO);

                FormNotificacionConsultaError.confirmacionForm(ex.Message);

            }

        }








        /// <summary>
        /// Builds the query for one comprobante and runs find, getMetadataEstatus and saveTodos on
        /// a fresh service, then asks that same instance whether the status changed. It sets
        /// _mensaje and at most one of the two flags. Any failure is rethrown as a new Exception
        /// whose message carries the UUID.
        /// </summary>
        private bool verificar(string rfcEmisor, string rfcReceptor, string uuid, string total, string status)
        {

            
            var isStatus = false;
            _isCancelado = false;
            _isVigente = false;

            try
            {

                // Removes $, commas, ¤ and £ from the total, so "$1,234.50" becomes "1234.50".
                total = total.Replace("$", "").Replace(",", "").Replace("¤", "").Replace("£", "");

               


                ParametrosConsultaModel parametrosModel = new ParametrosConsultaModel();

                parametrosModel.rfcEmisor = rfcEmisor;

                parametrosModel.rfcReceptor = rfcReceptor;

                parametrosModel.uuid = uuid;

                parametrosModel.total = total.ToString();


                // The proxy is used only when Proxy is set and IsProxy is exactly "true"; "True"
                // does not match. A port that is not a number makes Convert.ToInt32 throw, and the
                // catch rewraps that error.
                if (configuracion.Proxy != null)
                {
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel()
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true
                        };

                        parametrosModel.ProxyModel = proxyModel;

                    }
                }

                

                // A new service per call. The change checks below query this same instance after
                // find and save have run on it.
                _statusService = new StatusSATService();

                _statusService.find(parametrosModel);

                MetaStatus meta = _statusService.getMetadataEstatus(parametrosModel);

                _statusService.saveTodos(this._connection, configuracion, meta);


                // Vigente is checked first, so if both checks report true, the change is recorded
                // as vigente.
                if (_statusService.IsChangeVigente())
                {
                    _mensaje = "El UUID " + uuid + " se cambió a " + _statusService.getMensaje();

                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO);

                    _isVigente = true;

                }
                else if (_statusService.IsChangeCancelado())
                {
                    _mensaje = "El UUID " + uuid + " se cambió a " + _statusService.getMensaje();

                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO);

                    _isCancelado = true;

                }
                else
                {

                    _mensaje = "No se identificó ningún cambio de estatus";


                }

                return isStatus;
            }
            catch(Exception ex)
            {
                // Only the messages are kept, for example "Error en verificar el uuid X | inner
                // message"; the inner exception object is not attached.
                throw new Exception("Error en verificar el uuid " + uuid +  " | " + ex.Message + " ");
            }
        }


        /// <summary>
        /// Async form of verificar. It passes the UUID and the findAsync result to saveTodosAsync,
        /// returns (isVigente, isCancelado) with at most one of them true, and also updates the
        /// shared flags and the TotalVigentes and TotalCancelados counters.
        /// </summary>
        private async Task<(bool, bool)> verificarAsync(string rfcEmisor, string rfcReceptor, string uuid, string total)
        {

            bool isCancelado = false;

            bool isVigente = false;

            _isVigente = false;

            _isCancelado = false;

            try
            {

                total = total.Replace("$", "").Replace(",", "").Replace("¤", "").Replace("£", "");




                ParametrosConsultaModel parametrosModel = new ParametrosConsultaModel();

                parametrosModel.rfcEmisor = rfcEmisor;

                parametrosModel.rfcReceptor = rfcReceptor;

                parametrosModel.uuid = uuid;

                parametrosModel.total = total.ToString();


                if (configuracion.Proxy != null)
                {
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel()
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true
                        };

                        parametrosModel.ProxyModel = proxyModel;
                    }
                }



                _statusService = new StatusSATService();

                // The value from findAsync is passed on to saveTodosAsync together with the
                // metadata.
                var isStatus = await _statusService.findAsync(parametrosModel);

                MetaStatus meta = await _statusService.getMetadataEstatusdAsync(parametrosModel);

                await _statusService.saveTodosAsync(this._connection, uuid, isStatus, configuracion, meta);


                if (_statusService.IsChangeVigente())
                {
                    // The message starts with the current _count, tying the log line to the
                    // progress number.
                    _mensaje = $"{this._count} - El UUID {uuid} se cambió a {_statusService.getMensaje()}";

                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO);

                    isVigente = true;

                    _isVigente = true;

                    addIsVigente();


                }
                else if (_statusService.IsChangeCancelado())
                {
                    _mensaje = $"{this._count} - El UUID {uuid} se cambió a {_statusService.getMensaje()}";

                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO);

                    isCancelado = true;

                    _isCancelado = true;

                    addIsCancelado();

                }
                else
                {
                    _mensaje = "No se identificó ningún cambio de estatus";
                }


            }
            catch (Exception ex)
            {
                throw new Exception("Error en verificar el uuid " + uuid + " | " + ex.Message + " ");
            }

            // Both values are false when no change was found. Errors skip this line, because the
            // catch rethrows.
            return (isVigente, isCancelado);
        }


        /// <summary>
        /// Adds i to TotalCancelados; the default of 1 counts one comprobante.
        /// </summary>
        private void addIsCancelado(int i = 1)
        {
            this.TotalCancelados += i;
        }

        /// <summary>
        /// Adds i to TotalVigentes; the default of 1 counts one comprobante.
        /// </summary>
        private void addIsVigente(int i = 1)
        {
            this.TotalVigentes += i;
        }


    }

      
}
