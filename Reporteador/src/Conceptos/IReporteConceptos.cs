namespace Reporteador.src.Conceptos
{
    /// <summary>
    /// Reporter of the line-item (conceptos) report.
    /// </summary>
    public interface IReporteConceptos : IReporter
    {
    }
}
