using System;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Clave;
using Common.src.Contractos;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Utilerias.Bloqueo;
using Negocio.Servicio;
using Negocio.src.Builder;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Contratos.Impuesto_locales2;
using Negocio.src.Contratos.AerolineasS;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Contratos.Parcial_Construccion;
using Negocio.src.Mappers.Listados;
using Negocio.src.Mappers.Listados.dtos;
using Negocio.src.Models;
using Negocio.src.Servicio;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Contratos.Listados;

namespace Negocio.src.Impl.Manager.LoadManager
{
    /// <summary>
    /// One instance carries state between steps: cfdi_sat and _isBloqueado are fields that both
    /// orchestration methods overwrite, so two orchestrations running on the same instance would
    /// share them.
    /// </summary>
    public class LoadMetadataManager : IManager
    {
        /// <summary>
        /// Supplies the metadata record, configuration, company and movement; orquestar also writes
        /// the resolved movement and TipoOrigenInformacion back into it before mapping reads it.
        /// </summary>
        private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;
        /// <summary>
        /// Passed unchanged to every service and loader created here; nothing in this class opens
        /// or closes it.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Set by the orchestration methods from the mapped DTO; loadCFDISAT and loadCFDISATAsync
        /// insert whatever it holds, so mapping must run before them.
        /// </summary>
        private CFDI_SAT cfdi_sat;
        /// <summary>
        /// Stays false when blocking is disabled, because the block check is then skipped.
        /// </summary>
        private bool _isBloqueado = false;

        /// <summary>
        /// Stores the builder and connection without checking them; a null builder only shows up as
        /// an exception caught inside orquestar.
        /// </summary>
        public LoadMetadataManager(ParametrosManagerCSReporterSATBuilder parametrosCSReporter, 
            IDbConnection connection, bool isExportarXML = false)
        {
            _parametrosCSReporter = parametrosCSReporter;
            _connection = connection;
        }
        /// <summary>
        /// Runs the whole load synchronously; the numbered steps below must stay in order, since
        /// mapping reads the movement set just before it and the status sync depends on the insert.
        /// </summary>
        public void orquestar()
        {
            // Reset on each run so isBloqueado reflects only the latest orchestration.
            _isBloqueado = false;

            try
            {

                string movimiento = "";

                // Blocking applies only when the configured flag equals
                // SeguridadComprobante.ISTRUE; any other value skips the lookup and the record is
                // processed.
                if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                {
                    // The version is passed empty because metadata carries no invoice version. The
                    // movement and company go on to BloqueoUtil, which works out an empty movement
                    // from the company.
                    _isBloqueado = bloqueo(_parametrosCSReporter?.Configuracion, _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.tipo, "", _parametrosCSReporter.getMovimiento(), _parametrosCSReporter.Empresa);
                }

                if (!_isBloqueado)
                {
                    
                    // Status-verification mode runs all four loads. loadEstatus only updates when
                    // the CFDI_SAT lookup returns a row, so inserting into CFDI_SAT first lets a
                    // record just added receive its status.
                    if (_parametrosCSReporter.getTipoVerificarEstatus() == TipoVerificarEstatus.VERIFICAR_ESTATUS)
                    {
                        // The movement is resolved and stored in the builder before mapping,
                        // because Maping builds the DTO from the builder's current values.
                        movimiento = loadMovimiento();

                        _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                        _parametrosCSReporter.setMovimiento(movimiento);

                        // Two-step mapping: builder to CFDI_SatModel, then that model to the
                        // CFDI_SAT entity kept in cfdi_sat.
                        CFDI_SatModel cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                        cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                        loadCFDISAT();
                        loadMetadata();
                        loadTodos();
                        loadEstatus();
                    }
                    else//Para la tabla CFDI_SAT
                    {
                        movimiento = loadMovimiento();

                        _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                        _parametrosCSReporter.setMovimiento(movimiento);

                        CFDI_SatModel cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                        cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                        loadCFDISAT();
                        loadEstatus();
                    }
                }
                else
                {
                    LoggerService.LogInfo("Bloqueado por el administrador", TipoLog.LOG_INFO);
                }
            }
            catch (Exception error)
            {
                // Any exception from blocking, mapping or a load step ends the run here with only
                // its message logged; orquestar returns normally and steps already finished are
                // not undone.
                LoggerService.LogError("Error en guardar la info desde LoadMetadataManager | " + error.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Async twin of orquestar: same block check, branch choice and mapping, with each load
        /// awaited before the next starts so the sync order is kept.
        /// </summary>
        public async Task orquestarAsync()
        {
            _isBloqueado = false;

            string movimiento = "";

            try
            {

                if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                {
                    // Same block check as the sync path, with an empty version and the builder's
                    // current movement and company.
                    _isBloqueado = bloqueo(_parametrosCSReporter?.Configuracion, _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc, _parametrosCSReporter.getCFDIMetaWSSat()?.tipo, "", _parametrosCSReporter.getMovimiento(), _parametrosCSReporter.Empresa);
                }

                if (!_isBloqueado)
                {
                    
                    if (_parametrosCSReporter.getTipoVerificarEstatus() == TipoVerificarEstatus.VERIFICAR_ESTATUS)
                    {
                        movimiento = loadMovimiento();

                        _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                        _parametrosCSReporter.setMovimiento(movimiento);

                        CFDI_SatModel cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                        cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                        // Awaited one at a time; running these concurrently would let
                        // loadEstatusAsync look up CFDI_SAT before the insert finishes.
                        await loadCFDISATAsync();
                        await loadMetadataAsync();
                        await loadTodosAsync();
                        await loadEstatusAsync();
                    }
                    else//Para la tabla CFDI_SAT
                    {
                        movimiento = loadMovimiento();

                        _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                        _parametrosCSReporter.setMovimiento(movimiento);

                        CFDI_SatModel cfdiSAT_Dto = CFDI_SATMetadata_DtoExtension.Maping(_parametrosCSReporter);
                        cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                        // Non-verification mode in async form: insert into CFDI_SAT, then sync
                        // status.
                        await loadCFDISATAsync();
                        await loadEstatusAsync();
                    }
                }
                else
                {
                    LoggerService.LogInfo("Bloqueado por el administrador", TipoLog.LOG_INFO);
                }
            }
            catch (Exception error)
            {
                // As in orquestar, failures are logged by message and swallowed.
                LoggerService.LogError("Error en guardar la info desde LoadMetadataManager | " + error.Message, TipoLog.LOG_INFO);
            }
        }

        #region métodos
        /// <summary>
        /// Bloqueo si existe en la Base de Datos o en el Bloqueo local, viniendo de XML y WebServiceSat
        /// </summary>
        /// <param name="configuracion"></param>
        /// <param name="RFCEmisor"></param>
        /// <param name="RFCReceptor"></param>
        /// <param name="tipoComprobante"></param>
        /// <param name="version"></param>
        /// <param name="movimiento"></param>
        /// <param name="empresa"></param>
        /// <returns></returns>
        private bool bloqueo(Configuracion configuracion, string RFCEmisor, string RFCReceptor,
            string tipoComprobante, string version, string movimiento = null, string empresa = null)
        {
            bool bandera = false;

            // The fixed false argument is the same for every call from this class; the other
            // values pass through unchanged.
            BloqueoUtil bloqueBD = new BloqueoUtil(configuracion, RFCEmisor, RFCReceptor,
                tipoComprobante, version, false, movimiento, empresa);

            // true means the record is blocked, and orquestar then skips all loads.
            bandera = bloqueBD.bloquear();

            return bandera;
        }

        /// <summary>
        /// Returns the builder's movement when one was supplied, otherwise derives it from the
        /// company and both RFCs. For example, an empty movement goes to
        /// MovimientoUtil.convertTipoRecibidoOEmitido; a null movement does not equal "" and is
        /// returned as null.
        /// </summary>
        public string loadMovimiento()
        {
            string movimientoTemp = "";
            string rfcEmisorTemp = "";
            string rfcReceptorTemp = "";
            string aplicacionTemp;
            string movimiento = "";

            if (_parametrosCSReporter?.getMovimiento() != "")
            {
                movimiento = _parametrosCSReporter.getMovimiento();
            }
            else
            {
                rfcEmisorTemp = _parametrosCSReporter.getCFDIMetaWSSat().emisor.rfc;
                rfcReceptorTemp = _parametrosCSReporter.getCFDIMetaWSSat().receptor.rfc;

                aplicacionTemp = _parametrosCSReporter.Empresa;

                movimiento = MovimientoUtil.convertTipoRecibidoOEmitido(aplicacionTemp, rfcEmisorTemp, rfcReceptorTemp);
            }
            return movimiento;
        }

        /// <summary>
        /// Copies the SAT status of one UUID into every local store that already holds it. Nothing
        /// is written unless CFDI_SAT has the UUID. A "CANCELADO" status marks each found store
        /// cancelled, and any other status marks them "VIGENTE". Cancelable and cancellation status
        /// are passed through to every update.
        /// </summary>
        public void loadEstatus()
        {
            string movimiento = "";

            
            try
            {
                // Uppercased so lookups and updates use the same casing as LoadTodos, which also
                // uppercases the folio.
                string _uuid = _parametrosCSReporter.getCFDIMetaWSSat()?.folio.ToUpper();
                string cancelable = _parametrosCSReporter.getCFDIMetaWSSat()?.cancelacion?.cancelable;
                string estatusCancelacion = _parametrosCSReporter.getCFDIMetaWSSat()?.cancelacion?.status;
                // The date is formatted with its time zeroed; a null date gives an empty string,
                // Convert.ToDateTime throws, and the empty catch leaves _fecha null.
                string fechaCertificacion = $"{_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion:yyyy-MM-dd 00:00:00}";
                DateTime? _fecha = null;

                try
                {
                    _fecha = Convert.ToDateTime(fechaCertificacion);
                }
                catch (Exception) { }

                // Fresh services per call, all sharing this instance's connection and
                // configuration.
                IComprobanteService comprobanteService = new ComprobanteService(_connection, _parametrosCSReporter.Configuracion, null);
                ICFDISATService cfdiSATService = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
                ICFDITodosService cfdiTodosService = new CFDITodosService(_connection, _parametrosCSReporter.Configuracion);
                ICFDILocalService cfdiLocalService = new CFDILocalService(_connection, _parametrosCSReporter.Configuracion);


                // Each lookup result is only tested for null, which decides whether that store
                // gets an update.
                string cfdiSAT = cfdiSATService.getWhereEstatus(_uuid);//CFDI_SAT
                string cfdiTodos = cfdiTodosService.getWhereEstatus(_uuid);//CFDI_TODOS
                string cfdiLocal = cfdiLocalService.getWhereEstatus(_uuid);
                string comprobante = comprobanteService.getWhereEstatus(_uuid);//Comprobante

                // Uppercasing makes the comparison case-insensitive, for example "Cancelado"
                // becomes "CANCELADO"; every other value falls to the VIGENTE branch.
                string estauts = _parametrosCSReporter.getCFDIMetaWSSat().status.ToString().ToUpper();

                // With no CFDI_SAT row, none of the four stores is touched.
                if (cfdiSAT != null)
                {
                    if (estauts == "CANCELADO")
                    {
                        if (comprobante != null)
                        {
                            movimiento = "CANCELADO";
                            comprobanteService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);
                        }
                        if (cfdiTodos != null)
                        {
                            movimiento = "CANCELADO";
                            cfdiTodosService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);
                        }
                        if(cfdiLocal != null)
                        {
                            movimiento = "CANCELADO";
                            cfdiLocalService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);
                        }

                        // CFDI_SAT is updated last and unconditionally, since the enclosing check
                        // already found its row.
                        movimiento = "CANCELADO";
                        cfdiSATService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);
                    }
                    else
                    {
                        //PARA CFDIS CUANDO EL ESTATUS SEA VIGENTE - ACTIVOS
                        if (comprobante != null)
                        {
                            movimiento = "VIGENTE";
                            comprobanteService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);
                        }
                        // In the VIGENTE branch CFDI_SAT is updated second, after Comprobante;
                        // each update is independent, so this order changes no result.
                        movimiento = "VIGENTE";
                        cfdiSATService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            movimiento = "VIGENTE";
                            cfdiTodosService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);
                        }

                        if(cfdiLocal != null)
                        {
                            movimiento = "VIGENTE";
                            cfdiLocalService.updateEstatus(_uuid, movimiento, cancelable, estatusCancelacion);
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining updates, and stores already updated keep their
                // new status.
                LoggerService.LogError("error en el manager de metadatos | " + e.Message, TipoLog.LOG_INFO);
            }

        }

        /// <summary>
        /// Async twin of loadEstatus: all four lookups are awaited in sequence before any update,
        /// then the same branch rules apply.
        /// </summary>
        public async Task loadEstatusAsync()
        {
            string movimiento = "";

            try
            {
                string _uuid = _parametrosCSReporter.getCFDIMetaWSSat()?.folio.ToUpper();
                string cancelable = _parametrosCSReporter.getCFDIMetaWSSat()?.cancelacion?.cancelable;
                string estatusCancelacion = _parametrosCSReporter.getCFDIMetaWSSat()?.cancelacion?.status;
                string fechaCertificacion = $"{_parametrosCSReporter.getCFDIMetaWSSat()?.fechaCancelacion:yyyy-MM-dd 00:00:00}";
                DateTime? _fecha = null;

                try
                {
                    _fecha = Convert.ToDateTime(fechaCertificacion);
                }
                catch (Exception) { }

                IComprobanteService comprobanteService = new ComprobanteService(_connection, _parametrosCSReporter.Configuracion, null);
                ICFDISATService cfdiSATService = new CFDISATService(_connection, _parametrosCSReporter.Configuracion);
                ICFDITodosService cfdiTodosService = new CFDITodosService(_connection, _parametrosCSReporter.Configuracion);
                ICFDILocalService cfdiLocalService = new CFDILocalService(_connection, _parametrosCSReporter.Configuracion);

                string cfdiSAT = await cfdiSATService.getWhereEstatusAsync(_uuid);//CFDI_SAT
                string cfdiTodos = await cfdiTodosService.getWhereEstatusAsync(_uuid);//CFDI_TODOS
                string cfdiLocal = await cfdiLocalService.getWhereEstatusAsync(_uuid);
                string comprobante = await comprobanteService.getWhereEstatusAsync(_uuid);//Comprobante

                string estauts = _parametrosCSReporter.getCFDIMetaWSSat().status.ToString().ToUpper();

                if (cfdiSAT != null)
                {
                    if (estauts == "CANCELADO")
                    {
                        if (comprobante != null)
                        {
                            movimiento = "CANCELADO";
                            await comprobanteService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);
                        }
                        if (cfdiTodos != null)
                        {
                            movimiento = "CANCELADO";
                            await cfdiTodosService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);
                        }
                        if (cfdiLocal != null)
                        {
                            movimiento = "CANCELADO";
                            await cfdiLocalService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);
                        }

                        movimiento = "CANCELADO";
                        // As in the sync version, CFDI_SAT always receives the cancelled status
                        // once its row exists.
                        await cfdiSATService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);
                    }
                    else
                    {
                        //PARA CFDIS CUANDO EL ESTATUS SEA VIGENTE - ACTIVOS
                        if (comprobante != null)
                        {
                            movimiento = "VIGENTE";
                            await comprobanteService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);
                        }
                        movimiento = "VIGENTE";
                        await cfdiSATService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            movimiento = "VIGENTE";
                            await cfdiTodosService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);
                        }

                        if (cfdiLocal != null)
                        {
                            movimiento = "VIGENTE";
                            await cfdiLocalService.updateEstatusAsync(_uuid, movimiento, cancelable, estatusCancelacion);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed, so orquestarAsync continues normally after a status
                // failure.
                LoggerService.LogError("error en el manager de metadatos | " + e.Message, TipoLog.LOG_INFO);
            }

        }


        private void loadTodos()
        {
            ILoadManager loadManager = new LoadTodos(_connection, _parametrosCSReporter.getCFDIMetaWSSat().folio, _parametrosCSReporter.Configuracion);
            loadManager.load();
        }

        private async Task loadTodosAsync()
        {
            ILoadManager loadTodos = new LoadTodos(_connection, _parametrosCSReporter.getCFDIMetaWSSat().folio, _parametrosCSReporter.Configuracion);
            await loadTodos.loadAsync();
        }

        /// <summary>
        /// Hands the whole builder to LoadMetadataData, so it sees the movement and origin type
        /// that orquestar has just set.
        /// </summary>
        private void loadMetadata()
        {
            ILoadManager loadManager = new LoadMetadataData(_connection, _parametrosCSReporter);
            loadManager.load();
        }

        private async Task loadMetadataAsync()
        {
            ILoadManager loadMetadata = new LoadMetadataData(_connection, _parametrosCSReporter);
            await loadMetadata.loadAsync();
        }

        private void loadCFDISAT()
        {
            // A new service with a null third argument is built on each call and inserts the
            // entity mapped in orquestar.
            CFDISATService serviceSAT = new CFDISATService(_connection, _parametrosCSReporter.Configuracion, null);


            serviceSAT.add(cfdi_sat);

        }

        private async Task loadCFDISATAsync()
        {
            CFDISATService serviceSAT = new CFDISATService(_connection, _parametrosCSReporter.Configuracion, null);


            await serviceSAT.addAsync(cfdi_sat);

        }

        /// <summary>
        /// Reports the result of the most recent orchestration; it is false before any run and
        /// whenever blocking is disabled.
        /// </summary>
        public bool isBloqueado()
        {
            return _isBloqueado;
        }
        #endregion
    }
}
