/*
 * Loads supplier catalog rows into a ListView. Each row holds a running number, RFC, name, first
 * and last invoice dates formatted for Mexico, and the blacklist flag, and a flagged supplier's
 * row is tinted. A failure is logged, and rows added before it remain.
 */
using Common.src.Enum;
using Common.src.Model.Catalogos;
using Common.src.Utilerias;
using Common.src.Utilerias.ColorUtils;
using TalleVex.src.Impl.ListViewItemProcesar;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.Catalogos.Proveedores
{
    public class ListViewProveedor : IListViewProveedor, IListViewCSReporter<ProveedorModel>
    {
        public void read(ListView lw, IEnumerable<ProveedorModel> cfdi, int count = 1, string UUIDConsulta = null)
        {
            try
            {
                // Old rows are removed before reading cfdi, so a null sequence leaves the list
                // empty along with a logged error.
                lw.Items.Clear();
                foreach (ProveedorModel model in cfdi)
                {
                    // The item's empty text occupies column 0, and the subitems follow from column
                    // 1.
                    var item = new ListViewItem();
                    item.SubItems.Add(count.ToString());
                    item.SubItems.Add(model.RFC);
                    item.SubItems.Add(model.RazonSocial);
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(model.FechaPrimeraFactura));
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(model.FechaUltimaFactura));
                    item.SubItems.Add(model.IsBlackList.ToString());
                    // Only the string "1" marks a blacklisted supplier; every other value keeps
                    // the default background.
                    if (model.IsBlackList == "1")
                    {
                        item.BackColor = ColorXFromUtil.XLCOLOR_ISBLACK_LIST;
                    }
                    count++;
                    lw.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado Proveedores | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }

        }
    }
}
