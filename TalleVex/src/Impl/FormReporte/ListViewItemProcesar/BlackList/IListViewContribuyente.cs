using Common.src.Model.BlackList;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList
{
    /// <summary>
    /// Fills a ListView with BlackContribuyentesModel rows.
    /// </summary>
    public interface IListViewContribuyente : IListViewCSReporter<BlackContribuyentesModel>
    {
    }
}
