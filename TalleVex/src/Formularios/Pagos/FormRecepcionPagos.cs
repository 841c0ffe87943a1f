/*
 * Shows payment receipts one page at a time and, for a selected receipt, its related payments,
 * related documents and amounts. Paging buttons, searches, clears and reloads set the page fields
 * (NPag_SAT, NDesdeSAT, NFilasPaginaSAT, countListadoPagos) and the filters on the shared
 * _parametros object, then start bwComprobantePagos. Its DoWork blocks on the page and company
 * queries off the UI thread. RunWorkerCompleted clears the lists, refills them, recomputes the
 * pager and replays any search that arrived while the load was running. Context-menu items copy
 * cells or open a receipt's XML or PDF by UUID, and the report button builds a report from the
 * same _parametros.
 */
using TalleVex.src.Formularios.Reporteador;
using TalleVex.src.Formularios.View;
using TalleVex.src.Impl.FormReporte.ListViewItemCollection;
using TalleVex.src.Utilerias;
using TalleVex.src.Utilerias.Worker;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Pago;
using Reporteador.src.Impl.Utils;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Pagos
{
    public partial class FormRecepcionPagos : Form
    {
        // Searches requested while a load is running; they run again once it completes.
        private EventHandler _busquedaPendiente;

        // metodo
        public async System.Threading.Tasks.Task findAllComprobantesPagos()
        {
            // TipoProcedencia is set on the shared _parametros before the page query. The later
            // countAsync in SetearNumericUpDown_Todos reuses the same object, so the count and the
            // page agree. NDesdeSAT is the row offset and NFilasPaginaSAT is the NReg_SAT that the paging
            // handlers assign.
            this._parametros.TipoProcedencia = TipoProcedencia.ComprobantePagos;
            _comprobantesPagosModel = await this._comprobantePagosService.getAllWhereAsync(_parametros, NDesdeSAT, NFilasPaginaSAT, SqlDescAscTodos);
        }

        /// <summary>
        /// Runs on the UI thread from RunWorkerCompleted, after the page query, and uses the same
        /// _parametros so the count matches that page's filters. The page count is the ceiling of
        /// total / NReg_SAT. For example, 250 rows with 100 per page gives 250 / 100 = 2, plus 1
        /// for the remainder of 50, so 3 pages. Any exception, such as a zero NReg_SAT, is logged
        /// and leaves the picker and label as they were.
        /// </summary>
        public async System.Threading.Tasks.Task SetearNumericUpDown_Todos()
        {
            int max = 0;

            try
            {

                int countComprobante = await this._comprobantePagosService.countAsync(_parametros);
                int auxComprobantesCount = countComprobante;
                int auxNReg = NReg_SAT;

                max = auxComprobantesCount / auxNReg;

                // A partial last page still counts as a page, so any remainder adds one.
                if ((auxComprobantesCount % auxNReg) > 0)
                {
                    max = max + 1;
                }

                // With zero rows the division and remainder are both 0. The picker is then pinned
                // to 1 so it never has a maximum below its value.
                if (max > 0)
                {
                    NumericUpDown2SAT.Maximum = max;
                    // NumericUpDown.Value throws ArgumentOutOfRangeException when NPag_SAT is
                    // outside its Minimum–Maximum range. The catch then logs it and the label is
                    // not updated.
                    NumericUpDown2SAT.Value = NPag_SAT;
                }
                else
                {
                    NumericUpDown2SAT.Maximum = 1;
                    NumericUpDown2SAT.Value = 1;
                    max = 1;
                }

                int x = 0;
                int y = 0;

                x = x + (NReg_SAT * (NPag_SAT - 1));
                // y is the last row number of the current page, NReg_SAT * NPag_SAT. For example,
                // 100 * 3 = 300.
                y = y + (NReg_SAT * (NPag_SAT));
                // The label's start comes from countListadoPagos, which the paging handlers set.
                // For example, moving forward to page 3 reads "201 - 300 de " followed by the
                // total.
                LabelPaginas_SAT.Text = countListadoPagos.ToString() + " - " + y.ToString() + " de " + countComprobante.ToString();


            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el enpaginado " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public void clearLWComprobantes()
        {
            this.LwComprobantes33.Items.Clear();
        }

        public void clearLwDocumentosRelacionados()
        {
            this.LwPagos.Items.Clear();
        }

        public void clearPagos()
        {
            this.LwCFDIRelacionados.Items.Clear();
        }

        /// <summary>
        /// Clears all three lists and the amount boxes, restores both panels to the same fixed
        /// color and hides lbIntervalo. Every completed load and every search calls it before
        /// refilling.
        /// </summary>
        public void clearTodos()
        {
            clearLWComprobantes();
            clearLwDocumentosRelacionados();
            clearPagos();
            clearImportes();
            this.panel16.BackColor = Color.FromArgb(1, 166, 214);
            this.panel17.BackColor = Color.FromArgb(1, 166, 214);
            this.lbIntervalo.Visible = false;
        }
        /// <summary>
        /// Empties LwPagos and LwCFDIRelacionados, but not the main LwComprobantes33 list. A new
        /// row selection uses it to drop the previous row's detail before loading its own.
        /// </summary>
        public void clearRelaciones()
        {
            clearLwDocumentosRelacionados();
            clearPagos();
        }

        /// <summary>
        /// Blanks only the four amount text boxes. Nothing here resets _importeIngreso.
        /// </summary>
        public void clearImportes()
        {
            this.txtInfoPago.Text = "";
            this.txtMontoPagar.Text = "";
            this.txtMontoTotalOrigen.Text = "";
            this.txtMontoTotalPagado.Text = "";
        }


        //fin metodos



        // Eventos
        public void MetodoResize()
        {
            try
            {
                double xfactor = 0.0;
                double yfactor = 0.0;

                // Skipping a minimized window keeps the controls from being scaled down to the
                // tiny minimized size.
                if (this.WindowState == FormWindowState.Minimized)
                {
                    return;
                }

                // The first call after primero is false only sets the flag, so that first resize
                // event changes no control.
                if (!this.primero)
                {
                    this.primero = true;
                    return;
                }

                xfactor = (this.Width * 100) / this._ancho;
                yfactor = (this.Height * 100) / this._alto;

                foreach (System.Windows.Forms.Control c in Controls)
                {
                    c.Top = Convert.ToInt32((c.Top * yfactor) / 100);
                    c.Left = Convert.ToInt32((c.Left * xfactor) / 100);
                    c.Width = Convert.ToInt32((c.Width * xfactor) / 100);
                    c.Height = Convert.ToInt32((c.Height * yfactor) / 100);
                }
                this._ancho = this.Width;
                this._alto = this.Height;
            }
            catch (System.Exception)
            {

            }
           
        }

        private void button10_Click(object sender, EventArgs e)
        {
            if (this.inMemoryRisazeTodos == 0)
            {
                this.cbEmpresaTodos.Enabled = false;
                this.cbMesTodos.Enabled = false;
                this.cbTipoTodos.Enabled = false;

                this.cbMesTodos.SelectedItem = "Todos";
                this.cbTipoTodos.SelectedItem = "Todos";
                this.cbEmpresaTodos.SelectedItem = "Todos";

                this.button10.Text = "    &Ocultar búsqueda avanzada";
                this.inMemoryRisazeTodos = this.Height;
                this._ancho = this.Width;
                this._alto = this.Height;
                this.Panel2.Size = new Size(300, 170);
                this.gbPagos.Location = new Point(18, 40);
                this.gbPagos.Visible = true;
            }
            else if (this.Height == this.Height)
            {
                this.cbEmpresaTodos.Enabled = true;
                this.cbMesTodos.Enabled = true;
                this.cbTipoTodos.Enabled = true;

                this.button10.Text = "    &Mostrar búsqueda avanzada";
                this.inMemoryRisazeTodos = 0;
                this._ancho = this.Width;
                this._alto = this.Height;
                this.gbPagos.Visible = false;
                this.Panel2.Size = new Size(300, 60);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so blocking with Wait here keeps the UI responsive.
        /// ReportProgress needs WorkerReportsProgress enabled on the component, and it raises
        /// ProgressChanged on the UI thread to show pbTodos. A failing query comes out of Wait as
        /// an AggregateException, which BackgroundWorker passes to RunWorkerCompleted in e.Error.
        /// Cancellation is checked only after both queries have finished.
        /// </summary>
        private void bwComprobantePagos_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.bwComprobantePagos.ReportProgress(10);
            findAllComprobantesPagos().Wait();
            findAllEmpresasAsync().Wait();
            if (this.bwComprobantePagos.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void FormRecepcionPagos_Resize(object sender, EventArgs e)
        {
            MetodoResize();
        }

        // fin eventos


        //SAT
        //Eventos SAT
        private async void bwComprobantePagos_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.clearTodos();
            this.addIEnumerableEMpresas();
            await SetearNumericUpDown_Todos();
            this.readComprobantesPagosListViewAsync();
            this.pbTodos.Visible = false;

            // The delegate is copied and the field cleared before invoking it, so a handler that
            // finds the worker busy again queues itself into a fresh delegate. For example, if the
            // text search and the Buscar button were both queued, the text search starts the
            // worker and the button re-queues itself for after that load.
            if (_busquedaPendiente != null)
            {
                EventHandler pendiente = _busquedaPendiente;
                _busquedaPendiente = null;
                pendiente(this, EventArgs.Empty);
            }
        }

        private void bwComprobantePagos_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.pbTodos.Visible = true;
        }

        /// <summary>
        /// Moving past the picker's maximum is ignored. If the worker is busy, the page fields
        /// still change but no load starts and the click is not queued, unlike the search handlers.
        /// </summary>
        private void ButtonAdelante_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                if (NPag_SAT == Convert.ToInt16(this.NumericUpDown2SAT.Maximum))
                {
                    return;
                }

                NPag_SAT = this.NPag_SAT + 1;
                // The page number becomes a row offset with a page of NReg_SAT (100). For example, page
                // 3 gives 3 * 100 - 100 = 200, so rows start at 201.
                NDesdeSAT = this.NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;
                // The label start is offset + 1, so page 3 reads from 201.
                countListadoPagos = NDesdeSAT + 1;

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }

            }
            catch (Exception o)
            {
                MessageBox.Show("Error buttom adelante | Mensaje: " + o.Message);
                LoggerService.LogError("Error buttom adelante | Mensaje: " + o.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Jumps to the last page using the picker's Maximum from the last count. For example, a
        /// Maximum of 3 gives offset 200, and the label starts at 201.
        /// </summary>
        private void ButtonAdelanteTope_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = Convert.ToInt16(this.NumericUpDown2SAT.Maximum);
                NDesdeSAT = this.NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;
                countListadoPagos = NDesdeSAT + 1;

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Error buttom adelante todos | Mensaje: " + o.Message);
                LoggerService.LogError("Error buttom adelante todos | Mensaje: " + o.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Page 1 is the lower bound, so nothing happens there. As with the forward button, a busy
        /// worker means the page fields change without a new load.
        /// </summary>
        private void ButtonAtras_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                if (NPag_SAT == 1)
                {
                    return;
                }

                NPag_SAT = this.NPag_SAT - 1;
                NDesdeSAT = this.NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;

                // The label start is 1 for the first page and otherwise the offset itself. For
                // example, going back to page 2 gives offset 100, and the label starts at 100.
                if (NDesdeSAT == 0)
                {
                    countListadoPagos = 1;
                }
                else
                {
                    countListadoPagos = NDesdeSAT;
                }

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + o.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + o.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Always lands on page 1, so the offset is 0 and the label starts at 1.
        /// </summary>
        private void ButtonAtrasTope_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = 1;
                NDesdeSAT = this.NPag_SAT * NReg_SAT - NReg_SAT;
                NFilasPaginaSAT = NReg_SAT;
                if (NDesdeSAT == 0)
                {
                    countListadoPagos = 1;
                }
                else
                {
                    countListadoPagos = NDesdeSAT;
                }

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + o.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + o.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Takes the page from the picker, whose range SetearNumericUpDown_Todos bounds. Only
        /// NPag_SAT and NDesdeSAT change here. NFilasPaginaSAT and countListadoPagos keep whatever
        /// the last navigation set.
        /// </summary>
        private void ButtonIrApagina_SAT_Click(object sender, EventArgs e)
        {
            try
            {
                NPag_SAT = Convert.ToInt16(this.NumericUpDown2SAT.Value);
                NDesdeSAT = this.NPag_SAT * NReg_SAT - NReg_SAT;

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Error buttom  sat | Mensaje: " + o.Message);
                LoggerService.LogError("Error  atrás local| Mensaje: " + o.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// While a load is running, the handler queues itself instead of searching. Removing before
        /// adding keeps one copy, so many keystrokes during a load cause one replay. That replay
        /// reads the text box when it runs, so the latest text is used.
        /// </summary>
        private void txBusquedaSAT_OnValueChanged(object sender, EventArgs e)
        {
            if (this.bwComprobantePagos.IsBusy)
            {
                _busquedaPendiente -= txBusquedaSAT_OnValueChanged;
                _busquedaPendiente += txBusquedaSAT_OnValueChanged;
                return;
            }

            this.clearTodos();
            _parametros.BusquedaAvanzada = null;

            // Single quotes are removed from the text before it goes into
            // _parametros.BusquedaAvanzada.
            string busqueda = this.txBusquedaSAT.Text.Replace("'", "");
            _parametros.BusquedaAvanzada = busqueda;

            // A new search always starts again from page 1 at offset 0.
            NPag_SAT = 1;
            NDesdeSAT = 0;

            if (!this.bwComprobantePagos.IsBusy)
            {
                this.bwComprobantePagos.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Uses the same queue-once pattern as the text search when the worker is busy. Otherwise
        /// it clears the lists and rebuilds the filter fields on _parametros from the advanced
        /// panel, then loads page 1.
        /// </summary>
        private void btnBuscar_Click(object sender, EventArgs e)
        {
            if (this.bwComprobantePagos.IsBusy)
            {
                _busquedaPendiente -= btnBuscar_Click;
                _busquedaPendiente += btnBuscar_Click;
                return;
            }

            this.clearTodos();
            this._parametros.BusquedaAvanzada = null;
            this._parametros.isBusquedaAvanzadaPanelListado = false;

            // Each text filter has single quotes removed, is trimmed and is uppercased. The same
            // emitter and receiver text fills both the razón social fields and the RFC fields of
            // _parametros.
            string rfcEmisor = this.txtRFCEmisor.Text.Replace("'", "").Trim().ToUpper();
            string rfcReceptor = this.txtReceptor.Text.Replace("'", "").Trim().ToUpper();
            string uuid = this.txtUUID.Text.Replace("'", "").Trim().ToUpper();
            string folio = this.txtFolio.Text.Replace("'", "").Trim().ToUpper();
            String estado = this.cbEstadoPago.SelectedItem.ToString().ToUpper();
            DateTime desde = this.dtFechaInicial.Value;
            DateTime hasta = this.dtFechaFinal.Value;
            DateTime desdePago = this.dtFechaInicial.Value;
            DateTime hastaPago = this.dtFechaFinal.Value;

            _parametros.RFCEmisorRazonSocial = rfcEmisor;
            _parametros.RFCReceptorRazonSocial = rfcReceptor;
            _parametros.RFC_Emisor = rfcEmisor;
            _parametros.RFC_Receptor = rfcReceptor;
            _parametros.UUID = uuid;
            _parametros.Folio = folio;
            // The selected status text, uppercased, is turned into the numeric TipoComprobantePago
            // through TipoComprobantePagoParse.
            _parametros.TipoComprobantePago = TipoComprobantePagoParse.ParseTipoComprobanteStringToNumero(estado);

            // Only one date mode is applied. Emission date takes priority over payment date
            // (checkBox1), and both read the same two pickers. Comparing .Date lets two values on
            // the same day pass even when their times differ.
            if (CheckBoxFechaEmision_SAT.Checked == true)
            {
                _parametros.isFecha = true;
                _parametros.isFechaPago = false;
                if (this.dtFechaInicial.Value.Date.CompareTo(this.dtFechaFinal.Value.Date) <= 0)
                {

                    _parametros.FechaDesde = desde;
                    _parametros.FechaHasta = hasta;

                }
                else
                {
                    MessageBox.Show("La fecha Desde no puede ser mayor que la fecha Hasta");
                }
            }
            else if (checkBox1.Checked == true)
            {
                _parametros.isFechaPago = true;
                _parametros.isFecha = false;
                if (this.dtFechaInicial.Value.Date.CompareTo(this.dtFechaFinal.Value.Date) <= 0)
                {

                    _parametros.FechaPagoDesde = desdePago;
                    _parametros.FechaPagoHasta = hastaPago;

                }
                else
                {
                    MessageBox.Show("La fecha Desde no puede ser mayor que la fecha Hasta");
                }
            }
            else
            {
                _parametros.isFecha = false;
                _parametros.isFechaPago = false;
            }


            NPag_SAT = 1;
            NDesdeSAT = 0;

            if (!this.bwComprobantePagos.IsBusy)
            {
                this.bwComprobantePagos.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Every change of this box unchecks checkBox1, and the pickers are enabled only while
        /// emission-date filtering is on.
        /// </summary>
        private void CheckBoxFechaEmision_SAT_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBox1.Checked = false;
            if (CheckBoxFechaEmision_SAT.Checked == true)
            {
                dtFechaInicial.Enabled = true;
                dtFechaFinal.Enabled = true;
            }
            else
            {
                dtFechaInicial.Enabled = false;
                dtFechaFinal.Enabled = false;
            }
        }
        /// <summary>
        /// The column's position in LwComprobantes33.Columns is used as the subitem index, so the
        /// UUID column is found by reference rather than by a fixed number. Failures are only
        /// logged.
        /// </summary>
        private void uUIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColUUID2Pago));
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el UUID | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Each change that leaves a row selected clears the detail lists, reads the row's cells
        /// and loads the related payments, related documents and amounts on the UI thread. Subitems
        /// 19, 20 and 14 are read by fixed position, while the other cells are read through their
        /// column's index. Any exception is only logged. For example, a non-numeric subitem 14
        /// throws FormatException, and the title then stays as it was while the detail lists stay
        /// cleared. With no row selected, only the title is reset.
        /// </summary>
        private void LwComprobantes33_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.LwComprobantes33.SelectedItems.Count > 0)
                {

                    clearRelaciones();
                    _uuid = this.LwComprobantes33.SelectedItems[0].SubItems[19].Text; // 19 == UUID
                    _tipoComprobantePago = this.LwComprobantes33.SelectedItems[0].SubItems[20].Text;
                    string emisorRazonSocial = (this.LwComprobantes33.SelectedItems[0].SubItems[LwComprobantes33.Columns.IndexOf(ColRazónSocialEmisor4Pago)].Text);
                    string receptorRazonSocial = (this.LwComprobantes33.SelectedItems[0].SubItems[LwComprobantes33.Columns.IndexOf(ColRazónSocialReceptor6Pago)].Text);
                    string fecha = (this.LwComprobantes33.SelectedItems[0].SubItems[LwComprobantes33.Columns.IndexOf(ColFechaEmisión18Pago)].Text);
                    _importeIngreso = this.LwComprobantes33.SelectedItems[0].SubItems[14].Text == "" ? 0 : Convert.ToDouble(this.LwComprobantes33.SelectedItems[0].SubItems[14].Text.Replace("$", "").ToString());

                    // The two find calls run before the three read calls. The reads are what put
                    // rows into LwPagos and LwCFDIRelacionados and text into the amount boxes.
                    findUUIDDocumentoRelacionado(_uuid);
                    findUUIDCFDIRelacionado(_uuid);

                    readDocumentoRelacionadoListView();
                    readCFDIRelacionadosListView();
                    readImportes();

                    this.Text = "Recepción de Pagos | Fecha emisión: " + fecha + " | RE: " + emisorRazonSocial + " | RR: " + receptorRazonSocial;

                }
                else
                {
                    this.Text = "Recepción de Pagos";
                }
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error al seleccionar el comprobante listado Pagos | " + w.Message, TipoLog.LOG_INFO);

            }

        }

        /// <summary>
        /// This DoWork runs no query. It only shows the progress bar and honours cancellation, and
        /// the completed handler then redraws the detail panels from the form's current state.
        /// </summary>
        private void bwRelacion_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.bwRelacion.ReportProgress(10);

            if (this.bwRelacion.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void bwRelacion_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.pbTodos.Visible = true;
        }

        /// <summary>
        /// Refills companies and the three detail panels, then hides the shared pbTodos bar that
        /// bwComprobantePagos also uses.
        /// </summary>
        private void bwRelacion_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            addIEnumerableEMpresas();
            readDocumentoRelacionadoListView();
            readCFDIRelacionadosListView();
            readImportes();
            this.pbTodos.Visible = false;
        }

        /// <summary>
        /// Copies subitem 3 of the selected payment rows. This is a fixed position, so it must
        /// follow any change to LwPagos' column order.
        /// </summary>
        private void uUIDComprobanteIngresoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwPagos.SelectedItems, 3);
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies subitem 2 of the selected payment rows, which is also a fixed position in
        /// LwPagos.
        /// </summary>
        private void uUIDPagoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwPagos.SelectedItems, 2);
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        private void LwPagos_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies subitem 2 of the selected related-document rows, a fixed position in
        /// LwCFDIRelacionados.
        /// </summary>
        private void uUIDCFDIRelacionadoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwCFDIRelacionados.SelectedItems, 2);
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies subitem 3 of the selected related-document rows.
        /// </summary>
        private void uUIDComprobantePPDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwCFDIRelacionados.SelectedItems, 3);
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        private void txtMontoTotalOrigen_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Looks up the selected receipt by UUID through _comprobanteService and opens the file at
        /// its PathFull with ProcessXML. A UUID with no match does nothing. Exceptions are shown in
        /// a message box and logged.
        /// </summary>
        private void descargarXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.LwComprobantes33.SelectedItems.Count > 0)
                {
                    string uuid = this.LwComprobantes33.SelectedItems[0].SubItems[LwComprobantes33.Columns.IndexOf(ColUUID2Pago)].Text;
                    ComprobanteModel comprobanteModel = this._comprobanteService.get(uuid);

                    if (comprobanteModel != null)
                    {
                        string path = comprobanteModel.PathFull;
                        IProcessXML process = new ProcessXML(null);
                        process.open(path);
                    }

                }
            }
            catch (Exception e3)
            {
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + e3.Message);
                LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + e3.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Opens the PDF for the selected receipt's UUID. The arguments are its path, UUID, status,
        /// false, null, cancellation date text, reason and substitution UUID. comprobanteModel is
        /// already known to be non-null here, so the null-conditional arguments always read the
        /// real values. This handler has no try/catch of its own.
        /// </summary>
        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.LwComprobantes33.SelectedItems.Count > 0)
            {
                string uuid = this.LwComprobantes33.SelectedItems[0].SubItems[LwComprobantes33.Columns.IndexOf(ColUUID2Pago)].Text;
                ComprobanteModel comprobanteModel = this._comprobanteService.get(uuid);

                if (comprobanteModel != null)
                {

                    IProcessPDF process = new ProcessPDF(null, null, null);
                    process.open(comprobanteModel.PathFull, comprobanteModel.UUID, comprobanteModel.Status, false, null, comprobanteModel != null ? comprobanteModel.FechaCancelacion.ToString() : null,
                        comprobanteModel?.Motivo, comprobanteModel?.UUIDSutitucion);
                }

            }
        }

        /// <summary>
        /// Copies the emitter RFC cells of the selected rows, found through the column's index.
        /// </summary>
        private void rFCEmisorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColRFCEmisor3Pago));
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies the receiver RFC cells of the selected rows, found through the column's index.
        /// </summary>
        private void rFCReceptorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColRFCReceptor5Pago));
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies the status cells of the selected rows, found through the column's index.
        /// </summary>
        private void estatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColEstatus17Pago));
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Same XML lookup as the main list, but the UUID comes from LwPagos' ColUUIDPago2Pagos
        /// column.
        /// </summary>
        private void descargarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.LwPagos.SelectedItems.Count > 0)
                {
                    string uuid = this.LwPagos.SelectedItems[0].SubItems[LwPagos.Columns.IndexOf(ColUUIDPago2Pagos)].Text;
                    ComprobanteModel comprobanteModel = this._comprobanteService.get(uuid);

                    if (comprobanteModel != null)
                    {
                        string path = comprobanteModel.PathFull;
                        IProcessXML process = new ProcessXML(null);
                        process.open(path);
                    }

                }
            }
            catch (Exception e3)
            {
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + e3.Message);
                LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + e3.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Same PDF flow as the main list, keyed by the UUID in the selected LwPagos row.
        /// </summary>
        private void pDFToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.LwPagos.SelectedItems.Count > 0)
            {
                string uuid = this.LwPagos.SelectedItems[0].SubItems[LwPagos.Columns.IndexOf(ColUUIDPago2Pagos)].Text;
                ComprobanteModel comprobanteModel = this._comprobanteService.get(uuid);

                if (comprobanteModel != null)
                {

                    IProcessPDF process = new ProcessPDF(null, null, null);
                    process.open(comprobanteModel.PathFull, comprobanteModel.UUID, comprobanteModel.Status, false, null, comprobanteModel != null ? comprobanteModel.FechaCancelacion.ToString() : null,
                        comprobanteModel?.Motivo, comprobanteModel?.UUIDSutitucion);
                }
            }
        }

        private void txtInfoPago_Click(object sender, EventArgs e)
        {

        }

        // fin sat

        private void pictureBox11_Click(object sender, EventArgs e)
        {
            this.clear();
            this.txBusquedaSAT.Text = "";
            this.txtRFCEmisor.Clear();
            this.txtUUID.Clear();
            this.txtReceptor.Clear();
            this.txtFolio.Clear();
            String estado = this.cbEstadoPago.SelectedItem.ToString().ToUpper();
            String dtfecha = DateTime.Now.ToString();
            this.CheckBoxFechaEmision_SAT.Checked = false;
            this._parametros.BusquedaAvanzada = null;
            this._parametros.isBusquedaAvanzadaListado = false;

            // The status filter is parsed from an empty string, not from the combo's text.
            estado = "";

            this.cbEstadoPago.Text = "Todos";
            this._parametros.UUID = "";
            this._parametros.Folio = "";
            this._parametros.RFCEmisorRazonSocial = "";
            this._parametros.RFCReceptorRazonSocial = "";
            this._parametros.RFC_Emisor = "";
            this._parametros.RFC_Receptor = "";
            this._parametros.TipoComprobantePago = TipoComprobantePagoParse.ParseTipoComprobanteStringToNumero(estado);

            try
            {
                // SAT
                NPag_SAT = 1;
                // Reloads from page 1. If the worker is busy, no reload is queued, unlike the
                // search handlers.
                NDesdeSAT = 0;

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Error en limpiar la busqueda avanzada del listado comprobantes pagos| Mensaje: " + o.Message);
                LoggerService.LogError("Error en limpiar la busqueda avanzada del listado de los comprobantes de pagos  | Mensaje: " + o.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Empties all three lists.
        /// </summary>
        public void clearIncidencias()
        {
            this.LwPagos.Items.Clear();
            this.LwCFDIRelacionados.Items.Clear();
            this.LwComprobantes33.Items.Clear();
        }

        /// <summary>
        /// Empties the three lists and hides lbIntervalo. Unlike clearTodos, it leaves the amount
        /// boxes and panel colors untouched.
        /// </summary>
        public void clear() {
            this.LwPagos.Items.Clear();
            clearIncidencias();
            this.LwCFDIRelacionados.Items.Clear();
            this.LwPagos.Items.Clear();
            this.LwComprobantes33.Items.Clear();
            this.lbIntervalo.Visible = false;
        }

        /// <summary>
        /// Reloads from page 1 with the filters already on _parametros, so an active search stays
        /// applied.
        /// </summary>
        private void pictureBox8_Click(object sender, EventArgs e)
        {
            try
            {
                clear();
                // SAT
                NPag_SAT = 1;
                NDesdeSAT = 0;

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception o)
            {
                MessageBox.Show("Error en recargar el listado de comprobante pagos | Mensaje: " + o.Message);
                LoggerService.LogError("Error en recargar de los comprobantes de pagos   | Mensaje: " + o.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Creates the report dialog and passes it to transparentBg. Any result other than Cancel
        /// goes on to build the report. The loading indicator is stopped on both the success path
        /// and the error path, and errors such as "no data" from selectReporteador are shown
        /// through the error notification and logged.
        /// </summary>
        private void button18_Click(object sender, EventArgs e) {

            FormsReporteadorPago form = null;
            DoWorkerFormInfoCarga infoCarga = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            try
            {
                new transparentBg(this, form = new FormsReporteadorPago(this));
                if (DialogResult.Cancel != form.DialogResult)
                {
                    infoCarga.startThread();
                    infoCarga.Mensaje = "Generando el reporte, esto puede tardar unos minutos...";

                    global::Reporteador.src.ParametrosBuilder parametrosBuilder = form.getParametrosReporte();
                    // _TipoReporte is stored before selectReporteador runs, because that method
                    // reads the field rather than the builder's value.
                    this._TipoReporte = parametrosBuilder.TipoReportes;

                    this.selectReporteador(parametrosBuilder);

                    infoCarga.stopThread();
                }
            }
            catch (Exception we)
            {
                infoCarga.stopThread();
                Notificacion.FormNotificacionConsultaError.confirmacionForm(we.Message);
                LoggerService.LogError(we.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Sets TipoProcedencia back to payments, then loads all matching rows through
        /// ProcedenciaFactory using the list's current _parametros, without the page offset
        /// arguments. No payment rows throws, and the caller catches that. The builder chain then
        /// adds the connection, report type, configuration, payment-date filters, version AMBOS,
        /// the SQL parameters and both result sets before generating.
        /// </summary>
        public void selectReporteador(global::Reporteador.src.ParametrosBuilder parametrosBuilder)
        {

            // PAGO 
            this._parametros.TipoProcedencia = TipoProcedencia.ComprobantePagos;
            ProcedenciaFactory factoryModel = new ProcedenciaFactory(this._parametros, _connection, parametrosBuilder.TipoCatalogo, this.configuracion, null);
            ProcedenciaModel procedenciaModel = factoryModel.getAll();

            if (procedenciaModel.comprobantesPagos.Count() <= 0)
            {
                throw new Exception("No se encontró ninguna información a generar");
            }

            global::Reporteador.src.ParametrosReportes reportes = parametrosBuilder
                .addIDBConnection(_connection)
                .addTipoProcedencia(this._parametros.TipoProcedencia)

                .addTipoReportes(this._TipoReporte)
                .addConfiguraciones(configuracion)

                // PAGO 
                .addisFechaPago(this._parametros.isFechaPago)
                .addFechaPagoDesde(this._parametros.FechaPagoDesde)
                .addFechaPagoHasta(this._parametros.FechaPagoHasta)
                .addTipoVersion(TipoVersion.AMBOS)
                .addParametrosSQL(this._parametros)
                .addComprobantes(procedenciaModel.comprobantes)
                .addComprobantePagos(procedenciaModel.comprobantesPagos)
                .Build();

            global::Reporteador.src.Impl.IGeneraradorReporteImpl generateReporteImplement = new global::Reporteador.src.Impl.GeneraradorReporteImpl(reportes);
            generateReporteImplement.generar();
        }

        /// <summary>
        /// Same XML lookup, keyed by the UUID column of the selected LwCFDIRelacionados row.
        /// </summary>
        private void descargarXMLToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.LwCFDIRelacionados.SelectedItems.Count > 0)
                {
                    string uuid = this.LwCFDIRelacionados.SelectedItems[0].SubItems[LwCFDIRelacionados.Columns.IndexOf(ColUUIDCFDIRelacionado2CFDIRelacionado)].Text;
                    ComprobanteModel comprobanteModel = this._comprobanteService.get(uuid);

                    if (comprobanteModel != null)
                    {
                        string path = comprobanteModel.PathFull;
                        IProcessXML process = new ProcessXML(null);
                        process.open(path);
                    }

                }
            }
            catch (Exception e3)
            {
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + e3.Message);
                LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + e3.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Same PDF flow, keyed by the UUID column of the selected LwCFDIRelacionados row.
        /// </summary>
        private void pDFToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (this.LwCFDIRelacionados.SelectedItems.Count > 0)
            {
                string uuid = this.LwCFDIRelacionados.SelectedItems[0].SubItems[LwCFDIRelacionados.Columns.IndexOf(ColUUIDCFDIRelacionado2CFDIRelacionado)].Text;
                ComprobanteModel comprobanteModel = this._comprobanteService.get(uuid);

                if (comprobanteModel != null)
                {

                    IProcessPDF process = new ProcessPDF(null, null, null);
                    process.open(comprobanteModel.PathFull, comprobanteModel.UUID, comprobanteModel.Status, false, null, comprobanteModel != null ? comprobanteModel.FechaCancelacion.ToString() : null,
                        comprobanteModel?.Motivo, comprobanteModel?.UUIDSutitucion);
                }

            }
        }

        /// <summary>
        /// Copies the folio cells of the selected rows, found through the column's index.
        /// </summary>
        private void folioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColFolio8Pago));
            }
            catch (Exception w)
            {
                LoggerService.LogError("Error en copiar el Folio | Metadata " + w.Message, TipoLog.LOG_INFO);
            }
        }

        private void FormRecepcionPagos_VisibleChanged(object sender, EventArgs e)
        {
            //  recepción de pagos
            this.cbEstadoPago.SelectedItem = "Todos";
            this.NDesdeSAT = NPag_SAT * this.NReg_SAT - this.NReg_SAT;
        }
    }
}
