/*
 * Fills a WinForms ListView with one row per ConsultaWSSATModel record. read clears the list, then
 * turns each record into a ListViewItem whose sub-items hold the record's fields in a fixed column
 * order, colours the row by its Estatus value and appends it. Status, FIEL state and voucher type
 * codes are passed through the parse helpers before display. Any exception is logged and stops the
 * fill.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Certificados;
using TalleVex.src.Impl.ListViewItemProcesar;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.WSSAT
{
    public class ListViewWSSAT : IListViewWSSAT, IListViewCSReporter<ConsultaWSSATModel>
    {
        public void read(ListView lw, IEnumerable<ConsultaWSSATModel> cfdi, int count = 1, string UUIDConsulta = null)
        {
            try
            {
                // Removing the sorter before adding keeps the rows in the order the sequence
                // yields them, instead of re-sorting on each insert.
                lw.ListViewItemSorter = null;

                lw.Items.Clear();
                ListViewItem item;

                foreach (ConsultaWSSATModel cfdis in cfdi)
                {
                    item = new ListViewItem();

                    string tipo = "";

                    // Tipo "1" shows EMITIDAS and "2" shows RECIBIDAS; any other value leaves that
                    // column blank.
                    if (cfdis.Tipo == "1")
                    {
                        tipo = "EMITIDAS";
                    }
                    else if (cfdis.Tipo == "2")
                    {
                        tipo = "RECIBIDAS";
                    }

                    // A new ListViewItem already has one sub-item, its own text, which stays empty
                    // here. Descripcion therefore lands in the second column, and every later Add
                    // is shifted by one.
                    item.SubItems.Add(cfdis?.Descripcion);
                    // count numbers the rows upward from its argument; with the default 1 and
                    // three records, the rows show 1, 2 and 3.
                    item.SubItems.Add(count.ToString());
                    item.SubItems.Add(cfdis?.UUID);
                    item.SubItems.Add(StatusWSSATParse.Parse(cfdis?.Estatus.ToString()));
                    item.SubItems.Add(cfdis.TotalCFDIS.ToString());
                    item.SubItems.Add(cfdis?.RFCSolicitante);
                    item.SubItems.Add(cfdis.FechaInicio.ToString());
                    item.SubItems.Add(cfdis.FechaFinal.ToString());
                    item.SubItems.Add(cfdis?.RFCEmisor);
                    item.SubItems.Add(cfdis?.RFCReceptor?.ToString());
                    item.SubItems.Add(tipo);
                    item.SubItems.Add(cfdis?.TipoSolicitud?.ToString());
                    item.SubItems.Add(cfdis?.PathPfxFull);
                    item.SubItems.Add(cfdis?.Password);
                    item.SubItems.Add(cfdis?.FechaProcesado.ToString());
                    item.SubItems.Add(Common.Enum.ParseStatus.parseNumeroToEstatusFIEL(cfdis?.EstadoComprobante?.ToString()));
                    item.SubItems.Add(PaseTipoComprobante.parseSATtoTipoComprobanteSqlDescripcion(cfdis?.TipoComprobante?.ToString()));
                    item.SubItems.Add(cfdis?.RfcACuentaTerceros?.ToString());
                    item.SubItems.Add(cfdis?.UUIDBusqueda?.ToString());

                    // Estatus "3" colours the row green, "7" light blue, and "4", "5" or "6" red;
                    // any other status keeps the default background.
                    if (cfdis?.Estatus == "3")
                    {
                        item.BackColor = System.Drawing.Color.FromArgb(44, 204, 108);
                    }
                    else if (cfdis?.Estatus == "7")
                    {
                        item.BackColor = System.Drawing.Color.FromArgb(135, 206, 250);
                    }
                    else if (cfdis?.Estatus == "4" || cfdis?.Estatus == "5" || cfdis?.Estatus == "6")
                    {
                        item.BackColor = System.Drawing.Color.FromArgb(227,75,59);
                    }

                    lw.Items.Add(item);
                    count++;
                }

            }
            catch (Exception e)
            {
                // Rows added before the failure stay in the list, since nothing clears them here.
                LoggerService.LogError("Error en cargar los datos del listado ConsultaWSSATModel | Mensaje: " + e.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
