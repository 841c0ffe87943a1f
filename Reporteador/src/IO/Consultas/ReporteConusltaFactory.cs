/*
 * Chooses the IReporter for a report's format: XLSX gives a new ReporteConsultaXLSX with its
 * default workbook manager, and any other format throws.
 */
using System;

using Common.src.Enum;
using Reporteador.src.IO.Consultas.XLSX;

namespace Reporteador.src.IO.Consultas
{
    public class ReporteConusltaFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter data = null;
            
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.XLSX:

                    data = new ReporteConsultaXLSX(); break;

                default:
                    throw new System.Exception("Tipo de formato no permitida");
            }
            return data;
        }
    }
}
