/*
 * Downloads and unpacks the ZIP packages of a web-service download request, keyed by a UUID, and
 * exposes the resulting XML file paths and metadata. Each run starts a progress worker and reads
 * the request record from the consultas service. If that record says the ZIPs were already
 * fetched, the run unpacks the files recorded by the ZIP service from the local folder. Otherwise
 * it asks ConsultaSATImpl for a download service, then fetches every package and records each ZIP.
 * The request is marked complete only when every package succeeds; if any fails, its ZIP records
 * are deleted so the next run starts over.
 */
using AccesoDatos.src.Contratos.Certificados;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Certificados;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Certificados.EFirma;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Contratos.ZIP;
using Negocio.src.Impl.WS_SAT;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Servicio.WS_SAT;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;
using Negocio;

namespace TalleVex.src.Impl.ConsumirWS.Descomprimir
{
    /// <summary>
    /// Holds per-instance state between a run and the getters: the collected XML paths, the
    /// metadata and the isDescargaZIP flag. Because of this, the getters only reflect the last run
    /// on the same instance.
    /// </summary>
    public class DescomprimirImplSAT : IDescomprimirFIELMetadata, IDescomprimirImpl
    {

        /// <summary>
        /// Supplies the connection for the default services, the Configuracion for DescargaService,
        /// and the TipoSolicitud passed when unpacking; it is also handed whole to ConsultaSATImpl.
        /// </summary>
        private readonly ParametrosBusquedaWSSAT _parametrosBusquedaWSSAT;
        /// <summary>
        /// Request key in both services and the name of the subfolder under
        /// configuracion.Storage.PathZIPWSSAT; only the first constructor sets it.
        /// </summary>
        private readonly string _uuid;
        private readonly IConsultasWSSATService _consultasWSSATService;
        private readonly IZIPWSSATService _zIPWSSATService;
        /// <summary>
        /// Replaced with a new instance by each run that has to contact the web service.
        /// </summary>
        private ConsultaSATImpl _impl;
        /// <summary>
        /// Field initializers run before the constructor body, so this value is already set when
        /// the constructors pass it to the default services.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// Progress display; each run calls startThread first and stopThread on both its normal and
        /// its exception exit.
        /// </summary>
        private DoWorkerFormInfoCarga _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
        /// <summary>
        /// Set to true by the download-only methods and to false by the unpack methods; while true,
        /// both getters return null.
        /// </summary>
        private bool isDescargaZIP = false;
        /// <summary>
        /// Starts as an empty list, so getListPathXML returns an empty list, not null, before any
        /// run.
        /// </summary>
        private List<string> _listPathXML = new List<string>();
        private List<string> _listaPaqueteXmlFallido = new List<string>();
        private List<string> _listaPaqueteMetadataFallido = new List<string>();
        /// <summary>
        /// Null under the UUID constructor until a run assigns it, so getListaMetadata can return
        /// null before then.
        /// </summary>
        private List<Common.src.Model.Metadata.Common.src.Entidades.Metadatos.MetadataFIEL> _listaMetadata;


        /// <summary>
        /// Stores the UUID that the parameterless run methods use as the request key and folder
        /// name.
        /// </summary>
        public DescomprimirImplSAT(ParametrosBusquedaWSSAT parametrosBusquedaWSSAT, string uuid, IZIPWSSATService zIPWSSATService = null, IConsultasWSSATService consultasWSSATService = null)
        {
            _parametrosBusquedaWSSAT = parametrosBusquedaWSSAT;
            _uuid = uuid;

            // An injected service takes precedence; otherwise one is built from the search
            // parameters' connection and the shared configuration.
            _consultasWSSATService = consultasWSSATService ?? new ConsultasWSSATService(parametrosBusquedaWSSAT.connection, configuracion);
            _zIPWSSATService = zIPWSSATService ?? new ZIPWSSATService(parametrosBusquedaWSSAT.connection, configuracion);
        }

        /// <summary>
        /// Leaves _uuid null; the overloads descomprimirAsync(string) and
        /// descomprimirMetadataFIELAsync(string) take the UUID as an argument. Unlike the other
        /// constructor, _listaMetadata starts as an empty list.
        /// </summary>
        public DescomprimirImplSAT(ParametrosBusquedaWSSAT parametrosBusquedaWSSAT, IZIPWSSATService zIPWSSATService = null, IConsultasWSSATService consultasWSSATService = null)
        {
            _parametrosBusquedaWSSAT = parametrosBusquedaWSSAT;
            _listaMetadata = new List<Common.src.Model.Metadata.Common.src.Entidades.Metadatos.MetadataFIEL>();

            _consultasWSSATService = consultasWSSATService ?? new ConsultasWSSATService(parametrosBusquedaWSSAT.connection, configuracion);
            _zIPWSSATService = zIPWSSATService ?? new ZIPWSSATService(parametrosBusquedaWSSAT.connection, configuracion);
        }

        /// <summary>
        /// Synchronous run for _uuid: it either unpacks stored ZIPs or downloads and unpacks them,
        /// then fills _listPathXML and _listaMetadata.
        /// </summary>
        public void descomprimir()
        {
            try
            {
                // Becomes false when any package throws; in the download branch it decides between
                // marking the request complete and deleting its ZIP records.
                bool isTerminada = true;


                //Iniciando proceso
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";

                _doWorker.Mensaje = "Verificando los paquetes en el WS-SAT";

                //Creacion de la carpeta
                string pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, _uuid);

                //verificar si se realizo la descarga
                var isDescarga = _consultasWSSATService.get(_uuid);
                // The flag is "1" only after a run in which every package succeeded, so in that
                // case the files are expected on disk and the web service is not contacted.
                if (isDescarga.IsDescargaZIP == "1")
                {
                    // A local DescargaService used only to unpack; the counts, paths and metadata
                    // from all packages build up in it.
                    DescargaService descarga = new DescargaService(_parametrosBusquedaWSSAT.Configuracion);
                    int countDescaraZip = 1;
                    int countXMl = 0;

                    // Each stored record gives a package id, and the file path is rebuilt as
                    // pathZIP/id.zip, the same form as the PathZIPFull saved at download time.
                    foreach (var zipSAT in _zIPWSSATService.getAll(_uuid))
                    {
                        var idPaquete = zipSAT.UUIDZIP;
                        // Errors are caught per package, so one bad ZIP is logged and the loop
                        // moves on to the next.
                        try
                        {
                            // The total shown is the one left by the previous package; for
                            // example, the message for package 3 shows the count read after
                            // package 2.
                            string mensajeTotal = "Total XML: " + countXMl;
                            _doWorker.Mensaje = "Descomprimiendo el paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;
                            var PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");

                            descarga.descomprimirZIP(PathzipWS, idPaquete);

                            LoggerService.LogInfo("Descomprimiendo el paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + "-" + mensajeTotal);

                            // The total is replaced by the service's count() after each package,
                            // not summed here.
                            countXMl = descarga.count();
                            _doWorker.Mensaje = "Total XML: " + countXMl;
                            // Blocks the calling thread for 2 s per package, so 10 packages add at
                            // least 20 s.
                            Thread.Sleep(2000);
                            countDescaraZip++;
                        }
                        catch (Exception ex)
                        {
                            isTerminada = false;
                            LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                        }
                    }

                    // Read after the loop, so packages unpacked before a failure still contribute
                    // their paths and metadata.
                    _listPathXML = descarga.getAllDirFiles();
                    _listaMetadata = descarga.getAllMetadata();
                }
                else
                {
                    _impl = new ConsultaSATImpl(configuracion);
                    // The returned service decides through isTerminada whether any package can be
                    // fetched, and supplies the package ids through getFolios.
                    IDescargaService descarga = _impl.consultaAutenticaciónAndVerificarAndDescargaImpl(_parametrosBusquedaWSSAT, _uuid);

                    // When this is false, nothing is downloaded, the lists keep their earlier
                    // values and the method ends normally.
                    if (descarga.isTerminada())
                    {

                        // The folder must exist before packages are written into it.
                        if (!Directory.Exists(pathZIP))
                        {
                            Directory.CreateDirectory(pathZIP);
                        }

                        int countDescaraZip = 1;
                        int countXMl = 0;
                        foreach (var idPaquete in descarga.getFolios())
                        {
                            try
                            {
                                string mensajeTotal = "Total XML: " + countXMl;
                                _doWorker.Mensaje = "Descargando y descomprimiendo del paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;

                                // Fetches package idPaquete into pathZIP and unpacks it in the
                                // same call.
                                descarga.descargarAndDescomprimirZIP(pathZIP, idPaquete);

                                LoggerService.LogInfo("Descargando y descomprimiendo del paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + "-" + mensajeTotal);

                                countXMl = descarga.count();

                                // Recorded only after the download succeeded; Total is read again
                                // from the request record for every package.
                                var zIPWSSATModel = new ZIPWSSATModel
                                {
                                    UUID = _uuid,
                                    Total = _consultasWSSATService.get(_uuid).TotalCFDIS,
                                    PathZIP = pathZIP,
                                    UUIDZIP = idPaquete,
                                    PathZIPFull = Path.Combine(pathZIP, idPaquete + ".zip")
                                };
                                // These records are what the already-downloaded branch later
                                // iterates over.
                                _zIPWSSATService.add(zIPWSSATModel);

                                _doWorker.Mensaje = "Total XML: " + countXMl;
                                Thread.Sleep(2000);
                                countDescaraZip++;
                            }
                            catch (Exception ex)
                            {
                                isTerminada = false;
                                LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                            }
                        }

                        _listPathXML = descarga.getAllDirFiles();
                        _listaMetadata = descarga.getAllMetadata();

                        // All or nothing: a single failed package keeps the flag unset, so the
                        // next run takes the download branch again.
                        if (isTerminada)
                        {
                            _consultasWSSATService.updateIsDescargaZIP(_uuid, "1");
                        }
                        else
                        {
                            // Removes every ZIP record of the request, including those of packages
                            // that did succeed, so a later run does not unpack from a partial set.
                            _zIPWSSATService.delete(_uuid);
                        }
                    }

                }
                _doWorker.stopThread();
                // Cleared so the getters return the lists just collected.
                isDescargaZIP = false;
            }
            catch (Exception ex)
            {
                // Stops the progress display before rethrowing, so it does not keep running after
                // a failure.
                _doWorker.stopThread();
                // Only the message is carried into the new exception; its original type and stack
                // trace are not.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Async version of descomprimir for _uuid. Here the log line is written before unpacking,
        /// and the package ids are deduplicated before download.
        /// </summary>
        public async Task descomprimirAsync()
        {
            try
            {
                bool isTerminada = true;
                //Iniciando proceso
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";

                _doWorker.Mensaje = "Verificando los paquetes en el WS-SAT";

                //Creacion de la carpeta
                string pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, _uuid);

                //verificar si se realizo la descarga
                var isDescarga = await _consultasWSSATService.getAsync(_uuid);
                if (isDescarga.IsDescargaZIP == "1")
                {
                    // Used only to unpack local files; the paths and metadata of all stored
                    // packages build up in it.
                    DescargaService descarga = new DescargaService(_parametrosBusquedaWSSAT.Configuracion);
                    int countDescaraZip = 1;
                    int countXMl = 0;


                    // Stored ZIP records for the request; each one maps to pathZIP/UUIDZIP.zip.
                    foreach (var zipSAT in await _zIPWSSATService.getAllAsync(_uuid))
                    {
                        var idPaquete = zipSAT.UUIDZIP;
                        try
                        {

                            string mensajeTotal = "Total XML: " + countXMl;
                            _doWorker.Mensaje = "Descomprimiendo el paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;
                            var PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");

                            LoggerService.LogInfo("Descomprimiendo el paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + "-" + mensajeTotal);

                            // Unpacks one stored package; a throw here is caught below and only
                            // marks the run as incomplete.
                            await descarga.descomprimirZIPAsync(PathzipWS, idPaquete);
                            countXMl = descarga.count();
                            _doWorker.Mensaje = "Total XML: " + countXMl;
                            // Thread.Sleep blocks the thread for 2 s rather than yielding inside
                            // the async method.
                            Thread.Sleep(2000);
                            countDescaraZip++;

                        }
                        catch (Exception ex)
                        {
                            isTerminada = false;
                            LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                        }
                    }


                    _listPathXML = descarga.getAllDirFiles();
                    _listaMetadata = descarga.getAllMetadata();
                }
                else
                {
                    _impl = new ConsultaSATImpl(configuracion);
                    // Awaits the request/verify step; the returned service gates the download
                    // through isTerminada.
                    IDescargaService descarga = await _impl.consultaAutenticaciónAndVerificarAndDescargaImplAsync(_parametrosBusquedaWSSAT, _uuid);



                    if (descarga.isTerminada())
                    {

                        if (!Directory.Exists(pathZIP))
                        {
                            Directory.CreateDirectory(pathZIP);
                        }

                        int countDescaraZip = 1;
                        int countXMl = 0;

                        // Distinct drops repeated package ids, so a package listed twice is
                        // downloaded and recorded once; for example, ids A, B, A give two
                        // iterations.
                        foreach (var idPaquete in descarga.getFolios()?.Distinct().ToList())
                        {
                            try
                            {

                                string mensajeTotal = "Total XML: " + countXMl;
                                _doWorker.Mensaje = "Descargando y descomprimiendo del paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;

                                LoggerService.LogInfo("Descargando y descomprimiendo del paquete N° " + countDescaraZip  + " |  Paquete: " + idPaquete + "-" + mensajeTotal);
                                

                                await descarga.descargarAndDescomprimirZIPAsync(pathZIP, idPaquete);
                                countXMl = descarga.count();

                                var zIPWSSATModel = new ZIPWSSATModel
                                {
                                    UUID = _uuid,
                                    Total = _consultasWSSATService.get(_uuid).TotalCFDIS,
                                    PathZIP = pathZIP,
                                    UUIDZIP = idPaquete,
                                    PathZIPFull = Path.Combine(pathZIP, idPaquete + ".zip")
                                };

                                // One record per downloaded package; these are deleted again below
                                // if any package failed.
                                await _zIPWSSATService.addAsync(zIPWSSATModel);
                                _doWorker.Mensaje = "Total XML: " + countXMl;
                                Thread.Sleep(2000);
                                countDescaraZip++;

                            }
                            catch (Exception ex)
                            {
                                isTerminada = false;
                                LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);

                            }

                        }

                        _listPathXML = descarga.getAllDirFiles();
                        _listaMetadata = descarga.getAllMetadata();

                        // The request is flagged complete only when no package threw.
                        if (isTerminada)
                        {
                            await _consultasWSSATService.updateIsDescargaZIPAsync(_uuid, "1");
                        }
                        else
                        {
                            // Clears all ZIP records of the request so the next run downloads
                            // every package again.
                            await _zIPWSSATService.deleteAsync(_uuid);
                        }
                    }

                }
                _doWorker.stopThread();
                isDescargaZIP = false;
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Async run for an explicit UUID, which suits the constructor that stores none. It also
        /// passes TipoSolicitud when unpacking and logs the package total.
        /// </summary>
        public async Task descomprimirAsync(string uuid)
        {
            try
            {
                // Resets the paths first, so a UUID with no request record yields an empty list
                // rather than the previous run's paths.
                _listPathXML = new List<string>();
                bool isTerminada = true;
                //Iniciando proceso
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";

                _doWorker.Mensaje = "Verificando los paquetes en el WS-SAT";

                //Creacion de la carpeta
                string pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, uuid);

                //verificar si se realizo la descarga
                ConsultaWSSATModel isDescarga = await _consultasWSSATService.getAsync(uuid);
                // With no request record, both branches are skipped and the run only starts and
                // stops the progress display.
                if (isDescarga != null)
                {
                    if (isDescarga.IsDescargaZIP == "1")
                    {
                        DescargaService descarga = new DescargaService(_parametrosBusquedaWSSAT.Configuracion);
                        int countDescaraZip = 1;
                        int countXMl = 0;
                        // Used only in the log text; when it is null, string concatenation prints
                        // nothing in its place.
                        int? totalPaquetes = descarga?.getFolios()?.Count();


                        foreach (var zipSAT in await _zIPWSSATService.getAllAsync(uuid))
                        {
                            var idPaquete = zipSAT.UUIDZIP;

                            try
                            {

                                string mensajeTotal = "Total XML: " + countXMl;
                                _doWorker.Mensaje = "Descomprimiendo el paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;
                                var PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");

                                // The log shows the position and the total, for example "N° 2 ...
                                // de un total de 5".
                                LoggerService.LogInfo("Descomprimiendo el paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + " de un total de " + totalPaquetes + " paquete(s) ZIP");

                                // The request type from the search parameters decides how
                                // DescargaService unpacks the package.
                                await descarga.descomprimirZIPAsync(PathzipWS, idPaquete, _parametrosBusquedaWSSAT.TipoSolicitud);
                                countXMl = descarga.count();
                                _doWorker.Mensaje = "Total XML: " + countXMl;
                                Thread.Sleep(2000);
                                countDescaraZip++;

                            }
                            catch (Exception ex)
                            {
                                isTerminada = false;
                                LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                            }
                        }


                        // Collected from the local service after all stored packages have been
                        // tried.
                        _listPathXML = descarga.getAllDirFiles();
                        _listaMetadata = descarga.getAllMetadata();
                    }
                    else
                    {
                        _impl = new ConsultaSATImpl(configuracion);
                        // Request and verification for the given uuid, not _uuid.
                        IDescargaService descarga = await _impl.consultaAutenticaciónAndVerificarAndDescargaImplAsync(_parametrosBusquedaWSSAT, uuid);



                        if (descarga.isTerminada())
                        {

                            if (!Directory.Exists(pathZIP))
                            {
                                Directory.CreateDirectory(pathZIP);
                            }

                            int countDescaraZip = 1;
                            int countXMl = 0;
                            // Taken from the same folio list that the loop walks, so with 4 folios
                            // the log reads "de un total de 4".
                            int? totalPaquetes = descarga?.getFolios()?.Count();

                            // Unlike the parameterless async version, ids are not deduplicated
                            // here, and no pause follows each package.
                            foreach (var idPaquete in descarga.getFolios())
                            {

                                try
                                {

                                    string mensajeTotal = "Total XML: " + countXMl;
                                    _doWorker.Mensaje = "Descargando y descomprimiendo del paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;

                                    LoggerService.LogInfo("Descargando y descomprimiendo del paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + " de un total de " + totalPaquetes + " paquete(s) ZIP");

                                    await descarga.descargarAndDescomprimirZIPAsync(pathZIP, idPaquete);
                                    countXMl = descarga.count();

                                    var zIPWSSATModel = new ZIPWSSATModel
                                    {
                                        UUID = uuid,
                                        Total = _consultasWSSATService.get(uuid).TotalCFDIS,
                                        PathZIP = pathZIP,
                                        UUIDZIP = idPaquete,
                                        PathZIPFull = Path.Combine(pathZIP, idPaquete + ".zip")
                                    };

                                    // Stored under the argument uuid, so the already-downloaded
                                    // branch of a later run finds these rows.
                                    await _zIPWSSATService.addAsync(zIPWSSATModel);
                                    _doWorker.Mensaje = "Total XML: " + countXMl;
                                    countDescaraZip++;

                                }
                                catch (Exception ex)
                                {
                                    isTerminada = false;
                                    LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);

                                }
                            }

                            _listPathXML = descarga.getAllDirFiles();
                            _listaMetadata = descarga.getAllMetadata();

                            // Same all-or-nothing rule: the flag is set only if every package
                            // succeeded.
                            if (isTerminada)
                            {
                                await _consultasWSSATService.updateIsDescargaZIPAsync(uuid, "1");
                            }
                            else
                            {
                                await _zIPWSSATService.deleteAsync(uuid);
                            }
                        }

                    }
                }
                _doWorker.stopThread();
                isDescargaZIP = false;
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Tries each listed package up to three times, using a download service and folder that
        /// the caller has already prepared.
        /// </summary>
        public async Task reitentarDescargar(List<string> listaPaquete, IDescargaService descarga, string pathZIP, string uuid)
        {

            foreach (var idPaquete in listaPaquete)
            {
                int reitento = 1;
                // reitento counts attempts 1 to 3; any value above 3 ends the loop for this
                // package.
                while (reitento <= 3)
                {
                    try
                    {
                        // The progress line names the attempt, for example "Reitento-2 ...
                        // paquete: X".
                        _doWorker.Mensaje = string.Format("Reitento-{0} Descargando y descomprimiendo del paquete: {1} ", reitento, idPaquete) + Environment.NewLine;

                        LoggerService.LogInfo(string.Format("Reitento-{0} Descargando y descomprimiendo del paquete: {1}", reitento, idPaquete));

                        await descarga.descargarAndDescomprimirZIPAsync(pathZIP, idPaquete);
                        // Set to 4 before the record insert, so if the insert throws, the catch
                        // raises it to 5 and the package is not downloaded again.
                        reitento = 4;

                        var zIPWSSATModel = new ZIPWSSATModel
                        {
                            UUID = uuid,
                            Total = _consultasWSSATService.get(uuid).TotalCFDIS,
                            PathZIP = pathZIP,
                            UUIDZIP = idPaquete,
                            PathZIPFull = Path.Combine(pathZIP, idPaquete + ".zip")
                        };

                        await _zIPWSSATService.addAsync(zIPWSSATModel);
                        // Clears the progress text after a package has been recorded.
                        _doWorker.Mensaje = "";

                    }
                    catch (Exception ex)
                    {
                        // After the third failure the counter reaches 4 and the package is left
                        // out; the failure appears only in the log.
                        reitento++;
                        LoggerService.LogError("IdPaquete: " + idPaquete + " | error:" + ex.Message);

                    }
                }

            }
        }

        /// <summary>
        /// Synchronous download-only run: it fetches the ZIP files and records them, without
        /// unpacking or collecting paths.
        /// </summary>
        public void descargarZIP()
        {
            bool isTerminada = true;
            try
            {
                //Iniciando proceso
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";

                _doWorker.Mensaje = "Verificando los paquetes en el WS-SAT";

                _impl = new ConsultaSATImpl(configuracion);

                //Creacion de la carpeta
                string pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, _uuid);

                //verificar si se realizo la descarga
                var isDescarga = _consultasWSSATService.get(_uuid);
                // When the flag is already "1", nothing is fetched, but isDescargaZIP is still set
                // to true below.
                if (isDescarga.IsDescargaZIP != "1")
                {
                    IDescargaService descarga = _impl.consultaAutenticaciónAndVerificarAndDescargaImpl(_parametrosBusquedaWSSAT, _uuid);

                    if (descarga.isTerminada())
                    {

                        if (!Directory.Exists(pathZIP))
                        {
                            Directory.CreateDirectory(pathZIP);
                        }

                        // Starts at 0 and is increased after the try/catch, so failed packages
                        // also advance it and the first package shows as N° 0.
                        int countDescaraZip = 0;
                        int countXMl = 0;
                        foreach (var idPaquete in descarga.getFolios())
                        {
                            try
                            {

                                string mensajeTotal = "Total XML: " + countXMl;
                                _doWorker.Mensaje = "Descargando y descomprimiendo del paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " ";

                                LoggerService.LogInfo("Descargando y descomprimiendo del paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + " ");
                                

                                // Download only; the files stay zipped for a later unpack run.
                                descarga.descargarZIP(pathZIP, idPaquete);
                                countXMl = descarga.count();

                                var zIPWSSATModel = new ZIPWSSATModel
                                {
                                    UUID = _uuid,
                                    Total = _consultasWSSATService.get(_uuid).TotalCFDIS,
                                    PathZIP = pathZIP,
                                    UUIDZIP = idPaquete,
                                    PathZIPFull = Path.Combine(pathZIP, idPaquete + ".zip")
                                };
                                _zIPWSSATService.add(zIPWSSATModel);

                                Thread.Sleep(2000);

                            }
                            catch (Exception ex)
                            {
                                isTerminada = false;
                                LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                            }
                            countDescaraZip++;
                        }

                        // Marks the request complete so later unpack runs take the local branch.
                        if (isTerminada)
                        {
                            _consultasWSSATService.updateIsDescargaZIP(_uuid, "1");
                        }
                        else
                        {
                            _zIPWSSATService.delete(_uuid);
                        }
                    }

                }
                // Set to true, so getListPathXML and getListaMetadata return null after this run.
                isDescargaZIP = true;
                _doWorker.stopThread();
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Async download-only run for _uuid; it returns without fetching when the request record
        /// is missing or already flagged "1".
        /// </summary>
        public async Task descargarZIPAsync()
        {
            bool isTerminada = true;
            try
            {
                //Iniciando proceso
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";

                _doWorker.Mensaje = "Verificando los paquetes en el WS-SAT";

                _impl = new ConsultaSATImpl(configuracion);

                //Creacion de la carpeta
                string pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, _uuid);

                //verificar si se realizo la descarga
                ConsultaWSSATModel consultasService = await _consultasWSSATService.getAsync(_uuid);
                // A missing request record skips the download entirely, but isDescargaZIP still
                // becomes true.
                if (consultasService!=null)
                {
                    if (consultasService.IsDescargaZIP != "1")
                    {
                        // Awaits the request/verify step for _uuid; isTerminada on the result
                        // gates the loop.
                        IDescargaService descarga = await _impl.consultaAutenticaciónAndVerificarAndDescargaImplAsync(_parametrosBusquedaWSSAT, _uuid);

                        if (descarga.isTerminada())
                        {

                            if (!Directory.Exists(pathZIP))
                            {
                                Directory.CreateDirectory(pathZIP);
                            }

                            int countDescaraZip = 0;
                            int countXMl = 0;

                            SemaphoreSlim throttler = new SemaphoreSlim(2);

                            List<Task> allTasks = new List<Task>();
                            // Each package is awaited before the next one starts, so downloads run
                            // one at a time in folio order.
                            foreach (var idPaquete in descarga.getFolios())
                            {
                                try
                                {
                                    string mensajeTotal = "Total XML: " + countXMl;
                                    _doWorker.Mensaje = "Descargando y descomprimiendo del paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " ";

                                    LoggerService.LogInfo("Descargando y descomprimiendo del paquete N° " + countDescaraZip + " Paquete: " + idPaquete);
                                    

                                    // Fetches the ZIP without unpacking it.
                                    await descarga.descargarZIPAsync(pathZIP, idPaquete);
                                    countXMl = descarga.count();

                                    var zIPWSSATModel = new ZIPWSSATModel
                                    {
                                        UUID = _uuid,
                                        Total = _consultasWSSATService.get(_uuid).TotalCFDIS,
                                        PathZIP = pathZIP,
                                        UUIDZIP = idPaquete,
                                        PathZIPFull = Path.Combine(pathZIP, idPaquete + ".zip")
                                    };

                                    // Recorded per success, so the rows match the ZIP files now on
                                    // disk unless they are deleted below.
                                    await _zIPWSSATService.addAsync(zIPWSSATModel);
                                    Thread.Sleep(2000);

                                }
                                catch (Exception ex)
                                {
                                    isTerminada = false;
                                    LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                                }
                                finally
                                {
                                    throttler.Release();
                                }
                                countDescaraZip++;
                            }

                            // Flagging and cleanup use the synchronous service calls here.
                            if (isTerminada)
                            {
                                _consultasWSSATService.updateIsDescargaZIP(_uuid, "1");
                            }
                            else
                            {
                                _zIPWSSATService.delete(_uuid);
                            }

                        }
                    }
                }
                
                // Getters return null from now on, until an unpack run clears the flag.
                isDescargaZIP = true;
                _doWorker.stopThread();
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Returns the paths from the last unpack run; the result is null after a download-only
        /// run.
        /// </summary>
        public List<string> getListPathXML()
        {
            if (!isDescargaZIP)
            {
                return _listPathXML;
            }
            return null;
        }

        /// <summary>
        /// Same rule as getListPathXML; the result can also be null under the UUID constructor
        /// before any run.
        /// </summary>
        public List<Common.src.Model.Metadata.Common.src.Entidades.Metadatos.MetadataFIEL> getListaMetadata()
        {
            if (!isDescargaZIP)
            {
                return _listaMetadata;
            }
            return null;
        }

        /// <summary>
        /// A constant false; no state of the instance affects it.
        /// </summary>
        public bool isMetadata()
        {
            return false;
        }

        /// <summary>
        /// Async run for an explicit UUID that fills only _listaMetadata. Progress is reported as
        /// the number of metadata entries rather than XML files.
        /// </summary>
        public async Task descomprimirMetadataFIELAsync(string uuid)
        {
            try
            {
                bool isTerminada = true;
                //Iniciando proceso
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Descargando ZIP!, este proceso puede demorar unos minutos...";

                _doWorker.Mensaje = "Verificando los paquetes en el WS-SAT";

                //Creacion de la carpeta
                string pathZIP = Path.Combine(configuracion.Storage.PathZIPWSSAT, uuid);

                //verificar si se realizo la descarga
                ConsultaWSSATModel consultaWS = await _consultasWSSATService.getAsync(uuid);
                // Without a request record, neither branch runs and _listaMetadata keeps its
                // current value.
                if (consultaWS!=null)
                {
                    if (consultaWS.IsDescargaZIP == "1")
                    {
                        DescargaService descarga = new DescargaService(_parametrosBusquedaWSSAT.Configuracion);
                        int countDescaraZip = 1;
                        int countMetadata = 0;

                        // Materialised before the loop; each record gives a package id whose ZIP
                        // is unpacked from pathZIP.
                        IEnumerable<ZIPWSSATModel> allZIP = await _zIPWSSATService.getAllAsync(uuid);

                        foreach (var zipSAT in allZIP)
                        {


                            var idPaquete = zipSAT.UUIDZIP;

                            try
                            {

                                string mensajeTotal = "Total Metadata: " + countMetadata;
                                _doWorker.Mensaje = "Descomprimiendo el paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;

                                LoggerService.LogInfo("Descomprimiendo el paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + "-" + mensajeTotal);

                                var PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");
                                // Passes TipoSolicitud so DescargaService unpacks according to the
                                // request type.
                                await descarga.descomprimirZIPAsync(PathzipWS, idPaquete, _parametrosBusquedaWSSAT.TipoSolicitud);
                                // The running total is the size of the service's metadata list
                                // after this package, for example 120 after two packages of 60
                                // each.
                                countMetadata = descarga.getAllMetadata().Count;
                                _doWorker.Mensaje = "Total Metadata: " + countMetadata;
                                Thread.Sleep(2000);
                                countDescaraZip++;

                            }
                            catch (Exception ex)
                            {
                                isTerminada = false;
                                LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                            }
                        }



                        // Only metadata is taken; _listPathXML is left as it was.
                        _listaMetadata = descarga.getAllMetadata();
                    }
                    else
                    {
                        _impl = new ConsultaSATImpl(configuracion);
                        IDescargaService descarga = await _impl.consultaAutenticaciónAndVerificarAndDescargaImplAsync(_parametrosBusquedaWSSAT, uuid);

                        if (descarga.isTerminada())
                        {

                            if (!Directory.Exists(pathZIP))
                            {
                                Directory.CreateDirectory(pathZIP);
                            }

                            int countDescaraZip = 1;
                            int countMetadata = 0;



                            foreach (var idPaquete in descarga.getFolios())
                            {

                                try
                                {

                                    string mensajeTotal = "Total Metadata: " + countMetadata;
                                    _doWorker.Mensaje = "Descargando y descomprimiendo del paquete N° " + countDescaraZip + " Paquete: " + idPaquete + " " + Environment.NewLine + mensajeTotal;


                                    LoggerService.LogInfo("Descargando y descomprimiendo del paquete N° " + countDescaraZip + " |  Paquete: " + idPaquete + "-" + mensajeTotal);

                                    // Fetches and unpacks the package in one call, as in the XML
                                    // runs.
                                    await descarga.descargarAndDescomprimirZIPAsync(pathZIP, idPaquete);

                                    var zIPWSSATModel = new ZIPWSSATModel
                                    {
                                        UUID = uuid,
                                        Total = _consultasWSSATService.get(uuid).TotalCFDIS,
                                        PathZIP = pathZIP,
                                        UUIDZIP = idPaquete,
                                        PathZIPFull = Path.Combine(pathZIP, idPaquete + ".zip")
                                    };

                                    await _zIPWSSATService.addAsync(zIPWSSATModel);
                                    _doWorker.Mensaje = "Total Metadata: " + countMetadata;
                                    countDescaraZip++;

                                }
                                catch (Exception ex)
                                {
                                    isTerminada = false;
                                    LoggerService.LogError("IdPaquete: " + idPaquete + " | número: " + countDescaraZip + " | error:" + ex.Message);
                                }
                            }

                            // Metadata from every package that succeeded, even if others failed.
                            _listaMetadata = descarga.getAllMetadata();

                            // Flag set only when no package threw; otherwise all ZIP records of
                            // uuid are removed.
                            if (isTerminada)
                            {
                                await _consultasWSSATService.updateIsDescargaZIPAsync(uuid, "1");
                            }
                            else
                            {
                                await _zIPWSSATService.deleteAsync(uuid);
                            }
                        }

                    }
                }
                
                _doWorker.stopThread();
                // Cleared so getListaMetadata returns the list just built.
                isDescargaZIP = false;

            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                // Rethrows with the message only, after the progress display has been stopped.
                throw new Exception(ex.Message);
            }
        }




    }
}
