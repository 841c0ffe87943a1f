/*
 * Maps a TipoVersion to the matching ReporterCompleto class: 3.3, 4.0 and 3.2 each get a new
 * instance. The version is fixed in the constructor, so each build call returns a fresh reporter
 * of the same class.
 */
using Common.src.Enum;
using Reporteador.src.Completo.V32.CSV;
using Reporteador.src.IO.Completo.CSV;
using System;

namespace Reporteador.src.Completo.CSV
{
    public class ReporteCompletoCSVFactory
    {
        private readonly TipoVersion version;
        public ReporteCompletoCSVFactory(TipoVersion version)
        {
            this.version = version;
        }
        public IReporter build()
        {
            IReporter report = null;
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    report = new ReporterCompletoV33();
                    break;
                case TipoVersion.CUATRO_CERO:
                    report = new ReporterCompletoV40();
                    break;
                case TipoVersion.TRES_DOS:
                    report = new ReporterCompletoV32();
                    break;
                default:
                    // Any other TipoVersion value throws, so build never returns null.
                    throw new Exception("Tipo de versión no encontrada");
                
            }
            return report;
        }
    }
}
