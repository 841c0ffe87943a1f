/*
 * Fills a ListView with related CFDIs, clearing it first and numbering rows from count. A record
 * whose UUID carries the "( XML no disponible )" marker gets only its number and UUID, plus a
 * dedicated colour. Every other record gets its full details, a cancelled colour when it applies,
 * and a blacklist colour that overrides it. Exceptions are logged and end the fill early, and rows
 * already added stay.
 */
using TalleVex.src.Impl.ListViewItemProcesar;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.ColorUtils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.CFDIRelacionado {
    public class ListViewCFDIsRelacionados : IListViewCFDIsRelacionados, IListViewCSReporter<CFDITodosModel> {
        public void read(ListView lw, IEnumerable<CFDITodosModel> cfdi, int count = 1, string UUIDConsulta = null) {
            try {
                lw.Items.Clear();
                foreach(var _cfdi in cfdi) {
                    int imageIn = 0;
                    ListViewItem itemCFDI = new();
                    itemCFDI.SubItems.Add(count.ToString());

                    string UUIDCFDI = _cfdi?.UUID;

                    itemCFDI.ImageIndex = imageIn;
                    itemCFDI.SubItems.Add(UUIDCFDI);
                    // A null UUID throws on Contains, and the catch then ends the whole list at
                    // this record.
                    if (!UUIDCFDI.Contains("( XML no disponible )")) {
                        itemCFDI.SubItems.Add(DatetimeUtils.dateFormatMX(_cfdi.Fecha));
                        itemCFDI.SubItems.Add(_cfdi?.Movimiento);
                        itemCFDI.SubItems.Add(_cfdi?.Serie);
                        itemCFDI.SubItems.Add(_cfdi?.Folio);
                        itemCFDI.SubItems.Add(_cfdi?.RFCEmisor);
                        itemCFDI.SubItems.Add(_cfdi?.RazonSocialEmisor);
                        itemCFDI.SubItems.Add(_cfdi?.RFCReceptor);
                        itemCFDI.SubItems.Add(_cfdi?.RazonSocialReceptor);
                        itemCFDI.SubItems.Add(_cfdi?.Status);
                        itemCFDI.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(_cfdi?.TipoComprobante));
                        itemCFDI.SubItems.Add(_cfdi?.OrigenProcedencia);
            
                        // Only cancelled records get a status colour here; current ones keep the
                        // default background.
                        if (_cfdi?.Status.ToLower() == "vigente") {
                        } else if(_cfdi?.Status.ToLower() == "cancelado") {
                            itemCFDI.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                        }
            
                        // Applied after the status colour, so a blacklisted cancelled record shows
                        // the blacklist colour.
                        if(_cfdi?.IsBlackList == "1") {
                            itemCFDI.BackColor = ColorXFromUtil.XLCOLOR_ISBLACK_LIST;
                        }
                    } else {
                        // Marker rows keep just the number and UUID columns filled, so they are
                        // shorter than the others.
                        itemCFDI.BackColor = ColorXFromUtil.XLCOLOR_XML_NO_DISPONIBLE;
                    }

                    count++;
                    lw.Items.Add(itemCFDI);
                }
            } catch(Exception ex) {
                LoggerService.LogError("Error en cargar los datos del listado CFDI Relacionado | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
