/*
 * Chooses a report by output format: only XLSX is handled, with the version choice passed on to
 * ReporteCompletoDesglosadoIVATrasladadoXLSXFactory; any other TipoFormato throws.
 */
using System;
using Common.src.Enum;
using Reporteador.src.Completo;
using Reporteador.src.IO.Completo_desglosado_IVA_Trasladado.XLSX;

namespace Reporteador.src.IO.Completo_desglosado_IVA_Trasladado
{
    public class CompletoDesglosadoIVATrasladadoFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;

            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.XLSX:

                    // An unsupported TipoVersion throws inside the inner factory before anything
                    // is assigned here.
                    reporte = new ReporteCompletoDesglosadoIVATrasladadoXLSXFactory(parametros.TipoVersion).build();


                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporte;
        }
    }
}
