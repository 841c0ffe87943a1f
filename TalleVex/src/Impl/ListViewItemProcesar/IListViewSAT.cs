/*
 * Adds a blocking read with the same signature to the async ListView reader for CFDISatModel.
 */
using Common.src.Model;
using System.Windows.Forms;

namespace TalleVex.src.Impl.ListViewItemProcesar
{
    public interface IListViewSAT : FormReporte.ListViewItemProcesar.IListViewCSReporterAsync<CFDISatModel>
    {
        void read(ListView lw, System.Collections.Generic.IEnumerable<CFDISatModel> cfdi, int count, string UUIDConsulta = null);
    }
}
