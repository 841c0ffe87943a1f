/*
 * Fills a ListView with one row per black-list crédito record, in the order given. Each row holds
 * a running number, the supuesto, three dates and the monto, which is formatted as currency with
 * the culture from NumerFormatCulture.numerFormatMX.
 */
using Common.src.Model.BlackList;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.Creditos
{
    public class ListViewCredito : IListViewCredito
    {
        public void read(ListView lw, IEnumerable<BlackCreditosModel> cfdi, int count = 1, string UUIDConsulta = null)
        {

            try
            {

                // The sorter is removed before the list is cleared and refilled, so no comparer
                // left from an earlier sort reorders rows as they are added.
                lw.ListViewItemSorter = null;

                lw.Items.Clear();

                foreach (var it in cfdi)
                {
                    ListViewItem item = new ListViewItem();

                    // A new ListViewItem already holds one empty subitem for its text, so the
                    // number goes in column 1 and the fields in columns 2 to 6. With count = 1 and
                    // three records, the rows are numbered 1, 2 and 3.
                    item.SubItems.Add(count.ToString());

                    item.SubItems.Add(it?.Supuesto);

                    item.SubItems.Add(it?.FechaPrimeraPublicacion == null ? "": it?.FechaPrimeraPublicacion.ToString());

                    item.SubItems.Add(it?.Monto.ToString("C", NumerFormatCulture.numerFormatMX()));

                    item.SubItems.Add(it?.FechaRegistroMonto == null ? "" : it?.FechaRegistroMonto.ToString());

                    item.SubItems.Add(it?.FechaActualizacion.ToString());

                  
                    count = count + 1;

                    lw.Items.Add(item);

                }
            }
            catch (Exception ex)
            {
                // Any exception stops the filling and is only logged. Rows added before it stay in
                // the list.
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado BlackList Creditos | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

        }
    }
}
