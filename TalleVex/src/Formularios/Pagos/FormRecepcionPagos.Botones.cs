/*
 * Event handlers for a payments form: toolbar buttons, a column-header sort, context-menu copy
 * actions, three filter combos and a date checkbox. Most handlers change the shared `_parametros`
 * filter object and the paging pair `NPag_SAT`/`NDesdeSAT`, then start `bwComprobantePagos` only
 * when it is idle. Combo changes all go through `busquedaAutomaticaPagos`. That method does
 * nothing while `_isInicialPagos` is true, and the combo-loading methods raise that flag while
 * they rebuild items. The copy menu items pass the selected rows of `LwPagos`, `LwComprobantes33`
 * or `LwCFDIRelacionados` to a shared helper, together with the index of one column.
 */
using Bunifu.Framework.UI;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using TalleVex.src.Formularios.Pagos.Reportes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Pagos
{

    public partial class FormRecepcionPagos : Form
    {
        #region Btn PAGOS
        /// <summary>
        /// Refresh keeps every filter. It only resets NPag_SAT to 1 and NDesdeSAT to 0 before
        /// reloading. If the worker is already running, nothing is queued, because RunWorkerAsync
        /// on a busy BackgroundWorker would throw InvalidOperationException.
        /// </summary>
        private void bunifuImageButton2_Click(object sender, EventArgs e)
        {
            try
            {
                clear();
                // Page number and offset go back to 1 and 0, the same starting pair that every
                // reset and filter change in this file writes before starting the worker.
                NPag_SAT = 1;
                NDesdeSAT = 0;
                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // The message goes both to a dialog and to `LoggerService`, and the handler does
                // not rethrow. A failure here leaves the paging already reset but no reload
                // started.
                MessageBox.Show("Error en recargar el listado de comprobante pagos | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en recargar de los comprobantes de pagos   | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This is the full reset. It clears the text boxes, date checkboxes, advanced-search
        /// flags, panel colours, payment-type combo and the three advanced-search combos, then
        /// reloads from the first page and restores the form title.
        /// </summary>
        private void bunifuImageButton1_Click(object sender, EventArgs e)
        {
            clear();
            txBusquedaSAT.Text = "";
            txtRFCEmisor.Clear();
            txtUUID.Clear();
            txtReceptor.Clear();
            txtFolio.Clear();
            // This line is outside the try, so cbEstadoPago must have a selected item. A null
            // SelectedItem throws here before anything below runs.
            string EstadoPago = cbEstadoPago.SelectedItem.ToString().ToUpper();
            string FechaEmisionSAT = DateTime.Now.ToString();

            //Permite limpiar las busquedas o las fechas.
            CheckBoxFechaEmision_SAT.Checked = false;
            // Unchecking `checkBox1` raises its `CheckedChanged` handler when the state actually
            // changes. That handler disables both date pickers and unchecks
            // `CheckBoxFechaEmision_SAT` again.
            checkBox1.Checked = false;
            txtCFDIRelacionado.Text = "";
            _parametros.BusquedaAvanzada = null;
            _parametros.isBusquedaAvanzadaListado = false;
            // Both panels get the same RGB value. The `MouseClick` variant of this reset leaves
            // them as they are.
            panel16.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            panel17.BackColor = System.Drawing.Color.FromArgb(1, 166, 214);
            lbIntervalo.Visible = false;

            // The value read from the combo above is discarded. From here on, the payment-type
            // filter is derived from an empty string, not from the text the combo shows.
            EstadoPago = "";
            cbEstadoPago.Text = "Todos";
            _parametros.UUID = "";
            _parametros.Folio = "";
            _parametros.RFCEmisorRazonSocial = "";
            _parametros.RFCReceptorRazonSocial = "";
            _parametros.RFC_Emisor = "";
            _parametros.RFC_Receptor = "";
            // `ParseTipoComprobanteStringToNumero` always receives "" here, whatever
            // `cbEstadoPago` showed before the click.
            _parametros.TipoComprobantePago = TipoComprobantePagoParse.ParseTipoComprobanteStringToNumero(EstadoPago);
            _parametros.isFecha = false;
            _parametros.isFechaPago = false;

            //Filtros para el busqueda Avanzada
            cbMesTodos.SelectedItem = "Todos";
            cbTipoTodos.SelectedItem = "Todos";
            cbEmpresaTodos.SelectedItem = "Todos";
            // This is set after the three combos because their change handlers call
            // isEmpresaBusquedaAvanzadaListados, which sets this flag again.
            isBusquedaAvanzadaListadoEmpresa = false;

            try
            {
                NPag_SAT = 1;
                NDesdeSAT = 0;

                // If a combo handler above already started the worker, this call is skipped. The
                // other resets were already made before that point.
                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }

                //Se cambia el Titulo del Apartado de los Forms
                this.Text = "Recepción de Pagos";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en limpiar la busqueda avanzada del listado comprobantes pagos| Mensaje: " + ex.Message);
                LoggerService.LogError("Error en limpiar la busqueda avanzada del listado de los comprobantes de pagos  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This is a partial version of the Click reset. It leaves checkBox1, txtCFDIRelacionado,
        /// the month, type and company combos, the panel colours, lbIntervalo and the isFecha flags
        /// as they are. If both handlers are attached, one mouse click runs both, and the second
        /// finds the worker busy.
        /// </summary>
        private void bunifuImageButton1_MouseClick(object sender, MouseEventArgs e)
        {
            clear();
            txBusquedaSAT.Text = "";
            txtRFCEmisor.Clear();
            txtUUID.Clear();
            txtReceptor.Clear();
            txtFolio.Clear();
            // Like the `Click` variant, this read is outside the try, so a combo with no selection
            // throws before the reload starts.
            string EstadoPago = cbEstadoPago.SelectedItem.ToString().ToUpper();
            string FechaEmisionSAT = DateTime.Now.ToString();

            //Permite limpiar las busquedas o las fechas.
            CheckBoxFechaEmision_SAT.Checked = false;
            _parametros.BusquedaAvanzada = null;
            _parametros.isBusquedaAvanzadaListado = false;
            EstadoPago = "";
            cbEstadoPago.Text = "Todos";
            _parametros.UUID = "";
            _parametros.Folio = "";
            _parametros.RFCEmisorRazonSocial = "";
            _parametros.RFCReceptorRazonSocial = "";
            _parametros.RFC_Emisor = "";
            _parametros.RFC_Receptor = "";
            _parametros.TipoComprobantePago = TipoComprobantePagoParse.ParseTipoComprobanteStringToNumero(EstadoPago);

            try
            {
                NPag_SAT = 1;
                NDesdeSAT = 0;

                if (!this.bwComprobantePagos.IsBusy)
                {
                    this.bwComprobantePagos.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en limpiar la busqueda avanzada del listado comprobantes pagos| Mensaje: " + ex.Message);
                LoggerService.LogError("Error en limpiar la busqueda avanzada del listado de los comprobantes de pagos  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Each hover creates a new balloon `ToolTip` and registers "Limpiar" as the text for
        /// `bunifuImageButton1`.
        /// </summary>
        private void bunifuImageButton1_MouseHover(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.SetToolTip(this.bunifuImageButton1, "Limpiar");
        }

        private void bunifuImageButton2_MouseHover(object sender, EventArgs e)
        {
            // Same pattern as the clear button's hover: a fresh balloon tooltip with the text
            // "Refrescar" on `bunifuImageButton2`.
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.SetToolTip(this.bunifuImageButton2, "Refrescar");
        }

        /// <summary>
        /// The sort direction flips on every header click, even when a different column is clicked.
        /// Starting from invertirTodos false, the first click gives "ASC " and the next gives "DESC
        /// ". If the worker is busy, the flip still happens, and the next reload uses it.
        /// </summary>
        private void LwComprobantes33_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // `e.Column` is the display index of the clicked header in `LwComprobantes33`. The
            // switch below reads it as a fixed position.
            int Col = e.Column;

            if (this.invertirTodos)
            {
                this.invertirTodos = false;
                SqlDescAscTodos = "DESC ";
            }
            else
            {
                this.invertirTodos = true;
                SqlDescAscTodos = "ASC ";
            }

            // Columns 0 and 1 leave the previous ordering flags and key untouched, but they still
            // flip the direction and reload. Indexes above 19 keep the last key. Each case index
            // must match the column order of LwComprobantes33.
            if (Col > 1)
            {
                // Both flags are only ever set to true in this file. None of the reset handlers
                // here clears them, so they stay set after the first click on any column above 1.
                _parametros.IsOrderBy = true;
                _parametros.IsOrdernar = true;
                // Worked case: with `invertirTodos` false, clicking column 6 sets the key to
                // `TOTAL` and the direction to "ASC ". A second click on column 2 then sets
                // `FECHA_PAGO` with "DESC ".
                switch (Col)
                {
                    case 2:
                        _parametros.TipoOrderByListados = TipoOrderByListados.FECHA_PAGO;
                        break;
                    case 3:
                        _parametros.TipoOrderByListados = TipoOrderByListados.SERIE;
                        break;
                    case 4:
                        _parametros.TipoOrderByListados = TipoOrderByListados.FOLIO;
                        break;
                    case 5:
                        _parametros.TipoOrderByListados = TipoOrderByListados.RFC_RECEPTOR;
                        break;
                    case 6:
                        _parametros.TipoOrderByListados = TipoOrderByListados.TOTAL;
                        break;
                    case 7:
                        _parametros.TipoOrderByListados = TipoOrderByListados.UUID_PAGO;
                        break;
                    case 8:
                        _parametros.TipoOrderByListados = TipoOrderByListados.RFC_EMISOR;
                        break;
                    case 9:
                        _parametros.TipoOrderByListados = TipoOrderByListados.UUID;
                        break;
                    case 10:
                        _parametros.TipoOrderByListados = TipoOrderByListados.SERIE_DOCUMENTO;
                        break;
                    case 11:
                        _parametros.TipoOrderByListados = TipoOrderByListados.FOLIO_DOCUMENTO;
                        break;
                    case 12:
                        _parametros.TipoOrderByListados = TipoOrderByListados.FECHA_CANCELACION;
                        break;
                    case 13:
                        _parametros.TipoOrderByListados = TipoOrderByListados.IMPORTE_DOCUMENTO;
                        break;
                    case 14:
                        _parametros.TipoOrderByListados = TipoOrderByListados.FORMA_PAGO;
                        break;
                    case 15:
                        _parametros.TipoOrderByListados = TipoOrderByListados.METODO_PAGO;
                        break;
                    case 16:
                        _parametros.TipoOrderByListados = TipoOrderByListados.TOTAL_DR;
                        break;
                    case 17:
                        _parametros.TipoOrderByListados = TipoOrderByListados.MONTO_PAGO;
                        break;
                    case 18:
                        _parametros.TipoOrderByListados = TipoOrderByListados.FECHA_EMISION;
                        break;
                    case 19:
                        _parametros.TipoOrderByListados = TipoOrderByListados.FECHA_CERTIFICACION;
                        break;

                }
            }


            // If the worker is busy, the new key and direction are stored but not applied until
            // some later reload starts the worker.
            if (!this.bwComprobantePagos.IsBusy)
            {
                this.bwComprobantePagos.RunWorkerAsync();
            }
        }
        #endregion
        #region Eventos
        private void bunifuImageButton3_Click(object sender, EventArgs e)
        {
            // The colour-code form is passed to `View.transparentBg` together with this form. No
            // reference to either is kept here.
            Colores.FormColorPagos form = new Colores.FormColorPagos();
            new View.transparentBg(this, form);
        }

        private void Panel5_Paint(object sender, PaintEventArgs e)
        {

            // This runs on every repaint of Panel5, so any other title set on the form is replaced
            // at the next paint.
            this.Text = "Recepción de Pagos";

        }

        private void bunifuImageButton3_MouseHover(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            // `ShowAlways` lets the tooltip appear even when the form is not the active window.
            // The Limpiar and Refrescar tooltips do not set it.
            tip.ShowAlways = true;
            tip.SetToolTip(this.bunifuImageButton3, "Ver código de color");
        }

        private void txBusquedaSAT_MouseHover(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.ShowAlways = true;
            tip.SetToolTip(this.txBusquedaSAT, "Buscar");
        }

        private void txBusquedaSAT_Enter(object sender, EventArgs e)
        {
            // The text must match the placeholder exactly, including the leading space. Otherwise
            // the placeholder stays in the box when it gets focus.
            if (this.txBusquedaSAT.Text == " Buscar...")
            {
                this.txBusquedaSAT.Text = "";
                // Typed text is drawn in black once the placeholder is removed.
                this.txBusquedaSAT.ForeColor = Color.Black;
            }
        }
        #endregion

        #region AcciónModificar
        private void uUIDPagoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // The column index comes from the header object, not a fixed number, so reordering
                // columns does not change what is copied. ColumnHeaderCollection.IndexOf gives -1
                // for a header that is not in this ListView. Failures are only logged and never
                // shown to the user.
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwPagos.SelectedItems, LwPagos.Columns.IndexOf(ColUUIDPago2Pagos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el UUID | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Same pattern as the copy above, but it reads the related-CFDI UUID column of
        /// `LwCFDIRelacionados`.
        /// </summary>
        private void uUIDCFDIRelacionadoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwCFDIRelacionados.SelectedItems, LwCFDIRelacionados.Columns.IndexOf(ColUUIDCFDIRelacionado2CFDIRelacionado));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el UUID | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies the origin UUID from `LwCFDIRelacionados`. The handler just below copies the
        /// origin UUID column of `LwPagos` instead.
        /// </summary>
        private void uUIDComprobanteOrigenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwCFDIRelacionados.SelectedItems, LwCFDIRelacionados.Columns.IndexOf(ColUUID3CFDIRelacionado));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el UUID | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void uUIDComprobanteOrigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwPagos.SelectedItems, LwPagos.Columns.IndexOf(ColUUID3Pagos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el UUID | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// `LwComprobantes33` has its own header objects. `ColSerie7Pago` is used by three menu
        /// items in this file and `ColFolio8Pago` by two, so they all copy the same column.
        /// </summary>
        private void serieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColSerie7Pago));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar la serie | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void folioToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // `folioToolStripMenuItem1` and `folioPagoToolStripMenuItem` both copy
                // `ColFolio9Pagos` from `LwPagos`.
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwPagos.SelectedItems, LwPagos.Columns.IndexOf(ColFolio9Pagos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el Folio | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void folioToolStripMenuItem2_Click(object sender, EventArgs e)
        {

        }

        private void serieToolStripMenuItem2_Click(object sender, EventArgs e)
        {

        }

        private void folioPagoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwPagos.SelectedItems, LwPagos.Columns.IndexOf(ColFolio9Pagos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el Folio | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void folioOrigenPagoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColFolio8Pago));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el Folio | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void seriePagoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The series column of `LwPagos` is `ColSerie8Pagos`. The series column of
                // `LwComprobantes33` is the different header `ColSerie7Pago`.
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwPagos.SelectedItems, LwPagos.Columns.IndexOf(ColSerie8Pagos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar la serie | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void serieComprobanteOrigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColSerie7Pago));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar la serie | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void serieCFDIRelacionadaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the series column of `LwCFDIRelacionados`. The folio of the same list is
                // copied by `folioCFDIRelacionadoToolStripMenuItem` below.
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwCFDIRelacionados.SelectedItems, LwCFDIRelacionados.Columns.IndexOf(ColSerieCFDIRelacionado));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar la serie | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void serieComprobanteOrigenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColSerie7Pago));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar la serie | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void folioCFDIRelacionadoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwCFDIRelacionados.SelectedItems, LwCFDIRelacionados.Columns.IndexOf(ColFolioCFDIRelacionado));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el folio | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void folioComprobanteOrigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TalleVex.src.Impl.FormReporte.ListViewItemCollection.ItemsCollectionView.copiarListViewItemSubItem(LwComprobantes33.SelectedItems, LwComprobantes33.Columns.IndexOf(ColFolio8Pago));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el Folio | Metadata " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        #endregion


        #region BusquedaAvanzada

        /// <summary>
        /// This does nothing while _isInicialPagos is true, so repopulating the combos in code does
        /// not trigger searches. It resets paging the same way Refresh does.
        /// </summary>
        public void busquedaAutomaticaPagos()
        {
            try
            {
                if (!_isInicialPagos)
                {
                    // `Mes` and `RFCEmpresa` are assigned again after `convertListadoPagos`, so
                    // clearing them here only matters for that call's input. `Movimiento` is not
                    // set again by this method.
                    _parametros.Mes = "";
                    _parametros.RFCEmpresa = "";
                    _parametros.Movimiento = "";

                    string ComboEmpresa = "";
                    string ComboMovimiento = "";
                    string ComboMes = "";
                    string ComboMonthBR = "";


                    //Comboboxt
                    try { ComboEmpresa = cbEmpresaTodos.SelectedItem.ToString().ToUpper(); } catch (Exception ex2) { }
                    try { ComboMovimiento = cbTipoTodos.SelectedItem.ToString().ToUpper(); } catch (Exception ex2) { }
                    try { ComboMes = cbMesTodos.SelectedItem.ToString().ToUpper(); } catch (Exception ex2) { }

                    // This receives the uppercased company text.
                    isEmpresaBusquedaAvanzadaListados(ComboEmpresa);
                    // The returned object replaces `_parametros`. All later assignments in this
                    // method go to that returned object.
                    _parametros = TalleVex.src.Impl.Forms.BusquedaAvanzadaListado.BusquedaAvanzadaListadosUtil.convertListadoPagos(
                           _parametros, ComboEmpresa, ComboMovimiento, ComboMes);

                    #region Busquedas avanzadas
                    // These assignments come after convertListadoPagos, so they replace whatever
                    // it set for these fields.
                    _parametros.Mes = ComboMes;
                    _parametros.RFCEmpresa = ComboEmpresa;
                    // This flag is set on every combo-driven search. The full reset handler clears
                    // `isBusquedaAvanzadaListado`, but it does not clear this flag.
                    _parametros.isBusquedaAvanzadaPanelListado = true;
                    #endregion
                    // The same company value is used for both emitter and receiver.
                    _parametros.RFC_Emisor = ComboEmpresa;
                    _parametros.RFC_Receptor = ComboEmpresa;

                    // Any change of month, type or company starts again from the first page.
                    NPag_SAT = 1;
                    NDesdeSAT = 0;
             
                    if (!this.bwComprobantePagos.IsBusy)
                    {
                        this.bwComprobantePagos.RunWorkerAsync();
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error en recargar el listado Todos | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en recargar el listado Todos  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// The flag is raised around the rebuild because Clear and SelectedItem fire
        /// SelectedIndexChanged. The list is left alone while a company filter is active, so the
        /// user's choice survives. A null empresas leaves the combo unchanged.
        /// </summary>
        private void addIEnumerableEMpresas()
        {
            if (this.empresas != null)
            {

                // The flag is lowered again at the end of this block, even when the list is left
                // unchanged.
                _isInicialPagos = true;
              
                if (isBusquedaAvanzadaListadoEmpresa == false)
                {
                    cbEmpresaTodos.Items.Clear();
                    cbEmpresaTodos.Items.Add("Todos");
                    cbEmpresaTodos.SelectedItem = "Todos";
                    foreach (var empresas in this.empresas)
                    {
                        this.cbEmpresaTodos.Items.Add(empresas.RFC);
                    }

                }
                _isInicialPagos = false;
            }
        }
        private async void loadEmpresas()
        {

            // The flag stays true across the await. Any `SelectedIndexChanged` raised while the
            // service call is pending is therefore ignored by `busquedaAutomaticaPagos`.
            _isInicialPagos = true;
            cbEmpresaTodos.Items.Clear();
            this.cbEmpresaTodos.Items.Add("Todos");
            IEnumerable<EmpresaModel> listadoEmpresas = await this._empresasService.getAllAsync();
            if (listadoEmpresas != null)
            {
                foreach (EmpresaModel empresa in listadoEmpresas)
                {
                    this.cbEmpresaTodos.Items.Add(empresa.RFC);
                }
            }
            cbEmpresaTodos.SelectedIndex = 0;
            _isInicialPagos = false;
        }

        private void loadMeses()
        {
            this.cbMesTodos.Items.Clear();
            // The "es-MX" culture is only used to parse the fixed start month. Month names below
            // are formatted with the thread's current culture.
            Common.src.Utilerias.convertMeses GetMonthsBetween = new Common.src.Utilerias.convertMeses();
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("es-MX");
            // The count spans from January 2011 to now, as computed by `GetMonthsBetween`.
            // `calcularListaMeses` turns that count into a list of month dates.
            int numMeses = GetMonthsBetween.GetMonthsBetween(DateTime.ParseExact("2011-01", "yyyy-MM", culture), DateTime.Now);
            List<DateTime> Meses = GetMonthsBetween.calcularListaMeses(numMeses);
            IEnumerable<DateTime> MesesOrdenados = Meses.OrderByDescending(mes =>
            mes);
            this.cbMesTodos.SelectedItem = "Todos";
            DateTime date = DateTime.Today;
            this.cbMesTodos.Items.Add("Todos");
          
            foreach (DateTime item in MesesOrdenados)
            {
                // Each entry follows the "MMMM-yyyy" pattern, uppercased: the full month name, a
                // hyphen and the four-digit year. `busquedaAutomaticaPagos` later uppercases the
                // selected text again and passes it as `ComboMes`.
                this.cbMesTodos.Items.Add(item.ToString("MMMM-yyyy").ToUpper());
            }

        }

        public void isEmpresaBusquedaAvanzadaListados(string rfcEmpresa)
        {
            if (!string.Equals(rfcEmpresa, "Todos", StringComparison.OrdinalIgnoreCase))
            {
                this.isBusquedaAvanzadaListadoEmpresa = true;
            }
            else
            {
                this.isBusquedaAvanzadaListadoEmpresa = false;
            }
        }

        private void cbEmpresaTodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All three advanced-search combos call the same method, which reads all three
            // selections each time.
            busquedaAutomaticaPagos();
        }

        private void cbTipoTodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            busquedaAutomaticaPagos();
        }

        private void cbMesTodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            busquedaAutomaticaPagos();
        }

        /// <summary>
        /// Unlike the other reloads, this keeps the current NPag_SAT and NDesdeSAT.
        /// </summary>
        public void recargarListado()
        {
            if (!this.bwComprobantePagos.IsBusy)
            {
                // Other forms can call this method, since it is public. If the worker is busy, the
                // call is dropped rather than queued.
                this.bwComprobantePagos.RunWorkerAsync();
            }
        }
        #endregion

 

        private void bunifuImageButton5_Click(object sender, EventArgs e)
        {
           // The configuration form receives the connection, the current configuration and this
           // form instance, and is then shown through `View.transparentBg`.
           FormsConfiguracionPagos form = new FormsConfiguracionPagos(_connection, configuracion,this);
            new View.transparentBg(this, form);
        }

        private void bunifuImageButton5_MouseHover_1(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.SetToolTip(this.bunifuImageButton5, "Configuración");
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Either toggle unchecks CheckBoxFechaEmision_SAT. The date pickers are enabled only
            // while checkBox1 is checked.
            CheckBoxFechaEmision_SAT.Checked = false;
            if (checkBox1.Checked)
            {
                // The pickers only become usable through this checkbox. The reset handlers clear
                // it, which disables them again.
                dtFechaInicial.Enabled = true;
                dtFechaFinal.Enabled = true;
            }
            else
            {
                dtFechaInicial.Enabled = false;
                dtFechaFinal.Enabled = false;
            }
        }

    }
}
