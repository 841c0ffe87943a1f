/*
 * ParametrosReporteCaratulaResumen declares no members; the builder only holds a reference and
 * nulls it in Dispose.
 */
namespace Reporteador.src.Parametros
{
    public class ParametrosReporteCaratulaResumen
    {
    }
}
