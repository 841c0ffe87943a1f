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
                case TipoVersion.Obneria_424591_por_Cia:
                    reporte = new ReporteCompletoEspecializadoDolarPeso(null);
                    break;
                case TipoVersion.Mimelin_102028:
                    reporte = new ReporteCompletoEspecializadoDolarPeso(null);
                    break;
                case TipoVersion.Garronix_y_Briveria_71_159:
                    reporte = new ReporteCompletoEspecializadoDolarPeso(null);
                    break;
                default:
                    throw new Exception("Tipo de versión no permitida");
            }
            return reporte;
        }
    }
}
