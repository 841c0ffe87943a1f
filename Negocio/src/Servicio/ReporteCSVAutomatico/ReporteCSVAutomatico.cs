/*
 * Builds a CSV report of the CFDIs found in the SAT listing. generarReporteCSVAsync first fetches
 * the matching CFDIs. The load methods then read comprobantes, related CFDIs, concepts, emitters,
 * receivers, payments, totals and fiscal stamps into fields once. For each CFDI, the adapt and
 * extract methods pick that UUID's records from those caches to fill one ComprobanteNorvinixModel
 * row. Comprobantes must be loaded before concepts, because the concept query is built from the
 * comprobante list. The emitter, receiver and stamp caches are static, so every instance shares
 * them and whichever instance loads last replaces them.
 */
namespace Negocio.src.Servicio.ReporteCSVAutomatico
{
    using Common.Loggin;
    using Common.src.Enum;
    using Common.src.Model;
    using Common.src.Model.Configuraciones;
    using Common.src.Model.Norvinix;
    using Common.src.Model.Metadata;
    using Common.src.Model.Parametros;
    using Common.src.Model.Pago;
    using Common.src.Utilerias.CFDI;
    using Common.src.Utilerias;
    using Negocio.src.Contratos;
    using Negocio.src.Contratos.CRUD.Find;
    using Negocio.src.Contratos.Metadata_;
    using Negocio.src.Contratos.Pagos;
    using Negocio.src.Mappers;
    using Negocio.src.Mappers.CFDIApi;
    using Negocio.src.Servicio;
    using Negocio.src.Servicio.CFDI.PagoService;
    using Negocio.src.Servicio.CSV;
    using Negocio.src.Servicio.Metadata_;
    using Negocio.Servicio;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    public class ReporteCSVAutomatico
    {
        private readonly IDbConnection _connection;

        private ParametrosBusquedaSQL _parametrosBusquedaSQL;

        private Configuracion _configuracion;

        private ICFDISATService _CFDISATService;

        private readonly IReceptorService _receptorService;
        private readonly ITotalesService _totalesService;
        /// <summary>
        /// Static, like _emisores and _timbres: a load on any instance overwrites the list that
        /// every other instance reads through the extract methods.
        /// </summary>
        private static IEnumerable<ReceptorModel> _receptores;
        private IEnumerable<TotalesModel> _totales;
        private IEnumerable<PagoModel> _pagos;

        private readonly IEmisorService _emisorService;
        private readonly IPagoService _pagoService;
        private static IEnumerable<EmisorModel> _emisores;

        private string _tipoProcedencia;
        private readonly ITimbreFiscalService _timbrefiscalService;
        private static IEnumerable<TimbreFiscalModel> _timbres;

        /// <summary>
        /// Stays null until loadConceptos runs; adaptarConceptos filters it directly, so calling
        /// that first would fail inside Where.
        /// </summary>
        private IEnumerable<ConceptoModel> _conceptos = null;

        private IEnumerable<ComprobanteModel> _listaComprobantes = null;

        private IEnumerable<MetadatosModel> _listaMetadatas = null;

        private List<CFDIRelacionadosModel> _cfdiRelacionados = null;
        private List<CFDIRelacionadoModel> _cfdiRelacionado = null;

        private IEnumerable<ComprobanteNorvinixModel> _listaComprobanteNorvinixModel = null;

        /// <summary>
        /// Each optional service left null is replaced by a default built on the same connection
        /// and configuration, while the SAT CFDI service is always created here. The procedence
        /// string used to filter every cached lookup is fixed to the SAT listing.
        /// </summary>
        public ReporteCSVAutomatico(IDbConnection connection, Configuracion configuracion,
            ParametrosBusquedaSQL parametrosBusquedaSQL, IEmisorService emisorService = null, IReceptorService receptorService = null, ITimbreFiscalService timbreFiscal = null, ITotalesService totalesService = null, IPagoService pagoService = null)
        {
            _connection = connection;
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia.LISTADO_SAT);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            _configuracion = configuracion;
            _CFDISATService = new CFDISATService(_connection, configuracion);
            _receptorService = receptorService ?? new ReceptorService(connection, configuracion);
            _emisorService = emisorService ?? new EmisorService(connection, configuracion);
            _timbrefiscalService = timbreFiscal ?? new TimbreFiscalService(connection, configuracion);
            _totalesService = totalesService ?? new TotalesService(connection, configuracion);
            _pagoService = pagoService ?? new Negocio.Servicio.PagoService.PagoService(connection, configuracion);
        }

        public async Task generarReporteCSVAsync()
        {
            try
            {
                // The search is forced to the SAT listing regardless of what the caller set, and
                // the caller's parameter object is modified in place.
                _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_SAT;
                // The SAT rows returned here drive the report: one CSV row is built per CFDI, and
                // the other tables only enrich it.
                var collectionCFDIS = await _CFDISATService.getAllWhereAsync(_parametrosBusquedaSQL);
                int total = 0; int count = 1;
                List<ComprobanteNorvinixModel> comprobanteNorvinixModel = new List<ComprobanteNorvinixModel>();
                // A null result skips all row building but still reaches the CSV step below, so a
                // file with no rows is written.
                if (collectionCFDIS != null)
                {

                    // Rows appear in the CSV in ascending Fecha order.
                    collectionCFDIS = collectionCFDIS.OrderBy(s => s.Fecha);
                    total = collectionCFDIS.Count();

                    // An empty result throws, which lands in the catch at the end of this method:
                    // the message is logged and no CSV is written.
                    if (collectionCFDIS.Count() <= 0)
                    {
                        throw new Exception("No hay información para generar el reporte");
                    }
                    // Order matters: loadComprobantes fills _listaComprobantes, which
                    // loadConceptos uses to build its query. The remaining loads only need
                    // _tipoProcedencia and the search parameters.
                    loadComprobantes();
                    loadCFDIRelacionados();
                    loadConceptos();
                    loadAllEmisores();
                    loadAllReceptores();
                    loadAllPagos();
                    loadAllTotales();
                    loadAllTimbresFiscales();

                    foreach (var cfdi in collectionCFDIS)
                    {
                        StringBuilder descripcion = new StringBuilder();
                        // A null here means no comprobante with this UUID and procedence was
                        // loaded, so the row falls back to what the SAT listing itself carries.
                        var comprobante = adaptarComprobante(cfdi.UUID);
                        if (comprobante is null)
                        {
                            comprobante = cfdi.MapingSatModelToComprobanteModel();
                            LoggerService.LogWarn(" Datos faltantes metadata con el UUID : " + cfdi.UUID, TipoLog.LOG_REPORTE);
                        }

                        var concepto = adaptarConceptos(cfdi.UUID);
                        // Concept descriptions are joined with commas after CR and CRLF breaks
                        // become spaces. For descriptions "A" and "B" the builder holds "A,B,",
                        // and the Trim below leaves "A,B". An empty description in the middle
                        // gives "A,,B".
                        foreach (var desc in concepto)
                        {
                            string stringCSV = desc?.Descripcion;
                            var stringFinalCSV = stringCSV?.Replace("\r\n", " ")?.Replace("\r", " ");
                            descripcion.Append(stringFinalCSV?.Trim());
                            descripcion?.Append(",");
                        }
                        var resultConcepto = descripcion?.ToString()?.Trim(',');

                        // Uuid relacionado
                        var relacionados = adaptarCFDIRelacionados(cfdi?.UUID);
                        StringBuilder uuidRelacionado = new StringBuilder();
                        // Related UUIDs are joined the same way, e.g. "U1,U2," trimmed to "U1,U2";
                        // no related rows gives an empty string.
                        foreach (var desc in relacionados)
                        {
                            uuidRelacionado?.Append(desc?.UUIDRelacionado);
                            uuidRelacionado?.Append(",");
                        }
                        var resultUUIDRel = uuidRelacionado?.ToString()?.Trim(',');

                        var emisor = extraerEmisorQuick(cfdi?.UUID);
                        var receptor = extraerReceptorQuick(cfdi?.UUID);
                        var timbre = extraerTimbreFiscalQuick(cfdi?.UUID);

                        // Takes the first payment whose UUID matches, with no procedence check in
                        // the lookup itself.
                        var pago = adaptarPago(cfdi?.UUID, false);
                        TotalesModel totales = null;

                        // The row starts from the comprobante mapping; the assignments below
                        // overwrite or add fields from the other caches.
                        var norvinixComprobante = comprobante.MapingModelToComprobateNorvinixModel();

                        // CRLF and CR were already turned into spaces above; this replaces any
                        // bare line feed, so each field stays on one CSV line.
                        norvinixComprobante.Conceptos = resultConcepto?.Replace("\n", " "); ;
                        norvinixComprobante.CFDIS_Relacionados = resultUUIDRel?.Replace("\n", " ");

                        // With no emitter, or no receiver below, those columns keep whatever the
                        // comprobante mapping produced.
                        if (emisor is not null)
                        {
                            norvinixComprobante.RFC_Emisor = emisor?.RFC?.Replace("\n", " ");
                            norvinixComprobante.Nombre_Emisor = emisor?.Nombre?.Replace("\n", " ");
                            norvinixComprobante.Regimen_Emisor = CFDIUtil.convertRegimenFiscalUtil(emisor?.RegimenFiscal?.Replace("\n", " "));
                        }

                        if (receptor is not null)
                        {
                            norvinixComprobante.RFC_Receptor = receptor?.RFC?.Replace("\n", " ");
                            norvinixComprobante.Nombre_Receptor = receptor?.Nombre?.Replace("\n", " ");
                            norvinixComprobante.Regimen_Receptor = CFDIUtil.convertRegimenFiscalUtil(receptor?.RegimenFiscalReceptor?.Replace("\n", " "));
                            norvinixComprobante.CP_Receptor = receptor?.DomicilioFiscalReceptor?.Replace("\n", " ");
                            norvinixComprobante.Uso = CFDIUtil.convertUsoCFDIUtil(receptor?.UsoCFDI?.Replace("\n", " "));
                        }

                        norvinixComprobante.Lugar_Expedicion = comprobante?.LugarExpedicion?.Replace("\n", " ");
                        // CP and Lugar_Expedicion both take the comprobante's LugarExpedicion.
                        norvinixComprobante.CP = comprobante?.LugarExpedicion?.Replace("\n", " ");
                        // The raw catalog codes are passed through the CFDIUtil converters before
                        // being stored in the row.
                        norvinixComprobante.Forma_Pago = CFDIUtil.convertFormaPagoUtil(comprobante?.FormaPago?.Replace("\n", " "));
                        norvinixComprobante.Metodo_Pago = CFDIUtil.convertMetodoPago(comprobante?.MetodoPago?.Replace("\n", " "));
                        norvinixComprobante.Exportacion = CFDIUtil.convertExportacionUtil(comprobante?.Exportacion?.Replace("\n", " "));

                        if (cfdi.SubTotal == 0)
                        {
                            norvinixComprobante.SubTotal = 0.0;
                        }
                        else
                        {
                            norvinixComprobante.SubTotal = cfdi.SubTotal;
                        }


                        if (pago is not null)
                        {
                            // Totals are looked up only for CFDIs with a payment, keyed by that
                            // payment's IdGuidPagos and the UUID. Rows without a payment leave the
                            // totals columns as the mapping set them.
                            totales = extraerTotales(pago.IdGuidPagos, cfdi.UUID);

                            norvinixComprobante.FechaPago = DatetimeUtils.dateFormatMX(pago.FechaPago);
                            norvinixComprobante.FormaDePagoP = pago?.FormaPago;
                            norvinixComprobante.MonedaP = pago?.Moneda;
                            norvinixComprobante.TipoCambioP = pago?.TipoCambio;
                            norvinixComprobante.Monto = pago.Monto;
                            norvinixComprobante.CtaBeneficiario = pago?.CuentaBeneficiaria;
                            norvinixComprobante.CtaOrdenante = pago?.CuentaOrdenante;
                            norvinixComprobante.NumOperacion = pago?.NumeroOperacion;

                        }

                        if (totales is not null)
                        {
                            norvinixComprobante.MontoTotalPagos = totales.MontoTotalPagos;
                            norvinixComprobante.TotalTrasladosBaseIVA8 = totales.TotalTrasladosBaseIVA8;
                            norvinixComprobante.TotalTrasladosImpuestoIVA8 = totales.TotalTrasladosImpuestoIVA8;
                            norvinixComprobante.TotalTrasladosBaseIVA16 = totales.TotalTrasladosBaseIVA16;
                            norvinixComprobante.TotalTrasladosImpuestoIVA16 = totales.TotalTrasladosImpuestoIVA16;
                        }

                        norvinixComprobante.UUID_Sustitucion = comprobante?.UUIDSutitucion?.Replace("\n", " ");
                        norvinixComprobante.Impuestos_Transladados = comprobante.TotalTrasladado;
                        norvinixComprobante.Impuestos_Retenidos = comprobante.TotalRetenidos;
                        norvinixComprobante.Total = comprobante.Total;

                        norvinixComprobante.Fecha_Emision = DatetimeUtils.dateFormatMX(comprobante.Fecha);
                        // Without a loaded stamp record, the SAT listing's certification date is
                        // used as the stamping date.
                        if (timbre is null)
                        {
                            norvinixComprobante.Fecha_Timbrado = DatetimeUtils.dateFormatMX(cfdi.FechaCertificacion);
                        }
                        else
                        {
                            norvinixComprobante.Fecha_Timbrado = DatetimeUtils.dateFormatMX(timbre.FechaTimbrado);
                        }

                        // The cancellation date goes through FechaCancelacionUtil, which turns the
                        // stored value into its text form for the row.
                        norvinixComprobante.Fecha_Cancelacion = FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobante.FechaCancelacion);

                        // Progress is logged per row, e.g. the third of ten CFDIs logs "Total: 3
                        // de 10".
                        LoggerService.LogInfo($" Extrayendo información del comprobante con el UUID {cfdi.UUID} | Total: {count.ToString()} de {total}");

                        comprobanteNorvinixModel.Add(norvinixComprobante);
                        count++; totales = null;

                    }

                }
                GeneracionCSVAutomatico generacionCSVAutomatico = new GeneracionCSVAutomatico();
                LoggerService.LogInfo(" Generando CSV...");
                // All rows are written in one call to the configured report path under the name
                // "ReporteCSV".
                await generacionCSVAutomatico.createCSVAsync(comprobanteNorvinixModel, _configuracion.ReportePersonalizadoExcel.PathFull, "ReporteCSV");

                // Blocks the calling thread for half a second before the success message is
                // logged.
                System.Threading.Thread.Sleep(500);
                LoggerService.LogInfo(" CSV generado con éxito!");
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown, so the returned task completes normally
                // even when the report failed or had no data.
                LoggerService.LogError(ex?.Message?.ToString() + " | " + ex?.InnerException?.ToString(), TipoLog.LOG_REPORTE);
                return;
            }
        }

        /// <summary>
        /// Runs the same concept query as loadConceptos but returns the list instead of caching it.
        /// It also depends on _listaComprobantes having been loaded.
        /// </summary>
        private List<ConceptoModel> extraerConceptos()
        {
            IConceptoService conceptoService = new ConceptoService(_connection, _configuracion);
            var listConceptos = conceptoService.getAllWhereListUUIDAndTipoProcedencia(_listaComprobantes, TipoProcedencia.LISTADO_SAT).ToList();
            return listConceptos;
            
        }

        /// <summary>
        /// Returns the cached concepts for one UUID and the SAT procedence. An unknown UUID yields
        /// an empty list, which leaves the joined description empty.
        /// </summary>
        public List<ConceptoModel> adaptarConceptos(string uuid, bool isQuick = true)
        {
            List<ConceptoModel> listcfdiRelacioando = new List<ConceptoModel>();
            listcfdiRelacioando = _conceptos.Where(cfdiRelacionado => cfdiRelacionado.UUID == uuid && cfdiRelacionado.Procedencia == _tipoProcedencia).ToList();

            return listcfdiRelacioando;
        }

        /// <summary>
        /// Queries concepts for the UUIDs in _listaComprobantes, so it must run after
        /// loadComprobantes.
        /// </summary>
        public void loadConceptos()
        {
            List<ConceptoModel> listcfdiRelacioando = new List<ConceptoModel>();
            IConceptoService conceptoService = new ConceptoService(_connection, _configuracion);
            _conceptos = conceptoService.getAllWhereListUUIDAndTipoProcedencia(_listaComprobantes, TipoProcedencia.LISTADO_SAT).ToList();
        }

        // Comprobante
        public void loadComprobantes()
        {
            List<ComprobanteModel> listcfdiRelacioando = new List<ComprobanteModel>();
            IComprobanteService comprobanteService = new ComprobanteService(_connection, _configuracion);
            // Loads every comprobante of the SAT procedence that matches the current search
            // parameters into _listaComprobantes.
            _listaComprobantes = comprobanteService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL).ToList();
        }

        // Metadatas
        public void loadMetadatas()
        {
            List<MetadatosModel> listcfdiRelacioando = new List<MetadatosModel>();
            IMetadataService metadataService = new MetadataService(_connection, _configuracion);
            // generarReporteCSVAsync does not call this, so it must run before adaptarMetadata,
            // whose Where needs _listaMetadatas filled.
            _listaMetadatas = metadataService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL).ToList();
        }

        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel comprobante = new ComprobanteModel();
            // FirstOrDefault returns null when no comprobante matches, replacing the instance
            // created above; the caller checks for that null.
            comprobante = _listaComprobantes.Where(cfdiRelacionado => cfdiRelacionado.UUID == uuid && cfdiRelacionado.Procedencia == _tipoProcedencia).FirstOrDefault();
            return comprobante;
        }

        public MetadatosModel adaptarMetadata(string uuid, bool isQuick = true)
        {
            MetadatosModel comprobante = new MetadatosModel();
            // Gives null when no metadata row matches the UUID and procedence.
            comprobante = _listaMetadatas.Where(cfdiRelacionado => cfdiRelacionado.UUID == uuid && cfdiRelacionado.Procedencia == _tipoProcedencia).FirstOrDefault();
            return comprobante;
        }

        #region DatosConsultados

        // Emisor
        public void loadAllEmisores()
        {
            // The emitter and receiver loads are filtered by procedence and the current search
            // parameters, and they replace the shared static lists.
            _emisores = _emisorService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }
        public void loadAllReceptores()
        {
            _receptores = _receptorService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        // Pagos
        private IEnumerable<PagoModel> loadAllPagos()
        {
            // Payments are requested by procedence only, without the search parameters;
            // adaptarPago then selects per UUID from this list.
            _pagos = _pagoService.getAllProcedenciaCFDI(_tipoProcedencia);
            return _pagos;
        }


        // Totales
        private IEnumerable<TotalesModel> loadAllTotales()
        {
            // Totals are also loaded by procedence only; extraerTotales narrows them per payment
            // and UUID.
            _totales = _totalesService.getAllProcedenciaCFDI(_tipoProcedencia);
            return _totales;
        }

        // TimbresFiscales

        public void loadAllTimbresFiscales()
        {
            // Fills the shared stamp cache that extraerTimbreFiscalQuick searches.
            _timbres = _timbrefiscalService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        #endregion

        #region ExtrerMultiquerys

        public TimbreFiscalModel extraerTimbreFiscalQuick(string uuid)
        {
            TimbreFiscalModel timbreFiscalModel = null;
            try
            {
                // A null cache gives a null stamp instead of an error, and the report then uses
                // the SAT certification date.
                if (_timbres is not null)
                {
                    timbreFiscalModel = _timbrefiscalService.getListWhereFirstOrDefault(_timbres, uuid, _tipoProcedencia);
                }

                return timbreFiscalModel;
            }
            catch (Exception ex)
            {
                // Rethrows unchanged, keeping the original stack trace; the report's outer catch
                // logs it.
                throw;
            }
        }

        public ReceptorModel extraerReceptorQuick(string uuid)
        {
            ReceptorModel receptorModel = null;

            try
            {
                // A null receiver cache gives a null receiver, and the receiver columns keep their
                // mapped values.
                if (_receptores is not null)
                {
                    receptorModel = _receptorService.getListWhereFirstOrDefault(_receptores, uuid, _tipoProcedencia);
                }

                return receptorModel;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public TotalesModel extraerTotales(string idPagos, string uuid)
        {
            TotalesModel totales = null;
            try
            {
                // Passes the totals cache to the service without a null check, so loadAllTotales
                // must have run first. The first match is taken when several exist.
                var listTotal = _totalesService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_totales, uuid, idPagos, _tipoProcedencia);
                totales = listTotal.FirstOrDefault();

            }
            catch (Exception ex)
            {
                throw;
            }

            return totales;
        }

        public EmisorModel extraerEmisorQuick(string uuid)
        {
            EmisorModel emisorModel = null;
            try
            {
                // Same pattern as the receiver lookup: a null cache yields a null emitter.
                if (_emisores is not null)
                {
                    emisorModel = _emisorService.getListWhereFirstOrDefault(_emisores, uuid, _tipoProcedencia);
                }
                return emisorModel;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void loadCFDIRelacionados()
        {
            ICFDIRelacionadoService cFDIRelacionadoService = new CFDIRelacionadoService(_connection, _configuracion);
            // Loads the related CFDI rows of the SAT procedence only, with no search-parameter
            // filter.
            _cfdiRelacionado = cFDIRelacionadoService.getAllProcedenciaCFDI(ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia.LISTADO_SAT)).ToList();
        }
        public List<CFDIRelacionadoModel> adaptarCFDIRelacionados(string uuid, bool isQuick = true)
        {
            List<CFDIRelacionadoModel> listcfdiRelacioando = new List<CFDIRelacionadoModel>();
            // Matches on UUID alone; this requires loadCFDIRelacionados to have run, and an
            // unknown UUID returns an empty list.
            listcfdiRelacioando = _cfdiRelacionado.Where(cfdiRelacionado => cfdiRelacionado.UUID == uuid).ToList();
            return listcfdiRelacioando;
        }

        public PagoModel adaptarPago(string uuid, bool isQuick = true)
        {
            PagoModel listcfdiRelacioando = new PagoModel();
            // FirstOrDefault makes the result null when no payment has this UUID, replacing the
            // PagoModel created above.
            listcfdiRelacioando = _pagos.Where(cfdiRelacionado => cfdiRelacionado.UUID == uuid).FirstOrDefault();
            return listcfdiRelacioando;
        }

        #endregion
    }
}
