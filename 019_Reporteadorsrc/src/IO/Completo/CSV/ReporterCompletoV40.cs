using Reporteador.src.Parametros;

namespace Reporteador.src.IO.Completo.CSV
{
    public class ReporterCompletoV40
    {
    }
}
