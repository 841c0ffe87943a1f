/*
 * Stores one received document, described by its parameters builder, in the database through one
 * of two paths chosen by the metadata type. For any type other than RETENCION, an optional block
 * check runs first. An allowed document is validated and mapped to a CFDI_SAT entity, and any
 * record with the same upper-case stamp UUID is cascade-deleted. Then the SAT row, CFDI data, the
 * all-documents list, metadata, catalogs, payment complements and the exported file copy are
 * written in that order, while a blocked document is only logged and its XML file deleted. For
 * RETENCION, the record keyed by the upper-case folio is replaced and its detail loaded; both run
 * methods log and swallow every exception, and isBloqueado reports the last block result.
 */
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;

using Negocio.src.Agregados.Manager.LoadManager;

using Negocio.Contractos;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Listados;
using Negocio.src.Mappers.Listados;
using Negocio.src.Mappers.Listados.dtos;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Models;
using Negocio.src.Servicio;
using Negocio.src.Helpers.Validaciones;
using Negocio.src.Servicio.Listados;
using Negocio.src.Builder;
using Negocio.src.Impl.ExportacionMasiva;
using Negocio.Impl.ExportacionMasiva;

using Common.src.Clave;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Entidades;
using Common.src.Utilerias.Bloqueo;

using System.Threading;

using Common.Loggin;
using Common.src.Model.Configuraciones;

namespace Negocio.src.Impl.Manager.LoadManager
{
    /// <summary>
    /// Values set during a run (_cfdiSATService, _retencionService, _cfdi_sat, _isBloqueado) live
    /// in fields, so a later run on the same instance overwrites them.
    /// </summary>
    public class LoadWSCSManager : IManager
    {
        /// <summary>
        /// Source of every value this manager reads: the parsed comprobante, its web-service
        /// metadata, configuration, movement, paths, logos and export options. It is also written
        /// to, receiving ValidacionesAPICFDI and TipoOrigenInformacion before mapping.
        /// </summary>
        private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;

        /// <summary>
        /// Shared by every service and loader created here; nothing in this class opens or closes
        /// it.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Created anew in each non-retention run and used for the existence check and cascade
        /// delete keyed by UUID.
        /// </summary>
        private ICFDISATService _cfdiSATService;
        /// <summary>
        /// Created anew in each retention run and used for the existence check, cascade delete and
        /// add keyed by folio.
        /// </summary>
        private IRetencionService _retencionService;

        /// <summary>
        /// Mapped entity that loadCFDISAT and loadCFDISATAsync insert, so it must be assigned
        /// before either of them runs.
        /// </summary>
        private CFDI_SAT _cfdi_sat;

        private bool _isExportarXML = false;
        /// <summary>
        /// Reset to false at the start of each run and only changed when blocking is active, so a
        /// retention run or inactive blocking always leaves it false.
        /// </summary>
        private bool _isBloqueado = false;

        /// <summary>
        /// Only stores its arguments; no database or file work happens until orquestar or
        /// orquestarAsync is called.
        /// </summary>
        public LoadWSCSManager(ParametrosManagerCSReporterSATBuilder parametrosCSReporter, IDbConnection connection, Boolean isExportarXML = false)
        {
            this._parametrosCSReporter = parametrosCSReporter;
            this._connection           = connection;
            this._isExportarXML        = isExportarXML;
        }

        public void orquestar() {
            try
            {
                // Reset so the block result of an earlier run on this instance does not carry
                // over.
                this._isBloqueado = false;

                // The type is upper-cased, so "retencion" also takes the withholding branch. When
                // the metadata itself is null, the expression is null, and null != "RETENCION" is
                // true, so the CFDI branch runs.
                if (_parametrosCSReporter.getCFDIMetaWSSat()?.tipo.ToUpper() != "RETENCION")
                {
                    // The block rule is consulted only when the configuration flag equals
                    // SeguridadComprobante.ISTRUE; otherwise the document is never treated as
                    // blocked.
                    if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                    {
                        this._isBloqueado = this.bloqueo(
                            _parametrosCSReporter?.Configuracion,
                            _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc,
                            _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc,
                            _parametrosCSReporter.getCFDIMetaWSSat()?.tipo,
                            _parametrosCSReporter.getComprobanteCFDI()?.getVersion(),
                            _parametrosCSReporter.getComprobanteCFDI().isImpuestosRetenidosIVA(),
                            _parametrosCSReporter.getMovimiento(),
                            _parametrosCSReporter.Empresa
                            );
                    }

                    if (this._isBloqueado == false)
                    {
                        // The validation result and origin type are set on the builder before the
                        // mapping below, which receives that same builder.
                        _parametrosCSReporter.ValidacionesAPICFDI = this.loadValidaciones();
                        _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                        // Two-stage mapping: builder to CFDI_SatModel, then to the CFDI_SAT entity
                        // kept in _cfdi_sat for loadCFDISAT.
                        CFDI_SatModel cfdiSAT_Dto = CFDI_SATXML_DtoExtension.Maping(_parametrosCSReporter);
                        _cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                        this._cfdiSATService = new CFDISATService(this._connection, _parametrosCSReporter.Configuracion);

                        // Taken from the stamp and upper-cased; when the comprobante or stamp is
                        // missing it is null, and then nothing is stored or deleted.
                        string UUID = _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID().getUUIDMayusculas();
                        if (UUID != null)
                        {
                            // Reloading a known UUID first removes it in cascade, so the inserts
                            // below replace the record instead of adding a second one.
                            if (this._cfdiSATService.isExist(UUID))
                            {
                                this._cfdiSATService.deleteCascadeCFDI(UUID);
                            }

                            // These steps run in this fixed order. An exception in any of them
                            // ends the run in the catch block, so every later step, including the
                            // file copy, is skipped.
                            this.loadCFDISAT();
                            this.loadCFDI();
                            this.loadTodos();
                            this.loadMetadata();
                            this.loadCatalogos();
                            this.loadComprobantePagos();
                            this.copiarArchivos(_parametrosCSReporter.getPathXML());
                        }
                    }
                    else
                    {
                        // A blocked document is not stored; its XML file is deleted when the path
                        // is set and the file exists.
                        string path = _parametrosCSReporter.getPathXML();
                        LoggerService.LogInfo("Bloqueado por el administrador");
                        if (path != null)
                        {
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                        }
                    }
                }
                else
                {
                    // Withholding branch: the folio takes the role the UUID plays above.
                    this._retencionService = new RetencionService(this._connection, _parametrosCSReporter.Configuracion);

                    // Null only when the metadata is null, in which case nothing is stored.
                    string folio = _parametrosCSReporter.getCFDIMetaWSSat()?.folio.ToUpper();
                    if (folio != null)
                    {
                        // Removes any earlier record with this folio, with its detail rows (their
                        // foreign keys name it), so the add below replaces it.
                        if (this._retencionService.isExist(folio))
                        {
                            this._retencionService.deleteCascade(folio);
                        }

                        // The entity is built from the builder, then its path is normalized by
                        // replaceFormatoXMLDoble and the movement is copied before the add.
                        var entidad = RetencionExtension.Maping(this._parametrosCSReporter);
                        entidad.Path = AppPathUtils.replaceFormatoXMLDoble(_parametrosCSReporter.getPathXML());
                        entidad.Movimiento = _parametrosCSReporter.getMovimiento();
                        this._retencionService.add(entidad);

                        // Detail rows are loaded only when the builder carries a parsed retention,
                        // and only after the header row has been added.
                        if (this._parametrosCSReporter.getRetencion() != null)
                        {
                            this.loadRetencion();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is swallowed, so the caller gets no
                // failure signal beyond the log.
                LoggerService.LogError("Error en guardar la info desde LoadWSCSManager | " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as orquestar, with two differences: validation and mapping happen after any
        /// old record is deleted, and the CFDI work runs inside Task.Run. The retention branch
        /// stays synchronous.
        /// </summary>
        public async Task orquestarAsync()
        {
            try
            {
                this._isBloqueado = false;

                if (_parametrosCSReporter.getCFDIMetaWSSat()?.tipo.ToUpper() != "RETENCION")
                {
                    if (_parametrosCSReporter.Configuracion.Bloqueo.IsActivar == SeguridadComprobante.ISTRUE)
                    {
                        this._isBloqueado = this.bloqueo(
                            _parametrosCSReporter?.Configuracion,
                            _parametrosCSReporter.getCFDIMetaWSSat()?.emisor.rfc,
                            _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc,
                            _parametrosCSReporter.getCFDIMetaWSSat()?.tipo,
                            _parametrosCSReporter.getComprobanteCFDI()?.getVersion(),
                            _parametrosCSReporter.getComprobanteCFDI().isImpuestosRetenidosIVA(),
                            _parametrosCSReporter.getMovimiento(),
                            _parametrosCSReporter.Empresa
                            );
                    }

                    // The CFDI work runs on a pool task that is awaited below, so an exception
                    // thrown inside reaches the catch block through that await.
                    Task tasks = Task.Run(async () =>
                    {
                        if (this._isBloqueado == false)
                        {
                            this._cfdiSATService = new CFDISATService(this._connection, _parametrosCSReporter.Configuracion);

                            string UUID = _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID().getUUIDMayusculas();
                            if (UUID != null)
                            {
                                if (this._cfdiSATService.isExist(UUID))
                                {
                                    LoggerService.LogInfo("Eliminando el comprobante " + UUID + " de la procedencia SAT");
                                    await this._cfdiSATService.deleteCascadeCFDIAsync(UUID);
                                    // Pauses the pool thread for 200 ms after the delete, before
                                    // any insert starts.
                                    Thread.Sleep(200);
                                }

                                // Unlike orquestar, validation and mapping only run once a UUID
                                // exists and any old record has been removed.
                                _parametrosCSReporter.ValidacionesAPICFDI = this.loadValidaciones();
                                _parametrosCSReporter.TipoOrigenInformacion = _parametrosCSReporter.getTipoInformacion();

                                CFDI_SatModel cfdiSAT_Dto = CFDI_SATXML_DtoExtension.Maping(_parametrosCSReporter);
                                _cfdi_sat = CFDI_SAT_SATExtension.Maping(cfdiSAT_Dto);

                                await this.loadCFDISATAsync();
                                await this.loadCFDIAsync();
                                await this.loadTodosAsync();
                                await this.loadMetadataAsync();
                                await this.loadCatalogosAsync();
                                await this.loadComprobantePagosAsync();
                                await this.copiarArchivosAsync(_parametrosCSReporter.getPathXML());
                            }
                        }
                        else
                        {
                            string pathXML = _parametrosCSReporter.getPathXML();
                            LoggerService.LogInfo("Bloqueado por el administrador");
                            if (pathXML != null)
                            {
                                if (File.Exists(pathXML))
                                {
                                    File.Delete(pathXML);
                                }
                            }
                        }
                    });

                    // WhenAll over a single task completes when that task does and rethrows its
                    // exception here.
                    await Task.WhenAll(tasks);
                }
                else
                {
                    this._retencionService = new RetencionService(this._connection, _parametrosCSReporter.Configuracion);

                    // This holds the withholding folio, not a stamp UUID.
                    string UUID = _parametrosCSReporter.getCFDIMetaWSSat()?.folio.ToUpper();
                    if (UUID != null)
                    {
                        // Same replace-by-folio logic as the synchronous retention branch.
                        if (this._retencionService.isExist(UUID))
                        {
                            this._retencionService.deleteCascade(UUID);
                        }

                        var entidad = RetencionExtension.Maping(this._parametrosCSReporter);
                        entidad.Path = AppPathUtils.replaceFormatoXMLDoble(_parametrosCSReporter.getPathXML());
                        entidad.Movimiento = _parametrosCSReporter.getMovimiento();
                        this._retencionService.add(entidad);

                        if (this._parametrosCSReporter.getRetencion() != null)
                        {
                            this.loadRetencion();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar la info desde LoadWSCSManager | " + ex.Message);
            }
        }

        #region funciones y procedimientos privados
        /// <summary>
        /// Builds a BloqueoUtil from the configuration, both RFCs, type, version, the withheld-VAT
        /// flag and the movement, and returns what bloquear gives. True makes the caller skip
        /// storage and delete the XML.
        /// </summary>
        private bool bloqueo(Configuracion configuracion, string RFCEmisor, string RFCReceptor, string tipoComprobante, string version, bool isImpuestosRetenidos, string movimiento = null, string empresa = null)
        {
            bool isBloqueado = false;
            BloqueoUtil bloqueo = new BloqueoUtil(configuracion, RFCEmisor, RFCReceptor, tipoComprobante, version, isImpuestosRetenidos, movimiento);
            isBloqueado = bloqueo.bloquear();
            return isBloqueado;
        }

        /// <summary>
        /// Exports the XML only when the builder's IsExportarXML is set; otherwise it returns false
        /// and touches no file. With CarpetasUsadas configured, the full set of comprobante fields
        /// goes to the exporter; without it, only the base path, UUID, status and configuration do.
        /// </summary>
        private bool copiarArchivos(string pathXML)
        {
            ParametrosExportacionMasiva parametros = null;
            bool isOK = false;

            if (_parametrosCSReporter.IsExportarXML)
            {
                // The list is split on commas, so "A,B" gives folders A and B. It is null only
                // when CarpetasUsadas is null; an empty string still splits into one empty entry
                // and takes the full branch.
                var ListaCarpetas = _parametrosCSReporter.Configuracion.ExportacionMasiva.CarpetasUsadas?.Split(',');
                if (ListaCarpetas != null) 
                {
                    // Reads emitter, receiver, serie, folio, type, version and date through
                    // unguarded chains; a missing part throws, and the caller's catch logs it.
                    parametros = new ParametrosExportacionMasiva() {
                        Carpetas = ListaCarpetas,
                        Path     = _parametrosCSReporter.Configuracion.ExportacionMasiva.PathBase,
                        Folio    = _parametrosCSReporter.getComprobanteCFDI().getTimbreFiscal().getUUID().getUUIDMayusculas(),

                        RFCEmisor   = _parametrosCSReporter.getComprobanteCFDI().getEmisor().getRFC().getRFC(),
                        RFCReceptor = _parametrosCSReporter.getComprobanteCFDI().getReceptor().getRFC().getRFC(),
                        Serie       = _parametrosCSReporter.getComprobanteCFDI().getFolioFiscal().getSerie(),
                        FolioComprobante = _parametrosCSReporter.getComprobanteCFDI().getFolioFiscal().getFolio(),
                        Tipo        = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante(),
                        Verion      = _parametrosCSReporter.getComprobanteCFDI().getVersion(),
                        Fecha       = _parametrosCSReporter.getComprobanteCFDI().getFecha(),
                        Status      = _parametrosCSReporter.Status,
                        Configuracion = _parametrosCSReporter.Configuracion,
                        Movimiento  = _parametrosCSReporter.getMovimiento(),
                        LogoModels  = _parametrosCSReporter.Logos,

                        RazonSocialEmisor   = _parametrosCSReporter.getComprobanteCFDI().getEmisor().getNombre(),
                        RazonSocialReceptor = _parametrosCSReporter.getComprobanteCFDI().getReceptor().getNombre()
                    };
                    if (parametros == null) throw new Exception("Es necesario los parametros");
                    IExportacionMasivaImpl expImpl = new ExportacionMasivaImpl();
                    // Returns the exporter's result; orquestar does not use it.
                    isOK = expImpl.exportar(pathXML, parametros);

                }
                else
                {
                    // Minimal set for an export without a folder list: base path, UUID, status and
                    // configuration.
                    parametros = new ParametrosExportacionMasiva() { 
                        Path   = _parametrosCSReporter.Configuracion.ExportacionMasiva.PathBase,
                        Folio  = _parametrosCSReporter.getComprobanteCFDI().getTimbreFiscal().getUUID().getUUIDMayusculas(),
                        Status = _parametrosCSReporter.Status,
                        Configuracion = _parametrosCSReporter.Configuracion
                    };

                    IExportacionMasivaImpl expImpl = new ExportacionMasivaImpl();
                    isOK = expImpl.exportar(pathXML, parametros);
                }
            }

            return isOK;
        }

        /// <summary>
        /// Same branch choice and parameters as copiarArchivos, calling exportarAsync instead of
        /// exportar.
        /// </summary>
        private async Task<bool> copiarArchivosAsync(string pathXML)
        {
            bool isOK = false;

            if (_parametrosCSReporter.IsExportarXML)
            {
                var ListaCarpetas = _parametrosCSReporter.Configuracion.ExportacionMasiva.CarpetasUsadas?.Split(',');

                ParametrosExportacionMasiva parametros;
                if (ListaCarpetas != null)
                {
                    parametros = new ParametrosExportacionMasiva()
                    {
                        Carpetas = ListaCarpetas,
                        Path     = _parametrosCSReporter.Configuracion.ExportacionMasiva.PathBase,
                        Folio    = _parametrosCSReporter.getComprobanteCFDI().getTimbreFiscal().getUUID().getUUIDMayusculas(),

                        RFCEmisor   = _parametrosCSReporter.getComprobanteCFDI().getEmisor().getRFC().getRFC(),
                        RFCReceptor = _parametrosCSReporter.getComprobanteCFDI().getReceptor().getRFC().getRFC(),
                        Serie       = _parametrosCSReporter.getComprobanteCFDI().getFolioFiscal().getSerie(),
                        FolioComprobante = _parametrosCSReporter.getComprobanteCFDI().getFolioFiscal().getFolio(),
                        Tipo        = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante(),
                        Verion      = _parametrosCSReporter.getComprobanteCFDI().getVersion(),
                        Fecha       = _parametrosCSReporter.getComprobanteCFDI().getFecha(),
                        Status      = _parametrosCSReporter.Status,
                        Configuracion = _parametrosCSReporter.Configuracion,
                        Movimiento  = _parametrosCSReporter.getMovimiento(),
                        LogoModels  = _parametrosCSReporter.Logos,

                        RazonSocialEmisor   = _parametrosCSReporter.getComprobanteCFDI().getEmisor().getNombre(),
                        RazonSocialReceptor = _parametrosCSReporter.getComprobanteCFDI().getReceptor().getNombre()
                    };
                    if (parametros == null) throw new Exception("Es necesario los parametros");
                    IExportacionMasivaImpl expImpl = new ExportacionMasivaImpl();
                    isOK = await expImpl.exportarAsync(pathXML, parametros);
                }
                else
                {
                    parametros = new ParametrosExportacionMasiva()
                    {
                        Path          = _parametrosCSReporter.Configuracion.ExportacionMasiva.PathBase,
                        Folio         = _parametrosCSReporter.getComprobanteCFDI().getTimbreFiscal().getUUID().getUUIDMayusculas(),
                        Status        = _parametrosCSReporter.Status,
                        Configuracion = _parametrosCSReporter.Configuracion
                    };

                    IExportacionMasivaImpl expImpl = new ExportacionMasivaImpl();
                    isOK = await expImpl.exportarAsync(pathXML, parametros);
                }
            }

            return isOK;
        }

        /// <summary>
        /// Delegates to a new LoadComprobanteSATPagos built on the shared connection and builder.
        /// </summary>
        private void loadComprobantePagos()
        {
            LoadComprobanteSATPagos comprobanteSATPagos = new LoadComprobanteSATPagos(this._connection, this._parametrosCSReporter);
            comprobanteSATPagos.load();
        }

        private async Task loadComprobantePagosAsync()
        {
            LoadComprobanteSATPagos comprobanteSATPagos = new LoadComprobanteSATPagos(this._connection, this._parametrosCSReporter);
            await comprobanteSATPagos.loadAsync();
        }

        /// <summary>
        /// Employee, supplier and client catalogs are loaded only when IsListadoCatalogos is
        /// exactly "true". The comparison is ordinal, so "True" skips them.
        /// </summary>
        private void loadCatalogos()
        {
            if(this._parametrosCSReporter?.Configuracion.Settings.SAT.IsListadoCatalogos == "true") 
            {
                this.loadEmpleado();
                this.loadProveedores();
                this.loadCLiente();
            }
        }

        /// <summary>
        /// Same check; the three loaders run one after another, each awaited before the next
        /// starts.
        /// </summary>
        private async Task loadCatalogosAsync()
        {
            if (this._parametrosCSReporter?.Configuracion.Settings.SAT.IsListadoCatalogos == "true")
            {
                await this.loadEmpleadoAsync();
                await this.loadProveedoresAsync();
                await this.loadCLienteAsync();
            }
        }

        /// <summary>
        /// Each catalog helper creates its own ILoadManager on the shared connection and builder
        /// and runs it once.
        /// </summary>
        private void loadEmpleado() 
        {
            ILoadManager empleadoSAT = new LoadEmpleadoSAT(_connection, _parametrosCSReporter);
            empleadoSAT.load();
        }

        private async Task loadEmpleadoAsync()
        {
            ILoadManager empleadoSAT = new LoadEmpleadoSAT(_connection, _parametrosCSReporter);
            await empleadoSAT.loadAsync();
        }

        private void loadProveedores() 
        {
            ILoadManager proveedoSAT = new LoadProveedoresSAT(_connection, _parametrosCSReporter);
            proveedoSAT.load();
        }

        private async Task loadProveedoresAsync()
        {
            ILoadManager proveedoSAT = new LoadProveedoresSAT(_connection, _parametrosCSReporter);
            await proveedoSAT.loadAsync();
        }

        private void loadCLiente() 
        {
            ILoadManager clienteSAT = new LoadClientesSAT(_connection, _parametrosCSReporter);
            clienteSAT.load();
        }

        private async Task loadCLienteAsync()
        {
            ILoadManager clienteSAT = new LoadClientesSAT(_connection, _parametrosCSReporter);
            await clienteSAT.loadAsync();
        }

        /// <summary>
        /// Metadata is loaded by LoadMetadataData from the same builder after the CFDI and
        /// all-documents steps.
        /// </summary>
        private void loadMetadata() 
        {
            ILoadManager metadataData = new LoadMetadataData(_connection, _parametrosCSReporter);
            metadataData.load();
        }

        /// <summary>
        /// Used only by the retention branch, after the header entity has been added.
        /// </summary>
        private void loadRetencion()
        {
            ILoadManager retencionData = new LoadRetencionManager(_connection, _parametrosCSReporter);
            retencionData.load();
        }


        private async Task loadMetadataAsync()
        {
            ILoadManager metadataData = new LoadMetadataData(_connection, _parametrosCSReporter);
            await metadataData.loadAsync();
        }

        /// <summary>
        /// Loads the CFDI data through LoadCFDIData, right after the SAT row has been inserted.
        /// </summary>
        private void loadCFDI() 
        {
            ILoadManager cfdiData = new LoadCFDIData(this._connection, _parametrosCSReporter);
            cfdiData.load();
        }

        private async Task loadCFDIAsync()
        {
            ILoadManager loadManager = new LoadCFDIData(this._connection, _parametrosCSReporter);
            await loadManager.loadAsync();
        }

        /// <summary>
        /// Runs ValidacionSAT over the builder's comprobante and returns its result, which the
        /// caller stores on the builder before mapping.
        /// </summary>
        private ParametrosValidaciones loadValidaciones()
        {
            ValidacionSAT validadorSAT = new ValidacionSAT(_parametrosCSReporter.getComprobanteCFDI());
            validadorSAT.validar();
            return validadorSAT.getValidacionComprobante();
        }

        /// <summary>
        /// Uses a new CFDISATService with the same connection and configuration, not
        /// _cfdiSATService; it needs _cfdi_sat mapped, which the run does just before.
        /// </summary>
        private void loadCFDISAT()
        {
            CFDISATService serviceSAT = new CFDISATService(this._connection, _parametrosCSReporter.Configuracion);
            serviceSAT.add(this._cfdi_sat);
        }

        private async Task loadCFDISATAsync()
        {
            CFDISATService serviceSAT = new CFDISATService(this._connection, _parametrosCSReporter.Configuracion);
            await serviceSAT.addAsync(this._cfdi_sat);
        }

        /// <summary>
        /// Needs IsListadoTodos equal to "true" and metadata present. The null-conditional chain
        /// makes any missing configuration level count as off, and the loader is keyed by the
        /// metadata folio, not the UUID.
        /// </summary>
        private void loadTodos()
        {
            if(this._parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoTodos == "true" && _parametrosCSReporter.getCFDIMetaWSSat() != null) 
            {
                ILoadManager todosData = new LoadTodos(this._connection, _parametrosCSReporter.getCFDIMetaWSSat().folio, this._parametrosCSReporter.Configuracion);
                todosData.load();
            }
        }

        /// <summary>
        /// Same condition and key as loadTodos, awaiting loadAsync instead.
        /// </summary>
        private async Task loadTodosAsync()
        {
            if (this._parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoTodos == "true" && _parametrosCSReporter.getCFDIMetaWSSat() != null)
            {
                ILoadManager todosData = new LoadTodos(this._connection, _parametrosCSReporter.getCFDIMetaWSSat().folio, this._parametrosCSReporter.Configuracion);
                await todosData.loadAsync();
            }
        }

        #endregion

        /// <summary>
        /// Reflects only the most recent run: false before any run and after every retention run.
        /// </summary>
        public bool isBloqueado()
        {
            return this._isBloqueado;
        }
    }
}
