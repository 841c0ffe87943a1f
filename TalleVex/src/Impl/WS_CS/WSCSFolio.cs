/*
 * Runs a folio-based web service query in batches. The folio list is split into sublists, and each
 * sublist goes through these stages in order: query, progress polling, saving a record to the
 * database, decompression, XML processing and accounting. Every stage is given the same
 * IWSConsultarService, which carries the query's folio, status and result count from one stage to
 * the next. The counts from each successful sublist are added into one ResumenDescargaTotal that
 * outlives the loop. A sublist that throws is logged and skipped, so the remaining sublists still
 * run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Certificados;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Certificados;
using Negocio.src.Contratos;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Servicio.WS_CS.Consulta;
using TalleVex.src.Impl.ConsumirWS.Contabilizar;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using TalleVex.src.Utilerias.Worker;
using System.Data.Common;
using Common.src.Utilerias;

namespace TalleVex.src.Impl.WS_CS
{
    /// <summary>
    /// The service and the summary are created once in the constructor, while new processing and
    /// accounting objects are created for every sublist.
    /// </summary>
    public class WSCSFolio : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// Shared by every stage of a sublist. getFolio, getStatus and getTotalResultados are read
        /// only after consultar and progreso have returned, so the stages must stay in this order.
        /// </summary>
        private IWSConsultarService _consultaService;
        private IProcesarImpl _procesarImpl;
        /// <summary>
        /// Totals accumulate across all sublists and are never reset, so calling init twice on one
        /// instance adds both runs together.
        /// </summary>
        private ResumenDescargaTotal _resumenDescargaTotal;
        private IContabilizar _contabilizar;

        public WSCSFolio()
        {
            doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            _consultaService = new WSConsultaFolioService();
            _resumenDescargaTotal = new ResumenDescargaTotal();
        }

        /// <summary>
        /// A null argument throws ArgumentNullException before anything is logged. Exceptions
        /// raised inside the sublist loop are caught per sublist and do not leave the method.
        /// </summary>
        public void init(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null)
            {
                throw new ArgumentNullException("Los parametos de consulta no están declarados.");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("La conexión a la base de datos no esta establecida");
            }

            LoggerService.LogInfo("Consulta Folio WS-CS", TipoLog.LOG_INFO);
            // The folio list is cut into sublists using a size of 100, and each sublist becomes
            // its own query.
            List<List<string>> listaFoliosDivididas = ListFolioUtils.dividirListaFolio(consultaParametrosCS.Folios, 100);
            int totalSubListas = listaFoliosDivididas.Count;
            string mensaje = "";

            // Sublist logging and the progress message are used only when there is more than one
            // sublist; with a single sublist, mensaje stays empty.
            if (totalSubListas > 1)
            {
                LoggerService.LogInfo("Se inicio la búsqueda por subListas", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Total subListas a buscar " + totalSubListas.ToString(), TipoLog.LOG_INFO);
            }

            // One-based sublist number, used only in log and progress texts.
            int count = 1;

            foreach (List<string> folios in listaFoliosDivididas)
            {
                string uuid = "";

                try
                {
                    if (totalSubListas > 1)
                    {
                        mensaje = "Iniciando la búsqueda de la subLista n°: " + count.ToString();
                        LoggerService.LogInfo("Iniciando la búsqueda de la subLista n°: " + count.ToString(), TipoLog.LOG_INFO);
                        LoggerService.LogInfo("Total de folios " + folios.Count.ToString() + " de la subLista " + count.ToString(), TipoLog.LOG_INFO);
                    }

                    // The shared parameter object is overwritten with the current sublist before
                    // it is handed to each stage. After the loop, the caller's Folios holds only
                    // the last sublist.
                    consultaParametrosCS.Folios = folios;
                    // The query runs first. The folio is read from the shared service only after
                    // it returns, and its contract id is used later for accounting.
                    IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje: mensaje);
                    consultaImpl.consultar();
                    uuid = _consultaService.getFolio();
                    LoggerService.LogInfo($"UUID consulta: {uuid} ", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Número de Folios: {folios.Count} ", TipoLog.LOG_INFO);

                    // Progress is polled before the status and result total are read, so both are
                    // read only after progreso returns.
                    IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
                    progresoImpl.progreso();
                    string statusConsulta = _consultaService.getStatus();
                    int totalEncontrado = _consultaService.getTotalResultados();

                    // All three dates take the current time rather than any range from the
                    // parameters. The record carries the sublist's query UUID, its status and its
                    // result count.
                    ConsultaWSSATModel consultaDatos = new()
                    {
                        RFCSolicitante = consultaParametrosCS.SATCredenciales.Usuario.RFC_,
                        FechaInicio = DateTime.Now,
                        FechaFinal = DateTime.Now,
                        FechaProcesado = DateTime.Now,
                        TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                        EstadoComprobante = consultaParametrosCS.Status.ToString(),
                        TipoConsulta = TipoCredencial.CIEC.ToString(),
                        TotalCFDIS = totalEncontrado,
                        Tipo = consultaParametrosCS.TipoDatoConsulta,
                        Estatus = statusConsulta,
                        UUID = uuid,
                        Descripcion = "Búsqueda por Folio Fiscal"
                    };
                    // A new record service is built per sublist, so each sublist adds its own
                    // record with its own query UUID.
                    ConsultasWSSATService _consultaServiceCIEC = new(connection, consultaParametrosCS.Configuracion);
                    _consultaServiceCIEC.add(consultaDatos);

                    // Decompression produces the list of XML paths that the processing stage
                    // consumes next.
                    IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
                    descomprimirImpl.descomprimir();

                    // A new ProcesarImpl is created per sublist, and addResumentTotal reads this
                    // latest instance. The metadata flag is fixed to false in this flow.
                    _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Gateway_CS);
                    _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos, consultaParametrosCS);

                    // Accounting uses the contract id from this sublist's query, so it has to run
                    // after consultar.
                    _contabilizar = new ContabilizarImpl();
                    _contabilizar.send(consultaParametrosCS.TipoDescargaWS, uuid, consultaParametrosCS.CSCredenciales.Usuario.RFC_, consultaParametrosCS.CSCredenciales.Password, consultaImpl.getIdContratacion(), consultaParametrosCS.TOKEN, consultaParametrosCS.Configuracion);

                    // Totals are added only after every stage has succeeded, so a sublist that
                    // throws contributes nothing to the summary.
                    addResumentTotal();
                    count += 1;
                }
                catch (Exception ex)
                {
                    // The exception is swallowed. The log records the sublist number and message,
                    // followed by every folio of the failed sublist, and then the loop moves on to
                    // the next sublist.
                    LoggerService.LogError($"Error en obtener los Folios de la sublista {count} | {ex.Message}", TipoLog.LOG_INFO);
                    if (folios != null)
                    {
                        foreach (string folio in folios)
                        {
                            LoggerService.LogError(folio, TipoLog.LOG_INFO);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as init, with each stage awaited in turn. The stages still run one after
        /// another, and the sublists are handled sequentially, not in parallel.
        /// </summary>
        public async Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null)
            {
                throw new ArgumentNullException("Los parametos de consulta no están declarados.");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("La conexión a la base de datos no esta establecida");
            }

            LoggerService.LogInfo("Consulta Folio WS-CS", TipoLog.LOG_INFO);
            List<List<string>> listaFoliosDivididas = ListFolioUtils.dividirListaFolio(consultaParametrosCS.Folios, 100);
            int totalSubListas = listaFoliosDivididas.Count;
            string mensaje = "";

            if (totalSubListas > 1)
            {
                LoggerService.LogInfo("Se inicio la búsqueda por subListas", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Total subListas a buscar " + totalSubListas.ToString(), TipoLog.LOG_INFO);
            }

            int count = 1;

            foreach (List<string> folios in listaFoliosDivididas)
            {
                string uuid = "";

                try
                {
                    if (totalSubListas > 1)
                    {
                        mensaje = "Iniciando la búsqueda de la subLista n°: " + count.ToString();
                        LoggerService.LogInfo("Iniciando la búsqueda de la subLista n°: " + count.ToString(), TipoLog.LOG_INFO);
                        LoggerService.LogInfo("Total de folios " + folios.Count.ToString() + " de la subLista " + count.ToString(), TipoLog.LOG_INFO);
                    }

                    // As in init, the caller's Folios is replaced by the current sublist on each
                    // pass.
                    consultaParametrosCS.Folios = folios;
                    IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje: mensaje);
                    // Each await completes before the shared service is read, which keeps the same
                    // stage order as the synchronous path.
                    await consultaImpl.consultarAsync();
                    uuid = _consultaService.getFolio();
                    LoggerService.LogInfo($"UUID consulta: {uuid} ", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Número de Folios: {folios.Count} ", TipoLog.LOG_INFO);

                    IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
                    await progresoImpl.progresoAsync();
                    string statusConsulta = _consultaService.getStatus();
                    int totalEncontrado = _consultaService.getTotalResultados();

                    ConsultaWSSATModel consultaDatos = new()
                    {
                        RFCSolicitante = consultaParametrosCS.SATCredenciales.Usuario.RFC_,
                        FechaInicio = DateTime.Now,
                        FechaFinal = DateTime.Now,
                        FechaProcesado = DateTime.Now,
                        TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                        EstadoComprobante = consultaParametrosCS.Status.ToString(),
                        TipoConsulta = TipoCredencial.CIEC.ToString(),
                        TotalCFDIS = totalEncontrado,
                        Tipo = consultaParametrosCS.TipoDatoConsulta,
                        Estatus = statusConsulta,
                        UUID = uuid,
                        Descripcion = "Búsqueda por Folio Fiscal"
                    };
                    ConsultasWSSATService _consultaServiceCIEC = new(connection, consultaParametrosCS.Configuracion);
                    _consultaServiceCIEC.add(consultaDatos);

                    IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
                    await descomprimirImpl.descomprimirAsync();

                    _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Gateway_CS);
                    // The metadata flag is fixed to false here, matching init.
                    await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos, consultaParametrosCS);

                    _contabilizar = new ContabilizarImpl();
                    await _contabilizar.sendAsync(consultaParametrosCS.TipoDescargaWS, uuid, consultaParametrosCS.CSCredenciales.Usuario.RFC_, consultaParametrosCS.CSCredenciales.Password, consultaImpl.getIdContratacion(), consultaParametrosCS.TOKEN, consultaParametrosCS.Configuracion);

                    addResumentTotal();
                    count += 1;
                }
                catch (Exception ex)
                {
                    // As in init, a failing sublist is logged with all its folios and skipped
                    // without rethrowing.
                    LoggerService.LogError($"Error en obtener los Folios de la sublista {count} | {ex.Message}", TipoLog.LOG_INFO);
                    if (folios != null)
                    {
                        foreach (string folio in folios)
                        {
                            LoggerService.LogError(folio, TipoLog.LOG_INFO);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the running totals object itself, which keeps growing if init runs again on this
        /// instance.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            return _resumenDescargaTotal;
        }

        /// <summary>
        /// Returns an empty string; each sublist's UUID is only logged and stored in its saved
        /// record.
        /// </summary>
        public string getUUIDConsulta()
        {
            return "";
        }

        /// <summary>
        /// Adds the latest ProcesarImpl counts per category and, when accounting ran, its number of
        /// accounted transactions. For example, a sublist whose processing reports 3 ingresos and 1
        /// pago raises those totals by 3 and 1. It is called only right after a successful sublist,
        /// so _procesarImpl is already set at that point.
        /// </summary>
        private void addResumentTotal()
        {
            if (_procesarImpl.getResumenDesgarTotal() != null)
            {
                _resumenDescargaTotal.addCountCancelado(_procesarImpl.getResumenDesgarTotal().Cancelados);
                _resumenDescargaTotal.addCountIngreso(_procesarImpl.getResumenDesgarTotal().Ingresos);
                _resumenDescargaTotal.addCountEgreso(_procesarImpl.getResumenDesgarTotal().Egresos);
                _resumenDescargaTotal.addCountPago(_procesarImpl.getResumenDesgarTotal().Pagos);
                _resumenDescargaTotal.addCountNomina(_procesarImpl.getResumenDesgarTotal().Nominas);
                _resumenDescargaTotal.addCountTraslado(_procesarImpl.getResumenDesgarTotal().Traslados);
                if (_contabilizar != null)
                {
                    int totalContabilizados;
                    totalContabilizados = _contabilizar.getTotalContabilizados();
                    _resumenDescargaTotal.addTransacciones(totalContabilizados);
                }
            }
        }
    }
}
