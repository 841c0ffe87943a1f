/*
 * Loads logo records into a Bunifu data grid, one row per logo. Each row holds the company RFC,
 * the creation and update dates, the logo image, its stored path, and resized edit and delete
 * icons. The grid is cleared first, and a null sequence leaves it empty. Failures are both logged
 * and shown to the user in an error notification. The ListView overload required by the shared
 * reporter interface always throws NotSupportedException.
 */
using TalleVex.Properties;
using Bunifu.Framework.UI;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model.Catalogos;
using Common.src.Utilerias;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Impl.ListViewItemProcesar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.Catalogos.Logos {
    public class ListViewLogo : IListViewLogo, IListViewCSReporter<LogoModel> {
        public void read(BunifuCustomDataGrid bunifuCustomDataGrid1, IEnumerable<LogoModel> _logos) {
            int _nItem = 1;
            int index = 0;
            // index works out to 0 (1 - 1) and never changes, so every row is inserted at the top
            // and the cell writes below target that freshly inserted row.
            index = _nItem - 1;

            try {
                // Both icon images are read from resources once per call and reused for every row.
                Image _favicon32pxEdit = Resources.iconfinder_Edit_58666;
                Image _favicon32pxDelete = Resources.delete_32;

                bunifuCustomDataGrid1.Rows.Clear();
                bunifuCustomDataGrid1.RowHeadersVisible = false;

                if(_logos != null) {
                    foreach(var item in _logos) {
                        // Inserting at the top reverses the order: input A, B, C appears as C, B,
                        // A.
                        bunifuCustomDataGrid1.Rows.Insert(index, "");
                        bunifuCustomDataGrid1.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        bunifuCustomDataGrid1.Rows[index].Cells["RFC"].Value = item.RFCEmpresa;
                        bunifuCustomDataGrid1.Rows[index].Cells["FechaCreacion"].Value = item.FechaCreacion;
                        bunifuCustomDataGrid1.Rows[index].Cells["FechaActualizacion"].Value = item.FechaActualizacion;
                        bunifuCustomDataGrid1.Rows[index].Cells["Logo"].Value = item.Logo;
                        bunifuCustomDataGrid1.Rows[index].Cells["Path"].Value = item.PathFullAppData;
                        // Icons are resized again for each row, edit to 50x50 and delete to 30x30
                        // pixels.
                        bunifuCustomDataGrid1.Rows[index].Cells["Modificar"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxEdit, 50, 50);
                        bunifuCustomDataGrid1.Rows[index].Cells["Eliminar"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxDelete, 30, 30);

                        ((DataGridViewImageColumn) bunifuCustomDataGrid1.Columns["Logo"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid1.Columns["Modificar"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid1.Columns["Eliminar"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                    }
                }
            } catch (Exception e) {
                LoggerService.LogError("Error en cargar los logos | Mensaje: " + e.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm("Error en cargar los logos| Mensaje: " + e.Message);
            }
        }

        public void read(ListView lw, IEnumerable<LogoModel> cfdi, int count = 1, string UUIDConsulta = null) {
            throw new NotSupportedException("Los logos se muestran en una cuadrícula, no en un ListView.");
        }
    }
}
