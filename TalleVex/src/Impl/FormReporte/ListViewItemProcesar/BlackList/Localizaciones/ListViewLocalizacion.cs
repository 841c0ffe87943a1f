/*
 * Fills a ListView with one row per black-list localización record: a running number, the
 * supuesto, the date that matches that supuesto, the motivo and the update date. Any exception is
 * logged, and rows already added remain.
 */
using Common.src.Model.BlackList;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.Localizaciones
{
    public class ListViewLocalizacion : IListViewLocalizacion
    {
        public void read(ListView lw, IEnumerable<BlackLocalizacionesModel> cfdi, int count = 1, string UUIDConsulta = null)
        {

            try
            {

                // The sorter is cleared first, so rows keep the input order while they are added.
                lw.ListViewItemSorter = null;

                lw.Items.Clear();

                foreach (var it in cfdi)
                {
                   string fecha = "";
                    ListViewItem item = new ListViewItem();

                    // The comparison uses the uppercased text, so "Eliminado" also picks the
                    // elimination date. A null record or a null supuesto takes the no-localización
                    // branch.
                    if(it?.Supuesto?.ToUpper() == "ELIMINADO")
                    {
                         fecha = it?.FechaEliminadooNoLocalizacion.ToString();
                    }
                    else
                    {
                        fecha = it?.FechaNoLocalizacion.ToString();
                    }
                    

                    // Subitem 0 is the item's empty text, so the number lands in column 1. The
                    // count argument sets where numbering starts.
                    item.SubItems.Add(count.ToString());

                    item.SubItems.Add(it?.Supuesto == null ? "" : it.Supuesto);

                    // fecha is null when the record itself is null, because the ?. chain stops
                    // before ToString. In that case the cell is shown empty.
                    item.SubItems.Add(fecha == null ? "" : fecha);

                    item.SubItems.Add(it?.Motivo);

                    item.SubItems.Add(it?.FechaActualizacion.ToString());
                   
                    count = count + 1;

                    lw.Items.Add(item);

                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado BlackList OperacionesInexistentes | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

        }
    }
}
