namespace Reporteador.src.Reportes
{
    /// <summary>
    /// Reporter of the SAT metadata listing.
    /// </summary>
    public interface IReporterMetadatos : IReporter
    {
    }
}
