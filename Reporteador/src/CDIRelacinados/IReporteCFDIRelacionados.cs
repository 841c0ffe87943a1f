namespace Reporteador.src.CDIRelacinados
{
    /// <summary>
    /// Reporter of the related-CFDI report.
    /// </summary>
    public interface IReporteCFDIRelacionados : IReporter
    {
    }
}
