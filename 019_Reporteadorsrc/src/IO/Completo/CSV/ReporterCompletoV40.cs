using Reporteador.src.Parametros;
using Reporteador.src.Headers;

namespace Reporteador.src.IO.Completo.CSV
{
    public class ReporterCompletoV40
    {
    }
}
