using Common.src.Model;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.ListViewItemProcesar
{
    /// <summary>
    /// Fills a ListView with CFDILocalModel rows.
    /// </summary>
    public interface IListViewLocal : IListViewCSReporter<CFDILocalModel>
    {
    }
}
