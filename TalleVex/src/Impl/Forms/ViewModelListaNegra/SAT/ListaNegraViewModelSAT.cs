/*
 * Checks RFC values against a blacklist service and shows the outcome in notification forms,
 * either for one RFC taken from the current document or for every distinct RFC found in the SAT
 * listing. procesar picks the path from TipoBusquedaListaNegraView. The single path runs on the
 * caller's thread. The batch path loads all CFDI records through ICFDISATService, builds a
 * deduplicated RFC list and queries each RFC in one background task. Both paths build the same
 * request from ParametrosListaNegra (contracting credentials, ID, key and an optional proxy). Each
 * call replaces _doWorker, which drives the progress display, and only the single path sets _isOk.
 */
using Common.Loggin;
using Common.src.Model;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Impl.Forms.ViewModelListaNegra.SAT;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Contratos;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio;
using Negocio.src.Servicio.BlackList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.SAT
{
    /// <summary>
    /// The view model for one blacklist run: it is built with the run's parameters, processed once
    /// through procesar, and then asked for isOk().
    /// </summary>
    public class ListaNegraViewModelSAT : IListaNegraViewModelSAT
    {
        /// <summary>
        /// Holds the search mode, movement type, document RFCs, credentials, connection and
        /// configuration; it is read on every query and never replaced.
        /// </summary>
        private readonly ParametrosListaNegra _parametrosListaNegra;
        /// <summary>
        /// This object is changed in place by findAllCFDISATAsyncSinEnpaginado before the listing
        /// is fetched.
        /// </summary>
        private Common.src.Model.Parametros.ParametrosBusquedaSQL _parametrosBusquedaSQLSAT;
        private ICFDISATService _CFDISATService;
        /// <summary>
        /// Replaced on each path so that every run has its own progress worker.
        /// </summary>
        private IDoWorker _doWorker = null;
        /// <summary>
        /// Written only by procesarUnRFC, so after a batch run it still holds the result of an
        /// earlier single query.
        /// </summary>
        private bool _isOk = false;

        /// <summary>
        /// parametrosListaNegra must not be null, because the default service reads its Connection
        /// and Configuration here.
        /// </summary>
        public ListaNegraViewModelSAT(ParametrosListaNegra parametrosListaNegra, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQLSAT, ICFDISATService cFDISATService = null)
        {
            this._parametrosListaNegra = parametrosListaNegra;
            this._parametrosBusquedaSQLSAT = parametrosBusquedaSQLSAT;

            // When no service is injected, a CFDISATService is built on the same connection and
            // configuration, which lets tests supply their own implementation.
            this._CFDISATService = cFDISATService ?? new CFDISATService(parametrosListaNegra.Connection,
            _parametrosListaNegra.Configuracion, null);

        }

        public async Task procesar()
        {
            // Only Normal and Todos do any work. Any other value returns without a
            // message, and isOk() keeps its last value.
            switch (this._parametrosListaNegra.TipoBusquedaListaNegraView)
            {
                case Common.src.Enum.TipoBusquedaListaNegraView.Normal:
                    procesarUnRFC();
                    break;
                case Common.src.Enum.TipoBusquedaListaNegraView.Todos:
                    
                    await procesarVariosRFCsAsync();
                    break;
            }

        }

        private void procesarUnRFC()
        {
            // This worker is created before the RFC is chosen, but it is only started once an RFC
            // has been picked.
            this._doWorker = new DoWorkerFormInfoCarga(Common.src.Enum.TipoLog.LOG_INFO);
            string rfc = "";
            try
            {
                // An empty Movimiento means the document's direction is unknown, so the user is
                // asked to choose between issued and received.
                if (this._parametrosListaNegra.Movimiento == "")
                {
                    var formSeleccionadorTipo = new FormSeleccionadorTipo();
                    if (formSeleccionadorTipo.ShowDialog() == DialogResult.OK)
                    {
                        // An issued document is checked against its receiver and any other choice
                        // against its issuer. Choosing "emitida" queries RFCReceptor.
                        if (formSeleccionadorTipo.Tipo == "emitida")
                        {
                            rfc = this._parametrosListaNegra.RFCReceptor;
                        }
                        else
                        {
                            rfc = this._parametrosListaNegra.RFCEmisor;
                        }
                    }
                    else
                    {
                        // When the dialog is dismissed, the method returns before the worker
                        // starts, with no query, no message and _isOk unchanged.
                        return;
                    }
                }
                else
                {
                    if (this._parametrosListaNegra.Movimiento == "emitida")
                    {
                        rfc = this._parametrosListaNegra.RFCReceptor;
                    }
                    else if (this._parametrosListaNegra.Movimiento == "recibida")
                    {
                        rfc = this._parametrosListaNegra.RFCEmisor;
                    }
                    else
                    {
                        // Any Movimiento other than "emitida" or "recibida" falls back to the
                        // issuer, the same as "recibida".
                        rfc = this._parametrosListaNegra.RFCEmisor;
                    }
                }
                // The worker is started before the message is set, so the progress display exists
                // when the text arrives.
                this._doWorker.startThread();
                this._doWorker.Mensaje = "Consultando el RFC " + rfc + " en la Lista Negra";
                Common.src.Model.BlackList.ParametrosBlackListModel parametros = new Common.src.Model.BlackList.ParametrosBlackListModel();
                parametros.RFC = rfc;
                parametros.RFCContratacion = this._parametrosListaNegra.RFCContratacion;
                parametros.PasswordContratacion = this._parametrosListaNegra.PasswordContratacion;
                parametros.ID = this._parametrosListaNegra.Id;
                parametros.Key = this._parametrosListaNegra.Key;
                // The proxy is used only when IsProxy is exactly the string "true". A non-numeric
                // Port makes Convert.ToInt32 throw, and the catch below reports that as a query
                // error.
                if (this._parametrosListaNegra.Configuracion.Proxy.IsProxy == "true") {
                    ProxyModel proxy = new ProxyModel
                    {
                        Host = this._parametrosListaNegra.Configuracion.Proxy.Host,
                        Port = Convert.ToInt32(this._parametrosListaNegra.Configuracion.Proxy.Port),
                        IsProxy = true
                    };
                    parametros.Proxy = proxy;
                }
                // A new service instance is built for each query, so each consultar/save pair
                // works on its own state.
                IBlackListService blackService = new BlackListService(this._parametrosListaNegra.Connection, this._parametrosListaNegra.Configuracion, this._parametrosListaNegra.ProcedenciaListado, null, null, null, null, null, null, null, null);
                // A true result from consultar means the RFC was found. save is then called, and
                // its return value alone decides which form appears.
                if (blackService.consultar(parametros))
                {
                    bool blackList = blackService.save();

                    string mensajeFinal = "El RFC " + rfc + " se encuentra en la Lista Negra";
                    // The progress worker is stopped before any modal form opens, so the progress
                    // display and the result form are not shown together.
                    this._doWorker.stopThread();
                    // When save returns false, the user sees the "not listed" message, yet _isOk
                    // below is still set to true because the lookup itself succeeded.
                    if (blackList) {
                        var blackListNotificacion = new FormNotificacionListaNegra(this._parametrosListaNegra.Connection);
                        blackListNotificacion.confirmacionRFCForm(mensajeFinal, rfc);
                    } else {
                        string mensaje2 = "El RFC " + rfc + " no se encuentra en la Lista Negra";
                        FormNotificacionConsulta.confirmacionForm(mensaje2);
                    }

                    // The lookup completed, so isOk() reports success whichever form was shown.
                    this._isOk = true;
                }
                else
                {

                    // A negative lookup is treated as not OK, and it is also written to the debug
                    // log.
                    this._isOk = false;
                    this._doWorker.stopThread();
                    string mensaje = "El RFC " + rfc + " no se encuentra en la Lista Negra";
                    FormNotificacionConsulta.confirmacionForm(mensaje);
                    LoggerService.LogDebug(mensaje);
                }
            }
            catch (Exception sexception)
            {
                // This catch handles errors from the dialog, the proxy settings and the service.
                // It stops the worker, logs the error, shows the error form and marks the run as
                // not OK.
                this._doWorker.stopThread();
                LoggerService.LogError("Error el consultar el RFC: " + rfc + " en la Lista Negra | Consulta | " + sexception.Message);
                FormNotificacionConsultaError.confirmacionForm(sexception.Message);
                this._isOk = false;
            }
        }

        private async Task procesarVariosRFCsAsync()
        {

            // The source is given to the worker, and the loop below checks its token after each
            // RFC it handles.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

            this._doWorker = new DoWorkerFormInfoCargaSinAbortar(Common.src.Enum.TipoLog.LOG_INFO);
            this._doWorker.CancellationTokenSource = cancellationTokenSource;
            var token = cancellationTokenSource.Token;

            var rfc = "";
            List<string> listRFC = new List<string>();


            try
            {

                IEnumerable<CFDISatModel> cfdi = await findAllCFDISATAsyncSinEnpaginado();
                // When the listing is null or empty, the method ends without starting the worker
                // or showing any message.
                if (cfdi != null)
                {
                    if(cfdi.Count() > 0)
                    {
                        // Grouping by RFCEmisor gives one entry per distinct issuer RFC, sorted by
                        // key. The listReceptor query below does the same for receivers.
                        var listEmisor = from comprobante in cfdi
                                         group comprobante by comprobante.RFCEmisor into g
                                         orderby g.Key
                                         select new
                                         {
                                             rfc = g.Key,
                                             comprobantes = from y in g
                                                           orderby y.RFCEmisor
                                                           select y
                                         };

                        var listReceptor = from comprobante in cfdi
                                           group comprobante by comprobante.RFCReceptor into g
                                           orderby g.Key
                                           select new
                                           {
                                               rfc = g.Key,
                                               comprobantes = from y in g
                                                             orderby y.RFCReceptor
                                                             select y
                                           };

                        // Issuer IDs come first, then receiver IDs, each sorted. An ID that
                        // appears as both issuer and receiver is queried once.
                        foreach (var item in listEmisor)
                        {
                            listRFC.Add(item.rfc);
                        }
                        foreach (var item in listReceptor)
                        {
                            // For records A→B, A→C and B→A, the issuer keys are A and B and the
                            // receiver keys are A, B and C. Only C is added here, which gives A,
                            // B, C.
                            if (!listRFC.Contains(item.rfc))
                                listRFC.Add(item.rfc);
                        }


                        int countRFC = 0;
                        // count grows only after a query finishes without an exception. With 10
                        // RFCs and two done, the third RFC shows "N: 2 - 10".
                        int count = 0;
                        int totalRFCBlackList = 0;
                        int totalErrores = 0;
                        countRFC = listRFC.Count();
                        LoggerService.LogInfo(String.Format("Se consultará un total de {0} RFC's en la Lista Negra", countRFC));

                        // This list collects only the RFCs whose lookup was positive and whose
                        // save also returned true. It drives the final notification.
                        List<string> listaRFC = new List<string>();

                        this._doWorker.startThread();

                        List<Task> tasks = new List<Task>();
                        // One task walks the whole list in order, so the counters and listaRFC are
                        // only touched by this task until WhenAll returns. If the token is already
                        // cancelled when Task.Run is called, the task never runs, and awaiting it
                        // throws into the outer catch.
                        tasks.Add(Task.Run(async () =>
                        {
                            foreach (var rfcActual in listRFC)
                            {
                                try
                                {

                                    this._doWorker.Mensaje = "Consultando el RFC " + rfcActual + " en la Lista Negra" + Environment.NewLine + String.Format(" N: {0} - {1}", count, countRFC);

                                    Common.src.Model.BlackList.ParametrosBlackListModel parametros = new Common.src.Model.BlackList.ParametrosBlackListModel();
                                    parametros.RFC = rfcActual;
                                    parametros.RFCContratacion = this._parametrosListaNegra.RFCContratacion;
                                    parametros.PasswordContratacion = this._parametrosListaNegra.PasswordContratacion;
                                    parametros.ID = this._parametrosListaNegra.Id;
                                    parametros.Key = this._parametrosListaNegra.Key;

                                    if (this._parametrosListaNegra.Configuracion.Proxy.IsProxy == "true")
                                    {
                                        ProxyModel proxy = new ProxyModel
                                        {
                                            Host = this._parametrosListaNegra.Configuracion.Proxy.Host,
                                            Port = Convert.ToInt32(this._parametrosListaNegra.Configuracion.Proxy.Port),
                                            IsProxy = true
                                        };
                                        parametros.Proxy = proxy;
                                    }
                                    IBlackListService blackService = new BlackListService(this._parametrosListaNegra.Connection, this._parametrosListaNegra.Configuracion, this._parametrosListaNegra.ProcedenciaListado, null, null, null, null, null, null, null, null);
                                    // Positive lookups are saved right away, so RFCs found before
                                    // a later failure or cancel remain stored.
                                    if (await blackService.consultarAsync(parametros))
                                    {
                                        bool blackList = await blackService.saveAsync();

                                        string mensaje = "El RFC " + rfcActual + " esta en la Lista Negra";
                                        LoggerService.LogDebug(mensaje);
                                        this._doWorker.Mensaje = mensaje;
                                        totalRFCBlackList++;

                                        if (blackList)
                                        {
                                            listaRFC.Add(rfcActual);
                                        }

                                    }
                                    else
                                    {
                                        // On a negative result the service's delete is called for
                                        // this RFC before the message is logged.
                                        blackService.delete(rfcActual);
                                        string mensaje = "El RFC " + rfcActual + " no se encuentra en la Lista Negra";
                                        LoggerService.LogDebug(mensaje);
                                        this._doWorker.Mensaje = mensaje;
                                    }
                                    count++;

                                    // Cancellation is checked only after an RFC completes without
                                    // error. A cancel therefore stops the loop before the next
                                    // RFC, and the RFCs already handled keep their results.
                                    if (token.IsCancellationRequested)
                                    {
                                        Console.WriteLine("Method1 canceled");
                                        break;
                                    }
                                }
                                catch (Exception eSX)
                                {
                                    // A failing RFC is counted and logged with the current count,
                                    // and the loop goes on to the next RFC instead of ending the
                                    // batch.
                                    totalErrores++;
                                    LoggerService.LogError("Error en consultar el RFC " + rfcActual + " count " + count.ToString() + "  | " + eSX.Message);
                                }
                            }
                        }, token));

                        // This check runs right after the task is started, so it is only true if
                        // cancellation was already requested by then.
                        if (token.IsCancellationRequested)
                        {
                            Console.WriteLine("Method1 canceled");
                            return;
                        }

                        await Task.WhenAll(tasks.ToArray());

                        // The worker is stopped only after every RFC is handled, before any
                        // summary form is shown.
                        this._doWorker.stopThread();

                        if (totalErrores > 0)
                        {
                            // The error summary is shown first, and any positive results can still
                            // be shown after it.
                            FormNotificacionConsultaError.confirmacionForm(String.Format("No se pudo consultar {0} RFC's en la Lista Negra", totalErrores));
                        }

                        // The in-loop tally is replaced by the size of listaRFC, so the summary
                        // counts only RFCs whose save returned true.
                        totalRFCBlackList = listaRFC.Count();

                        if (totalRFCBlackList > 0)
                        {

                            // Two or more hits open the list form. Exactly one hit opens the
                            // single-RFC form with listaRFC[0].
                            if (totalRFCBlackList > 1)
                            {
                                string mensajeFinal = "Se encontrarón " + totalRFCBlackList.ToString() + " RFCs en la Lista Negra";
                                FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(this._parametrosListaNegra.Connection);
                                notificacionListaNegra.confirmacionListForm(mensajeFinal, listaRFC);
                            }
                            else
                            {
                                string mensajeFinal = "Se encontró " + totalRFCBlackList.ToString() + " RFC en la Lista Negra";
                                FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(this._parametrosListaNegra.Connection);
                                notificacionListaNegra.confirmacionRFCForm(mensajeFinal, listaRFC[0]);
                            }
                        }
                        else if (totalErrores == 0)
                        {
                            string mensajeFinal = "No se encontró ningún RFC en la Lista Negra";
                            FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // This catch covers failures while loading the listing and a cancelled task. It
                // does not change _isOk.
                this._doWorker.stopThread();
                LoggerService.LogError("Error el consultar el RFC: " + rfc + " en la Lista Negra | Consulta | " + ex.Message);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }

        private async Task<IEnumerable<CFDISatModel>> findAllCFDISATAsyncSinEnpaginado()
        {
            // The caller's search parameters are marked as coming from the SAT listing before the
            // query, and this change stays on the shared object.
            this._parametrosBusquedaSQLSAT.TipoProcedencia = Common.src.Enum.TipoProcedencia.LISTADO_SAT;

            // All matching rows are returned in one call without paging, and the batch loop then
            // works over the whole result.
            return await this._CFDISATService.getAllWhereAsync(this._parametrosBusquedaSQLSAT);
        }

        /// <summary>
        /// Reports the outcome of the last single-RFC run, or false if no such run has completed
        /// successfully.
        /// </summary>
        public bool isOk()
        {
            return this._isOk;
        }
    }
}
