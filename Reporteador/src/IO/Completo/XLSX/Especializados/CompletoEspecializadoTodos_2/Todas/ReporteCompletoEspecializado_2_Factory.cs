/*
 * Chooses the writer for the second specialized complete report. The outer factory reads the
 * format from the parameters and, for XLSX, delegates to a factory that selects the reporter by
 * version. A CSV request builds nothing and yields null.
 */
using Common.src.Enum;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_2.V33;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_2.V40;
using System;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializadoTodos_2.Todas
{
    public class ReporteCompletoEspecializado_2_Factory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporter = null;

            switch (parametros.TipoFormato)
            {
                // No CSV writer is created here, so reporter stays null and build returns null for
                // CSV.
                case TipoFormatoReporte.CSV:
                    break;
                case TipoFormatoReporte.XLSX:
                    reporter = new ReporteCompletoEspecializado_2_XLSX_Factory(parametros.TipoVersion).build();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporter;
        }
    }

    public class ReporteCompletoEspecializado_2_XLSX_Factory
    {
        /// <summary>
        /// Fixed at construction, so every build call on this instance uses the same version.
        /// </summary>
        private readonly TipoVersion version;

        public ReporteCompletoEspecializado_2_XLSX_Factory(TipoVersion version)
        {
            this.version = version;
        }

        /// <summary>
        /// Maps 3.3 and 4.0 to their own reporters and AMBOS to the combined reporter, each
        /// constructed with null. Any other version throws.
        /// </summary>
        public Reporteador.src.Completo.IReporteCompleto build()
        {
            Reporteador.src.Completo.IReporteCompleto reporter = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporter = new ReporteCompletoEspecializado_2_V33(null);
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporter = new ReporteCompletoEspecializado_2_V40(null);
                    break;
                case TipoVersion.AMBOS:
                    reporter = new ReporteCompletoEspecializadoTodos_2(null);
                    break;
                default:
                    throw new Exception("Tipo de versión no permitida");
            }

            return reporter;
        }
    }
}
