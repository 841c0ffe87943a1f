/*
 * Runs a folio-based web-service download. The requested folios are split into sublists by
 * ListFolioUtils.dividirListaFolio with a size argument of 100. Each sublist goes through the same
 * pipeline: query, progress polling, decompression, then processing of the extracted XML paths
 * against the database. One WSConsultaFolioService instance is handed to every step object, and
 * the identifier read with getFolio right after each query is passed to processing. Counts from
 * each sublist's ProcesarImpl are added into one ResumenDescargaTotal that lives as long as the
 * object, so repeated init calls on one instance keep adding to it. init and initAsync do the same
 * work, blocking or awaited.
 */
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using TalleVex.src.Impl.WS_Server;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Servicio.WS_CS.Consulta;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.WS_Server
{
    public class WSOtroFolio : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// Single instance shared by every ConsultarImpl, ProgresoImpl, DescomprimirImpl and
        /// ProcesarImpl created in init or initAsync.
        /// </summary>
        private IWSConsultarService _consultaService;
        /// <summary>
        /// Replaced for every sublist. addResumentTotal reads the one built for the sublist just
        /// processed.
        /// </summary>
        private IProcesarImpl _procesarImpl;
        /// <summary>
        /// Running totals across all sublists and all calls on this instance. Nothing here resets
        /// them.
        /// </summary>
        private ResumenDescargaTotal _resumenDescargaTotal;

        public WSOtroFolio()
        {
            doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            _consultaService = new WSConsultaFolioService();
            _resumenDescargaTotal = new ResumenDescargaTotal();
        }

        /// <summary>
        /// Only the null checks and the steps before the loop can throw to the caller. Errors
        /// inside a sublist are logged and the loop continues with the next sublist.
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

            LoggerService.LogInfo($"Consulta Folio WS-{consultaParametrosCS.UriRequest.wsHost}");

            // With a single sublist, the sublist logging is skipped and mensaje stays an empty
            // string for the query.
            List<List<string>> listaFoliosDivididas =
                ListFolioUtils.dividirListaFolio(consultaParametrosCS.Folios, 100);

            int totalSubListas = listaFoliosDivididas.Count;
            string mensaje = "";

            if (totalSubListas > 1)
            {
                LoggerService.LogInfo("Se inicio la búsqueda por subListas");
                LoggerService.LogInfo("Total subListas a buscar " + totalSubListas.ToString());
            }

            int count = 1;

            foreach (List<string> folios in listaFoliosDivididas)
            {
                try
                {
                    if (totalSubListas > 1)
                    {
                        mensaje = "Iniciando la búsqueda de la subLista n°: " + count.ToString();
                        LoggerService.LogInfo("Iniciando la búsqueda de la subLista n°: " + count.ToString());
                    }

                    // Overwrites the caller's Folios with the current sublist, so after the loop
                    // the parameters object holds only the last sublist.
                    consultaParametrosCS.Folios = folios;
                    IConsultarImpl consultaImpl =
                        new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje: mensaje);
                    consultaImpl.consultar();

                    // Read from the shared service right after the query, then passed to procesar
                    // as the query identifier.
                    string uuid = _consultaService.getFolio();
                    LoggerService.LogInfo("UUID consulta: " + uuid);

                    IProgresoImpl progresoImpl =
                        new ProgresoImpl(_consultaService, consultaParametrosCS);
                    progresoImpl.progreso();

                    IDescomprimirImpl descomprimirImpl =
                        new DescomprimirImpl(_consultaService, consultaParametrosCS);
                    descomprimirImpl.descomprimir();

                    // A fresh ProcesarImpl per sublist, so its summary covers only this sublist
                    // before being added to the total.
                    _procesarImpl =
                            new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

                    _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(),
                        consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos);

                    // count advances only on success. If sublist 2 fails, the next sublist is
                    // logged as n° 2 again.
                    addResumentTotal();
                    count++;
                }
                catch (Exception ex)
                {
                    // The failed sublist adds nothing to the totals, because addResumentTotal is
                    // skipped.
                    LoggerService.LogError("Error en búsqueda por folios  | " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same sequence as init with each step awaited. Sublists still run one after another,
        /// never concurrently.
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

            LoggerService.LogInfo($"Consulta Folio WS-{consultaParametrosCS.UriRequest.wsHost}");

            List<List<string>> listaFoliosDivididas =
                ListFolioUtils.dividirListaFolio(consultaParametrosCS.Folios, 100);

            int totalSubListas = listaFoliosDivididas.Count;
            string mensaje = "";

            if (totalSubListas > 1)
            {
                LoggerService.LogInfo("Se inicio la búsqueda por subListas");
                LoggerService.LogInfo("Total subListas a buscar " + totalSubListas.ToString());
            }

            int count = 1;

            foreach (List<string> folios in listaFoliosDivididas)
            {
                try
                {
                    if (totalSubListas > 1)
                    {
                        mensaje = "Iniciando la búsqueda de la subLista n°: " + count.ToString();
                        LoggerService.LogInfo("Iniciando la búsqueda de la subLista n°: " + count.ToString());
                    }

                    consultaParametrosCS.Folios = folios;
                    IConsultarImpl consultaImpl =
                        new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje: mensaje);
                    await consultaImpl.consultarAsync();

                    string uuid = _consultaService.getFolio();
                    LoggerService.LogInfo("UUID consulta: " + uuid);

                    IProgresoImpl progresoImpl =
                        new ProgresoImpl(_consultaService, consultaParametrosCS);
                    await progresoImpl.progresoAsync();

                    IDescomprimirImpl descomprimirImpl =
                        new DescomprimirImpl(_consultaService, consultaParametrosCS);
                    await descomprimirImpl.descomprimirAsync();

                    _procesarImpl =
                            new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

                    await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(),
                        consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos);

                    addResumentTotal();
                    count++;
                }
                catch (Exception ex)
                {
                    LoggerService.LogError("Error en búsqueda por folios  | " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the totals accumulated across every sublist this instance has processed.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            return _resumenDescargaTotal;
        }
        /// <summary>
        /// Always returns an empty string after logging that no query identifier is available in
        /// this mode.
        /// </summary>
        public string getUUIDConsulta()
        {
            LoggerService.LogInfo("No se puede obtener el UUID de consulta en esta funcionalidad.");
            return "";
        }

        /// <summary>
        /// Adds the current ProcesarImpl's six category counts to the running totals. _procesarImpl
        /// is not null-checked here, so this must run only after procesar has assigned it, as it
        /// does inside the loop.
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
            }
        }
    }
}
