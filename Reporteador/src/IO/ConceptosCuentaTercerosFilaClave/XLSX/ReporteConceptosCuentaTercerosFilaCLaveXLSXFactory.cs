/*
 * Turns a report version into a concrete reporter. The constructor stores the version, and build
 * switches on it. Only TRES_TRES is supported, and every other value throws.
 */
using System;
using Common.src.Enum;

namespace Reporteador.src.IO.ConceptosCuentaTercerosFilaClave.XLSX
{
    public class ReporteConceptosCuentaTercerosFilaCLaveXLSXFactory
    {
        private readonly TipoVersion version;

        public ReporteConceptosCuentaTercerosFilaCLaveXLSXFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporter build()
        {
            IReporter reporte = null;

            // Each build call creates a new reporter. The only state the factory holds is the
            // version.
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporte = new ReporteConceptosCuentaTerceroFilaClaveV33(null);
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporte;
        }
    }
}
