/*
 * Fills a WinForms ListView from items of T, with a count and an optional UUID.
 */
namespace TalleVex.src.Impl.ListViewItemProcesar
{
    public interface IListViewCSReporter<T>
    {
        void read(System.Windows.Forms.ListView lw, System.Collections.Generic.IEnumerable<T> cfdi, int count, string UUIDConsulta = null);
    }
}
