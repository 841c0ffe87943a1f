/*
 * Fills a Bunifu data grid from a sequence of document query models passed as consultasCSF.
 */
using Bunifu.Framework.UI;
using Common.src.Model.Documento_SAT;
using System.Collections.Generic;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.DocumentoSAT
{
    public interface IListViewCSF
    {
        void read(BunifuCustomDataGrid bunifuCustomDataGrid1, IEnumerable<ConsultaDocumentoSATModel> consultasCSF);
    }
}
