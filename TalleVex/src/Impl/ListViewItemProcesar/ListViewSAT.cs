/*
 * Renders SAT CFDI records into a ListView through two entry points, readAsync and read, whose
 * bodies build the same columns and apply the same coloring. Each row carries an icon, validity
 * text, a running number, and more than thirty columns, including cancellation date, origin, data
 * type and web-service download type. Background colors are applied in order, and later steps
 * overwrite earlier ones: metadata rows, then rows matching the queried UUID, then cancelled rows
 * with white text, and finally blacklisted rows. Exceptions are logged and end the load.
 */
using Common.Enum;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.src.Utilerias.ColorUtils;
using TalleVex.src.Impl.FormReporte.ListViewItemProcesar;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TalleVex.src.Impl.ListViewItemProcesar
{
    public class ListViewSAT: IListViewSAT,IListViewCSReporterAsync<CFDISatModel>
    {
        /// <summary>
        /// The body contains no await, so it runs completely on the calling thread, and the
        /// returned task has already finished when the method returns. Exceptions are caught
        /// inside, so they never reach the task.
        /// </summary>
        public async Task readAsync(ListView lw, IEnumerable<CFDISatModel> cfdiSAT, int count = 1, string UUIDConsulta = null)
        {
            try
            {
                // Clearing precedes iteration, so a null cfdiSAT throws inside the try, is logged,
                // and leaves the list empty.
                lw.Items.Clear();
                foreach (var comprobante in cfdiSAT)
                {
                    ListViewItem item = new();
                    int indexx = 0;
                    // The icon index comes from the record's IndexImagen string through
                    // ImagenIndexUtils and selects an image from the ListView's image list.
                    indexx = ImagenIndexUtils.IndexComprobanteStrinToIntImagenIndex(comprobante.IndexImagen);
                    item.ImageIndex = indexx;
                    // Column 0 is the item's own empty text beside the icon, so the validity
                    // description is the first text column.
                    item.SubItems.Add(comprobante.DescripcionValidez);
                    item.SubItems.Add(count.ToString());
                    item.SubItems.Add(comprobante.Movimiento);
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(comprobante.Fecha));
                    item.SubItems.Add(comprobante.Serie);
                    item.SubItems.Add(comprobante.Folio);
                    item.SubItems.Add(comprobante.RFCReceptor);
                    item.SubItems.Add(comprobante.RazonSocialReceptor);
                    item.SubItems.Add(comprobante.UsoCFDI);
                    item.SubItems.Add(comprobante.RFCEmisor);
                    item.SubItems.Add(comprobante.RazonSocialEmisor);
                    item.SubItems.Add(comprobante.Version);
                    item.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(comprobante.TipoComprobante));
                    item.SubItems.Add(comprobante.UUID);
                    // Subitems map to columns by position. Status sits right after UUID here, so
                    // reordering these adds requires a matching change to the column headers.
                    item.SubItems.Add(comprobante.Status);
                    item.SubItems.Add(comprobante.MetodoPago);
                    item.SubItems.Add(CFDIUtil.convertFormaPagoUtil(comprobante.FormaPago));
                    item.SubItems.Add(comprobante.CondicionesPago);
                    item.SubItems.Add(comprobante.Total.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.SubTotal.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.TotalRetenidos.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.TotalTrasladado.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.Descuento.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.Moneda);
                    item.SubItems.Add(comprobante.TipoCambio);
                    // The cancellation date is turned into text by FechaCancelacionUtil instead of
                    // a plain date format.
                    item.SubItems.Add(FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobante.FechaCancelacion));
                    item.SubItems.Add(ParseTipoIsCFDIRelacionadoNodos.parseStringNumeroToDescripcion(comprobante.IsCFDI_Relacionado.ToString()));
                    item.SubItems.Add(comprobante.NumeroCFDI_Relacionados.ToString());
                    item.SubItems.Add(ParseTipoIsPagoNodos.parseStringNumeroToDescripcion(comprobante.IsPagos.ToString()));
                    item.SubItems.Add(comprobante.NumeroPagoRelacionado);
                    item.SubItems.Add(comprobante.NumeroDocumentoRelacionado);
                    // Origin, data type, blacklist flag and download type arrive as codes, and
                    // their parse helpers turn them into readable descriptions.
                    item.SubItems.Add(ParseTipoOrigen.parceStringNumeroToDescripcion(comprobante.Origen));
                    item.SubItems.Add(ParseTipoDatoInformacion.parcStringToStrinDescripcion(comprobante.TipoDato));
                    item.SubItems.Add(ParseTipoIsBlackList.parseStringNumeroToDescripcion(comprobante.IsBlackList.ToString()));
                    item.SubItems.Add(TipoDescargaWSParse.parseStringNumtoDescription(comprobante.TipoDescargaWS));
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(comprobante.FechaProcesado));
                    // Status is compared in lowercase. For an active row, TipoDato "2" sets the
                    // metadata color, and a queried-UUID match then replaces it. For example, an
                    // active row with TipoDato "2" whose UUIDConsulta equals the argument ends
                    // with the new-consulta color.
                    if (comprobante.Status.ToLower() == "vigente")
                    {
                        if(comprobante.TipoDato == "2")
                        {
                            item.BackColor = Common.src.Utilerias.ColorUtils.ColorXFromUtil.XLCOLOR_METADATA;
                        }
                        // The match ignores case on both sides, and a null argument or a null
                        // UUIDConsulta on the record gives no highlight.
                        if(UUIDConsulta != null && comprobante.UUIDConsulta?.ToLower() == UUIDConsulta.ToLower())
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_ISNEW_CONSULTA;
                        }
                      
                    }
                    else if (comprobante.Status.ToLower() == "cancelado")
                    {
                        // Cancelled rows get both a background and white text. The blacklist step
                        // below changes only the background, so a cancelled blacklisted row shows
                        // white text on the blacklist color.
                        item.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                        item.ForeColor = ColorXFromUtil.XLCOLOR_WHITE;
                    }
                    else
                    {
                        // A status that is neither vigente nor cancelado can still get the
                        // queried-UUID highlight, but never the metadata color.
                        if (UUIDConsulta != null && comprobante.UUIDConsulta?.ToLower() == UUIDConsulta.ToLower())
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_ISNEW_CONSULTA;
                        }
                    }
                    // This is the last color step, so the blacklist background replaces any color
                    // set above.
                    if (comprobante.IsBlackList == "1")
                    {
                        item.BackColor = ColorXFromUtil.XLCOLOR_ISBLACK_LIST;
                    }
                    lw.Items.Add(item);
                    // Numbering advances once per record, and every record is added.
                    count += 1;
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado SAT | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This synchronous twin of readAsync repeats its columns and color rules line for line.
        /// The two are not linked, so a change to one is not seen through the other.
        /// </summary>
        public void read(ListView lw, IEnumerable<CFDISatModel> cfdiSAT, int count = 1, string UUIDConsulta = null)
        {
            try
            {
             

                // As in readAsync, the list is emptied first, and a null cfdiSAT ends in a logged
                // error with no rows.
                lw.Items.Clear();
                foreach (var comprobante in cfdiSAT)
                {
                    ListViewItem item = new();
                    int indexx = 0;
                    indexx = ImagenIndexUtils.IndexComprobanteStrinToIntImagenIndex(comprobante.IndexImagen);
                    item.ImageIndex = indexx;
                    item.SubItems.Add(comprobante.DescripcionValidez);
                    item.SubItems.Add(count.ToString());
                    item.SubItems.Add(comprobante.Movimiento);
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(comprobante.Fecha));
                    item.SubItems.Add(comprobante.Serie);
                    item.SubItems.Add(comprobante.Folio);
                    item.SubItems.Add(comprobante.RFCReceptor);
                    item.SubItems.Add(comprobante.RazonSocialReceptor);
                    item.SubItems.Add(comprobante.UsoCFDI);
                    item.SubItems.Add(comprobante.RFCEmisor);
                    item.SubItems.Add(comprobante.RazonSocialEmisor);
                    item.SubItems.Add(comprobante.Version);
                    item.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(comprobante.TipoComprobante));
                    item.SubItems.Add(comprobante.UUID);
                    item.SubItems.Add(comprobante.Status);
                    item.SubItems.Add(comprobante.MetodoPago);
                    item.SubItems.Add(CFDIUtil.convertFormaPagoUtil(comprobante.FormaPago));
                    item.SubItems.Add(comprobante.CondicionesPago);
                    item.SubItems.Add(comprobante.Total.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.SubTotal.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.TotalRetenidos.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.TotalTrasladado.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.Descuento.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(comprobante.Moneda);
                    item.SubItems.Add(comprobante.TipoCambio);
                    item.SubItems.Add(FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobante.FechaCancelacion));
                    item.SubItems.Add(ParseTipoIsCFDIRelacionadoNodos.parseStringNumeroToDescripcion(comprobante.IsCFDI_Relacionado.ToString()));
                    item.SubItems.Add(comprobante.NumeroCFDI_Relacionados.ToString());
                    item.SubItems.Add(ParseTipoIsPagoNodos.parseStringNumeroToDescripcion(comprobante.IsPagos.ToString()));
                    item.SubItems.Add(comprobante.NumeroPagoRelacionado);
                    item.SubItems.Add(comprobante.NumeroDocumentoRelacionado);
                    item.SubItems.Add(ParseTipoOrigen.parceStringNumeroToDescripcion(comprobante.Origen));
                    item.SubItems.Add(ParseTipoDatoInformacion.parcStringToStrinDescripcion(comprobante.TipoDato));
                    item.SubItems.Add(ParseTipoIsBlackList.parseStringNumeroToDescripcion(comprobante.IsBlackList.ToString()));
                    item.SubItems.Add(TipoDescargaWSParse.parseStringNumtoDescription(comprobante.TipoDescargaWS));
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(comprobante.FechaProcesado));
                    // The same order applies as in readAsync: metadata color, then queried-UUID
                    // highlight, with cancelled rows taking their own colors.
                    if (comprobante.Status.ToLower() == "vigente")
                    {
                        if(comprobante.TipoDato == "2")
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_METADATA;
                        }
                        if(UUIDConsulta != null && comprobante.UUIDConsulta?.ToLower() == UUIDConsulta.ToLower())
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_ISNEW_CONSULTA;
                        }
                     
                    }
                    else if (comprobante.Status.ToLower() == "cancelado")
                    {
                        item.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                        item.ForeColor = ColorXFromUtil.XLCOLOR_WHITE;
                    }
                    else
                    {
                        if (UUIDConsulta != null && comprobante.UUIDConsulta?.ToLower() == UUIDConsulta.ToLower())
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_ISNEW_CONSULTA;
                        }
                    }
                    // The blacklist color is applied last here too, so it overrides every earlier
                    // background.
                    if (comprobante.IsBlackList == "1")
                    {
                        item.BackColor = ColorXFromUtil.XLCOLOR_ISBLACK_LIST;
                    }
                    lw.Items.Add(item);
                    count++;
                }
            }
            catch(Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado SAT | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        

        }

    }

}
