/*
 * Fills the combined ListView with CFDITodosModel records from every source. Each row shows an
 * icon, validity text, a running number, CFDI fields, and an origin name derived from
 * OrigenProcedencia. Active rows whose origin is METADATA, cancelled rows and blacklisted rows get
 * distinct colors, with blacklist applied last. count has no default here, so the caller sets the
 * first row number. Errors are logged and stop the load.
 */
using Common.Enum;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias.ColorUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;

namespace TalleVex.src.Impl.ListViewItemProcesar
{

    public class ListViewTodos : IListViewTodos, IListViewCSReporter<CFDITodosModel>
    {
        public void read(ListView lw, IEnumerable<CFDITodosModel> cfdi, int count, string UUIDConsulta = null)
        {
            // origen holds the current row's origin text. It is reassigned from each record before
            // use, so no value carries over between rows.
            string origen = "";
            try
            {

                // The list is cleared first, so a null cfdi throws in the foreach, is logged, and
                // leaves the list empty.
                lw.Items.Clear();
                foreach (var todos in cfdi)
                {
                    ListViewItem item = new();
                    int indexx = 0;
                    // The icon index is derived from IndexImagen and shown in column 0, whose text
                    // stays empty.
                    indexx = ImagenIndexUtils.IndexComprobanteStrinToIntImagenIndex(todos.IndexImagen);
                    // The origin description is computed once per record and serves both as a
                    // column value and as the metadata color test.
                    origen = ParseTipoListado.parceNumToCadena(todos.OrigenProcedencia);
                    item.ImageIndex = indexx;
                    item.SubItems.Add(todos.DescripcionValidez);
                    item.SubItems.Add(count.ToString());
                    item.SubItems.Add(todos.Movimiento);
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(todos.Fecha));
                    item.SubItems.Add(todos.Serie);
                    item.SubItems.Add(todos.Folio);
                    item.SubItems.Add(todos.RFCReceptor);
                    item.SubItems.Add(todos.RazonSocialReceptor);
                    item.SubItems.Add(todos.UsoCFDI);
                    item.SubItems.Add(todos.RFCEmisor);
                    item.SubItems.Add(todos.RazonSocialEmisor);
                    item.SubItems.Add(todos.Version);
                    item.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(todos.TipoComprobante));
                    item.SubItems.Add(todos.UUID);
                    item.SubItems.Add(todos.Status);
                    item.SubItems.Add(todos.MetodoPago);
                    item.SubItems.Add(CFDIUtil.convertFormaPagoUtil(todos.FormaPago));
                    item.SubItems.Add(todos.CondicionesPago);
                    // Amounts are formatted as currency with the Mexican number format from
                    // NumerFormatCulture.
                    item.SubItems.Add(todos.Total.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(todos.SubTotal.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(todos.TotalRetenidos.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(todos.TotalTrasladado.ToString("C", NumerFormatCulture.numerFormatMX()));
                    item.SubItems.Add(todos.Descuento.ToString("C", NumerFormatCulture.numerFormatMX()));
                    // Unlike the SAT list, this layout has no currency, exchange-rate or
                    // cancellation-date columns, so the relation columns follow the money columns
                    // directly.
                    item.SubItems.Add(ParseTipoIsCFDIRelacionadoNodos.parseStringNumeroToDescripcion(todos.IsCFDI_Relacionado.ToString()));
                    item.SubItems.Add(todos.NumeroCFDI_Relacionados);
                    item.SubItems.Add(ParseTipoIsPagoNodos.parseStringNumeroToDescripcion(todos.IsPagos.ToString()));
                    item.SubItems.Add(todos.NumeroPagoRelacionado);
                    item.SubItems.Add(todos.NumeroDocumentoRelacionado);
                    item.SubItems.Add(ParseTipoIsBlackList.parseStringNumeroToDescripcion(todos.IsBlackList.ToString()));
                    // The origin column sits after the blacklist description and before the data
                    // type, and the column headers must follow the same positions.
                    item.SubItems.Add(origen);
                    item.SubItems.Add(ParseTipoDatoInformacion.parcStringToStrinDescripcion(todos.TipoDato));
                    item.SubItems.Add(DatetimeUtils.dateFormatMX(todos.FechaProcesado));
                    // Only active rows can get the metadata color, and only when the origin text
                    // equals "METADATA" exactly, as returned by ParseTipoListado.
                    if (todos.Status.ToLower() == "vigente")
                    {
                        if (origen == "METADATA")
                        {
                            item.BackColor = ColorXFromUtil.XLCOLOR_METADATA;
                        }
                    }
                    else if (todos.Status.ToLower() == "cancelado")
                    {
                        // Cancelled rows get white text, which remains even if the blacklist step
                        // below changes the background.
                        item.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                        item.ForeColor = ColorXFromUtil.XLCOLOR_WHITE;
                    }
                    // The blacklist check comes last, so its color wins over the metadata or
                    // cancelled background.
                    if (todos.IsBlackList == "1")
                    {
                        item.BackColor = ColorXFromUtil.XLCOLOR_ISBLACK_LIST;
                    }
                    lw.Items.Add(item);
                    // count advances once per added row, so a start of 1 numbers the rows 1, 2, 3
                    // in input order.
                    count++;
                }
                if (cfdi != null)
                {
                    cfdi.ToList().Clear();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado Todos | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
