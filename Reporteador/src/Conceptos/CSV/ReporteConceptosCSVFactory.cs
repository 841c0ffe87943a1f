/*
 * Maps a TipoVersion to a new CSV line-item reporter for 3.3 or 3.2 only. The classes named here
 * resolve to the CSV reporters, whose create and save throw NotSupportedException.
 */
using Common.src.Enum;
using Reporteador.src.Conceptos.V32.CSV;
using Reporteador.src.Conceptos.V33.CSV;
using System;

namespace Reporteador.src.Conceptos.CSV
{
    public class ReporteConceptosCSVFactory
    {
        private readonly TipoVersion version;
        public ReporteConceptosCSVFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporter build()
        {
            IReporter reporteador = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporteador = new ReporteConceptosV33();
                    break;
                case TipoVersion.TRES_DOS:
                    reporteador = new ReporteConceptosV32();
                    break;
                // CUATRO_CERO, AMBOS and any other value throw instead of returning null.
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporteador;
        }
    }
}
