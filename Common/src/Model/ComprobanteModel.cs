/*
 * Holds one invoice record as a flat set of header, cancellation and tax-total values, plus
 * references to its issuer, receiver, line items, taxes, stamp, legends and complement models. It
 * only stores data. A few getters hand back a fresh empty object when their backing field is null,
 * so callers can read members without a null check. Many other references and lists stay null
 * until assigned. The object carries both the nested models and already-flattened summaries of
 * them, such as per-rate IVA totals and joined concept descriptions. Nothing here keeps the two in
 * step.
 */
using Common.src.Model.Impuestos_locales;
using Common.src.Model.Instituciones_Educativas_Privadas;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parcial_Construccion;
using Common.src.Model.Pago;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Common.src.Model
{
    public class ComprobanteModel
    {
        private EmisorModel _emisorModel;
        private InformacionGlobalModel _globalModel;
        private ReceptorModel _receptorModel;
        private CFDIRelacionadosModel _cFDIRelacionadosModel;
        private ComprobanteModel _comprobanteModel;
        private ConceptoModel _conceptoModel;
        private ImpuestoModel _impuestoModel;
        private ImpuestoLocalModel _impuestoLocalModel;
        private TimbreFiscalModel _timbreFiscalModel;
        private PagosModel _pagosModel;
        private LeyendasFiscalesModel _leyendasFiscalesModel;
        private InstitucionesEducativasPrivadasModel _institucionesEducativasPrivadasModel;
        private ParcialConstruccionModel _parcialConstruccionModel;
        private NominaModel _nomina12Model;


        public string UUID { get; set; }

        public string Version { get; set; }

        public DateTime Fecha { get; set; }

        public string Tipo { get; set; }

        public string Movimiento { get; set; }

        public string Sello { get; set; }

        /// <summary>
        /// Defaults to an empty string rather than null, so a record built without a status still
        /// compares and concatenates as text.
        /// </summary>
        public string Status { get; set; } = "";

        public string NumeroCertificado { get; set; }

        public string Certificado { get; set; }

        public Double SubTotal { get; set; }

        public Double Total { get; set; }

        /// <summary>
        /// JsonProperty makes Newtonsoft.Json write and read this member under the key "Tipo de
        /// Comprobante". DisplayName gives component-model consumers the same caption. Renaming the
        /// C# property changes neither.
        /// </summary>
        [JsonProperty("Tipo de Comprobante")]
        [DisplayName("Tipo de Comprobante")]
        public string TipoComprobante { get; set; }

        public string Serie { get; set; }

        public string Folio { get; set; }
        public string FormaPago { get; set; }

        public string CondicionesPago { get; set; }

        public Double Descuento { get; set; }

        public string URILogoPDF { get; set; }

        public string MotivoDescuento { get; set; }

        public string TipoCambio { get; set; }

        public string Moneda { get; set; }

        public string MetodoPago { get; set; }

        public string LugarExpedicion { get; set; }

        public string NumeroCuentaPago { get; set; }

        public string FolioFiscalOriginal { get; set; }

        public string SerieFolioFiscalOriginal { get; set; }

        /// <summary>
        /// Nullable, unlike the other dates, so a record without an original fiscal folio can leave
        /// it empty instead of holding DateTime.MinValue.
        /// </summary>
        public DateTime? FechaFolioFiscalOrig { get; set; }

        public double MontoFolioFiscalOrig { get; set; }

        public string Exportacion { get; set; }

        public string Confirmacion { get; set; }

        public string PacCertificador { get; set; }

        public string PathFull { get; set; }

        public string Descripcion { get; set; }

        public DateTime FechaCancelacion { get; set; }

        public DateTime FechaProcesado { get; set; }

        public string UsoCFDI { get; set; }

        public string Motivo { get; set; }

        public string Cancelable { get; set; }

        public string EstatusCancelacion { get; set; }

        public string UUIDSutitucion { get; set; }

        /// <summary>
        /// These per-rate and per-tax totals are stored values set by whoever fills the record.
        /// Nothing in this class derives them from ImpuestoModel, ImpuestosTrasladados or
        /// Conceptos.
        /// </summary>
        public double TotalTrasladadoIVAExento { get; set; }

        public double TotalTrasladadoIVACero { get; set; }

        public double TotalTrasladadoIVAOcho { get; set; }

        public double TotalTrasladadoIVADieciseis { get; set; }

        public double TotalTrasladadoIVA { get; set; }

        public double TotalTrasladadoIEPS { get; set; }

        public double TotalRetenidoIVA { get; set; }

        public double TotalRetenidoIEPS { get; set; }

        public double TotalRetenidoISR { get; set; }

        public double TotalTrasladado { get; set; }

        public double TotalRetenidos { get; set; }

        public double TotalImpuestoLocalRetenidos { get; set; }

        public double TotalImpuestoLocalTrasladados { get; set; }

        public string Procedencia { get; set; }

        /// <summary>
        /// Defaults to an empty string rather than null, like Status.
        /// </summary>
        public string IdGuidComprobante { get; set; } = "";

        public string IsBlackList { get; set; }

        public EmisorModel Emisor
        {
            get { return _emisorModel; }
            set { _emisorModel = value; }
        }

        public InformacionGlobalModel InformacionGlobal
        {
            get { return _globalModel; }
            set { _globalModel = value; }
        }

        public ReceptorModel Receptor
        {
            get { return _receptorModel; }
            set { _receptorModel = value; }
        }

        public ComprobanteModel ComprobanteModell
        {
            get { return _comprobanteModel; }
            set { _comprobanteModel = value; }
        }

        /// <summary>
        /// With no value assigned, the getter returns a new empty CFDIRelacionadosModel on every
        /// read without storing it. Changes made to that returned object are therefore lost unless
        /// it is assigned back through the setter.
        /// </summary>
        public CFDIRelacionadosModel CFDIRelacionados
        {
            get
            {
                return _cFDIRelacionadosModel == null
                    ? new CFDIRelacionadosModel()
                    : _cFDIRelacionadosModel;
            }
            set { _cFDIRelacionadosModel = value; }
        }

        /// <summary>
        /// Wraps the public ListaCFDIRelacionads property rather than a private field, so both
        /// names read and write the same list. Only this name swaps null for a new empty list,
        /// again without storing it, so adding to that list while unassigned keeps nothing.
        /// </summary>
        public List<CFDIRelacionadosModel> ListaCFDIRelacionados
        {
            get
            {
                return ListaCFDIRelacionads == null
                    ? new List<CFDIRelacionadosModel>()
                    : ListaCFDIRelacionads;
            }
            set { ListaCFDIRelacionads = value; }
        }

        /// <summary>
        /// Same null handling as CFDIRelacionados: when unassigned, each read returns a separate
        /// new ImpuestoModel that is not kept.
        /// </summary>
        public ImpuestoModel ImpuestoModel
        {
            get
            {
                return _impuestoModel == null
                    ? new ImpuestoModel()
                    : _impuestoModel;
            }
            set { _impuestoModel = value; }
        }

        public ImpuestoLocalModel ImpuestoLocalModel
        {
            get { return _impuestoLocalModel; }
            set { _impuestoLocalModel = value; }
        }

        /// <summary>
        /// Starts as an empty list, unlike Conceptos and the Nominas lists, which stay null until
        /// assigned.
        /// </summary>
        public List<ImpuestosTrasladadosModel> ImpuestosTrasladados { get; set; } = new List<ImpuestosTrasladadosModel>();

        public List<ConceptoModel> Conceptos { get; set; }

        public string DescripcionesConceptos { get; set; }

        public string CFDIRelacionadosUUIDs { get; set; }

        public List<CFDIRelacionadosModel> ListaCFDIRelacionads { get; set; }

        /// <summary>
        /// Same null handling as CFDIRelacionados: an unassigned stamp reads as a new empty
        /// TimbreFiscalModel each time, and edits to it are not kept.
        /// </summary>
        public TimbreFiscalModel TimbreFiscal
        {
            get
            {
                return _timbreFiscalModel == null
                    ? new TimbreFiscalModel()
                    : _timbreFiscalModel;
            }
            set { _timbreFiscalModel = value; }
        }

        public LeyendasFiscalesModel LeyendasFiscales
        {
            get { return _leyendasFiscalesModel; }
            set { _leyendasFiscalesModel = value; }
        }

        public InstitucionesEducativasPrivadasModel InstitucionesEducativasPrivadas
        {
            get { return _institucionesEducativasPrivadasModel; }
            set { _institucionesEducativasPrivadasModel = value; }
        }

        public ParcialConstruccionModel ParcialConstruccion
        {
            get { return _parcialConstruccionModel; }
            set { _parcialConstruccionModel = value; }
        }

        public PagosModel Pagos { get; set; }

        public PagoModel Pago { get; set; }

        public List<NominaModel> Nominas12 { get; set; }

        public NominaModel Nomina12 { get; set; }

        /// <summary>
        /// The 1.1 payroll model has the same class name, NominaModel, as the imported 1.2 model,
        /// so it is written with its namespace path to tell the two apart.
        /// </summary>
        public List<Model.Nomina._1_1.NominaModel> Nominas11 { get; set; }

        public Model.Nomina._1_1.NominaModel Nomina11 { get; set; }

        public IEnumerable<CFDILocalModel> CFDILocal { get; set; }

        public IEnumerable<CFDISatModel> CFDISAT { get; set; }

        public string FechaCertificado { get; set; }

        public TotalesModel TotalesPagosModel { get; set; }
    }
}
