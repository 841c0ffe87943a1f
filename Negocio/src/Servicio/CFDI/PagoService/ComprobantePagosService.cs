/*
 * Keeps the stored payment-tracking records for CFDI invoices in step with incoming comprobantes,
 * and serves filtered, paged lists of those records. Invoices of type "I" whose payment method
 * contains "PPD" are saved or refreshed through add/addAsync. These compute the payment status
 * with ComprobantesPagosHelper from the repository's related-document and related-CFDI lookups,
 * then remove any matching "not related" entry. When a payment comprobante or one carrying CFDI
 * relations arrives, the findWhere methods recompute each referenced invoice's record, or log the
 * reference as not related when no record exists. Several query methods leave their result in the
 * shared _comprobastesPagos field, which count then filters, so count reflects the last such query
 * run on the same instance.
 */
using AccesoDatos.src.Contratos.OrigenProdencia;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using CFDI.src;
using CFDI.src.Complementos.Pago_;
using Common.Contratos;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades;
using Common.src.Entidades.Pago;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.PagoService
{
    public class ComprobantePagosService : IComprobantePagosService
    {
        private IComprobantePagosRepository _comprobantePagoRepository;
        /// <summary>
        /// Cache of the last entity set loaded by countAsync, getAllWhereAsync,
        /// getAllWhereSinLimiteAsync or either getAllWhere overload. count reads it instead of
        /// querying, so count depends on which of those ran last on this instance.
        /// </summary>
        private IEnumerable<ComprobantePago> _comprobastesPagos;
        private IDocumentoRelacionadoService _documentoRelacionadoService;
        private IComprobanteService _comprobanteService;
        private readonly IComprobantesNoRelacionadosService _comprobantesNoRelacionadosService;
        /// <summary>
        /// Passed to ComprobantesPagosHelper.calcularTipoComprobantePago on every status
        /// recalculation, and to the default dependencies built in the constructor.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;

        /// <summary>
        /// Every optional dependency left null is replaced by the concrete implementation, built on
        /// the same connection and configuration.
        /// </summary>
        public ComprobantePagosService(
            IDbConnection connection, 
            Common.src.Model.Configuraciones.Configuracion configuracion, 
            IComprobantePagosRepository comprobantePagoRepository = null, 
            IComprobanteService comprobanteService = null, 
            IComprobantesNoRelacionadosService comprobantesNoRelacionadosService = null, 
            IDocumentoRelacionadoService documentoRelacionadoService = null)
        {
            // Only the repository receives the connection after ConexionDbUtils.validarConexion;
            // the other default services receive it as passed.
            _comprobantePagoRepository = comprobantePagoRepository ?? new ComprobantePagosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _documentoRelacionadoService = documentoRelacionadoService ?? new DocumentoRelacionadoService(connection, configuracion);
            _comprobanteService = comprobanteService ?? new Negocio.Servicio.ComprobanteService(connection, configuracion);
            _comprobantesNoRelacionadosService = comprobantesNoRelacionadosService ?? new ComprobantesNoRelacionadosService(connection, configuracion);
            // Starts as an empty list, so count returns 0 until a query method has filled the
            // cache.
            _comprobastesPagos = new List<ComprobantePago>();
            _configuracion = configuracion;
        }

        //Para poder guardar en la base de datos
        public int add(ComprobantePago value)
        {
            // No branch assigns id, so the method returns 0 whether or not a row was written.
            int id = 0;

            // Only income invoices ("I") whose MetodoPago contains "PPD" in any letter case are
            // handled; anything else is ignored and nothing is stored. MetodoPago must be non-null
            // once TipoComprobante is "I", because ToUpper is called on it.
            if (value.TipoComprobante == "I" && value.MetodoPago.ToUpper().Contains("PPD"))
            {
                // The trimmed UUID is the key for every lookup, delete and removal below, so stray
                // spaces in the incoming value do not create a second record.
                var uuid = value.UUID.Trim();
                double totalEgreso = 0;
                string tipoComprobantePago = "";
                List<ComprobanteCFDIRelacionadoResult> cfdiRelacioandos = new List<ComprobanteCFDIRelacionadoResult>();
                // Whether a record already exists for this UUID decides between inserting the
                // incoming value and refreshing the stored entity.
                var comprobantePago = _comprobantePagoRepository.findOne(uuid);
                totalEgreso = value.Total;
                if (comprobantePago == null)
                {
                    var documentosRelacionados = _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobante(uuid);
                    cfdiRelacioandos = _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobante(uuid).ToList();
                    // The status is derived from the invoice total together with the
                    // related-document and related-CFDI rows the repository finds for this UUID.
                    tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos,_configuracion);
                    value.TipoComprobantePago = tipoComprobantePago;
                    // Once the invoice is tracked as a payment record, any entry logging it as not
                    // related is removed.
                    _comprobantesNoRelacionadosService.delete(uuid);
                    //Procedencia
                    if (value.ProcedenciaListado == "1")
                    {
                        // New records from listing "1" get origin "3" and from listing "2" get
                        // origin "4". Any other listing value keeps whatever OrigenProcedencia the
                        // incoming value already carries.
                        value.OrigenProcedencia = "3";
                    }
                    else if (value.ProcedenciaListado == "2")
                    {
                        value.OrigenProcedencia = "4";
                    }
                    // The incoming value itself is stored, carrying the computed status and
                    // origin.
                    _comprobantePagoRepository.add(value);
                }
                else
                {
                    // In this branch the stored entity is kept. Only its TipoComprobantePago and
                    // possibly OrigenProcedencia change, so other fields of the incoming value are
                    // not applied.
                    var documentosRelacionados = _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobante(uuid);
                    cfdiRelacioandos = _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobante(uuid).ToList();
                    tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos, _configuracion);
                    comprobantePago.TipoComprobantePago = tipoComprobantePago;
                    _comprobantesNoRelacionadosService.delete(uuid);
                    //Procedencia
                    if (value.ProcedenciaListado == "1")
                    {
                        // A record seen from the other listing is marked "1". For example, stored
                        // origin "4" arriving from listing "1" becomes "1", while stored "3" from
                        // listing "1" stays "3". delete(uuid, procedenciaListado) relies on "1"
                        // meaning both listings.
                        if (comprobantePago.OrigenProcedencia != "3")
                        {
                            comprobantePago.OrigenProcedencia = "1";
                        }
                    }
                    else if (value.ProcedenciaListado == "2")
                    {
                        if (comprobantePago.OrigenProcedencia != "4")
                        {
                            comprobantePago.OrigenProcedencia = "1";
                        }
                    }
                    // The refreshed entity replaces the stored row: delete by UUID first, then add
                    // it back.
                    _comprobantePagoRepository.delete(uuid);
                    _comprobantePagoRepository.add(comprobantePago);
                }
            }

            // Always 0; see the id declaration.
            return id;
        }


        //Para poder guardar en la base de datos
        public async Task<int> addAsync(ComprobantePago value)
        {
            int id = 0;

            // Same gate, lookups and origin rules as add, with each repository and service call
            // awaited in sequence.
            if (value.TipoComprobante == "I" && value.MetodoPago.ToUpper().Contains("PPD"))
            {
                var uuid = value.UUID.Trim();
                double totalEgreso = 0;
                string tipoComprobantePago = "";
                // The awaited lookup decides insert versus refresh exactly as findOne does in add.
                var comprobantePago = await _comprobantePagoRepository.findOneAsync(uuid);
                totalEgreso = value.Total;
                if (comprobantePago == null)
                {
                    var documentosRelacionados =await _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobanteAsync(uuid);
                    var cfdiRelacioandos =await _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobanteAsync(uuid);
                    tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos, _configuracion);
                    value.TipoComprobantePago = tipoComprobantePago;
                    await _comprobantesNoRelacionadosService.deleteAsync(uuid);
                    //Procedencia
                    if (value.ProcedenciaListado == "1")
                    {
                        value.OrigenProcedencia = "3";
                    }
                    else if (value.ProcedenciaListado == "2")
                    {
                        value.OrigenProcedencia = "4";
                    }
                    // The new record is stored only after the not-related entry has been removed.
                    await _comprobantePagoRepository.addAsync(value);
                }
                else
                {
                    var documentosRelacionados =await _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobanteAsync(uuid);
                    var cfdiRelacioandos =await _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobanteAsync(uuid);
                    tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos, _configuracion);
                    comprobantePago.TipoComprobantePago = tipoComprobantePago;
                    await _comprobantesNoRelacionadosService.deleteAsync(uuid);
                    //Procedencia
                    if (value.ProcedenciaListado == "1")
                    {
                        if (comprobantePago.OrigenProcedencia != "3")
                        {
                            comprobantePago.OrigenProcedencia = "1";
                        }
                    }
                    else if (value.ProcedenciaListado == "2")
                    {
                        if (comprobantePago.OrigenProcedencia != "4")
                        {
                            comprobantePago.OrigenProcedencia = "1";
                        }
                    }
                   // Replacement follows the same order as add: delete by UUID, then add the
                   // updated stored entity.
                   await _comprobantePagoRepository.deleteAsync(uuid);
                    await _comprobantePagoRepository.addAsync(comprobantePago);
                }
            }

            return id;
        }

        /// <summary>
        /// Processes a payment comprobante. Each distinct invoice UUID named in its payment
        /// complement is either recalculated, when a payment record exists, or logged as not
        /// related with TipoDocumento "1".
        /// </summary>
        public void findWhereDocumentoRelacionado(global::CFDI.src.Comprobante comprobanteMeta)
        {
            var uuidTrim = "";
            // A comprobante without a payment complement leaves every record untouched.
            if (comprobanteMeta.getPagos() != null)
            {
                // Yields each IDDocumento once, even when several payments reference the same
                // invoice.
                var uuidsGroupBy = gruopByUUID(comprobanteMeta.getPagos().getPagos());
                if (uuidsGroupBy != null)
                {
                    foreach (var uuid in uuidsGroupBy)
                    {
                        uuidTrim = uuid.Trim();
                        string tipoComprobantePago = "";
                        double totalEgreso = 0;
                        // The invoice is read for its Total, which is only used when a payment
                        // record exists.
                        var comprobante = _comprobanteService.get(uuidTrim);
                        var comprobantePago = _comprobantePagoRepository.findOne(uuidTrim);
                        if (comprobantePago != null)
                        {
                            // totalEgreso starts at 0 for each UUID, so this sets it to the
                            // invoice's Total, not a running sum across UUIDs.
                            totalEgreso += comprobante.Total;
                            var documentosRelacionados = _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobante(uuidTrim);
                            var cfdiRelacioandos = _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobante(uuidTrim);
                            tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos,_configuracion);
                            comprobantePago.TipoComprobantePago = tipoComprobantePago;
                            // Here the payment row is deleted before the not-related entry is
                            // cleared, and the refreshed entity is added last.
                            _comprobantePagoRepository.delete(uuidTrim);
                            _comprobantesNoRelacionadosService.delete(uuidTrim);
                            _comprobantePagoRepository.add(comprobantePago);
                        }
                        else
                        {
                            string movimiento = "";
                            string rfcReceptor = "";
                            string rfcEmisor = "";
                            movimiento = comprobanteMeta.Movimiento;
                            // Null-conditional access leaves these RFCs null when the emitter or
                            // receiver data is missing, and they are passed on as null.
                            rfcEmisor = comprobanteMeta?.getEmisor()?.getRFC()?.getRFC();
                            rfcReceptor = comprobanteMeta?.getReceptor()?.getRFC()?.getRFC();

                            var rfcEmpresa = MovimientoUtil.getRFCEmpresa(movimiento, rfcEmisor, rfcReceptor);
                            var uuidRelacion = uuidTrim;
                            // TipoDocumento "1" marks references that came from a payment's
                            // related documents. The CFDI-relation methods below use "2".
                            ComprobantesNoRelacionado comprobantesNoRelacionado = new ComprobantesNoRelacionado()
                            {
                                RFCEmpresa = rfcEmpresa,
                                UUID = uuidRelacion,
                                TipoDocumento = "1"
                            };
                            _comprobantesNoRelacionadosService.add(comprobantesNoRelacionado);
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Awaited counterpart of findWhereDocumentoRelacionado, with the same grouping,
        /// recalculation and not-related logging.
        /// </summary>
        public async Task findWhereDocumentoRelacionadoAsync(global::CFDI.src.Comprobante comprobanteMeta)
        {
            var uuidTrim = "";
            if (comprobanteMeta.getPagos() != null)
            {
                // Distinct document IDs come from gruopByUUID, the same helper the synchronous
                // version uses.
                var uuidsGroupBy = gruopByUUID(comprobanteMeta.getPagos().getPagos());
                if (uuidsGroupBy != null)
                {
                    foreach (var uuid in uuidsGroupBy)
                    {
                        uuidTrim = uuid.Trim();
                        string tipoComprobantePago = "";
                        double totalEgreso = 0;
                        // The invoice is fetched before checking for a payment record, just as in
                        // the synchronous version.
                        var comprobante =await _comprobanteService.getAsync(uuidTrim);
                        var comprobantePago = await _comprobantePagoRepository.findOneAsync(uuidTrim);
                        if (comprobantePago != null)
                        {
                            totalEgreso += comprobante.Total;
                            var documentosRelacionados =await _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobanteAsync(uuidTrim);
                            var cfdiRelacioandos =await _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobanteAsync(uuidTrim);
                            tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos,_configuracion);
                            comprobantePago.TipoComprobantePago = tipoComprobantePago;
                         // Same order as the synchronous version: delete the payment row, clear
                         // the not-related entry, then add the refreshed entity.
                         await   _comprobantePagoRepository.deleteAsync(uuidTrim);
                            await _comprobantesNoRelacionadosService.deleteAsync(uuidTrim);
                            await _comprobantePagoRepository.addAsync(comprobantePago);
                        }
                        else
                        {
                            string movimiento = "";
                            string rfcReceptor = "";
                            string rfcEmisor = "";
                            movimiento = comprobanteMeta.Movimiento;
                            rfcEmisor = comprobanteMeta?.getEmisor()?.getRFC()?.getRFC();
                            rfcReceptor = comprobanteMeta?.getReceptor()?.getRFC()?.getRFC();

                            var rfcEmpresa = MovimientoUtil.getRFCEmpresa(movimiento, rfcEmisor, rfcReceptor);
                            var uuidRelacion = uuidTrim;
                            ComprobantesNoRelacionado comprobantesNoRelacionado = new ComprobantesNoRelacionado()
                            {
                                RFCEmpresa = rfcEmpresa,
                                UUID = uuidRelacion,
                                TipoDocumento = "1"
                            };
                          // A referenced invoice with no payment record is stored as not related
                          // with TipoDocumento "1".
                          await  _comprobantesNoRelacionadosService.addAsync(comprobantesNoRelacionado);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Handles the CFDI relations of a comprobante. Each related UUID that has a payment record
        /// is recalculated; otherwise it is logged as not related with TipoDocumento "2".
        /// </summary>
        public void findWhereCFDIRelacionado(global::CFDI.src.Comprobante comprobanteMeta)
        {
            // Without a relations node, or without a related-CFDI list inside it, nothing is done.
            if (comprobanteMeta?.getRelacionados()?.getCFDIRelacionado() != null)
            {
                foreach (var cfdiRelacionado in comprobanteMeta?.getRelacionados()?.getCFDIRelacionado())
                {
                    string uuid = "";
                    string tipoComprobantePago = "";
                    double totalEgreso = 0;
                    // The related UUID is upper-cased and trimmed before lookup. Any null link in
                    // the chain leaves uuid null.
                    uuid = cfdiRelacionado?.getUUIDRelacionado()?.getUUIDMayusculas()?.Trim();
                    var comprobante = _comprobanteService.get(uuid);
                    var comprobantePago = _comprobantePagoRepository.findOne(uuid);
                    if (comprobantePago != null)
                    {
                        totalEgreso = comprobante.Total;
                        var documentosRelacionados = _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobante(uuid);
                        var cfdiRelacioandos = _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobante(uuid);
                        // Recalculation runs only when both related lookups return a collection.
                        // If either is null, the existing record is left unchanged and no
                        // not-related entry is cleared.
                        if (documentosRelacionados != null && cfdiRelacioandos != null)
                        {
                            tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos,_configuracion);
                            comprobantePago.TipoComprobantePago = tipoComprobantePago;
                            _comprobantePagoRepository.delete(uuid);
                            _comprobantesNoRelacionadosService.delete(uuid);
                            _comprobantePagoRepository.add(comprobantePago);
                        }
                    }
                    else
                    {
                        string movimiento = "";
                        string rfcReceptor = "";
                        string rfcEmisor = "";
                        movimiento = comprobanteMeta.Movimiento;
                        rfcEmisor = comprobanteMeta?.getEmisor()?.getRFC()?.getRFC();
                        rfcReceptor = comprobanteMeta?.getReceptor()?.getRFC()?.getRFC();

                        var rfcEmpresa = MovimientoUtil.getRFCEmpresa(movimiento, rfcEmisor, rfcReceptor);
                        var uuidRelacion = uuid;
                        // TipoDocumento "2" marks references that came from CFDI relations, as
                        // opposed to payment documents.
                        ComprobantesNoRelacionado comprobantesNoRelacionado = new ComprobantesNoRelacionado()
                        {
                            RFCEmpresa = rfcEmpresa,
                            UUID = uuidRelacion,
                            TipoDocumento = "2"
                        };
                        _comprobantesNoRelacionadosService.add(comprobantesNoRelacionado);
                    }
                }
            }
        }

        /// <summary>
        /// Walks every relations group from getListaCFDIRelacionados and every related CFDI inside
        /// each group. Unlike the synchronous version there are no null guards, and the UUID from
        /// getValor is used without trimming or upper-casing.
        /// </summary>
        public async Task findWhereCFDIRelacionadoAsync(global::CFDI.src.Comprobante comprobanteMeta)
        {
            var cfdisRelacionados = comprobanteMeta.getListaCFDIRelacionados();
            foreach (var item in cfdisRelacionados)
            {
                string uuid = "";
                string tipoComprobantePago = "";
                var lista = item.getCFDIRelacionado();
                foreach (var item1 in lista)
                {
                    // Lookups use this raw value, so its letter case and spacing must match how
                    // records are stored.
                    uuid = item1.getUUIDRelacionado().getValor();
                    double totalEgreso = 0;
                    var comprobante = await _comprobanteService.getAsync(uuid);
                    var comprobantePago = await _comprobantePagoRepository.findOneAsync(uuid);
                    if (comprobantePago != null)
                    {
                        totalEgreso = comprobante.Total;
                        var documentosRelacionados =await _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobanteAsync(uuid);
                        var cfdiRelacioandos =await _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobanteAsync(uuid);
                
                            // Recalculation runs whatever the related lookups return; there is no
                            // null check on them here.
                            tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(totalEgreso, documentosRelacionados, cfdiRelacioandos,_configuracion);
                            comprobantePago.TipoComprobantePago = tipoComprobantePago;
                            await _comprobantePagoRepository.deleteAsync(uuid);
                            await _comprobantesNoRelacionadosService.deleteAsync(uuid);
                            await _comprobantePagoRepository.addAsync(comprobantePago);
                        
                    }
                    else
                    {
                        string movimiento = "";
                        string rfcReceptor = "";
                        string rfcEmisor = "";
                        movimiento = comprobanteMeta.Movimiento;
                        rfcEmisor = comprobanteMeta?.getEmisor()?.getRFC()?.getRFC();
                        rfcReceptor = comprobanteMeta?.getReceptor()?.getRFC()?.getRFC();

                        var rfcEmpresa = MovimientoUtil.getRFCEmpresa(movimiento, rfcEmisor, rfcReceptor);
                        var uuidRelacion = uuid;
                        ComprobantesNoRelacionado comprobantesNoRelacionado = new ComprobantesNoRelacionado()
                        {
                            RFCEmpresa = rfcEmpresa,
                            UUID = uuidRelacion,
                            TipoDocumento = "2"
                        };
                       await _comprobantesNoRelacionadosService.addAsync(comprobantesNoRelacionado);
                    }
                }
            }
        }

        /// <summary>
        /// Pass-through to the repository for the related-document rows of one UUID.
        /// </summary>
        public async Task<IEnumerable<ComprobanteDocumentoRelacionadoResult>> FindUUIDDocumentoRelacionadoComprobanteAsync(string uuid)
        {
            IEnumerable<ComprobanteDocumentoRelacionadoResult> documentosRelacionados =await _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobanteAsync(uuid);
            return documentosRelacionados;
        }

        public IEnumerable<ComprobanteDocumentoRelacionadoResult> FindUUIDDocumentoRelacionadoComprobante(string uuid)
        {
            IEnumerable<ComprobanteDocumentoRelacionadoResult> documentosRelacionados = _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobante(uuid);
            return documentosRelacionados;
        }

        /// <summary>
        /// Without a UUID argument, returns whatever the repository's parameterless lookup yields.
        /// </summary>
        public IEnumerable<ComprobanteDocumentoRelacionadoResult> FindUUIDDocumentoRelacionadoComprobante()
        {
            IEnumerable<ComprobanteDocumentoRelacionadoResult> documentosRelacionados = _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobante();
            return documentosRelacionados;
        }
        /// <summary>
        /// Pass-through to the repository for the related-CFDI rows of one UUID.
        /// </summary>
        public async Task<IEnumerable<ComprobanteCFDIRelacionadoResult>> FindUUIDCFDIRelacionadoComprobanteAsync(string uuid)
        {
            IEnumerable<ComprobanteCFDIRelacionadoResult> cfdiRelacioandos =await _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobanteAsync(uuid);
            return cfdiRelacioandos;
        }
        public IEnumerable<ComprobanteCFDIRelacionadoResult> FindUUIDCFDIRelacionadoComprobante(string uuid)
        {
           
            IEnumerable<ComprobanteCFDIRelacionadoResult> cfdiRelacioandos =_comprobantePagoRepository.findUUIDCFDIRelacionadoComprobante(uuid);
            return cfdiRelacioandos;
        }
        /// <summary>
        /// Parameterless variant that returns the repository's unfiltered related-CFDI lookup.
        /// </summary>
        public IEnumerable<ComprobanteCFDIRelacionadoResult> FindUUIDCFDIRelacionadoComprobante()
        {
            IEnumerable<ComprobanteCFDIRelacionadoResult> cfdiRelacioandos = _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobante();
            return cfdiRelacioandos;
        }

        /// <summary>
        /// Counts matches within the cached _comprobastesPagos instead of querying the database, so
        /// a query method must run first on this instance.
        /// </summary>
        public int count(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<ComprobantePago> comprobantesPagos = new List<ComprobantePago>();

            int count = 0;
            // The cache, not a fresh query, is the data source for this count.
            comprobantesPagos = _comprobastesPagos;
            if (comprobantesPagos != null)
            {
                // A non-empty BusquedaAvanzada term replaces all field filters with a single OR
                // search across many fields.
                if (!string.IsNullOrEmpty(ParametrosBusquedaSQL.BusquedaAvanzada) && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
                {
                    comprobantesPagos = comprobantesPagos = findLinqBusquedaAvanzada(comprobantesPagos, ParametrosBusquedaSQL);
                }
                else
                {
                    // A null parameter turns its clause into Contains(""), which is true for any
                    // non-null field, so null means no filter on that field. In the RFC clauses
                    // the conditional operator binds looser than ||, so a given term matches
                    // either the RFC or the business name. For example, RFCEmisorRazonSocial "ABC"
                    // matches RFCEmisor "ABC123" or RazonSocialEmisor "ABC SA".
                    comprobantesPagos = comprobantesPagos.Where
                        (
                            x => (ParametrosBusquedaSQL.UUID==null? x.UUID.Contains("") : x.UUID.Trim().ToLower().Contains(ParametrosBusquedaSQL.UUID.Trim().ToLower()))
                            && (ParametrosBusquedaSQL.Folio==null? x.Folio.Contains("") : x.Folio.Trim().ToLower().Contains(ParametrosBusquedaSQL.Folio.Trim().ToLower()))
                            && (ParametrosBusquedaSQL.TipoComprobantePago==null? x.TipoComprobantePago.Contains("") :  x.TipoComprobantePago.Contains(ParametrosBusquedaSQL.TipoComprobantePago))
                            && (  ParametrosBusquedaSQL.RFCEmisorRazonSocial==null ?  x.RFCEmisor.Contains(""): x.RFCEmisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial) || (ParametrosBusquedaSQL.RFCEmisorRazonSocial==null ? x.RazonSocialEmisor.Contains(""): x.RazonSocialEmisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial)))
                            && (   ParametrosBusquedaSQL.RFCReceptorRazonSocial==null ? x.RFCReceptor.Contains("") : x.RFCReceptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial) || (ParametrosBusquedaSQL.RFCReceptorRazonSocial==null ? x.RazonSocialReceptor.Contains("") :x.RazonSocialReceptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial)))
                        );

                    // Compares only the date part of Fecha, with both bounds inclusive.
                    if (ParametrosBusquedaSQL.isFecha)
                    {
                        comprobantesPagos = comprobantesPagos.Where
                        (
                            x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde
                            && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta
                        );
                    }
                }

              
                // Materializes the deferred filters once before counting.
                comprobantesPagos = comprobantesPagos.ToArray();
                count = comprobantesPagos.Count();
            }
            return count;
        }

        /// <summary>
        /// Reloads the cache from the repository without a limit, then applies an optional
        /// payment-date filter before counting. This refreshes _comprobastesPagos for a later count
        /// call.
        /// </summary>
        public async Task<int> countAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<ComprobantePago> comprobantesPagos = new List<ComprobantePago>();
            int count = 0;
            // Arguments 0, 0 and "" go in the limit, offset and order slots used by the other
            // repository calls.
            _comprobastesPagos = await _comprobantePagoRepository.findWHereFullSinLimiteAsync(ParametrosBusquedaSQL, 0, 0,"");
            if (ParametrosBusquedaSQL.isFechaPago)
            {
                // All related-document rows are loaded and filtered in memory by payment date.
                var comprobantesPagosRelacionados = _documentoRelacionadoService.getAll();
                // The window runs from FechaPagoDesde at 00:00:00 to FechaPagoHasta at 23:59:59.
                var pagosRelacionados = comprobantesPagosRelacionados.Where(x => x.FechaPago >= ParametrosBusquedaSQL.FechaPagoDesde.Date.AddHours(00).AddMinutes(00).AddSeconds(00)
                && x.FechaPago <= ParametrosBusquedaSQL.FechaPagoHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59)
);

                // A payment record is kept when any related document in the window has the same
                // IdDocumento, compared after ToUpper on both sides.
                var listaCFDI = _comprobastesPagos.Where
                            (comp => pagosRelacionados.Any(doc => doc.IdDocumento.ToUpper() == comp.UUID.ToUpper()));
                _comprobastesPagos = listaCFDI;
            }
            // The count is taken after mapping, so it equals the number of entities that passed
            // the filters.
            IEnumerable<ComprobantePagosModel> listaComprobante = _comprobastesPagos.MapingIEnumerableEntitiesToModel();
            count = listaComprobante.Count();

            return count;
        }

        /// <summary>
        /// Deletes only the payment row. Not-related entries and comprobantes are left alone.
        /// </summary>
        public bool delete(string uuid)
        {
            return _comprobantePagoRepository.delete(uuid);
        }

        /// <summary>
        /// Clears not-related entries, then comprobantes, then payment records. Each call
        /// overwrites result, so the returned flag is the payment repository's.
        /// </summary>
        public bool deleteAll()
        {
            bool result = false;

            result = _comprobantesNoRelacionadosService.deleteAll();
            result = _comprobanteService.deleteAll();
            result = _comprobantePagoRepository.deleteAll();

            return result;
        }

        

        /// <summary>
        /// Looks the record up by UUID and maps it to the model. The mapper receives null when no
        /// row exists.
        /// </summary>
        public ComprobantePagosModel get(string id)
        {
            var value = _comprobantePagoRepository.findOne(id);

            return value.MapingEntitiesToModel();
        }

        /// <summary>
        /// Pass-through returning the status string the repository holds for the UUID.
        /// </summary>
        public string getWhereEstatus(string uuid)
        {
            return _comprobantePagoRepository.findWhereEstatus(uuid);
        }

        public IEnumerable<ComprobantePagosModel> getAll()
        {
            var comprobantePagos = _comprobantePagoRepository.findAll();
            return comprobantePagos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Pass-through that updates the status of one UUID.
        /// </summary>
        public async Task<bool> updateEstatusAsync(string uuid,string estatus)
        {
            return await _comprobantePagoRepository.updateEstatusAsync(uuid, estatus);
        }


        public bool updateEstatus(string uuid, string estatus)
        {
            return _comprobantePagoRepository.updateEstatus(uuid, estatus);
        }

        public async Task<IEnumerable<ComprobantePagosModel>> getAllAsync()
        {
            var comprobantePagos =await _comprobantePagoRepository.findAllAsync();
            return comprobantePagos.MapingIEnumerableEntitiesToModel();
        }

        public async Task<string> getWhereEstatusAsync(string uuid)
        {
            return await _comprobantePagoRepository.findWhereEstatusAsync(uuid);
        }

        /// <summary>
        /// Returns one page of payment records and stores that page in the cache. desde is the
        /// number of rows to skip and hasta the page size.
        /// </summary>
        public async Task<IEnumerable<ComprobantePagosModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            var parametrosBusqueda = ParametrosBusquedaSQL;

            IEnumerable<ComprobantePago> comprobantesPagos = new List<ComprobantePago>();

            if (parametrosBusqueda.isFechaPago)
            {
                DateTime startDate = parametrosBusqueda.FechaPagoDesde.Date;
                // endDate is the last tick of FechaPagoHasta's day, so payments at any time on
                // that day are included.
                DateTime endDate = parametrosBusqueda.FechaPagoHasta.Date.AddDays(1).AddTicks(-1);
                //Obtenemos todos los pagos relacionados
                var comprobantesPagosTodos = await _comprobantePagoRepository.findWHereFullAsync(ParametrosBusquedaSQL, 1000000000, 0, orderBy);
                // Related-document rows are loaded in full and filtered in memory to the payment
                // window.
                var comprobantesPagosRelacionados = _documentoRelacionadoService.getAll();
                var pagosRelacionados = comprobantesPagosRelacionados.Where(x => x.FechaPago >= startDate && x.FechaPago <= endDate).ToList();

                // Keeps records whose UUID equals some in-window IdDocumento, ignoring case, then
                // pages in memory. For example, desde 20 and hasta 10 return the 21st to 30th
                // matches.
                _comprobastesPagos = comprobantesPagosTodos.Where
                (
                     comp => pagosRelacionados.Any(doc => string.Equals(doc.IdDocumento, comp.UUID, StringComparison.OrdinalIgnoreCase))
                ).Skip(desde).Take(hasta).ToArray();
               
            }
            else
            {
                // Without the payment-date filter, paging is done by the repository, which takes
                // hasta before desde.
                _comprobastesPagos = await _comprobantePagoRepository.findWHereFullAsync(ParametrosBusquedaSQL, hasta, desde, orderBy);
            }

            return _comprobastesPagos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Like the repository branch of getAllWhereAsync, but uses the repository's no-limit
        /// query. The result also replaces the cache.
        /// </summary>
        public async Task<IEnumerable<ComprobantePagosModel>> getAllWhereSinLimiteAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            IEnumerable<ComprobantePago> comprobantesPagos = new List<ComprobantePago>();
            
                _comprobastesPagos = await _comprobantePagoRepository.findWHereFullSinLimiteAsync(ParametrosBusquedaSQL, hasta, desde, orderBy);

            return _comprobastesPagos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Loads every record through findAll and filters and pages in memory. The full unfiltered
        /// set is left in the cache.
        /// </summary>
        public IEnumerable<ComprobantePagosModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            IEnumerable<ComprobantePago> comprobantesPagos = new List<ComprobantePago>();

            // The cache receives the full findAll set before any filtering, so a later count
            // filters that set again.
            _comprobastesPagos = _comprobantePagoRepository.findAll();
            if (_comprobastesPagos != null)
            {
                comprobantesPagos = _comprobastesPagos;
                if (!string.IsNullOrEmpty(ParametrosBusquedaSQL.BusquedaAvanzada) && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
                {
                    comprobantesPagos = comprobantesPagos = findLinqBusquedaAvanzada(comprobantesPagos, ParametrosBusquedaSQL);
                }
                else
                {
                    comprobantesPagos = comprobantesPagos.Where
                        (
                            x => (ParametrosBusquedaSQL.UUID == null ? x.UUID.Contains("") : x.UUID.Trim().ToLower().Contains(ParametrosBusquedaSQL.UUID.Trim().ToLower()))
                            && (ParametrosBusquedaSQL.Folio == null ? x.Folio.Contains("") : x.Folio.Trim().ToLower().Contains(ParametrosBusquedaSQL.Folio.Trim().ToLower()))
                            && (ParametrosBusquedaSQL.TipoComprobantePago == null ? x.TipoComprobantePago.Contains("") : x.TipoComprobantePago.Contains(ParametrosBusquedaSQL.TipoComprobantePago))
                            && (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RFCEmisor.Contains("") : x.RFCEmisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial) || (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial)))
                            && (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RFCReceptor.Contains("") : x.RFCReceptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial) || (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial)))
                        );

                    if (ParametrosBusquedaSQL.isFecha)
                    {
                        comprobantesPagos = comprobantesPagos.Where
                        (
                            x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde
                            && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta
                        );
                    }
                }

                // Skip(desde) then Take(hasta) makes hasta a page size. For example, desde 0 and
                // hasta 100 returns the first 100 matches.
                comprobantesPagos = comprobantesPagos.Skip(desde).Take(hasta).ToArray();
            }

            return comprobantesPagos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Unpaged query: 1000000000 and 0 fill the limit and offset slots, so all matches come
        /// back in "ASC" order.
        /// </summary>
        public async Task<IEnumerable<ComprobantePagosModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<ComprobantePago> comprobantesPagos = new List<ComprobantePago>();
            _comprobastesPagos = await _comprobantePagoRepository.findWHereFullAsync(ParametrosBusquedaSQL, 1000000000, 0, "ASC");
           

            return _comprobastesPagos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Unpaged in-memory search. It adds the panel-listing branch and separate RFC and
        /// business-name parameters to the filters used by the paged overload.
        /// </summary>
        public IEnumerable<ComprobantePagosModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<ComprobantePago> comprobantesPagos = new List<ComprobantePago>();

            _comprobastesPagos = _comprobantePagoRepository.findAll();
            if (_comprobastesPagos != null)
            {
                comprobantesPagos = _comprobastesPagos;
                if (!string.IsNullOrEmpty(ParametrosBusquedaSQL.BusquedaAvanzada) && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
                {
                    comprobantesPagos = comprobantesPagos = findLinqBusquedaAvanzada(comprobantesPagos, ParametrosBusquedaSQL);
                }
                else if (ParametrosBusquedaSQL.isBusquedaAvanzadaPanelListado)
                {
                    // The panel-listing search discards the findAll set and blocks on the
                    // repository's async query with limit and offset 0.
                    comprobantesPagos = _comprobantePagoRepository.findWHereFullAsync(ParametrosBusquedaSQL, 0, 0, null).Result;
                }
                else
                {
                    // Adds a Movimiento filter. The emitter clause is (RFC_Emisor matches or
                    // RFCEmisorRazonSocial matches the business name), and the receiver clause
                    // follows the same pattern, so a null parameter on both sides of a clause
                    // matches any non-null record.
                    comprobantesPagos = comprobantesPagos.Where
                        (
                            x => (ParametrosBusquedaSQL.UUID == null? x.UUID.Contains(""): x.UUID.Trim().ToLower().Contains(ParametrosBusquedaSQL.UUID.Trim().ToLower()))
                            && (ParametrosBusquedaSQL.Folio == null ? x.Folio.Contains("") : x.Folio.Trim().ToLower().Contains(ParametrosBusquedaSQL.Folio.Trim().ToLower()))
                            && (ParametrosBusquedaSQL.Movimiento == null ? x.Movimiento.Contains("") : x.Movimiento.Contains(ParametrosBusquedaSQL.Movimiento))
                             && (ParametrosBusquedaSQL.TipoComprobantePago == null ? x.TipoComprobantePago.Contains("") : x.TipoComprobantePago.Contains(ParametrosBusquedaSQL.TipoComprobantePago))
                            && ((ParametrosBusquedaSQL.RFC_Emisor == null ? x.RFCEmisor.Contains("") : x.RFCEmisor.Contains(ParametrosBusquedaSQL.RFC_Emisor))
                            || (ParametrosBusquedaSQL.RFCEmisorRazonSocial == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.Contains(ParametrosBusquedaSQL.RFCEmisorRazonSocial))) && ((ParametrosBusquedaSQL.RFC_Receptor == null ? x.RFCReceptor.Contains("") : x.RFCReceptor.Contains(ParametrosBusquedaSQL.RFC_Receptor)) || (ParametrosBusquedaSQL.RFCReceptorRazonSocial == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.Contains(ParametrosBusquedaSQL.RFCReceptorRazonSocial)))
                        );

                    if (ParametrosBusquedaSQL.isFecha)
                    {
                        comprobantesPagos = comprobantesPagos.Where
                        (
                            x => x.Fecha.Date >= ParametrosBusquedaSQL.FechaDesde
                            && x.Fecha.Date <= ParametrosBusquedaSQL.FechaHasta
                        );
                    }
                }
            }

            return comprobantesPagos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Delegates filtering and ordering to the repository's synchronous full query, then maps
        /// the result. The cache is not touched.
        /// </summary>
        public IEnumerable<ComprobantePagosModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            IEnumerable<ComprobantePagosModel> comprobantesPagos = null;

            var comp = _comprobantePagoRepository.findWHereFull(ParametrosBusquedaSQL, orderBy);
            comprobantesPagos = comp.MapingIEnumerableEntitiesToModel();
            return comprobantesPagos;
        }

        public bool update(ComprobantePagosModel value)
        {
            //Compruebo si value es null para evitar el error de NullReferenceException
            if (value == null)
                throw new ArgumentNullException("value");

            // The model is mapped back to an entity and the repository decides which row to
            // update.
            var entidad = value.MapingModelToEntities();
            return _comprobantePagoRepository.update(entidad);
        }

        /// <summary>
        /// Removes a record from one listing. A record with origin "1", seen from both listings as
        /// set in add, keeps the other listing's origin; any other origin deletes the row. Listing
        /// values other than "1" and "2" change nothing.
        /// </summary>
        public bool delete(string uuid, string procedenciaListado)
        {
            var result = false;
            var comprobante = get(uuid);
            if (comprobante != null)
            {
                if (procedenciaListado == "1")
                {
                    // For example, origin "1" removed from listing "1" becomes "4", the origin add
                    // gives listing-"2" records, and the row is updated rather than deleted.
                    if (comprobante.OrigenProcedencia == "1")
                    {
                        comprobante.OrigenProcedencia = "4";
                        update(comprobante);
                    }
                    else
                    {
                        delete(uuid);
                    }
                }
                else if (procedenciaListado == "2")
                {
                    if (comprobante.OrigenProcedencia == "1")
                    {
                        comprobante.OrigenProcedencia = "3";
                        update(comprobante);
                    }
                    else
                    {
                        delete(uuid);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The passed collection is only checked for null. The returned list is always re-read from
        /// the repository by UUID, or null when the collection is null.
        /// </summary>
        public List<ComprobanteCFDIRelacionadoResult> getListWhereUUIDCFDIRelacionado(IEnumerable<ComprobanteCFDIRelacionadoResult> comprobanteCFDIRelacionadoResult, string uuid)
        {
            List<ComprobanteCFDIRelacionadoResult> comprobanteCFDIRelacionado = null;

            if (comprobanteCFDIRelacionadoResult != null)
            {
                // ToList copies the repository result into a new list.
                comprobanteCFDIRelacionado = _comprobantePagoRepository.findUUIDCFDIRelacionadoComprobante(uuid).ToList();
            }

            return comprobanteCFDIRelacionado;
        }

        /// <summary>
        /// The passed collection is not read; the repository result for the UUID is always returned
        /// as a new list.
        /// </summary>
        public List<ComprobanteDocumentoRelacionadoResult> getListWhereUUIDDocumentoRelacionado(IEnumerable<ComprobanteDocumentoRelacionadoResult> comprobanteDocumentoRelacionadoResuct, string uuid)
        {
            List<ComprobanteDocumentoRelacionadoResult> comprobanteCFDIRelacionado = null;

            comprobanteCFDIRelacionado = _comprobantePagoRepository.findUUIDDocumentoRelacionadoComprobante(uuid).ToList();


            return comprobanteCFDIRelacionado;
        }

        /// <summary>
        /// One search term matched against thirteen fields, trimmed and lower-cased on both sides;
        /// a match on any field keeps the record. For example, the term "ppd" matches MetodoPago
        /// "PPD".
        /// </summary>
        private IEnumerable<ComprobantePago> findLinqBusquedaAvanzada(IEnumerable<ComprobantePago> comprobantesPagos, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<ComprobantePago> comprobantes = new List<ComprobantePago>();
            // Subtotal and Total are compared through ToString, which uses the current culture, so
            // a term like "1500" matches a Total of 1500.5 but the decimal separator depends on
            // that culture.
            comprobantes = comprobantesPagos.Where
                        (
                            x => (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.UUID.Contains("") : x.UUID.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.Folio.Contains("") : x.Folio.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFCEmisor.Contains("") : x.RFCEmisor.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocialEmisor.Contains("") : x.RazonSocialEmisor.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RFCReceptor.Contains("") : x.RFCReceptor.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.MetodoPago.Contains("") : x.MetodoPago.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.FormaPago.Contains("") : x.FormaPago.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.CondicionPago.Contains("") : x.CondicionPago.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.TipoCambio.Contains("") : x.TipoCambio.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.TipoComprobante.Contains("") : x.TipoComprobante.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.Subtotal.ToString().Contains("") : x.Subtotal.ToString().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.Total.ToString().Contains("") : x.Total.ToString().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                            || (ParametrosBusquedaSQL.BusquedaAvanzada == null ? x.RazonSocialReceptor.Contains("") : x.RazonSocialReceptor.Trim().ToLower().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.Trim().ToLower()))
                        );

            return comprobantes;
        }

        /// <summary>
        /// Collects the IDDocumento of every related document across all payments and returns each
        /// value once. A null payment list yields an empty sequence.
        /// </summary>
        private IEnumerable<string> gruopByUUID(List<Pago> listaPagos)
        {
            List<Common.src.Model.UUID> uuidNoRelacionados = new List<Common.src.Model.UUID>();
            if (listaPagos != null) {
                foreach (Pago pago in listaPagos)
                {
                    // Each payment's getDocumentosRelacionados must return a non-null sequence for
                    // the loop to run.
                    foreach (global::CFDI.src.Complementos.Pagos.DocumentoRelacionado documentoRelacionado in pago.getDocumentosRelacionados())
                    {
                        string uuidRelacionado = "";
                        Common.src.Model.UUID uUID = new Common.src.Model.UUID();
                        uuidRelacionado = documentoRelacionado.getIDDocumento();
                        uUID.Value = uuidRelacionado;
                        uuidNoRelacionados.Add(uUID);
                    }
                }
            }

            // GroupBy keeps keys in order of first appearance and compares them with exact case,
            // so "A", "B", "A" yields "A", "B". The sequence is deferred until the caller
            // enumerates it.
            var value= uuidNoRelacionados.GroupBy(g => g.Value).Select(s => s.Key);
            IEnumerable<string> test = value;
            return test;
        }

        /// <summary>
        /// Elimina los registros por el modulo (1=Recibidos,2=Emitidos,3=Recibidos Manual,4=Emitidos Manual, 0 o * = Todos)
        /// </summary>
        /// <param name="origenProcedencia"></param>
        /// <returns></returns>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            var result = false;

            // Null or empty input returns false without calling the repository.
            if (origenProcedencia != null && origenProcedencia.Any())
            {
                result = _comprobantePagoRepository.deleteByOrigenProcedencia(origenProcedencia);
            }

            return result;
        }

        /// <summary>
        /// Actualiza los registros por el modulo (1=Recibidos,2=Emitidos,3=Recibidos Manual,4=Emitidos Manual, 0 o * = Todos)
        /// </summary>
        /// <param name="origenProcedencia"></param>
        /// <returns></returns>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            var result = false;

            // Same guard as deleteByOrigenProcedencia; only a non-empty origin reaches the
            // repository, together with origenProcedenciaTodos.
            if (origenProcedencia != null && origenProcedencia.Any())
            {
                result = _comprobantePagoRepository.updateByOrigenProcedencia(origenProcedencia, origenProcedenciaTodos);
            }

            return result;
        }

        /// <summary>
        /// Pass-through that sets TipoComprobantePago for one UUID directly, without recalculating
        /// it through the helper.
        /// </summary>
        public async Task<bool> updateByTipoComprobantePagoAsync(string tipoComprobantePago, string uuid)
        {
            return await _comprobantePagoRepository.updateByTipoComprobantePagoAsync(tipoComprobantePago, uuid);
        }

        /// <summary>
        /// Pass-through that updates the Movimiento stored for one UUID.
        /// </summary>
        public bool updateMovimientoComprobantePago(string uuid, string movimiento)
        {
            return _comprobantePagoRepository.updateMovimientoComprobantePago(uuid, movimiento);
        }
    }
}
