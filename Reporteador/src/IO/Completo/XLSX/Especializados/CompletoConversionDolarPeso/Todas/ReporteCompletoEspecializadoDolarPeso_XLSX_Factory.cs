/*
 * Turns a version value into a dollar-to-peso report object. The version is fixed in the
 * constructor and read only by build, which creates a new report instance on each call.
 */
using System;
using Common.src.Enum;
using Reporteador.src.Completo;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoConversionDolarPeso.Todas
{
    public class ReporteCompletoEspecializadoDolarPeso_XLSX_Factory
    {
        readonly TipoVersion version;

        public ReporteCompletoEspecializadoDolarPeso_XLSX_Factory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporteCompleto build()
        {
            IReporteCompleto reporte = null;
            switch (version)
            {
                // The three accepted versions all build the same report type with a null argument,
                // so the version only decides which values are allowed.
                case TipoVersion.TRES_TRES:
                    reporte = new ReporteCompletoEspecializadoDolarPeso(null);
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporte = new ReporteCompletoEspecializadoDolarPeso(null);
                    break;
                case TipoVersion.AMBOS:
                    reporte = new ReporteCompletoEspecializadoDolarPeso(null);
                    break;
                // Any other TipoVersion value throws instead of returning a null report.
                default:
                    throw new Exception("Tipo de versión no permitida");
            }
            return reporte;
        }
    }
}
