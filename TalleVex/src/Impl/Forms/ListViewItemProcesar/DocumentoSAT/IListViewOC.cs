/*
 * Internal contract that fills a Bunifu data grid from document query models passed as
 * consultasOC.
 */
using Bunifu.Framework.UI;
using Common.src.Model.Documento_SAT;
using System.Collections.Generic;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.DocumentoSAT
{
    internal interface IListViewOC
    {
        void read(BunifuCustomDataGrid bunifuCustomDataGrid1, IEnumerable<ConsultaDocumentoSATModel> consultasOC);
    }
}
