using Reporteador.src.Parametros;

namespace Reporteador.src.Completo.V32.CSV
{
    public partial class ReporterCompletoV32 : IReporter
    {
    }
}
