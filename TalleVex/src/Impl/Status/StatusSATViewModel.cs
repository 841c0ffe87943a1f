using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Parametros;
using ConsultaEstatusCFDI;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Contratos;
using Negocio.src.Servicio.StatusSAT;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Negocio;

namespace TalleVex.src.Impl.Status
{
    public class StatusSATViewModel
    {
        /// <summary>
        /// Data for the single comprobante check. It is read only by verificarStatusUUIDSAT.
        /// </summary>
        private readonly Common.src.Model.ParametrosEstatus _parametrosEstatus;
        private readonly System.Data.IDbConnection _connection;
        /// <summary>
        /// Replaced at the start of every check method. Both the success path and the catch blocks
        /// call stopThread on whichever instance is current.
        /// </summary>
        private IDoWorker _dowoker;
        /// <summary>
        /// The instance chosen in the constructor lasts only until the first verification, because
        /// verificar and verificarAsync both assign a new StatusSATService() here.
        /// </summary>
        private IStatusSATService _statusService;
        /// <summary>
        /// Must be non-null for both list paths. A null here throws NullReferenceException inside
        /// their try blocks, so the user sees the error form.
        /// </summary>
        private ParametrosBusquedaSQL? _parametrosBusquedaSQLSAT;
        /// <summary>
        /// Sort fragment. Only the synchronous list query (findAllWhereFull) receives it.
        /// </summary>
        private string? _SqlDescAscSAT;
        private ICFDISATService _CFDISATService;
        /// <summary>
        /// Result text of the last verificar call. The single check shows it once the worker stops.
        /// </summary>
        private string? _mensaje;
        /// <summary>
        /// Captured from Startup.Configuracion when the view model is created. It supplies the
        /// proxy settings and is passed to the services.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// Set by the last verification call. The synchronous list reads these flags after each
        /// item to update its counters.
        /// </summary>
        private bool _isVigente = false;
        private bool _isCancelado = false;
        /// <summary>
        /// Position counter for the async list. It starts at 1 and is never reset, so a second
        /// async run on the same instance keeps counting from where the first stopped.
        /// </summary>
        private int _count = 1;

        /// <summary>
        /// Only verificarAsync increments this, through addIsCancelado. The synchronous paths never
        /// change it.
        /// </summary>
        public int TotalCancelados { get; set; } = 0;

        public int TotalVigentes { get; set; } = 0;

        /// <summary>
        /// Optional services default to concrete implementations built on the same connection.
        /// </summary>
        public StatusSATViewModel(Common.src.Model.ParametrosEstatus parametrosEstatus, System.Data.IDbConnection connection, Common.src.Model.Parametros.ParametrosBusquedaSQL? parametrosBusquedaSQLSAT = null, string? SqlDescAscSAT = null, IStatusSATService? statusService = null, ICFDISATService? cfdiSATService = null)
        {
            _parametrosEstatus = parametrosEstatus;
            _connection = connection;
            _parametrosBusquedaSQLSAT = parametrosBusquedaSQLSAT;
            _SqlDescAscSAT = SqlDescAscSAT;
            _statusService = statusService ?? new StatusSATService(connection);
            _CFDISATService = cfdiSATService ?? new Negocio.src.Servicio.CFDISATService(connection, configuracion);
        }

        public void checkTipoBusquedaStatus(TipoBusquedaStatusView tipoBusqueda)
        {
            switch (tipoBusqueda)
            {
                case TipoBusquedaStatusView.Normal:
                    verificarStatusUUIDSAT();
                    break;
                case TipoBusquedaStatusView.Todos:
                    verificarStatusListUUIDSAT();
                    break;
                default:
                    break;
            }
        }

        private void verificarStatusUUIDSAT()
        {
            // The worker is started before the progress message is set and stopped before the
            // result form opens, so progress is gone when the result appears.
            _dowoker = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            var rfcEmisor = "";
            var rfcReceptor = "";
            var UUID = "";
            var total = "";
            try
            {
                // The ! operators only silence nullability warnings. Null values reach verificar
                // unchecked.
                rfcEmisor = _parametrosEstatus.RFCEmisor!;
                rfcReceptor = _parametrosEstatus.RFCReceptor!;
                UUID = _parametrosEstatus.UUID!;
                // Total is turned into text here. verificar strips currency symbols and thousands
                // separators from that text.
                total = _parametrosEstatus.Total.ToString()!;
                _dowoker.startThread();
                _dowoker.Mensaje = "Consulta el comprobante " + UUID;
                verificar(rfcEmisor, rfcReceptor, UUID, total);
                _dowoker.stopThread();
                // _mensaje is always set when verificar returns without throwing, either to a
                // change message or to the no-change text.
                FormNotificacionConsulta.confirmacionForm(_mensaje!);
            }
            catch (Exception ex)
            {
                // Stops the worker on failure too, so the progress display does not stay open
                // behind the error form.
                _dowoker.stopThread();
                LoggerService.LogError("Error el consultar status ante el SAT | Consulta | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }

        public async Task verificarStatusListUUIDSATAsync()
        {
            // The loop stops early only if this source is cancelled through the
            // CancellationTokenSource it hands to the worker.
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            _dowoker = new DoWorkerFormInfoCargaSinAbortar(TipoLog.LOG_INFO);
            _dowoker.CancellationTokenSource = tokenSource;
            CancellationToken ct = tokenSource.Token;
            try
            {
                // Sets TipoProcedencia on the shared parameters object before the query. Later
                // queries that use the same object see the change.
                _parametrosBusquedaSQLSAT!.TipoProcedencia = TipoProcedencia.LISTADO_SAT;
                // Unlike the synchronous path, this query does not receive _SqlDescAscSAT.
                IEnumerable<CFDISatModel>? collection = await _CFDISATService.getAllWhereAsync(_parametrosBusquedaSQLSAT!);
                // A null collection ends the method silently: the worker never starts and no form
                // is shown.
                if (collection is not null)
                {
                    // Count() walks the sequence once. The loop then walks it again.
                    int totalCollection = collection.Count();
                    int totalStatusCambiadosVigentes = 0;
                    int totalStatusCambiadosCancelados = 0;
                    _dowoker.startThread();
                    _dowoker.Mensaje = "Se consultarán un total de: " + totalCollection.ToString();

                    // Only one task is ever added. Items are processed one after another inside
                    // it, each verification awaited before the next begins.
                    var tasks = new List<Task>();
                    // The token is passed to Task.Run as well. If it is already cancelled before
                    // the task starts, the task never runs and WhenAll throws, which the outer
                    // catch handles.
                    tasks.Add(Task.Run(async () =>
                    {
                        foreach (var model in collection)
                        {
                            var rfcEmisor = "";
                            var rfcReceptor = "";
                            var UUID = "";
                            var total = "";
                            var dataCancelado = (isVigente: false, isCancelado: false);

                            try
                            {
                                rfcEmisor = model.RFCEmisor;
                                rfcReceptor = model.RFCReceptor;
                                UUID = model.UUID;
                                total = model.Total.ToString()!;

                                // Uses the _count field, so the shown position also includes items
                                // from earlier runs on this instance.
                                _dowoker.Mensaje = "Consulta el comprobante " + UUID + " " + System.Environment.NewLine + "N: " + _count.ToString() + " - " + totalCollection.ToString() + " ";

                                // A failure is logged and the loop moves on. _count and the totals
                                // are not incremented for that item, so the shown N stays on the
                                // failed position.
                                dataCancelado = await verificarAsync(rfcEmisor, rfcReceptor, UUID, total);
                                if (dataCancelado.isVigente)
                                {
                                    totalStatusCambiadosVigentes++;
                                }
                                if (dataCancelado.isCancelado)
                                {
                                    totalStatusCambiadosCancelados++;
                                }

                                _count++;
                            }
                            catch (Exception ex)
                            {
                                LoggerService.LogError("Error en consultar el uuid " + UUID + " count: " + _count.ToString() + " | " + ex.Message, TipoLog.LOG_INFO);
                            }

                            // Checked after every item, failed or not. Breaking here still leads
                            // to stopThread and a final message with the partial totals.
                            if (ct.IsCancellationRequested)
                            {
                                // another thread decided to cancel
                                Console.WriteLine("Method1 canceled");
                                break;
                            }
                        }
                    }, _dowoker.CancellationTokenSource.Token));

                    // Checked right after the task is scheduled. Returning here skips stopThread,
                    // the log and the final form.
                    if (ct.IsCancellationRequested)
                    {
                        Console.WriteLine("Method1 canceled");
                        return;
                    }

                    await Task.WhenAll(tasks.ToArray());

                    _dowoker.stopThread();

                    // For example, 3 items changed to vigente and 1 to cancelado gives "Nuevos
                    // comprobantes vigentes: 3", a new line, then " Nuevos comprobantes
                    // cancelados: 1".
                    var mensajeFinal = "Nuevos comprobantes vigentes: " + totalStatusCambiadosVigentes.ToString() + " " + System.Environment.NewLine + " Nuevos comprobantes cancelados: " + totalStatusCambiadosCancelados.ToString();

                    LoggerService.LogInfo(mensajeFinal, TipoLog.LOG_INFO);

                    FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                }
            }
            catch (Exception ex)
            {
                _dowoker.stopThread();
                LoggerService.LogError("Error el consultar los status de todos los comprobantes ante el SAT | Consulta | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }

        public void verificarStatusListUUIDSAT()
        {
            _dowoker = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            try
            {
                _parametrosBusquedaSQLSAT!.TipoProcedencia = TipoProcedencia.LISTADO_SAT;
                // Synchronous query. It includes the sort fragment and is enumerated twice: once
                // by Count() and once by the foreach.
                IEnumerable<CFDISatModel>? collection = _CFDISATService.findAllWhereFull(_parametrosBusquedaSQLSAT!, _SqlDescAscSAT);

                if (collection is not null)
                {
                    int totalCollection = collection.Count();
                    // The local position for the progress message starts at 1 and only moves after
                    // a successful verification.
                    int count = 1;
                    int totalStatusCambiadosVigentes = 0;
                    int totalStatusCambiadosCancelados = 0;
                    _dowoker.startThread();
                    _dowoker.Mensaje = "Se consultarán un total de: " + totalCollection.ToString();
                    foreach (CFDISatModel model in collection)
                    {
                        var rfcEmisor = "";
                        var rfcReceptor = "";
                        var UUID = "";
                        var total = "";
                        try
                        {
                            rfcEmisor = model.RFCEmisor;
                            rfcReceptor = model.RFCReceptor;
                            UUID = model.UUID;
                            total = model.Total.ToString();

                            _dowoker.Mensaje = "Consulta el comprobante " + UUID + " " + System.Environment.NewLine + "N: " + count.ToString() + " - " + totalCollection.ToString() + " ";
                            // verificar clears both flags before its try block, so after a throw
                            // they stay false. The catch skips the counter updates in any case.
                            verificar(rfcEmisor, rfcReceptor, UUID, total);
                            if (_isVigente)
                            {
                                totalStatusCambiadosVigentes++;
                            }
                            if (_isCancelado)
                            {
                                totalStatusCambiadosCancelados++;
                            }
                            count++;
                        }
                        catch (Exception ex)
                        {
                            // Logs the failing UUID and position, then continues with the next
                            // item. One bad row does not stop the run.
                            LoggerService.LogError("Error en consultar el uuid " + UUID + " count: " + count.ToString() + " | " + ex.Message, TipoLog.LOG_INFO);
                        }

                    }
                    // Runs once the whole collection is done. An exception escaping the loop setup
                    // is handled by the catch below, which also stops the worker.
                    _dowoker.stopThread();

                    var mensajeFinal = "Nuevos comprobantes vigentes: " + totalStatusCambiadosVigentes.ToString() + " " + System.Environment.NewLine + " Nuevos comprobantes cancelados: " + totalStatusCambiadosCancelados.ToString();

                    LoggerService.LogInfo(mensajeFinal, TipoLog.LOG_INFO);

                    FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                }
            }
            catch (Exception ex)
            {
                _dowoker.stopThread();
                LoggerService.LogError("Error el consultar los status de todos los comprobantes ante el SAT | Consulta | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }

        private void verificar(string rfcEmisor, string rfcReceptor, string uuid, string total)
        {

            // Cleared first so that readers of the flags never see a result left over from the
            // previous comprobante.
            _isCancelado = false;
            _isVigente = false;
            try
            {
                // For example, "$1,234.50" becomes "1234.50". Other symbols or formats, such as a
                // decimal comma, pass through unchanged.
                total = total.Replace("$", "").Replace(",", "").Replace("¤", "").Replace("£", "");

                ParametrosConsultaModel parametrosModel = new ParametrosConsultaModel()
                {
                    rfcEmisor = rfcEmisor,
                    rfcReceptor = rfcReceptor,
                    uuid = uuid,
                    total = total.ToString()
                };

                if (configuracion.Proxy is not null)
                {
                    // The proxy is used only when IsProxy is exactly the lowercase string "true".
                    // A non-numeric Port makes Convert.ToInt32 throw, which the catch below wraps.
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel()
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true,
                        };
                        parametrosModel.ProxyModel = proxyModel;
                    }
                }

                // A new instance without a connection, made on every call. The IsChange and
                // getMensaje calls below read this instance's state after saveSAT.
                _statusService = new StatusSATService();

                Boolean isStatus = _statusService.find(parametrosModel);

                MetaStatus meta = _statusService.getMetadataEstatus(parametrosModel);

                // Saves before reading the change checks, which run on the same service instance
                // afterwards.
                _statusService.saveSAT(_connection, configuracion, meta);

                // The vigente check comes first. If both checks were true, only vigente would be
                // counted.
                if (_statusService.IsChangeVigente())
                {
                    _mensaje = "El UUID " + uuid + " se cambió a " + _statusService.getMensaje()!;
                    LoggerService.LogInfo(_mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                    _isVigente = true;
                }
                else if (_statusService.IsChangeCancelado())
                {
                    _mensaje = "El UUID " + uuid + " se cambió a " + _statusService.getMensaje()!;
                    LoggerService.LogInfo(_mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                    _isCancelado = true;
                }
                else
                {
                    _mensaje = "No se identificó ningún cambio de estatus";
                }
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as a plain Exception whose message carries the UUID
                // and the original message. List callers log it, and the single check shows it.
                throw new Exception("Error en verificar el uuid " + uuid + " | " + ex.Message + " ");
            }
        }

        /// <summary>
        /// Returns the flags as a tuple. It also sets the shared fields, _mensaje and the public
        /// totals, and passes uuid and the find result to saveSATAsync.
        /// </summary>
        private async Task<(bool isVigente, bool isCancelado)> verificarAsync(string rfcEmisor, string rfcReceptor, string uuid, string total)
        {

            bool isCancelado = false;
            bool isVigente = false;
            _isVigente = false;
            _isCancelado = false;
            try
            {
                total = total.Replace("$", "").Replace(",", "").Replace("¤", "").Replace("£", "");

                ParametrosConsultaModel parametrosModel = new ParametrosConsultaModel()
                {
                    rfcEmisor = rfcEmisor,
                    rfcReceptor = rfcReceptor,
                    uuid = uuid,
                    total = total.ToString()
                };

                if (configuracion.Proxy is not null)
                {
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel()
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true,
                        };
                        parametrosModel.ProxyModel = proxyModel;
                    }
                }

                _statusService = new StatusSATService();

                bool isStatus = await _statusService.findAsync(parametrosModel);

                MetaStatus meta = await _statusService.getMetadataEstatusdAsync(parametrosModel);

                // Needs the results of both awaits above, so find, metadata and save run strictly
                // in order.
                await _statusService.saveSATAsync(_connection, uuid, isStatus, configuracion, meta);

                if (_statusService.IsChangeVigente())
                {
                    // Message is prefixed with the current _count, matching the position shown in
                    // the progress text.
                    _mensaje = _count + " - El UUID " + uuid + " se cambió a " + _statusService.getMensaje()!;
                    LoggerService.LogInfo(_mensaje, Common.src.Enum.TipoLog.LOG_INFO);
                    isVigente = true;
                    _isVigente = true;
                    // Besides the returned tuple, this raises the public TotalVigentes that
                    // callers can read after the run.
                    addIsVigente();                    
                }
                else if (_statusService.IsChangeCancelado())
                {
                    _mensaje = _count + " - El UUID " + uuid + " se cambió a " + _statusService.getMensaje()!;
                    LoggerService.LogInfo(_mensaje, Common.src.Enum.TipoLog.LOG_INFO);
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

            // Both values stay false when no change is detected. The catch rethrows instead of
            // returning.
            return (isVigente,isCancelado);
        }

        /// <summary>
        /// Adds i, which defaults to 1, to the public total. The only callers pass no argument.
        /// </summary>
        private void addIsCancelado(int i = 1)
        {
            TotalCancelados = TotalCancelados + i;
        }

        private void addIsVigente(int i = 1)
        {
            TotalVigentes = TotalVigentes + i;
        }
    }
}
