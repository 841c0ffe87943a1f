using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobanteEgresos
{
    /// <summary>
    /// Fills a ListView with ComprobanteCFDIRelacionadoResult rows.
    /// </summary>
    public interface IListViewComprobanteCFDIRelacionado : IListViewCSReporter<ComprobanteCFDIRelacionadoResult>
    {
    }
}
