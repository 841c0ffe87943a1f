namespace Reporteador.src.Reportes.Catalogos
{
    /// <summary>
    /// Reporter of the customers catalogue.
    /// </summary>
    public interface IClienteReporte : IReporter
    {
    }
}
