using Aspose.Cells;
using Reporteador.src.Parametros;

namespace Reporteador.src.Nomina.V12.V32.CSV
{
    public partial class ReporteNominaV12_V32 : IReporteNomina
    {
    }
}
