using Common.Loggin;
using Common.src.Clave;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.Bloqueo;
using Negocio.Servicio;
using Negocio.src.Builder;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Impl;
using Negocio.src.Impl.Manager;
using Negocio.src.Impl.Manager.LoadManager;
using Negocio.src.Mapping.Listados;
using Negocio.src.Mappers;
using Negocio.src.Mappers.Listados;
using Negocio.src.Mappers.Listados.dtos;
using Negocio.src.Models;
using Negocio.src.Servicio;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.Manager.LoadManager.Manager.WSSAT
{
    public class LoadMetadataFIELManager : IManager
    {
        /// <summary>
        /// Source of the SAT metadata, configuration, verification type and company. It also
        /// receives TipoOrigenInformacion and the movimiento before mapping.
        /// </summary>
        private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;
        private IDbConnection _connection;
        /// <summary>
        /// Assigned by mapping in orquestar and orquestarAsync, then inserted by loadCFDISAT or
        /// loadCFDISATAsync. It must be set before either insert runs.
        /// </summary>
        private Common.src.Entidades.CFDI_SAT cfdi_sat;
        /// <summary>
        /// Drives the existence check in orquestarAsync. The CFDI SAT row it finds gates every
        /// status update.
        /// </summary>
        private ICFDISATService _cfdiSATService;
        private IComprobanteService _comprobanteService;
        private ICFDITodosService _cfdiTodosService;
        private ICFDILocalService _cfdiLocalService;

        /// <summary>
        /// Result of the latest blocking check, reset at the start of each orchestration.
        /// </summary>
        private bool _isBloqueado = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadMetadataFIELManager"/> class.
        /// </summary>
        /// <param name="parametrosCSReporter">The parametros cs reporter.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="isExportarXML">if set to <c>true</c> [is exportar XML].</param>
        public LoadMetadataFIELManager(ParametrosManagerCSReporterSATBuilder parametrosCSReporter, System.Data.IDbConnection connection, bool isExportarXML = false)
        {
            _parametrosCSReporter = parametrosCSReporter;
            _connection = connection;
            // The four services share the connection and configuration and are reused by the
            // status methods. The CFDI SAT inserts build their own service instance instead.
            _cfdiSATService = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
            _comprobanteService = new ComprobanteService(_connection, _parametrosCSReporter.Configuracion);
            _cfdiTodosService = new CFDITodosService(_connection, _parametrosCSReporter.Configuracion);
            _cfdiLocalService = new CFDILocalService(_connection, _parametrosCSReporter.Configuracion);
        }

        /// <summary>
        /// Orquestars this instance.
        /// </summary>
        public void orquestar()
        {
            _isBloqueado = false;
            var movimiento = "";
            try
            {
                // Blocking is consulted only when the switch equals SeguridadComprobante.ISTRUE.
                // Otherwise the flag stays false.
                if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                {
                    // The empty string fills bloqueo's version parameter, so the builder's
                    // movimiento and company land in the last two slots.
                    _isBloqueado = bloqueo(_parametrosCSReporter?.Configuracion, _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.tipo, "", _parametrosCSReporter.getMovimiento(), _parametrosCSReporter.Empresa);
                }
                if (_isBloqueado == false)
                {
                    if (_parametrosCSReporter.getTipoVerificarEstatus() == TipoVerificarEstatus.NORMAL)
                    {
                        movimiento = loadMovimiento();
                        // TipoOrigenInformacion and the movimiento are written to the builder
                        // before mapping, so the mapper, which receives the builder, sees both
                        // values.
                        _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();
                        _parametrosCSReporter.setMovimiento(movimiento);
                        var cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                        cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);
                        // The SAT insert precedes loadEstatus because status updates require the
                        // CFDI SAT row to exist.
                        loadCFDISAT();
                        loadMetadata();
                        loadTodos();
                        loadEstatus();
                    }
                    else
                    {
                        movimiento = loadMovimiento();
                        _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();
                        _parametrosCSReporter.setMovimiento(movimiento);
                        var cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                        cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);
                        loadCFDISAT();
                        loadEstatus();
                    }
                }
                else
                {
                    LoggerService.LogInfo("Bloqueado por el administrador");
                }
            }
            catch (Exception e)
            {
                // Any failure, including a missing metadata object, ends here. Only the message is
                // logged, and the caller sees a normal return.
                LoggerService.LogError("Error en guardar la info desde LoadMetadataManager | " + e.Message);
            }
        }

        /// <summary>
        /// Orquestars the asynchronous.
        /// </summary>
        /// <returns></returns>
        public async Task orquestarAsync()
        {
            _isBloqueado = false;
            var movimiento = "";
            // This read happens before the try, so a failure reading the folio reaches the caller
            // instead of being logged.
            var uuid = _parametrosCSReporter.getCFDIMetaWSSat().folio;
            try
            {
                if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                {
                    _isBloqueado = bloqueo(_parametrosCSReporter?.Configuracion, _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.tipo, "", _parametrosCSReporter.getMovimiento(), _parametrosCSReporter.Empresa);
                }
                if (_isBloqueado == false)
                {
                    // A folio already in CFDI SAT is never inserted again. Unlike the local
                    // manager, this status refresh is not gated by IsValidateStatus.
                    if (isExisteUUID(uuid))
                    {
                        await loadEstatusAsync();
                    }
                    else
                    {
                        if (_parametrosCSReporter.getTipoVerificarEstatus() == TipoVerificarEstatus.NORMAL)
                        {
                            movimiento = loadMovimiento();
                            _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                            _parametrosCSReporter.setMovimiento(movimiento);
                            var cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                            cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);
                            // Same order as in orquestar: the SAT row goes first so that
                            // loadEstatusAsync finds it and applies the status.
                            await loadCFDISATAsync();
                            await loadMetadataAsync();
                            await loadTodosAsync();

                            await loadEstatusAsync();
                        }
                        else
                        {

                            movimiento = loadMovimiento();
                            _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                            _parametrosCSReporter.setMovimiento(movimiento);
                            var cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                            cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);
                            // For non-NORMAL types the SAT row must still be inserted before the
                            // status refresh; otherwise that refresh finds no row and updates
                            // nothing.
                            await loadCFDISATAsync();
                            await loadEstatusAsync();  
                        }
                    }
                }
                else
                {
                    LoggerService.LogInfo("Bloqueado por el administrador");
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar la info desde LoadMetadataManager | " + ex.Message);
            }
        }

        /// <summary>
        /// Bloqueoes the specified configuracion.
        /// </summary>
        /// <param name="configuracion">The configuracion.</param>
        /// <param name="RFCEmisor">The rfcemisor.</param>
        /// <param name="RFCReceptor">The rfcreceptor.</param>
        /// <param name="tipoComprobante">The tipo comprobante.</param>
        /// <param name="version">The version.</param>
        /// <param name="movimiento">The movimiento.</param>
        /// <returns></returns>
        private bool bloqueo(Common.src.Model.Configuraciones.Configuracion configuracion, string RFCEmisor, string RFCReceptor, string tipoComprobante, string version, string movimiento, string empresa =null)
        {
            var b = false;
            // The blocking decision comes from BloqueoUtil.bloquear, called with the given version
            // and false. A true result means the comprobante is skipped and the orchestration logs
            // it as blocked.
            var bloqueado = new BloqueoUtil(configuracion, RFCEmisor, RFCReceptor, tipoComprobante, version, false);
            b = bloqueado.bloquear();
            return b;
        }

        /// <summary>
        /// Loads the movimiento.
        /// </summary>
        public string loadMovimiento()
        {
            string movimientoFinal = "";
            string rfcEmisor = "";
            string rfcReceptor = "";
            string EmpresaLocal = "";
            string TipoMovimiento ="";

            // A non-blank movimiento on the builder takes precedence. Otherwise
            // MovimientoUtil.convertTipoRecibidoOEmitido derives it by comparing the emisor and
            // receptor RFCs with the single company string in Empresa, rather than a list as in
            // the local manager.
            if (!string.IsNullOrWhiteSpace(_parametrosCSReporter?.getMovimiento()))
            {
                //Tiene el movimiento en el Builder
                TipoMovimiento = _parametrosCSReporter.getMovimiento();
            } else
            {
                rfcEmisor = _parametrosCSReporter.getCFDIMetaWSSat().emisor.rfc;
                rfcReceptor= _parametrosCSReporter.getCFDIMetaWSSat().receptor.rfc;
                EmpresaLocal = _parametrosCSReporter.Empresa;
                TipoMovimiento = MovimientoUtil.convertTipoRecibidoOEmitido(EmpresaLocal, rfcEmisor, rfcReceptor);

            }
            movimientoFinal= TipoMovimiento;    
            return movimientoFinal;
        }

        /// <summary>
        /// Load estatus
        /// </summary>
        public void loadEstatus()
        {
            var estatus = "";
            try
            {
                // The folio is uppercased so that all four lookups and every update use the same
                // key.
                var _uuid = _parametrosCSReporter.getCFDIMetaWSSat()?.folio.ToUpper();
                var fechaCertificacion = $"{_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion:yyyy-MM-dd 00:00:00}";
                DateTime? _fecha =null;
                try
                {
                    _fecha = Convert.ToDateTime(fechaCertificacion);
                }
                catch (Exception)
                {
                }

                // Four tables are probed separately. A null result means that table has no row for
                // the folio and is skipped below, except CFDI SAT, whose row gates everything.
                var cfdiSAT = _cfdiSATService.getWhereEstatus(_uuid);
                var cfdiTodos = _cfdiTodosService.getWhereEstatus(_uuid);
                var cfdiLocal = _cfdiLocalService.getWhereEstatus(_uuid);
                var comprobante = _comprobanteService.getWhereEstatus(_uuid);

                var estauts = _parametrosCSReporter.getCFDIMetaWSSat().status.ToString().ToUpper();
                var pacCertificado = _parametrosCSReporter.getCFDIMetaWSSat().PACCertificador.rfc.ToString().ToUpper();
                var fechaCancelacion = _parametrosCSReporter.getCFDIMetaWSSat().fechaCancelacion.ToString().ToUpper();

                if (cfdiSAT != null)
                {
                    // Only the exact uppercased text "CANCELADO" cancels. Any other status text,
                    // including an empty one, is written as "VIGENTE".
                    if (estauts == "CANCELADO")
                    {
                        if (comprobante != null)
                        {
                            estatus = "CANCELADO";
                            // In the cancel branch the dependent tables go first and CFDI SAT
                            // last. Each update is a separate call, so an exception stops the
                            // remaining ones and is only logged.
                            _comprobanteService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        if (cfdiTodos != null)
                        {
                            estatus = "CANCELADO";
                            _cfdiTodosService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        if (cfdiLocal != null)
                        {
                            estatus = "CANCELADO";
                            _cfdiLocalService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        estatus = "CANCELADO";
                        _cfdiSATService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                    }
                    else
                    {
                        if (comprobante != null)
                        {
                            estatus = "VIGENTE";
                            _comprobanteService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);

                        }
                        estatus = "VIGENTE";
                        _cfdiSATService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);

                        if (cfdiTodos != null)
                        {
                            estatus = "VIGENTE";
                            _cfdiTodosService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }

                        if (cfdiLocal != null)
                        {
                            estatus = "VIGENTE";
                            _cfdiLocalService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("error en el manager de metadatos | " + ex.Message);
            }
        }
        /// <summary>
        /// Async twin of loadEstatus, with the same table gating and update order. Neither this
        /// method nor its caller checks IsValidateStatus.
        /// </summary>
        public async Task loadEstatusAsync()
        {
            var estatus = "";
            try
            {
                var _uuid = _parametrosCSReporter.getCFDIMetaWSSat()?.folio.ToUpper();
                var fechaCertificacion = $"{_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion:yyyy-MM-dd 00:00:00}";
                DateTime? _fecha = null;
                string fechaCancelacion = null;
                try
                {
                    _fecha = Convert.ToDateTime(fechaCertificacion);
                }
                catch (Exception)
                {
                }
                var cfdiSAT = await _cfdiSATService.getWhereEstatusAsync(_uuid);
                var cfdiTodos = await _cfdiTodosService.getWhereEstatusAsync(_uuid);
                var cfdiLocal = await _cfdiLocalService.getWhereEstatusAsync(_uuid);
                var comprobante = await _comprobanteService.getWhereEstatusAsync(_uuid);

                var estauts = _parametrosCSReporter.getCFDIMetaWSSat().status.ToString().ToUpper();
                var pacCertificado = _parametrosCSReporter.getCFDIMetaWSSat().PACCertificador.rfc.ToString().ToUpper();
                var _fechaCancelacion = _parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion.ToString().ToUpper();
                // fechaCancelacion stays null when the raw text is empty, so the updates then
                // receive null. The local manager keeps a formatted date string in that case
                // instead.
                if (_fechaCancelacion != "")
                {
                    fechaCancelacion = _fechaCancelacion;
                }

                // The same gate as in loadEstatus applies: every update below depends on the CFDI
                // SAT row found above.
                if (cfdiSAT != null)
                {
                    if (estauts == "CANCELADO")
                    {
                        if (comprobante != null)
                        {
                            estatus = "CANCELADO";
                            await _comprobanteService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        if (cfdiTodos != null)
                        {
                            estatus = "CANCELADO";
                            await _cfdiTodosService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        if (cfdiLocal != null)
                        {
                            estatus = "CANCELADO";
                            await _cfdiLocalService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        estatus = "CANCELADO";
                        await _cfdiSATService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                    }
                    else
                    {
                        if (comprobante != null)
                        {
                            estatus = "VIGENTE";
                            await _comprobanteService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);

                        }
                        
                        estatus = "VIGENTE";
                        await _cfdiSATService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        if (cfdiTodos != null)
                        {
                            estatus = "VIGENTE";
                            await _cfdiTodosService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        if (cfdiLocal != null)
                        {
                            estatus = "VIGENTE";
                            await _cfdiLocalService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("error en el manager de metadatos | " + ex.Message);
            }
        }

        /// <summary>
        /// Determines whether the specified uuid is existe uuid.
        /// </summary>
        /// <param name="uuid">The uuid.</param>
        /// <returns></returns>
        private bool isExisteUUID(string uuid)
        {
            return _cfdiSATService.isExist(uuid);
        }

        /// <summary>
        /// lOAD todo
        /// </summary>
        private void loadTodos()
        {
            // LoadTodos is keyed only by the folio. The async variant below calls loadAsync, while
            // the local manager calls loadLocalAsync.
            ILoadManager load = new LoadTodos(_connection, _parametrosCSReporter.getCFDIMetaWSSat().folio, _parametrosCSReporter.Configuracion);
            load.load();
        }
        private async Task loadTodosAsync()
        {
            ILoadManager load = new LoadTodos(_connection, _parametrosCSReporter.getCFDIMetaWSSat().folio, _parametrosCSReporter.Configuracion);
            await load.loadAsync();
        }

        /// <summary>
        /// Loads the metadata.
        /// </summary>
        private void loadMetadata()
        {
            // The builder goes in the second argument with null in the third, the reverse of the
            // local manager's call. The async variant below passes the same arguments.
            ILoadManager load = new LoadMetadataData(_connection, _parametrosCSReporter, null);
            load.load();
        }
        private async Task loadMetadataAsync()
        {
            ILoadManager load = new LoadMetadataData(_connection, _parametrosCSReporter, null);
            await load.loadAsync();
        }

        /// <summary>
        /// Loads the CFDI_SAT.
        /// </summary>
        private void loadCFDISAT()
        {
            var cfdisat = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
            // Inserts cfdi_sat through a fresh service on the same connection and configuration.
            // cfdi_sat must already have been mapped by the orchestration.
            cfdisat.add(this.cfdi_sat);
        }
        private async Task loadCFDISATAsync()
        {
            var serviceSAT = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);

            await serviceSAT.addAsync(cfdi_sat);
        }

        /// <summary>
        /// Determines whether this instance is bloqueado.
        /// </summary>
        /// <returns></returns>
        public bool isBloqueado()
        {
            // Reflects only the most recent orquestar or orquestarAsync call, since each call
            // resets the flag first.
            return _isBloqueado;
        }
    }
}
