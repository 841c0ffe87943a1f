/*
 * Builds the XLSX metadata reporter for a fixed version. Only AMBOS is accepted, yielding
 * ReporteMetadatosAmbos with its default ExcelPackageManager; every other version, 3.3 and 4.0
 * included, throws a generic Exception.
 */
using Common.src.Enum;
using _Reporter = Reporteador.src.Reportes;
using System;

namespace Reporteador.src.Reportes.Metadatos.XLSX
{
    public class ReporteMetadatosXLSXFactory
    {
        private readonly TipoVersion version;
        public ReporteMetadatosXLSXFactory(TipoVersion version) => this.version = version;

        public _Reporter.IReporterMetadatos build()
        {
            _Reporter.IReporterMetadatos reporter = null;
            switch (version)
            {
                case TipoVersion.AMBOS:
                    reporter = new ReporteMetadatosAmbos();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporter;
        }
    }
}
