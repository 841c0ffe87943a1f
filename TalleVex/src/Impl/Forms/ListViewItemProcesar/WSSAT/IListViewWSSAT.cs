using Common.src.Model.Certificados;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.WSSAT
{
    /// <summary>
    /// Fills a ListView with ConsultaWSSATModel rows.
    /// </summary>
    public interface IListViewWSSAT : IListViewCSReporter<ConsultaWSSATModel>
    {
    }
}
