/*
 * Fills a WinForms ListView with one row per CFDI record and replaces whatever rows it held. Each
 * row starts with a running number seeded from count. The record's fields follow, with dates and
 * amounts in Mexican format. The row colour comes from the status and the origin, and the
 * blacklist flag is applied last so it wins. Any exception is logged and ends the fill, so rows
 * added before it stay in the list.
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
    public class ListViewCFDIRelacionado : IListViewCFDIRelacionado, IListViewCSReporter<CFDITodosModel> {
        public void read(ListView lw, IEnumerable<CFDITodosModel> cfdi, int count = 1, string UUIDConsulta = null) {
            try {
                lw.Items.Clear();
                foreach(var _cfdi in cfdi) {
                    int imageIn = 0;

                    ListViewItem itemCFDI = new();
                    // A new ListViewItem already owns one subitem for its empty Text, so the
                    // running number lands in the second column and every field after it shifts
                    // one column right.
                    itemCFDI.SubItems.Add(count.ToString());

                    // Origin code turned into its list-type name; it is used only to pick the
                    // metadata colour below.
                    string tipo = Common.Enum.ParseTipoListado.parceNumToCadena(_cfdi.OrigenProcedencia);

                    itemCFDI.ImageIndex = imageIn;
                    itemCFDI.SubItems.Add(_cfdi.Movimiento);
                    itemCFDI.SubItems.Add(DatetimeUtils.dateFormatMX(_cfdi.Fecha));
                    itemCFDI.SubItems.Add(_cfdi.Serie);
                    itemCFDI.SubItems.Add(_cfdi.Folio);
                    itemCFDI.SubItems.Add(_cfdi.RFCEmisor);
                    itemCFDI.SubItems.Add(_cfdi.RazonSocialEmisor);
                    itemCFDI.SubItems.Add(_cfdi.RFCReceptor);
                    itemCFDI.SubItems.Add(_cfdi.RazonSocialReceptor);
                    itemCFDI.SubItems.Add(_cfdi.MetodoPago);
                    itemCFDI.SubItems.Add(_cfdi.FormaPagoUtil);
                    itemCFDI.SubItems.Add(_cfdi.CondicionesPago);
                    itemCFDI.SubItems.Add(_cfdi.SubTotal.ToString("C", NumerFormatCulture.numerFormatMX()));
                    itemCFDI.SubItems.Add(_cfdi.Total.ToString("C", NumerFormatCulture.numerFormatMX()));
                    itemCFDI.SubItems.Add(_cfdi.Moneda);
                    itemCFDI.SubItems.Add(_cfdi.TipoCambio);
                    itemCFDI.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(_cfdi.TipoComprobante));
                    itemCFDI.SubItems.Add(_cfdi.Status);
                    itemCFDI.SubItems.Add(_cfdi.UUID);
                    itemCFDI.SubItems.Add(_cfdi.OrigenProcedencia);

                    // Status is compared lowercased, so "Vigente" and "VIGENTE" both match; a null
                    // status throws here and the catch skips all remaining records.
                    if (_cfdi.Status.ToLower() == "vigente") {
                        if (tipo == "METADATA") {
                            itemCFDI.BackColor = ColorXFromUtil.XLCOLOR_METADATA;
                        }
                    } else if (_cfdi.Status.ToLower() == "cancelado") {
                        itemCFDI.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                    }

                    // Checked after the status colours so a blacklisted record always shows the
                    // blacklist colour, even when it is cancelled or metadata.
                    if (_cfdi.IsBlackList == "1") {
                        itemCFDI.BackColor = ColorXFromUtil.XLCOLOR_ISBLACK_LIST;
                    }

                    // Numbering advances once per row: count 1 with three records gives 1, 2, 3.
                    count++;
                    lw.Items.Add(itemCFDI);
                }
            } catch(Exception ex) {
                LoggerService.LogError("Error en cargar los datos del listado CFDI Relacionados | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
