/*
 * Second stage for payroll version 1.2: it chooses CSV or XLSX from TipoFormato and passes only
 * TipoVersion to that format's factory, whose build takes no other input. Any other format throws
 * a general Exception with the same message used for an unknown version.
 */
using Common.src.Enum;
using Reporteador.src.IO.Nomina.V1._2.XLSX;
using Reporteador.src.Nomina;
using Reporteador.src.Nomina.V12.XLSX;
using System;

namespace Reporteador.src.Nomina.V12
{
    public class ReporteFactoryFormatV12Factory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporteNomina reporte = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    reporte = new Reporteador.src.Nomina.V12.CSV.ReporteNominaCSVFactory(parametros.TipoVersion).build();
                    break;

                case TipoFormatoReporte.XLSX:
                    reporte = new ReporteNominaXLSXFactory(parametros.TipoVersion).build();
                    break;

                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporte;
        }
    }
}
