/*
 * Names the XML pieces of withholding complements. For each complement, a constant in capitals
 * gives its element name and the mixed-case constants after it give attribute names. Some
 * complements also have a namespace URI and fragments for error messages.
 */
namespace Common.src.Constants
{
    /// <summary>
    /// Attribute names, element names and namespaces that the withholding complement readers look
    /// up, and the texts their error messages use.
    /// </summary>
    public static class CFDIIOConstants
    {
        public const string C_CFDI32_Deserialize = "deserializar";
        public const string C_Version = "Version";

        public const string C_INTERESES = "Intereses";
        public const string C_SistFinanciero = "SistFinanciero";
        public const string C_RetiroAORESRetInt = "RetiroAORESRetInt";
        public const string C_OperFinancDerivad = "OperFinancDerivad";
        public const string C_MontIntNominal = "MontIntNominal";
        public const string C_MontIntReal = "MontIntReal";
        public const string C_Perdida = "Perdida";

        public const string C_INTERESESHIPOTECARIOS = "InteresesHipotecarios";
        public const string C_CreditoDeInstFinanc = "CreditoDeInstFinanc";
        public const string C_SaldoInsoluto = "SaldoInsoluto";
        public const string C_PropDeducDelCredit = "PropDeducDelCredit";
        public const string C_MontTotIntNominalesDev = "MontTotIntNominalesDev";
        public const string C_MontTotIntNominalesDevYPag = "MontTotIntNominalesDevYPag";
        public const string C_MontTotIntRealPagDeduc = "MontTotIntRealPagDeduc";
        public const string C_NumContrato = "NumContrato";

        public const string C_OPERACIONESCONDERIVADOS = "OperacionesConDerivados";
        public const string C_MontGanAcum = "MontGanAcum";
        public const string C_MontPerdDed = "MontPerdDed";

        /// <summary>
        /// Starts with a space and uses " | " separators, the same layout as the section names
        /// inside the ComercioExterior log messages.
        /// </summary>
        public const string C_COMPLEMENTO_PagosAExtranjeros = " Complemento | PagosAExtranjeros";
        public const string C_EsBenefEfectDelCobro = "EsBenefEfectDelCobro";
        public const string C_PagosAExtranjeros_Beneficiario = "Beneficiario";
        public const string C_PagosAExtranjeros_NoBeneficiario = "NoBeneficiario";
        /// <summary>
        /// Namespace-aware lookups match only elements in exactly this URI. An element under
        /// another URI is not found even when its local name is right.
        /// </summary>
        public const string C_PagosAExtranjeros_Namespace = "http://www.sat.gob.mx/esquemas/retencionpago/1/pagosaextranjeros";

        public const string C_ENTIDADFEDERATIVA = "EntidadFederativa";
        public const string C_MontTotPago = "MontTotPago";
        public const string C_MontTotPagoGrav = "MontTotPagoGrav";
        public const string C_MontTotPagoExent = "MontTotPagoExent";

        public const string C_COMPLEMENTO_ServiciosPlataformasTecnologicas = " Complemento | ServiciosPlataformasTecnologicas";
        public const string C_Periodicidad = "Periodicidad";
        /// <summary>
        /// XML names are case sensitive, so what counts is the value MonTotServSIVA, not the
        /// spelling of the constant's name.
        /// </summary>
        public const string C_MonTotservSIVA = "MonTotServSIVA";
        public const string C_TotalIVATrasladado = "TotalIVATrasladado";
        public const string C_TotalIVARetenido = "TotalIVARetenido";
        public const string C_TotalISRRetenido = "TotalISRRetenido";
        public const string C_DifIVAEntregadoPrestServ = "DifIVAEntregadoPrestServ";
        public const string C_MonTotalporUsoPlataforma = "MonTotalporUsoPlataforma";
        public const string C_MonTotalContribucionGubernamental = "MonTotalContribucionGubernamental";
    }
}
