using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantesDocumentosRelacionados
{
    /// <summary>
    /// Fills a ListView with ComprobanteDocumentoRelacionadoResult rows.
    /// </summary>
    public interface IListViewComprobanteDocumentosRelacionados : IListViewCSReporter<ComprobanteDocumentoRelacionadoResult>
    {
    }
}
