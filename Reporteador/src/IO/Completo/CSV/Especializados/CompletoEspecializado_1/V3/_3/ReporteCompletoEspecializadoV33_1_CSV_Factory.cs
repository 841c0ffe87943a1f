/*
 * Maps a TipoVersion to a new CSV writer for the specialized full report 1. Callers pass the
 * version to the constructor, call build, and then use the returned IReporteCompleto; versions
 * outside the three handled cases throw.
 */
using System;
using Reporteador.src.Completo;
using Common.src.Enum;
using Reporteador.src.IO.Completo.CSV.Especializados.CompletoEspecializado_1.Todas;
using Reporteador.src.IO.Completo.CSV.Especializados.CompletoEspecializado_1.V4._0;

namespace Reporteador.src.IO.Completo.CSV.Especializados.CompletoEspecializado_1.V3._3
{
    public class ReporteCompletoEspecializadoV33_1_CSV_Factory
    {

        /// <summary>
        /// Set once in the constructor, so every build call on one factory picks the same writer
        /// type.
        /// </summary>
        private readonly TipoVersion version;

        public ReporteCompletoEspecializadoV33_1_CSV_Factory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporteCompleto build()
        {
            IReporteCompleto example = null;

            // Each call returns a new writer, so instances are never shared between reports; AMBOS
            // yields ReporteCompletoEspecializadoTodas_1_CSV.
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    example = new ReporteCompletoEspecializadoV33_1_CSV();
                    break;
                case TipoVersion.CUATRO_CERO:
                    example = new ReporteCompletoEspecializadoV40_1_CSV();
                    break;
                case TipoVersion.AMBOS:
                    example = new ReporteCompletoEspecializadoTodas_1_CSV();
                    break;
                // Any other version value throws, so build never returns null.
                default:
                    throw new Exception("Tipo de versión no permitida");
            }

            return example;
        }
    }
}
