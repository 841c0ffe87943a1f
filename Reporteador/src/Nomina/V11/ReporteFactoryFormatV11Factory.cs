/*
 * Maps the format in the report parameters to a new reporter instance: XLSX is the only format
 * handled, and every other value throws.
 */
using Common.src.Enum;
using Reporteador.src.IO.Nomina.V1._2.XLSX;
using System;

namespace Reporteador.src.Nomina.V11
{
    public class ReporteFactoryFormatV11Factory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporteNomina ptr;
            TipoFormatoReporte tipoFormato = parametros.TipoFormato;
            switch (tipoFormato)
            {
                case TipoFormatoReporte.XLSX:
                    ptr = new Reporteador.src.Nomina.V11.V32.XLSX.ReporteNominaV11_V32(null);
                    break;

                default:
                    // Any format other than XLSX ends here, so callers get an exception instead of
                    // a null reporter.
                    throw new Exception("Tipo de versión no encontrada");
            }
         
            return ptr;
        }  
    }
}
