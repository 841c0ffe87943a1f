/*
 * Fills a ListView with one row per black-list record of nonexistent operations. The fields form
 * three groups, presunción, operación and sentencia, and each group has its text fields and four
 * dates. Every date goes through verifcarFechaCancelacionDateTime and its result is turned into
 * text, while text fields that are null show as empty. Rows are numbered from count upward. An
 * exception stops the filling and is only logged, and rows added before it are kept.
 */
using Common.src.Model.BlackList;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.OperacionesInexistentes
{
    public class ListViewOperacionesInexistentes : IListViewOperacionesInexistentes
    {
        public void read(ListView lw, IEnumerable<BlackOperacionesInexistentesModel> cfdi, int count = 1, string UUIDConsulta = null)
        {

            try
            {

                // The sorter is removed before clearing and refilling, so an earlier comparer does
                // not reorder rows while they are added.
                lw.ListViewItemSorter = null;

                lw.Items.Clear();

                foreach (var it in cfdi)
                {
                    ListViewItem item = new ListViewItem();

                    // Subitem 0 is the item's empty text, so the number is column 1 and the 17
                    // fields fill columns 2 to 18.
                    item.SubItems.Add(count.ToString());

                    item.SubItems.Add(it?.Situacion == null ? "" : it.Situacion);

                    item.SubItems.Add(it?.NumeroOficioPresuncion == null ? "" : it.NumeroOficioPresuncion);

                    // The parentheses make the nullable result of it?.FechaOficionPresuncion the
                    // receiver of the extension method. The extension therefore runs even when the
                    // record is null, instead of the whole chain stopping. The same pattern is
                    // used for every date below.
                    item.SubItems.Add((it?.FechaOficionPresuncion).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaPublicadoSATPresunto).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaPublicadoDOFPresunto).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaActualizacionPresunto).verifcarFechaCancelacionDateTime().ToString());

                    // Operación group: the operation number, then its four dates in the same order
                    // as the presunción group.
                    item.SubItems.Add(it?.NumeroOperacion == null ? "" : it.NumeroOperacion);

                    item.SubItems.Add((it?.FechaOperacion).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaPublicadoSatOperacion).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaPublicadoDofOperacion).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaActualizacionOperacion).verifcarFechaCancelacionDateTime().ToString());

                    // Sentencia group: SentenciaDesde and the oficio number, then the four
                    // sentencia dates.
                    item.SubItems.Add(it?.SentenciaDesde == null ? "" : it.SentenciaDesde);

                    item.SubItems.Add(it?.NumeroOficioSentencia == null ? "" : it.NumeroOficioSentencia);

                    item.SubItems.Add((it?.FechaOficioSentencia).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaPublicadoSatSentencia).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaPublicadoDofSentencia).verifcarFechaCancelacionDateTime().ToString());

                    item.SubItems.Add((it?.FechaActualizacionSentencia).verifcarFechaCancelacionDateTime().ToString());
                   



                    // The number advances only after all subitems are built; a record that throws
                    // ends the loop before its row is added.
                    count = count + 1;

                    lw.Items.Add(item);

                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado BlackList BlackOperacionesInexistentesModel | Mensaje: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

        }

    }
}
