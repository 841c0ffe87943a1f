using ConsultaEstatusCFDI;
using ConsultaEstatusCFDI.Impl;
using ConsultaEstatusCFDI.src;
using Proxy = ConsultaEstatusCFDI.src.Proxy;
using Common.Contratos;
using Common.src.Entidades;
using Common.src.Entidades.Metadatos;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Metadata;
using Common.src.Model.Pago;
using FluentValidation;
using FluentValidation.Results;
using Negocio.Servicio;
using Negocio.src.Contratos;
using Negocio.src.Contratos.AerolineasS;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Contratos.Impuesto_locales2;
using Negocio.src.Contratos.Listados;
using Negocio.src.Contratos.Metadata_;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Contratos.Parcial_Construccion;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Contratos.Pagos_;
using Negocio.src.Mappers.StatusSAT;
using Negocio.src.Servicio;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.src.Servicio.Metadata_;
using Polly;
using Polly.Retry;
using Polly.Timeout;
using System;
using System.Data;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.StatusSAT
{
    public class StatusSATService : IStatusSATService
    {
        /// <summary>
        /// Query client used by every find and getMetadataEstatus variant; the constructor
        /// guarantees it is set.
        /// </summary>
        private ConsultaEstatusCFDI.IConsultaCFDISAT _consulta = null;
        /// <summary>
        /// Last query response. saveSAT, saveLocal, saveTodos and saveTodosAsync call its
        /// isStatus() inside their branches, so one of the query methods must have run on this
        /// instance before them; until then the field is null.
        /// </summary>
        private ConsultaEstatusCFDI.IConsulta _consultaMeta = null;
        /// <summary>
        /// Document key set by the find variants and by saveTodosAsyncConcurrencia, but not by the
        /// getMetadataEstatus variants. The synchronous saves key every read and every write on it.
        /// </summary>
        private string _uuid;
        /// <summary>
        /// Set to true when a save moves the stores to VIGENTE. saveSATAsync, saveLocalAsync and
        /// saveTodosAsync clear it at their start; the synchronous saves never clear it.
        /// </summary>
        private bool _isChangeVigentes;
        /// <summary>
        /// Set to true when a save moves the stores to CANCELADO. Nothing in this class assigns
        /// false to it, so once true it stays true for the instance.
        /// </summary>
        private bool _isChangeCancelado;
        /// <summary>
        /// The async saves store the services they create in these fields, replacing any left by an
        /// earlier call. The synchronous saves declare locals with the same names instead, except
        /// for metadataService, which every save assigns to the field.
        /// </summary>
        private IComprobanteService comprobanteService;
        private IComprobantePagosService comprobantePagoService;
        private ICFDISATService cfdiSATService;
        private ICFDITodosService cfdiTodosService;
        private IMetadataService metadataService;
        private ICFDILocalService cfdiLocalService;

        /// <summary>
        /// Status text of the most recent branch that changed the stores, either VIGENTE or
        /// CANCELADO; getMensaje returns it. It stays empty until such a branch runs and is never
        /// reset afterwards.
        /// </summary>
        private string _changeVigenteCancelado = "";

        /// <summary>
        /// The connection argument is not stored. Each save method receives its own connection and
        /// builds fresh services on it.
        /// </summary>
        public StatusSATService(System.Data.IDbConnection connection = null, ConsultaEstatusCFDI.IConsultaCFDISAT consulta = null)
        {
            // A missing query client is replaced by ConsultaCFDISATImpl, so _consulta is never
            // null after construction.
            _consulta = consulta ?? new ConsultaEstatusCFDI.Impl.ConsultaCFDISATImpl();
        }

        /// <summary>
        /// Runs the query synchronously and returns isStatus(). The save branches read true as
        /// cancelled and false as vigente. A null model throws ArgumentNullException. A not-found
        /// response throws a plain Exception; by then _consultaMeta already holds that response,
        /// while _uuid keeps its previous value.
        /// </summary>
        public bool find(Common.src.Model.ParametrosConsultaModel parametrosModel)
        {
            if (parametrosModel == null)
            {
                throw new ArgumentNullException("Los parametros de consulta no debén ser nuelos");
            }

            // mapping() turns the model into the query library's parameter object. The proxy below
            // is attached to that object, not to the model.
            var parametros = parametrosModel.mapping();

            // A Proxy is built only when a ProxyModel is supplied, copying Host, Port and IsProxy
            // one to one. Without a ProxyModel, parametros.Proxy is left as mapping() produced it.
            if (parametrosModel.ProxyModel != null)
            {
                Proxy proxy = new Proxy 
                {
                    Host = parametrosModel.ProxyModel.Host,
                    Port = parametrosModel.ProxyModel.Port,
                    IsProxy = parametrosModel.ProxyModel.IsProxy,
                };

                parametros.Proxy = proxy;
            }

            // The response is stored before the not-found check, so the save methods can reuse it
            // without querying a second time.
            _consultaMeta = _consulta.consultar(parametros);

            // The comparison is exact and case-sensitive. Any other code, including an error code,
            // returns normally and reaches isStatus().
            if (_consultaMeta.getMetaStatus().CodigoStatus == "N - 602: Comprobante no encontrado.") 
            {
                throw new Exception("N - 602: Comprobante no encontrado.");
            }

            // The UUID is recorded only after the lookup passes the not-found check; saveSAT,
            // saveLocal and saveTodos use it as their key.
            this._uuid = parametros.uuid;

            // This flag decides every branch of the synchronous saves: true sends stores to
            // CANCELADO, false to VIGENTE.
            bool isCancelado = _consultaMeta.isStatus();


            return isCancelado;
        }

        /// <summary>
        /// Asynchronous twin of find, with the same validation, proxy handling, not-found check and
        /// field updates; the query is awaited through consultarAsync.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> findAsync(ParametrosConsultaModel parametrosModel)
        {
            if (parametrosModel == null)
            {
                throw new ArgumentNullException("Los parametros de consulta no debén ser nuelos");
            }

            var parametros = parametrosModel.mapping();

            if (parametrosModel.ProxyModel != null)
            {
                Proxy proxy = new Proxy
                {
                    Host = parametrosModel.ProxyModel.Host,
                    Port = parametrosModel.ProxyModel.Port,
                    IsProxy = parametrosModel.ProxyModel.IsProxy,
                };

                parametros.Proxy = proxy;
            }

            // Assigning the field here means a later synchronous save on this instance decides its
            // branches from this response.
            this._consultaMeta = await _consulta.consultarAsync(parametros);

            if (_consultaMeta.getMetaStatus().CodigoStatus == "N - 602: Comprobante no encontrado.")
            {
                throw new Exception("N - 602: Comprobante no encontrado.");
            }

            _uuid = parametros.uuid;

            bool isCancelado = _consultaMeta.isStatus();

            return isCancelado;
        }

        /// <summary>
        /// Behaves exactly like findAsync: it caches the response and UUID and returns only the
        /// isStatus() flag.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> findTuplaAsync(ParametrosConsultaModel parametrosModel)
        {
            if (parametrosModel == null)
            {
                throw new ArgumentNullException("Los parametros de consulta no debén ser nuelos");
            }

            var parametros = parametrosModel.mapping();

            if (parametrosModel.ProxyModel != null)
            {
                Proxy proxy = new Proxy
                {
                    Host = parametrosModel.ProxyModel.Host,
                    Port = parametrosModel.ProxyModel.Port,
                    IsProxy = parametrosModel.ProxyModel.IsProxy,
                };

                parametros.Proxy = proxy;
            }

            this._consultaMeta = await _consulta.consultarAsync(parametros);

            if (_consultaMeta.getMetaStatus().CodigoStatus == "N - 602: Comprobante no encontrado.")
            {
                throw new Exception("N - 602: Comprobante no encontrado.");
            }

            _uuid = parametros.uuid;

            bool isCancelado = _consultaMeta.isStatus();

            return isCancelado;
        }

        /// <summary>
        /// Returns the whole MetaStatus instead of a flag. It refreshes _consultaMeta but leaves
        /// _uuid untouched, so a synchronous save that follows still keys on the UUID from the last
        /// find.
        /// </summary>
        public ConsultaEstatusCFDI.MetaStatus getMetadataEstatus(ParametrosConsultaModel parametrosModel)
        {
            if (parametrosModel == null)
            {
                throw new ArgumentNullException("Los parametros de consulta no debén ser nuelos");
            }

            var parametros = parametrosModel.mapping();

            if (parametrosModel.ProxyModel != null)
            {
                Proxy proxy = new Proxy
                {
                    Host = parametrosModel.ProxyModel.Host,
                    Port = parametrosModel.ProxyModel.Port,
                    IsProxy = parametrosModel.ProxyModel.IsProxy,
                };

                parametros.Proxy = proxy;
            }

            // Overwrites the cached response, so the branches of a following synchronous save use
            // this result even if it concerns another UUID than _uuid.
            this._consultaMeta = _consulta.consultar(parametros);

            if (_consultaMeta.getMetaStatus().CodigoStatus == "N - 602: Comprobante no encontrado.")
            {
                throw new Exception("N - 602: Comprobante no encontrado.");
            }

            // The save methods take a MetaStatus and read IsCancelable, EstatusCancelacion and
            // Estado from it; this return value has that type.
            return _consultaMeta.getMetaStatus();
        }


        /// <summary>
        /// Async twin of getMetadataEstatus, with the same caching of _consultaMeta and the same
        /// not-found exception; _uuid is not touched.
        /// </summary>
        public async System.Threading.Tasks.Task<MetaStatus> getMetadataEstatusdAsync(Common.src.Model.ParametrosConsultaModel parametrosModel)
        {
            if (parametrosModel == null)
            {
                throw new ArgumentNullException("Los parametros de consulta no debén ser nuelos");
            }

            var parametros = parametrosModel.mapping();

            if (parametrosModel.ProxyModel != null)
            {
                Proxy proxy = new Proxy
                {
                    Host = parametrosModel.ProxyModel.Host,
                    Port = parametrosModel.ProxyModel.Port,
                    IsProxy = parametrosModel.ProxyModel.IsProxy,
                };

                parametros.Proxy = proxy;
            }

            this._consultaMeta = await _consulta.consultarAsync(parametros);

            if (_consultaMeta.getMetaStatus().CodigoStatus == "N - 602: Comprobante no encontrado.")
            {
                throw new Exception("N - 602: Comprobante no encontrado.");
            }

            return _consultaMeta.getMetaStatus();
        }

        public void saveSAT(System.Data.IDbConnection connection, Configuracion configuracion, ConsultaEstatusCFDI.MetaStatus metadataEstatus)
        {
            string satStatus = "";

            string cancelable = metadataEstatus?.IsCancelable;

            string estatusCancelacion = metadataEstatus?.EstatusCancelacion;

            // With a null metadataEstatus the null-conditional chain leaves cancelable,
            // estatusCancelacion and estatusRevalidar null, and the final updates receive those
            // nulls. Uppercasing makes the test below case-insensitive.
            string estatusRevalidar = metadataEstatus?.Estado.ToUpper();

            // The query's not-found text is stored as SIN_ESTATUS, the same value the branches
            // treat as still unresolved. For example, "No Encontrado" becomes "NO ENCONTRADO" and
            // is then stored as SIN_ESTATUS.
            if (estatusRevalidar == "NO ENCONTRADO") {
                estatusRevalidar = "SIN_ESTATUS";
            }

            // These locals shadow the same-named fields, so the services exist only for this call;
            // metadataService alone is kept on the field.
            IComprobanteService comprobanteService = new ComprobanteService(connection, configuracion);

            ICFDISATService cfdiSATService = new CFDISATService(connection, configuracion);

            ICFDITodosService cfdiTodosService = new CFDITodosService(connection, configuracion);

            IComprobantePagosService comprobantePagoService = new ComprobantePagosService(connection, configuracion);

            metadataService = new MetadataService(connection, configuracion);


            // The second argument selects which comprobante row is read. This method passes "1",
            // saveLocal passes "2", and saveTodos reads both.
            var comprobante = comprobanteService.getByFirstOrDefault(_uuid, "1");

            // Each of these reads returns the stored status string, and a null result skips that
            // store in every update below. All reads happen before any write, so the branches
            // compare against the values as they were at the start of the call.
            var cfdiSAT = cfdiSATService.getWhereEstatus(_uuid);

            var cfdiTodos = cfdiTodosService.getWhereEstatus(_uuid);

            var pago = comprobantePagoService.getWhereEstatus(_uuid);

            var metadata = metadataService.getWhereEstatus(_uuid);

            // Every write in this method, including the final overwrite, depends on a SAT list
            // status having been read.
            if (cfdiSAT != null)
            {
                // An empty or SIN_ESTATUS SAT status counts as never resolved, so each store
                // present is set from the query result whichever way it goes. ToUpper makes the
                // test case-insensitive, so "sin_estatus" also matches.
                if (cfdiSAT.ToUpper() == "SIN_ESTATUS" || cfdiSAT == "")
                {
                    // True from the cached query means cancelled: each store present moves to
                    // CANCELADO. The else branch moves them all to VIGENTE.
                    if (_consultaMeta.isStatus())
                    {

                        if (comprobante != null)
                        {
                            // The comprobante is an entity, so its Status is set and the whole row
                            // is saved with update. The other stores take a status string through
                            // updateEstatus.
                            comprobante.Status = "CANCELADO";
                            comprobanteService.update(comprobante);
                        }

                        if (cfdiTodos != null) 
                        {
                            cfdiTodos = "CANCELADO";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            // Reassigning pago makes it equal to satStatus. The payment check
                            // after the branches then finds no difference and skips a second
                            // write.
                            pago = "CANCELADO";
                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }

                        if (metadata != null) {
                            metadata = "CANCELADO";
                            metadataService.updateEstatus(_uuid, metadata, cancelable, estatusCancelacion);
                        }


                        satStatus = "CANCELADO";

                        cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);

                        // getMensaje returns this text and IsChangeCancelado returns the flag.
                        // Neither is cleared by this method.
                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;

                    }
                    else
                    {

                        if (comprobante != null)
                        {
                            comprobante.Status = "VIGENTE";

                            comprobanteService.update(comprobante);
                        }

                        satStatus = "VIGENTE";

                        cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "VIGENTE";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pago = "VIGENTE";
                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }

                        if (metadata != null)
                        {
                            metadata = "VIGENTE";
                            metadataService.updateEstatus(_uuid, metadata, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }

                }
                else if (cfdiSAT.ToUpper() == "VIGENTE")
                {
                    // A VIGENTE SAT status can only move to CANCELADO. If the query still reports
                    // the document as valid, nothing is written here, satStatus stays empty, and
                    // the later steps fall back to the stored value.
                    if (_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "CANCELADO";
                            comprobanteService.update(comprobante);
                        }


                        if (pago != null)
                        {
                            pago = "CANCELADO";
                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }

                        satStatus = "CANCELADO";

                        cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "CANCELADO";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "CANCELADO";
                            metadataService.updateEstatus(_uuid, metadata, cancelable, estatusCancelacion);
                        }
 

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }

                }
                else if (cfdiSAT.ToUpper() == "CANCELADO")
                {
                    // A CANCELADO SAT status moves back to VIGENTE only when the query no longer
                    // reports it cancelled. If it is still cancelled, this block writes nothing.
                    if (!_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "VIGENTE";
                            comprobanteService.update(comprobante);
                        }

                        satStatus = "VIGENTE";

                        cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);

                        if (pago != null)
                        {
                            pago = "VIGENTE";
                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "VIGENTE";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "VIGENTE";
                            metadataService.updateEstatus(_uuid, metadata, cancelable, estatusCancelacion);
                        }


                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;

                    }

                }
                // The payment follows the SAT list: the status a branch just wrote (satStatus),
                // else the one read at the start.
                string estatusSAT = satStatus != "" ? satStatus : cfdiSAT;
                // For example, with a stored SAT status of VIGENTE, a query that is not cancelled
                // and a stored payment of CANCELADO, no branch writes. estatusSAT is then VIGENTE,
                // which differs from the payment, so the payment is set to VIGENTE.
                if (pago != null)
                {
                    if (estatusSAT != pago)
                    {
                        comprobantePagoService.updateEstatus(_uuid, estatusSAT);
                    }
                }

                // This final step overwrites the statuses the branches just wrote with the query's
                // Estado text, together with IsCancelable and EstatusCancelacion. The payment
                // store is not part of it, so only the payment keeps the VIGENTE or CANCELADO
                // value chosen above.
                if (comprobante != null)
                {
                    comprobanteService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiTodos != null)
                {
                    cfdiTodosService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiSAT != null)
                {
                    cfdiSATService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (metadata != null)
                {
                    metadataService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }
            }


        }

        /// <summary>
        /// Async variant of saveSAT. It receives the document UUID and the cancelled flag as
        /// arguments, and the flag chooses the branches. The services are kept on the instance
        /// fields. The comprobante is read as a status string and written through
        /// updateEstatusAsync, not as an entity.
        /// </summary>
        public async Task saveSATAsync(System.Data.IDbConnection connection, string uuid, bool isStatus, Configuracion configuracion, ConsultaEstatusCFDI.MetaStatus metadataEstatus)
        {            
            // These locals only record what each branch wrote. Of them, only satStatus is read
            // again, by the payment check after the branches.
            string comprobanteStatus = "";

            string satStatus = "";

            string todosStatus = "";

            string metadataStatus = "";

            string pagoStatus = "";

            // Clearing the vigente flag here makes IsChangeVigente reflect this call alone; the
            // cancelado flag is left as it was.
            _isChangeVigentes = false;

            string cancelable = metadataEstatus?.IsCancelable;

            string estatusCancelacion = metadataEstatus?.EstatusCancelacion;

            string estatusRevalidar = metadataEstatus?.Estado.ToUpper();

            if (estatusRevalidar == "NO ENCONTRADO")
            {
                estatusRevalidar = "SIN_ESTATUS";
            }

            // The new services replace any stored by an earlier call on this instance.
            comprobantePagoService = new ComprobantePagosService(connection, configuracion);

            comprobanteService = new ComprobanteService(connection, configuracion);

            cfdiSATService = new CFDISATService(connection, configuracion);

            cfdiTodosService = new CFDITodosService(connection, configuracion);

            metadataService = new MetadataService(connection, configuracion);

            // All five stores are read before any write, so every branch decision uses the
            // statuses as they were before the call.
            var pago = await comprobantePagoService.getWhereEstatusAsync(uuid);

            var comprobante = await comprobanteService.getWhereEstatusAsync(uuid);
       
            var cfdiSAT = await cfdiSATService.getWhereEstatusAsync(uuid);

            var cfdiTodos = await cfdiTodosService.getWhereEstatusAsync(uuid);

            var metadata = await metadataService.getWhereEstatusAsync(_uuid);

            // Every write below, including the final overwrite, depends on a SAT list status
            // having been read.
            if (cfdiSAT != null)
            {
                // Same decision table as saveSAT: empty or SIN_ESTATUS follows the flag, VIGENTE
                // can only become CANCELADO, and CANCELADO can only become VIGENTE.
                if (cfdiSAT.ToUpper() == "SIN_ESTATUS" || cfdiSAT == "")
                {
                    // Here the isStatus argument plays the role that _consultaMeta.isStatus()
                    // plays in saveSAT.
                    if (isStatus)
                    {

                        if (comprobante != null)
                        {
                            comprobanteStatus = "CANCELADO";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pagoStatus = "CANCELADO";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        if (cfdiTodos != null)
                        {
                            todosStatus = "CANCELADO";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadataStatus = "CANCELADO";
                            metadataService.updateEstatus(_uuid, metadataStatus, cancelable, estatusCancelacion);
                        }


                        satStatus = "CANCELADO";

                        await cfdiSATService.updateEstatusAsync(uuid, satStatus, cancelable, estatusCancelacion);

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }
                    else
                    {

                        if (comprobante != null)
                        {
                            comprobanteStatus = "VIGENTE";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pagoStatus = "VIGENTE";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        satStatus = "VIGENTE";

                        await cfdiSATService.updateEstatusAsync(uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            todosStatus = "VIGENTE";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }
   

                        if (metadata != null)
                        {
                            metadataStatus = "VIGENTE";
                            metadataService.updateEstatus(_uuid, metadataStatus, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }

                }
                else if (cfdiSAT.ToUpper() == "VIGENTE")
                {
                    // A stored VIGENTE changes only when the caller reports the document
                    // cancelled; otherwise satStatus stays empty.
                    if (isStatus)
                    {
                        if (comprobante != null)
                        {
                            comprobanteStatus = "CANCELADO";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }

                      
                        if (pago != null)
                        {
                            pagoStatus = "CANCELADO";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        satStatus = "CANCELADO";

                        await cfdiSATService.updateEstatusAsync(uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            todosStatus = "CANCELADO";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadataStatus = "CANCELADO";
                            metadataService.updateEstatus(_uuid, metadataStatus, cancelable, estatusCancelacion);
                        }
     

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }

                }
                else if (cfdiSAT.ToUpper() == "CANCELADO")
                {
                    // A stored CANCELADO returns to VIGENTE only when the caller reports the
                    // document as not cancelled.
                    if (!isStatus)
                    {
                        if (comprobante != null)
                        {
                            comprobanteStatus = "VIGENTE";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pagoStatus = "VIGENTE";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        satStatus = "VIGENTE";

                        await cfdiSATService.updateEstatusAsync(uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            todosStatus = "VIGENTE";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadataStatus = "VIGENTE";
                            metadataService.updateEstatus(_uuid, metadataStatus, cancelable, estatusCancelacion);
                        }

           
                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;

                    }

                }
                // This is a synchronous write inside an async method. The payment follows the SAT
                // list: the status a branch just wrote (satStatus), else the one read at the start.
                string estatusSAT = satStatus != "" ? satStatus : cfdiSAT;
                // For example, with a stored SAT status of CANCELADO, isStatus true and a stored
                // payment of VIGENTE, no branch writes, so estatusSAT is CANCELADO and the payment
                // is updated to it.
                if (pago != null)
                {
                    if (estatusSAT != pago)
                    {
                        comprobantePagoService.updateEstatus(_uuid, estatusSAT);
                    }
                }

                // Each of the four overwrites with the revalidated Estado is awaited in turn. As
                // in saveSAT, the payment store is not overwritten.
                if (comprobante != null)
                {
                    await comprobanteService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }
                
                if (cfdiTodos != null)
                {
                    await cfdiTodosService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiSAT != null)
                {
                    await cfdiSATService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (metadata != null)
                {
                    await metadataService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

            }

        }

        public void saveLocal(System.Data.IDbConnection connection, Configuracion configuracion, ConsultaEstatusCFDI.MetaStatus metadataEstatus)
        {
            string cancelable = metadataEstatus?.IsCancelable;

            string estatusCancelacion = metadataEstatus?.EstatusCancelacion;

            string estatusRevalidar = metadataEstatus?.Estado.ToUpper();

            if (estatusRevalidar == "NO ENCONTRADO")
            {
                estatusRevalidar = "SIN_ESTATUS";
            }


            IComprobanteService comprobanteService = new ComprobanteService(connection, configuracion);

            IComprobantePagosService comprobantePagoService = new ComprobantePagosService(connection, configuracion);

            ICFDILocalService cfdiLocalService = new CFDILocalService(connection, configuracion);

            ICFDITodosService cfdiTodosService = new CFDITodosService(connection, configuracion);

            metadataService = new MetadataService(connection, configuracion);


            var comprobante = comprobanteService.getByFirstOrDefault(_uuid, "2");

            var cfdiLocal = cfdiLocalService.getWhereEstatus(_uuid);

            // These three reads return entities, so their Status can be set and saved; a null
            // result skips the store.
            var cfdiTodos = cfdiTodosService.get(_uuid);

            var pago = comprobantePagoService.get(_uuid);

            var metadata = metadataService.get(_uuid);


            // Every write in this method depends on a local list status having been read.
            if (cfdiLocal != null)
            {
                // Only SIN_ESTATUS counts as unresolved here. An empty local status matches no
                // branch, so only the payment check and the final overwrite run.
                if (cfdiLocal.ToUpper() == "SIN_ESTATUS")
                {
                    if (_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "CANCELADO";
                            comprobanteService.update(comprobante);
                        }

                        if (pago != null)
                        {
                            pago.Status = "CANCELADO";
                            comprobantePagoService.update(pago);
                        }

                        if(cfdiTodos != null) 
                        {
                            cfdiTodos.Status = "CANCELADO";
                           cfdiTodosService.update(cfdiTodos);
                        }

                        if (metadata != null)
                        {
                            metadata.Status = "CANCELADO";
                            metadataService.update(metadata);
                        }


                        // cfdiLocal is reassigned so that the payment check below compares against
                        // the new value, which equals the pago.Status just set.
                        cfdiLocal = "CANCELADO";
                        cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }
                    else
                    {

                        if (comprobante != null)
                        {
                            comprobante.Status = "VIGENTE";

                            comprobanteService.update(comprobante);
                        }

                        cfdiLocal = "VIGENTE";
                        cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);

                        if (pago != null)
                        {
                            pago.Status = "VIGENTE";
                            comprobantePagoService.update(pago);
                        }

                        if (cfdiTodos != null)
                        {
                            cfdiTodos.Status = "VIGENTE";
                            cfdiTodosService.update(cfdiTodos);
                        }

                        if (metadata != null)
                        {
                            metadata.Status = "VIGENTE";
                            metadataService.update(metadata);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }


                }
                else if (cfdiLocal.ToUpper() == "VIGENTE")
                {
                    if (_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "CANCELADO";
                            comprobanteService.update(comprobante);
                        }

                        if (pago != null)
                        {
                            pago.Status = "CANCELADO";
                            comprobantePagoService.update(pago);
                        }

                        cfdiLocal = "CANCELADO";
                        cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos.Status = "CANCELADO";
                            cfdiTodosService.update(cfdiTodos);
                        }

                        if (metadata != null)
                        {
                            metadata.Status = "CANCELADO";
                            metadataService.update(metadata);
                        }


                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }

                }
                else if (cfdiLocal.ToUpper() == "CANCELADO")
                {
                    if (!_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "VIGENTE";
                            comprobanteService.update(comprobante);
                        }

                        if (pago != null)
                        {
                            pago.Status = "VIGENTE";
                            comprobantePagoService.update(pago);
                        }

                        cfdiLocal = "VIGENTE";
                        cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos.Status = "VIGENTE";
                            cfdiTodosService.update(cfdiTodos);
                        }

                        if (metadata != null)
                        {
                            metadata.Status = "VIGENTE";
                            metadataService.update(metadata);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;

                    }

                }
                // After any branch, pago.Status and cfdiLocal hold the same text, so a write here
                // means the stores already disagreed when read. For example, local VIGENTE, a
                // query that is not cancelled and a payment of CANCELADO give a write of VIGENTE.
                if (pago != null)
                {
                    if (cfdiLocal != pago.Status)
                    {
                       comprobantePagoService.updateEstatus(_uuid, cfdiLocal);
                    }
                }

                if (comprobante != null)
                {
                    comprobanteService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiTodos != null)
                {
                    cfdiTodosService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiLocal != null)
                {
                    cfdiLocalService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (metadata != null)
                {
                    metadataService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }
            }
        }

        /// <summary>
        /// Async variant of saveLocal. It takes the UUID and the cancelled flag as arguments, reads
        /// every store as a status string and keeps the services on the instance fields.
        /// </summary>
        public async Task saveLocalAsync(System.Data.IDbConnection connection, string uuid, bool isStatus, Configuracion configuracion, ConsultaEstatusCFDI.MetaStatus metadataEstatus)
        {
            string comprobanteStatus = "";

            string localStatus = "";

            string todosStatus = "";

            string metadataStatus = "";

            string pagoStatus = "";

            // The vigente flag is cleared per call, so IsChangeVigente reflects this call only.
            _isChangeVigentes = false;

            string cancelable = metadataEstatus?.IsCancelable;

            string estatusCancelacion = metadataEstatus?.EstatusCancelacion;

            string estatusRevalidar = metadataEstatus?.Estado.ToUpper();

            if (estatusRevalidar == "NO ENCONTRADO")
            {
                estatusRevalidar = "SIN_ESTATUS";
            }

            comprobanteService = new ComprobanteService(connection, configuracion);

            cfdiLocalService = new CFDILocalService(connection, configuracion);

            cfdiTodosService = new CFDITodosService(connection, configuracion);

            metadataService = new MetadataService(connection, configuracion);

            comprobantePagoService = new ComprobantePagosService(connection, configuracion);


            // All reads finish before any write, so the branches decide on the statuses as stored
            // before the call.
            var comprobante = await comprobanteService.getWhereEstatusAsync(uuid);

            var cfdi = await cfdiLocalService.getWhereEstatusAsync(uuid);

            var cfdiTodos = await cfdiTodosService.getWhereEstatusAsync(uuid);

            var pago = await comprobantePagoService.getWhereEstatusAsync(uuid);

            var metadata = metadataService.getWhereEstatus(_uuid);
            // comprobanteStatus starts as the comprobante's stored status. When no branch replaces
            // it, the payment check below writes that stored value.
            comprobanteStatus = comprobante;

            if (cfdi != null)
            {
                // As in saveLocal, only SIN_ESTATUS counts as unresolved; an empty local status
                // skips all branches.
                if (cfdi.ToUpper() == "SIN_ESTATUS")
                {
                    if (isStatus)
                    {
                        if (comprobante != null)
                        {
                            comprobanteStatus = "CANCELADO";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }
 
                        if (cfdiTodos != null)
                        {
                            todosStatus = "CANCELADO";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pagoStatus = "CANCELADO";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        if (metadata != null)
                        {
                            metadataStatus = "CANCELADO";
                            await metadataService.updateEstatusAsync(_uuid, metadataStatus, cancelable, estatusCancelacion);
                        }


                        localStatus = "CANCELADO";

                        await cfdiLocalService.updateEstatusAsync(uuid, localStatus, cancelable, estatusCancelacion);

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }
                    else
                    {

                        if (comprobante != null)
                        {
                            comprobanteStatus = "VIGENTE";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pagoStatus = "VIGENTE";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        localStatus = "VIGENTE";

                        await cfdiLocalService.updateEstatusAsync(uuid, localStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            todosStatus = "VIGENTE";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadataStatus = "VIGENTE";
                            await metadataService.updateEstatusAsync(uuid, metadataStatus, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }


                }
                else if (cfdi.ToUpper() == "VIGENTE")
                {
                    // A stored VIGENTE local status changes only when the caller reports the
                    // document cancelled.
                    if (isStatus)
                    {
                        if (comprobante != null)
                        {
                            comprobanteStatus = "CANCELADO";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }


                        if (pago != null)
                        {
                            pagoStatus = "CANCELADO";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        localStatus = "CANCELADO";

                        await cfdiLocalService.updateEstatusAsync(uuid, localStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            todosStatus = "CANCELADO";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadataStatus = "CANCELADO";
                            await metadataService.updateEstatusAsync(uuid, metadataStatus, cancelable, estatusCancelacion);
                        }


                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }

                }
                else if (cfdi.ToUpper() == "CANCELADO")
                {
                    // A stored CANCELADO local status returns to VIGENTE only when the caller
                    // reports the document as not cancelled.
                    if (!isStatus)
                    {
                        if (comprobante != null)
                        {
                            comprobanteStatus = "VIGENTE";
                            await comprobanteService.updateEstatusAsync(uuid, comprobanteStatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pagoStatus = "VIGENTE";
                            await comprobantePagoService.updateEstatusAsync(uuid, pagoStatus);
                        }

                        localStatus = "VIGENTE";

                        await cfdiLocalService.updateEstatusAsync(uuid, localStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            todosStatus = "VIGENTE";
                            await cfdiTodosService.updateEstatusAsync(uuid, todosStatus, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadataStatus = "VIGENTE";
                            metadataService.updateEstatus(_uuid, metadataStatus, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;

                    }

                }
                // cfdi and pago still hold the values read at the start. When they differ, the
                // payment gets comprobanteStatus. For example, local VIGENTE, payment CANCELADO
                // and a cancelled flag make a branch set comprobanteStatus to CANCELADO, and the
                // payment then receives CANCELADO.
                if (pago != null)
                {
                    if (cfdi != pago  )
                    {
                        await comprobantePagoService.updateEstatusAsync(uuid, comprobanteStatus);
                    }
                }


                if (comprobante != null)
                {
                    await comprobanteService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiTodos != null)
                {
                    await cfdiTodosService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (metadata != null)
                {
                    metadataService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdi != null)
                {
                    await cfdiLocalService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }
            }
        }

        public void saveTodos(System.Data.IDbConnection connection, Configuracion configuracion, ConsultaEstatusCFDI.MetaStatus metadataEstatus)
        {
            string satStatus = "";

            string cancelable = metadataEstatus?.IsCancelable;

            string estatusCancelacion = metadataEstatus?.EstatusCancelacion;

            string estatusRevalidar = metadataEstatus?.Estado.ToUpper();

            if (estatusRevalidar == "NO ENCONTRADO")
            {
                estatusRevalidar = "SIN_ESTATUS";
            }


            IComprobanteService comprobanteService = new ComprobanteService(connection, configuracion);

            IComprobantePagosService comprobantePagoService = new ComprobantePagosService(connection, configuracion);

            ICFDISATService cfdiSATService = new CFDISATService(connection, configuracion);

            ICFDILocalService cfdiLocalService = new CFDILocalService(connection, configuracion);

            ICFDITodosService cfdiTodosService = new CFDITodosService(connection, configuracion);

            metadataService  = new MetadataService(connection, configuracion);


            // The "1" row is updated as an entity in the branches. The "2" row is only tested for
            // existence before the final overwrite.
            var comprobante = comprobanteService.getByFirstOrDefault(_uuid, "1");

            var comprobante2 = comprobanteService.getByFirstOrDefault(_uuid, "2");

            var cfdiSAT = cfdiSATService.getWhereEstatus(_uuid);

            var cfdiLocal = cfdiLocalService.getWhereEstatus(_uuid);

            var cfdiTodos = cfdiTodosService.getWhereEstatus(_uuid);

            var pago = comprobantePagoService.getWhereEstatus(_uuid);

            var metadata = metadataService.getWhereEstatus(_uuid);

            if (cfdiTodos != null)
            {
                if (cfdiTodos.ToUpper() == "SIN_ESTATUS" || cfdiTodos == "")
                {
                    if (_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "CANCELADO";
                            comprobanteService.update(comprobante);
                        }

                        if (pago != null)
                        {
                            pago = "CANCELADO";

                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "CANCELADO";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (satStatus != null)
                        {
                            satStatus = "CANCELADO";
                            cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "CANCELADO";
                            // Metadata receives satStatus, which by this point already holds the
                            // same value as the other stores in this branch.
                            metadataService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);
                        }

                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "CANCELADO";
                            cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }
                    else
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "VIGENTE";

                            comprobanteService.update(comprobante);
                        }

                        // The SAT list is written without a null check on cfdiSAT, so the update
                        // runs even when no SAT status was read.
                        satStatus = "VIGENTE";
                        cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "VIGENTE";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "VIGENTE";
                            cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "VIGENTE";
                            metadataService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pago = "VIGENTE";
                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }

  
                }
                else if (cfdiTodos.ToUpper() == "VIGENTE")
                {
                    if (_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "CANCELADO";
                            comprobanteService.update(comprobante);
                        }

                     
                        satStatus = "CANCELADO";
                        cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "CANCELADO";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }
                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "CANCELADO";
                            cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }
                        if (metadata != null)
                        {
                            metadata = "CANCELADO";
                            metadataService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);
                        }
                        if (pago != null)
                        {
                            pago = "CANCELADO";
                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }



                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }

                }
                else if (cfdiTodos.ToUpper() == "CANCELADO")
                {
                    if (!_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante.Status = "VIGENTE";
                            comprobanteService.update(comprobante);
                        }

                        satStatus = "VIGENTE";
                        cfdiSATService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);

                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "VIGENTE";
                            cfdiLocalService.updateEstatus(_uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "VIGENTE";
                            metadataService.updateEstatus(_uuid, satStatus, cancelable, estatusCancelacion);
                        }

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "VIGENTE";
                            cfdiTodosService.updateEstatus(_uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }
                        if (pago != null)
                        {
                            pago = "VIGENTE";
                            comprobantePagoService.updateEstatus(_uuid, pago);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }

                }
                if (pago != null)
                {
                    if (pago != cfdiTodos)
                    {
                        comprobantePagoService.updateEstatus(_uuid, cfdiTodos);
                    }
                }

                if (comprobante != null)
                {
                    comprobanteService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                // When the "2" comprobante row exists, the same overwrite on _uuid runs again, so
                // with both rows present the call is made twice with identical arguments.
                if (comprobante2 != null)
                {
                    comprobanteService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiTodos != null)
                {
                    cfdiTodosService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiLocal != null)
                {
                    cfdiLocalService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiSAT != null)
                {
                    cfdiSATService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (metadata != null)
                {
                    metadataService.updateEstatus(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }
            }
               
        }

        /// <summary>
        /// Async variant of saveTodos. Every store, the comprobante included, is read as a status
        /// string and written with updateEstatusAsync. The branch choice comes from
        /// _consultaMeta.isStatus(), so a find must run on this instance first. The reads key on
        /// _uuid while the branch writes use the uuid argument.
        /// </summary>
        public async Task saveTodosAsync(System.Data.IDbConnection connection, string uuid, bool isStatus, Configuracion configuracion, ConsultaEstatusCFDI.MetaStatus metadataEstatus)
        {            
            // estatus carries the SAT list value that a branch writes, and stays empty until then.
            string estatus = "";

            _isChangeVigentes = false;

            string cancelable = metadataEstatus?.IsCancelable;

            string estatusCancelacion = metadataEstatus?.EstatusCancelacion;

            string estatusRevalidar = metadataEstatus?.Estado.ToUpper();

            if (estatusRevalidar == "NO ENCONTRADO")
            {
                estatusRevalidar = "SIN_ESTATUS";
            }

            comprobanteService = new ComprobanteService(connection, configuracion);

            cfdiSATService = new CFDISATService(connection, configuracion);

            cfdiLocalService = new CFDILocalService(connection, configuracion);

            cfdiTodosService = new CFDITodosService(connection, configuracion);

            metadataService = new MetadataService(connection, configuracion);

            comprobantePagoService = new ComprobantePagosService(connection, configuracion);


            // All six reads finish before the first write, so the branches see the statuses as
            // they were before this call.
            var comprobante = await comprobanteService.getWhereEstatusAsync(_uuid);

            var cfdiSAT = await cfdiSATService.getWhereEstatusAsync(_uuid);

            var cfdiLocal = await cfdiLocalService.getWhereEstatusAsync(_uuid);

            var cfdiTodos = await cfdiTodosService.getWhereEstatusAsync(_uuid);

            var pago = await comprobantePagoService.getWhereEstatusAsync(_uuid);

            var metadata = await metadataService.getWhereEstatusAsync(_uuid);

            if (cfdiTodos != null)
            {
                if (cfdiTodos.ToUpper() == "SIN_ESTATUS" || cfdiTodos == "")
                {
                    // Same decision table as saveTodos, driven by the cached query: unresolved
                    // follows the result, VIGENTE can only become CANCELADO, and CANCELADO can
                    // only become VIGENTE.
                    if (_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante = "CANCELADO";
                            await comprobanteService.updateEstatusAsync(uuid, comprobante, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pago = "CANCELADO";

                            await comprobantePagoService.updateEstatusAsync(uuid, pago);
                        }

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "CANCELADO";
                            await cfdiTodosService.updateEstatusAsync(uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "CANCELADO";
                            await metadataService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                        }

                        if (estatus != null)
                        {
                            estatus = "CANCELADO";
                            await cfdiSATService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                        }

                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "CANCELADO";
                            await cfdiLocalService.updateEstatusAsync(uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }
                    else
                    {
                        if (comprobante != null)
                        {
                            comprobante = "VIGENTE";
                            await comprobanteService.updateEstatusAsync(uuid, comprobante, cancelable, estatusCancelacion);
                        }

         
                        estatus = "VIGENTE";
                        await cfdiSATService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "VIGENTE";
                            await cfdiTodosService.updateEstatusAsync(uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "VIGENTE";
                            await metadataService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                        }

                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "VIGENTE";
                            await cfdiLocalService.updateEstatusAsync(uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pago = "VIGENTE";
                            await comprobantePagoService.updateEstatusAsync(uuid, pago);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }


                }
                else if (cfdiTodos.ToUpper() == "VIGENTE")
                {
                    if (_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante = "CANCELADO";
                            await comprobanteService.updateEstatusAsync(uuid, comprobante, cancelable, estatusCancelacion);
                        }


                        estatus = "CANCELADO";
                        await cfdiSATService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);

                        if (pago != null)
                        {
                            pago = "CANCELADO";
                            await comprobantePagoService.updateEstatusAsync(uuid, pago);
                        }

                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "CANCELADO";
                            await cfdiTodosService.updateEstatusAsync(uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "CANCELADO";
                            await metadataService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                        }

                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "CANCELADO";
                            await cfdiLocalService.updateEstatusAsync(uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "CANCELADO";

                        _isChangeCancelado = true;
                    }

                }
                else if (cfdiTodos.ToUpper() == "CANCELADO")
                {
                    if (!_consultaMeta.isStatus())
                    {
                        if (comprobante != null)
                        {
                            comprobante = "VIGENTE";
                            await comprobanteService.updateEstatusAsync(uuid, comprobante, cancelable, estatusCancelacion);
                        }

                        estatus = "VIGENTE";
                        await cfdiSATService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);

                        if (cfdiLocal != null)
                        {
                            cfdiLocal = "VIGENTE";
                            await cfdiLocalService.updateEstatusAsync(uuid, cfdiLocal, cancelable, estatusCancelacion);
                        }

                        if (metadata != null)
                        {
                            metadata = "VIGENTE";
                            await metadataService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                        }

                        if (pago != null)
                        {
                            pago = "VIGENTE";
                            await comprobantePagoService.updateEstatusAsync(uuid, pago);
                        }
                        if (cfdiTodos != null)
                        {
                            cfdiTodos = "VIGENTE";
                            await cfdiTodosService.updateEstatusAsync(uuid, cfdiTodos, cancelable, estatusCancelacion);
                        }

                        _changeVigenteCancelado = "VIGENTE";

                        _isChangeVigentes = true;
                    }

                }
                if (pago != null)
                {
                    if (pago != cfdiTodos)
                    {
                        await comprobantePagoService.updateEstatusAsync(_uuid, cfdiTodos);
                    }
                }

                if (comprobante != null)
                {
                    await comprobanteService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiTodos != null)
                {
                    await cfdiTodosService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiLocal != null)
                {
                    await  cfdiLocalService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (cfdiSAT != null)
                {
                    await cfdiSATService.updateEstatusAsync(_uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }

                if (metadata != null)
                {
                    await metadataService.updateEstatusAsync(uuid, estatusRevalidar, cancelable, estatusCancelacion);
                }
            }
        }

        /// <summary>
        /// Returns the vigente flag. After an async save it describes that call only; after a
        /// synchronous save it may still be true from an earlier call.
        /// </summary>
        public bool IsChangeVigente() {
            return _isChangeVigentes;
        }

        /// <summary>
        /// Returns true once any save on this instance has moved the stores to CANCELADO, because
        /// the flag is never cleared.
        /// </summary>
        public bool IsChangeCancelado()
        {
            return _isChangeCancelado;
        }

        /// <summary>
        /// Returns VIGENTE or CANCELADO for the most recent branch that changed the stores on this
        /// instance, or an empty string if none has.
        /// </summary>
        public string getMensaje()
        {
            return _changeVigenteCancelado;
        }

        /// <summary>
        /// Writes a status supplied by the caller straight to every store found, bypassing the
        /// transition table. The flags and getMensaje are left untouched. The cancelable and
        /// estatusCancelacion values come in as arguments rather than from a MetaStatus.
        /// </summary>
        public async System.Threading.Tasks.Task saveTodosAsyncConcurrencia(System.Data.IDbConnection connection, string uuid, string Estatus, string cancelable, string estatusCancelacion, Configuracion configuracion, System.Threading.CancellationToken cancellationToken)
        {            
            // Setting _uuid first makes the reads below, the writes and any later synchronous save
            // all key on this document.
            _uuid = uuid;
            // Uppercasing lets the status match the stores' uppercase values whatever case the
            // caller used.
            string estatus = Estatus.ToUpper();

            comprobanteService = new ComprobanteService(connection, configuracion);

            cfdiSATService = new CFDISATService(connection, configuracion);

            cfdiLocalService = new CFDILocalService(connection, configuracion);

            cfdiTodosService = new CFDITodosService(connection, configuracion);

            metadataService = new MetadataService(connection, configuracion);

            comprobantePagoService = new ComprobantePagosService(connection, configuracion);

            // All stores are read before the first write, so the payment tests below compare
            // against the statuses as they were before this call.
            var comprobante = await comprobanteService.getWhereEstatusAsync(_uuid);

            var cfdiSAT = await cfdiSATService.getWhereEstatusAsync(_uuid);

            var cfdiLocal = await cfdiLocalService.getWhereEstatusAsync(_uuid);

            var cfdiTodos = await cfdiTodosService.getWhereEstatusAsync(_uuid);

            var pago = await comprobantePagoService.getWhereEstatusAsync(_uuid);

            var metadata = await metadataService.getWhereEstatusAsync(_uuid);

            // The test uses the uppercased argument, so "no encontrado" also becomes SIN_ESTATUS.
            if (Estatus.ToUpper() == "NO ENCONTRADO")
            {
                estatus = "SIN_ESTATUS";
            }

            if (cfdiTodos != null)
            {                
                if(estatus != null) 
                {
          
                    if (comprobante != null)
                    {
                        await comprobanteService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                    }

                    // The payment is written only when its stored status differs and the new one
                    // is not SIN_ESTATUS, so an unresolved result never overwrites a payment
                    // status.
                    if (pago != null && pago != estatus)
                    {
                        if(estatus != "SIN_ESTATUS")
                        {
                            await comprobantePagoService.updateEstatusAsync(uuid, estatus);
                        }
             
                    }

                    if (cfdiTodos != null)
                    {
                        await cfdiTodosService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                    }

                    if (cfdiSAT != null)
                    {
                        await cfdiSATService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                    }

                    if (metadata != null)
                        await metadataService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                }

                if (cfdiLocal != null)
                {
                    await cfdiLocalService.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
                }
            }

            if (pago != null && pago != estatus )
            {
                if(pago != cfdiTodos)
                {
                    if(estatus != "SIN_ESTATUS")
                    {
                        await comprobantePagoService.updateEstatusAsync(_uuid, estatus);
                    }

                }
            }                               
        }

    }
}
