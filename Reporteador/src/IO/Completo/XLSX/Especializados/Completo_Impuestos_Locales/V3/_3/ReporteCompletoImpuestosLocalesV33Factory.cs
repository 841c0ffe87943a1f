/*
 * Picks a report builder from the requested format. Only XLSX is handled: the request's version
 * and report type go to the XLSX factory, and its result is returned. Any other format throws, so
 * null is never returned.
 */
using Common.src.Enum;
using Reporteador.src.Completo;
using Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V4._0;
using Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.Todas;
using System;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales.V3._3
{
    public class ReporteCompletoImpuestosLocalesV33Factory : IReporteadorFactory
    {
        #region Methods

        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporteador = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.XLSX:
                    // The format switch only decides the output kind; which report class gets
                    // built is left to the version and report type.
                    reporteador = new ReporteCompletoImpuestosLocalesV33_XLSX_Factory(parametros.TipoVersion, parametros.TipoReportes).build();
                    break;

                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporteador;

        }
    }

    #endregion
}
