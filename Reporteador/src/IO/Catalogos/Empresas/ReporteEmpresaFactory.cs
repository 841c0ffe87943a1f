/*
 * Chooses the company report writer by requested output format, returning a new XLSX writer on
 * each call.
 */
using System;

namespace Reporteador.src.IO.Catalogos.Empresas
{
    public class ReporteEmpresaFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter instanciaReporte = null;
            switch (parametros.TipoFormato)
            {
                case Common.src.Enum.TipoFormatoReporte.XLSX:
                    instanciaReporte = new XLSX.ReporteEmpresasXLSX();
                    break;
                default:
                    // Every format other than XLSX ends here, so build never returns null.
                    throw new Exception("Tipo de formato no permitida");
            }
            return instanciaReporte;
        }
    }
}
