/*
 * Loads one received comprobante into the database, in a blocking version (orquestar) and an async
 * version (orquestarAsync). Each run first asks BloqueoUtil whether the document is blocked; if it
 * is, the source XML file is deleted and nothing is stored. Otherwise the comprobante is
 * validated, and its status and cancellation values are written into the shared builder. The
 * builder is then mapped into a CFDI_SAT entity, any existing rows with the same uppercase UUID
 * are cascade-deleted, and the loaders, catalog loads and file copy run in a fixed order. State
 * moves between steps through the private fields, so validation must run before mapping, and
 * mapping before loadCFDISAT.
 */
using Common.src.Clave;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Bloqueo;
using Common.Loggin;
using Negocio.src.Builder;
using Negocio.src.Contratos;
using Negocio.src.Helpers.Validaciones;
using Negocio.src.Impl.Manager.IO;
using Negocio.src.Mappers.Listados;
using Negocio.src.Mappers.Listados.dtos;
using Negocio.src.Models;
using Negocio.src.Servicio;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager.LoadManager {
    /// <summary>
    /// Holds a single builder and connection for all steps, and passes both to every loader it
    /// creates. Each loader is a new object for each call, so nothing is cached between runs except
    /// the fields below.
    /// </summary>
    public class LoadWSSATManager : IManager {

        /// <summary>
        /// Source of every value the steps read: configuration, the parsed comprobante, the XML
        /// path and movement data. loadValidaciones also writes results back into it.
        /// </summary>
        private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;
        /// <summary>
        /// Shared by every service and loader built here. This class never opens or closes it.
        /// </summary>
        private IDbConnection _connection;
        private ICFDISATService _cfdiSATService;
        /// <summary>
        /// Filled only by the mapping step. loadCFDISAT and loadCFDISATAsync insert it, so they
        /// must run after the mapping in the same run.
        /// </summary>
        private CFDI_SAT _cfdi_sat;
        bool _isExportarXML = false;
        /// <summary>
        /// Written by loadValidaciones, then copied into the builder's Status before mapping.
        /// </summary>
        private string _estatus = "";
        /// <summary>
        /// Stays empty unless the IsRevalidarEstatus setting is exactly "true". It becomes null if
        /// that setting is on but the validator returns no status metadata.
        /// </summary>
        private string cancelable = "";
        private string estatusCancelacion = "";
        /// <summary>
        /// Result of the last block check, exposed through isBloqueado().
        /// </summary>
        private bool _isBloqueado = false;

        public LoadWSSATManager(ParametrosManagerCSReporterSATBuilder parametrosCSReporter, IDbConnection connection, bool isExportarXML = false) {
            this._parametrosCSReporter = parametrosCSReporter;
            _connection = connection;
            _isExportarXML = isExportarXML;
        }

        /// <summary>
        /// Orquestar para guardar la información en la base de datos
        /// </summary>
        public void orquestar() {
            // Reset at the start of each run, so a reused instance does not report the previous
            // document's result. If the lock setting is off, the check is skipped and the value
            // stays false.
            _isBloqueado = false;
            try {
                if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE) {
                    // The block check receives the emitter and receiver RFC, the type, the
                    // version, the IVA-retention flag and the movement, all taken from the same
                    // comprobante.
                    _isBloqueado = bloqueo(
                        _parametrosCSReporter?.Configuracion,
                        _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getRFC()?.getRFC(),
                        _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC(),
                        _parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante(),
                        _parametrosCSReporter.getComprobanteCFDI()?.getVersion(),
                        _parametrosCSReporter.getComprobanteCFDI().isImpuestosRetenidosIVA(),
                                _parametrosCSReporter.getMovimiento(),
                                _parametrosCSReporter.Empresa
                    );

                }

                if (!_isBloqueado) {

                    // Must come before the three assignments that follow, because loadValidaciones
                    // is what sets _estatus, cancelable and estatusCancelacion.
                    _parametrosCSReporter.ValidacionesAPICFDI = loadValidaciones();
                    _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();
                    _parametrosCSReporter.Status = _estatus;
                    _parametrosCSReporter.Cancelable = cancelable;
                    _parametrosCSReporter.EstatusCancelacion = estatusCancelacion;

                    // The mapping reads the builder, so it sees the status values assigned just
                    // above.
                    CFDI_SatModel cfdiSAT_Dto = CFDI_SATXML_DtoExtension.Maping(_parametrosCSReporter);

                    _cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                    //Si existe el CFDI_SAT se reemplaza de la procedencia SAT

                    //eliminar en cascada
                    _cfdiSATService = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
                    // The uppercase form of the UUID is the key used to find and delete rows
                    // already stored for this comprobante.
                    string _UUID = _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID().getUUIDMayusculas();

                    // Loading the same UUID twice replaces the earlier rows instead of adding a
                    // second set.
                    if (_cfdiSATService.isExist(_UUID)) {
                        LoggerService.LogInfo("Eliminando el comprobante " + _UUID + " de la procedencia SAT");
                        _cfdiSATService.deleteCascade(_UUID);
                    }

                    //Tablas
                    loadCFDISAT();
                    loadCFDI();
                    loadTodos();
                    loadCatalogos();
                    loadComprobantePagos();
                    copiarArchivos();
                } else {
                    // When the document is blocked, no database writes happen and the XML at
                    // getPathXML is removed if it exists.
                    string pathXML = _parametrosCSReporter.getPathXML();
                    LoggerService.LogInfo("Bloqueado por el administrador");
                    if (File.Exists(pathXML)) {
                        File.Delete(pathXML);
                    }
                }


            } catch (Exception e) {
                // Every failure is logged with its message only and is not rethrown. Steps that
                // already completed before the error are not undone here.
                LoggerService.LogError("Error en guardar la info desde LoadWSSATManager | " + e.Message);
            }
        }

        /// <summary>
        /// Orquestar para guardar la información en la base de datos
        /// </summary>
        public async Task orquestarAsync() {
            // Same reset as in orquestar. The block check also runs the same way, synchronously,
            // before the background task starts.
            _isBloqueado = false;

            try {
                if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE) {
                    _isBloqueado = bloqueo(
                        _parametrosCSReporter?.Configuracion,
                        _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getRFC()?.getRFC(),
                        _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC(),
                        _parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante(),
                        _parametrosCSReporter.getComprobanteCFDI()?.getVersion(),
                        _parametrosCSReporter.getComprobanteCFDI().isImpuestosRetenidosIVA(),
                                _parametrosCSReporter.getMovimiento(),
                                _parametrosCSReporter.Empresa
                    );

                }



                // The whole load runs inside Task.Run. Unlike orquestar, this version checks for
                // and deletes the existing UUID before it validates.
                Task tasks = Task.Run(async () => {
                    if (!_isBloqueado) {
                        //eliminar en cascada si existe ya el UUID
                        _cfdiSATService = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
                        string _UUID = _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID().getUUIDMayusculas();

                        // Both branches run the same validation, mapping and load sequence. The
                        // only difference is the cascade delete when the UUID already exists.
                        if (await _cfdiSATService.isExistAsync(_UUID)) {

                            // Uses deleteCascadeCFDIAsync, not the deleteCascade call used in
                            // orquestar.
                            await _cfdiSATService.deleteCascadeCFDIAsync(_UUID);

                            _parametrosCSReporter.ValidacionesAPICFDI = await loadValidacionesAsync();
                            _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();
                            _parametrosCSReporter.Status = _estatus;
                            _parametrosCSReporter.Cancelable = cancelable;
                            _parametrosCSReporter.EstatusCancelacion = estatusCancelacion;

                            CFDI_SatModel cfdiSAT_Dto = CFDI_SATXML_DtoExtension.Maping(_parametrosCSReporter);

                            _cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                            await loadCFDISATAsync();
                            await loadCFDIAsync();
                            await loadTodosAsync();
                            await loadCatalogosAsync();
                            await loadComprobantePagosAsync();
                            await copiarArchivosAsync();
                        } else {

                            _parametrosCSReporter.ValidacionesAPICFDI = await loadValidacionesAsync();
                            _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();
                            _parametrosCSReporter.Status = _estatus;
                            _parametrosCSReporter.Cancelable = cancelable;
                            _parametrosCSReporter.EstatusCancelacion = estatusCancelacion;

                            CFDI_SatModel cfdiSAT_Dto = CFDI_SATXML_DtoExtension.Maping(_parametrosCSReporter);

                            _cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                            await loadCFDISATAsync();
                            await loadCFDIAsync();
                            await loadTodosAsync();
                            await loadCatalogosAsync();
                            await loadComprobantePagosAsync();
                            await copiarArchivosAsync();
                        }
                    } else {
                        string pathXML = _parametrosCSReporter.getPathXML();
                        LoggerService.LogInfo("Bloqueado por el administrador");
                        if (File.Exists(pathXML)) {
                            File.Delete(pathXML);
                        }
                    }



                });

                // Awaiting a single task through WhenAll behaves like awaiting it directly. An
                // exception thrown inside the Task.Run body surfaces here and reaches the catch
                // below.
                await Task.WhenAll(tasks);
            } catch (Exception e) {
                LoggerService.LogError("Error en guardar la info desde LoadWSSATManager | " + e.Message);
            }
        }

        /// <summary>
        /// Builds a BloqueoUtil from the configuration and the comprobante attributes and returns
        /// its bloquear() result. True means the document is blocked and will not be stored.
        /// </summary>
        private bool bloqueo(
            Configuracion configuracion,
            string RFCEmisor, string RFCReceptor,
            string tipoComprobante,
            string version,
            bool isImpuestosRetenidos,
            string movimiento = null,
            string empresa = null
        ) {
            bool respuesta = false;

            BloqueoUtil bloqueoUtil = new BloqueoUtil(configuracion,
                RFCEmisor, RFCReceptor, tipoComprobante, version,
                isImpuestosRetenidos, movimiento);

            respuesta = bloqueoUtil.bloquear();

            return respuesta;
        }

        /// <summary>
        /// Payment data goes through its own loader, built on the same connection and builder.
        /// </summary>
        private void loadComprobantePagos() {
            LoadComprobanteSATPagos load = new LoadComprobanteSATPagos(_connection, _parametrosCSReporter);
            load.load();
        }

        private async Task loadComprobantePagosAsync() {
            LoadComprobanteSATPagos load = new LoadComprobanteSATPagos(_connection, _parametrosCSReporter);
            await load.loadAsync();
        }


        /// <summary>
        /// Loads the CFDI data through the ILoadManager contract.
        /// </summary>
        private void loadCFDI() {

            ILoadManager load = new LoadCFDIData(_connection, _parametrosCSReporter);
            load.load();

        }

        private async Task loadCFDIAsync() {

            ILoadManager load = new LoadCFDIData(_connection, _parametrosCSReporter);
            await load.loadAsync();

        }

        /// <summary>
        /// Copies the file found at getPathXML using IOXMLs. The copy runs last, after all database
        /// writes have succeeded.
        /// </summary>
        private void copiarArchivos() {
            IOXMLs ioManager = new IOXMLs(_parametrosCSReporter);
            ioManager.copiar(_parametrosCSReporter.getPathXML());
        }

        private async Task copiarArchivosAsync() {
            IOXMLs ioManager = new IOXMLs(_parametrosCSReporter);
            await ioManager.copiarAsync(_parametrosCSReporter.getPathXML());
        }

        private void loadCatalogos() {
            // The comparison is an exact, case-sensitive string match. A value of "True" or "1"
            // skips all three catalogs.
            if (_parametrosCSReporter.Configuracion.Settings.SAT.IsListadoCatalogos == "true") {
                // Employees, suppliers and clients are loaded in that order, each by a new loader
                // on the same connection and builder.
                loadEmpleado();
                loadProveedores();
                loadCLiente();
            }
        }

        private async Task loadCatalogosAsync() {
            if (_parametrosCSReporter.Configuracion.Settings.SAT.IsListadoCatalogos == "true") {
                await loadEmpleadoAsync();
                await loadProveedoresAsync();
                await loadCLienteAsync();
            }
        }


        private void loadEmpleado() {
            ILoadManager load = new LoadEmpleadoSAT(_connection, _parametrosCSReporter);
            load.load();

        }

        private async Task loadEmpleadoAsync() {
            ILoadManager load = new LoadEmpleadoSAT(_connection, _parametrosCSReporter);
            await load.loadAsync();
        }


        private void loadProveedores() {
            ILoadManager load = new LoadProveedoresSAT(_connection, _parametrosCSReporter);
            load.load();

        }

        private async Task loadProveedoresAsync() {
            ILoadManager load = new LoadProveedoresSAT(_connection, _parametrosCSReporter);
            await load.loadAsync();

        }

        private void loadCLiente() {
            ILoadManager load = new LoadClientesSAT(_connection, _parametrosCSReporter);
            load.load();

        }

        private async Task loadCLienteAsync() {
            ILoadManager load = new LoadClientesSAT(_connection, _parametrosCSReporter);
            await load.loadAsync();

        }

        /// <summary>
        /// Builds a ValidacionSAT for the comprobante and runs validar, then validarEstatus. The
        /// status is read only after validarEstatus has run. The returned value is the validator's
        /// per-comprobante result, which the caller stores in ValidacionesAPICFDI.
        /// </summary>
        private ParametrosValidaciones loadValidaciones() {
            ValidacionSAT validador = new ValidacionSAT(_parametrosCSReporter.getComprobanteCFDI(), "", _parametrosCSReporter.Configuracion);
            validador.validar();
            validador.validarEstatus();
            _estatus = validador.getStatus();

            // The cancellation values are copied only when status revalidation is enabled.
            // Otherwise they keep the values already in the fields, which start empty.
            if (_parametrosCSReporter.Configuracion.Settings.SAT.IsRevalidarEstatus == "true") {
                cancelable = validador.getMetadataEstatus()?.IsCancelable;
                estatusCancelacion = validador.getMetadataEstatus()?.EstatusCancelacion;
            }

            return validador.getValidacionComprobante();
        }

        private async Task<ParametrosValidaciones> loadValidacionesAsync() {
            ValidacionSAT validador = new ValidacionSAT(_parametrosCSReporter.getComprobanteCFDI(), "", _parametrosCSReporter.Configuracion);
            validador.validar();
            // Only the status check is awaited; validar still runs synchronously.
            await validador.validarEstatusAsync();
            _estatus = validador.getStatus();

            if (_parametrosCSReporter.Configuracion.Settings.SAT.IsRevalidarEstatus == "true") {
                cancelable = validador.getMetadataEstatus()?.IsCancelable;
                estatusCancelacion = validador.getMetadataEstatus()?.EstatusCancelacion;
            }

            return validador.getValidacionComprobante();
        }

        /// <summary>
        /// Inserts the entity mapped earlier in the run. If the mapping has not run, _cfdi_sat is
        /// still null at this point.
        /// </summary>
        private void loadCFDISAT() {
            CFDISATService serivceSAT = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
            serivceSAT.add(_cfdi_sat);
        }

        private async Task loadCFDISATAsync() {
            CFDISATService serivceSAT = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
            await serivceSAT.addAsync(_cfdi_sat);
        }


        private void loadTodos() {
            // The null-conditional chain makes any missing configuration level compare null with
            // "true", which is false, so the step is skipped without throwing.
            if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoTodos == "true") {
                // LoadTodos receives the uppercase UUID and the configuration, not the builder.
                ILoadManager load = new LoadTodos(_connection, _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID().getUUIDMayusculas(), _parametrosCSReporter.Configuracion);
                load.load();
            }
        }

        private async Task loadTodosAsync() {
            if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoTodos == "true") {
                ILoadManager load = new LoadTodos(_connection, _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID().getUUIDMayusculas(), _parametrosCSReporter.Configuracion);
                await load.loadAsync();
            }

        }

        /// <summary>
        /// Returns false before any run, when the lock setting is off, or when the block check
        /// threw before assigning a value.
        /// </summary>
        public bool isBloqueado() {
            return _isBloqueado;
        }


    }
}
