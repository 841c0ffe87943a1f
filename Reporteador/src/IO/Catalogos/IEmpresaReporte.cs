namespace Reporteador.src.IO.Catalogos
{
    /// <summary>
    /// Reporter of the companies catalogue.
    /// </summary>
    public interface IEmpresaReporte : IReporter
    {
    }
}
