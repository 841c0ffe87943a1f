using Common.src.Model;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.EmpresasCS
{
    /// <summary>
    /// Fills a ListView with EmpresaModel rows.
    /// </summary>
    public interface IListViewEmpresa : IListViewCSReporter<EmpresaModel>
    {
    }
}
