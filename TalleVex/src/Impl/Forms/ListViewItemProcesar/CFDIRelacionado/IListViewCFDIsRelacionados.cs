using Common.src.Model;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.CFDIRelacionado
{
    /// <summary>
    /// Fills a ListView with CFDITodosModel rows.
    /// </summary>
    public interface IListViewCFDIsRelacionados : IListViewCSReporter<CFDITodosModel>
    {
    }
}
