/*
 * Shows payment receipts in a WinForms ListView. It clears the list and its sorter, then adds one
 * row per ComprobantePagosModel with a running number, the movement, date, issuer and receiver
 * data, and payment terms. Each row also holds the subtotal and total as currency, the currency,
 * exchange rate, receipt type, status and UUID. Cancelled rows are tinted, and an exception ends
 * the fill with only a log entry.
 */
using System;
using System.Windows.Forms;

using Common.src.Enum;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Common.src.Model.Parametros;
using Common.src.Utilerias.ColorUtils;
using System.Collections.Generic;
using Common.Loggin;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantePago
{
    public class ListVieComprobantePagos : IListVieComprobantePagos, IListViewCSReporter<ComprobantePagosModel>
    {
        public ListVieComprobantePagos()
        {
        }

        /// <summary>
        /// count is the number shown on the first row and grows by one per row, so a caller passing
        /// 11 gets rows numbered 11, 12 and so on. The first subitem is the item's empty text, so
        /// that number sits in the second column.
        /// </summary>
        public void read(System.Windows.Forms.ListView lw, IEnumerable<ComprobantePagosModel> cfdi, int count = 1, string UUIDConsulta = null)
        {
            try
            {
                // Clearing the sorter before adding keeps the rows in the order of the input
                // sequence.
                lw.ListViewItemSorter = null;
                lw.Items.Clear();

                foreach (ComprobantePagosModel item in cfdi)
                {
                    ListViewItem Lane = new ListViewItem();
                    Lane.SubItems.Add(count.ToString());

                    Lane.SubItems.Add(item.Movimiento);
                    Lane.SubItems.Add(DatetimeUtils.dateFormatMX(item.Fecha));
                    Lane.SubItems.Add(item.Serie);
                    Lane.SubItems.Add(item.Folio);
                    Lane.SubItems.Add(item.RFCEmisor);
                    Lane.SubItems.Add(item.RazonSocialEmisor);
                    Lane.SubItems.Add(item.RFCReceptor);
                    Lane.SubItems.Add(item.RazonSocialReceptor);
                    Lane.SubItems.Add(item.MetodoPago);
                    Lane.SubItems.Add(item.FormaPago);
                    Lane.SubItems.Add(item.CondicionPago);
                    // Both amounts use the "C" currency format with the provider from
                    // numerFormatMX, so the symbol and separators come from that provider and not
                    // from the machine's culture.
                    Lane.SubItems.Add(item.Subtotal.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX()));
                    Lane.SubItems.Add(item.Total.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX()));
                    Lane.SubItems.Add(item.Moneda);
                    Lane.SubItems.Add(item.TipoCambio);
                    // TipoComprobante fills two columns: its description here, and its raw
                    // ToString text in the last column.
                    Lane.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(item.TipoComprobante));
                    Lane.SubItems.Add(item.Status);
                    Lane.SubItems.Add(item.UUID);
                    Lane.SubItems.Add(item.TipoComprobante.ToString());

                    // The test ignores case and checks for null before calling ToLower.
                    if (item.Status != null && item.Status.ToLower() == "cancelado")
                    {
                        Lane.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                    }

                    count++;

                    lw.Items.Add(Lane);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so rows added before it stay visible.
                LoggerService.LogError("Error en cargar los datos del listado comprobantes pagos | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
