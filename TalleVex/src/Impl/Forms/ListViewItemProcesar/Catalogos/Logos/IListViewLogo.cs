/*
 * Inherits the ListView reading contract for LogoModel and adds a read that fills a Bunifu data
 * grid instead.
 */
using Bunifu.Framework.UI;
using Common.src.Model.Catalogos;
using TalleVex.src.Impl.ListViewItemProcesar;
using System.Collections.Generic;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.Catalogos.Logos
{
    public interface IListViewLogo : IListViewCSReporter<LogoModel>
    {
        void read(BunifuCustomDataGrid bunifuCustomDataGrid1, IEnumerable<LogoModel> logos);
    }
}
