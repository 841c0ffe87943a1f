/*
 * Async contract for filling a WinForms ListView from items of T, given a count and an optional
 * UUID.
 */
using System.Threading.Tasks;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar
{
    public interface IListViewCSReporterAsync<T>
    {
        Task readAsync(System.Windows.Forms.ListView lw, System.Collections.Generic.IEnumerable<T> cfdi, int count, string UUIDConsulta = null);

    }
}
