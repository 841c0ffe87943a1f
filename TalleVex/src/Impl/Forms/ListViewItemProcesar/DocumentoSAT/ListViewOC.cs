/*
 * Fills a second Bunifu data grid with OC document queries in the same way as the CSF grid, but
 * through columns with the OC suffix. The grid is cleared, then each query becomes a row with its
 * RFC, query id, file name, request date, path, and delete and folder icons. A success status
 * shows a checkmark and a PDF icon under one shared label. Any other status shows a cross, an
 * unavailable icon and the raw text. Because rows go in at the top, the input appears reversed.
 * Exceptions are logged and shown to the user.
 */
using TalleVex.Properties;
using Bunifu.Framework.UI;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model.Documento_SAT;
using Common.src.Utilerias;
using TalleVex.src.Formularios.Notificacion;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.DocumentoSAT {
    public class ListViewOC : IListViewOC {
        public void read(BunifuCustomDataGrid bunifuCustomDataGrid2, IEnumerable<ConsultaDocumentoSATModel> consultasOC) {
            int _nItem = 1;
            int index = 0;
            // 1 - 1 gives 0 for every record, so each record is inserted as the first row and then
            // filled through Rows[0].
            index = _nItem - 1;

            try {
                // The six images are loaded once before the loop and shared by all rows.
                Image _filePDF = Resources.pdfColor;
                Image _folder24px = Resources.icons8_archive_folder_48;
                Image _delete24px = Resources.icons8_delete_bin_48;
                Image _favicon32pxChecked = Resources.icons8_checkmark_48;
                Image _favicon32pxDelete = Resources.icons8_delete_48;
                Image _favicon32pxUnavailable = Resources.unavailable;

                bunifuCustomDataGrid2.Rows.Clear();
                bunifuCustomDataGrid2.RowHeadersVisible = false;

                // With a null sequence, nothing is added after the clear.
                if (consultasOC != null) {
                    foreach(var item in consultasOC) {
                        // Kept in a local because the success branch replaces it with a display
                        // label.
                        string item_estatus = item.Estatus;
                        bunifuCustomDataGrid2.Rows.Insert(index, "");
                        bunifuCustomDataGrid2.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        bunifuCustomDataGrid2.Rows[index].Cells["RfcOC"].Value = item.RFC;
                        bunifuCustomDataGrid2.Rows[index].Cells["IdConsultaOC"].Value = item.IdConsulta;
                        bunifuCustomDataGrid2.Rows[index].Cells["ArchivoPathFullOC"].Value = item.Archivo;
                        bunifuCustomDataGrid2.Rows[index].Cells["FechaSolicitudOC"].Value = item.FechaSolicitud;
                        bunifuCustomDataGrid2.Rows[index].Cells["PathOC"].Value = item.Path;
                        bunifuCustomDataGrid2.Rows[index].Cells["EliminarOC"].Value = ResizeImagenUtil.resizeImagen(_delete24px, 20, 20);
                        bunifuCustomDataGrid2.Rows[index].Cells["CarpetaOC"].Value = ResizeImagenUtil.resizeImagen(_folder24px, 20, 20);

                        // Only the exact strings EXITO and EXITO_WEBHOOK_ERROR count as success;
                        // any other value, including null, takes the else branch.
                        if(item_estatus == "EXITO" || item_estatus == "EXITO_WEBHOOK_ERROR") {
                            bunifuCustomDataGrid2.Rows[index].Cells["ValidacionEstatusOC"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxChecked, 15, 15);
                            bunifuCustomDataGrid2.Rows[index].Cells["ArchivoOC"].Value = ResizeImagenUtil.resizeImagen(_filePDF, 20, 20);
                            // EXITO_WEBHOOK_ERROR shows as the same "ÉXITO" label as plain EXITO.
                            item_estatus = "ÉXITO";
                        } else {
                            bunifuCustomDataGrid2.Rows[index].Cells["ValidacionEstatusOC"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxDelete, 15, 15);
                            bunifuCustomDataGrid2.Rows[index].Cells["ArchivoOC"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxUnavailable, 20, 20);
                        }

                        // Set after the branch so the cell reflects the label chosen above.
                        bunifuCustomDataGrid2.Rows[index].Cells["EstatusOC"].Value = item_estatus;

                        ((DataGridViewImageColumn) bunifuCustomDataGrid2.Columns["ValidacionEstatusOC"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid2.Columns["CarpetaOC"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid2.Columns["ArchivoOC"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid2.Columns["EliminarOC"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                    }
                }
            }  catch (Exception e) {
                LoggerService.LogError("Error en cargar el listado de OC | Mensaje: " + e.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm("Error en cargar el listado OC | Mensaje: "+e.Message);
            }
        }
    }
}
