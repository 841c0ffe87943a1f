namespace Reporteador.src.CaratulaResumen
{
    /// <summary>
    /// Reporter of the summary cover (caratula resumen) report.
    /// </summary>
    public interface IReporteCaratulaResumen : IReporter
    {
    }
}
