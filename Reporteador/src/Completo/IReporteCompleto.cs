namespace Reporteador.src.Completo
{
    /// <summary>
    /// Reporter of the complete CFDI report (any version, XLSX or CSV); the factories hand it on as an IReporter.
    /// </summary>
    public interface IReporteCompleto : IReporter
    {
    }
}
