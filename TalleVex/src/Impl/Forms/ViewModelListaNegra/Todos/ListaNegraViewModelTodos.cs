using Common.src.Enum;
using Common.Loggin;
using Common.src.Model.BlackList;
using Common.src.Model;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Servicio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;
using Negocio.src.Servicio.BlackList;
using Negocio.src.Contratos.Listados;

namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.Todos
{
    /// <summary>
    /// Holds one run's parameters and the service used to load CFDI records, and keeps the progress
    /// worker and result flag between procesar and isOk.
    /// </summary>
    public class ListaNegraViewModelTodos: IListaNegraViewModelTodos
    {
        /// <summary>
        /// Supplies credentials, connection, configuration, the selected RFCs and the movement type
        /// for both paths.
        /// </summary>
        private readonly ParametrosListaNegra _parametrosListaNegra;
        private ParametrosBusquedaSQL _parametrosBusquedaSQLTodos;
        private ICFDITodosService _CFDITodosService;

        /// <summary>
        /// Replaced on every procesarUnRFC or procesarVariosRFCsAsync call with a worker of the
        /// matching kind.
        /// </summary>
        private IDoWorker _doWorker = null;

        /// <summary>
        /// Stays false until a single-RFC query succeeds, and is reset to false when a query
        /// returns false or throws.
        /// </summary>
        private bool _isOk = false;

        public ListaNegraViewModelTodos(ParametrosListaNegra parametrosListaNegra, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQLSAT, ICFDITodosService cFDITodosService = null)
        {
            _parametrosListaNegra = parametrosListaNegra;
            _parametrosBusquedaSQLTodos = parametrosBusquedaSQLSAT;
            // Builds a CFDITodosService from the same connection and configuration when none is
            // injected, for example in tests.
            _CFDITodosService = cFDITodosService ?? new CFDITodosService(parametrosListaNegra.Connection, _parametrosListaNegra.Configuracion);
        }

        public async Task procesar()
        {
            switch (_parametrosListaNegra.TipoBusquedaListaNegraView)
            {
                case Common.src.Enum.TipoBusquedaListaNegraView.Normal:
                    procesarUnRFC();
                    break;
                case Common.src.Enum.TipoBusquedaListaNegraView.Todos:
                    await procesarVariosRFCsAsync();
                    break;
                default:
                    break;
            }
        }

        private void procesarUnRFC()
        {
            // Created before the try block so the catch block can always call stopThread on it.
            _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            // Starts empty so the error log in the catch block still has a value if the failure
            // happens before an RFC is chosen.
            string rfc = "";
            try
            {
                // Buscar EN LA LISTA PARA EMITIDO O RECIBIDO
                if (_parametrosListaNegra.Movimiento == "")
                {
                    // An empty movement asks the user to choose. Choosing "emitida" checks the
                    // receiver, because the counterparty of an issued invoice is its receiver; any
                    // other choice checks the emitter.
                    FormSeleccionadorTipo formSelecionador = new FormSeleccionadorTipo();
                    if (formSelecionador.ShowDialog() == DialogResult.OK)
                    {
                        if (formSelecionador.Tipo == "emitida")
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
                        // If the dialog is cancelled, the method returns before the worker starts,
                        // and _isOk keeps its previous value.
                        return;
                    }
                } else
                {
                    // Uses the same mapping as the dialog: "emitida" checks the receiver, and
                    // "recibida" or any other non-empty value checks the emitter.
                    if (_parametrosListaNegra.Movimiento == "emitida")
                    {
                        rfc = _parametrosListaNegra.RFCReceptor;
                    }
                    else if (_parametrosListaNegra.Movimiento == "recibida")
                    {
                        rfc = _parametrosListaNegra.RFCEmisor;
                    }
                    else
                    {
                        rfc = _parametrosListaNegra.RFCEmisor;
                    }
                }
               


                // The progress worker is shown only once an RFC is known, so every exit after this
                // point calls stopThread.
                _doWorker.startThread();
                _doWorker.Mensaje = "Consultando el RFC " + rfc + " en la Lista Negra";
                ParametrosBlackListModel parametros = new ParametrosBlackListModel();
                parametros.RFC = rfc;
                parametros.RFCContratacion = _parametrosListaNegra.RFCContratacion;
                parametros.PasswordContratacion = _parametrosListaNegra.PasswordContratacion;
                parametros.ID = _parametrosListaNegra.Id;
                parametros.Key = _parametrosListaNegra.Key;

                // The proxy is turned on only when the setting is exactly the string "true". A
                // port that is not numeric makes Convert.ToInt32 throw, which the catch block
                // reports as a query error.
                if (_parametrosListaNegra.Configuracion.Proxy.IsProxy == "true")
                {
                    var proxy = new ProxyModel
                    {
                        Host = _parametrosListaNegra.Configuracion.Proxy.Host,
                        Port = Convert.ToInt32(_parametrosListaNegra.Configuracion.Proxy.Port),
                        IsProxy = true
                    };
                    parametros.Proxy = proxy;
                }


                IBlackListService blackService = new BlackListService(_parametrosListaNegra.Connection,
                    _parametrosListaNegra.Configuracion);
               
                // A true result from consultar is followed by save. The value save returns, not
                // the query result, decides whether the blacklist dialog or the "not on the list"
                // dialog is shown. _isOk becomes true in both cases.
                if (blackService.consultar(parametros))
                {
                    bool blackList = blackService.save();
                    string finalStr = "El RFC " + rfc + " se encuentra en la Lista Negra";
                    // The progress worker is stopped before any dialog so it does not stay over
                    // the notification.
                    _doWorker.stopThread();
                    if (blackList)
                    {
                        FormNotificacionListaNegra y  = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
                        y.confirmacionRFCForm(finalStr, rfc);
                    }
                    else
                    {
                        string x = "El RFC " + rfc + " no se encuentra en la Lista Negra";
                        FormNotificacionConsulta.confirmacionForm(x);
                    }
                    _isOk = true;
                }
                else
                {
                    // A false query result counts as "not on the list" for the user, and _isOk is
                    // set to false.
                    _isOk = false;
                    _doWorker.stopThread();
                    string x = "El RFC " + rfc + " no se encuentra en la Lista Negra";
                    FormNotificacionConsulta.confirmacionForm(x);
                    LoggerService.LogDebug(x, TipoLog.LOG_INFO);
                }
            }
            catch (Exception ex)
            {

                // Any failure, including service, proxy parsing or dialog errors, stops the
                // worker, logs the RFC reached so far and shows the exception message.
                _doWorker.stopThread();
                LoggerService.LogError("Error el consultar el RFC: " + rfc + " en la Lista Negra | Consulta | " + ex.Message, TipoLog.LOG_INFO);
            
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
                _isOk = false;
            }
        }

        private async Task procesarVariosRFCsAsync()
        {
            // A fresh cancellation source is made for each run and handed to the worker. The loop
            // below checks its token.
            CancellationTokenSource _CancellationTokenSource = new CancellationTokenSource();
            // A different worker type from the single-RFC path, paired with the cancellation
            // source set on the next line.
            _doWorker = new DoWorkerFormInfoCargaSinAbortar(TipoLog.LOG_INFO);
            _doWorker.CancellationTokenSource = _CancellationTokenSource;
            var token = _CancellationTokenSource.Token;

            string rfc = "";
            // Holds the distinct RFCs to check: emitters first in sorted order, then receivers
            // that are not already in the list.
            List<string> listRFC = new List<string>();

            try
            {
               
                IEnumerable<CFDITodosModel> cfdi =
                    await findAllCFDISATAsyncSinEnpaginado();

                

                // A null or empty result ends the method silently: the worker never starts and no
                // dialog appears.
                if (cfdi != null)
                {

                    if (cfdi.Count() > 0)
                    {
                        // Only the group keys are used later. For records (A→B), (A→C), (B→A), the
                        // emitter keys are [A, B], the receiver keys are [A, B, C], and listRFC
                        // ends as [A, B, C].
                        var listEmisor = from comprobante in cfdi
                                                group comprobante by comprobante.RFCEmisor
                            into g
                             orderby g.Key
                             select new { g.Key, cfdiSat = from y in g orderby y.RFCEmisor select y };

                        

                        var listReceptor = from comprobante in cfdi
                                         group comprobante by comprobante.RFCReceptor
                                         into g
                                         orderby g.Key
                                         select new { g.Key, cfdiSat = from y in g orderby y.RFCReceptor select y };

                        
                        foreach (var item in listEmisor)
                        {
                            listRFC.Add(item.Key);
                        }
                        foreach (var item in listReceptor)
                        {
                            // A linear Contains check removes duplicates, so an RFC that is both
                            // emitter and receiver is checked once.
                            if (!listRFC.Contains(item.Key))
                                listRFC.Add(item.Key);
                        }

                        int countRFC = 0;
                        int count = 0;
                        int totalRFCBlackList = 0;
                        int totalErrores = 0;
                        // The total shown in the progress text and logged before the loop starts.
                        countRFC = listRFC.Count();
                        LoggerService.LogInfo($"Se consultará un total de {countRFC} RFC's en la Lista Negra", TipoLog.LOG_INFO);

                        List<string> listaRFC = new List<string>();
                        var tasks = new List<Task>();
                        // The list holds a single task whose body checks the RFCs one after
                        // another. The token passed to Task.Run only stops the task from starting
                        // if cancellation was already requested.
                        tasks.Add(Task.Run(async () =>
                        {
                            _doWorker.startThread();
                            foreach (var sat in listRFC)
                            {
                                try
                                {
                                    rfc = sat;

                                    // count is the number of RFCs finished before this one, so the
                                    // first RFC of three shows "N: 0 - 3".
                                    _doWorker.Mensaje = "Consultando el RFC " + rfc + " en la Lista Negra" + Environment.NewLine + String.Format(" N: {0} - {1}", count, countRFC);

                                    ParametrosBlackListModel parametros = new ParametrosBlackListModel();
                                    parametros.RFC = sat;
                                    parametros.RFCContratacion = _parametrosListaNegra.RFCContratacion;
                                    parametros.PasswordContratacion = _parametrosListaNegra.PasswordContratacion;
                                    parametros.ID = _parametrosListaNegra.Id;
                                    parametros.Key = _parametrosListaNegra.Key;

                                    if (_parametrosListaNegra.Configuracion.Proxy.IsProxy == "true")
                                    {
                                        var proxy = new ProxyModel
                                        {
                                            Host = _parametrosListaNegra.Configuracion.Proxy.Host,
                                            Port = Convert.ToInt32(_parametrosListaNegra.Configuracion.Proxy.Port),
                                            IsProxy = true
                                        };
                                        parametros.Proxy = proxy;
                                    }

                                   
                                    IBlackListService blackService = new BlackListService(_parametrosListaNegra.Connection, _parametrosListaNegra.Configuracion);
                                    // A positive query is saved, and only RFCs whose save returns
                                    // true go into listaRFC for the final report. A negative query
                                    // deletes any stored entry for that RFC.
                                    if (await blackService.consultarAsync(parametros))
                                    {
                                        bool blackList = await blackService.saveAsync();

                                        string mensaje = "El RFC " + rfc + " esta en la Lista Negra";

                                        LoggerService.LogDebug(mensaje, TipoLog.LOG_INFO);
                                        _doWorker.Mensaje = mensaje;
                                        totalRFCBlackList++;

                                        if (blackList)
                                        {
                                            listaRFC.Add(sat);
                                        }
                                    }
                                    else
                                    {
                                        blackService.delete(rfc);
                                        string mensaje = "El RFC " + rfc + " no se encuentra en la Lista Negra";
                                        LoggerService.LogDebug(mensaje, TipoLog.LOG_INFO);

                                        _doWorker.Mensaje = mensaje;
                                    } 
                                    count++;
                                    // Cancellation is checked after each RFC completes without an
                                    // exception, and it stops the remaining RFCs.
                                    if (token.IsCancellationRequested)
                                    {
                                        Console.WriteLine("Method1 canceled");
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure on one RFC is counted and logged, and the loop
                                    // moves on to the next RFC.
                                    totalErrores++;
                                    LoggerService.LogError("Error en consultar el RFC " + sat + " count " + count.ToString() + "  | " + ex.Message, TipoLog.LOG_INFO);
                                }
                            }
                        }, token));
                        if (token.IsCancellationRequested)
                        {
                            Console.WriteLine("Method1 canceled");
                            return;
                        }
                        // Waits for the loop task before stopping the worker and showing the
                        // summary dialogs.
                        await Task.WhenAll(tasks.ToArray());
                        _doWorker.stopThread();

                        // The error summary is shown on its own, before and separate from the
                        // blacklist summary.
                        if (totalErrores > 0)
                        {
                            FormNotificacionConsultaError.confirmacionForm(String.Format("No se pudo consultar {0} RFC's en la Lista Negra", totalErrores));
                        }

                        // Overwritten with the number of saved RFCs, so the summary counts
                        // listaRFC entries and not positive queries.
                        totalRFCBlackList = listaRFC.Count();
                        if (totalRFCBlackList > 0)
                        {
                            // More than one hit shows the list dialog. Exactly one hit shows the
                            // single-RFC dialog with listaRFC[0].
                            if (totalRFCBlackList > 1)
                            {
                                string mensajeFinal = "Se encontrarón " + totalRFCBlackList.ToString() + " RFCs en la Lista Negra";
                                FormNotificacionListaNegra notificacionListaNegra =  new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
                                notificacionListaNegra.confirmacionListForm(mensajeFinal, listaRFC);
                            }
                            else
                            {
                                string mensajeFinal = "Se encontró " + totalRFCBlackList.ToString() + " RFC en la Lista Negra";
                                FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
                                notificacionListaNegra.confirmacionRFCForm(mensajeFinal, listaRFC[0].ToString());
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
                // Reached by failures outside the per-RFC loop, such as loading CFDI records. rfc
                // holds the last RFC the loop set, if any.
                _doWorker.stopThread();
                LoggerService.LogError("Error el consultar el RFC: " + rfc + " en la Lista Negra | Consulta | " + ex.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }       
        }

        private async Task<IEnumerable<CFDITodosModel>> findAllCFDISATAsyncSinEnpaginado()
        {
            // Changes the object passed to the constructor, so the caller's instance keeps
            // LISTADO_SAT after this call.
            _parametrosBusquedaSQLTodos.TipoProcedencia = TipoProcedencia.LISTADO_SAT;

            return await _CFDITodosService.getAllWhereAsync(_parametrosBusquedaSQLTodos);
        }

        public bool isOk()
        {
            return _isOk;
        }

    }
}
