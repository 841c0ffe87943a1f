using Common.src.Model.BlackList;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.OperacionesInexistentes
{
    /// <summary>
    /// Fills a ListView with BlackOperacionesInexistentesModel rows.
    /// </summary>
    public interface IListViewOperacionesInexistentes : IListViewCSReporter<BlackOperacionesInexistentesModel>
    {
    }
}
