/*
 * Fills a Bunifu data grid with CSF document queries after clearing it, one row per query. Each
 * row stores the RFC, query id, file name, request date and path, and shows delete and folder
 * icons. The status decides the two remaining icons: a success status gets a checkmark and a PDF
 * icon, and any other status gets a cross and an unavailable icon. Rows are inserted at the top,
 * so the grid shows the input in reverse order. Errors are logged and also reported in a
 * notification window.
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
    public class ListViewCSF : IListViewCSF {
        public void read(BunifuCustomDataGrid bunifuCustomDataGrid1, IEnumerable<ConsultaDocumentoSATModel> consultasCSF) {
            int _nItem = 1;
            int index = 0;
            // index works out to 0 and never changes, so each new row becomes row 0 and the writes
            // below address it.
            index = _nItem - 1;
            try {
                // All six icon images are read from resources once and reused for each row.
                Image _filePDF = Resources.pdfColor;
                Image _folder24px = Resources.icons8_archive_folder_48;
                Image _delete24px = Resources.icons8_delete_bin_48;
                Image _favicon32pxChecked = Resources.icons8_checkmark_48;
                Image _favicon32pxDelete = Resources.icons8_delete_48;
                Image _favicon32pxUnavailable = Resources.unavailable;

                bunifuCustomDataGrid1.Rows.Clear();
                bunifuCustomDataGrid1.RowHeadersVisible = false;

                // A null sequence leaves the grid cleared and empty.
                if(consultasCSF != null) {
                    foreach(var item in consultasCSF) {
                        // Copied to a local so the displayed text can be rewritten without
                        // touching the model.
                        string item_estatus = item.Estatus;
                        bunifuCustomDataGrid1.Rows.Insert(index, "");
                        bunifuCustomDataGrid1.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        bunifuCustomDataGrid1.Rows[index].Cells["RfcCSF"].Value = item.RFC;
                        bunifuCustomDataGrid1.Rows[index].Cells["IdConsultaCSF"].Value = item.IdConsulta;
                        bunifuCustomDataGrid1.Rows[index].Cells["ArchivoPathFullCSF"].Value = item.Archivo;
                        bunifuCustomDataGrid1.Rows[index].Cells["FechaSolicitudCSF"].Value = item.FechaSolicitud;
                        bunifuCustomDataGrid1.Rows[index].Cells["PathCSF"].Value = item.Path;
                        bunifuCustomDataGrid1.Rows[index].Cells["EliminarCSF"].Value = ResizeImagenUtil.resizeImagen(_delete24px, 20, 20);
                        bunifuCustomDataGrid1.Rows[index].Cells["CarpetaCSF"].Value = ResizeImagenUtil.resizeImagen(_folder24px, 20, 20);

                        // This is an exact, case-sensitive match on two values; a null or
                        // differently cased status falls into the failure branch and is shown as
                        // it is.
                        if(item_estatus == "EXITO" || item_estatus == "EXITO_WEBHOOK_ERROR") {
                            bunifuCustomDataGrid1.Rows[index].Cells["ValidacionEstatusCSF"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxChecked, 15, 15);
                            bunifuCustomDataGrid1.Rows[index].Cells["ArchivoCSF"].Value = ResizeImagenUtil.resizeImagen(_filePDF, 20, 20);
                            // Both success codes display as the same accented label.
                            item_estatus = "ÉXITO";
                        } else {
                            bunifuCustomDataGrid1.Rows[index].Cells["ValidacionEstatusCSF"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxDelete, 15, 15);
                            bunifuCustomDataGrid1.Rows[index].Cells["ArchivoCSF"].Value = ResizeImagenUtil.resizeImagen(_favicon32pxUnavailable, 20, 20);
                        }

                        // Written after the branch, so it shows the rewritten label for a success
                        // and the raw status otherwise.
                        bunifuCustomDataGrid1.Rows[index].Cells["EstatusCSF"].Value = item_estatus;

                        ((DataGridViewImageColumn) bunifuCustomDataGrid1.Columns["ValidacionEstatusCSF"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid1.Columns["CarpetaCSF"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid1.Columns["ArchivoCSF"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                        ((DataGridViewImageColumn) bunifuCustomDataGrid1.Columns["EliminarCSF"]).ImageLayout = DataGridViewImageCellLayout.NotSet;
                    }
                }
            } catch (Exception e) {
                LoggerService.LogError("Error en cargar el listado de Documento SAT | Mensaje: " + e.Message, TipoLog.LOG_INFO);
                FormNotificacionConsultaError.confirmacionForm("Error en cargar el listado de Documento SAT | Mensaje: " + e.Message);
            }
        }
    }
}
