/*
 * Lists companies in a ListView after clearing existing rows, one numbered row per company. Each
 * row shows the RFC, business name, credential and registration date in Mexican format.
 */
using TalleVex.src.Impl.ListViewItemProcesar;
using Common.Loggin;
using Common.src.Model;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.EmpresasCS {
    public class ListViewEmpresa : IListViewEmpresa, IListViewCSReporter<EmpresaModel> {
        public void read(ListView lw, IEnumerable<EmpresaModel> cfdi, int count = 1, string UUIDConsulta = null) {
            try {
                lw.Items.Clear();
                // A null sequence throws here; the catch logs it and the list stays empty.
                foreach (var item in cfdi) {
                    ListViewItem itemCFDI = new();
                    // This lands in the second column because the item's own empty Text occupies
                    // the first.
                    itemCFDI.SubItems.Add(count.ToString());
                    itemCFDI.SubItems.Add(item.RFC);
                    itemCFDI.SubItems.Add(item.RazonSocial);
                    itemCFDI.SubItems.Add(item.Credencial);
                    itemCFDI.SubItems.Add(DatetimeUtils.dateFormatMX(item.FechaRegistro));
                    count++;
                    lw.Items.Add(itemCFDI);
                }
            } catch(Exception ex) {
                LoggerService.LogError("Error en cargar los datos del listado de empresas | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
    }
}
