using Common.src.Model.BlackList;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.Creditos
{
    /// <summary>
    /// Fills a ListView with BlackCreditosModel rows.
    /// </summary>
    public interface IListViewCredito : IListViewCSReporter<BlackCreditosModel>
    {
    }
}
