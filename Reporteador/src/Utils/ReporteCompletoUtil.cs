/*
 * Declares an empty internal class with no members or behavior.
 */
namespace Reporteador.src.Utils
{
    internal class ReporteCompletoUtil
    {
    }
}
