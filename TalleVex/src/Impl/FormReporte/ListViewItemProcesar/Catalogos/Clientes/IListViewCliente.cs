using Common.src.Model.Catalogos;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.Catalogos.Clientes
{
    /// <summary>
    /// Fills a ListView with ClienteModel rows.
    /// </summary>
    public interface IListViewCliente : IListViewCSReporter<ClienteModel>
    {
    }
}
