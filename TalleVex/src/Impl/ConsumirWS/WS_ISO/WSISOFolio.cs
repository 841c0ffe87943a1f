/*
 * Runs the WS_ISO query by folio in batches. The folio list is split with a size argument of 100,
 * and each sublist goes through five steps in order: query, progress wait, token renewal,
 * unpacking, and processing into the database. The sync and async entry points take the same
 * steps. Every step shares one consulta service instance, which carries the query folio from the
 * query step to the later ones. After each sublist, that run's processor counts are added into a
 * single running summary that the instance keeps for its whole life.
 */
using Common.Enum;
using Common.src.Enum;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using Negocio.src.Models.Builders;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.ConsumirWS.WS_ISO
{
    /// <summary>
    /// Clase para validar y procesar la busqueda por Folio del WS_ISO.
    /// </summary> 
    public class WSISOFolio : ITipoConsultaWS
    {
        private Utilerias.Worker.DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// One service instance is handed to every step object for every sublist. The query step
        /// leaves the folio in it, and getFolio reads that folio back, so the steps must share this
        /// object and run in this order.
        /// </summary>
        private Negocio.src.Servicio.WS_CS.IWSConsultarService _consultaService;
        /// <summary>
        /// Replaced for every sublist. addResumentTotal reads only the most recent one, so it must
        /// be called right after that sublist's processing finishes.
        /// </summary>
        private IProcesarImpl _procesarImpl;
        /// <summary>
        /// Created once in the constructor and never reset, so counts keep adding up across all
        /// sublists and across repeated init or initAsync calls on the same instance.
        /// </summary>
        private Common.src.Model.ResumenDescargaTotal _resumenDescargaTotal;
        /// <summary>
        /// Constructor de la clase que inicializa las instancias a utilizar.
        /// </summary> 
        public WSISOFolio()
        {
            doWorker = new Utilerias.Worker.DoWorkerFormInfoCarga();
            _consultaService = new Negocio.src.Servicio.WS_CS.Consulta.WSConsultaFolioService();
            _resumenDescargaTotal = new Common.src.Model.ResumenDescargaTotal();
        }
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta por folio.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception> 
        public void init(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            // Both checks run before any logging or remote call, so a missing argument stops the
            // flow before anything is sent.
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");
            Common.Loggin.LoggerService.LogInfo("Consulta Folio ISO WS", TipoLog.LOG_INFO);

            // Realizar la busqueda por Sublistas de folios si los folios son mayores a 100
            List<List<string>> listaFoliosDivididas = Common.src.Utilerias.ListFolioUtils.dividirListaFolio(consultaParametrosCS.Folios, 100);
            // With a single sublist no sublist messages are logged, and mensaje stays empty when
            // it is handed to the query step.
            int totalSubListas = listaFoliosDivididas.Count;
            string mensaje = "";

            if (totalSubListas > 1)
            {
                Common.Loggin.LoggerService.LogInfo("Se inicio la búsqueda por subListas", TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo($"Total subListas a buscar {totalSubListas.ToString()}", TipoLog.LOG_INFO);
            }
            // count numbers sublists from 1 for the log text and only advances after a sublist
            // finishes; for example, the third sublist is logged as n°: 3.
            int count = 1;
            foreach (List<string> folios in listaFoliosDivididas)
            {
                try
                {
                    if (totalSubListas > 1)
                    {
                        mensaje = "Iniciando la búsqueda de la subLista n°: " + count.ToString();
                        Common.Loggin.LoggerService.LogInfo("Iniciando la búsqueda de la subLista n°: " + count.ToString(), TipoLog.LOG_INFO);
                        Common.Loggin.LoggerService.LogInfo($"Total de folios {folios.Count.ToString()} de la subLista {count.ToString()}", TipoLog.LOG_INFO);
                    }
                    // Overwrites the caller's folio list with the current sublist, so the step
                    // objects built below see only these folios; after the loop the caller's
                    // object holds the last sublist.
                    consultaParametrosCS.Folios = folios;

                    IConsultarImpl consulta = new ConsultarImpl(_consultaService, consultaParametrosCS, null, mensaje);
                    consulta.consultar();
                    // Valid only after consultar has run, because it returns the folio that the
                    // query stored in the shared service.
                    string UUID_Consulta = _consultaService.getFolio();
                    Common.Loggin.LoggerService.LogInfo($"UUID consulta: {UUID_Consulta} ", TipoLog.LOG_INFO);

                    IProgresoImpl progreso = new ProgresoImpl(_consultaService, consultaParametrosCS, null);
                    // The progress wait must finish before the download steps; it receives the
                    // same parameters object, so it sees the current sublist.
                    progreso.progreso();
                    
                    // Al volver a realizar la consulta de Descarga ISO se deberá generar un nuevo Token, 
                    // Se obtienen del JSON del endpoint de estatus - Respuesta
                    consultaParametrosCS.TOKEN = "";
                    // The token is rebuilt from DataID and DataKey for every sublist before
                    // unpacking; blanking it first means that if the builder throws, the
                    // parameters keep an empty token rather than the one used by the query.
                    consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);

                    IDescomprimirImpl descomprimir = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
                    // Unpacking fills the list of XML paths that the processing step reads next.
                    descomprimir.descomprimir();

                    _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
                    // Processes this sublist's XML files tagged with its own UUID; the fifth
                    // argument is fixed at false here rather than taken from the parameters.
                    _procesarImpl.procesar(connection, descomprimir.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, UUID_Consulta, false, consultaParametrosCS.Logos);

                    // Folds this sublist's counts into the running total; _procesarImpl was
                    // assigned just above, so it is not null at this point.
                    addResumentTotal();
                    count++;
                }
                catch (Exception)
                {
                    // A failure in any sublist ends the loop and reaches the caller, while totals
                    // already added for earlier sublists stay in _resumenDescargaTotal.
                    throw;
                }
            }
        }
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta por folio.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception>
        public async Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");
            Common.Loggin.LoggerService.LogInfo("Consulta Folio ISO WS", TipoLog.LOG_INFO);

            // Realizar la busqueda por Sublistas de folios si los folios son mayores a 100
            List<List<string>> listaFoliosDivididas = Common.src.Utilerias.ListFolioUtils.dividirListaFolio(consultaParametrosCS.Folios, 100);
            int totalSubListas = listaFoliosDivididas.Count;
            string mensaje = "";

            if (totalSubListas > 1)
            {
                Common.Loggin.LoggerService.LogInfo("Se inicio la búsqueda por subListas", TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo($"Total subListas a buscar {totalSubListas.ToString()}", TipoLog.LOG_INFO);
            }
            int count = 1;
            // Each sublist is awaited before the next starts, so sublists never overlap on the
            // shared parameters object and service.
            foreach (List<string> folios in listaFoliosDivididas)
            {
                try
                {
                    if (totalSubListas > 1)
                    {
                        mensaje = "Iniciando la búsqueda de la subLista n°: " + count.ToString();
                        Common.Loggin.LoggerService.LogInfo("Iniciando la búsqueda de la subLista n°: " + count.ToString(), TipoLog.LOG_INFO);
                        Common.Loggin.LoggerService.LogInfo($"Total de folios {folios.Count.ToString()} de la subLista {count.ToString()}", TipoLog.LOG_INFO);
                    }
                    // Same overwrite of the caller's Folios as in init.
                    consultaParametrosCS.Folios = folios;

                    IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, null, mensaje);
                    await consultaImpl.consultarAsync();
                    string uuid = _consultaService.getFolio();
                    Common.Loggin.LoggerService.LogInfo($"UUID consulta: {uuid} ", TipoLog.LOG_INFO);

                    IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, null);
                    await progresoImpl.progresoAsync();

                    consultaParametrosCS.TOKEN = "";
                    // Token renewed for each sublist after the progress wait and before unpacking.
                    consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);
                    IDescomprimirImpl descomprimir = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
                    await descomprimir.descomprimirAsync();

                    _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
                    // Uses the UUID read after this sublist's query, with the fifth argument fixed
                    // at false.
                    await _procesarImpl.procesarAsync(connection, descomprimir.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos);

                    // Adds the counts only after processing has been awaited, so the processor's
                    // summary is complete.
                    addResumentTotal();
                    count++;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Función que regresa el resumen de la carga procesada.
        /// </summary> 
        /// <returns name="Common.src.Model.ResumenDescargaTotal">Modelo Resumen de descarga</returns>
        public Common.src.Model.ResumenDescargaTotal getResumenDesgarTotal() => _resumenDescargaTotal;
        /// <summary>
        /// Función que regresa el UUID de la consulta. ESTA FUNCIONALIDAD NO MUESTRA NADA.
        /// </summary>
        /// <returns name="string"></returns>
        public string getUUIDConsulta()
        {
            // Each sublist has its own query UUID, which is only logged and never stored, so there
            // is no single value to return.
            Common.Loggin.LoggerService.LogInfo("No se puede obtener el UUID de consulta en esta funcionalidad.", TipoLog.LOG_INFO);
            return "";
        }
        private void addResumentTotal()
        {
            // If the processor's summary is null, this sublist adds nothing to the total.
            if (_procesarImpl.getResumenDesgarTotal() != null)
            {
                // Each of the six counters is added, not assigned; for example, 40 cancelados
                // followed by 15 gives 55.
                this._resumenDescargaTotal.addCountCancelado(_procesarImpl.getResumenDesgarTotal().Cancelados);
                this._resumenDescargaTotal.addCountIngreso(_procesarImpl.getResumenDesgarTotal().Ingresos);
                this._resumenDescargaTotal.addCountEgreso(_procesarImpl.getResumenDesgarTotal().Egresos);
                this._resumenDescargaTotal.addCountPago(_procesarImpl.getResumenDesgarTotal().Pagos);
                this._resumenDescargaTotal.addCountNomina(_procesarImpl.getResumenDesgarTotal().Nominas);
                this._resumenDescargaTotal.addCountTraslado(_procesarImpl.getResumenDesgarTotal().Traslados);
            }
        }
    }
}
