/*
 * Maps a version and report type, both captured once in the constructor, to one full-report object
 * for local taxes. Versions 3.3 and 4.0 each get their own class, while AMBOS splits further on
 * the report type. Any unlisted version throws.
 */
using Common.src.Enum;
using Reporteador.src.Completo;
using Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V4._0;
using Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.Todas;
using System;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V3._3
{
    public class ReporteCompletoImpuestosLocalesV33_XLSX_Factory
    {
        private readonly TipoVersion version;
        /// <summary>
        /// Read only when the version is AMBOS; the single-version cases ignore it.
        /// </summary>
        private readonly TipoReportes _tipoReporte;
        public ReporteCompletoImpuestosLocalesV33_XLSX_Factory(TipoVersion version, TipoReportes tipoReportes)
        {
            this.version = version;
            this._tipoReporte = tipoReportes;
        }

        #region Methods

        public IReporteCompleto build()
        {
            IReporteCompleto xlsxIReporte;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    xlsxIReporte = new ReporteCompletoImpuestosLocales(null);
                    break;

                case TipoVersion.CUATRO_CERO:
                    xlsxIReporte = new ReporteCompletoImpuestosLocalesV40(null);
                    break;
                case TipoVersion.AMBOS:
                    // Only ReporteSinOCon_ImpuestosLocales selects the Sin-o-Con class; every
                    // other report type under AMBOS falls to the else branch.
                    if (_tipoReporte == TipoReportes.ReporteSinOCon_ImpuestosLocales)
                    {
                        xlsxIReporte = new ReporteCompletoSinOConImpuestosLocalesTodas(null);

                    }
                    else
                    {
                        xlsxIReporte = new ReporteCompletoImpuestosLocalesTodas(null);
                    }
                    
                    break;

                default:
                    // Because this throws, build never returns null.
                    throw new Exception("Tipo de versión no permitida");
            }
            return xlsxIReporte;
        }

        #endregion
    }
}
