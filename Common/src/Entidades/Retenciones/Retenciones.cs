/*
 * Defines the entities for the detail sections of a withholding document. These cover the
 * reporting period, the totals and each withheld tax, plus one class per complement: dividends,
 * interest, mortgage interest, disposals, derivatives, prizes, trust leases and platform services,
 * with the service details. Every class carries a UUID and a Procedencia. All but
 * DetalleDelServicio carry a link identifier (IdGuiRetencion, IdGuidDividendo,
 * IdGuidTotalesRetencion or IdGuidServiciosPlataformasTecnologica), which, like UUID, passes
 * through ConvertToLower.UUID when set and when read. Every uuid backing field is public, so a
 * direct write to it bypasses the setter but not the getter.
 */
using System;
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;

namespace Common.src.Entidades.Retenciones
{
    public class ArrendamientoEnFideicomiso
    {
        public string uuid;
        private string idGuiRetencion;

        public string Version { get; set; }
        public string IdGuiRetencion
        {
            get { return ConvertToLower.UUID(idGuiRetencion); }
            set { idGuiRetencion = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// The amounts are independent doubles; nothing here derives one from another, so
        /// MontTotRet is stored exactly as given.
        /// </summary>
        public double PagProvEfecPorFiduc { get; set; }
        public double RendimFideicom { get; set; }
        public double DeduccCorresp { get; set; }
        public double MontTotRet { get; set; }
        public double MontResFiscDistFibras { get; set; }
        public double MontOtrosConceptDistr { get; set; }
        public string DescrMontOtrosConceptDistr { get; set; }

        /// <summary>
        /// Validation reads UUID through its getter, so Required and the 36-character limit apply
        /// to the converted value; the same holds for every class in this file.
        /// </summary>
        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    /// <summary>
    /// Has no link identifier of its own, so a row can be matched to its document only through
    /// UUID.
    /// </summary>
    public class DetalleDelServicio
    {
        public string uuid;

        public string FormaPagoServ { get; set; }
        public string TipoDeServ { get; set; }
        public string SubTipServ { get; set; }
        public string RFCTerceroAutorizado { get; set; }
        /// <summary>
        /// FechaServ is a non-nullable DateTime, so a service that is never given a date holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime FechaServ { get; set; }
        public double PrecioServSinIVA { get; set; }
        public double ImpuestosTrasladadosBase { get; set; }
        /// <summary>
        /// The transferred tax is flattened into five ImpuestosTrasladados properties, so each
        /// instance carries at most one transferred tax.
        /// </summary>
        public string ImpuestosTrasladadosImpuesto { get; set; }
        public string ImpuestosTrasladadosTipoFactor { get; set; }
        public double ImpuestosTrasladadosTasaCuota { get; set; }
        public double ImpuestosTrasladadosImporte { get; set; }
        public double ImpContrib { get; set; }
        public string EntidadDondePagaLaContribucion { get; set; }
        public double ComisionDelServicioBase { get; set; }
        /// <summary>
        /// ComisionDelServicioPorcentaje is text while its base and amount are doubles, so it must
        /// be parsed before any arithmetic with them.
        /// </summary>
        public string ComisionDelServicioPorcentaje { get; set; }
        public double ComisionDelServicioImporte { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class Dividendo
    {
        public string uuid;

        /// <summary>
        /// Dividendo links through IdGuidDividendo instead of the IdGuiRetencion used by several
        /// sibling classes.
        /// </summary>
        private string idGuidDividendo;

        public string IdGuidDividendo
        {
            get { return ConvertToLower.UUID(idGuidDividendo); }
            set { idGuidDividendo = ConvertToLower.UUID(value); }
        }

        public double ProporcionRem { get; set; }
        public string CveTipDivOUtil { get; set; }
        public string TipoSocDistrDiv { get; set; }
        public double MontISRAcredRetMexico { get; set; }
        public double MontISRAcredRetExtranjero { get; set; }
        public double MontRetExtDivExt { get; set; }
        public double MontISRAcredNal { get; set; }
        public double MontDivAcumNal { get; set; }
        public double MontDivAcumExt { get; set; }
        public string Version { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class Enajenacion
    {
        public string uuid;
        private string idGuiRetencion;

        public string Version { get; set; }
        public string IdGuiRetencion
        {
            get { return ConvertToLower.UUID(idGuiRetencion); }
            set { idGuiRetencion = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// Ganancia and Perdida are two separate doubles rather than one signed value, so both can
        /// be set on the same instance.
        /// </summary>
        public string ContratoIntermediacion { get; set; }
        public double Ganancia { get; set; }
        public double Perdida { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class Interes
    {
        public string uuid;
        private string idGuiRetencion;

        public string Version { get; set; }
        public string IdGuiRetencion
        {
            get { return ConvertToLower.UUID(idGuiRetencion); }
            set { idGuiRetencion = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// SistFinanciero, RetiroAORESRetInt and OperFinancDerivad are kept as text, so any test on
        /// them compares exact strings.
        /// </summary>
        public string SistFinanciero { get; set; }
        public string RetiroAORESRetInt { get; set; }
        public string OperFinancDerivad { get; set; }
        public double MontIntReal { get; set; }
        public double MontIntNominal { get; set; }
        /// <summary>
        /// This Perdida has the same name as the one on Enajenacion but is its own property,
        /// because these classes share no base type.
        /// </summary>
        public double Perdida { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class InteresesHipotecario
    {
        public string uuid;
        private string idGuiRetencion;

        public string Version { get; set; }
        public string IdGuiRetencion
        {
            get { return ConvertToLower.UUID(idGuiRetencion); }
            set { idGuiRetencion = ConvertToLower.UUID(value); }
        }
        public string CreditoDeInstFinanc { get; set; }
        /// <summary>
        /// SaldoInsoluto and the interest totals are doubles, so sums of them carry binary
        /// rounding; for example, 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        public double SaldoInsoluto { get; set; }
        public double PropDeducDelCredit { get; set; }
        public double MontTotIntNominalesDev { get; set; }
        public double MontTotIntNominalesDevYPag { get; set; }
        public double MontTotIntRealPagDeduc { get; set; }
        public string NumContrato { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class OperacionesConDerivado
    {
        public string uuid;
        private string idGuiRetencion;

        public string Version { get; set; }
        public string IdGuiRetencion
        {
            get { return ConvertToLower.UUID(idGuiRetencion); }
            set { idGuiRetencion = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// The accumulated gain and the deductible loss are two doubles, and neither is derived
        /// from the other.
        /// </summary>
        public double MontGanAcum { get; set; }
        public double MontPerdDed { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    /// <summary>
    /// Periodo has no Version property, as is also true of DetalleDelServicio and the two totals
    /// classes.
    /// </summary>
    public class Periodo
    {
        public string uuid;
        private string idGuiRetencion;
        public string IdGuiRetencion
        {
            get { return ConvertToLower.UUID(idGuiRetencion); }
            set { idGuiRetencion = ConvertToLower.UUID(value); }
        }

        /// <summary>
        /// MesIni, MesFin and Ejercicio are strings, so an ordinal text comparison puts "10" before
        /// "9". A month range check therefore needs them converted to numbers.
        /// </summary>
        public string MesIni { get; set; }
        public string MesFin { get; set; }
        public string Ejercicio { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class Premio
    {
        public string uuid;
        private string idGuiRetencion;

        public string Version { get; set; }
        public string IdGuiRetencion
        {
            get { return ConvertToLower.UUID(idGuiRetencion); }
            set { idGuiRetencion = ConvertToLower.UUID(value); }
        }
        public string EntidadFederativa { get; set; }
        /// <summary>
        /// The total and its taxed and exempt parts are stored separately, and nothing here checks
        /// that the parts add up. For example, a total of 1000 with 600 taxed and 300 exempt is
        /// held as given.
        /// </summary>
        public double MontTotPago { get; set; }
        public double MontTotPagoGrav { get; set; }
        public double MontTotPagoExent { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class ServiciosPlataformasTecnologica
    {
        public string uuid;

        private string idGuidServiciosPlataformasTecnologica;

        public string IdGuidServiciosPlataformasTecnologica
        {
            get { return ConvertToLower.UUID(idGuidServiciosPlataformasTecnologica); }
            set { idGuidServiciosPlataformasTecnologica = ConvertToLower.UUID(value); }
        }

        public string Periodicidad { get; set; }
        /// <summary>
        /// Periodicidad and NumServ are strings, and only the monetary totals below are doubles.
        /// </summary>
        public string NumServ { get; set; }
        public double MonTotServSIVA { get; set; }
        public double TotalIVATrasladado { get; set; }
        public double TotalIVARetenido { get; set; }
        public double TotalISRRetenido { get; set; }
        public double DifIVAEntregadoPrestServ { get; set; }
        /// <summary>
        /// The platform totals are stored as given; nothing here computes MonTotServSIVA or the tax
        /// totals from DetalleDelServicio rows.
        /// </summary>
        public double MonTotalporUsoPlataforma { get; set; }
        public double MonTotalContribucionGubernamental { get; set; }
        public string Version { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    /// <summary>
    /// TotalesRetencion and TotalesRetencionImpuestoRetenido both have an IdGuidTotalesRetencion
    /// property that goes through the same ConvertToLower.UUID call, so equal input text yields
    /// equal stored text in both classes.
    /// </summary>
    public class TotalesRetencion
    {
        public string uuid;

        private string idGuidTotalesRetencion;

        public string IdGuidTotalesRetencion
        {
            get { return ConvertToLower.UUID(idGuidTotalesRetencion); }
            set { idGuidTotalesRetencion = ConvertToLower.UUID(value); }
        }

        public double MontoTotOperacion { get; set; }
        public double MontoTotGrav { get; set; }
        public double MontoTotExent { get; set; }
        public double MontoTotRet { get; set; }
        /// <summary>
        /// UtilidadBimestral and ISRCorrespondiente are plain doubles, stored as given with neither
        /// derived from the other.
        /// </summary>
        public double UtilidadBimestral { get; set; }
        public double ISRCorrespondiente { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    public class TotalesRetencionImpuestoRetenido
    {
        public string uuid;

        private string idGuidTotalesRetencion;

        public string IdGuidTotalesRetencion
        {
            get { return ConvertToLower.UUID(idGuidTotalesRetencion); }
            set { idGuidTotalesRetencion = ConvertToLower.UUID(value); }
        }

        /// <summary>
        /// Each instance carries one withheld tax: its base, tax code, amount and payment type.
        /// </summary>
        public double BaseRet { get; set; }
        public string ImpuestoRet { get; set; }
        /// <summary>
        /// MontoRet is not computed from BaseRet; both are assigned separately.
        /// </summary>
        public double MontoRet { get; set; }
        public string TipoPagoRet { get; set; }

        [Required(ErrorMessage = "El UUID es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }
}
