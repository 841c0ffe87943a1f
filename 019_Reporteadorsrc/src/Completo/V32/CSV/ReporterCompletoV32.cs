using Common.src.Formats.FormatBooks.XLSX.Interface;
using Reporteador.src.Parametros;

namespace Reporteador.src.Completo.V32.CSV
{
    public partial class ReporterCompletoV32 : IReporter
    {
    }
}
