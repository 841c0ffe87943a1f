/*
 * Fills a WinForms ListView with one row per related-document result of a payment, replacing any
 * rows it already held. read numbers the rows from the caller's starting count and writes each
 * field as a text subitem in a fixed column order. It also blanks an unset payment date, turns the
 * receipt type into its description and tints cancelled rows. An exception stops the fill and is
 * only logged, so the list keeps the rows added before the failure.
 */
using System;
using System.Windows.Forms;

using Common.src.Enum;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Common.src.Model.Parametros;
using Common.src.Utilerias.ColorUtils;
using System.Collections.Generic;
using Common.Loggin;
using TalleVex.src.Impl.ListViewItemProcesar;

namespace TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantesDocumentosRelacionados
{
    public class ListViewComprobanteDocumentosRelacionados : IListViewComprobanteDocumentosRelacionados, IListViewCSReporter<ComprobanteDocumentoRelacionadoResult>
    {
        public ListViewComprobanteDocumentosRelacionados()
        {
        }

        /// <summary>
        /// The first subitem is the item's own empty text, so the running number lands in the
        /// second column. With count 1 and three results the rows read 1, 2 and 3. Subitems are
        /// added in column order, so inserting or moving one shifts every later column.
        /// </summary>
        public void read(System.Windows.Forms.ListView lw, IEnumerable<ComprobanteDocumentoRelacionadoResult> cfdi, int count = 1, string UUIDConsulta = null)
        {
            try
            {
                // Removing the sorter first keeps rows in the order they are added, since a
                // ListView with a sorter re-sorts as items arrive.
                lw.ListViewItemSorter = null;
                lw.Items.Clear();

                foreach (ComprobanteDocumentoRelacionadoResult item in cfdi)
                {
                    ListViewItem Lane = new ListViewItem();
                    Lane.SubItems.Add(count.ToString());
                    Lane.SubItems.Add(DatetimeUtils.dateFormatMXNull(item.Fecha));

                    // The payment date is tested through its text: a value that prints as
                    // 01/01/0001, the year-one default, shows an empty cell instead of that date.
                    if (item.FechaPago.ToString().Contains("01/01/0001"))
                    {
                        Lane.SubItems.Add("");
                    }
                    else
                    {
                        Lane.SubItems.Add(DatetimeUtils.dateFormatMXNull(item.FechaPago));
                    }
                    Lane.SubItems.Add(item.Serie);
                    Lane.SubItems.Add(item.Folio);
                    Lane.SubItems.Add(item.RFCEmisor);
                    Lane.SubItems.Add(item.NombreEmisor);
                    Lane.SubItems.Add(item.RFCReceptor);
                    Lane.SubItems.Add(item.NombreReceptor);
                    Lane.SubItems.Add(item.MetodoPago);
                    Lane.SubItems.Add(item.FormaPago);
                    Lane.SubItems.Add(item.CondicionesPago);
                    Lane.SubItems.Add(item.ImportePagado.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX()));
                    Lane.SubItems.Add(item.Moneda);
                    Lane.SubItems.Add(item.TipoCambio);
                    Lane.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(item.TipoComprobante));
                    Lane.SubItems.Add(item.ObjetoImpDR);
                    Lane.SubItems.Add(item.EquivalenciaDR.ToString());
                    Lane.SubItems.Add(item.Status);
                    Lane.SubItems.Add(item.UUIDComprobante);
                    Lane.SubItems.Add(item.UUIDDocumentoRelacionado);
               
                    // The null check comes first because ToLower on a null status would throw. The
                    // match ignores case, so "Cancelado" and "CANCELADO" both color the row.
                    if(item.Status != null) 
                    {
                        if (item.Status.ToLower() == "cancelado")
                        {
                            Lane.BackColor = ColorXFromUtil.XLCOLOR_CANCELADO;
                        }
                    }
                    

                    count++;

                    lw.Items.Add(Lane);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the LOG_INFO type and not rethrown, so the caller does
                // not learn that the fill stopped early.
                LoggerService.LogError("Error en cargar los datos del listado ComprobanteDocumentoRelacionadoResult pagos | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
