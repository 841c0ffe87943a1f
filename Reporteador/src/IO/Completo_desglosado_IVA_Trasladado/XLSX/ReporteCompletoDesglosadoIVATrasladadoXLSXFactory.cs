/*
 * Selects the desglosado IVA trasladado reporter by TipoVersion. Each build call constructs a new
 * reporter for TRES_TRES, CUATRO_CERO or AMBOS and throws for any other value.
 */
using System;
using Common.src.Enum;
using Reporteador.src.Completo;

namespace Reporteador.src.IO.Completo_desglosado_IVA_Trasladado.XLSX
{

    public class ReporteCompletoDesglosadoIVATrasladadoXLSXFactory
    {

        /// <summary>
        /// Set once in the constructor and read by every build call.
        /// </summary>
        private readonly TipoVersion version;

        public ReporteCompletoDesglosadoIVATrasladadoXLSXFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporteCompleto build()
        {
            IReporteCompleto example = null;

            switch(version)
            {
                // All three reporters are constructed with null as their only argument.
                case TipoVersion.TRES_TRES:                   
                    example = new ReporterCompletoDesglosadoIVATrasladadoV33(null);
                    break;
                case TipoVersion.CUATRO_CERO:
                    example = new ReporterCompletoDesglosadoIVATrasladadoV40(null);
                    break;
                case TipoVersion.AMBOS:
                    example = new ReporterCompletoDesglosadoIVATrasladadoTodas(null);
                    break;
                // Any other value throws, so a returned reporter is never null.
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return example;
        }
    }
}
