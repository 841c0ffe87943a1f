using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantePago
{
    /// <summary>
    /// Fills a ListView with ComprobantePagosModel rows.
    /// </summary>
    public interface IListVieComprobantePagos : IListViewCSReporter<ComprobantePagosModel>
    {
    }
}
