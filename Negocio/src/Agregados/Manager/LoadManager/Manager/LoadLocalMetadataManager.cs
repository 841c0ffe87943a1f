using Common.Loggin;
using Common.src.Clave;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.Bloqueo;
using Negocio.Servicio;
using Negocio.src.Agregados.Manager.LoadManager.Manager;
using Negocio.src.Builder;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Impl;
using Negocio.src.Impl.Manager;
using Negocio.src.Impl.Manager.LoadManager;
using Negocio.src.Mapping.Listados;
using Negocio.src.Mapping.Listados.dtos;
using Negocio.src.Mappers;
using Negocio.src.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.Manager.LoadManager.Manager
{
    /// <summary>
    /// Clase LoadLocalMetadataManager.
    /// </summary>
    /// <seealso cref="Negocio.src.Impl.IManager" />
    public class LoadLocalMetadataManager : IManager
    {
        /// <summary>
        /// Shared by every step. It supplies configuration, metadata, movimiento and the company
        /// list, and it receives the computed Movimiento before mapping.
        /// </summary>
        private ParametrosManagerCSReporterLocalBuilder _parametrosCSReporter;
        /// <summary>
        /// Handed to the three status services and to the LoadTodos and LoadMetadataData loaders.
        /// The CFDI local insert uses the builder's own getConnection() instead.
        /// </summary>
        private IDbConnection _connection;
        private IComprobanteService _comprobanteService;
        /// <summary>
        /// Built in orquestarAsync from the builder. loadCFDI_LocalAsync inserts whatever is held
        /// here, so it must be assigned before that call runs.
        /// </summary>
        private CFDI_LOCAL cfdi_local;
        private ICFDITodosService _cfdiTodosService;
        private ICFDILocalService _cfdiLocalService;
        /// <summary>
        /// Result of the latest blocking check. It is reset to false at the start of each orquestar
        /// call so that a previous block does not carry over into the next run.
        /// </summary>
        private bool _isBloqueado = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadLocalMetadataManager"/> class.
        /// </summary>
        /// <param name="parametrosCSReporter">The parametros cs reporter.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="isExportarXML">if set to <c>true</c> [is exportar XML].</param>
        public LoadLocalMetadataManager(ParametrosManagerCSReporterLocalBuilder parametrosCSReporter, System.Data.IDbConnection connection, bool isExportarXML = false)
        {
            _parametrosCSReporter = parametrosCSReporter;
            _connection = connection;
            // The three status services are created once, with the same connection and
            // configuration, and are reused by both loadEstatus and loadEstatusAsync.
            _comprobanteService = new ComprobanteService(_connection, _parametrosCSReporter.configuracion);
            _cfdiTodosService = new CFDITodosService(_connection, _parametrosCSReporter.configuracion);
            _cfdiLocalService = new CFDILocalService(_connection, _parametrosCSReporter.configuracion);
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
                // Blocking is consulted only when the configuration switch equals
                // SeguridadComprobante.ISTRUE. Otherwise _isBloqueado stays false and processing
                // continues.
                if (_parametrosCSReporter.configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                {
                    _isBloqueado = bloqueo(_parametrosCSReporter?.configuracion, _parametrosCSReporter.getMetadata()?.emisor.rfc, _parametrosCSReporter.getMetadata()?.receptor.rfc, _parametrosCSReporter.getMetadata()?.tipo, _parametrosCSReporter.getMovimiento(), _parametrosCSReporter.Empresas);
                }
                if (_isBloqueado == false)
                {
                    // The flag is compared with the exact string "true", so values such as "True"
                    // or "1" skip the refresh. This path inserts nothing, so it only affects a
                    // folio that already has a CFDI local row.
                    if (_parametrosCSReporter.getConfiguracion().Settings.Local.IsValidateStatus == "true")
                    {
                        movimiento = loadMovimiento();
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
                // Any failure in the steps above ends here, including a missing metadata object or
                // configuration section. Only the message is logged, and the caller sees a normal
                // return.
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
            // This read happens before the try, so if getMetadata() fails here the exception
            // reaches the caller instead of being logged.
            var uuid = _parametrosCSReporter.getMetadata().folio;
            try
            {
                if (_parametrosCSReporter.configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                {
                    _isBloqueado = bloqueo(_parametrosCSReporter?.configuracion, _parametrosCSReporter.getMetadata()?.emisor.rfc, _parametrosCSReporter.getMetadata()?.receptor.rfc, _parametrosCSReporter.getMetadata()?.tipo, _parametrosCSReporter.getMovimiento(), _parametrosCSReporter.Empresas);
                }
                if (_isBloqueado == false)
                {
                    // Existence is judged by CFDI local alone. A known folio is never inserted
                    // again; it only gets a status refresh (subject to IsValidateStatus), and the
                    // method then returns early.
                    if (isExisteUUID(uuid))
                    {
                        if (_parametrosCSReporter.configuracion.Settings.Local.IsValidateStatus == "true")
                        {
                            await loadEstatusAsync();
                        }
                            return;
                    }
                    var movimiento = loadMovimiento();
                        // Movimiento is written to the builder before mapping so that Maping,
                        // which receives the whole builder, sees the value just computed.
                        _parametrosCSReporter.Movimiento = movimiento;
                        var cfdiLocal_Dto = CFDI_LocalMetadata_DtoExtension.Maping(_parametrosCSReporter);
                    cfdi_local = cfdiLocal_Dto.MapingModelToEntities();

                    // Order matters here. loadEstatusAsync updates only when it finds the CFDI
                    // local row, so the insert must come first or the status step would change
                    // nothing.
                    await loadCFDI_LocalAsync();
                    await loadMetadataAsync();
                    await loadTodosAsync();
                    await loadEstatusAsync();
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
        /// Bloqueoes the specified rf cemisor.
        /// </summary>
        /// <param name="configuracion">The configuracion.</param>
        /// <param name="RFCEmisor">The rf cemisor.</param>
        /// <param name="RFCReceptor">The rf creceptor.</param>
        /// <param name="tipoComprobante">The tipo comprobante.</param>
        /// <param name="movimiento">The movimiento.</param>
        /// <returns>true if the comprobante is blocked, false otherwise</returns>
        private bool bloqueo(Common.src.Model.Configuraciones.Configuracion configuracion, string RFCEmisor, string RFCReceptor, string tipoComprobante, string movimiento = null, IEnumerable<EmpresaModel> empresa =null)
        {
            var b = false;
            movimiento = "";
            // The blocking decision comes from BloqueoUtil.bloquear. A true result means the
            // comprobante is skipped, and the orchestration logs it as blocked by the
            // administrator.
            var bloqueado= new BloqueoUtil(configuracion, RFCEmisor, RFCReceptor, tipoComprobante, null, false, movimiento);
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
            string TipoMovimiento = "";

            // A movimiento already set on the builder wins over RFC-based derivation; blank or
            // whitespace-only values count as unset. For example, getMovimiento() returning " "
            // falls through to the RFC lookup.
            if (!string.IsNullOrWhiteSpace(_parametrosCSReporter?.getMovimiento()))
            {
                    TipoMovimiento = _parametrosCSReporter.getMovimiento();
            } else
            {
            rfcEmisor = _parametrosCSReporter.getMetadata().emisor.rfc;
            rfcReceptor = _parametrosCSReporter.getMetadata().receptor.rfc;
                var ListadEmpresas = _parametrosCSReporter.Empresas;
                // Derived by comparing the emisor and receptor RFCs against the builder's list of
                // companies.
                TipoMovimiento = MovimientoLocalUtils.ObtenerTipoMovimientoLocal(ListadEmpresas, rfcEmisor, rfcReceptor);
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
                // The folio is uppercased so that the same key is used for every lookup and update
                // below.
                var _uuid = _parametrosCSReporter.getMetadata()?.folio.ToUpper();
                var fechaCertificacion = $"{_parametrosCSReporter.getMetadata()?.fechaCancelacion:yyyy-MM-dd 00:00:00}";
                DateTime? _fecha = null;
                try
                {
                    _fecha = Convert.ToDateTime(fechaCertificacion);
                }
                catch (Exception)
                {
                }

                // Each table is probed separately. A null result means that table has no row for
                // the folio, and that table is then left untouched.
                var cfdiTodos = _cfdiTodosService.getWhereEstatus(_uuid);
                var cfdiLocal = _cfdiLocalService.getWhereEstatus(_uuid);
                var comprobante = _comprobanteService.getWhereEstatus(_uuid);

                // Only the exact uppercased text "CANCELADO" marks a cancellation. Any other
                // status text, including an empty one, is written as "VIGENTE".
                var estauts = _parametrosCSReporter.getMetadata().status.ToString().ToUpper();
                var pacCertificado = _parametrosCSReporter.getMetadata().PACCertificador.rfc.ToString().ToUpper();
                var fechaCancelacion = _parametrosCSReporter.getMetadata().fechaCancelacion.ToString().ToUpper();

                if (cfdiLocal != null)
                {
                    if (estauts == "CANCELADO")
                    {
                        if (comprobante != null)
                        {
                            estatus = "CANCELADO";
                            _comprobanteService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        if (cfdiTodos != null)
                        {
                            estatus = "CANCELADO";
                            _cfdiTodosService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }

                        estatus = "CANCELADO";
                        _cfdiLocalService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                    }
                    else
                    {
                        if (comprobante != null)
                        {
                            estatus = "VIGENTE";
                            _comprobanteService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);

                        }
                        if (cfdiTodos != null)
                        {
                            estatus = "VIGENTE";
                            _cfdiTodosService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        estatus = "VIGENTE";
                        _cfdiLocalService.updateColumnas(_uuid, estatus, pacCertificado, fechaCancelacion);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("error en el manager de metadatos | " + ex.Message);
            }
        }

        /// <summary>
        /// Async counterpart of loadEstatus with its own IsValidateStatus guard. Because of this
        /// guard, the insert path in orquestarAsync refreshes status only when the flag is "true".
        /// </summary>
        public async Task loadEstatusAsync()
        {
            if (_parametrosCSReporter.configuracion.Settings.Local.IsValidateStatus =="true")
            {
                var estatus = "";
                try
                {
                    var _uuid = _parametrosCSReporter.getMetadata()?.folio.ToUpper();
                    var fechaCertificacion = $"{_parametrosCSReporter.getMetadata()?.fechaCancelacion:yyyy-MM-dd 00:00:00}";
                    DateTime? _fecha = null;
                    var fechaCancelacion = $"{_parametrosCSReporter.getMetadata()?.fechaCancelacion:yyyy-MM-dd 00:00:00}";
                    try
                    {
                        _fecha = Convert.ToDateTime(fechaCertificacion);
                    }
                    catch (Exception)
                    {
                    }
                    var cfdiTodos = await _cfdiTodosService.getWhereEstatusAsync(_uuid);
                    var cfdiLocal = await _cfdiLocalService.getWhereEstatusAsync(_uuid);
                    var comprobante = await _comprobanteService.getWhereEstatusAsync(_uuid);
                    var estauts = _parametrosCSReporter.getMetadata().status.ToString().ToUpper();
                    var pacCertificado = _parametrosCSReporter.getMetadata().PACCertificador.rfc.ToString().ToUpper();
                    var _fechaCancelacion = _parametrosCSReporter.getMetadata()?.fechaCancelacion.ToString().ToUpper();

                    // fechaCancelacion starts as the date formatted with a zero time of day. It is
                    // replaced by the raw uppercased text whenever that text is not empty.
                    if(_fechaCancelacion != "")
                    {
                        fechaCancelacion = _fechaCancelacion;
                    }
                    // Same rules as loadEstatus apply: without a CFDI local row nothing changes;
                    // exact "CANCELADO" cancels, and any other status becomes "VIGENTE".
                    if (cfdiLocal != null)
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

                            estatus = "CANCELADO";
                            await _cfdiLocalService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                        else
                        {
                            if (comprobante != null)
                            {
                                estatus = "VIGENTE";
                                await _comprobanteService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);

                            }
                            if (cfdiTodos != null)
                            {
                                estatus = "VIGENTE";
                                await _cfdiTodosService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                            }
                            estatus = "VIGENTE";
                            await _cfdiLocalService.updateColumnasAsync(_uuid, estatus, pacCertificado, fechaCancelacion);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggerService.LogError("error en el manager de metadatos | " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Determines whether the specified uuid is existe uuid.
        /// </summary>
        /// <param name="uuid">The uuid.</param>
        /// <returns></returns>
        private bool isExisteUUID(string uuid)
        {
            // Uses a fresh service rather than _cfdiLocalService, built from the same connection
            // and configuration.
            var cfdi_local = new CFDILocalService(_connection, _parametrosCSReporter.configuracion);
            return cfdi_local.isExist(uuid);
        }

        /// <summary>
        /// lOAD todo
        /// </summary>
        private void loadTodos()
        {
            ILoadManager load = new LoadTodos(_connection, _parametrosCSReporter.getMetadata().folio, _parametrosCSReporter.configuracion);
            load.load();
        }
        /// <summary>
        /// Load CFDI_LOCAL.
        /// </summary>
        private void loadCFDI_Local()
        {
            var cfdi = new CFDILocalService(_parametrosCSReporter.getConnection(), _parametrosCSReporter.configuracion);
            cfdi.add(this.cfdi_local);
            

        }
        private async Task loadCFDI_LocalAsync()
        {
            var CFDI = new CFDILocalService(_parametrosCSReporter.getConnection(), _parametrosCSReporter.configuracion);
            // Inserts cfdi_local through a service bound to the builder's connection.
            // orquestarAsync must have mapped cfdi_local first, or whatever the field holds is
            // passed to addAsync.
            await CFDI.addAsync(this.cfdi_local);
        }
        private async Task loadTodosAsync()
        {
            ILoadManager load = new LoadTodos(_connection, _parametrosCSReporter.getMetadata().folio, _parametrosCSReporter.configuracion);
            // LoadTodos is keyed only by the folio, and this manager uses its local loader.
            await load.loadLocalAsync();
        }

        private async Task loadMetadataAsync()
        {
            // The builder goes in the third argument with null in the second. This is the reverse
            // of the SAT manager's call to the same constructor.
            ILoadManager load = new LoadMetadataData(_connection, null, _parametrosCSReporter);
            await load.loadLocalAsync();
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
