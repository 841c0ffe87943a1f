/*
 * Gathers everything about one withholding document: header data such as issuer, receiver, dates,
 * amounts, certificate, seals and status, one slot for each complement (period, dividends,
 * platform services, mortgage interest, prizes, sale, derivatives, interest, trust leasing and
 * totals), and the fiscal stamp. Each slot is a plain get/set property over a field, so a missing
 * complement stays null. The stamp getter is the exception: it returns a fresh empty
 * TimbreFiscalModel instead of null.
 */
using Common.src.Model.Retencion;
using SqlKata;
using System;

namespace Common.src.Model
{
    public class RetencionModel
    {
        public string URILogoPDF { get; set; }
        public string Version { get; set; } = "";
        /// <summary>
        /// Path is a public field that defaults to "", not a property.
        /// </summary>
        public string Path = "";
        public string Nacionalidad { get; set; } = "";
        public string Curp { get; set; } = "";
        public string URL { get; set; } = "";
        public string TipoDato { get; set; } = "";
        public string Movimiento { get; set; } = "";
        public string RFC_Emisor { get; set; } = "";
        public string RazonSocialEmisor { get; set; } = "";
        public string RFC_Receptor { get; set; } = "";
        public string RazonSocialReceptor { get; set; } = "";
        public string PacCertificador { get; set; } = "";
        /// <summary>
        /// FechaCancelacion is kept as text, while the other dates are DateTime.
        /// </summary>
        public string FechaCancelacion { get; set; }
        public string Tipo { get; set; } = "";
        /// <summary>
        /// Fecha is a public field. It, FechaEmision and FechaCertificacion hold DateTime.MinValue
        /// until set.
        /// </summary>
        public DateTime Fecha;
        public string Serie { get; set; } = "";
        public string Folio { get; set; } = "";
        public DateTime FechaEmision { get; set; }
        public DateTime FechaCertificacion { get; set; }
        public string CveRetenc { get; set; } = "";
        public double Subtotal { get; set; }
        public double Descuento { get; set; }
        public double Total { get; set; }
        public double MontoTotalOperacion { get; set; }
        public double MontoTotalGravado { get; set; }
        public double MontoTotalExento { get; set; }
        public double MontoTotalRetenido { get; set; }
        public string NoCertificado { get; set; } = "";
        public string Certificado { get; set; } = "";
        public string Sello { get; set; } = "";
        public string DescRetenc { get; set; } = "";
        public string Estatus { get; set; } = "";
        public string IndexImagen { get; set; } = "";
        public string LugarExpedicion { get; set; } = "";
        public string MesIni { get; set; }
        public string MesFin { get; set; }
        public string Ejercicio { get; set; }
        public double UtilidadBimestral { get; set; }
        public double ISRCorrespondiente { get; set; }
        public double TotalTrasladado { get; set; }

        /// <summary>
        /// Emisor and Receptor wrap private fields with no extra logic and start null.
        /// </summary>
        private EmisorModel _emisorModel;
        public EmisorModel Emisor
        {
            get { return _emisorModel; }
            set { _emisorModel = value; }
        }
        private ReceptorModel _receptorModel;
        public ReceptorModel Receptor
        {
            get { return _receptorModel; }
            set { _receptorModel = value; }
        }
        private PeriodoModel PeriodoModel;
        public PeriodoModel Periodo
        {
            get { return PeriodoModel; }
            set { PeriodoModel = value; }
        }
        private DividendoModel DividendosModel;
        public DividendoModel Dividendos
        {
            get { return DividendosModel; }
            set { DividendosModel = value; }
        }
        private ServiciosPlataformasTecnologicaModel ServiciosPlataformasTecnologicaModel;
        public ServiciosPlataformasTecnologicaModel ServiciosPlataformasTecnologicas
        {
            get { return ServiciosPlataformasTecnologicaModel; }
            set { ServiciosPlataformasTecnologicaModel = value; }
        }
        private InteresesHipotecariosModel InteresesHipotecario;
        public InteresesHipotecariosModel InteresesHipotecarios
        {
            get { return InteresesHipotecario; }
            set { InteresesHipotecario = value; }
        }
        private PremioModel PremioModel;
        public PremioModel Premios
        {
            get { return PremioModel; }
            set { PremioModel = value; }
        }
        private EnajenacionModel EnajenacionModel;
        public EnajenacionModel Enajenacion
        {
            get { return EnajenacionModel; }
            set { EnajenacionModel = value; }
        }
        private OperacionesConDerivadosModel OperacionesConDerivadoModel;
        public OperacionesConDerivadosModel OperacionesConDerivados
        {
            get { return OperacionesConDerivadoModel; }
            set { OperacionesConDerivadoModel = value; }
        }
        private InteresModel InteresModel;
        public InteresModel Intereses
        {
            get { return InteresModel; }
            set { InteresModel = value; }
        }
        private ArrendamientoEnFideicomisoModel ArrendamientoEnFideicomisoModel;
        public ArrendamientoEnFideicomisoModel ArrendamientoEnFideicomiso
        {
            get { return ArrendamientoEnFideicomisoModel; }
            set { ArrendamientoEnFideicomisoModel = value; }
        }
        /// <summary>
        /// This backing field is public, unlike the other complement fields, so it and
        /// TotalesRetencion are two routes to the same object.
        /// </summary>
        public TotalesRetencionModel TotalesRetencionModel;
        public TotalesRetencionModel TotalesRetencion
        {
            get { return TotalesRetencionModel; }
            set { TotalesRetencionModel = value; }
        }
        private TimbreFiscalModel _timbreFiscalModel;

        /// <summary>
        /// UUID is a public field separate from TimbreFiscal.UUID, and the class does not copy one
        /// into the other.
        /// </summary>
        public string UUID;
        public TimbreFiscalModel TimbreFiscal
        {
            // With no stamp assigned, every read builds a new empty TimbreFiscalModel, so callers
            // never see null but changes to that instance are lost; for example,
            // m.TimbreFiscal.Version = "x" on an unset stamp leaves m unchanged until a stamp is
            // assigned.
            get { return _timbreFiscalModel == null ? new TimbreFiscalModel() { } : _timbreFiscalModel; }
            set { _timbreFiscalModel = value; }
        }
        public string TipoPago { get; set; }
        /// <summary>
        /// DateTime.Now is read when the instance is built, so FechaProcesado records the creation
        /// time unless overwritten.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
    }
}
