/*
 * Stores a parsed CFDI comprobante by handing each of its sections to a dedicated loader object,
 * all built once in the constructor from the same database connection and configuration. A call
 * first stamps caller-supplied status and cancellation values onto the comprobante and reads the
 * stamp UUID into the shared UUID field. It then creates one new GUID and passes its string form
 * to the loaders in a fixed sequence, beginning with the general comprobante data. The
 * asynchronous method awaits each loader before starting the next, in nearly the same sequence. A
 * failure in any loader is logged and rethrown, so a normal return always yields true.
 */
namespace Negocio.src.Impl
{
    using global::Common.Loggin;
    using global::Common.src.Enum;
    using global::CFDI.src;
    using global::Common.src.Model.Configuraciones;
    using Negocio.src.Applications.CFDI.ComprobanteAdapter;
    using Negocio.src.Impl.CFDI.CFDIRelacionadosAdapter;
    using Negocio.src.Impl.CFDI.EmisorAdapter;
    using Negocio.src.Impl.CFDI.ReceptorAdapter;
    using Negocio.src.Impl.CFDI.ConceptosAdapter;
    using Negocio.src.Impl.CFDI.ImpuestosAdapter;
    using Negocio.src.Impl.CFDI.TimbreFiscalAdapter;
    using Negocio.src.Impl.CFDI.PagosAdapter;
    using System.Data;
    using System;
    using Negocio.src.Impl.CFDI.Nomina11Adapter;
    using Negocio.src.Impl.CFDI.Nomina12Adapter;
    using Negocio.src.Impl.CFDI.ImpuestosLocalesAdapter;
    using Negocio.src.Agregados.CFDI.Pagos20Adapter;
    using Negocio.src.Agregados.CFDI.ComercioExteriorAdapter;
    using Negocio.src.Agregados.CFDI.ParcialConstruccionAdapter;
    using Negocio.src.Agregados.CFDI.LeyendasFiscalesAdapter;
    using Negocio.src.Agregados.CFDI.AerolineaAdapter;
    using System.Threading.Tasks;
    using Negocio.src.Agregados.CFDI.InformacionGlobalAdapter;
    using Negocio.src.Agregados.CFDI.CartaPorteAdapter;

    /// <summary>
    /// Keeps one loader per comprobante section; an instance is tied to the connection given at
    /// construction, and its UUID field is rewritten by every load call.
    /// </summary>
    public class LoadCFDI
    {
        /// <summary>
        /// Set at the start of each load call from the stamp's UUID and then read by most loaders;
        /// it stays null when the comprobante has no timbre fiscal or UUID, and that null is passed
        /// on as is.
        /// </summary>
        private string UUID;

        /// <summary>
        /// Loader for the general comprobante data; unlike most loaders it receives the whole
        /// comprobante and no UUID.
        /// </summary>
        private global::Negocio.src.Applications.CFDI.ComprobanteAdapter.LoadComprobante _loadComprobante;
        private LoadCFDIRelacionados _loadCFDIRelacionados;
        private LoadEmisor _loadEmisor;
        private LoadInformacionGlobal _loadInformacionGlobal;
        private LoadReceptor _loadReceptor;
        private LoadConceptos _loadConceptos;
        private LoadImpuesto _loadImpuesto;
        /// <summary>
        /// Timbre fiscal loader; it receives the GUID string but not the UUID.
        /// </summary>
        private LoadTimbreFiscal _loadTimbreFiscal;
        private LoadPagos _loadPagos;
        private LoadPagos20 _loadPagos20;
        private LoadNomina12 _loadNomina12;
        private LoadNomina _loadNomina11;
        private LoadImpuestoLocales _loadImpuestoLocales;
        /// <summary>
        /// The leyendas, comercio exterior, parcial construcción and aerolínea loaders take the
        /// UUID before TipoProcedencia, the reverse of the other loaders, so argument order must be
        /// checked when editing their calls.
        /// </summary>
        private LoadLeyendasFiscales _loadLeyendasFiscales;
        private LoadComercioExterior _comercioExterior;
        private LoadParcialConstruccion _loadParcialConstruccion;
        /// <summary>
        /// This loader receives no GUID, only the UUID and TipoProcedencia.
        /// </summary>
        private LoadAerolinea _loadAerolinea;
        private LoadCartaPorte _loadCartaPorte;
        /// <summary>
        /// Rejects a null connection before building anything, so no loader is created with a null
        /// connection; configuracion is passed on without any check here.
        /// </summary>
        public LoadCFDI(IDbConnection connection, Configuracion configuracion)
        {           
            if (connection == null) //Excepción si conexion es nula.
            {
                // A plain Exception rather than ArgumentNullException is thrown, so a caller
                // catching ArgumentNullException will not see it.
                throw new Exception("Conexión a la DB no establecidad.");
            }

            // Every loader receives the same connection object, and none of them is created again
            // per call.
            this._loadComprobante = new LoadComprobante(connection, configuracion);
            this._loadCFDIRelacionados = new LoadCFDIRelacionados(connection, configuracion);
            this._loadEmisor = new LoadEmisor(connection, configuracion);
            this._loadReceptor = new LoadReceptor(connection, configuracion);
            this._loadConceptos = new LoadConceptos(connection, configuracion);
            this._loadImpuesto = new LoadImpuesto(connection, configuracion);
            this._loadTimbreFiscal = new LoadTimbreFiscal(connection, configuracion);
            this._loadPagos = new LoadPagos(connection, configuracion);
            this._loadPagos20 = new LoadPagos20(connection, configuracion);
            this._loadNomina12 = new LoadNomina12(connection, configuracion);
            this._loadNomina11 = new LoadNomina(connection, configuracion);
            this._loadImpuestoLocales = new LoadImpuestoLocales(connection, configuracion);
            this._loadLeyendasFiscales = new LoadLeyendasFiscales(connection, configuracion);
            this._comercioExterior = new LoadComercioExterior(connection, configuracion);
            this._loadParcialConstruccion = new LoadParcialConstruccion(connection, configuracion); 
            this._loadAerolinea = new LoadAerolinea(connection, configuracion);
            this._loadInformacionGlobal = new LoadInformacionGlobal(connection, configuracion);
            this._loadCartaPorte = new LoadCartaPorte(connection , configuracion);
        }

        /// <summary>
        /// Carga todos los campos al comprobante.
        /// </summary>
        public bool loadComprobanteFiscal(Comprobante comprobanteCFDI, TipoProcedencia TipoProcedencia, DateTime fechaCancelacion,string? status = null, string? movimiento = null, string? pacCertificador = null, string? pathFullXML = null, string? motivo = null, string? uuidRelacion = null,string? cancelable=null,string? estatusCancelacion = null)
        {
            // True once every section is stored; a failed section is logged and passed on to the
            // caller instead.
            bool isCFDI = true;
            // Evaluated before the try block, so a null comprobanteCFDI throws here without
            // reaching the logging in catch; the null-conditional chain turns a missing timbre
            // fiscal or UUID into a null UUID instead.
            this.UUID = comprobanteCFDI.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas();

            try
            {
                // A new GUID per call, so loading the same comprobante twice gives two different
                // values; ToString() uses the default 36-character hyphenated form, and that same
                // string goes to every loader except the aerolínea one.
                Guid guidComprobante = Guid.NewGuid();
                
                // These assignments overwrite whatever the comprobante held, so an omitted
                // optional argument stores null in that property; they run before the first loader
                // so the comprobante loader sees them.
                comprobanteCFDI.Movimiento = movimiento;
                comprobanteCFDI.Status = status;                
                comprobanteCFDI.PacCertificador = pacCertificador;
                // fechaCancelacion is a non-nullable DateTime, so it is always written, as
                // DateTime.MinValue when the caller passes default(DateTime).
                comprobanteCFDI.FechaCancelacion = fechaCancelacion;
                comprobanteCFDI.PathFull = pathFullXML;
                comprobanteCFDI.Motivo = motivo;
                comprobanteCFDI.UUIDRelacion = uuidRelacion;
                comprobanteCFDI.Cancelable = cancelable;
                comprobanteCFDI.EstatusCancelacion = estatusCancelacion;

                //Datos generales del Comprobante.
                this._loadComprobante.load(comprobanteCFDI, TipoProcedencia, guidComprobante.ToString());

                //Datos de CFDIRelacionados.
                this._loadCFDIRelacionados.LoadCFDIToServiceCFDIRelacionados(comprobanteCFDI.getListaCFDIRelacionados(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos del Emisor de Comprobante.
                this._loadEmisor.load(comprobanteCFDI.getEmisor(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos del Receptor del Comprobante.
                this._loadReceptor.load(comprobanteCFDI.getReceptor(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos de Concepto.
                this._loadConceptos.LoadCFDIToService(comprobanteCFDI.getConceptos(), TipoProcedencia, UUID, guidComprobante.ToString());
                
                //Datos de Impuesto.
                this._loadImpuesto.LoadCFDIToService(comprobanteCFDI.getImporteImpuesto(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos del Timbre Fiscal.
                this._loadTimbreFiscal.load(comprobanteCFDI.getTimbreFiscal(), TipoProcedencia, guidComprobante.ToString());

                //Datos de Pagos. 
                this._loadPagos.load(comprobanteCFDI.getPagos(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos de Nomina 12
                this._loadNomina12.load(comprobanteCFDI.getListaNominaV12(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos de Nomina 11
                this._loadNomina11.load(comprobanteCFDI.getNominaV11(), TipoProcedencia, UUID, guidComprobante.ToString());
                
                //Datos de la Informacion global
                this._loadInformacionGlobal.load(comprobanteCFDI.getInformacionGlobal(), TipoProcedencia, UUID, guidComprobante.ToString()); 

                //Datos de Impuesto Locales
                this._loadImpuestoLocales.load(comprobanteCFDI.getImporteImpuestoLocal(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos del adapater para las leyendas
                this._loadLeyendasFiscales.load(comprobanteCFDI.getLeyendasFiscales(), UUID, TipoProcedencia, guidComprobante.ToString());

                //Datos de comercio exterior
                this._comercioExterior.load(comprobanteCFDI.getComercioExterior(), UUID, TipoProcedencia, guidComprobante.ToString());

                //Datos de Parcial de Construccion
                this._loadParcialConstruccion.load(comprobanteCFDI.gettServicioParcialesContruccion(), UUID, TipoProcedencia, guidComprobante.ToString()); 

                //Datos de Aerolinea
                this._loadAerolinea.load(comprobanteCFDI?.getAerolinea(), UUID, TipoProcedencia);
            }
            catch (Exception ex)
            {
                // Only the message is logged, without the UUID of the failed invoice; the
                // exception is passed on, so the caller does not take the invoice as stored.
                LoggerService.LogError("Error en cargar el comprobante del método load Comprobante Fiscal | " + ex.Message, TipoLog.LOG_INFO);
                // The bare throw keeps the original stack trace; sections stored by loaders that
                // ran before the failing one are not undone by this method.
                throw;
            }

            // Reached only when no loader threw, so the value is always true here.
            return isCFDI;
        }

        /// <summary>
        /// Carga el comprobante fiscal con único el 
        /// método de load.
        /// </summary>
        public async Task<bool> loadComprobanteFiscalAsync(Comprobante comprobanteCFDI, TipoProcedencia TipoProcedencia, DateTime fechaCancelacion, string? status = null, string? movimiento = null, string? pacCertificador = null, string? pathFullXML = null, string? motivo = null, string? uuidRelacion = null, string? cancelable = null, string? estatusCancelacion = null)
        {
            // True once every section is stored; a failed section is logged and passed on.
            bool isCFDI = true;
            // In an async method an exception here, including one from a null comprobanteCFDI,
            // goes into the returned Task instead of being thrown at the call site, but it still
            // skips the catch below and is not logged.
            this.UUID = comprobanteCFDI.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas();

            // Each loader below is awaited before the next starts, so they run one at a time in
            // this order; here the impuestos locales loader runs before información global, the
            // reverse of the synchronous method.
            try
            {
                // As in the synchronous path, one GUID per call, its string shared by all loaders
                // except the aerolínea one.
                Guid guidComprobante = Guid.NewGuid();
                
                // Same stamping as the synchronous method; it must finish before the comprobante's
                // loadAsync so that loader sees these values.
                comprobanteCFDI.Movimiento = movimiento;
                comprobanteCFDI.Status = status;                
                comprobanteCFDI.PacCertificador = pacCertificador;
                comprobanteCFDI.FechaCancelacion = fechaCancelacion;
                comprobanteCFDI.PathFull = pathFullXML;
                comprobanteCFDI.Motivo = motivo;
                comprobanteCFDI.UUIDRelacion = uuidRelacion;     
                comprobanteCFDI.Cancelable = cancelable;
                comprobanteCFDI.EstatusCancelacion = estatusCancelacion;

                //Datos generales del Comprobante.
                await this._loadComprobante.loadAsync(comprobanteCFDI, TipoProcedencia, guidComprobante.ToString());

                //Datos de CFDIRelacionados.
                await this._loadCFDIRelacionados.LoadCFDIToServiceCFDIRelacionadosAsync(comprobanteCFDI.getListaCFDIRelacionados(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos del Emisor de Comprobante.
                await this._loadEmisor.loadAsync(comprobanteCFDI.getEmisor(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos del Receptor del Comprobante.
                await this._loadReceptor.loadAsync(comprobanteCFDI.getReceptor(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos de Concepto.
                await this._loadConceptos.LoadCFDIToServiceAsync(comprobanteCFDI.getConceptos(), TipoProcedencia, UUID, guidComprobante.ToString());
                
                //Datos de Impuesto.
                await this._loadImpuesto.LoadCFDIToServiceAsync(comprobanteCFDI.getImporteImpuesto(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos del Timbre Fiscal.
                await this._loadTimbreFiscal.loadAsync(comprobanteCFDI.getTimbreFiscal(), TipoProcedencia, guidComprobante.ToString());

                //Datos de Pagos. 
                await this._loadPagos.loadAsync(comprobanteCFDI.getPagos(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos de Nomina 12
                await this._loadNomina12.loadAsync(comprobanteCFDI.getListaNominaV12(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos de Nomina 11
                await this._loadNomina11.loadAsync(comprobanteCFDI.getNominaV11(), TipoProcedencia, UUID, guidComprobante.ToString());

                //Datos de Impuesto Locales
                await this._loadImpuestoLocales.loadAsync(comprobanteCFDI.getImporteImpuestoLocal(), TipoProcedencia, UUID,guidComprobante.ToString());

                //Datos de la Informacion global
                await this._loadInformacionGlobal.loadAsync(comprobanteCFDI.getInformacionGlobal(), TipoProcedencia, UUID, guidComprobante.ToString());
                
                //Datos del adapater para las leyendas
                await this._loadLeyendasFiscales.loadAsync(comprobanteCFDI.getLeyendasFiscales(), UUID, TipoProcedencia, guidComprobante.ToString());

                //Datos de comercio exterior
                await this._comercioExterior.loadAsync(comprobanteCFDI.getComercioExterior(), UUID, TipoProcedencia, guidComprobante.ToString());

                //Datos de Parcial de Construccion
                await this._loadParcialConstruccion.loadAsync(comprobanteCFDI.gettServicioParcialesContruccion(), UUID, TipoProcedencia, guidComprobante.ToString());

                //Datos de Aerolinea
                await this._loadAerolinea.loadAsync(comprobanteCFDI?.getAerolinea(), UUID, TipoProcedencia);
            }
            catch (Exception ex)
            {
                // This text differs from the synchronous method's message, so log entries show
                // which path failed; as there, only the exception message is written.
                LoggerService.LogError("Error en cargar el comprobante del método loadComprobanteFiscal | " + ex.Message, TipoLog.LOG_INFO);
                // Rethrowing faults the returned Task, so an awaiting caller gets the exception
                // and never a false result.
                throw;
            }

            // Always true when reached, as in the synchronous method.
            return isCFDI;
        }
    }
}
