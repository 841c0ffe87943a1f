/*
 * Checks invoice status with the SAT status service and saves each answer locally, either for the
 * single invoice in ParametrosEstatus or for every invoice the local listing query returns.
 * checkTipoBusquedaStatus picks a synchronous path. verificarStatusListUUIDLocalAsync is the
 * awaitable bulk path and the only one that raises TotalVigentes and TotalCancelados. Each invoice
 * goes through verificar or verificarAsync, which set the shared _isVigente, _isCancelado and
 * _mensaje fields that callers read right after. Each run starts a progress worker form first,
 * stops it at the end and reports in notification forms.
 */
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Linq;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Servicio.StatusSAT;
using Negocio.src.Servicio;
using AccesoDatos.src.Repositorios;
using Negocio;

namespace TalleVex.src.Impl.Status.Local
{
    /// <summary>
    /// Checks stored invoices against the status service, saves what it returns locally, and
    /// reports how many became valid or cancelled. The bulk checks run over the local listing.
    /// </summary>
    public class StatusLocalViewModel
    {

        /// <summary>
        /// Read from Startup when the instance is built. It supplies the proxy settings and is
        /// passed to the local service and to every save.
        /// </summary>
        Configuracion configuracion = Startup.Configuracion;

        private readonly ParametrosEstatus _parametrosEstatus;
        private readonly IDbConnection _connection;

        /// <summary>
        /// A fresh worker form is put here at the start of each check method, so it always refers
        /// to the worker of the latest run.
        /// </summary>
        private IDoWorker _dowoker;
        /// <summary>
        /// verificar and verificarAsync put a new StatusSATService here on every call, so a service
        /// passed to the constructor is kept only until the first check.
        /// </summary>
        private IStatusSATService _statusService;

        /// <summary>
        /// These hold the outcome of the most recent verificar or verificarAsync call. Both are
        /// reset to false at the start of each call and at most one is set, with vigente tested
        /// first.
        /// </summary>
        private bool _isVigente = false;
        private bool _isCancelado = false;
        /// <summary>
        /// Last status message from a check. verificarStatusUUIDLocal shows it after the single
        /// query.
        /// </summary>
        private string _mensaje;
        /// <summary>
        /// Progress number used only by the async path. Being a field, it keeps its value between
        /// runs on the same instance, so a second run continues from where the first one stopped.
        /// </summary>
        private int _count = 1;

        private ICFDILocalService _CFDILocalService;


        private ParametrosBusquedaSQL _parametrosBusquedaSQLLocal;
        private string _SqlDescAscLocal;

        /// <summary>
        /// Running totals that only verificarAsync raises, through addIsCancelado and addIsVigente.
        /// The synchronous paths leave them unchanged.
        /// </summary>
        public int TotalCancelados { get; set; } = 0;
        public int TotalVigentes { get; set; } = 0;

        /// <summary>
        /// Only the first two arguments are needed for a single check. The services default to a
        /// StatusSATService built with a null argument and a CFDILocalService over the same
        /// connection and configuration.
        /// </summary>
        public StatusLocalViewModel(ParametrosEstatus parametrosEstatus, IDbConnection connection, ParametrosBusquedaSQL parametrosBusquedaSQLLocal = null, string SqlDescAscLocal = null, IStatusSATService statusService = null, ICFDILocalService cfdiLocalService = null)
        {
            _parametrosEstatus = parametrosEstatus;
            _connection = connection;

            _parametrosBusquedaSQLLocal = parametrosBusquedaSQLLocal;
            _SqlDescAscLocal = SqlDescAscLocal;

            _statusService = statusService ?? new StatusSATService(null);
            _CFDILocalService = cfdiLocalService ?? new CFDILocalService(connection, configuracion);

        }

        public void checkTipoBusquedaStatus(TipoBusquedaStatusView tipoBusqueda)
        {

            switch (tipoBusqueda)
            {
                case TipoBusquedaStatusView.Normal:
                    verificarStatusUUIDLocal();
                    break;
                case TipoBusquedaStatusView.Todos:
                    verificarStatusListUUIDLocal();
                    break;
            }
        }

        /// <summary>
        /// Reads the invoice keys from _parametrosEstatus and runs one check while the worker form
        /// shows the UUID. It then shows _mensaje, which verificar has set to either the change
        /// message or the no-change text. On a failure the worker is stopped and the exception
        /// message goes to the error form.
        /// </summary>
        private bool verificarStatusUUIDLocal()
        {
            _dowoker = new DoWorkerFormInfoCarga();

            string rfcEmisor = "";
            string rfcReceptor = "";
            string uuid = "";
            string total = "";
            bool isStatus = false;
            string status = "";

            try
            {
                rfcEmisor = _parametrosEstatus.RFCEmisor;
                rfcReceptor = _parametrosEstatus.RFCReceptor;
                uuid = _parametrosEstatus.UUID;
                // Total becomes text here, and verificar then strips currency symbols and commas
                // from it.
                total = _parametrosEstatus.Total.ToString();
                status = _parametrosEstatus.Estatus;

                _dowoker.startThread();
                _dowoker.Mensaje = "Consulta el comprobante " + uuid;
                isStatus = verificar(rfcEmisor, rfcReceptor, uuid, total, status);
                _dowoker.stopThread();

                FormNotificacionConsulta.confirmacionForm(_mensaje);

            }
            catch (Exception ex)
            {
                _dowoker.stopThread();
                Common.Loggin.LoggerService.LogError("Error el consultar status en los Locales | Consulta | " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }

            return isStatus;
        }

        /// <summary>
        /// Queries the local listing with the stored filters and sort, then checks each invoice in
        /// turn on the calling thread. It counts how many turned vigente or cancelled from the
        /// flags verificar leaves behind. A failure on one invoice is logged and the loop moves on,
        /// while a failure in the query itself ends the run with the error form. If the query
        /// returns null, nothing is shown.
        /// </summary>
        private void verificarStatusListUUIDLocal()
        {
            _dowoker = new DoWorkerFormInfoCarga();


            bool isStatus = false;

            try
            {
                _parametrosBusquedaSQLLocal.TipoProcedencia = TipoProcedencia.LISTADO_LOCAL;

                var collection = _CFDILocalService.findAllWhereFull(_parametrosBusquedaSQLLocal, _SqlDescAscLocal);

                if (collection != null)
                {
                    int total = collection.Count();
                    int count = 1;
                    int totalStatusCambiadosVigentes = 0;
                    int totalStatusCambiadosCancelados = 0;

                    _dowoker.startThread();
                    _dowoker.Mensaje = "Se consultarán un total de: " + total;

                    foreach (CFDILocalModel item in collection)
                    {

                        string rfcEmisor = "";
                        string rfcReceptor = "";
                        string uuid = "";
                        string _total = "";
                        string status = "";

                        try
                        {
                            rfcEmisor = item.RFCEmisor;
                            rfcReceptor = item.RFCReceptor;
                            uuid = item.UUID;
                            _total = item.Total.ToString();
                            status = item.Status;

                            // The progress text shows the UUID and the position, for example "N: 3
                            // - 50" for the third invoice of fifty.
                            _dowoker.Mensaje = "Consulta el comprobante " + uuid + " " + Environment.NewLine + "N: " + count + " - " + total + " ";

                            isStatus = verificar(rfcEmisor, rfcReceptor, uuid, _total, status);

                            // The flags can be read here because verificar resets them on entry
                            // and sets them before it returns. If it throws, the catch skips these
                            // lines.
                            if (_isVigente) totalStatusCambiadosVigentes++;
                            if (_isCancelado) totalStatusCambiadosCancelados++;

                            // count advances only after a check succeeds, so after a failed
                            // invoice the next one shows the same position.
                            count++;
                        }
                        catch (Exception ex)
                        {
                            Common.Loggin.LoggerService.LogError("Error en consultar el uuid " + uuid + " count: " + count + " | " + ex.Message, TipoLog.LOG_INFO);
                        }

                    }

                    _dowoker.stopThread();

                    // Only changes are counted, so invoices whose status stayed the same add to
                    // neither total.
                    string mensajeFinal = "Nuevos comprobantes vigentes: " + totalStatusCambiadosVigentes + " " + Environment.NewLine + " Nuevos comprobantes cancelados: " + totalStatusCambiadosCancelados + "";

                    Common.Loggin.LoggerService.LogInfo(mensajeFinal, TipoLog.LOG_INFO, null);

                    FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                }

            }
            catch (Exception ex)
            {
                _dowoker.stopThread();
                Common.Loggin.LoggerService.LogError("Error el consultar los status de todos los comprobantes ante el Local | Consulta | " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }

        }

        /// <summary>
        /// Same bulk check as verificarStatusListUUIDLocal, but awaitable. It fetches with
        /// getAllWhereAsync without the sort text and runs the whole loop inside one Task.Run. The
        /// worker form is given the token source, and the loop stops after the current invoice once
        /// the token is cancelled.
        /// </summary>
        public async Task verificarStatusListUUIDLocalAsync()
        {
            CancellationTokenSource source = new CancellationTokenSource();
            _dowoker = new DoWorkerFormInfoCargaSinAbortar();
            _dowoker.CancellationTokenSource = source;
            CancellationToken token = source.Token;

            try
            {    
                _parametrosBusquedaSQLLocal.TipoProcedencia = TipoProcedencia.LISTADO_LOCAL;

                var collection = await _CFDILocalService.getAllWhereAsync(_parametrosBusquedaSQLLocal);

                if (collection != null)
                {
                    int totalCollection = collection.Count();
                    int totalStatusCambiadosVigentes = 0;
                    int totalStatusCambiadosCancelados = 0;

                    _dowoker.startThread();
                    _dowoker.Mensaje = "Se consultarán un total de: " + totalCollection;

                    var tasks = new List<Task>();

                    // Only one task is added, so the invoices are still checked one after another
                    // in the background. The two local counters are therefore updated by that
                    // single task alone and read after WhenAll.
                    tasks.Add(Task.Run(async () =>
                    {

                        foreach (CFDILocalModel item in collection)
                        {

                            string rfcEmisor = "";
                            string rfcReceptor = "";
                            string uuid = "";
                            string _total = "";

                            (bool isVigente, bool isCancelado) valor = (false, false); ;
                            try
                            {
                                rfcEmisor = item.RFCEmisor;
                                rfcReceptor = item.RFCReceptor;
                                uuid = item.UUID;
                                _total = item.Total.ToString();

                                _dowoker.Mensaje = "Consulta el comprobante " + uuid + " " + Environment.NewLine + "N: " + _count + " - " + totalCollection + " ";

                                // verificarAsync returns its flags as a tuple, so these counts do
                                // not depend on the shared fields.
                                valor = await verificarAsync(rfcEmisor, rfcReceptor, uuid, _total);

                                if (valor.isVigente) totalStatusCambiadosVigentes++;
                                if (valor.isCancelado) totalStatusCambiadosCancelados++;
                               
                                _count++;

                                // Cancellation is tested after each invoice's check, so the
                                // invoice in progress is finished and counted before the loop
                                // breaks. An invoice whose check threw skips this test and the
                                // loop goes on to the next one.
                                if (token.IsCancellationRequested)
                                {
                                    Console.WriteLine("Method1 canceled");
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                Common.Loggin.LoggerService.LogError("Error en consultar el uuid " + uuid + " count: " + _count + " | " + ex.Message, TipoLog.LOG_INFO);
                            }
                        }

                    }, token));

                    // This is tested right after the task is queued. If cancellation is already
                    // requested, the method returns at once without waiting for the loop or
                    // showing the summary.
                    if (token.IsCancellationRequested)
                    {
                        Console.WriteLine("Method1 canceled");
                        return;
                    }

                    // Once the loop ends, either by finishing or by cancellation, the worker is
                    // stopped and the totals are logged and shown.
                    await Task.WhenAll(tasks.ToArray());

                    _dowoker.stopThread();


                    string mensajeFinal = "Nuevos comprobantes vigentes: " + totalStatusCambiadosVigentes + " " + Environment.NewLine + " Nuevos comprobantes cancelados: " + totalStatusCambiadosCancelados + "";

                    Common.Loggin.LoggerService.LogInfo(mensajeFinal, TipoLog.LOG_INFO, null);

                    FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                }
            }
            catch (Exception ex)
            {
                _dowoker.stopThread();
                Common.Loggin.LoggerService.LogError("Error el consultar los status de todos los comprobantes ante el Local | Consulta | " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }

        /// <summary>
        /// Runs one status query and records its outcome. It resets the flags and strips "$", ",",
        /// "¤" and "£" from total, so "$1,234.50" is sent as "1234.50". It adds a proxy only when
        /// the configured IsProxy text is exactly "true". It then calls find, getMetadataEstatus
        /// and saveLocal on a fresh service, in that order, and the service's change checks set
        /// _mensaje and either _isVigente or _isCancelado.
        /// </summary>
        private bool verificar(string rfcEmisor, string rfcReceptor, string uuid, string total, string status)
        {
            bool isStatus = false;
            _isCancelado = false;
            _isVigente = false;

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
                    if(configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel();
                        proxyModel.Host = configuracion.Proxy.Host;
                        // Convert.ToInt32 throws on a non-numeric port, and that exception reaches
                        // the catch below like any service error.
                        proxyModel.Port = Convert.ToInt32(configuracion.Proxy.Port);
                        proxyModel.IsProxy = true;

                        parametrosModel.ProxyModel = proxyModel;
                    }
                }

                _statusService = new StatusSATService(null);
                _statusService.find(parametrosModel);
                var meta = _statusService.getMetadataEstatus(parametrosModel);

                _statusService.saveLocal(_connection, configuracion, meta);

                if (_statusService.IsChangeVigente())
                {
                    _mensaje = "El UUID " + uuid + " se cambió a " + _statusService.getMensaje();
                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO, null);
                    _isVigente = true;
                }
                else if (_statusService.IsChangeCancelado())
                {
                    _mensaje = "El UUID " + uuid + " se cambió a " + _statusService.getMensaje();
                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO, null);
                    _isCancelado = true;
                }
                else
                {
                    _mensaje = "No se identificó ningún cambio de estatus";
                }

                return isStatus;
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as a plain Exception whose message names the UUID and
                // keeps the original message. The original exception is not attached as the inner
                // exception.
                throw new Exception("Error en verificar el uuid " + uuid + " | " + ex.Message + " ");
            }
        }

        /// <summary>
        /// Async counterpart of verificar, with the same cleaning and proxy steps. It passes the
        /// uuid and findAsync's result to saveLocalAsync and prefixes the change message with
        /// _count, giving a message such as "3 - El UUID X se cambió a ...". It also raises
        /// TotalVigentes or TotalCancelados and returns (isVigente, isCancelado) in addition to
        /// setting the shared flags.
        /// </summary>
        private async Task<(bool, bool)> verificarAsync(string rfcEmisor, string rfcReceptor, string uuid, string total)
        {
            bool isCancelado = false;
            bool isVigente = false;
            _isVigente = false;
            _isCancelado  = false;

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
                        ProxyModel proxyModel = new ProxyModel();
                        proxyModel.Host = configuracion.Proxy.Host;
                        proxyModel.Port = Convert.ToInt32(configuracion.Proxy.Port);
                        proxyModel.IsProxy = true;

                        parametrosModel.ProxyModel = proxyModel;
                    }
                }

                _statusService = new StatusSATService(null);
                bool isStatus = await _statusService.findAsync(parametrosModel);

                var meta = await _statusService.getMetadataEstatusdAsync(parametrosModel);
                // The save runs after both the query and the metadata fetch, because it needs
                // findAsync's result and the metadata.
                await _statusService.saveLocalAsync(_connection, uuid, isStatus, configuracion, meta);

                if (_statusService.IsChangeVigente())
                {
                    _mensaje = string.Format("{0} - El UUID {1} se cambió a {2}", _count, uuid, _statusService.getMensaje());
                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO, null);
                    isVigente = true;
                    _isVigente = true;

                    addIsVigente();
                }
                else if (_statusService.IsChangeCancelado())
                {
                    _mensaje = string.Format("{0} - El UUID {1} se cambió a {2}", _count, uuid, _statusService.getMensaje());
                    Common.Loggin.LoggerService.LogInfo(_mensaje, TipoLog.LOG_INFO, null);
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

            return (isVigente, isCancelado);
        }

        /// <summary>
        /// Adds i, which defaults to 1, to the running total. Only verificarAsync calls these two
        /// helpers.
        /// </summary>
        private void addIsCancelado(int i=1) { 
            TotalCancelados += i;
        }

        private void addIsVigente(int i=1)
        {
            TotalVigentes += i;
        }
    }
}
