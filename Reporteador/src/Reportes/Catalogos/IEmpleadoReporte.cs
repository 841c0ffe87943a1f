namespace Reporteador.src.Reportes.Catalogos
{
    /// <summary>
    /// Reporter of the employees catalogue.
    /// </summary>
    public interface IEmpleadoReporte : IReporter
    {
    }
}
