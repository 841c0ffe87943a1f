namespace Reporteador.src.Reportes.Catalogos
{
    /// <summary>
    /// Reporter of the suppliers catalogue.
    /// </summary>
    public interface IProveedorReporte : IReporter
    {
    }
}
