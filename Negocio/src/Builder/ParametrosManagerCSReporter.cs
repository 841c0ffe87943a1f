/*
 * Collects the inputs of one reporting run through add calls, then hands them out through get
 * calls and two snapshot builders. TipoProcedenciaFactory reads the procedencia first.
 * TipoOrigenFactory and the information factories then read the origin and the information kind to
 * pick a loader. The chosen loader gets a snapshot and the connection from getConnection. These
 * three values and the connection must therefore be added before a factory's select runs. The
 * local snapshot copies only part of the fields: the invoice, path, movement, list kind, date,
 * configuration, companies, logos, metadata and the two flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using API.CFDI.src.Retenciones;
using CFDI.src;
using Common.Enum;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using Comprobante = CFDI.src.Comprobante;
using Retencion = API.CFDI.src.Retenciones.Retencion;

namespace Negocio.src.Builder
{
    /// <summary>
    /// Mutable holder for one reporting run; the add methods set a value and return it, and the
    /// build methods copy values into SAT or local parameter objects.
    /// </summary>
    public class ParametrosManagerCSReporter
    {
        /*ATRIBUTOS*/
        private IDbConnection connection; 
        /// <summary>
        /// Copied into the local snapshot by reference; replacing it there through
        /// setComprobanteCFDI leaves this field unchanged.
        /// </summary>
        private Comprobante ComprobanteCFDI;
        private Retencion Retencion;
        /// <summary>
        /// The local snapshot exposes this web-service metadata through getMetadata.
        /// </summary>
        private SolsaRen.CFDIMeta CFDIMetaWSSAT;
        private MetadataCSRV2 ComplementoComprobante;
        private MetadataFIEL MetadataFIEL;
        private String PathXML;
        private String Movimiento;
        private String Motivo;
        /// <summary>
        /// The local snapshot copies neither Cancelable nor EstatusCancelacion, so its own cancel
        /// fields start null.
        /// </summary>
        private String Cancelable;
        private String EstatusCancelacion;
        private String UUIDRelacion;
        private String IsTipoListado;
        /// <summary>
        /// TipoOrigenFactory switches on this value; it holds the enum's zero value until
        /// addTipoOrigen is called.
        /// </summary>
        private TipoOrigen TipoOrigen;
        /// <summary>
        /// Every information factory switches on this value to choose a full-XML loader or a
        /// metadata loader.
        /// </summary>
        private TipoDatoInformacion TipoOrigenInformacion;
        private String UUIDConsulta;
        /// <summary>
        /// TipoProcedenciaFactory reads this before anything else; LISTADO_LOCAL sends the run to
        /// selectLocal, and the SAT kinds go to TipoOrigenFactory.
        /// </summary>
        private TipoProcedencia TipoProcedencia;
        private Configuracion configuracion;
        private bool _isExportarXML;

        /// <summary>
        /// The add methods for Empresas and Logos return the stored sequence typed as Object.
        /// </summary>
        private IEnumerable<EmpresaModel> Empresas;
        private IEnumerable<LogoModel> Logos;
        /// <summary>
        /// Captured once at construction, so every copy from this holder reports the same
        /// processing date.
        /// </summary>
        private DateTime localDate = DateTime.Now;

        /// <summary>
        /// Defaults to the CIEC gateway download type and no status checking unless they are set.
        /// </summary>
        private TipoDescargaWS tipoDescargaWS = TipoDescargaWS.WS_Gateway_CS;
        private TipoVerificarEstatus tipoVerificarEstatus = Common.src.Enum.TipoVerificarEstatus.NORMAL;
        private bool _isMetadata;

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string Status = "";

        /// <summary>
        /// Readable only through getRFCEmpresa; the local snapshot does not copy it.
        /// </summary>
        private string rfcEmpresa;

        /// <summary>
        /// Stays 0 until addTotalCFDI sets it.
        /// </summary>
        private int _totalCFDI;

        //ADDS

        public bool addIsExportarXML(bool isExportarXML) => _isExportarXML = isExportarXML;
        public TipoVerificarEstatus addTipoVerificarEstatus(TipoVerificarEstatus tipoVerificar) => tipoVerificarEstatus = tipoVerificar;
        /// <summary>
        /// addStatus and addTipoDescargaWS return void, unlike the other add methods, so they
        /// cannot be used as expressions.
        /// </summary>
        public void addStatus(String status) {
            Status = status; 
        }

        public void addTipoDescargaWS(TipoDescargaWS tipoDescargaWS) {
            this.tipoDescargaWS = tipoDescargaWS; 
        }

        public int addTotalCFDI(int totalCFDI) => _totalCFDI = totalCFDI;

        public bool addIsMetadata(bool isMetada)
        {
            // A C# assignment yields the stored value, so this returns isMetada just as the
            // expression-bodied adds return their argument.
            return _isMetadata = isMetada;
        }

        public TipoProcedencia addTipoProcedencia(TipoProcedencia procedencia) => TipoProcedencia = procedencia;
        public string addRFCEmpresa(string rfcEmpresa) => this.rfcEmpresa = rfcEmpresa;
        public Configuracion addConfiguracion(Configuracion configuracion) => this.configuracion = configuracion;
        public String addUUIDConsulta(String uuidConsulta) => UUIDConsulta = uuidConsulta;
        public TipoOrigen addTipoOrigen(TipoOrigen tipoOrigen) => TipoOrigen = tipoOrigen;
        public TipoDatoInformacion addTipoOrigenInformacion(TipoDatoInformacion tipoOrigenInformacion) => TipoOrigenInformacion = tipoOrigenInformacion;
        public IDbConnection addConnection(IDbConnection connection) => this.connection = connection;
        public Comprobante addComprobanteCFDI(Comprobante comprobanteCFDI) => ComprobanteCFDI = comprobanteCFDI;
        public Retencion addRetencion(Retencion retencion) => Retencion = retencion;
        public SolsaRen.CFDIMeta addCFDIMetaWSSAT(SolsaRen.CFDIMeta cfdiMeta) => CFDIMetaWSSAT = cfdiMeta;
        public MetadataCSRV2 addComplementoComprobante(MetadataCSRV2 complementoComprobante) => ComplementoComprobante = complementoComprobante;
        public String addPathXML(String PathXML) => this.PathXML = PathXML;
        public Object addEmpresas(IEnumerable<EmpresaModel> empresas) => Empresas = empresas;
        public Object addLogos(IEnumerable<LogoModel> logos) => Logos = logos;
        /// <summary>
        /// The getter shares the addMovimiendo spelling, while the local snapshot exposes the same
        /// value as getMovimiento.
        /// </summary>
        public String addMovimiendo(String Movimiento) => this.Movimiento = Movimiento; 
        public String addMotivo(String Motivo) => this.Motivo = Motivo;
        public String addCancelable(String cancelable) => Cancelable = cancelable;
        public String addEstatusCancelacion(String estatus) => EstatusCancelacion = estatus;
        public String addUUIDRelacion(String UUIDRelacion) => this.UUIDRelacion = UUIDRelacion;
        public String addIsTipoListado(String IsTipoListado) => this.IsTipoListado = IsTipoListado;


        /// <summary>
        /// Returns WS_Gateway_CS until addTipoDescargaWS replaces it.
        /// </summary>
        public TipoDescargaWS getTipoDescargaWS() {
            return tipoDescargaWS; 
        }

        public string getRFCEmpresa() => rfcEmpresa; 

        public TipoVerificarEstatus getTipoVerificarEstatus() => tipoVerificarEstatus;

        /// <summary>
        /// Returns "" until addStatus is called; it returns null only if addStatus was given null.
        /// </summary>
        public String getStatus() => Status;

        public int getTotalCFDI() => _totalCFDI;

        public bool getIsMetadata() => _isMetadata;

        //gets 
        public Configuracion getConfiguracion() => configuracion;
        public TipoProcedencia getTipoProcedencia() => TipoProcedencia;
        public bool getIsExportarXMl() => _isExportarXML;
        public TipoOrigen getTipoOrigen() => TipoOrigen;
        public TipoDatoInformacion getTipoOrigenInformacion() => TipoOrigenInformacion;
        public IDbConnection getConnection() => connection;
        public Comprobante getComprobanteCFDI() => ComprobanteCFDI;
        public Retencion getRetencion() => Retencion;
        public SolsaRen.CFDIMeta getCFDIMetaWSSat() => CFDIMetaWSSAT;
        /// <summary>
        /// No add method sets MetadataFIEL, so this always returns null.
        /// </summary>
        public MetadataFIEL getMetadataFIEL() => MetadataFIEL;
        public MetadataCSRV2 getComplementoComprobante() => ComplementoComprobante;
        public String getPathXML() => PathXML;
        public IEnumerable<EmpresaModel> GetEmpresas() => Empresas;
        public String getMovimiendo() => Movimiento;
        public String getMotivo() => Motivo;
        public String getCancelable() => Cancelable;
        public String getEstatusCancelacion() => EstatusCancelacion;
        public String getUUIDRelacion() => UUIDRelacion;
        public String getIsTipoListado() => IsTipoListado;
        /// <summary>
        /// Gives the time this holder was created, not the time of the call; for example, a run
        /// started at 10:00 still reports 10:00 when it is read at 10:05.
        /// </summary>
        public DateTime getFechaProcesado() => localDate;
        public String getUUIDConsulta() => UUIDConsulta;
        public IEnumerable<LogoModel> GetLogos() => Logos;

        /// <summary>
        /// Each call copies the current values into a new object, so later add calls do not reach
        /// objects already built.
        /// </summary>
        public ParametrosManagerCSReporterSATBuilder buildParametrosSAT() => new ParametrosManagerCSReporterSATBuilder(this);
        /// <summary>
        /// Among the factories shown, only selectLocal calls this; select and the WS factory call
        /// buildParametrosSAT.
        /// </summary>
        public ParametrosManagerCSReporterLocalBuilder buildParametrosLocal() => new ParametrosManagerCSReporterLocalBuilder(this);
    }
}
