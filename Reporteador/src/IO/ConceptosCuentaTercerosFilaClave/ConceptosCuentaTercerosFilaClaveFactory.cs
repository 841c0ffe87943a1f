/*
 * Picks a reporter by the requested output format; only XLSX is supported, and it hands the
 * version on to a separate XLSX factory, while any other format throws.
 */
using Common.src.Enum;
using Reporteador.src.IO.ConceptosCuentaTercerosFilaClave.XLSX;
using System;

namespace Reporteador.src.IO.ConceptosCuentaTercerosFilaClave
{
    public class ConceptosCuentaTercerosFilaClaveFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter r = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.XLSX:
                    // The version choice is left to the XLSX factory, whose build() result is
                    // returned as is.
                    r = new ReporteConceptosCuentaTercerosFilaCLaveXLSXFactory(parametros.TipoVersion).build();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return r;
        }
    }
}
