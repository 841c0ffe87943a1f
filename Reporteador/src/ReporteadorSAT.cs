/*
 * Maps each TipoReportes value to the factory that builds that report, so callers pick a report
 * kind and get an IReporter without naming the concrete types. The private constructor fills the
 * map eagerly with a new instance of each listed factory. InitializeFactories is the public way to
 * get an instance, and ExecuteCreation is the only lookup. Some kinds share a factory type: both
 * Impuestos_Locales versions use the V33 factory, and both comprobante-de-pago kinds use
 * ReporteComprobantesPagosFactory, each with its own instance.
 */
using System.Collections.Generic;
using Common.src.Enum;
using Reporteador.src.CDIRelacinados;
using Reporteador.src.Completo;
using Reporteador.src.IO.Completo_desglosado_IVA_Trasladado;
using Reporteador.src.Conceptos;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoConversionDolarPeso.Todas;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializadoTodos_2.Todas;
using Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion;
using Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V3._3;
using Reporteador.src.IO.Completo.XLSX.Especializados.Norvinix;
using Reporteador.src.IO.Completo.XLSX.Especializados.InstitucionesEducativasPrivadas;
using Reporteador.src.IO.ReportePersonalizado;
using Reporteador.src.IO.Retenciones;
using Reporteador.src.Nomina;
using Reporteador.src.Pagos;
using Reporteador.src.Reportes.BlackList;
using Reporteador.src.Reportes.Catalogos;
using Reporteador.src.Reportes.ComprobantesPagos;
using Reporteador.src.Reportes.Metadatos;

namespace Reporteador.src
{
    public class ReporteadorSAT
    {
        /// <summary>
        /// Keyed by report kind and read-only once the constructor has run, so the set of supported
        /// kinds stays fixed for the life of the instance.
        /// </summary>
        private readonly Dictionary<TipoReportes, IReporteadorFactory> _factories;

        /// <summary>
        /// Private, so instances come only from InitializeFactories; every call builds a fresh set
        /// of factory objects.
        /// </summary>
        private ReporteadorSAT()
        {
            // A collection initializer calls Add for each entry, so listing the same TipoReportes
            // twice throws ArgumentException at construction instead of overwriting the earlier
            // factory.
            _factories = new Dictionary<TipoReportes, IReporteadorFactory>
            {
                {TipoReportes.Comprobante_Fiscal, new CompletoFactory()},
                {
                    TipoReportes.Complemento_Nomina_V3_3,
                    new src.IO.Completo.XLSX.Especializados.Completo.ReporteCompletoEspecializadoV33_1_Factory()
                },
                {
                    TipoReportes.Concepto_Cuenta_Terceros_v3_3,
                    new src.IO.Completo.XLSX.Especializados.CompletoEspecializadoTodos_2.Todas
                        .ReporteCompletoEspecializado_2_Factory()
                },
                {
                    TipoReportes.Impuestos_Locales_v3_3,
                    new src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V3._3
                        .ReporteCompletoImpuestosLocalesV33Factory()
                },
                {
                    TipoReportes.Impuestos_Locales_v4_0,
                    new src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V3._3
                        .ReporteCompletoImpuestosLocalesV33Factory()
                },
                {TipoReportes.Complemento_Desglosado_Trasladado, new CompletoDesglosadoIVATrasladadoFactory()},
                {
                    TipoReportes.Complemento_ServicioParcialConstruccion,
                    new ReporterCompletoServicioParcialConstruccionFactory()
                },
                {TipoReportes.Conceptos, new ConceptosFactory()},
                {
                    TipoReportes.Conceptos_CT_v3_3,
                    new src.IO.ConceptosCuentaTerceros.ConceptosCuentaTercerosFactory()
                },
                {
                    TipoReportes.Conceptos_CT_Clave_v3_3,
                    new src.IO.ConceptosCuentaTercerosClave.ConceptosCuentaTercerosClaveFactory()
                },
                {
                    TipoReportes.Conceptos_CT_FilaClave_v3_3,
                    new src.IO.ConceptosCuentaTercerosFilaClave
                        .ConceptosCuentaTercerosFilaClaveFactory()
                },
                {TipoReportes.CDI_Relacionados, new ReporteCFDIRelacionadoFactory()},
                {TipoReportes.Pago_v1, new ReportePagosFactory()},
                {TipoReportes.Complemento_Nomina, new ReporteNominaFactory()},
                {TipoReportes.Catalogo_Metadatos, new MetadatosFactory()},
                {TipoReportes.Catalogo, new CatalogosFactory()},
                {TipoReportes.Complemento_Comprobante_Fiscal_Pago_v1, new ReporteComprobantesPagosFactory()},
                {TipoReportes.Complemento_Comprobante_De_Pago_v2, new ReporteComprobantesPagosFactory()},
                {TipoReportes.Black_List, new ReporteBlackListFactory()},
                {TipoReportes.FormatoPersonalizado, new PersonalizadoFactory()},
                {
                    TipoReportes.Conceptos_CT_Dolar_Peso_v3_3,
                    new src.IO.Completo.XLSX.Especializados.CompletoConversionDolarPeso.Todas
                        .ReporteCompletoEspecializadoDolarPeso_Factory()
                },
                {
                    TipoReportes.Institucion_educativa_privada_v3_3,
                    new src.IO.Completo.XLSX.Especializados.InstitucionesEducativasPrivadas
                        .ReporteInstitucionesEducativasPrivadas_Factory()
                },
                {
                    TipoReportes.Comercializadora_Norvinix_v3_3,
                    new src.IO.Completo.XLSX.Especializados.Norvinix.ReporteNorvinix_Factory()
                },
                {TipoReportes.Retenciones_v1, new ReporteRetencionFactory()}
            };
        }

        /// <summary>
        /// Returns a new ReporteadorSAT each time and caches nothing, so a caller that wants to
        /// reuse the factories must keep the returned object.
        /// </summary>
        public static ReporteadorSAT InitializeFactories()
        {
            return new ReporteadorSAT();
        }

        /// <summary>
        /// Dispatches on action and passes parametros unchanged to the matching factory's build,
        /// returning whatever reporter that factory creates.
        /// </summary>
        public IReporter ExecuteCreation(TipoReportes action, ParametrosReportes parametros)
        {
            // The dictionary indexer throws KeyNotFoundException for any TipoReportes value that
            // has no entry in the map.
            return _factories[action].build(parametros);
        }
    }
}
