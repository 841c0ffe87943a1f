/*
 * Feeds batches of downloaded CFDI, either XML files on disk or metadata records, to an
 * IWSProcesarService one item at a time, building a fresh ParametrosManagerCSReporter for each
 * item. Every processing method creates and starts a new console progress worker, updates its
 * message and the log after each item, and stops it on both the normal and the exception path. The
 * synchronous methods and procesarMetadataAsync end the batch at the first failure, while
 * procesarAsync logs a failing file and moves on. After a run, getResumenDesgarTotal reads the
 * summary back from the same service.
 */
using CFDI.src.Complementos.IO;
using Common;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using TalleVex.src.Utilerias;
using TalleVex.src.Utilerias.Worker;
using Negocio;
using Negocio.src.Builder;
using Negocio.src.Certificados.EFirma;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using SolsaRen;

namespace TalleVex.src.Impl.ConsumirWS.Procesar
{
    public class ProcesarImplSAT : Interfaces.IProcesarImplFIELSAT, IProcesarImpl
    {
        /// <summary>
        /// Read from Startup.Configuracion when the instance is built; reassigning
        /// Startup.Configuracion afterwards does not reach this instance.
        /// </summary>
        Common.src.Model.Configuraciones.Configuracion _configuracion = Startup.Configuracion;
        /// <summary>
        /// Each processing method overwrites this with a new worker, so the constructor's worker is
        /// only used until the first call and the field always holds the latest call's worker.
        /// </summary>
        private DoWorkerFormInfoCarga _doWorker;
        private IWSProcesarService? _procesarService = null;

        private string _rfcEmpresa;
        private int _totalResultados;

        public ProcesarImplSAT(string rfcEmpresa, IWSProcesarService wSProcesarService = null)
        {
            _rfcEmpresa = rfcEmpresa;
            _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_CONSOLE);
            // A null service argument falls back to a WSProcesarService built with null.
            this._procesarService = wSProcesarService ?? new WSProcesarService(null);
        }

        /// <summary>
        /// Returns the summary held by the service given to, or created in, the constructor.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            return _procesarService.getResumen();
        }

        public void procesar(IDbConnection connection, List<string> listPathXML, bool isExportacionMasiva, string? UUIDConsulta = null, bool isMetadata = false, IEnumerable<LogoModel>? logoModels = null, ConsultaParametrosCS consultaParametrosCS = null)
        {
            try
            {
                int totalCFDI = 0;
                // A new worker is started before the loop so progress messages appear while items
                // are processed.
                _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_CONSOLE);
                _doWorker.startThread();


                _doWorker.Mensaje = "¡Procesando la información!";


                // The counter is 1-based and shown before it is incremented, so for three paths
                // the messages read "1 - 3", "2 - 3" and "3 - 3".
                int count = 1;

                totalCFDI = listPathXML.Count();
                foreach (string urlXMl in listPathXML)
                {
                    string xml = urlXMl;
                    // Only used for the progress text and log: a path ending in "ABC.xml" gives
                    // "ABC", while the service receives the full path.
                    string uuid = System.IO.Path.GetFileNameWithoutExtension(urlXMl);
                    // Each file gets its own parameter object with the connection, path, listing
                    // flag "1", configuration, query UUID, company RFC, WS_SAT origin and
                    // DescargaWSSATCS procedencia; unlike procesarAsync, no origin-information
                    // type is set.
                    ParametrosManagerCSReporter parametrosCSReporter = new ParametrosManagerCSReporter();
                    parametrosCSReporter.addConnection(connection);
                    parametrosCSReporter.addPathXML(urlXMl);
                    parametrosCSReporter.addIsTipoListado("1");
                    parametrosCSReporter.addConfiguracion(_configuracion);
                    parametrosCSReporter.addUUIDConsulta(UUIDConsulta);
                    parametrosCSReporter.addRFCEmpresa(_rfcEmpresa);
                    parametrosCSReporter.addTipoOrigen(TipoOrigen.WS_SAT);
                    parametrosCSReporter.addTipoProcedencia(TipoProcedencia.DescargaWSSATCS);
                    parametrosCSReporter.addIsExportarXML(isExportacionMasiva);
                    if (logoModels != null)
                    {
                        parametrosCSReporter.addLogos(logoModels);
                    }
                    // Runs synchronously; an exception from the service leaves the loop, so the
                    // remaining paths are not processed.
                    _procesarService.procesar(parametrosCSReporter);
                    _doWorker.Mensaje = "Leídos hasta el momento: " + count + " - " + totalCFDI + Environment.NewLine + "UUID: " + uuid;
                    LoggerService.LogInfo("folio :"+ uuid + " Leídos hasta el momento: " + count + " - " + totalCFDI + Environment.NewLine);
                    count++;
                }

                _doWorker.stopThread();
            }
            catch (Exception ex)
            {
                // The worker is stopped before rethrowing; the new Exception carries only the
                // original message, not its type or stack trace.
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }
        }

        public async Task procesarAsync(IDbConnection connection, List<string> listPathXML, bool isExportacionMasiva, string? UUIDConsulta = null, bool isMetadata = false, IEnumerable<LogoModel>? logoModels = null, ConsultaParametrosCS consultaParametrosCS = null)
        {
            try
            {
                int totalCFDI = 0;
                _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_CONSOLE);
                _doWorker.startThread();

                _doWorker.Mensaje = "¡Procesando la información!";
                    int count = 1;
                    totalCFDI = listPathXML.Count();
                    foreach (string urlXMl in listPathXML)
                    {
                        string xml = urlXMl;
                        string uuid = System.IO.Path.GetFileNameWithoutExtension(urlXMl);
                    // Per-file guard: a failure is logged with its position, UUID, path and query
                    // UUID, and the loop goes on; count still advances so positions keep matching
                    // the list.
                    try {
                        ParametrosManagerCSReporter parametrosCSReporter = new ParametrosManagerCSReporter();
                        parametrosCSReporter.addConnection(connection);
                        parametrosCSReporter.addPathXML(urlXMl);
                        parametrosCSReporter.addIsTipoListado("1");
                        parametrosCSReporter.addConfiguracion(_configuracion);
                        parametrosCSReporter.addUUIDConsulta(UUIDConsulta);
                        parametrosCSReporter.addRFCEmpresa(_rfcEmpresa);
                        parametrosCSReporter.addTipoOrigen(TipoOrigen.WS_SAT);
                        parametrosCSReporter.addTipoProcedencia(TipoProcedencia.DescargaWSSATCS);
                        parametrosCSReporter.addIsExportarXML(isExportacionMasiva);
                        // Marks the source as XML so the service can tell it apart from the
                        // metadata path.
                        parametrosCSReporter.addTipoOrigenInformacion(TipoDatoInformacion.XML);

                        if (logoModels != null)
                        {
                            parametrosCSReporter.addLogos(logoModels);
                        }
                        // Each call is awaited before the next file starts, so files are processed
                        // one after another, not concurrently.
                        await _procesarService.procesarAsync(parametrosCSReporter);
                        
                        _doWorker.Mensaje = "Leídos hasta el momento: " + count + " - " + totalCFDI + Environment.NewLine + "UUID: " + uuid;
                        LoggerService.LogInfo("folio :"+ uuid + " Leídos hasta el momento: " + count + " - " + totalCFDI + Environment.NewLine);
                        
                    }
                        catch (Exception ex) { 
                            LoggerService.LogError($"Error en leer el xml {count} - {uuid} - {xml} | UUID consulta: {UUIDConsulta} | " + ex.Message);
                        }
                        count++;
                    }

                _doWorker.stopThread();
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the per-file guard, such as counting a null
                // list; the worker is stopped and only the message is rethrown.
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }
        }

        public void procesarMetadata(IDbConnection connection, IEnumerable<CFDIMeta> listaMetadata, bool isImportacionMasiva, string? UUIDConsulta = null, bool isMetadata = false, ParametrosBusquedaWSSAT? consultaParametrosSAT = null, IEnumerable<LogoModel>? logoModels = null)
        {
            try
            {
                int totalMetadata = 0;
                string movimiento = "";
                _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_CONSOLE);
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Procesando la información!";
                int count = 1;
                totalMetadata = listaMetadata.Count();
                // movimiento stays empty unless search parameters are given, in which case
                // ParseMovimiento derives it from their Tipo.
                if (consultaParametrosSAT != null)
                {
                    movimiento = ParseMovimiento.parseSATNumeroToMovimiento(consultaParametrosSAT.Tipo);
                }
                // An empty list skips the loop; the worker is still started and stopped.
                if (listaMetadata.Count() > 0)
                {
                    totalMetadata = listaMetadata.Count();
                    foreach (CFDIMeta metadata in listaMetadata)
                    {
                        string uuid = metadata.folio;
                        // Records with a null folio are not sent to the service, but they still
                        // update the message and count, so the counter keeps matching the list
                        // position.
                        if (uuid != null)
                        {
                            ParametrosManagerCSReporter parametrosCSReporter = new ParametrosManagerCSReporter();
                            parametrosCSReporter.addConnection(connection);
                            // A metadata record has no file behind it, so the path is empty and
                            // IsMetadata plus the METADATA origin type mark the source; the record
                            // itself and its parsed status travel with the parameters.
                            parametrosCSReporter.addPathXML("");
                            parametrosCSReporter.addIsTipoListado("1");
                            parametrosCSReporter.addConfiguracion(_configuracion);
                            parametrosCSReporter.addUUIDConsulta(UUIDConsulta);
                            parametrosCSReporter.addRFCEmpresa(_rfcEmpresa);
                            parametrosCSReporter.addTipoOrigen(TipoOrigen.WS_SAT);
                            parametrosCSReporter.addIsExportarXML(isImportacionMasiva);
                            parametrosCSReporter.addIsMetadata(true);
                            parametrosCSReporter.addTipoOrigenInformacion(TipoDatoInformacion.METADATA);
                            parametrosCSReporter.addCFDIMetaWSSAT(metadata);
                            parametrosCSReporter.addStatus(ParseStatus.parseNumeroToEstatus(metadata?.status));
                            parametrosCSReporter.addMovimiendo(movimiento);
                            if (logoModels != null){
                                parametrosCSReporter.addLogos(logoModels);
                            }
                            // Synchronous and unguarded per item, so any failure ends the whole
                            // batch through the outer catch.
                            _procesarService.procesar(parametrosCSReporter);
                        }
                        _doWorker.Mensaje = "Leídos hasta el momento: " + count + " - " + totalMetadata + Environment.NewLine + "UUID: " + uuid;
                        LoggerService.LogInfo("folio :" + uuid + " Leídos hasta el momento: " + count + " - " + totalMetadata + Environment.NewLine);
                        count++;
                    }
    
                }
                _doWorker.stopThread();
            }
            catch (Exception ex)
            {
                // Same cleanup as the other methods: stop the worker, then rethrow with only the
                // message.
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }
        }

        public async Task procesarMetadataAsync(IDbConnection connection, IEnumerable<CFDIMeta> listaMetadata, bool isImportacionMasiva, string? UUIDConsulta = null, bool isMetadata = false, ParametrosBusquedaWSSAT? consultaParametrosSAT = null, IEnumerable<LogoModel>? logoModels = null)
        {
            try
            {
                int totalMetadata = 0;
                string movimiento ="";
                _doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_CONSOLE);
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Procesando la información!";
                if (consultaParametrosSAT != null)
                {
                    // Same rule as the synchronous version: without search parameters the
                    // movimiento stays empty.
                    movimiento = ParseMovimiento.parseSATNumeroToMovimiento(consultaParametrosSAT.Tipo);
                }
                int count = 1;
                totalMetadata = listaMetadata.Count();
                if (listaMetadata.Count() > 0)
                {
                    totalMetadata = listaMetadata.Count();
                    foreach (CFDIMeta metadata in listaMetadata)
                    {
                        string uuid = metadata.folio;
                        // Null-folio records are skipped for processing but still counted, as in
                        // procesarMetadata.
                        if (uuid != null)
                        {
                            ParametrosManagerCSReporter parametrosCSReporter = new ParametrosManagerCSReporter();
                            parametrosCSReporter.addConnection(connection);
                            parametrosCSReporter.addPathXML("");
                            parametrosCSReporter.addIsTipoListado("1");
                            parametrosCSReporter.addConfiguracion(_configuracion);
                            parametrosCSReporter.addUUIDConsulta(UUIDConsulta);
                            parametrosCSReporter.addRFCEmpresa(_rfcEmpresa);
                            parametrosCSReporter.addTipoOrigen(TipoOrigen.WS_SAT);
                            parametrosCSReporter.addIsExportarXML(isImportacionMasiva);
                            parametrosCSReporter.addIsMetadata(true);
                            parametrosCSReporter.addTipoOrigenInformacion(TipoDatoInformacion.METADATA);
                            
                            parametrosCSReporter.addStatus(ParseStatus.parseNumeroToEstatus(metadata?.status));
                            // Unlike procesarMetadata, the record's own status is replaced by the
                            // parsed value before the record is attached, so the service sees the
                            // parsed status both on the parameter and on the record.
                            metadata.status = ParseStatus.parseNumeroToEstatus(metadata?.status);
                            parametrosCSReporter.addMovimiendo(movimiento);

                            parametrosCSReporter.addCFDIMetaWSSAT(metadata);
                            if (logoModels != null)
                            {
                                parametrosCSReporter.addLogos(logoModels);
                            }
                            // There is no per-item catch here, unlike procesarAsync, so the first
                            // failing record ends the batch.
                            await _procesarService.procesarAsync(parametrosCSReporter);
                        }

                        _doWorker.Mensaje = "Leídos hasta el momento: " + count + " - " + totalMetadata + Environment.NewLine + "UUID: " + uuid;
                        LoggerService.LogInfo("folio :" + uuid + " Leídos hasta el momento: " + count + " - " + totalMetadata + Environment.NewLine);
                        count++;
                    }
                }
                _doWorker.stopThread();
            }
            catch (Exception ex)
            {
                // Stops the worker so it does not keep running after a failure, then rethrows with
                // only the original message.
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }
        }
    }
}
