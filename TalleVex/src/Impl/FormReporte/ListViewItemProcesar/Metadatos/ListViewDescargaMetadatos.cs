/*
 * Shows downloaded SAT metadata entries in a ListView, keeping only those that belong to the
 * company RFC given to the constructor. For each model, MovimientoUtil decides whether the entry
 * is issued or received relative to that RFC. The code builds the full row and adds it only when
 * the matching RFC side equals the company. Exceptions are logged and stop the load.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.ColorUtils;
using TalleVex.src.Impl.ListViewItemProcesar;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.FormReporte.ListViewItemProcesar.Metadatos
{
    public class ListViewDescargaMetadatos : IListViewDescargaMetadatos, IListViewCSReporter<CFDISatModel>
    {
        /// <summary>
        /// This company RFC is compared with exact, case-sensitive string equality against the
        /// issuer or receiver RFC.
        /// </summary>
        private string _empresa;

        public ListViewDescargaMetadatos(string empresa)
        {
            _empresa = empresa;
        }


        public void read(ListView lw, IEnumerable<CFDISatModel> cfdi, int count = 1, string UUIDConsulta = null)
        {

            try
            {
                lw.Items.Clear();
                // A null sequence leaves the list empty without logging anything.
                if (cfdi != null)
                {
                    foreach (CFDISatModel model in cfdi)
                    {
                        String tipoRE = MovimientoUtil.convertTipoRecibidoOEmitido(_empresa, model.RFCEmisor, model.RFCReceptor);

                        // The item is built before the filter decides whether to add it, and a
                        // rejected item is dropped.
                        var item = new ListViewItem();
                        item.SubItems.Add(count.ToString());
                        item.SubItems.Add(model.RFCReceptor);
                        item.SubItems.Add(model.RazonSocialReceptor);
                        item.SubItems.Add(model.RFCEmisor);
                        item.SubItems.Add(model.RazonSocialEmisor);
                        item.SubItems.Add(model.Fecha.ToString());
                        item.SubItems.Add(model.TipoComprobante);
                        item.SubItems.Add(model.UUID);
                        item.SubItems.Add(model.Status);
                        // Currency text uses the culture returned by numerFormatMX instead of the
                        // machine culture.
                        item.SubItems.Add(model.Total.ToString("C", NumerFormatCulture.numerFormatMX()));
                        item.SubItems.Add(model.FechaCancelacion.ToShortDateString());
                        item.SubItems.Add(model.FechaProcesado.ToString());

                        // Any tipoRE other than "EMITIDA" or "RECIBIDA" drops the row.
                        if(tipoRE == "EMITIDA")
                        {
                            if (_empresa == model.RFCEmisor)
                            {
                                lw.Items.Add(item);
                            }
                        }else if ( tipoRE == "RECIBIDA")
                        {
                            if (_empresa == model.RFCReceptor)
                            {
                                lw.Items.Add(item);
                            }
                      
                        }
                 
                        // count rises for every model, whether added or not, so the numbers can
                        // skip. For example, with three models where the second is filtered out,
                        // the rows show 1 and 3.
                        count++;

                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del listado DESCARGA METADATOS | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }

        }
    }
}
