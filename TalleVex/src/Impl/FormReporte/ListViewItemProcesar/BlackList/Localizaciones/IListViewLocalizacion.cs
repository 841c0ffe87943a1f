using Common.src.Model.BlackList;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.Localizaciones
{
    /// <summary>
    /// Fills a ListView with BlackLocalizacionesModel rows.
    /// </summary>
    public interface IListViewLocalizacion : IListViewCSReporter<BlackLocalizacionesModel>
    {
    }
}
