/*
 * Two-step dispatch for the cover summary report: build first branches on the output format, then
 * hands the stored version to that format's own factory. That factory makes the per-version choice
 * and may itself throw. The version is only passed through and never inspected here.
 */
using Common.src.Enum;
using Negocio.src.Reporteador.CaratulaResumen;
using Reporteador.src.Reportes;
using System;

namespace Reporteador.src.CaratulaResumen
{
    public class ReporteCaraturaResumenFactory 
    {
        private readonly TipoVersion version;
        private readonly TipoFormatoReporte tipoFormato;
        public ReporteCaraturaResumenFactory(TipoVersion version, TipoFormatoReporte tipoFormato) 
        {
            this.version = version;
            this.tipoFormato = tipoFormato;
        }

        public IReporter build() 
        {
            IReporter reporter = null;
            switch (tipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    reporter = new CSV.ReporteCaratulaResumenCSVFactory(this.version).build();
                    break;
                case TipoFormatoReporte.XLSX:  
                    reporter = new ReporteCaraturaResumenXLSXFactory(this.version).build();
                    break;
                default:
                    // Any format other than CSV or XLSX ends here with a generic Exception.
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporter;
        }
    }
}
