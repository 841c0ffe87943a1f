/*
 * Fills a ListView with retention CFDI records after clearing it, one row per record. Each row
 * gets an image index derived from the record, a fixed "Retención" label and a running number from
 * count. The record's identifiers follow, then the period months as names, amounts as Mexican
 * currency, a cancellation date and the processing date. Blank subitems fill the columns this view
 * leaves empty, so the processing date lands in its column. Cancelled records are coloured, and
 * any exception is logged and ends the fill with earlier rows kept.
 */
using TalleVex.src.Impl.ListViewItemProcesar;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias.ColorUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.Retencion {
    public class ListViewRetencion : IListViewRetencion, IListViewCSReporter<RetencionModel> {
        public void read(ListView lwLocal, IEnumerable<RetencionModel> cfdilocal, int count = 1, string UUIDConsulta = null) {
            try {
                lwLocal.Items.Clear();
                // A null sequence just leaves the list cleared.
                if (cfdilocal != null) {
                    foreach (var _local in cfdilocal) {
                        int imageIn = 0;
                        ListViewItem itemlocal = new();

                        // The record's stored image key is converted to an index into the
                        // ListView's image list.
                        imageIn = ImagenIndexUtils.IndexComprobanteStrinToIntImagenIndex(_local.IndexImagen);

                        itemlocal.ImageIndex = imageIn;
                        // Column order is the empty item text, then this fixed label, then the
                        // running number.
                        itemlocal.SubItems.Add("Retención");
                        itemlocal.SubItems.Add(count.ToString());
                        itemlocal.SubItems.Add(_local?.Movimiento);
                        itemlocal.SubItems.Add(DatetimeUtils.dateFormatMX(_local.FechaEmision));
                        itemlocal.SubItems.Add(_local?.Serie);
                        itemlocal.SubItems.Add(_local?.Folio);
                        itemlocal.SubItems.Add(_local?.RFC_Receptor);
                        itemlocal.SubItems.Add(_local?.RazonSocialReceptor);
                        itemlocal.SubItems.Add(_local?.Nacionalidad);
                        itemlocal.SubItems.Add(_local?.Curp);
                        itemlocal.SubItems.Add(_local?.RFC_Emisor);
                        itemlocal.SubItems.Add(_local?.RazonSocialEmisor);
                        itemlocal.SubItems.Add(_local?.Version);
                        // The retention key, and below it the start and end months, are shown
                        // through CFDIUtil conversions rather than as raw codes.
                        itemlocal.SubItems.Add(CFDIUtil.convertClavePagoRetencionUtil(_local?.CveRetenc));
                        itemlocal.SubItems.Add(_local?.UUID);
                        itemlocal.SubItems.Add(_local?.Estatus);
                        itemlocal.SubItems.Add(CFDIUtil.convertMesesUtil(_local?.MesIni));
                        itemlocal.SubItems.Add(CFDIUtil.convertMesesUtil(_local?.MesFin));
                        itemlocal.SubItems.Add(_local?.Ejercicio);
                        itemlocal.SubItems.Add(_local.Total.ToString("C", NumerFormatCulture.numerFormatMX()));
                        itemlocal.SubItems.Add(_local.MontoTotalGravado.ToString("C", NumerFormatCulture.numerFormatMX()));
                        itemlocal.SubItems.Add(_local.MontoTotalExento.ToString("C", NumerFormatCulture.numerFormatMX()));
                        itemlocal.SubItems.Add(_local.MontoTotalRetenido.ToString("C", NumerFormatCulture.numerFormatMX()));
                        itemlocal.SubItems.Add(_local.UtilidadBimestral.ToString("C", NumerFormatCulture.numerFormatMX()));
                        itemlocal.SubItems.Add(_local.ISRCorrespondiente.ToString("C", NumerFormatCulture.numerFormatMX()));

                        itemlocal.SubItems.Add("");
                        // The cancellation value goes through Convert.ToDateTime before
                        // formatting; a value it cannot convert throws, and the catch ends the
                        // fill.
                        itemlocal.SubItems.Add(FechaCancelacionUtil.verifcarFechaCancelacionToString(Convert.ToDateTime(_local.FechaCancelacion)));

                        // Nine empty subitems across these two groups keep the later columns
                        // aligned, so the processing date falls after them.
                        itemlocal.SubItems.Add("");
                        itemlocal.SubItems.Add("");
                        itemlocal.SubItems.Add("");
                        itemlocal.SubItems.Add("");
                        itemlocal.SubItems.Add("");

                        itemlocal.SubItems.Add("");
                        itemlocal.SubItems.Add("");
                        itemlocal.SubItems.Add("");
                        itemlocal.SubItems.Add("");

                        itemlocal.SubItems.Add(DatetimeUtils.dateFormatMX(_local.FechaProcesado));

                        // The compare is lowercased, and a null status throws and stops the fill.
                        // Cancelled rows get white text on the cancelled colour.
                        if (_local.Estatus.ToLower() == "cancelado") {
                            itemlocal.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                            itemlocal.ForeColor = ColorXFromUtil.XLCOLOR_WHITE;
                        }

                        lwLocal.Items.Add(itemlocal);
                        // Incremented after adding, so numbers run count, count + 1, and so on in
                        // input order.
                        count++;

                        cfdilocal.ToList().Clear();
                    }
                }
            } catch (Exception ex) {
                LoggerService.LogError("Error en cargar los datos del listado retencion | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
