namespace TalleVex.src.Formularios.Pagos
{
    partial class FormRecepcionPagos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRecepcionPagos));
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Panel4 = new System.Windows.Forms.Panel();
            this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.Panel5 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.LwComprobantes33 = new System.Windows.Forms.ListView();
            this.ColumnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.ColNPago = new System.Windows.Forms.ColumnHeader();
            this.colMovimiento = new System.Windows.Forms.ColumnHeader();
            this.ColFechaEmisión18Pago = new System.Windows.Forms.ColumnHeader();
            this.ColSerie7Pago = new System.Windows.Forms.ColumnHeader();
            this.ColFolio8Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRFCEmisor3Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRazónSocialEmisor4Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRFCReceptor5Pago = new System.Windows.Forms.ColumnHeader();
            this.ColRazónSocialReceptor6Pago = new System.Windows.Forms.ColumnHeader();
            this.ColMétododePago9Pago = new System.Windows.Forms.ColumnHeader();
            this.ColFormadePago10Pago = new System.Windows.Forms.ColumnHeader();
            this.ColCondicionesdePago11Pago = new System.Windows.Forms.ColumnHeader();
            this.ColSubtotal12Pago = new System.Windows.Forms.ColumnHeader();
            this.ColTotal13Pago = new System.Windows.Forms.ColumnHeader();
            this.ColMoneda14Pago = new System.Windows.Forms.ColumnHeader();
            this.ColTipodeCambio15Pago = new System.Windows.Forms.ColumnHeader();
            this.ColTipodeComprobante16Pago = new System.Windows.Forms.ColumnHeader();
            this.ColEstatus17Pago = new System.Windows.Forms.ColumnHeader();
            this.ColUUID2Pago = new System.Windows.Forms.ColumnHeader();
            this.ColFechaValidación19Pago = new System.Windows.Forms.ColumnHeader();
            this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
            this.LinkLabel1 = new System.Windows.Forms.LinkLabel();
            this.Button1 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
            this.Panel7 = new System.Windows.Forms.Panel();
            this.SplitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel14 = new System.Windows.Forms.Panel();
            this.LinkLabel4 = new System.Windows.Forms.LinkLabel();
            this.LwPagos = new System.Windows.Forms.ListView();
            this.ColumnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.ColNPagos = new System.Windows.Forms.ColumnHeader();
            this.ColFechaEmisión16Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColFechaPago = new System.Windows.Forms.ColumnHeader();
            this.ColSerie8Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColFolio9Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColRFCEmisor4Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColRazónSocialEmisor5Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColRFCReceptor6Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColRazónSocialReceptor7Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColMétododePago10Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColFormadePago11Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColCondicionesPago12Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColImportePagado13Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColMoneda14Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColTipodeCambio15Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColTipoComprobante17Pagos = new System.Windows.Forms.ColumnHeader();
            this.columnObjetoImpDR = new System.Windows.Forms.ColumnHeader();
            this.columnEquivalenciaDR = new System.Windows.Forms.ColumnHeader();
            this.ColEstatus18Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColUUIDPago2Pagos = new System.Windows.Forms.ColumnHeader();
            this.ColUUID3Pagos = new System.Windows.Forms.ColumnHeader();
            this.ctDocumentos = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copiarToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDPagoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDPagoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDComprobanteOrigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folioToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.folioPagoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folioOrigenPagoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serieToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.seriePagoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serieComprobanteOrigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descargarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.detalleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SplitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel15 = new System.Windows.Forms.Panel();
            this.LwCFDIRelacionados = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ColNCFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.colFechaEmisión = new System.Windows.Forms.ColumnHeader();
            this.ColSerieCFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColFolioCFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColTipoRelación4CFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColMonto5CFDIrelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColTipoComprobante6CFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColStatus7FDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColUUIDCFDIRelacionado2CFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ColUUID3CFDIRelacionado = new System.Windows.Forms.ColumnHeader();
            this.ctRelacionados = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copiarToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDCFDIRelacionadoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDCFDIRelacionadoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDComprobanteOrigenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.serieToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.serieCFDIRelacionadaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serieComprobanteOrigenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.folioToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.folioCFDIRelacionadoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folioComprobanteOrigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descargarXMLToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.lbPagos = new System.Windows.Forms.LinkLabel();
            this.lbIntervalo = new System.Windows.Forms.Label();
            this.panel17 = new System.Windows.Forms.Panel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.Label9 = new System.Windows.Forms.Label();
            this.txtCFDIRelacionado = new System.Windows.Forms.TextBox();
            this.txtInfoPago = new System.Windows.Forms.Label();
            this.txtMontoPagar = new System.Windows.Forms.TextBox();
            this.lbMontoPagar = new System.Windows.Forms.Label();
            this.lbMontoTotalPagado = new System.Windows.Forms.Label();
            this.lbMontoTotalOrigen = new System.Windows.Forms.Label();
            this.txtMontoTotalOrigen = new System.Windows.Forms.TextBox();
            this.txtMontoTotalPagado = new System.Windows.Forms.TextBox();
            this.Panel3 = new System.Windows.Forms.Panel();
            this.Panel6 = new System.Windows.Forms.Panel();
            this.Panel9 = new System.Windows.Forms.Panel();
            this.panel71 = new System.Windows.Forms.Panel();
            this.bunifuImageButton9 = new Bunifu.Framework.UI.BunifuImageButton();
            this.NumericUpDown2SAT = new System.Windows.Forms.NumericUpDown();
            this.ButtonAdelanteTope_SAT = new System.Windows.Forms.Button();
            this.ButtonIrApagina_SAT = new System.Windows.Forms.Button();
            this.ButtonAdelante_SAT = new System.Windows.Forms.Button();
            this.ButtonAtrasTope_SAT = new System.Windows.Forms.Button();
            this.ButtonAtras_SAT = new System.Windows.Forms.Button();
            this.LabelPaginas_SAT = new System.Windows.Forms.Label();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.panel38 = new System.Windows.Forms.Panel();
            this.panelMesTodos = new System.Windows.Forms.Panel();
            this.cbMesTodos = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.panelTipoTodos = new System.Windows.Forms.Panel();
            this.cbTipoTodos = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.panelEmpresaTodos = new System.Windows.Forms.Panel();
            this.cbEmpresaTodos = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.bunifuImageButton5 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton3 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton2 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton1 = new Bunifu.Framework.UI.BunifuImageButton();
            this.gbPagos = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.txtFolio = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.cbEstadoPago = new System.Windows.Forms.ComboBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.Label3 = new System.Windows.Forms.Label();
            this.dtFechaFinal = new System.Windows.Forms.DateTimePicker();
            this.Label4 = new System.Windows.Forms.Label();
            this.dtFechaInicial = new System.Windows.Forms.DateTimePicker();
            this.Label5 = new System.Windows.Forms.Label();
            this.CheckBoxFechaEmision_SAT = new System.Windows.Forms.CheckBox();
            this.txtUUID = new System.Windows.Forms.TextBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.txtRFCEmisor = new System.Windows.Forms.TextBox();
            this.txtReceptor = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.Panel10 = new System.Windows.Forms.Panel();
            this.Panel11 = new System.Windows.Forms.Panel();
            this.button18 = new System.Windows.Forms.Button();
            this.pbTodos = new System.Windows.Forms.ProgressBar();
            this.button10 = new System.Windows.Forms.Button();
            this.panelBusquedaSAT = new System.Windows.Forms.Panel();
            this.txBusquedaSAT = new Bunifu.Framework.UI.BunifuMaterialTextbox();
            this.bwComprobantePagos = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copiarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uUIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rFCEmisorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rFCReceptorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descargarXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bwRelacion = new System.ComponentModel.BackgroundWorker();
            this.Panel1.SuspendLayout();
            this.Panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).BeginInit();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            this.Panel5.SuspendLayout();
            this.Panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer2)).BeginInit();
            this.SplitContainer2.Panel1.SuspendLayout();
            this.SplitContainer2.Panel2.SuspendLayout();
            this.SplitContainer2.SuspendLayout();
            this.ctDocumentos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer3)).BeginInit();
            this.SplitContainer3.Panel1.SuspendLayout();
            this.SplitContainer3.Panel2.SuspendLayout();
            this.SplitContainer3.SuspendLayout();
            this.ctRelacionados.SuspendLayout();
            this.Panel3.SuspendLayout();
            this.Panel6.SuspendLayout();
            this.Panel9.SuspendLayout();
            this.panel71.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).BeginInit();
            this.Panel2.SuspendLayout();
            this.panel38.SuspendLayout();
            this.panelMesTodos.SuspendLayout();
            this.panelTipoTodos.SuspendLayout();
            this.panelEmpresaTodos.SuspendLayout();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).BeginInit();
            this.gbPagos.SuspendLayout();
            this.Panel10.SuspendLayout();
            this.panelBusquedaSAT.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel1
            // 
            this.Panel1.BackColor = System.Drawing.Color.White;
            this.Panel1.Controls.Add(this.Panel4);
            this.Panel1.Controls.Add(this.Panel3);
            this.Panel1.Controls.Add(this.Panel2);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(1009, 649);
            this.Panel1.TabIndex = 1;
            // 
            // Panel4
            // 
            this.Panel4.Controls.Add(this.SplitContainer1);
            this.Panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel4.Location = new System.Drawing.Point(0, 63);
            this.Panel4.Name = "Panel4";
            this.Panel4.Size = new System.Drawing.Size(1009, 533);
            this.Panel4.TabIndex = 2;
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer1.Name = "SplitContainer1";
            // 
            // SplitContainer1.Panel1
            // 
            this.SplitContainer1.Panel1.Controls.Add(this.Panel5);
            // 
            // SplitContainer1.Panel2
            // 
            this.SplitContainer1.Panel2.Controls.Add(this.Panel7);
            this.SplitContainer1.Size = new System.Drawing.Size(1009, 533);
            this.SplitContainer1.SplitterDistance = 572;
            this.SplitContainer1.TabIndex = 0;
            // 
            // Panel5
            // 
            this.Panel5.BackColor = System.Drawing.Color.White;
            this.Panel5.Controls.Add(this.panel13);
            this.Panel5.Controls.Add(this.panel8);
            this.Panel5.Controls.Add(this.LwComprobantes33);
            this.Panel5.Controls.Add(this.LinkLabel1);
            this.Panel5.Controls.Add(this.Button1);
            this.Panel5.Controls.Add(this.Button2);
            this.Panel5.Controls.Add(this.Button3);
            this.Panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel5.Location = new System.Drawing.Point(0, 0);
            this.Panel5.Name = "Panel5";
            this.Panel5.Size = new System.Drawing.Size(568, 529);
            this.Panel5.TabIndex = 2;
            this.Panel5.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel5_Paint);
            // 
            // panel13
            // 
            this.panel13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel13.Location = new System.Drawing.Point(1, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(595, 5);
            this.panel13.TabIndex = 99;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel8.Location = new System.Drawing.Point(1, 524);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(595, 5);
            this.panel8.TabIndex = 98;
            // 
            // LwComprobantes33
            // 
            this.LwComprobantes33.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwComprobantes33.BackColor = System.Drawing.Color.White;
            this.LwComprobantes33.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader1,
            this.ColNPago,
            this.colMovimiento,
            this.ColFechaEmisión18Pago,
            this.ColSerie7Pago,
            this.ColFolio8Pago,
            this.ColRFCEmisor3Pago,
            this.ColRazónSocialEmisor4Pago,
            this.ColRFCReceptor5Pago,
            this.ColRazónSocialReceptor6Pago,
            this.ColMétododePago9Pago,
            this.ColFormadePago10Pago,
            this.ColCondicionesdePago11Pago,
            this.ColSubtotal12Pago,
            this.ColTotal13Pago,
            this.ColMoneda14Pago,
            this.ColTipodeCambio15Pago,
            this.ColTipodeComprobante16Pago,
            this.ColEstatus17Pago,
            this.ColUUID2Pago,
            this.ColFechaValidación19Pago,
            this.columnHeader41});
            this.LwComprobantes33.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.LwComprobantes33.FullRowSelect = true;
            this.LwComprobantes33.GridLines = true;
            this.LwComprobantes33.HideSelection = false;
            this.LwComprobantes33.Location = new System.Drawing.Point(15, 41);
            this.LwComprobantes33.MultiSelect = false;
            this.LwComprobantes33.Name = "LwComprobantes33";
            this.LwComprobantes33.ShowItemToolTips = true;
            this.LwComprobantes33.Size = new System.Drawing.Size(536, 466);
            this.LwComprobantes33.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LwComprobantes33.TabIndex = 67;
            this.LwComprobantes33.UseCompatibleStateImageBehavior = false;
            this.LwComprobantes33.View = System.Windows.Forms.View.Details;
            this.LwComprobantes33.VirtualListSize = 1;
            this.LwComprobantes33.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LwComprobantes33_ColumnClick);
            this.LwComprobantes33.SelectedIndexChanged += new System.EventHandler(this.LwComprobantes33_SelectedIndexChanged);
            // 
            // ColumnHeader1
            // 
            this.ColumnHeader1.Width = 1;
            // 
            // ColNPago
            // 
            this.ColNPago.Text = "N°";
            this.ColNPago.Width = 40;
            // 
            // colMovimiento
            // 
            this.colMovimiento.Text = "Movimiento";
            this.colMovimiento.Width = 90;
            // 
            // ColFechaEmisión18Pago
            // 
            this.ColFechaEmisión18Pago.Text = "Fecha Emisión";
            this.ColFechaEmisión18Pago.Width = 120;
            // 
            // ColSerie7Pago
            // 
            this.ColSerie7Pago.Text = "Serie";
            this.ColSerie7Pago.Width = 80;
            // 
            // ColFolio8Pago
            // 
            this.ColFolio8Pago.Text = "Folio";
            this.ColFolio8Pago.Width = 120;
            // 
            // ColRFCEmisor3Pago
            // 
            this.ColRFCEmisor3Pago.Text = "RFC Emisor";
            this.ColRFCEmisor3Pago.Width = 100;
            // 
            // ColRazónSocialEmisor4Pago
            // 
            this.ColRazónSocialEmisor4Pago.Text = "Razón Social Emisor";
            this.ColRazónSocialEmisor4Pago.Width = 170;
            // 
            // ColRFCReceptor5Pago
            // 
            this.ColRFCReceptor5Pago.Text = "RFC Receptor";
            this.ColRFCReceptor5Pago.Width = 100;
            // 
            // ColRazónSocialReceptor6Pago
            // 
            this.ColRazónSocialReceptor6Pago.Text = "Razón Social Receptor";
            this.ColRazónSocialReceptor6Pago.Width = 170;
            // 
            // ColMétododePago9Pago
            // 
            this.ColMétododePago9Pago.Text = "Método de Pago";
            this.ColMétododePago9Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColMétododePago9Pago.Width = 80;
            // 
            // ColFormadePago10Pago
            // 
            this.ColFormadePago10Pago.Text = "Forma de Pago";
            this.ColFormadePago10Pago.Width = 80;
            // 
            // ColCondicionesdePago11Pago
            // 
            this.ColCondicionesdePago11Pago.Text = "Condiciones de Pago";
            this.ColCondicionesdePago11Pago.Width = 80;
            // 
            // ColSubtotal12Pago
            // 
            this.ColSubtotal12Pago.Text = "Subtotal";
            this.ColSubtotal12Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ColTotal13Pago
            // 
            this.ColTotal13Pago.Text = "Total";
            this.ColTotal13Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ColMoneda14Pago
            // 
            this.ColMoneda14Pago.Text = "Moneda";
            this.ColMoneda14Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColMoneda14Pago.Width = 80;
            // 
            // ColTipodeCambio15Pago
            // 
            this.ColTipodeCambio15Pago.Text = "Tipo de Cambio";
            this.ColTipodeCambio15Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTipodeCambio15Pago.Width = 80;
            // 
            // ColTipodeComprobante16Pago
            // 
            this.ColTipodeComprobante16Pago.Text = "Tipo de Comprobante";
            this.ColTipodeComprobante16Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTipodeComprobante16Pago.Width = 120;
            // 
            // ColEstatus17Pago
            // 
            this.ColEstatus17Pago.Text = "Estatus";
            this.ColEstatus17Pago.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColEstatus17Pago.Width = 100;
            // 
            // ColUUID2Pago
            // 
            this.ColUUID2Pago.Text = "UUID";
            this.ColUUID2Pago.Width = 200;
            // 
            // ColFechaValidación19Pago
            // 
            this.ColFechaValidación19Pago.Text = "Fecha Validación";
            this.ColFechaValidación19Pago.Width = 0;
            // 
            // columnHeader41
            // 
            this.columnHeader41.Width = 0;
            // 
            // LinkLabel1
            // 
            this.LinkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LinkLabel1.AutoSize = true;
            this.LinkLabel1.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.LinkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabel1.LinkColor = System.Drawing.Color.Black;
            this.LinkLabel1.Location = new System.Drawing.Point(11, 12);
            this.LinkLabel1.Name = "LinkLabel1";
            this.LinkLabel1.Size = new System.Drawing.Size(201, 18);
            this.LinkLabel1.TabIndex = 66;
            this.LinkLabel1.TabStop = true;
            this.LinkLabel1.Text = "Comprobantes Versión 3.3 y 4.0";
            // 
            // Button1
            // 
            this.Button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button1.FlatAppearance.BorderSize = 0;
            this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button1.ForeColor = System.Drawing.Color.Transparent;
            this.Button1.Location = new System.Drawing.Point(943, 424);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(24, 21);
            this.Button1.TabIndex = 65;
            this.Button1.UseVisualStyleBackColor = true;
            // 
            // Button2
            // 
            this.Button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button2.FlatAppearance.BorderSize = 0;
            this.Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button2.ForeColor = System.Drawing.Color.Black;
            this.Button2.Location = new System.Drawing.Point(906, 424);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(24, 21);
            this.Button2.TabIndex = 64;
            this.Button2.UseVisualStyleBackColor = true;
            // 
            // Button3
            // 
            this.Button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button3.FlatAppearance.BorderSize = 0;
            this.Button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button3.ForeColor = System.Drawing.Color.Black;
            this.Button3.Location = new System.Drawing.Point(867, 424);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(24, 21);
            this.Button3.TabIndex = 63;
            this.Button3.UseVisualStyleBackColor = true;
            // 
            // Panel7
            // 
            this.Panel7.BackColor = System.Drawing.Color.White;
            this.Panel7.Controls.Add(this.SplitContainer2);
            this.Panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel7.Location = new System.Drawing.Point(0, 0);
            this.Panel7.Name = "Panel7";
            this.Panel7.Size = new System.Drawing.Size(429, 529);
            this.Panel7.TabIndex = 1;
            // 
            // SplitContainer2
            // 
            this.SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer2.Name = "SplitContainer2";
            this.SplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitContainer2.Panel1
            // 
            this.SplitContainer2.Panel1.BackColor = System.Drawing.Color.White;
            this.SplitContainer2.Panel1.Controls.Add(this.panel14);
            this.SplitContainer2.Panel1.Controls.Add(this.LinkLabel4);
            this.SplitContainer2.Panel1.Controls.Add(this.LwPagos);
            // 
            // SplitContainer2.Panel2
            // 
            this.SplitContainer2.Panel2.Controls.Add(this.SplitContainer3);
            this.SplitContainer2.Size = new System.Drawing.Size(429, 529);
            this.SplitContainer2.SplitterDistance = 196;
            this.SplitContainer2.TabIndex = 69;
            // 
            // panel14
            // 
            this.panel14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel14.Location = new System.Drawing.Point(2, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(442, 5);
            this.panel14.TabIndex = 100;
            // 
            // LinkLabel4
            // 
            this.LinkLabel4.AutoSize = true;
            this.LinkLabel4.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.LinkLabel4.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabel4.LinkColor = System.Drawing.Color.Black;
            this.LinkLabel4.Location = new System.Drawing.Point(10, 17);
            this.LinkLabel4.Name = "LinkLabel4";
            this.LinkLabel4.Size = new System.Drawing.Size(326, 18);
            this.LinkLabel4.TabIndex = 67;
            this.LinkLabel4.TabStop = true;
            this.LinkLabel4.Text = "Comprobantes de Pago / Documentos Relacionados";
            // 
            // LwPagos
            // 
            this.LwPagos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwPagos.BackColor = System.Drawing.Color.White;
            this.LwPagos.BackgroundImageTiled = true;
            this.LwPagos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader12,
            this.ColNPagos,
            this.ColFechaEmisión16Pagos,
            this.ColFechaPago,
            this.ColSerie8Pagos,
            this.ColFolio9Pagos,
            this.ColRFCEmisor4Pagos,
            this.ColRazónSocialEmisor5Pagos,
            this.ColRFCReceptor6Pagos,
            this.ColRazónSocialReceptor7Pagos,
            this.ColMétododePago10Pagos,
            this.ColFormadePago11Pagos,
            this.ColCondicionesPago12Pagos,
            this.ColImportePagado13Pagos,
            this.ColMoneda14Pagos,
            this.ColTipodeCambio15Pagos,
            this.ColTipoComprobante17Pagos,
            this.columnObjetoImpDR,
            this.columnEquivalenciaDR,
            this.ColEstatus18Pagos,
            this.ColUUIDPago2Pagos,
            this.ColUUID3Pagos});
            this.LwPagos.ContextMenuStrip = this.ctDocumentos;
            this.LwPagos.Font = new System.Drawing.Font("Calibri", 10F);
            this.LwPagos.FullRowSelect = true;
            this.LwPagos.GridLines = true;
            this.LwPagos.HideSelection = false;
            this.LwPagos.Location = new System.Drawing.Point(13, 41);
            this.LwPagos.MultiSelect = false;
            this.LwPagos.Name = "LwPagos";
            this.LwPagos.ShowItemToolTips = true;
            this.LwPagos.Size = new System.Drawing.Size(404, 134);
            this.LwPagos.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LwPagos.TabIndex = 28;
            this.LwPagos.UseCompatibleStateImageBehavior = false;
            this.LwPagos.View = System.Windows.Forms.View.Details;
            this.LwPagos.VirtualListSize = 1;
            this.LwPagos.SelectedIndexChanged += new System.EventHandler(this.LwPagos_SelectedIndexChanged);
            // 
            // ColumnHeader12
            // 
            this.ColumnHeader12.Width = 0;
            // 
            // ColNPagos
            // 
            this.ColNPagos.Text = "N°";
            this.ColNPagos.Width = 40;
            // 
            // ColFechaEmisión16Pagos
            // 
            this.ColFechaEmisión16Pagos.Text = "Fecha Emisión";
            this.ColFechaEmisión16Pagos.Width = 150;
            // 
            // ColFechaPago
            // 
            this.ColFechaPago.Text = "Fecha Pago";
            this.ColFechaPago.Width = 150;
            // 
            // ColSerie8Pagos
            // 
            this.ColSerie8Pagos.Text = "Serie";
            this.ColSerie8Pagos.Width = 100;
            // 
            // ColFolio9Pagos
            // 
            this.ColFolio9Pagos.Text = "Folio";
            this.ColFolio9Pagos.Width = 100;
            // 
            // ColRFCEmisor4Pagos
            // 
            this.ColRFCEmisor4Pagos.Text = "RFC Emisor";
            this.ColRFCEmisor4Pagos.Width = 100;
            // 
            // ColRazónSocialEmisor5Pagos
            // 
            this.ColRazónSocialEmisor5Pagos.Text = "Razón Social Emisor";
            this.ColRazónSocialEmisor5Pagos.Width = 200;
            // 
            // ColRFCReceptor6Pagos
            // 
            this.ColRFCReceptor6Pagos.Text = "RFC Receptor";
            this.ColRFCReceptor6Pagos.Width = 100;
            // 
            // ColRazónSocialReceptor7Pagos
            // 
            this.ColRazónSocialReceptor7Pagos.Text = "Razón Social Receptor";
            this.ColRazónSocialReceptor7Pagos.Width = 200;
            // 
            // ColMétododePago10Pagos
            // 
            this.ColMétododePago10Pagos.Text = "Método de Pago";
            this.ColMétododePago10Pagos.Width = 100;
            // 
            // ColFormadePago11Pagos
            // 
            this.ColFormadePago11Pagos.Text = "Forma de Pago";
            this.ColFormadePago11Pagos.Width = 100;
            // 
            // ColCondicionesPago12Pagos
            // 
            this.ColCondicionesPago12Pagos.Text = "Condiciones Pago";
            this.ColCondicionesPago12Pagos.Width = 100;
            // 
            // ColImportePagado13Pagos
            // 
            this.ColImportePagado13Pagos.Text = "Importe Pagado";
            this.ColImportePagado13Pagos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ColMoneda14Pagos
            // 
            this.ColMoneda14Pagos.Text = "Moneda";
            this.ColMoneda14Pagos.Width = 80;
            // 
            // ColTipodeCambio15Pagos
            // 
            this.ColTipodeCambio15Pagos.Text = "Tipo de Cambio";
            this.ColTipodeCambio15Pagos.Width = 80;
            // 
            // ColTipoComprobante17Pagos
            // 
            this.ColTipoComprobante17Pagos.Text = "Tipo Comprobante";
            this.ColTipoComprobante17Pagos.Width = 100;
            // 
            // columnObjetoImpDR
            // 
            this.columnObjetoImpDR.DisplayIndex = 20;
            this.columnObjetoImpDR.Text = "ObjetoImpDR";
            // 
            // columnEquivalenciaDR
            // 
            this.columnEquivalenciaDR.DisplayIndex = 21;
            this.columnEquivalenciaDR.Text = "EquivalenciaDR";
            // 
            // ColEstatus18Pagos
            // 
            this.ColEstatus18Pagos.DisplayIndex = 17;
            this.ColEstatus18Pagos.Text = "Estatus";
            this.ColEstatus18Pagos.Width = 100;
            // 
            // ColUUIDPago2Pagos
            // 
            this.ColUUIDPago2Pagos.DisplayIndex = 18;
            this.ColUUIDPago2Pagos.Text = "UUID Pago";
            this.ColUUIDPago2Pagos.Width = 209;
            // 
            // ColUUID3Pagos
            // 
            this.ColUUID3Pagos.DisplayIndex = 19;
            this.ColUUID3Pagos.Text = "UUID ";
            this.ColUUID3Pagos.Width = 209;
            // 
            // ctDocumentos
            // 
            this.ctDocumentos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copiarToolStripMenuItem1,
            this.descargarToolStripMenuItem,
            this.pDFToolStripMenuItem1,
            this.detalleToolStripMenuItem});
            this.ctDocumentos.Name = "ctDocumentos";
            this.ctDocumentos.Size = new System.Drawing.Size(154, 92);
            // 
            // copiarToolStripMenuItem1
            // 
            this.copiarToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDPagoToolStripMenuItem,
            this.folioToolStripMenuItem2,
            this.serieToolStripMenuItem2});
            this.copiarToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.copiar2;
            this.copiarToolStripMenuItem1.Name = "copiarToolStripMenuItem1";
            this.copiarToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.copiarToolStripMenuItem1.Text = "Copiar";
            // 
            // uUIDPagoToolStripMenuItem
            // 
            this.uUIDPagoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDPagoToolStripMenuItem1,
            this.uUIDComprobanteOrigenToolStripMenuItem});
            this.uUIDPagoToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDPagoToolStripMenuItem.Name = "uUIDPagoToolStripMenuItem";
            this.uUIDPagoToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.uUIDPagoToolStripMenuItem.Text = "UUID";
            this.uUIDPagoToolStripMenuItem.Click += new System.EventHandler(this.uUIDPagoToolStripMenuItem_Click);
            // 
            // uUIDPagoToolStripMenuItem1
            // 
            this.uUIDPagoToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDPagoToolStripMenuItem1.Name = "uUIDPagoToolStripMenuItem1";
            this.uUIDPagoToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.uUIDPagoToolStripMenuItem1.Text = "UUID(Pago)";
            this.uUIDPagoToolStripMenuItem1.Click += new System.EventHandler(this.uUIDPagoToolStripMenuItem1_Click);
            // 
            // uUIDComprobanteOrigenToolStripMenuItem
            // 
            this.uUIDComprobanteOrigenToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDComprobanteOrigenToolStripMenuItem.Name = "uUIDComprobanteOrigenToolStripMenuItem";
            this.uUIDComprobanteOrigenToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.uUIDComprobanteOrigenToolStripMenuItem.Text = "UUID(Comprobante origen)";
            this.uUIDComprobanteOrigenToolStripMenuItem.Click += new System.EventHandler(this.uUIDComprobanteOrigenToolStripMenuItem_Click);
            // 
            // folioToolStripMenuItem2
            // 
            this.folioToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.folioPagoToolStripMenuItem,
            this.folioOrigenPagoToolStripMenuItem});
            this.folioToolStripMenuItem2.Name = "folioToolStripMenuItem2";
            this.folioToolStripMenuItem2.Size = new System.Drawing.Size(101, 22);
            this.folioToolStripMenuItem2.Text = "Folio";
            this.folioToolStripMenuItem2.Click += new System.EventHandler(this.folioToolStripMenuItem2_Click);
            // 
            // folioPagoToolStripMenuItem
            // 
            this.folioPagoToolStripMenuItem.Name = "folioPagoToolStripMenuItem";
            this.folioPagoToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.folioPagoToolStripMenuItem.Text = "Folio(Pago)";
            this.folioPagoToolStripMenuItem.Click += new System.EventHandler(this.folioPagoToolStripMenuItem_Click);
            // 
            // folioOrigenPagoToolStripMenuItem
            // 
            this.folioOrigenPagoToolStripMenuItem.Name = "folioOrigenPagoToolStripMenuItem";
            this.folioOrigenPagoToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.folioOrigenPagoToolStripMenuItem.Text = "Folio(Comprobante Origen)";
            this.folioOrigenPagoToolStripMenuItem.Click += new System.EventHandler(this.folioOrigenPagoToolStripMenuItem_Click);
            // 
            // serieToolStripMenuItem2
            // 
            this.serieToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.seriePagoToolStripMenuItem,
            this.serieComprobanteOrigenToolStripMenuItem});
            this.serieToolStripMenuItem2.Name = "serieToolStripMenuItem2";
            this.serieToolStripMenuItem2.Size = new System.Drawing.Size(101, 22);
            this.serieToolStripMenuItem2.Text = "Serie";
            this.serieToolStripMenuItem2.Click += new System.EventHandler(this.serieToolStripMenuItem2_Click);
            // 
            // seriePagoToolStripMenuItem
            // 
            this.seriePagoToolStripMenuItem.Name = "seriePagoToolStripMenuItem";
            this.seriePagoToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.seriePagoToolStripMenuItem.Text = "Serie(Pago)";
            this.seriePagoToolStripMenuItem.Click += new System.EventHandler(this.seriePagoToolStripMenuItem_Click);
            // 
            // serieComprobanteOrigenToolStripMenuItem
            // 
            this.serieComprobanteOrigenToolStripMenuItem.Name = "serieComprobanteOrigenToolStripMenuItem";
            this.serieComprobanteOrigenToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.serieComprobanteOrigenToolStripMenuItem.Text = "Serie(Comprobante Origen)";
            this.serieComprobanteOrigenToolStripMenuItem.Click += new System.EventHandler(this.serieComprobanteOrigenToolStripMenuItem_Click);
            // 
            // descargarToolStripMenuItem
            // 
            this.descargarToolStripMenuItem.Image = global::TalleVex.Properties.Resources.simbolo_de_formato_de_archivo_xml;
            this.descargarToolStripMenuItem.Name = "descargarToolStripMenuItem";
            this.descargarToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.descargarToolStripMenuItem.Text = "Descargar XML";
            this.descargarToolStripMenuItem.Click += new System.EventHandler(this.descargarToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem1
            // 
            this.pDFToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.icons8_pdf_16;
            this.pDFToolStripMenuItem1.Name = "pDFToolStripMenuItem1";
            this.pDFToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.pDFToolStripMenuItem1.Text = "PDF";
            this.pDFToolStripMenuItem1.Click += new System.EventHandler(this.pDFToolStripMenuItem1_Click);
            // 
            // detalleToolStripMenuItem
            // 
            this.detalleToolStripMenuItem.Image = global::TalleVex.Properties.Resources.iconfinder_read_more_118614;
            this.detalleToolStripMenuItem.Name = "detalleToolStripMenuItem";
            this.detalleToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.detalleToolStripMenuItem.Text = "Detalle";
            this.detalleToolStripMenuItem.Visible = false;
            // 
            // SplitContainer3
            // 
            this.SplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer3.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer3.Name = "SplitContainer3";
            this.SplitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitContainer3.Panel1
            // 
            this.SplitContainer3.Panel1.BackColor = System.Drawing.Color.White;
            this.SplitContainer3.Panel1.Controls.Add(this.panel15);
            this.SplitContainer3.Panel1.Controls.Add(this.LwCFDIRelacionados);
            this.SplitContainer3.Panel1.Controls.Add(this.lbPagos);
            // 
            // SplitContainer3.Panel2
            // 
            this.SplitContainer3.Panel2.BackColor = System.Drawing.Color.White;
            this.SplitContainer3.Panel2.Controls.Add(this.lbIntervalo);
            this.SplitContainer3.Panel2.Controls.Add(this.panel17);
            this.SplitContainer3.Panel2.Controls.Add(this.panel16);
            this.SplitContainer3.Panel2.Controls.Add(this.Label9);
            this.SplitContainer3.Panel2.Controls.Add(this.txtCFDIRelacionado);
            this.SplitContainer3.Panel2.Controls.Add(this.txtInfoPago);
            this.SplitContainer3.Panel2.Controls.Add(this.txtMontoPagar);
            this.SplitContainer3.Panel2.Controls.Add(this.lbMontoPagar);
            this.SplitContainer3.Panel2.Controls.Add(this.lbMontoTotalPagado);
            this.SplitContainer3.Panel2.Controls.Add(this.lbMontoTotalOrigen);
            this.SplitContainer3.Panel2.Controls.Add(this.txtMontoTotalOrigen);
            this.SplitContainer3.Panel2.Controls.Add(this.txtMontoTotalPagado);
            this.SplitContainer3.Panel2.Font = new System.Drawing.Font("Arial Narrow", 11.25F);
            this.SplitContainer3.Size = new System.Drawing.Size(429, 329);
            this.SplitContainer3.SplitterDistance = 144;
            this.SplitContainer3.TabIndex = 69;
            // 
            // panel15
            // 
            this.panel15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel15.Location = new System.Drawing.Point(2, 1);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(442, 5);
            this.panel15.TabIndex = 101;
            // 
            // LwCFDIRelacionados
            // 
            this.LwCFDIRelacionados.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwCFDIRelacionados.BackColor = System.Drawing.Color.White;
            this.LwCFDIRelacionados.BackgroundImageTiled = true;
            this.LwCFDIRelacionados.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.ColNCFDIRelacionado,
            this.colFechaEmisión,
            this.ColSerieCFDIRelacionado,
            this.ColFolioCFDIRelacionado,
            this.ColTipoRelación4CFDIRelacionado,
            this.ColMonto5CFDIrelacionado,
            this.ColTipoComprobante6CFDIRelacionado,
            this.ColStatus7FDIRelacionado,
            this.ColUUIDCFDIRelacionado2CFDIRelacionado,
            this.ColUUID3CFDIRelacionado});
            this.LwCFDIRelacionados.ContextMenuStrip = this.ctRelacionados;
            this.LwCFDIRelacionados.Font = new System.Drawing.Font("Calibri", 10F);
            this.LwCFDIRelacionados.FullRowSelect = true;
            this.LwCFDIRelacionados.GridLines = true;
            this.LwCFDIRelacionados.HideSelection = false;
            this.LwCFDIRelacionados.Location = new System.Drawing.Point(14, 34);
            this.LwCFDIRelacionados.MultiSelect = false;
            this.LwCFDIRelacionados.Name = "LwCFDIRelacionados";
            this.LwCFDIRelacionados.ShowItemToolTips = true;
            this.LwCFDIRelacionados.Size = new System.Drawing.Size(400, 98);
            this.LwCFDIRelacionados.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.LwCFDIRelacionados.TabIndex = 29;
            this.LwCFDIRelacionados.UseCompatibleStateImageBehavior = false;
            this.LwCFDIRelacionados.View = System.Windows.Forms.View.Details;
            this.LwCFDIRelacionados.VirtualListSize = 1;
            // 
            // columnHeader2
            // 
            this.columnHeader2.DisplayIndex = 10;
            this.columnHeader2.Width = 0;
            // 
            // ColNCFDIRelacionado
            // 
            this.ColNCFDIRelacionado.DisplayIndex = 0;
            this.ColNCFDIRelacionado.Text = "N°";
            this.ColNCFDIRelacionado.Width = 40;
            // 
            // colFechaEmisión
            // 
            this.colFechaEmisión.DisplayIndex = 1;
            this.colFechaEmisión.Text = "Fecha Emisión";
            this.colFechaEmisión.Width = 150;
            // 
            // ColSerieCFDIRelacionado
            // 
            this.ColSerieCFDIRelacionado.DisplayIndex = 2;
            this.ColSerieCFDIRelacionado.Text = "Serie";
            // 
            // ColFolioCFDIRelacionado
            // 
            this.ColFolioCFDIRelacionado.DisplayIndex = 3;
            this.ColFolioCFDIRelacionado.Text = "Folio";
            // 
            // ColTipoRelación4CFDIRelacionado
            // 
            this.ColTipoRelación4CFDIRelacionado.DisplayIndex = 4;
            this.ColTipoRelación4CFDIRelacionado.Text = "Tipo Relación";
            this.ColTipoRelación4CFDIRelacionado.Width = 100;
            // 
            // ColMonto5CFDIrelacionado
            // 
            this.ColMonto5CFDIrelacionado.DisplayIndex = 5;
            this.ColMonto5CFDIrelacionado.Text = "Monto";
            this.ColMonto5CFDIrelacionado.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColMonto5CFDIrelacionado.Width = 100;
            // 
            // ColTipoComprobante6CFDIRelacionado
            // 
            this.ColTipoComprobante6CFDIRelacionado.DisplayIndex = 6;
            this.ColTipoComprobante6CFDIRelacionado.Text = "Tipo Comprobante";
            this.ColTipoComprobante6CFDIRelacionado.Width = 150;
            // 
            // ColStatus7FDIRelacionado
            // 
            this.ColStatus7FDIRelacionado.DisplayIndex = 7;
            this.ColStatus7FDIRelacionado.Text = "Estatus";
            this.ColStatus7FDIRelacionado.Width = 150;
            // 
            // ColUUIDCFDIRelacionado2CFDIRelacionado
            // 
            this.ColUUIDCFDIRelacionado2CFDIRelacionado.DisplayIndex = 8;
            this.ColUUIDCFDIRelacionado2CFDIRelacionado.Text = "UUID  CFDIRelacionado";
            this.ColUUIDCFDIRelacionado2CFDIRelacionado.Width = 200;
            // 
            // ColUUID3CFDIRelacionado
            // 
            this.ColUUID3CFDIRelacionado.DisplayIndex = 9;
            this.ColUUID3CFDIRelacionado.Text = "UUID ";
            this.ColUUID3CFDIRelacionado.Width = 200;
            // 
            // ctRelacionados
            // 
            this.ctRelacionados.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copiarToolStripMenuItem2,
            this.descargarXMLToolStripMenuItem1,
            this.pDFToolStripMenuItem2});
            this.ctRelacionados.Name = "ctRelacionados";
            this.ctRelacionados.Size = new System.Drawing.Size(154, 70);
            // 
            // copiarToolStripMenuItem2
            // 
            this.copiarToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDCFDIRelacionadoToolStripMenuItem,
            this.serieToolStripMenuItem1,
            this.folioToolStripMenuItem1});
            this.copiarToolStripMenuItem2.Image = global::TalleVex.Properties.Resources.copiar2;
            this.copiarToolStripMenuItem2.Name = "copiarToolStripMenuItem2";
            this.copiarToolStripMenuItem2.Size = new System.Drawing.Size(153, 22);
            this.copiarToolStripMenuItem2.Text = "Copiar";
            // 
            // uUIDCFDIRelacionadoToolStripMenuItem
            // 
            this.uUIDCFDIRelacionadoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDCFDIRelacionadoToolStripMenuItem1,
            this.uUIDComprobanteOrigenToolStripMenuItem1});
            this.uUIDCFDIRelacionadoToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDCFDIRelacionadoToolStripMenuItem.Name = "uUIDCFDIRelacionadoToolStripMenuItem";
            this.uUIDCFDIRelacionadoToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.uUIDCFDIRelacionadoToolStripMenuItem.Text = "UUID";
            this.uUIDCFDIRelacionadoToolStripMenuItem.Click += new System.EventHandler(this.uUIDCFDIRelacionadoToolStripMenuItem_Click);
            // 
            // uUIDCFDIRelacionadoToolStripMenuItem1
            // 
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Name = "uUIDCFDIRelacionadoToolStripMenuItem1";
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Size = new System.Drawing.Size(223, 22);
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Text = "UUID (CFDIRelacionado)";
            this.uUIDCFDIRelacionadoToolStripMenuItem1.Click += new System.EventHandler(this.uUIDCFDIRelacionadoToolStripMenuItem1_Click);
            // 
            // uUIDComprobanteOrigenToolStripMenuItem1
            // 
            this.uUIDComprobanteOrigenToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDComprobanteOrigenToolStripMenuItem1.Name = "uUIDComprobanteOrigenToolStripMenuItem1";
            this.uUIDComprobanteOrigenToolStripMenuItem1.Size = new System.Drawing.Size(223, 22);
            this.uUIDComprobanteOrigenToolStripMenuItem1.Text = "UUID (Comprobante origen)";
            this.uUIDComprobanteOrigenToolStripMenuItem1.Click += new System.EventHandler(this.uUIDComprobanteOrigenToolStripMenuItem1_Click);
            // 
            // serieToolStripMenuItem1
            // 
            this.serieToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serieCFDIRelacionadaToolStripMenuItem,
            this.serieComprobanteOrigenToolStripMenuItem1});
            this.serieToolStripMenuItem1.Name = "serieToolStripMenuItem1";
            this.serieToolStripMenuItem1.Size = new System.Drawing.Size(101, 22);
            this.serieToolStripMenuItem1.Text = "Serie";
            // 
            // serieCFDIRelacionadaToolStripMenuItem
            // 
            this.serieCFDIRelacionadaToolStripMenuItem.Name = "serieCFDIRelacionadaToolStripMenuItem";
            this.serieCFDIRelacionadaToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.serieCFDIRelacionadaToolStripMenuItem.Text = "Serie(CFDIRelacionado)";
            this.serieCFDIRelacionadaToolStripMenuItem.Click += new System.EventHandler(this.serieCFDIRelacionadaToolStripMenuItem_Click);
            // 
            // serieComprobanteOrigenToolStripMenuItem1
            // 
            this.serieComprobanteOrigenToolStripMenuItem1.Name = "serieComprobanteOrigenToolStripMenuItem1";
            this.serieComprobanteOrigenToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.serieComprobanteOrigenToolStripMenuItem1.Text = "Serie(Comprobante Origen)";
            this.serieComprobanteOrigenToolStripMenuItem1.Click += new System.EventHandler(this.serieComprobanteOrigenToolStripMenuItem1_Click);
            // 
            // folioToolStripMenuItem1
            // 
            this.folioToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.folioCFDIRelacionadoToolStripMenuItem,
            this.folioComprobanteOrigenToolStripMenuItem});
            this.folioToolStripMenuItem1.Name = "folioToolStripMenuItem1";
            this.folioToolStripMenuItem1.Size = new System.Drawing.Size(101, 22);
            this.folioToolStripMenuItem1.Text = "Folio";
            this.folioToolStripMenuItem1.Click += new System.EventHandler(this.folioToolStripMenuItem1_Click);
            // 
            // folioCFDIRelacionadoToolStripMenuItem
            // 
            this.folioCFDIRelacionadoToolStripMenuItem.Name = "folioCFDIRelacionadoToolStripMenuItem";
            this.folioCFDIRelacionadoToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.folioCFDIRelacionadoToolStripMenuItem.Text = "Folio(CFDIRelacionado)";
            this.folioCFDIRelacionadoToolStripMenuItem.Click += new System.EventHandler(this.folioCFDIRelacionadoToolStripMenuItem_Click);
            // 
            // folioComprobanteOrigenToolStripMenuItem
            // 
            this.folioComprobanteOrigenToolStripMenuItem.Name = "folioComprobanteOrigenToolStripMenuItem";
            this.folioComprobanteOrigenToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.folioComprobanteOrigenToolStripMenuItem.Text = "Folio(Comprobante Origen)";
            this.folioComprobanteOrigenToolStripMenuItem.Click += new System.EventHandler(this.folioComprobanteOrigenToolStripMenuItem_Click);
            // 
            // descargarXMLToolStripMenuItem1
            // 
            this.descargarXMLToolStripMenuItem1.Image = global::TalleVex.Properties.Resources.xml;
            this.descargarXMLToolStripMenuItem1.Name = "descargarXMLToolStripMenuItem1";
            this.descargarXMLToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.descargarXMLToolStripMenuItem1.Text = "Descargar XML";
            this.descargarXMLToolStripMenuItem1.Click += new System.EventHandler(this.descargarXMLToolStripMenuItem1_Click);
            // 
            // pDFToolStripMenuItem2
            // 
            this.pDFToolStripMenuItem2.Image = global::TalleVex.Properties.Resources.icons8_pdf_16;
            this.pDFToolStripMenuItem2.Name = "pDFToolStripMenuItem2";
            this.pDFToolStripMenuItem2.Size = new System.Drawing.Size(153, 22);
            this.pDFToolStripMenuItem2.Text = "PDF";
            this.pDFToolStripMenuItem2.Click += new System.EventHandler(this.pDFToolStripMenuItem2_Click);
            // 
            // lbPagos
            // 
            this.lbPagos.AutoSize = true;
            this.lbPagos.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.lbPagos.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lbPagos.LinkColor = System.Drawing.Color.Black;
            this.lbPagos.Location = new System.Drawing.Point(11, 11);
            this.lbPagos.Name = "lbPagos";
            this.lbPagos.Size = new System.Drawing.Size(268, 18);
            this.lbPagos.TabIndex = 68;
            this.lbPagos.TabStop = true;
            this.lbPagos.Text = "Comprobantes Egreso / CFDI Relacionados";
            // 
            // lbIntervalo
            // 
            this.lbIntervalo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbIntervalo.AutoSize = true;
            this.lbIntervalo.BackColor = System.Drawing.Color.White;
            this.lbIntervalo.Font = new System.Drawing.Font("Calibri", 9F);
            this.lbIntervalo.ForeColor = System.Drawing.Color.Red;
            this.lbIntervalo.Location = new System.Drawing.Point(207, 133);
            this.lbIntervalo.Name = "lbIntervalo";
            this.lbIntervalo.Size = new System.Drawing.Size(123, 14);
            this.lbIntervalo.TabIndex = 103;
            this.lbIntervalo.Text = "Se aplicó el intervalo";
            this.lbIntervalo.Visible = false;
            // 
            // panel17
            // 
            this.panel17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel17.Location = new System.Drawing.Point(2, 175);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(442, 5);
            this.panel17.TabIndex = 102;
            // 
            // panel16
            // 
            this.panel16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel16.Location = new System.Drawing.Point(0, 1);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(442, 5);
            this.panel16.TabIndex = 101;
            // 
            // Label9
            // 
            this.Label9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Label9.AutoSize = true;
            this.Label9.BackColor = System.Drawing.Color.White;
            this.Label9.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.Label9.ForeColor = System.Drawing.Color.Black;
            this.Label9.Location = new System.Drawing.Point(13, 82);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(195, 18);
            this.Label9.TabIndex = 72;
            this.Label9.Text = "Monto total CFDI Relacionado:";
            // 
            // txtCFDIRelacionado
            // 
            this.txtCFDIRelacionado.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCFDIRelacionado.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtCFDIRelacionado.Location = new System.Drawing.Point(208, 82);
            this.txtCFDIRelacionado.Name = "txtCFDIRelacionado";
            this.txtCFDIRelacionado.Size = new System.Drawing.Size(205, 22);
            this.txtCFDIRelacionado.TabIndex = 71;
            // 
            // txtInfoPago
            // 
            this.txtInfoPago.BackColor = System.Drawing.Color.White;
            this.txtInfoPago.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F);
            this.txtInfoPago.ForeColor = System.Drawing.Color.Black;
            this.txtInfoPago.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.txtInfoPago.Location = new System.Drawing.Point(18, 5);
            this.txtInfoPago.Name = "txtInfoPago";
            this.txtInfoPago.Size = new System.Drawing.Size(364, 24);
            this.txtInfoPago.TabIndex = 70;
            this.txtInfoPago.Click += new System.EventHandler(this.txtInfoPago_Click);
            // 
            // txtMontoPagar
            // 
            this.txtMontoPagar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMontoPagar.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtMontoPagar.Location = new System.Drawing.Point(208, 108);
            this.txtMontoPagar.Name = "txtMontoPagar";
            this.txtMontoPagar.Size = new System.Drawing.Size(205, 22);
            this.txtMontoPagar.TabIndex = 32;
            // 
            // lbMontoPagar
            // 
            this.lbMontoPagar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMontoPagar.AutoSize = true;
            this.lbMontoPagar.BackColor = System.Drawing.Color.White;
            this.lbMontoPagar.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.lbMontoPagar.ForeColor = System.Drawing.Color.Black;
            this.lbMontoPagar.Location = new System.Drawing.Point(14, 108);
            this.lbMontoPagar.Name = "lbMontoPagar";
            this.lbMontoPagar.Size = new System.Drawing.Size(113, 18);
            this.lbMontoPagar.TabIndex = 35;
            this.lbMontoPagar.Text = "Monto estimado:";
            // 
            // lbMontoTotalPagado
            // 
            this.lbMontoTotalPagado.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMontoTotalPagado.AutoSize = true;
            this.lbMontoTotalPagado.BackColor = System.Drawing.Color.White;
            this.lbMontoTotalPagado.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.lbMontoTotalPagado.ForeColor = System.Drawing.Color.Black;
            this.lbMontoTotalPagado.Location = new System.Drawing.Point(13, 55);
            this.lbMontoTotalPagado.Name = "lbMontoTotalPagado";
            this.lbMontoTotalPagado.Size = new System.Drawing.Size(124, 18);
            this.lbMontoTotalPagado.TabIndex = 34;
            this.lbMontoTotalPagado.Text = "Monto total Pagos:";
            // 
            // lbMontoTotalOrigen
            // 
            this.lbMontoTotalOrigen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMontoTotalOrigen.AutoSize = true;
            this.lbMontoTotalOrigen.BackColor = System.Drawing.Color.White;
            this.lbMontoTotalOrigen.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.lbMontoTotalOrigen.ForeColor = System.Drawing.Color.Black;
            this.lbMontoTotalOrigen.Location = new System.Drawing.Point(13, 29);
            this.lbMontoTotalOrigen.Name = "lbMontoTotalOrigen";
            this.lbMontoTotalOrigen.Size = new System.Drawing.Size(134, 18);
            this.lbMontoTotalOrigen.TabIndex = 33;
            this.lbMontoTotalOrigen.Text = "Monto total Ingreso:";
            // 
            // txtMontoTotalOrigen
            // 
            this.txtMontoTotalOrigen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMontoTotalOrigen.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtMontoTotalOrigen.Location = new System.Drawing.Point(208, 30);
            this.txtMontoTotalOrigen.Name = "txtMontoTotalOrigen";
            this.txtMontoTotalOrigen.Size = new System.Drawing.Size(205, 22);
            this.txtMontoTotalOrigen.TabIndex = 30;
            this.txtMontoTotalOrigen.TextChanged += new System.EventHandler(this.txtMontoTotalOrigen_TextChanged);
            // 
            // txtMontoTotalPagado
            // 
            this.txtMontoTotalPagado.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMontoTotalPagado.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtMontoTotalPagado.Location = new System.Drawing.Point(208, 56);
            this.txtMontoTotalPagado.Name = "txtMontoTotalPagado";
            this.txtMontoTotalPagado.Size = new System.Drawing.Size(205, 22);
            this.txtMontoTotalPagado.TabIndex = 31;
            // 
            // Panel3
            // 
            this.Panel3.Controls.Add(this.Panel6);
            this.Panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel3.Location = new System.Drawing.Point(0, 596);
            this.Panel3.Name = "Panel3";
            this.Panel3.Size = new System.Drawing.Size(1009, 53);
            this.Panel3.TabIndex = 1;
            // 
            // Panel6
            // 
            this.Panel6.Controls.Add(this.Panel9);
            this.Panel6.Controls.Add(this.NumericUpDown2SAT);
            this.Panel6.Controls.Add(this.ButtonAdelanteTope_SAT);
            this.Panel6.Controls.Add(this.ButtonIrApagina_SAT);
            this.Panel6.Controls.Add(this.ButtonAdelante_SAT);
            this.Panel6.Controls.Add(this.ButtonAtrasTope_SAT);
            this.Panel6.Controls.Add(this.ButtonAtras_SAT);
            this.Panel6.Controls.Add(this.LabelPaginas_SAT);
            this.Panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel6.Location = new System.Drawing.Point(0, 0);
            this.Panel6.Name = "Panel6";
            this.Panel6.Size = new System.Drawing.Size(1009, 53);
            this.Panel6.TabIndex = 0;
            // 
            // Panel9
            // 
            this.Panel9.Controls.Add(this.panel71);
            this.Panel9.Dock = System.Windows.Forms.DockStyle.Right;
            this.Panel9.Location = new System.Drawing.Point(594, 0);
            this.Panel9.Name = "Panel9";
            this.Panel9.Size = new System.Drawing.Size(415, 53);
            this.Panel9.TabIndex = 0;
            // 
            // panel71
            // 
            this.panel71.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel71.Controls.Add(this.bunifuImageButton9);
            this.panel71.Location = new System.Drawing.Point(262, 5);
            this.panel71.Name = "panel71";
            this.panel71.Size = new System.Drawing.Size(151, 42);
            this.panel71.TabIndex = 55;
            // 
            // bunifuImageButton9
            // 
            this.bunifuImageButton9.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton9.Image = global::TalleVex.Properties.Resources.TalleVex;
            this.bunifuImageButton9.ImageActive = null;
            this.bunifuImageButton9.Location = new System.Drawing.Point(14, 7);
            this.bunifuImageButton9.Name = "bunifuImageButton9";
            this.bunifuImageButton9.Size = new System.Drawing.Size(122, 28);
            this.bunifuImageButton9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton9.TabIndex = 29;
            this.bunifuImageButton9.TabStop = false;
            this.bunifuImageButton9.Zoom = 10;
            // 
            // NumericUpDown2SAT
            // 
            this.NumericUpDown2SAT.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.NumericUpDown2SAT.Font = new System.Drawing.Font("Calibri", 11F);
            this.NumericUpDown2SAT.Location = new System.Drawing.Point(511, 5);
            this.NumericUpDown2SAT.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.NumericUpDown2SAT.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericUpDown2SAT.Name = "NumericUpDown2SAT";
            this.NumericUpDown2SAT.Size = new System.Drawing.Size(77, 25);
            this.NumericUpDown2SAT.TabIndex = 61;
            this.NumericUpDown2SAT.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ButtonAdelanteTope_SAT
            // 
            this.ButtonAdelanteTope_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAdelanteTope_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAdelanteTope_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAdelanteTope_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAdelanteTope_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAdelanteTope_SAT.Image = global::TalleVex.Properties.Resources.Skip_forward_icon;
            this.ButtonAdelanteTope_SAT.Location = new System.Drawing.Point(347, 5);
            this.ButtonAdelanteTope_SAT.Name = "ButtonAdelanteTope_SAT";
            this.ButtonAdelanteTope_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAdelanteTope_SAT.TabIndex = 59;
            this.ButtonAdelanteTope_SAT.UseVisualStyleBackColor = true;
            this.ButtonAdelanteTope_SAT.Click += new System.EventHandler(this.ButtonAdelanteTope_SAT_Click);
            // 
            // ButtonIrApagina_SAT
            // 
            this.ButtonIrApagina_SAT.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ButtonIrApagina_SAT.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonIrApagina_SAT.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonIrApagina_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonIrApagina_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonIrApagina_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonIrApagina_SAT.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonIrApagina_SAT.Location = new System.Drawing.Point(409, 4);
            this.ButtonIrApagina_SAT.Name = "ButtonIrApagina_SAT";
            this.ButtonIrApagina_SAT.Size = new System.Drawing.Size(96, 26);
            this.ButtonIrApagina_SAT.TabIndex = 60;
            this.ButtonIrApagina_SAT.Text = "Ir a &página";
            this.ButtonIrApagina_SAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonIrApagina_SAT.UseVisualStyleBackColor = false;
            this.ButtonIrApagina_SAT.Click += new System.EventHandler(this.ButtonIrApagina_SAT_Click);
            // 
            // ButtonAdelante_SAT
            // 
            this.ButtonAdelante_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAdelante_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAdelante_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAdelante_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAdelante_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAdelante_SAT.Image = global::TalleVex.Properties.Resources.Play_icon;
            this.ButtonAdelante_SAT.Location = new System.Drawing.Point(306, 5);
            this.ButtonAdelante_SAT.Name = "ButtonAdelante_SAT";
            this.ButtonAdelante_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAdelante_SAT.TabIndex = 58;
            this.ButtonAdelante_SAT.UseVisualStyleBackColor = true;
            this.ButtonAdelante_SAT.Click += new System.EventHandler(this.ButtonAdelante_SAT_Click);
            // 
            // ButtonAtrasTope_SAT
            // 
            this.ButtonAtrasTope_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAtrasTope_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAtrasTope_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAtrasTope_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAtrasTope_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAtrasTope_SAT.Image = global::TalleVex.Properties.Resources.Skip_backward_icon;
            this.ButtonAtrasTope_SAT.Location = new System.Drawing.Point(86, 5);
            this.ButtonAtrasTope_SAT.Name = "ButtonAtrasTope_SAT";
            this.ButtonAtrasTope_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAtrasTope_SAT.TabIndex = 56;
            this.ButtonAtrasTope_SAT.UseVisualStyleBackColor = true;
            this.ButtonAtrasTope_SAT.Click += new System.EventHandler(this.ButtonAtrasTope_SAT_Click);
            // 
            // ButtonAtras_SAT
            // 
            this.ButtonAtras_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAtras_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAtras_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAtras_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAtras_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAtras_SAT.Image = global::TalleVex.Properties.Resources.Play_icon_Back;
            this.ButtonAtras_SAT.Location = new System.Drawing.Point(127, 5);
            this.ButtonAtras_SAT.Name = "ButtonAtras_SAT";
            this.ButtonAtras_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAtras_SAT.TabIndex = 57;
            this.ButtonAtras_SAT.UseVisualStyleBackColor = true;
            this.ButtonAtras_SAT.Click += new System.EventHandler(this.ButtonAtras_SAT_Click);
            // 
            // LabelPaginas_SAT
            // 
            this.LabelPaginas_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.LabelPaginas_SAT.ForeColor = System.Drawing.Color.Black;
            this.LabelPaginas_SAT.Location = new System.Drawing.Point(168, 14);
            this.LabelPaginas_SAT.Name = "LabelPaginas_SAT";
            this.LabelPaginas_SAT.Size = new System.Drawing.Size(132, 13);
            this.LabelPaginas_SAT.TabIndex = 62;
            this.LabelPaginas_SAT.Text = "0";
            this.LabelPaginas_SAT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Panel2
            // 
            this.Panel2.Controls.Add(this.panel38);
            this.Panel2.Controls.Add(this.panel12);
            this.Panel2.Controls.Add(this.gbPagos);
            this.Panel2.Controls.Add(this.button18);
            this.Panel2.Controls.Add(this.pbTodos);
            this.Panel2.Controls.Add(this.button10);
            this.Panel2.Controls.Add(this.panelBusquedaSAT);
            this.Panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel2.Location = new System.Drawing.Point(0, 0);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new System.Drawing.Size(1009, 63);
            this.Panel2.TabIndex = 0;
            // 
            // panel38
            // 
            this.panel38.Controls.Add(this.panelMesTodos);
            this.panel38.Controls.Add(this.panelTipoTodos);
            this.panel38.Controls.Add(this.panelEmpresaTodos);
            this.panel38.Location = new System.Drawing.Point(248, 9);
            this.panel38.Name = "panel38";
            this.panel38.Size = new System.Drawing.Size(458, 31);
            this.panel38.TabIndex = 101;
            // 
            // panelMesTodos
            // 
            this.panelMesTodos.Controls.Add(this.cbMesTodos);
            this.panelMesTodos.Controls.Add(this.label10);
            this.panelMesTodos.Location = new System.Drawing.Point(300, 1);
            this.panelMesTodos.Name = "panelMesTodos";
            this.panelMesTodos.Size = new System.Drawing.Size(155, 31);
            this.panelMesTodos.TabIndex = 76;
            // 
            // cbMesTodos
            // 
            this.cbMesTodos.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbMesTodos.BackColor = System.Drawing.SystemColors.Control;
            this.cbMesTodos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMesTodos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbMesTodos.Font = new System.Drawing.Font("Calibri", 9.5F);
            this.cbMesTodos.FormattingEnabled = true;
            this.cbMesTodos.Items.AddRange(new object[] {
            "Todos"});
            this.cbMesTodos.Location = new System.Drawing.Point(35, 6);
            this.cbMesTodos.Name = "cbMesTodos";
            this.cbMesTodos.Size = new System.Drawing.Size(115, 23);
            this.cbMesTodos.TabIndex = 64;
            this.cbMesTodos.SelectedIndexChanged += new System.EventHandler(this.cbMesTodos_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(4, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 15);
            this.label10.TabIndex = 62;
            this.label10.Text = "Mes:";
            // 
            // panelTipoTodos
            // 
            this.panelTipoTodos.Controls.Add(this.cbTipoTodos);
            this.panelTipoTodos.Controls.Add(this.label11);
            this.panelTipoTodos.Location = new System.Drawing.Point(176, 1);
            this.panelTipoTodos.Name = "panelTipoTodos";
            this.panelTipoTodos.Size = new System.Drawing.Size(142, 31);
            this.panelTipoTodos.TabIndex = 75;
            // 
            // cbTipoTodos
            // 
            this.cbTipoTodos.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbTipoTodos.BackColor = System.Drawing.SystemColors.Control;
            this.cbTipoTodos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTipoTodos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbTipoTodos.Font = new System.Drawing.Font("Calibri", 9.5F);
            this.cbTipoTodos.FormattingEnabled = true;
            this.cbTipoTodos.Items.AddRange(new object[] {
            "Todos",
            "Recibidas",
            "Emitidas"});
            this.cbTipoTodos.Location = new System.Drawing.Point(38, 6);
            this.cbTipoTodos.Name = "cbTipoTodos";
            this.cbTipoTodos.Size = new System.Drawing.Size(83, 23);
            this.cbTipoTodos.TabIndex = 59;
            this.cbTipoTodos.SelectedIndexChanged += new System.EventHandler(this.cbTipoTodos_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(4, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 15);
            this.label11.TabIndex = 58;
            this.label11.Text = "Tipo:";
            // 
            // panelEmpresaTodos
            // 
            this.panelEmpresaTodos.Controls.Add(this.cbEmpresaTodos);
            this.panelEmpresaTodos.Controls.Add(this.label12);
            this.panelEmpresaTodos.Location = new System.Drawing.Point(4, 1);
            this.panelEmpresaTodos.Name = "panelEmpresaTodos";
            this.panelEmpresaTodos.Size = new System.Drawing.Size(174, 31);
            this.panelEmpresaTodos.TabIndex = 87;
            // 
            // cbEmpresaTodos
            // 
            this.cbEmpresaTodos.BackColor = System.Drawing.SystemColors.Control;
            this.cbEmpresaTodos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEmpresaTodos.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbEmpresaTodos.Font = new System.Drawing.Font("Calibri", 9.5F);
            this.cbEmpresaTodos.FormattingEnabled = true;
            this.cbEmpresaTodos.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbEmpresaTodos.Location = new System.Drawing.Point(60, 6);
            this.cbEmpresaTodos.Name = "cbEmpresaTodos";
            this.cbEmpresaTodos.Size = new System.Drawing.Size(110, 23);
            this.cbEmpresaTodos.TabIndex = 0;
            this.cbEmpresaTodos.SelectedIndexChanged += new System.EventHandler(this.cbEmpresaTodos_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(0, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(71, 22);
            this.label12.TabIndex = 1;
            this.label12.Text = "Empresa:";
            // 
            // panel12
            // 
            this.panel12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel12.Controls.Add(this.bunifuImageButton5);
            this.panel12.Controls.Add(this.bunifuImageButton3);
            this.panel12.Controls.Add(this.bunifuImageButton2);
            this.panel12.Controls.Add(this.bunifuImageButton1);
            this.panel12.Location = new System.Drawing.Point(712, 9);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(127, 36);
            this.panel12.TabIndex = 100;
            // 
            // bunifuImageButton5
            // 
            this.bunifuImageButton5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton5.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton5.Image = global::TalleVex.Properties.Resources.administrative_tools_512;
            this.bunifuImageButton5.ImageActive = null;
            this.bunifuImageButton5.Location = new System.Drawing.Point(10, 6);
            this.bunifuImageButton5.Name = "bunifuImageButton5";
            this.bunifuImageButton5.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton5.TabIndex = 91;
            this.bunifuImageButton5.TabStop = false;
            this.bunifuImageButton5.Zoom = 10;
            this.bunifuImageButton5.Click += new System.EventHandler(this.bunifuImageButton5_Click);
            this.bunifuImageButton5.MouseHover += new System.EventHandler(this.bunifuImageButton5_MouseHover_1);
            // 
            // bunifuImageButton3
            // 
            this.bunifuImageButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton3.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton3.Image = global::TalleVex.Properties.Resources.iconfinder_ic_invert_colors_on_48px_352462__1_;
            this.bunifuImageButton3.ImageActive = null;
            this.bunifuImageButton3.Location = new System.Drawing.Point(39, 6);
            this.bunifuImageButton3.Name = "bunifuImageButton3";
            this.bunifuImageButton3.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton3.TabIndex = 90;
            this.bunifuImageButton3.TabStop = false;
            this.bunifuImageButton3.Zoom = 10;
            this.bunifuImageButton3.Click += new System.EventHandler(this.bunifuImageButton3_Click);
            this.bunifuImageButton3.MouseHover += new System.EventHandler(this.bunifuImageButton3_MouseHover);
            // 
            // bunifuImageButton2
            // 
            this.bunifuImageButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton2.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton2.Image = global::TalleVex.Properties.Resources.process_512;
            this.bunifuImageButton2.ImageActive = null;
            this.bunifuImageButton2.Location = new System.Drawing.Point(96, 7);
            this.bunifuImageButton2.Name = "bunifuImageButton2";
            this.bunifuImageButton2.Size = new System.Drawing.Size(29, 21);
            this.bunifuImageButton2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton2.TabIndex = 88;
            this.bunifuImageButton2.TabStop = false;
            this.bunifuImageButton2.Zoom = 10;
            this.bunifuImageButton2.Click += new System.EventHandler(this.bunifuImageButton2_Click);
            this.bunifuImageButton2.MouseHover += new System.EventHandler(this.bunifuImageButton2_MouseHover);
            // 
            // bunifuImageButton1
            // 
            this.bunifuImageButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton1.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton1.Image = global::TalleVex.Properties.Resources.icons8_broom_26;
            this.bunifuImageButton1.ImageActive = null;
            this.bunifuImageButton1.Location = new System.Drawing.Point(68, 6);
            this.bunifuImageButton1.Name = "bunifuImageButton1";
            this.bunifuImageButton1.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton1.TabIndex = 89;
            this.bunifuImageButton1.TabStop = false;
            this.bunifuImageButton1.Zoom = 10;
            this.bunifuImageButton1.Click += new System.EventHandler(this.bunifuImageButton1_Click);
            this.bunifuImageButton1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.bunifuImageButton1_MouseClick);
            this.bunifuImageButton1.MouseHover += new System.EventHandler(this.bunifuImageButton1_MouseHover);
            // 
            // gbPagos
            // 
            this.gbPagos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPagos.Controls.Add(this.label13);
            this.gbPagos.Controls.Add(this.checkBox1);
            this.gbPagos.Controls.Add(this.txtFolio);
            this.gbPagos.Controls.Add(this.Label1);
            this.gbPagos.Controls.Add(this.cbEstadoPago);
            this.gbPagos.Controls.Add(this.Label2);
            this.gbPagos.Controls.Add(this.btnBuscar);
            this.gbPagos.Controls.Add(this.Label3);
            this.gbPagos.Controls.Add(this.dtFechaFinal);
            this.gbPagos.Controls.Add(this.Label4);
            this.gbPagos.Controls.Add(this.dtFechaInicial);
            this.gbPagos.Controls.Add(this.Label5);
            this.gbPagos.Controls.Add(this.CheckBoxFechaEmision_SAT);
            this.gbPagos.Controls.Add(this.txtUUID);
            this.gbPagos.Controls.Add(this.Label6);
            this.gbPagos.Controls.Add(this.txtRFCEmisor);
            this.gbPagos.Controls.Add(this.txtReceptor);
            this.gbPagos.Controls.Add(this.Label7);
            this.gbPagos.Controls.Add(this.Label8);
            this.gbPagos.Controls.Add(this.Panel10);
            this.gbPagos.ForeColor = System.Drawing.Color.Black;
            this.gbPagos.Location = new System.Drawing.Point(12, -36);
            this.gbPagos.Name = "gbPagos";
            this.gbPagos.Size = new System.Drawing.Size(967, 123);
            this.gbPagos.TabIndex = 47;
            this.gbPagos.TabStop = false;
            this.gbPagos.Visible = false;
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Calibri", 9F);
            this.label13.Location = new System.Drawing.Point(221, 82);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(89, 14);
            this.label13.TabIndex = 32;
            this.label13.Text = "Fecha de pago:";
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(310, 82);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(15, 14);
            this.checkBox1.TabIndex = 31;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // txtFolio
            // 
            this.txtFolio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtFolio.Location = new System.Drawing.Point(739, 45);
            this.txtFolio.Name = "txtFolio";
            this.txtFolio.Size = new System.Drawing.Size(142, 20);
            this.txtFolio.TabIndex = 28;
            // 
            // Label1
            // 
            this.Label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label1.AutoSize = true;
            this.Label1.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label1.Location = new System.Drawing.Point(700, 48);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(38, 14);
            this.Label1.TabIndex = 29;
            this.Label1.Text = "Folio:";
            // 
            // cbEstadoPago
            // 
            this.cbEstadoPago.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbEstadoPago.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEstadoPago.Font = new System.Drawing.Font("Calibri", 9F);
            this.cbEstadoPago.FormattingEnabled = true;
            this.cbEstadoPago.Items.AddRange(new object[] {
            "Todos",
            "PAGADO",
            "PARCIALMENTE PAGADO",
            "SIN PAGOS",
            "PAGO EN EXCEDENTE"});
            this.cbEstadoPago.Location = new System.Drawing.Point(460, 48);
            this.cbEstadoPago.Name = "cbEstadoPago";
            this.cbEstadoPago.Size = new System.Drawing.Size(122, 22);
            this.cbEstadoPago.TabIndex = 25;
            // 
            // Label2
            // 
            this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label2.Location = new System.Drawing.Point(362, 51);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(98, 14);
            this.Label2.TabIndex = 24;
            this.Label2.Text = "Estado del pago:";
            // 
            // btnBuscar
            // 
            this.btnBuscar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBuscar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(135)))), ((int)(((byte)(210)))));
            this.btnBuscar.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnBuscar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuscar.Font = new System.Drawing.Font("Calibri", 9F);
            this.btnBuscar.ForeColor = System.Drawing.Color.White;
            this.btnBuscar.Image = global::TalleVex.Properties.Resources.Find1;
            this.btnBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBuscar.Location = new System.Drawing.Point(782, 83);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(99, 24);
            this.btnBuscar.TabIndex = 8;
            this.btnBuscar.Text = "    &Buscar";
            this.btnBuscar.UseVisualStyleBackColor = false;
            this.btnBuscar.Click += new System.EventHandler(this.btnBuscar_Click);
            // 
            // Label3
            // 
            this.Label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label3.AutoSize = true;
            this.Label3.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label3.Location = new System.Drawing.Point(555, 88);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(42, 14);
            this.Label3.TabIndex = 15;
            this.Label3.Text = "Hasta:";
            // 
            // dtFechaFinal
            // 
            this.dtFechaFinal.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.dtFechaFinal.Enabled = false;
            this.dtFechaFinal.Font = new System.Drawing.Font("Calibri", 10F);
            this.dtFechaFinal.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFechaFinal.Location = new System.Drawing.Point(598, 84);
            this.dtFechaFinal.Name = "dtFechaFinal";
            this.dtFechaFinal.Size = new System.Drawing.Size(158, 24);
            this.dtFechaFinal.TabIndex = 7;
            // 
            // Label4
            // 
            this.Label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label4.AutoSize = true;
            this.Label4.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label4.Location = new System.Drawing.Point(336, 89);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(45, 14);
            this.Label4.TabIndex = 13;
            this.Label4.Text = "Desde:";
            // 
            // dtFechaInicial
            // 
            this.dtFechaInicial.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.dtFechaInicial.Enabled = false;
            this.dtFechaInicial.Font = new System.Drawing.Font("Calibri", 10F);
            this.dtFechaInicial.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtFechaInicial.Location = new System.Drawing.Point(381, 85);
            this.dtFechaInicial.Name = "dtFechaInicial";
            this.dtFechaInicial.Size = new System.Drawing.Size(158, 24);
            this.dtFechaInicial.TabIndex = 6;
            this.dtFechaInicial.Value = new System.DateTime(2024, 3, 27, 0, 0, 0, 0);
            // 
            // Label5
            // 
            this.Label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label5.AutoSize = true;
            this.Label5.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label5.Location = new System.Drawing.Point(180, 98);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(130, 14);
            this.Label5.TabIndex = 11;
            this.Label5.Text = "Fecha de emisión PPD:";
            // 
            // CheckBoxFechaEmision_SAT
            // 
            this.CheckBoxFechaEmision_SAT.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CheckBoxFechaEmision_SAT.AutoSize = true;
            this.CheckBoxFechaEmision_SAT.Location = new System.Drawing.Point(310, 98);
            this.CheckBoxFechaEmision_SAT.Name = "CheckBoxFechaEmision_SAT";
            this.CheckBoxFechaEmision_SAT.Size = new System.Drawing.Size(15, 14);
            this.CheckBoxFechaEmision_SAT.TabIndex = 5;
            this.CheckBoxFechaEmision_SAT.UseVisualStyleBackColor = true;
            this.CheckBoxFechaEmision_SAT.CheckedChanged += new System.EventHandler(this.CheckBoxFechaEmision_SAT_CheckedChanged);
            // 
            // txtUUID
            // 
            this.txtUUID.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtUUID.Location = new System.Drawing.Point(178, 19);
            this.txtUUID.Name = "txtUUID";
            this.txtUUID.Size = new System.Drawing.Size(142, 20);
            this.txtUUID.TabIndex = 2;
            // 
            // Label6
            // 
            this.Label6.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label6.AutoSize = true;
            this.Label6.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label6.Location = new System.Drawing.Point(139, 22);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(38, 14);
            this.Label6.TabIndex = 6;
            this.Label6.Text = "UUID:";
            // 
            // txtRFCEmisor
            // 
            this.txtRFCEmisor.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtRFCEmisor.Location = new System.Drawing.Point(457, 19);
            this.txtRFCEmisor.Name = "txtRFCEmisor";
            this.txtRFCEmisor.Size = new System.Drawing.Size(142, 20);
            this.txtRFCEmisor.TabIndex = 0;
            // 
            // txtReceptor
            // 
            this.txtReceptor.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtReceptor.Location = new System.Drawing.Point(739, 19);
            this.txtReceptor.Name = "txtReceptor";
            this.txtReceptor.Size = new System.Drawing.Size(142, 20);
            this.txtReceptor.TabIndex = 1;
            // 
            // Label7
            // 
            this.Label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label7.AutoSize = true;
            this.Label7.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label7.Location = new System.Drawing.Point(341, 22);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(117, 14);
            this.Label7.TabIndex = 2;
            this.Label7.Text = "Nombre/RFC Emisor:";
            // 
            // Label8
            // 
            this.Label8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label8.AutoSize = true;
            this.Label8.Font = new System.Drawing.Font("Calibri", 9F);
            this.Label8.Location = new System.Drawing.Point(610, 22);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(128, 14);
            this.Label8.TabIndex = 0;
            this.Label8.Text = "Nombre/RFC Receptor:";
            // 
            // Panel10
            // 
            this.Panel10.Controls.Add(this.Panel11);
            this.Panel10.Location = new System.Drawing.Point(180, 76);
            this.Panel10.Name = "Panel10";
            this.Panel10.Size = new System.Drawing.Size(564, 35);
            this.Panel10.TabIndex = 30;
            // 
            // Panel11
            // 
            this.Panel11.Location = new System.Drawing.Point(124, 3);
            this.Panel11.Name = "Panel11";
            this.Panel11.Size = new System.Drawing.Size(437, 30);
            this.Panel11.TabIndex = 0;
            // 
            // button18
            // 
            this.button18.BackColor = System.Drawing.SystemColors.Control;
            this.button18.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.button18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button18.Font = new System.Drawing.Font("Calibri", 9F);
            this.button18.ForeColor = System.Drawing.Color.Black;
            this.button18.Image = global::TalleVex.Properties.Resources.iconfinder_Excel_D_104853;
            this.button18.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button18.Location = new System.Drawing.Point(166, 15);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(78, 24);
            this.button18.TabIndex = 91;
            this.button18.Text = "    &Reporte";
            this.button18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button18.UseVisualStyleBackColor = false;
            this.button18.Click += new System.EventHandler(this.button18_Click);
            // 
            // pbTodos
            // 
            this.pbTodos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTodos.Location = new System.Drawing.Point(0, 2);
            this.pbTodos.Name = "pbTodos";
            this.pbTodos.Size = new System.Drawing.Size(1022, 5);
            this.pbTodos.TabIndex = 90;
            this.pbTodos.Value = 99;
            this.pbTodos.Visible = false;
            // 
            // button10
            // 
            this.button10.BackColor = System.Drawing.SystemColors.Control;
            this.button10.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.button10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button10.Font = new System.Drawing.Font("Calibri Light", 8.4F);
            this.button10.ForeColor = System.Drawing.Color.Black;
            this.button10.Image = global::TalleVex.Properties.Resources.icons8_búsqueda_de_propiedad_24;
            this.button10.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button10.Location = new System.Drawing.Point(17, 15);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(145, 24);
            this.button10.TabIndex = 80;
            this.button10.Text = "    &Búsqueda avanzada";
            this.button10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // panelBusquedaSAT
            // 
            this.panelBusquedaSAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBusquedaSAT.Controls.Add(this.txBusquedaSAT);
            this.panelBusquedaSAT.Location = new System.Drawing.Point(794, 12);
            this.panelBusquedaSAT.Name = "panelBusquedaSAT";
            this.panelBusquedaSAT.Size = new System.Drawing.Size(205, 31);
            this.panelBusquedaSAT.TabIndex = 79;
            // 
            // txBusquedaSAT
            // 
            this.txBusquedaSAT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txBusquedaSAT.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txBusquedaSAT.Font = new System.Drawing.Font("Calibri", 9F);
            this.txBusquedaSAT.ForeColor = System.Drawing.Color.Gray;
            this.txBusquedaSAT.HintForeColor = System.Drawing.Color.Empty;
            this.txBusquedaSAT.HintText = "";
            this.txBusquedaSAT.isPassword = false;
            this.txBusquedaSAT.LineFocusedColor = System.Drawing.Color.Blue;
            this.txBusquedaSAT.LineIdleColor = System.Drawing.Color.Gray;
            this.txBusquedaSAT.LineMouseHoverColor = System.Drawing.Color.Blue;
            this.txBusquedaSAT.LineThickness = 2;
            this.txBusquedaSAT.Location = new System.Drawing.Point(45, 4);
            this.txBusquedaSAT.Margin = new System.Windows.Forms.Padding(4);
            this.txBusquedaSAT.Name = "txBusquedaSAT";
            this.txBusquedaSAT.Size = new System.Drawing.Size(158, 22);
            this.txBusquedaSAT.TabIndex = 1;
            this.txBusquedaSAT.Text = " Buscar...";
            this.txBusquedaSAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txBusquedaSAT.OnValueChanged += new System.EventHandler(this.txBusquedaSAT_OnValueChanged);
            this.txBusquedaSAT.Enter += new System.EventHandler(this.txBusquedaSAT_Enter);
            this.txBusquedaSAT.MouseHover += new System.EventHandler(this.txBusquedaSAT_MouseHover);
            // 
            // bwComprobantePagos
            // 
            this.bwComprobantePagos.WorkerReportsProgress = true;
            this.bwComprobantePagos.WorkerSupportsCancellation = true;
            this.bwComprobantePagos.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwComprobantePagos_DoWork);
            this.bwComprobantePagos.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwComprobantePagos_ProgressChanged);
            this.bwComprobantePagos.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwComprobantePagos_RunWorkerCompleted);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copiarToolStripMenuItem,
            this.descargarXMLToolStripMenuItem,
            this.pDFToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(154, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // copiarToolStripMenuItem
            // 
            this.copiarToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uUIDToolStripMenuItem,
            this.rFCEmisorToolStripMenuItem,
            this.rFCReceptorToolStripMenuItem,
            this.folioToolStripMenuItem,
            this.serieToolStripMenuItem});
            this.copiarToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.copiarToolStripMenuItem.Name = "copiarToolStripMenuItem";
            this.copiarToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.copiarToolStripMenuItem.Text = "Copiar";
            // 
            // uUIDToolStripMenuItem
            // 
            this.uUIDToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.uUIDToolStripMenuItem.Name = "uUIDToolStripMenuItem";
            this.uUIDToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.uUIDToolStripMenuItem.Text = "UUID";
            this.uUIDToolStripMenuItem.Click += new System.EventHandler(this.uUIDToolStripMenuItem_Click);
            // 
            // rFCEmisorToolStripMenuItem
            // 
            this.rFCEmisorToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.rFCEmisorToolStripMenuItem.Name = "rFCEmisorToolStripMenuItem";
            this.rFCEmisorToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.rFCEmisorToolStripMenuItem.Text = "RFC Emisor";
            this.rFCEmisorToolStripMenuItem.Click += new System.EventHandler(this.rFCEmisorToolStripMenuItem_Click);
            // 
            // rFCReceptorToolStripMenuItem
            // 
            this.rFCReceptorToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.rFCReceptorToolStripMenuItem.Name = "rFCReceptorToolStripMenuItem";
            this.rFCReceptorToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.rFCReceptorToolStripMenuItem.Text = "RFC Receptor";
            this.rFCReceptorToolStripMenuItem.Click += new System.EventHandler(this.rFCReceptorToolStripMenuItem_Click);
            // 
            // folioToolStripMenuItem
            // 
            this.folioToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.folioToolStripMenuItem.Name = "folioToolStripMenuItem";
            this.folioToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.folioToolStripMenuItem.Text = "Folio";
            this.folioToolStripMenuItem.Click += new System.EventHandler(this.folioToolStripMenuItem_Click);
            // 
            // serieToolStripMenuItem
            // 
            this.serieToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar2;
            this.serieToolStripMenuItem.Name = "serieToolStripMenuItem";
            this.serieToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.serieToolStripMenuItem.Text = "Serie";
            this.serieToolStripMenuItem.Click += new System.EventHandler(this.serieToolStripMenuItem_Click);
            // 
            // descargarXMLToolStripMenuItem
            // 
            this.descargarXMLToolStripMenuItem.Image = global::TalleVex.Properties.Resources.simbolo_de_formato_de_archivo_xml;
            this.descargarXMLToolStripMenuItem.Name = "descargarXMLToolStripMenuItem";
            this.descargarXMLToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.descargarXMLToolStripMenuItem.Text = "Descargar XML";
            this.descargarXMLToolStripMenuItem.Click += new System.EventHandler(this.descargarXMLToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Image = global::TalleVex.Properties.Resources.icons8_pdf_16;
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.pDFToolStripMenuItem.Text = "PDF";
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
            // 
            // bwRelacion
            // 
            this.bwRelacion.WorkerReportsProgress = true;
            this.bwRelacion.WorkerSupportsCancellation = true;
            this.bwRelacion.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRelacion_DoWork);
            this.bwRelacion.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwRelacion_ProgressChanged);
            this.bwRelacion.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwRelacion_RunWorkerCompleted);
            // 
            // FormRecepcionPagos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1009, 649);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.Panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormRecepcionPagos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recepción de Pagos";
            this.Load += new System.EventHandler(this.FormRecepcionPagos_Load);
            this.VisibleChanged += new System.EventHandler(this.FormRecepcionPagos_VisibleChanged);
            this.Resize += new System.EventHandler(this.FormRecepcionPagos_Resize);
            this.Panel1.ResumeLayout(false);
            this.Panel4.ResumeLayout(false);
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer1)).EndInit();
            this.SplitContainer1.ResumeLayout(false);
            this.Panel5.ResumeLayout(false);
            this.Panel5.PerformLayout();
            this.Panel7.ResumeLayout(false);
            this.SplitContainer2.Panel1.ResumeLayout(false);
            this.SplitContainer2.Panel1.PerformLayout();
            this.SplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer2)).EndInit();
            this.SplitContainer2.ResumeLayout(false);
            this.ctDocumentos.ResumeLayout(false);
            this.SplitContainer3.Panel1.ResumeLayout(false);
            this.SplitContainer3.Panel1.PerformLayout();
            this.SplitContainer3.Panel2.ResumeLayout(false);
            this.SplitContainer3.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer3)).EndInit();
            this.SplitContainer3.ResumeLayout(false);
            this.ctRelacionados.ResumeLayout(false);
            this.Panel3.ResumeLayout(false);
            this.Panel6.ResumeLayout(false);
            this.Panel9.ResumeLayout(false);
            this.panel71.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).EndInit();
            this.Panel2.ResumeLayout(false);
            this.panel38.ResumeLayout(false);
            this.panelMesTodos.ResumeLayout(false);
            this.panelMesTodos.PerformLayout();
            this.panelTipoTodos.ResumeLayout(false);
            this.panelTipoTodos.PerformLayout();
            this.panelEmpresaTodos.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).EndInit();
            this.gbPagos.ResumeLayout(false);
            this.gbPagos.PerformLayout();
            this.Panel10.ResumeLayout(false);
            this.panelBusquedaSAT.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel Panel1;
        private System.Windows.Forms.Panel Panel4;
        private System.Windows.Forms.SplitContainer SplitContainer1;
        private System.Windows.Forms.Panel Panel5;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.ListView LwComprobantes33;
        private System.Windows.Forms.ColumnHeader ColumnHeader1;
        private System.Windows.Forms.ColumnHeader ColNPago;
        private System.Windows.Forms.ColumnHeader colMovimiento;
        private System.Windows.Forms.ColumnHeader ColMétododePago9Pago;
        private System.Windows.Forms.ColumnHeader ColFormadePago10Pago;
        private System.Windows.Forms.ColumnHeader ColCondicionesdePago11Pago;
        private System.Windows.Forms.ColumnHeader ColSubtotal12Pago;
        private System.Windows.Forms.ColumnHeader ColTotal13Pago;
        private System.Windows.Forms.ColumnHeader ColMoneda14Pago;
        private System.Windows.Forms.ColumnHeader ColTipodeCambio15Pago;
        private System.Windows.Forms.ColumnHeader ColTipodeComprobante16Pago;
        private System.Windows.Forms.ColumnHeader ColEstatus17Pago;
        private System.Windows.Forms.ColumnHeader ColUUID2Pago;
        private System.Windows.Forms.ColumnHeader ColFolio8Pago;
        private System.Windows.Forms.ColumnHeader ColSerie7Pago;
        private System.Windows.Forms.ColumnHeader ColFechaEmisión18Pago;
        private System.Windows.Forms.ColumnHeader ColFechaValidación19Pago;
        private System.Windows.Forms.ColumnHeader columnHeader41;
        private System.Windows.Forms.ColumnHeader ColRazónSocialReceptor6Pago;
        private System.Windows.Forms.ColumnHeader ColRFCReceptor5Pago;
        private System.Windows.Forms.ColumnHeader ColRazónSocialEmisor4Pago;
        private System.Windows.Forms.ColumnHeader ColRFCEmisor3Pago;
        private System.Windows.Forms.Panel Panel7;
        private System.Windows.Forms.ListView LwPagos;
        private System.Windows.Forms.ColumnHeader ColumnHeader12;
        private System.Windows.Forms.ColumnHeader ColNPagos;
        private System.Windows.Forms.ColumnHeader ColFechaEmisión16Pagos;
        private System.Windows.Forms.ColumnHeader ColFechaPago;
        private System.Windows.Forms.ColumnHeader ColSerie8Pagos;
        private System.Windows.Forms.ColumnHeader ColFolio9Pagos;
        private System.Windows.Forms.ColumnHeader ColRazónSocialReceptor7Pagos;
        private System.Windows.Forms.ColumnHeader ColRFCReceptor6Pagos;
        private System.Windows.Forms.ColumnHeader ColRazónSocialEmisor5Pagos;
        private System.Windows.Forms.ColumnHeader ColRFCEmisor4Pagos;
        private System.Windows.Forms.ColumnHeader ColMétododePago10Pagos;
        private System.Windows.Forms.ColumnHeader ColFormadePago11Pagos;
        private System.Windows.Forms.ColumnHeader ColCondicionesPago12Pagos;
        private System.Windows.Forms.ColumnHeader ColImportePagado13Pagos;
        private System.Windows.Forms.ColumnHeader ColMoneda14Pagos;
        private System.Windows.Forms.ColumnHeader ColTipodeCambio15Pagos;
        private System.Windows.Forms.ColumnHeader ColTipoComprobante17Pagos;
        private System.Windows.Forms.ColumnHeader ColUUID3Pagos;
        private System.Windows.Forms.ColumnHeader ColEstatus18Pagos;
        private System.Windows.Forms.ColumnHeader ColUUIDPago2Pagos;
        private System.Windows.Forms.ListView LwCFDIRelacionados;
        private System.Windows.Forms.ColumnHeader ColNCFDIRelacionado;
        private System.Windows.Forms.ColumnHeader colFechaEmisión;
        private System.Windows.Forms.ColumnHeader ColSerieCFDIRelacionado;
        private System.Windows.Forms.ColumnHeader ColFolioCFDIRelacionado;
        private System.Windows.Forms.ColumnHeader ColTipoRelación4CFDIRelacionado;
        private System.Windows.Forms.ColumnHeader ColMonto5CFDIrelacionado;
        private System.Windows.Forms.ColumnHeader ColTipoComprobante6CFDIRelacionado;
        private System.Windows.Forms.ColumnHeader ColStatus7FDIRelacionado;
        private System.Windows.Forms.ColumnHeader ColUUIDCFDIRelacionado2CFDIRelacionado;
        private System.Windows.Forms.ColumnHeader ColUUID3CFDIRelacionado;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Panel Panel3;
        private System.Windows.Forms.Panel Panel6;
        private System.Windows.Forms.Panel Panel9;
        private System.Windows.Forms.Panel panel71;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton9;
        private System.Windows.Forms.NumericUpDown NumericUpDown2SAT;
        private System.Windows.Forms.Button ButtonAdelanteTope_SAT;
        private System.Windows.Forms.Button ButtonIrApagina_SAT;
        private System.Windows.Forms.Button ButtonAdelante_SAT;
        private System.Windows.Forms.Button ButtonAtrasTope_SAT;
        private System.Windows.Forms.Button ButtonAtras_SAT;
        private System.Windows.Forms.Label LabelPaginas_SAT;
        private System.Windows.Forms.Panel Panel2;
        private System.Windows.Forms.Panel panel38;
        private System.Windows.Forms.Panel panelMesTodos;
        private System.Windows.Forms.ComboBox cbMesTodos;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panelTipoTodos;
        private System.Windows.Forms.ComboBox cbTipoTodos;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panelEmpresaTodos;
        private System.Windows.Forms.ComboBox cbEmpresaTodos;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel12;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton5;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton3;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton2;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton1;
        private System.Windows.Forms.GroupBox gbPagos;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TextBox txtFolio;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.ComboBox cbEstadoPago;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Button btnBuscar;
        private System.Windows.Forms.Label Label3;
        private System.Windows.Forms.DateTimePicker dtFechaFinal;
        private System.Windows.Forms.Label Label4;
        private System.Windows.Forms.DateTimePicker dtFechaInicial;
        private System.Windows.Forms.Label Label5;
        private System.Windows.Forms.CheckBox CheckBoxFechaEmision_SAT;
        private System.Windows.Forms.TextBox txtUUID;
        private System.Windows.Forms.Label Label6;
        private System.Windows.Forms.TextBox txtRFCEmisor;
        private System.Windows.Forms.TextBox txtReceptor;
        private System.Windows.Forms.Label Label7;
        private System.Windows.Forms.Label Label8;
        private System.Windows.Forms.Panel Panel10;
        private System.Windows.Forms.Panel Panel11;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.ProgressBar pbTodos;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Panel panelBusquedaSAT;
        private Bunifu.Framework.UI.BunifuMaterialTextbox txBusquedaSAT;
        private System.ComponentModel.BackgroundWorker bwComprobantePagos;
        private System.Windows.Forms.LinkLabel LinkLabel1;
        private System.Windows.Forms.Button Button1;
        private System.Windows.Forms.Button Button2;
        private System.Windows.Forms.Button Button3;
        private System.Windows.Forms.ContextMenuStrip ctRelacionados;
        private System.Windows.Forms.ToolStripMenuItem descargarXMLToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copiarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uUIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rFCEmisorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rFCReceptorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem descargarXMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copiarToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem uUIDCFDIRelacionadoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uUIDCFDIRelacionadoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem uUIDComprobanteOrigenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem serieToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem serieComprobanteOrigenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem folioToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem folioCFDIRelacionadoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folioComprobanteOrigenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serieCFDIRelacionadaToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker bwRelacion;
        private System.Windows.Forms.Label txtInfoPago;
        private System.Windows.Forms.TextBox txtCFDIRelacionado;
        private System.Windows.Forms.TextBox txtMontoTotalPagado;
        private System.Windows.Forms.TextBox txtMontoTotalOrigen;
        private System.Windows.Forms.TextBox txtMontoPagar;
        private System.Windows.Forms.Label lbMontoPagar;
        private System.Windows.Forms.Label lbMontoTotalPagado;
        private System.Windows.Forms.Label lbMontoTotalOrigen;
        private System.Windows.Forms.Label Label9;
        private System.Windows.Forms.LinkLabel lbPagos;
        private System.Windows.Forms.SplitContainer SplitContainer2;
        private System.Windows.Forms.SplitContainer SplitContainer3;
        private System.Windows.Forms.LinkLabel LinkLabel4;
        private System.Windows.Forms.ContextMenuStrip ctDocumentos;
        private System.Windows.Forms.ToolStripMenuItem copiarToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem uUIDPagoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uUIDPagoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem uUIDComprobanteOrigenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folioToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem folioPagoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem folioOrigenPagoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serieToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem seriePagoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serieComprobanteOrigenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem descargarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem detalleToolStripMenuItem;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Label lbIntervalo;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.ColumnHeader columnObjetoImpDR;
        private System.Windows.Forms.ColumnHeader columnEquivalenciaDR;
    }
}
