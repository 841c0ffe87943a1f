/*
 * Creates the CSV custom-report writer for CFDI version 3.3, and any other version given to the
 * constructor makes both build overloads throw. The writer comes back empty, and its file is
 * written only when the caller calls create with a builder.
 */
using System;
using Common.src.Enum;
using Reporteador.src.Parametros;

namespace Reporteador.src.IO.ReportePersonalizado.CSV
{
    public class ReportePersonalizadoCSVFactory : IReporteadorFactory
    {
        private readonly TipoVersion version;

        public ReportePersonalizadoCSVFactory(TipoVersion version)
        {
            this.version = version;
        }

        /// <summary>
        /// The choice depends only on the constructor's version. The parameters passed here do not
        /// change the result, so this overload behaves like build().
        /// </summary>
        public IReporter build(ParametrosReportes parametros)
        {
            IReportePersonalizado reportePersonalizado = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reportePersonalizado = new ReportePersonalizadoCSV();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reportePersonalizado;
        }

        public IReporter build()
        {
            IReportePersonalizado reportePersonalizado = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reportePersonalizado = new ReportePersonalizadoCSV();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reportePersonalizado;
        }
    }
}
