using Common.src.Model;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.Metadatos
{
    /// <summary>
    /// Fills a ListView with CFDISatModel rows.
    /// </summary>
    public interface IListViewDescargaMetadatos : IListViewCSReporter<CFDISatModel>
    {
    }
}
