/*
 * Gives each report kind one number from 0 to 25. Every other name of a kind is defined by
 * reference to its first member, so aliases always compare equal and move with it if it is
 * renumbered. Enum.Parse accepts any alias and yields the shared value. ToString on such a value
 * may return any of its names, so code needing one specific name must not rely on it.
 */
namespace Common.src.Enum
{
    /// <summary>
    /// Report kinds. One value drives both MappingComprobanteFactory (which reads the Reporte*
    /// names) and ReporteadorSAT (which reads the factory names); the screens use the short names.
    /// The names of one kind are aliases of the same value.
    /// </summary>
    public enum TipoReportes
    {
        /// <summary>
        /// Zero is also the default of an unassigned TipoReportes, so an unset kind reads as the
        /// complete report.
        /// </summary>
        ReporteCompleto = 0,
        Comprobante_Fiscal = ReporteCompleto,
        Estandarized = ReporteCompleto,
        COMPLETO = ReporteCompleto,

        ReporteMetadata = 1,
        Catalogo_Metadatos = ReporteMetadata,
        Metadata = ReporteMetadata,
        METADATA = ReporteMetadata,

        ReporteConceptos = 2,
        Conceptos = ReporteConceptos,
        PARTIDAS = ReporteConceptos,

        ReporteCFDIRelacionado = 3,
        CDI_Relacionados = ReporteCFDIRelacionado,
        CFDIRelacionado = ReporteCFDIRelacionado,
        RELACIONADOS = ReporteCFDIRelacionado,
        RelacionedosCFDIXLS = ReporteCFDIRelacionado,

        ReportePagos = 4,
        Pago_v1 = ReportePagos,
        ComplementoPago = ReportePagos,
        PAGOS = ReportePagos,

        ReporteNomina12 = 5,
        Complemento_Nomina = ReporteNomina12,
        Nomina = ReporteNomina12,
        NOMINA = ReporteNomina12,

        ReporteCompletoDesglosadoIVATrasladado = 6,
        Complemento_Desglosado_Trasladado = ReporteCompletoDesglosadoIVATrasladado,
        CompletoDesgIVAEspecializado = ReporteCompletoDesglosadoIVATrasladado,

        ReporteComplementoParcialConstruccion = 7,
        Complemento_ServicioParcialConstruccion = ReporteComplementoParcialConstruccion,
        CompletoServiciosParcialesDeConstruccion = ReporteComplementoParcialConstruccion,

        ReporteConceptosTerceros = 8,
        Conceptos_CT_v3_3 = ReporteConceptosTerceros,
        ConceptosCuentaTercero = ReporteConceptosTerceros,

        ReporteConceptosTercerosClave = 9,
        Conceptos_CT_Clave_v3_3 = ReporteConceptosTercerosClave,
        ConceptosCuentaTerceroPorClavesColumna = ReporteConceptosTercerosClave,

        ReporteConceptosTercerosClaveFila = 10,
        Conceptos_CT_FilaClave_v3_3 = ReporteConceptosTercerosClaveFila,

        ReporteCompletoEspecialV3 = 11,
        Complemento_Nomina_V3_3 = ReporteCompletoEspecialV3,
        Prinofen = ReporteCompletoEspecialV3,

        ReporteCompletoV3 = 12,
        Concepto_Cuenta_Terceros_v3_3 = ReporteCompletoV3,
        Prinofen40 = ReporteCompletoV3,

        ReporteCompletoImpuestosLocalesV3 = 13,
        Impuestos_Locales_v3_3 = ReporteCompletoImpuestosLocalesV3,
        ImpuestosLocales = ReporteCompletoImpuestosLocalesV3,

        ReporteCompletoImpuestosLocalesTodosV3 = 14,
        Impuestos_Locales_v4_0 = ReporteCompletoImpuestosLocalesTodosV3,
        ReporteSinOCon_ImpuestosLocales = ReporteCompletoImpuestosLocalesTodosV3,
        Prinofen3 = ReporteCompletoImpuestosLocalesTodosV3,

        ReportePersonalizado = 15,
        FormatoPersonalizado = ReportePersonalizado,
        PERSONALIZADO = ReportePersonalizado,

        /// <summary>
        /// Kinds 16 and 17 have no aliases and can be reached only by these names.
        /// </summary>
        ReporteOmegaNomina = 16,

        ReporteMetadataServicioSat = 17,

        ReporteNorvinix = 18,
        Comercializadora_Norvinix_v3_3 = ReporteNorvinix,
        Norvinix = ReporteNorvinix,

        Conceptos_CT_Dolar_Peso_v3_3 = 19,
        PrinofenConversion = Conceptos_CT_Dolar_Peso_v3_3,

        Institucion_educativa_privada_v3_3 = 20,
        InstitucionesEducativasPrivadas = Institucion_educativa_privada_v3_3,

        /// <summary>
        /// CSV, EMPLEADOS and REPORTE_EMPLEADOS resolve to Catalogo (21), which is a different
        /// value from the Catalogo_Metadatos alias of 1.
        /// </summary>
        Catalogo = 21,
        REPORTE_EMPLEADOS = Catalogo,
        EMPLEADOS = Catalogo,
        CSV = Catalogo,

        Complemento_Comprobante_Fiscal_Pago_v1 = 22,
        RecepcionPagos = Complemento_Comprobante_Fiscal_Pago_v1,
        /// <summary>
        /// All is only an alias of 22, not a combination of kinds. The enum has no Flags attribute,
        /// and no value covers every report.
        /// </summary>
        All = Complemento_Comprobante_Fiscal_Pago_v1,

        Complemento_Comprobante_De_Pago_v2 = 23,
        PAGOS_FILA_TODAS_ESPECIALIZADO = Complemento_Comprobante_De_Pago_v2,

        /// <summary>
        /// Black_List (24) has no alias, while Retenciones_v1 (25) also answers to
        /// REPORTE_RETENCIONES.
        /// </summary>
        Black_List = 24,

        Retenciones_v1 = 25,
        REPORTE_RETENCIONES = Retenciones_v1
    }
}
