/*
 * Runs blacklist lookups of taxpayer IDs for the local listing and reports the outcome in
 * notification forms. procesar picks one of two paths from the search type: a single lookup of one
 * ID taken from the selected voucher, or a bulk lookup over every ID that appears as emitter or
 * receiver in the unpaged local voucher query. Both paths build a ParametrosBlackListModel with
 * the contract credentials and an optional proxy, ask BlackListService to consult, and then save
 * or delete. Both also drive a progress worker that is stopped before the result forms appear.
 */
using AccesoDatos.src.Contratos;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio;
using Negocio.src.Servicio.BlackList;
using Negocio.src.Servicio.ConfiguracionData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Negocio;

namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.Local
{
    public class ListaNegraViewModelLocal: IListaNegraViewModelLocal
    {
        /// <summary>
        /// Supplies the IDs, movement, contract credentials, connection, listing origin and proxy
        /// settings read by both lookup paths.
        /// </summary>
        private readonly ParametrosListaNegra _parametrosListaNegra;

        /// <summary>
        /// Holds the query filters for the bulk path; findAllCFDISATAsyncSinEnpaginado overwrites
        /// its TipoProcedencia before each query.
        /// </summary>
        private ParametrosBusquedaSQL _parametrosBusquedaSQLLocal;

        private ICFDILocalService _CFDILocalService;

        /// <summary>
        /// The progress window for the current run; each path creates a fresh worker before using
        /// it.
        /// </summary>
        private IDoWorker _doWorker = null ;

        /// <summary>
        /// Set only by procesarUnRFC: true when the service found the ID, false after a negative
        /// answer or an error.
        /// </summary>
        private bool _isOk = false;

        /// <summary>
        /// Field initializers run before the constructor body, so this copy of
        /// Startup.Configuracion is already set when the default CFDILocalService is built.
        /// </summary>
        private  Configuracion configuracion = Startup.Configuracion;

        public ListaNegraViewModelLocal(ParametrosListaNegra parametrosListaNegra, ParametrosBusquedaSQL parametrosBusquedaSQLLocal, ICFDILocalService cFDILocalService = null)
        {
            _parametrosListaNegra = parametrosListaNegra;
            _parametrosBusquedaSQLLocal = parametrosBusquedaSQLLocal;
            // A service passed in is used as given; only a null argument builds one from the
            // connection and this configuration.
            _CFDILocalService = cFDILocalService ?? new CFDILocalService(parametrosListaNegra.Connection, configuracion);
        }

        public async Task procesar()
        {
            switch(_parametrosListaNegra.TipoBusquedaListaNegraView)
            {
                case TipoBusquedaListaNegraView.Normal:
                    this.procesarUnRFC();
                    break;
                
                case TipoBusquedaListaNegraView.Todos:
                    await procesarVariosRFCsAsync();
                    break;
            }
        }

        private void procesarUnRFC()
        {
            _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            string rfc = "";
            try
            {
                // An empty Movimiento asks the user which side the voucher is on. Cancelling the
                // dialog returns before the worker starts, so there is nothing to stop, and _isOk
                // keeps its previous value.
                if(_parametrosListaNegra.Movimiento == "")
                {
                    FormSeleccionadorTipo seleccionadorForm = new FormSeleccionadorTipo();
                    if(seleccionadorForm.ShowDialog() == DialogResult.OK )
                    {
                        // The ID checked is the other party: the receiver for an issued voucher,
                        // otherwise the emitter.
                        if(seleccionadorForm.Tipo == "emitida")
                        {
                            rfc = _parametrosListaNegra.RFCReceptor;
                        }
                        else
                        {
                            rfc = _parametrosListaNegra.RFCEmisor;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Only "emitida" selects the receiver. "recibida", null and any other value
                    // select the emitter, since a null Movimiento is not equal to the empty string
                    // and falls through to this branch.
                    if(_parametrosListaNegra.Movimiento == "emitida")
                    {
                        rfc = _parametrosListaNegra.RFCReceptor;
                    }
                    else if(_parametrosListaNegra.Movimiento == "recibida")
                    {
                        rfc = _parametrosListaNegra.RFCEmisor;
                    }
                    else
                    {
                        rfc = _parametrosListaNegra.RFCEmisor;
                    }
                }

                _doWorker.startThread();

                _doWorker.Mensaje = $"Consultando el RFC {rfc} en la Lista Negra";

                ParametrosBlackListModel parametros = new ParametrosBlackListModel();
                parametros.RFC = rfc;
                parametros.RFCContratacion = _parametrosListaNegra.RFCContratacion;
                parametros.PasswordContratacion = _parametrosListaNegra.PasswordContratacion;
                parametros.ID = _parametrosListaNegra.Id;
                parametros.Key = _parametrosListaNegra.Key;

                // The proxy is used only when IsProxy is exactly "true". Convert.ToInt32 turns a
                // null port into 0 and throws FormatException on non-numeric text, which the catch
                // below reports.
                if (_parametrosListaNegra.Configuracion.Proxy.IsProxy == "true")
                {
                    ProxyModel proxy = new ProxyModel()
                    {
                        Host = _parametrosListaNegra.Configuracion.Proxy.Host,
                        Port = Convert.ToInt32(_parametrosListaNegra.Configuracion.Proxy.Port),
                        IsProxy = true,
                    };
                    parametros.Proxy = proxy;
                }
                IBlackListService blackService = new BlackListService(_parametrosListaNegra.Connection, configuracion,_parametrosListaNegra.ProcedenciaListado);
                // consultar decides the outcome, and save's return value decides which
                // notification appears; the worker is stopped before either form opens.
                if (blackService.consultar(parametros))
                {
                    bool blackList = blackService.save();

                    string mensaje = $"El RFC {rfc} se encuentra en la Lista Negra";
                    _doWorker.stopThread();
                    if (blackList)
                    {
                        FormNotificacionListaNegra listaNegra = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
                        listaNegra.confirmacionRFCForm(mensaje, rfc);
                    }
                    else
                    {
                        string mensajeFinal = $"El RFC {rfc} no se encuentra en la Lista Negra";
                        FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                    }
                    // _isOk reflects consultar only, so it is true even when save returned false
                    // and the not-found message was shown.
                    this._isOk = true;
                }
                else
                {
                    this._isOk = false;
                    _doWorker.stopThread();
                    string mensajeFinal = $"El RFC {rfc} no se encuentra en la Lista Negra";
                    FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                    LoggerService.LogDebug(mensajeFinal, TipoLog.LOG_INFO);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the port conversion or a service call, closes the worker,
                // logs the error, shows the exception message and clears _isOk.
                _doWorker.stopThread();
                LoggerService.LogError($"Error el consultar el RFC: {rfc} en la Lista Negra | Consulta | " + ex.Message, TipoLog.LOG_INFO);
                TalleVex.src.Formularios.Notificacion.FormNotificacionConsultaError.confirmacionForm(ex.Message);
                _isOk = false;
            }
        }

        private async Task procesarVariosRFCsAsync()
        {
            // The worker receives this token source. The loop below checks its token after each ID
            // and leaves when cancellation has been requested.
            CancellationTokenSource source = new CancellationTokenSource();
            _doWorker = new DoWorkerFormInfoCargaSinAbortar(TipoLog.LOG_INFO);
            _doWorker.CancellationTokenSource = source;
            CancellationToken token = source.Token;
            string rfc = "";
            List<string> listRFC = new List<string>();
            try
            {
                var cfdi = await this.findAllCFDISATAsyncSinEnpaginado();

                // A null or empty result ends the method without starting the worker or showing
                // any message.
                if(cfdi != null)
                {
                    if (cfdi.Count() > 0)
                    {
                        // Grouping only yields the distinct keys in sorted order, and Grupo is
                        // never read. For example, emitters A, B, A and receivers B, C give the
                        // list A, B, C, so an ID that appears on both sides is queried once.
                        var listEmisor = cfdi.GroupBy(comprobante => comprobante.RFCEmisor)
                                .OrderBy(grupo => grupo.Key)
                                .Select(g => new {
                                        Key = g.Key,
                                        Grupo = g.OrderBy(y => y.RFCEmisor)
                                });

                        var listReceptor = cfdi.GroupBy(comprobante => comprobante.RFCReceptor)
                                .OrderBy(grupo => grupo.Key)
                                .Select(g => new {
                                        Key = g.Key,
                                        Grupo = g.OrderBy(y => y.RFCReceptor)
                                });

                        // Emitters come first in sorted order, followed by IDs that appear only as
                        // receivers. For example, emitters B, D and receivers A, D are looked up
                        // as B, D, A.
                        foreach (var sat in listEmisor)
                        {
                            listRFC.Add(sat.Key);
                        }
                        foreach (var sat in listReceptor)
                        {
                            if (!listRFC.Contains(sat.Key))
                                listRFC.Add(sat.Key);
                        }

                        // count holds the number of IDs already handled and is shown before it is
                        // incremented. With three IDs, the progress text reads 0 - 3, 1 - 3 and 2
                        // - 3.
                        int countRFC = 0;
                        int count = 0;
                        int totalRFCBlackList = 0;
                        int totalErrores = 0;

                        countRFC =  listRFC.Count();

                        LoggerService.LogInfo($"Se consultará un total de {countRFC} RFC's en la Lista Negra", TipoLog.LOG_INFO);

                        // Collects only the IDs whose save returned true; these decide the final
                        // notification.
                        List<string> listaRFC = new List<string>();

                        List<Task> tasks = new List<Task>();
                        // The whole loop runs as one thread-pool task. count, totalErrores and
                        // listaRFC are captured locals that the task updates, and they are read
                        // here only after WhenAll has awaited it.
                        tasks.Add(Task.Run(async () => 
                        {
                            _doWorker.startThread();
                            foreach (string sat in listRFC)
                            {
                                try
                                {
                                    _doWorker.Mensaje = $"Consultando el RFC {sat} en la Lista Negra" + Environment.NewLine  + $" N: {count} - {countRFC}";
                                    ParametrosBlackListModel parametros = new ParametrosBlackListModel();
                                    parametros.RFC = sat;
                                    parametros.RFCContratacion = _parametrosListaNegra.RFCContratacion;
                                    parametros.PasswordContratacion = _parametrosListaNegra.PasswordContratacion;
                                    parametros.ID = _parametrosListaNegra.Id;
                                    parametros.Key = _parametrosListaNegra.Key;

                                    if (_parametrosListaNegra.Configuracion.Proxy.IsProxy == "true")
                                    {
                                        ProxyModel proxy = new ProxyModel()
                                        {
                                            Host = _parametrosListaNegra.Configuracion.Proxy.Host,
                                            Port = Convert.ToInt32(_parametrosListaNegra.Configuracion.Proxy.Port),
                                            IsProxy = true,
                                        };
                                        parametros.Proxy = proxy;
                                    }
                                    IBlackListService blackService = new BlackListService(_parametrosListaNegra.Connection, configuracion, _parametrosListaNegra.ProcedenciaListado);
                                    // A found ID is saved, and the result of saveAsync decides
                                    // whether it is reported; a negative answer calls delete with
                                    // that ID.
                                    if (await blackService.consultarAsync(parametros)) 
                                    {
                                        bool blackList = await blackService.saveAsync();
                                        string mensaje = $"El RFC {sat} esta en la Lista Negra";
                                        LoggerService.LogDebug(mensaje, TipoLog.LOG_INFO);
                                        this._doWorker.Mensaje = mensaje;

                                        if (blackList)
                                        {
                                            listaRFC.Add(sat);
                                        }
                                        totalRFCBlackList++;
                                    }
                                    else
                                    {
                                        blackService.delete(sat);

                                        string mensaje = $"El RFC {sat} no se encuentra en la Lista Negra";
                                        LoggerService.LogDebug(mensaje, TipoLog.LOG_INFO);
                                        this._doWorker.Mensaje = mensaje;
                                        
                                    }
                                    count++;
                                    // Cancellation is checked only after a step succeeds. An
                                    // exception jumps to the catch, counts one error, and the loop
                                    // moves on to the next ID.
                                    if (token.IsCancellationRequested)
                                    {
                                        Console.WriteLine($"Method1 canceled");
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    totalErrores++;
                                    LoggerService.LogError("Error en consultar el RFC " + sat + " count " + count.ToString() + "  | " + ex.Message, TipoLog.LOG_INFO);
                                }
                            }
                        }, token));

                        // This check runs right after the task is queued. If cancellation is
                        // already requested, the method returns without awaiting the task or
                        // calling stopThread.
                        if (token.IsCancellationRequested)
                        {
                            Console.WriteLine($"Method1 canceled");
                            return;
                        }
                        await Task.WhenAll(tasks.ToArray());
                        _doWorker.stopThread();

                        // Errors are reported first, so when some lookups fail and none are found,
                        // the error form is the only notification.
                        if (totalErrores > 0)
                        {
                            TalleVex.src.Formularios.Notificacion.FormNotificacionConsultaError.confirmacionForm(String.Format("No se pudo consultar {0} RFC's en la Lista Negra", totalErrores));
                        }

                        totalRFCBlackList = listaRFC.Count();

                        // More than one saved ID opens the list form, and exactly one opens the
                        // single-ID form with listaRFC[0]. With none saved and no errors, the
                        // not-found message is shown.
                        if (totalRFCBlackList > 0)
                        {
                            if (totalRFCBlackList > 1)
                            {
                                string mensajeFinal = $"Se encontrarón {totalRFCBlackList.ToString()} RFCs en la Lista Negra";
                                FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
                                notificacionListaNegra.confirmacionListForm(mensajeFinal, listaRFC);
                            }
                            else
                            {
                                string mensajeFinal = $"Se encontró {totalRFCBlackList.ToString()} RFC en la Lista Negra";
                                FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
                                notificacionListaNegra.confirmacionRFCForm(mensajeFinal, listaRFC[0]);
                            }
                        }
                        else if (totalErrores == 0)
                        {
                            string mensajeFinal = $"No se encontró ningún RFC en la Lista Negra";
                            TalleVex.src.Formularios.Notificacion.FormNotificacionConsulta.confirmacionForm(mensajeFinal);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the query, the grouping or WhenAll throws; the worker is closed,
                // the error logged and the exception message shown.
                _doWorker.stopThread();
                LoggerService.LogError($"Error el consultar el RFC: {rfc} en la Lista Negra | Consulta | " + ex.Message, TipoLog.LOG_INFO);
                TalleVex.src.Formularios.Notificacion.FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
        }

        private async Task<IEnumerable<CFDILocalModel>> findAllCFDISATAsyncSinEnpaginado()
        {
            // Sets TipoProcedencia on the caller's shared parameter object, so the change stays
            // visible after this call.
            _parametrosBusquedaSQLLocal.TipoProcedencia = TipoProcedencia.LISTADO_LOCAL;
            return await _CFDILocalService.getAllWhereAsync(_parametrosBusquedaSQLLocal);
        }

        public bool isOk()
        {
            return this._isOk;
        }
    }
}
