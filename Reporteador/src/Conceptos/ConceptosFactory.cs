/*
 * Picks the line-item reporter in two steps, first by output format and then by CFDI version, and
 * returns it for the caller to create and save. Any format, or any XLSX version, outside the
 * listed cases throws, so the null start value is never returned.
 */
using Common.src.Enum;
using Reporteador.src.Conceptos.CSV;
using System;

namespace Reporteador.src.Conceptos
{
    /// <summary>
    /// Builds the line-item (conceptos) reporter for the format and version of the parameters,
    /// like the other report factories of ReporteadorSAT.
    /// </summary>
    public class ConceptosFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporteador = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    // CSV hands the whole version choice to its own factory. An unknown version is
                    // therefore handled by that factory and not by the inner switch below.
                    reporteador = new ReporteConceptosCSVFactory(parametros.TipoVersion).build();
                    break;
                case TipoFormatoReporte.XLSX:
                    switch (parametros.TipoVersion)
                    {
                        case TipoVersion.TRES_TRES:
                            reporteador = new V33.XLSX.ReporteConceptosV33();
                            break;
                        case TipoVersion.TRES_DOS:
                            reporteador = new V32.XLSX.ReporteConceptosV32();
                            break;
                        case TipoVersion.CUATRO_CERO:
                            reporteador = new IO.Conceptos.XLSX.ReporteConceptosV40();
                            break;
                        // AMBOS gets a reporter of its own, ReporteConceptosTodos, rather than one
                        // of the per-version classes.
                        case TipoVersion.AMBOS:
                            reporteador = new IO.Conceptos.XLSX.ReporteConceptosTodos();
                            break;
                        default:
                            throw new Exception("Tipo de versión no encontrada");
                    }
                    break;
                default:
                    throw new Exception("Tipo de formato no encontrado");
            }
            return reporteador;
        }
    }
}
