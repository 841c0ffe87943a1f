/*
 * Chooses a reporter from the requested output format. Only XLSX is handled: it hands the
 * parameters' version to an XLSX factory and returns that factory's result. Any other format
 * throws.
 */
using Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX;
using System;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave
{
    public class ConceptosCuentaTercerosClaveFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;

            switch (parametros.TipoFormato)
            {
                case Common.src.Enum.TipoFormatoReporte.XLSX:
                    // The version-specific factory decides the concrete reporter and throws for
                    // versions it does not support.
                    reporte = new ReporteConceptosCuentaTercerosCLaveXLSXFactory(parametros.TipoVersion).build();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporte;
        }
    }
}
