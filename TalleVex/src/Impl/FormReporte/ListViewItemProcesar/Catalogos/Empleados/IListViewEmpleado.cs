using Common.src.Model.Catalogos;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.Catalogos.Empleados
{
    /// <summary>
    /// Fills a ListView with EmpleadoModel rows.
    /// </summary>
    public interface IListViewEmpleado : IListViewCSReporter<EmpleadoModel>
    {
    }
}
