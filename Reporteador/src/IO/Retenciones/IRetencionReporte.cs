namespace Reporteador.src.IO.Retenciones
{
    /// <summary>
    /// Reporter of the withholding (retenciones) CFDIs.
    /// </summary>
    public interface IRetencionReporte : IReporter
    {
    }
}
