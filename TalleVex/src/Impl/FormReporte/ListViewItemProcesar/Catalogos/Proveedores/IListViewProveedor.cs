using Common.src.Model.Catalogos;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.Catalogos.Proveedores
{
    /// <summary>
    /// Fills a ListView with ProveedorModel rows.
    /// </summary>
    public interface IListViewProveedor : IListViewCSReporter<ProveedorModel>
    {
    }
}
