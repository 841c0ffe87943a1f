/*
 * Downloads and unpacks the ZIP of a CS request through IZipCSService. It picks one of four
 * service calls depending on two things: whether a proxy is enabled in the configuration and
 * whether the request carries a token. After the download it stores the paths returned by
 * getAllDirFiles, which callers read through getListPathXML. isMetadata reports true either when
 * the request is metadata-only, in which case nothing is downloaded, or when the download call
 * failed. The synchronous and both asynchronous versions follow the same steps, starting a
 * progress worker before the download and stopping it afterwards, whether the run succeeds or
 * fails.
 */
namespace TalleVex.src.Impl;

using TalleVex.src.Utilerias.Worker;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Contratos.ZIP;
using Negocio.src.Servicio.ZIP;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Loggin;

/**
  * Implementacion del servicio que descomprime un ZIP
*/

public class DescomprimirImpl : IDescomprimirImpl
{
    /// <summary>
    /// Progress worker started before a download and stopped after it, both on success and in the
    /// outer catch.
    /// </summary>
    private DoWorkerFormInfoCarga  _doWorker;
    private IWSConsultarService  _wsCSService;
    private readonly ConsultaParametrosCS  _consultaParametrosCS;
    /// <summary>
    /// Resolved once per process from TipoCarpeta.ZIP and only written to the log; the ZIP service
    /// works with the storage paths from the configuration instead.
    /// </summary>
    private static string zipDir = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.ZIP);
    private static string tempDir = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.temp);
    private IZipCSService _zipService;
    /// <summary>
    /// Starts as an empty list, so getListPathXML returns an empty list rather than null when no
    /// download has run or the request is metadata-only. Each download replaces it with the result
    /// of getAllDirFiles.
    /// </summary>
    private List<string> _listPathXML;
    /// <summary>
    /// Set to true either when the request itself is metadata-only or when the download call
    /// throws. It is read back through isMetadata() and is never reset to false by this class.
    /// </summary>
    private bool _isMetadata = false;


    /// <summary>
    /// Constructor del servicio
    /// </summary>
    /// <param name="wsConsutaService">Servicio usado del ws</param>
    /// <param name="consultaParametrosCS">Parametros de consulta</param>
    /// <param name="zipService">Servicio ZIP</param>
    public DescomprimirImpl(IWSConsultarService wsConsutaService, ConsultaParametrosCS consultaParametrosCS,  IZipCSService zipService = null)
    {
        _wsCSService = wsConsutaService;
        _consultaParametrosCS = consultaParametrosCS;
        _doWorker = new DoWorkerFormInfoCarga();
        // When no zipService is injected, one is built from the configured storage paths. In that
        // case Configuracion and its Storage must be non-null, or construction fails with a
        // NullReferenceException.
        _zipService = zipService ?? new ZipCSService(consultaParametrosCS.Configuracion.Storage.PathXMLs,  consultaParametrosCS.Configuracion.Storage.PathZIP, consultaParametrosCS.Configuracion.Storage.PathTemp);
        _listPathXML = new List<string>();
    }

    /// <summary>
    /// Descargar y descomprime el ZIP de la peticion
    /// </summary>
    public void descomprimir()
    {
        try
        {

            // host and port keep these defaults unless a proxy is enabled, and they are passed on
            // only in the proxy branches.
            string host = "";
            int port = 0;
            bool isProxy = false;
            bool isToken = false;

            // Metadata-only requests skip the download entirely: no worker is started, no listing
            // is taken, and _listPathXML keeps its previous value.
            if(!_consultaParametrosCS.IsMetadata)
            {
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";
                LoggerService.LogInfo("Path carpeta: " + zipDir);

                Configuracion configuracion = _consultaParametrosCS.Configuracion;

                if (configuracion != null)
                {
                    if (configuracion.Proxy != null)
                    {
                        // The flag is a string compared exactly, so only "true" enables the proxy;
                        // "True" or "1" leave isProxy false. getPortInt supplies the port as an
                        // int.
                        if (configuracion.Proxy.IsProxy == "true")
                        {
                            isProxy = true;
                            host = configuracion.Proxy.Host;
                            port = configuracion.Proxy.getPortInt();
                        }
                    }
                }

                // A null, empty or whitespace-only token counts as no token.
                if(!string.IsNullOrWhiteSpace(_consultaParametrosCS.TOKEN))
                {
                    isToken = true;
                }

                try
                {
                    // Four service calls cover the two flags: proxy and token use
                    // descomprimirProxyToken, token only uses descomprimirToken, proxy only uses
                    // descomprimirProxy, and neither uses descomprimir. Example: IsProxy "true"
                    // with TOKEN " " goes to descomprimirProxy.
                    if(isToken)
                    {
                        if (isProxy)
                        {
                            _zipService.descomprimirProxyToken(_wsCSService.getPathZip(), _wsCSService.getFolio(), host, port, _consultaParametrosCS.TOKEN);
                        }
                        else
                        {
                            _zipService.descomprimirToken(_wsCSService.getPathZip(), _wsCSService.getFolio(), _consultaParametrosCS.TOKEN);
                        }
                    }
                    else
                    {
                        if (isProxy)
                        {
                            _zipService.descomprimirProxy(_wsCSService.getPathZip(), _wsCSService.getFolio(), host, port);
                        }
                        else
                        {
                            _zipService.descomprimir(_wsCSService.getPathZip(), _wsCSService.getFolio());
                        }
                    }
                }
                catch (Exception)
                {
                    // A failed download is not rethrown. It is recorded by marking the run as
                    // metadata, and execution continues to the listing below, so callers learn of
                    // the failure only through isMetadata().
                    _isMetadata = true;
                }

                // The listing runs whether or not the download succeeded. If getAllDirFiles itself
                // throws, the outer catch handles it.
                _listPathXML = _zipService.getAllDirFiles();
                LoggerService.LogInfo("Path carpeta: " + zipDir);
                LoggerService.LogInfo("Total de XMl a leer: " + _listPathXML.Count);

                _doWorker.stopThread();
            }
            else
            {
                // Always true here, since this branch runs only when IsMetadata is set.
                _isMetadata = _consultaParametrosCS.IsMetadata;
            }

        }
        catch (Exception ex)
        {
            // The worker is stopped before rethrowing so it is not left running. The new Exception
            // carries only the message, so the original exception type and stack trace do not
            // reach the caller.
            _doWorker.stopThread();
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Descargar y descomprime el ZIP de la peticion Asincronamente
    /// </summary>
    public async Task descomprimirAsync()
    {
        // Same steps as descomprimir, but awaits the async variants of the four ZIP service calls.
        // The flags, the fallback to metadata on a failed download and the error handling are
        // identical.
        try
        {
            string host = "";
            int port = 0;
            bool isProxy = false;
            bool isToken = false;

            if (!_consultaParametrosCS.IsMetadata)
            {
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";
                LoggerService.LogInfo("Path carpeta: " + zipDir);

                Configuracion configuracion = _consultaParametrosCS.Configuracion;

                if (configuracion != null)
                {
                    if (configuracion.Proxy != null)
                    {
                        if (configuracion.Proxy.IsProxy == "true")
                        {
                            isProxy = true;
                            host = configuracion.Proxy.Host;
                            port = configuracion.Proxy.getPortInt();
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(_consultaParametrosCS.TOKEN))
                {
                    isToken = true;
                }

                try
                {
                    if (isToken)
                    {
                        if (isProxy)
                        {
                            await _zipService.descomprimirProxyTokenAsync(_wsCSService.getPathZip(), _wsCSService.getFolio(), host, port, _consultaParametrosCS.TOKEN);
                        }
                        else
                        {
                            await _zipService.descomprimirTokenAsync(_wsCSService.getPathZip(), _wsCSService.getFolio(), _consultaParametrosCS.TOKEN);
                        }
                    }
                    else
                    {
                        if (isProxy)
                        {
                            await _zipService.descomprimirProxyAsync(_wsCSService.getPathZip(), _wsCSService.getFolio(), host, port);
                        }
                        else
                        {
                            await _zipService.descomprimirAsync(_wsCSService.getPathZip(), _wsCSService.getFolio());
                        }
                    }
                }
                catch(Exception)
                {
                    _isMetadata = true;
                }

                _listPathXML = _zipService.getAllDirFiles();
                LoggerService.LogInfo("Path carpeta: " + zipDir);
                LoggerService.LogInfo("Total de XMl a leer: " + _listPathXML.Count);

                _doWorker.stopThread();
            }
            else
            {
                _isMetadata = _consultaParametrosCS.IsMetadata;
            }

        }
        catch (Exception ex)
        {
            _doWorker.stopThread();
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Descargar y descomprime el ZIP de la peticion Asincronamente
    /// </summary>
    /// <param name="uuid"> UUID del comprometido </param>
    public async Task descomprimirAsync(string uuid)
    {
        try
        {
            string host = "";
            int port = 0;
            bool isProxy = false;
            bool isToken = false;

            if (!_consultaParametrosCS.IsMetadata)
            {
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";
                LoggerService.LogInfo("Path carpeta: " + zipDir);

                Configuracion configuracion = _consultaParametrosCS.Configuracion;

                // The nested null and flag checks of the other overloads are collapsed into one
                // condition with the same result.
                if (configuracion != null && configuracion.Proxy != null && configuracion.Proxy.IsProxy == "true")
                {
                    isProxy = true;
                    host = configuracion.Proxy.Host;
                    port = configuracion.Proxy.getPortInt();
                }

                isToken = !string.IsNullOrWhiteSpace(_consultaParametrosCS.TOKEN);

                try
                {
                    // The combined case must be tested first; otherwise a request with both token
                    // and proxy would fall into the token-only branch and skip the proxy.
                    if (isToken && isProxy)
                    {
                        await _zipService.descomprimirProxyTokenAsync(_wsCSService.getPathZip(), _wsCSService.getFolio(), host, port, _consultaParametrosCS.TOKEN);
                    }
                    else if (isToken)
                    {
                        await _zipService.descomprimirTokenAsync(_wsCSService.getPathZip(), _wsCSService.getFolio(), _consultaParametrosCS.TOKEN);
                    }
                    else if (isProxy)
                    {
                        await _zipService.descomprimirProxyAsync(_wsCSService.getPathZip(), _wsCSService.getFolio(), host, port);
                    }
                    else
                    {
                        await _zipService.descomprimirAsync(_wsCSService.getPathZip(), _wsCSService.getFolio());
                    }
                }
                catch (Exception)
                {
                    _isMetadata = true;
                }

                _listPathXML = _zipService.getAllDirFiles();
                LoggerService.LogInfo("Path carpeta: " + zipDir);
                LoggerService.LogInfo("Total de XMl a leer: " + _listPathXML.Count);

                _doWorker.stopThread();
            }
            else
            {
                _isMetadata = _consultaParametrosCS.IsMetadata;
            }
        }
        catch (Exception ex)
        {
            _doWorker.stopThread();
            throw new Exception(ex.Message);
        }
    }



    /// <summary>
    /// The ZIP of a CS request is downloaded and unpacked in one step.
    /// </summary>
    public void descargarZIP()
    {
        // Downloading and unpacking are one operation, so this only delegates. Afterwards, results
        // are read through getListPathXML and isMetadata.
        descomprimir();
    }

    public Task descargarZIPAsync()
    {
        // Returns the task of the parameterless async overload, so awaiting it completes after the
        // download, the listing and the worker stop.
        return descomprimirAsync();
    }

    /// <summary>
    /// Devuelve la lista de path de los xmls descargados
    /// </summary>
    /// <returns> Lista de direcciones </returns>
    public List<string> getListPathXML()
    {
        // Returns the field's reference rather than a new list, so changes made by the caller are
        // seen by later calls until the next download replaces it.
        return _listPathXML;
    }


    /// <summary>
    /// Indica si la descarga es metadata
    /// </summary>
    /// <returns> regresa un valor booleano, si de desacarga metadata es verdadero, de otro modo falso </returns>
    public bool isMetadata()
    {
        // False before any run and after successful downloads; true after a metadata-only request
        // or a failed download.
        return _isMetadata;
    }

}
