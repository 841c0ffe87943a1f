/*
 * Selects the metadata CSV reporter for the version given at construction, creating a new
 * ReporteMetadatosAmbos on each build.
 */
using Common.src.Enum;
using System;
using _CSV = Reporteador.src.Reportes.Metadatos.CSV;

namespace Reporteador.src.Reportes.Metadatos.CSV
{
    /// <summary>
    /// Only Ambos is accepted, and it yields a reporter whose members all throw.
    /// </summary>
    public  class ReporteMetadatosCSVFactory
    {
        private readonly TipoVersion version;
        public ReporteMetadatosCSVFactory(TipoVersion version)=>
            this.version = version;
        public IReporter build()
        {
            IReporter reporter = null;
            switch (version)
            {
                case TipoVersion.AMBOS:
                    reporter = new ReporteMetadatosAmbos();
                    break;
                default:
                    // Specific versions such as TRES_DOS and TRES_TRES land here, so callers must
                    // ask for AMBOS to get a reporter.
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporter;
        }

    }
}
