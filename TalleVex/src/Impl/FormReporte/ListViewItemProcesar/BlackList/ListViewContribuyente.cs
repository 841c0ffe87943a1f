/*
 * Fills a WinForms ListView with one row per blacklisted taxpayer record, numbering the rows from
 * count upward. Any exception is logged and ends the load, and rows already added stay in the
 * list.
 */
using Common.src.Enum;
using Common.src.Model.BlackList;
using TalleVex.src.Impl.ListViewItemProcesar;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList
{
    public class ListViewContribuyente:IListViewContribuyente, IListViewCSReporter<BlackContribuyentesModel>
    {
        public void read(ListView lw, IEnumerable<BlackContribuyentesModel> cfdi, int count = 1, string UUIDConsulta = null)
        {
            try
            {
             
                // Removing the sorter first stops the ListView from re-sorting on each Add, so the
                // rows keep the order of cfdi and the numbers stay in sequence.
                lw.ListViewItemSorter = null;
                lw.Items.Clear();
                foreach (BlackContribuyentesModel model in cfdi)
                {
                    // A new item already holds one empty subitem as its own text, so the row
                    // number lands in the second column.
                    var item = new ListViewItem();
                    item.SubItems.Add(count.ToString());
                    // The null-conditional reads let a null entry still produce a numbered row
                    // instead of throwing.
                    item.SubItems.Add(model?.RFC);
                    item.SubItems.Add(model?.RazonSocial);
                    item.SubItems.Add(model?.TipoPersona);
                    item.SubItems.Add(model?.IdGuidContribuyente);
                    item.SubItems.Add(model?.IsEstatusSAT);
                    item.SubItems.Add(model?.IsLCO);
                    count++;
                    lw.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado BlackList Contribuyente | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }

        }
    }
}
