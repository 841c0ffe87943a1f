using Reporteador.src.Parametros;

namespace Reporteador.src.CFDIRelacionado.V33.CSV
{
    public partial class ReporteCFDIRelacionadosV33
        : CDIRelacinados.IReporteCFDIRelacionados
    {
    }
}
