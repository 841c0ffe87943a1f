/*
 * Sends PDF generation to a per-type layout factory: the switch on Parametros.TipoPDF creates the
 * matching factory and delegates to its select. That factory then picks a layout by version or,
 * for summaries, by where the data came from. ImplPDF.generar and its async variants call this
 * once per document. Before the call they fill TipoPDF, the version fields, Configuracion and the
 * comprobante or withholding model on the same Parametros, because the nested factories read those
 * fields instead of taking arguments. Exceptions from the nested factories propagate unchanged.
 */
using System;
using Common.src.Enum;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Exceptions;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.src.Factories.Nomina;
using VersionImpresaPDF.src.Factories.Pagos;
using VersionImpresaPDF.src.Factories.Resuemen;
using VersionImpresaPDF.src.Factories.Retenciones;
using VersionImpresaPDF.src.Factories.Retenciones.ArrendamientoEnFideicomiso;
using VersionImpresaPDF.src.Factories.Retenciones.Dividendos;
using VersionImpresaPDF.src.Factories.Retenciones.Enajenacion;
using VersionImpresaPDF.src.Factories.Retenciones.Intereses;
using VersionImpresaPDF.src.Factories.Retenciones.Intereses_Hipotecarios;
using VersionImpresaPDF.src.Factories.Retenciones.OperacionesConDerivados;
using VersionImpresaPDF.src.Factories.Retenciones.Premios;
using VersionImpresaPDF.src.Factories.Retenciones.ServiciosPlataformasTecnologicas;

namespace VersionImpresaPDF.Factories
{
    /// <summary>
    /// Maps Parametros.TipoPDF to its layout factory; TipoPDF must be set by ImplPDF before select
    /// is called.
    /// </summary>
    public class TipoPDFRepository : ITipoPDFRepository
    {
        /// <summary>
        /// A new factory is built on every call and nothing is cached in this class, so the result
        /// depends only on the Parametros passed in.
        /// </summary>
        public IPDF select(Parametros parametros)
        {
            IPDF iPDF = null;
            try
            {
                // Eight withholding complement types plus plain Retencion have their own cases
                // here. ImplPDF.selectTipoPDF checks the complements in a fixed order, so a
                // document with several complements reaches only the first one's case.
                switch (parametros.TipoPDF)
                {
                    case TipoPDF.Completo:
                        iPDF = new CompletoTipoVersionFactory().select(parametros);
                        break;
                    case TipoPDF.Nomina:
                        iPDF = new NominaTipoVersionNominaFactory().select(parametros);
                        break;
                    case TipoPDF.Pagos:
                        // Pagos is reached only for 3.3 and 4.0 documents whose type letter is P,
                        // in either case.
                        iPDF = new PagosTipoVersionFactory().select(parametros);
                        break;
                    case TipoPDF.Resumen:
                        // Summaries are chosen by where the data came from (TipoProcedencia), not
                        // by version.
                        iPDF = new ResumenTipoProcedencia().select(parametros);
                        break;
                    case TipoPDF.Retencion:
                        // Plain Retencion is the fallback when a withholding document carries none
                        // of the checked complements. Withholding cases come from
                        // generarRetencionAsync, which sets TipoVersionRetencion and
                        // RetencionModel rather than ComprobanteModel.
                        iPDF = new CompletoTipoVersionRetencionFactory().select(parametros);
                        break;
                    case TipoPDF.Dividendos:
                        iPDF = new CompletoTipoVersionRetencionDividendosFactory().select(parametros);
                        break;
                    case TipoPDF.Intereses:
                        iPDF = new CompletoTipoVersionRetencionInteresesFactory().select(parametros);
                        break;
                    case TipoPDF.Premios:
                        iPDF = new CompletoTipoVersionRetencionPremiosFactory().select(parametros);
                        break;
                    case TipoPDF.Enajenacion:
                        iPDF = new CompletoTipoVersionRetencionEnajenacionFactory().select(parametros);
                        break;
                    case TipoPDF.ArrendamientoEnFideicomiso:
                        iPDF = new CompletoTipoVersionRetencionArrendamientoEnFideicomisoFactory().select(parametros);
                        break;
                    case TipoPDF.OperacionesConDerivados:
                        iPDF = new CompletoTipoVersionRetencionOperacionesConDerivadosFactory().select(parametros);
                        break;
                    case TipoPDF.ServiciosPlataformasTecnologicas:
                        iPDF = new CompletoTipoVersionRetencionServiciosPlataformasTecnologicasFactory().select(parametros);
                        break;
                    case TipoPDF.Interes_Hipotecarios:
                        iPDF = new CompletoTipoVersionRetencionInteresesHipotecariosFactory().select(parametros);
                        break;
                    default:
                        // A TipoPDF with no case here, including an unset default, fails instead
                        // of rendering a blank document.
                        throw new TipoPDFExceptions("Tipo de PDF no permitida.");
                }
            }
            catch (Exception) { throw; }

            // The caller then runs generar, save and Dispose on this object, in that order.
            return iPDF;
        }
    }
}
