using System.Windows.Forms;

namespace TalleVex.src.Impl.FormReporte.ListViewItemCollection
{
    public class ItemsCollectionView
    {
        // Método que copia una colección de items seleccionados y su subitem usando el indice de colopuna
        public static void copiarListViewItemSubItem(ListView.SelectedListViewItemCollection items, int columna)
        {

            var clipboard = "";

            if (items != null)
            {


                foreach (ListViewItem item in items)
                {

                    clipboard = clipboard + (clipboard.Length > 0 ? System.Environment.NewLine : "") + item.SubItems[columna].Text;

                }

                // Clipboard.SetText rejects an empty string, so an empty selection or blank cells
                // leave the clipboard unchanged.
                if (clipboard.Length > 0)
                {
                    Clipboard.SetText(clipboard);
                }
            }

        }
    }
}
