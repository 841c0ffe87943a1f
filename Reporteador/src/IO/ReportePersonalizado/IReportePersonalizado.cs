namespace Reporteador.src.IO.ReportePersonalizado
{
    /// <summary>
    /// Reporter of the custom-layout report.
    /// </summary>
    public interface IReportePersonalizado : IReporter
    {
    }
}
