namespace Reporteador.src.IO.Consultas
{
    /// <summary>
    /// Reporter of the CIEC query history.
    /// </summary>
    public interface IConsultasReporte : IReporter
    {
    }
}
