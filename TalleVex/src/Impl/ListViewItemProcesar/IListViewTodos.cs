using Common.src.Model;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.ListViewItemProcesar
{
    /// <summary>
    /// Fills a ListView with CFDITodosModel rows.
    /// </summary>
    public interface IListViewTodos : IListViewCSReporter<CFDITodosModel>
    {
    }
}
