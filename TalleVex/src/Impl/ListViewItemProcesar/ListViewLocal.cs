/*
 * Fills the local-invoice ListView from CFDILocalModel records. Each row gets a status icon, a
 * validity text, a running number, and about thirty columns of CFDI data turned into display text
 * by the shared parsing and formatting helpers. Cancelled invoices and blacklisted records get a
 * background color, and blacklist takes precedence. A null source leaves the list empty, while an
 * exception is logged and stops the load, keeping the rows already added.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias.ColorUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TalleVex.src.Impl.ListViewItemProcesar
{


    public class ListViewLocal : IListViewLocal, IListViewCSReporter<CFDILocalModel>
    {
        public void read(ListView lwLocal, IEnumerable<CFDILocalModel> cfdilocal, int count = 1, string UUIDConsulta = null)
        {
            try
            {


                lwLocal.Items.Clear();
                if (cfdilocal != null)
                {
                    foreach (CFDILocalModel model in cfdilocal)
                    {
                        int index = 0;
                        var item = new ListViewItem();
                        // ImagenIndexUtils maps the model's IndexImagen string to an index in the
                        // ListView's image list, which sets the icon shown in column 0.
                        index = ImagenIndexUtils.IndexComprobanteStrinToIntImagenIndex(model.IndexImagen);
                        item.ImageIndex = index;
                        // Column 0 carries only the icon because the item text stays empty, so the
                        // validity description is the first visible text column.
                        item.SubItems.Add(model.DescripcionValidez);
                        item.SubItems.Add(count.ToString());
                        item.SubItems.Add(model.Movimiento);
                        item.SubItems.Add(DatetimeUtils.dateFormatMX(model.Fecha));
                        item.SubItems.Add(model.Serie);
                        item.SubItems.Add(model.Folio);
                        item.SubItems.Add(model.RFCReceptor);
                        item.SubItems.Add(model.RazonSocialReceptor);
                        item.SubItems.Add(model.UsoCFDI);
                        item.SubItems.Add(model.RFCEmisor);
                        item.SubItems.Add(model.RazonSocialEmisor);
                        item.SubItems.Add(model.Version);
                        // The SAT type code is turned into its description instead of being shown
                        // raw.
                        item.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(model.TipoComprobante));
                        item.SubItems.Add(model.UUID);
                        item.SubItems.Add(model.MetodoPago);
                        item.SubItems.Add(CFDIUtil.convertFormaPagoUtil(model.FormaPago));
                        item.SubItems.Add(model.CondicionesPago);
                        // Money columns become currency strings in the Mexican number format from
                        // NumerFormatCulture.
                        item.SubItems.Add(model.Total.ToString("C", NumerFormatCulture.numerFormatMX()));
                        item.SubItems.Add(model.SubTotal.ToString("C", NumerFormatCulture.numerFormatMX()));
                        item.SubItems.Add(model.TotalRetenidos.ToString("C", NumerFormatCulture.numerFormatMX()));
                        item.SubItems.Add(model.TotalTrasladado.ToString("C", NumerFormatCulture.numerFormatMX()));
                        item.SubItems.Add(model.Descuento.ToString("C", NumerFormatCulture.numerFormatMX()));
                        item.SubItems.Add(model.Moneda);
                        item.SubItems.Add(model.TipoCambio);
                        item.SubItems.Add(model.Status);
                        // The relation, payment and blacklist flags are converted to strings and
                        // then mapped to descriptions by their parse helpers.
                        item.SubItems.Add(ParseTipoIsCFDIRelacionadoNodos.parseStringNumeroToDescripcion(model.IsCFDI_Relacionado.ToString()));
                        item.SubItems.Add(model.NumeroCFDI_Relacionados);
                        item.SubItems.Add(ParseTipoIsPagoNodos.parseStringNumeroToDescripcion(model.IsPagos.ToString()));
                        item.SubItems.Add(model.NumeroPagoRelacionado);
                        item.SubItems.Add(model.NumeroDocumentoRelacionado);
                        item.SubItems.Add(ParseTipoIsBlackList.parseStringNumeroToDescripcion(model.IsBlackList.ToString()));
                        item.SubItems.Add(DatetimeUtils.dateFormatMX(model.FechaProcesado));
                        // Status is lowercased, so "Cancelado" and "CANCELADO" both match. A null
                        // Status throws here, and the catch ends the load.
                        if (model.Status.ToLower() == "cancelado")
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                        }
                        // This check runs after the cancelled color, so a cancelled invoice that
                        // is also blacklisted shows the blacklist color.
                        if (model.IsBlackList == "1")
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_ISBLACK_LIST;
                        }
                        lwLocal.Items.Add(item);
                        // count is incremented after the add, so the next row shows the next
                        // number.
                        count++;
                        cfdilocal.ToList().Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado Local | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

    }
}
