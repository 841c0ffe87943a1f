/*
 * Turns the results of a CS web-service query into processing calls. For each page from 1 to the
 * page count, and each CFDI on it, it assembles a ParametrosManagerCSReporter from the connection,
 * the CFDI metadata, the matching extracted XML path, the configuration and the query flags, then
 * hands it to IWSProcesarService. A progress worker shows a running count meanwhile and is stopped
 * on both success and failure. The synchronous version stops at the first failing CFDI, while the
 * asynchronous one logs the failure and moves on. Totals gathered by the processing service are
 * read afterwards through getResumenDesgarTotal.
 */
namespace TalleVex.src.Impl;

using TalleVex.src.Utilerias.Worker;
using SolsaRen;
using Common.Enum;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Catalogos;
using Negocio.src.Builder;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Models.Builders;
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading.Tasks;
using Negocio;
public class ProcesarImpl : IProcesarImpl
{

    private DoWorkerFormInfoCarga _doWorker;
    private IWSConsultarService _wsCSService;
    private IWSProcesarService _procesarService;
    private TipoDescargaWS _tipoDescargaWS;

    /// <summary>
    /// Taken from Startup.Configuracion when the instance is created, not from the
    /// ConsultaParametrosCS passed to procesar, and every CFDI is processed with this
    /// configuration.
    /// </summary>
    Configuracion configuracion = Startup.Configuracion;

    /// <summary>
    /// Constructor de la implementacion procesar
    /// </summary>
    /// <param name="wsConsutaService">Servicio WS usado</param>
    /// <param name="tipoDescargaWS">Tipo de descarga a realizar XML o metadatos</param>
    /// <param name="procesarService">Servicio procesar</param>
    /// <param name="isExportarXML">¿Exportar XML's?</param>
    public ProcesarImpl(IWSConsultarService wsConsutaService, TipoDescargaWS tipoDescargaWS, IWSProcesarService procesarService = null, bool isExportarXML = false)
    {
        _tipoDescargaWS = tipoDescargaWS; 
        _wsCSService = wsConsutaService;
        // Without an injected service, a new WSProcesarService is created, and the summary
        // returned later comes from that same instance.
        _procesarService = procesarService ?? new WSProcesarService();
        _doWorker = new DoWorkerFormInfoCarga();
    }


    /// <summary>
    /// Procesa la implementacion de los archivos descargados
    /// </summary>
    public void procesar(IDbConnection connection, List<string> listPathXML, bool isImportacionMasiva, string UUIDConsulta = null, bool isMetadata = false, IEnumerable<LogoModel> logoModels = null,
            ConsultaParametrosCS consultaParametrosCS = null)
    {
        string UUID = "";
        string movimiento = "";
        try
        {
            UUID = UUIDConsulta; 
            // A fresh worker per call replaces the one created in the constructor, so each run
            // starts and stops its own worker.
            _doWorker = new DoWorkerFormInfoCarga();
            _doWorker.startThread();
            _doWorker.Mensaje = "¡Procesando los datos!";
            if (consultaParametrosCS != null)
            {
                // movimiento stays empty when no query parameters are given, and it is then the
                // first argument to getMovimiento2 for every CFDI.
                movimiento = ParseMovimiento.parseSATMovimientoStringToString(consultaParametrosCS.Tipo);
            }


            int count = 1;
            int pagina = 1;
            // With no WS service, nothing is processed and the worker is simply stopped.
            if (_wsCSService != null)
            {
                var totalCFDI = _wsCSService.getTotalResultados();
                var totalPaginas = _wsCSService.getPaginas();

                // Pages are numbered from 1 and the upper bound is inclusive, so a page count of 0
                // processes nothing. pagina mirrors i and is used only for the debug log.
                for (int i = 1; i <= totalPaginas; i++)
                {
                    Common.Loggin.LoggerService.LogDebug(string.Format("Pagína: {0} - {1}",pagina,totalPaginas));
                    foreach (var cfdi in _wsCSService.getResultados(i))
                    {
                        Common.Loggin.LoggerService.LogDebug("Procesando el uuid " + cfdi.folio);

                        string path = null;
                        if (!isMetadata)
                        {
                            // The XML path is searched unless the CFDI is cancelled and has an
                            // empty url. Example: status "Cancelado" with url "" leaves path null,
                            // while "Cancelado" with a url, or any other status, looks it up.
                            // ToLower makes the status comparison case-insensitive.
                            if (cfdi?.status.ToLower() != "cancelado" || cfdi?.url != "")
                            {
                                // Find returns the first extracted path whose text contains the
                                // folio, or null when none does. Metadata runs never search and
                                // pass a null path.
                                path = listPathXML.Find(x => x.Contains(cfdi?.folio));
                            }
                        }
                        ParametrosManagerCSReporter parametrosCSReporter = new ParametrosManagerCSReporter();
                        parametrosCSReporter.addConnection(connection);
                        parametrosCSReporter.addCFDIMetaWSSAT(cfdi);
                        parametrosCSReporter.addPathXML(path);
                        parametrosCSReporter.addIsTipoListado("1");
                        parametrosCSReporter.addConfiguracion(configuracion);
                        parametrosCSReporter.addUUIDConsulta(UUID);
                        parametrosCSReporter.addIsMetadata(isMetadata);
                        parametrosCSReporter.addRFCEmpresa(_wsCSService?.getEmpresa());
                        parametrosCSReporter.addTotalCFDI(totalCFDI);
                        parametrosCSReporter.addTipoOrigen(TipoOrigen.WS_CS);
                        parametrosCSReporter.addTipoDescargaWS(_tipoDescargaWS);
                        // The export flag is fed from isImportacionMasiva.
                        parametrosCSReporter.addIsExportarXML(isImportacionMasiva);
                        parametrosCSReporter.addStatus(cfdi?.status);
                        // A search of both movements (TODAS) gives each CFDI its own, from its RFCs and the company's.
                        parametrosCSReporter.addMovimiendo(Common.src.Utilerias.MovimientoUtil.getMovimiento2(movimiento, cfdi?.emisor?.rfc, cfdi?.receptor?.rfc, _wsCSService?.getEmpresa()));
                        if (logoModels != null)
                        {
                            parametrosCSReporter.addLogos(logoModels);
                        }
                        // Any exception from the service aborts the whole loop and reaches the
                        // outer catch, so later CFDIs are not processed.
                        bool x = _procesarService.procesar(parametrosCSReporter);

                        _doWorker.Mensaje = "Leídos hasta el momento: " + count + " - " + totalCFDI + Environment.NewLine + "UUID: " + cfdi.folio;

                        Common.Loggin.LoggerService.LogInfo("folio :" + cfdi.folio + " Leídos hasta el momento: " + count + " - " + totalCFDI);
                        // count starts at 1 and advances after each CFDI, so the message shows how
                        // many have been read against totalCFDI, e.g. "3 - 10" after the third of
                        // ten.
                        count++;
                    }
                    pagina++;
                }
            }

            _doWorker.stopThread();

        }
        catch (Exception ex)
        {
            _doWorker.stopThread();
            // The worker is stopped first, and the rethrown exception carries only the message of
            // the original.
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Recupera un resumen total para leer cuantos registros se leyeron
    /// </summary>
    /// <returns>Resumen de los registros</returns>
    public ResumenDescargaTotal getResumenDesgarTotal()
    {
        // Delegates to the processing service, which holds the totals from the procesar or
        // procesarAsync calls made with it.
        return _procesarService.getResumen();
    }

    /// <summary>
    /// Same assembly as procesar, but the totals and the processing call are awaited, and each CFDI
    /// runs in its own try block.
    /// </summary>
    public async Task procesarAsync(IDbConnection connection, List<string> listPathXML, bool isImportacionMasiva, string UUIDConsulta = null, bool isMetadata = false, IEnumerable<LogoModel> logoModels = null, 
            ConsultaParametrosCS consultaParametrosCS = null)
    {
        string UUID = "";
        string movimiento = "";
        try
        {
            UUID = UUIDConsulta;
            _doWorker = new DoWorkerFormInfoCarga();
            _doWorker.startThread();
            _doWorker.Mensaje = "¡Procesando los datos!";
            if (consultaParametrosCS != null)
            {
                movimiento = ParseMovimiento.parseSATMovimientoStringToString(consultaParametrosCS.Tipo);
            }

            int count = 1;
            int pagina = 1;
            if (_wsCSService != null)
            {
                var totalCFDI = await _wsCSService.getTotalResultadosAsync();
                var totalPaginas = await _wsCSService.getPaginasAsync();
                for (int i = 1; i <= totalPaginas; i++)
                {
                    Common.Loggin.LoggerService.LogDebug(string.Format("Pagína: {0} - {1}", pagina, totalPaginas));
                    // The results of each page are still fetched through the synchronous
                    // getResultados.
                    foreach (var cfdi in _wsCSService.getResultados(i))
                    {
                        try
                        {
                            Common.Loggin.LoggerService.LogDebug("Procesando el uuid " + cfdi.folio);
                            // path starts as an empty string here instead of null, but a Find with
                            // no match still sets it to null.
                            string path = "";
                            if (!isMetadata)
                            {
                                if (cfdi?.status.ToLower() != "cancelado" || cfdi?.url != "")
                                {
                                    path = listPathXML.Find(x => x.Contains(cfdi?.folio));

                                }
                            }

                            ParametrosManagerCSReporter parametrosCSReporter = new ParametrosManagerCSReporter();
                            parametrosCSReporter.addConnection(connection);
                            parametrosCSReporter.addCFDIMetaWSSAT(cfdi);
                            parametrosCSReporter.addPathXML(path);
                            parametrosCSReporter.addIsTipoListado("1");
                            parametrosCSReporter.addConfiguracion(configuracion);
                            parametrosCSReporter.addUUIDConsulta(UUID);
                            parametrosCSReporter.addIsMetadata(isMetadata);
                            parametrosCSReporter.addRFCEmpresa(_wsCSService?.getEmpresa());
                            parametrosCSReporter.addTotalCFDI(totalCFDI);
                            parametrosCSReporter.addTipoOrigen(TipoOrigen.WS_CS);
                            parametrosCSReporter.addTipoDescargaWS(_tipoDescargaWS);
                            parametrosCSReporter.addIsExportarXML(isImportacionMasiva);
                            parametrosCSReporter.addStatus(cfdi?.status);
                            parametrosCSReporter.addMovimiendo(Common.src.Utilerias.MovimientoUtil.getMovimiento2(movimiento, cfdi?.emisor?.rfc, cfdi?.receptor?.rfc, _wsCSService?.getEmpresa()));
                            if (logoModels != null)
                            {
                                parametrosCSReporter.addLogos(logoModels);
                            }


                            bool x = await _procesarService.procesarAsync(parametrosCSReporter);

                            _doWorker.Mensaje = "Leídos hasta el momento: " + count + " - " + totalCFDI + Environment.NewLine +"UUID: " + cfdi.folio;
                            Common.Loggin.LoggerService.LogInfo("folio :" + cfdi.folio + " Leídos hasta el momento: " + count + " - " + totalCFDI);
                            // count only advances on success, so after a failure the next CFDI
                            // reports the same number. For example, if the third fails, the fourth
                            // is logged as 3.
                            count++;
                        }
                        catch (Exception ex)
                        {
                            // The error is logged with the folio and position, and the loop moves
                            // on. The exception itself is not written to the log, and the run
                            // still ends normally.
                            Common.Loggin.LoggerService.LogError("Error en guardar el comprobante :"+ cfdi.folio + " - " + count + " - " + totalCFDI);
                        }
                    }
                    pagina++;
                }
            }

            _doWorker.stopThread();

        }
        catch (Exception ex)
        {
            _doWorker.stopThread();
            throw new Exception(ex.Message);
        }
    }


}
