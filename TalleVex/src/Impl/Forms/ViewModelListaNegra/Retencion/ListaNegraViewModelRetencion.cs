/*
 * Checks RFCs taken from retention records against a blacklist service and reports the outcome in
 * notification forms. procesar chooses a single-RFC path or an all-RFC path from
 * TipoBusquedaListaNegraView. Both paths build a ParametrosBlackListModel from the shared
 * ParametrosListaNegra, query a BlackListService while a progress worker shows messages, and then
 * save or delete the result. The single path asks the user which counterpart to check when no
 * Movimiento is set. The batch path loads retention records through the retention service,
 * collects their distinct issuer and receiver RFCs, and queries them one by one in a cancellable
 * background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Parametros;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio.BlackList;
using Negocio.src.Servicio.Listados;

namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.Retencion
{
  public class ListaNegraViewModelRetencion : IListaNegraViewModelRetencion
  {
    private readonly ParametrosListaNegra _parametrosListaNegra;
    /// <summary>
    /// Replaced on every processing call: the single path uses DoWorkerFormInfoCarga, and the batch
    /// path uses DoWorkerFormInfoCargaSinAbortar with a cancellation source attached.
    /// </summary>
    private IDoWorker _doWorker = null;
    private ParametrosBusquedaSQL _parametrosBusquedaSQLRetencion;
    private IRetencionService _retencionService;
    /// <summary>
    /// Only procesarUnRFC assigns this, so after the batch path, or before procesar runs, isOk
    /// keeps its earlier value.
    /// </summary>
    private bool _isOk = false;


    public ListaNegraViewModelRetencion(ParametrosListaNegra parametrosListaNegra, ParametrosBusquedaSQL parametrosBusquedaSQLRetencion,
      IRetencionService retencionService = null)
    {
      _parametrosListaNegra = parametrosListaNegra;
      _parametrosBusquedaSQLRetencion = parametrosBusquedaSQLRetencion;
      // An injected service is used as given; otherwise one is built from the connection and
      // configuration held in the list parameters.
      _retencionService = retencionService ?? new RetencionService(parametrosListaNegra.Connection, _parametrosListaNegra.Configuracion);
    }

    public bool isOk() => _isOk;

    public async Task procesar()
    {
      // An enum value other than these two does nothing and leaves _isOk unchanged.
      switch (_parametrosListaNegra.TipoBusquedaListaNegraView)
      {
        case TipoBusquedaListaNegraView.Normal:
          // Runs synchronously, so in this case procesar completes without any await.
          procesarUnRFC();
          break;
        case TipoBusquedaListaNegraView.Todos:
          await procesarVariosRFCsAsync();
          break;
      }
    }

    private void procesarUnRFC()
    {
      _doWorker = new DoWorkerFormInfoCarga();
      string rfc = "";

      try
      {
        // An empty Movimiento means the direction is unknown, so the user picks one: "emitida"
        // checks the receiver RFC and any other choice checks the issuer RFC.
        if (_parametrosListaNegra.Movimiento == "")
        {
          FormSeleccionadorTipo formselectipo = new FormSeleccionadorTipo();
          if (formselectipo.ShowDialog() == DialogResult.OK)
          {
            if (formselectipo.Tipo == "emitida")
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
            return; // Sale de la Funcion si no da OK en el Seleccionador
          }
        }
        else
        {
          // Every value other than "emitida" resolves to the issuer RFC, so the "recibida" branch
          // and the final else give the same result.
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

        // The progress worker starts only after an RFC is chosen, so cancelling the selector
        // returns before anything is shown.
        _doWorker.startThread();
        _doWorker.Mensaje = "Consultando el RFC " + rfc + " en la Lista Negra";

        ParametrosBlackListModel parametros = new ParametrosBlackListModel();
        parametros.RFC = rfc;
        parametros.RFCContratacion = _parametrosListaNegra.RFCContratacion;
        parametros.PasswordContratacion = _parametrosListaNegra.PasswordContratacion;
        parametros.ID = _parametrosListaNegra.Id;
        parametros.Key = _parametrosListaNegra.Key;

        // The proxy is used only when IsProxy is exactly the string "true". A non-numeric Port
        // makes Convert.ToInt32 throw, and the catch below handles it.
        if (_parametrosListaNegra.Configuracion.Proxy.IsProxy == "true")
        {
          ProxyModel proxy = new ProxyModel();
          proxy.Host = _parametrosListaNegra.Configuracion.Proxy.Host;
          proxy.Port = Convert.ToInt32(_parametrosListaNegra.Configuracion.Proxy.Port);
          proxy.IsProxy = true;
          parametros.Proxy = proxy;
        }

        IBlackListService blackService = new BlackListService(_parametrosListaNegra.Connection, _parametrosListaNegra.Configuracion, _parametrosListaNegra.ProcedenciaListado);

        // When consultar returns true, the result of save picks the notification. For example, if
        // consultar returns true and save returns false, the user sees "no se encuentra" while
        // _isOk still becomes true.
        if (blackService.consultar(parametros))
        {
          bool blackList = blackService.save();

          string mensaje = "El RFC " + rfc + " se encuentra en la Lista Negra";
          // The progress worker is stopped before the modal notification opens.
          _doWorker.stopThread();
          if (blackList)
          {
            FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
            notificacionListaNegra.confirmacionRFCForm(mensaje, rfc);
          }
          else
          {
            string mensaje2 = "El RFC " + rfc + " no se encuentra en la Lista Negra";
            FormNotificacionConsulta.confirmacionForm(mensaje2);
          }
          _isOk = true;
        }
        else
        {
          // A false consultar is reported to the user as "not on the list", but isOk then returns
          // false.
          _isOk = false;

          _doWorker.stopThread();
          string mensaje = "El RFC " + rfc + " no se encuentra en la Lista Negra";
          FormNotificacionConsulta.confirmacionForm(mensaje);
          LoggerService.LogDebug(mensaje);
        }
      }
      catch (Exception ex)
      {
        // Errors from the selector, the proxy port conversion, the query or the save all end here,
        // with an error form and _isOk false.
        _doWorker.stopThread();
        LoggerService.LogError("Error el consultar el RFC: " + rfc + " en la Lista Negra | Consulta | " + ex.Message);
        FormNotificacionConsultaError.confirmacionForm(ex.Message);
        _isOk = false;
      }
    }

    private async Task procesarVariosRFCsAsync()
    {
      // The source is handed to the worker. Nothing else in this class calls Cancel, so any
      // cancellation has to come through the worker.
      CancellationTokenSource cts = new CancellationTokenSource();
      _doWorker = new DoWorkerFormInfoCargaSinAbortar();
      _doWorker.CancellationTokenSource = cts;
      var token = cts.Token;
      string rfc = "";
      var listRFC = new List<string>();

      try
      {
        IEnumerable<RetencionModel> retenciones = await findAllRetencionAsyncSinEnpaginado();

        // A null or empty result ends the method silently: no worker starts and no message is
        // shown.
        if (retenciones != null)
        {
          if (retenciones.Count() > 0)
          {
            // emisores
            var listEmisor =
              from grupo in retenciones.GroupBy(retencion => retencion.RFC_Emisor)
              orderby grupo.Key
              select new { Key = grupo.Key, Values = from y in grupo orderby y.RFC_Emisor select y };
            // receptores
            var listReceptor =
              from grupo in retenciones.GroupBy(retencion => retencion.RFC_Receptor)
              orderby grupo.Key
              select new { Key = grupo.Key, Values = from y in grupo orderby y.RFC_Receptor select y };

            // agregar a la lista de RFCs
            foreach (var item in listEmisor)
            {
              // Issuers are added first, then receivers, each sorted. An RFC that is both is
              // queried once: receipts A→B and B→A give [A, B].
              listRFC.Add(item.Key);
            }

            foreach (var item in listReceptor)
            {
              if (!listRFC.Contains(item.Key))
                listRFC.Add(item.Key);
            }

            // count holds the RFCs handled without an exception so far and is shown as "N: count -
            // countRFC". With 3 RFCs, the first message reads "N: 0 - 3".
            int countRFC = 0;
            int count = 0;
            int totalRFCBlackList = 0;
            int totalErrores = 0;
            countRFC = listRFC.Count();
            LoggerService.LogInfo(string.Format("Se consultará un total de {0} RFC's en la Lista Negra", countRFC));

            // Collects only RFCs that were found and whose save returned true; the final
            // notification is built from it.
            var listaRFC = new List<string>();

            _doWorker.startThread();

            var tasks = new List<Task>();
            // A single task walks the list in order, so the counters and lists are touched by one
            // task at a time. Passing the token to Task.Run only stops the task from starting if
            // cancellation was already requested.
            tasks.Add(Task.Run(async () =>
            {
              foreach (string sat in listRFC)
              {
                try
                {
                  _doWorker.Mensaje = "Consultando el RFC " + sat + " en la Lista Negra" + Environment.NewLine +
                                      string.Format(" N: {0} - {1}", count, countRFC);

                  ParametrosBlackListModel parametros = new ParametrosBlackListModel();
                  parametros.RFC = sat;
                  parametros.RFCContratacion = _parametrosListaNegra.RFCContratacion;
                  parametros.PasswordContratacion = _parametrosListaNegra.PasswordContratacion;
                  parametros.ID = _parametrosListaNegra.Id;
                  parametros.Key = _parametrosListaNegra.Key;

                  if (_parametrosListaNegra.Configuracion.Proxy.IsProxy == "true")
                  {
                    ProxyModel proxy = new ProxyModel();
                    proxy.Host = _parametrosListaNegra.Configuracion.Proxy.Host;
                    proxy.Port = Convert.ToInt32(_parametrosListaNegra.Configuracion.Proxy.Port);
                    proxy.IsProxy = true;
                    parametros.Proxy = proxy;
                  }

                  IBlackListService blackService = new BlackListService(_parametrosListaNegra.Connection, _parametrosListaNegra.Configuracion,
                    _parametrosListaNegra.ProcedenciaListado);

                  if (await blackService.consultarAsync(parametros))
                  {
                    bool blackList = await blackService.saveAsync();
                    string message = "El RFC " + sat + " esta en la Lista Negra";
                    LoggerService.LogDebug(message);
                    _doWorker.Mensaje = message; 
                    totalRFCBlackList++;
                    if (blackList)
                    {
                      listaRFC.Add(sat);
                    }
                  }
                  else
                  {
                    // An RFC the service does not report is deleted from the stored blacklist,
                    // which clears any earlier entry for it.
                    blackService.delete(sat);
                    string message = "El RFC " + sat + " no se encuentra en la Lista Negra";

                    LoggerService.LogDebug(message);
                     _doWorker.Mensaje = message;
                  }

                  count++;

                  // Cancellation is checked after each RFC, so the query already in progress
                  // finishes first.
                  if (token.IsCancellationRequested)
                  {
                   
                    Console.WriteLine("Method1 canceled");
                    break;
                  }
                }
                catch (Exception ex)
                {
                  totalErrores++;
                  LoggerService.LogError("Error en consultar el RFC " + sat + " count " + count + "  | " + ex.Message);
                }
              }
            }, token));
            // Espera hasta todas las tareas terminen
            if (token.IsCancellationRequested)
            {
              Console.WriteLine("Method1 canceled");
              return;
            }
            await Task.WhenAll(tasks);
            _doWorker.stopThread();

            // The error summary can appear together with the found-RFC notification, because each
            // is checked on its own.
            if (totalErrores > 0)
            {
              FormNotificacionConsultaError.confirmacionForm(String.Format("No se pudo consultar {0} RFC's en la Lista Negra", totalErrores));
            }

            // The final count comes from listaRFC, so only saved RFCs are counted. For example, 3
            // RFCs found with one save returning false gives 2.
            totalRFCBlackList = listaRFC.Count();
            if (totalRFCBlackList > 0)
            {
              // More than one RFC opens the list form; exactly one opens the single-RFC form with
              // listaRFC[0].
              if (totalRFCBlackList > 1)
              {
                string mensajeFinal = "Se encontrarón " + totalRFCBlackList + " RFCs en la Lista Negra";
                FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
                notificacionListaNegra.confirmacionListForm(mensajeFinal, listaRFC);
              }
              else
              {
                string mensajeFinal = "Se encontró " + totalRFCBlackList + " RFC en la Lista Negra";
                FormNotificacionListaNegra notificacionListaNegra = new FormNotificacionListaNegra(_parametrosListaNegra.Connection);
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
        _doWorker.stopThread();
        // rfc is never assigned on this path, so the logged message names no particular RFC.
        LoggerService.LogError("Error el consultar el RFC: " + rfc + " en la Lista Negra | Consulta | " + ex.Message);
        FormNotificacionConsultaError.confirmacionForm(ex.Message);
      }
    }

    private async Task<IEnumerable<RetencionModel>> findAllRetencionAsyncSinEnpaginado()
    {
      // The search parameters are changed in place to target retention records, and the instance
      // given to the constructor keeps this change.
      _parametrosBusquedaSQLRetencion.TipoProcedencia = TipoProcedencia.Retenciones;

      IEnumerable<RetencionModel> retenciones =
        await _retencionService.getAllWhereAsync(_parametrosBusquedaSQLRetencion);

      return retenciones;
    }
  }
}
