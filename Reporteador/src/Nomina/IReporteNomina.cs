namespace Reporteador.src.Nomina
{
    /// <summary>
    /// Reporter of the payroll report.
    /// </summary>
    public interface IReporteNomina : IReporter
    {
    }
}
