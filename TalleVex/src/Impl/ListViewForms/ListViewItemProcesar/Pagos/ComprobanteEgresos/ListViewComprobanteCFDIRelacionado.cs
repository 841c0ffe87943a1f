/*
 * Loads the CFDI documents related to a receipt into a WinForms ListView, one row per result,
 * after clearing its rows and its sorter. Each row holds a running number taken from count, the
 * date, series, folio, relation type, the total as currency, the receipt type's description, the
 * status and both UUIDs. Rows whose status is cancelled get the cancelled background color. A
 * failure is logged and swallowed, and any rows already added stay in the list.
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

namespace TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobanteEgresos
{
    public class ListViewComprobanteCFDIRelacionado : IListViewComprobanteCFDIRelacionado, IListViewCSReporter<ComprobanteCFDIRelacionadoResult>
    {
        public ListViewComprobanteCFDIRelacionado()
        {
        }

        /// <summary>
        /// Column positions follow the SubItems.Add order after the empty first text cell, so the
        /// number is in column two. Fecha goes through dateFormatMX, and no year-one check is made
        /// here.
        /// </summary>
        public void read(System.Windows.Forms.ListView lw, IEnumerable<ComprobanteCFDIRelacionadoResult> cfdi, int count = 1, string UUIDConsulta = null)
        {
            try
            {
                lw.ListViewItemSorter = null;
                lw.Items.Clear();

                foreach (ComprobanteCFDIRelacionadoResult item in cfdi)
                {
                    ListViewItem Lane = new ListViewItem();
                    Lane.SubItems.Add(count.ToString());
                    Lane.SubItems.Add(DatetimeUtils.dateFormatMX(item.Fecha));
                    Lane.SubItems.Add(item.Serie);
                    Lane.SubItems.Add(item.Folio);
                    Lane.SubItems.Add(item.TipoRelacion);
                    // The "C" currency format uses the provider from numerFormatMX, so the symbol
                    // and separators come from that provider rather than from the machine's
                    // culture.
                    Lane.SubItems.Add(item.Total.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX()));
                    Lane.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(item.TipoComprobante));
                    Lane.SubItems.Add(item.Status);
                    Lane.SubItems.Add(item.UUIDComprobante);
                    Lane.SubItems.Add(item.UUIDCFDIRelacionado);
                    // The && short-circuits, so a null status skips ToLower and the row keeps its
                    // default color.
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
                LoggerService.LogError("Error en cargar los datos del listado ComprobanteCFDIRelacionadoResult pagos | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
