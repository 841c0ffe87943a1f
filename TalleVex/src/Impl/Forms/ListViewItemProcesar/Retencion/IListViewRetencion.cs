using Common.src.Model;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.Retencion
{
    /// <summary>
    /// Fills a ListView with RetencionModel rows.
    /// </summary>
    public interface IListViewRetencion : IListViewCSReporter<RetencionModel>
    {
    }
}
