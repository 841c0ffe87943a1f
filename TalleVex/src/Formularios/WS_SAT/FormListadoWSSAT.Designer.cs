namespace TalleVex.src.Formularios.WS_SAT
{
    partial class FormListadoWSSAT
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormListadoWSSAT));
            this.panel1 = new System.Windows.Forms.Panel();
            this.Panel3 = new System.Windows.Forms.Panel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.panel70 = new System.Windows.Forms.Panel();
            this.NumericUpDown2Todos = new System.Windows.Forms.NumericUpDown();
            this.button32 = new System.Windows.Forms.Button();
            this.nupNumeroPaginaTodos = new System.Windows.Forms.Button();
            this.button34 = new System.Windows.Forms.Button();
            this.button35 = new System.Windows.Forms.Button();
            this.LabelPaginas_Todos = new System.Windows.Forms.Label();
            this.button36 = new System.Windows.Forms.Button();
            this.panel55 = new System.Windows.Forms.Panel();
            this.button42 = new System.Windows.Forms.Button();
            this.button43 = new System.Windows.Forms.Button();
            this.button44 = new System.Windows.Forms.Button();
            this.button45 = new System.Windows.Forms.Button();
            this.NumericUpDown2SAT = new System.Windows.Forms.NumericUpDown();
            this.ButtonAdelanteTope_SAT = new System.Windows.Forms.Button();
            this.ButtonIrApagina_SAT = new System.Windows.Forms.Button();
            this.ButtonAdelante_SAT = new System.Windows.Forms.Button();
            this.ButtonAtrasTope_SAT = new System.Windows.Forms.Button();
            this.ButtonAtras_SAT = new System.Windows.Forms.Button();
            this.LabelPaginas_SAT = new System.Windows.Forms.Label();
            this.btnProcesar = new System.Windows.Forms.Button();
            this.Panel4 = new System.Windows.Forms.Panel();
            this.bunifuCustomDataGrid2 = new Bunifu.Framework.UI.BunifuCustomDataGrid();
            this.Nombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Numero = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Folio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Estatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zIPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actualizarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gbProveedores = new System.Windows.Forms.GroupBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.txtRFC = new System.Windows.Forms.TextBox();
            this.txtRazonSocial = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.LinkLabel2 = new System.Windows.Forms.LinkLabel();
            this.lwFacturasWSST = new System.Windows.Forms.ListView();
            this.ColumnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.ColDescripciónvalidez1WSST = new System.Windows.Forms.ColumnHeader();
            this.ColN2WSST = new System.Windows.Forms.ColumnHeader();
            this.ColUUID3WSST = new System.Windows.Forms.ColumnHeader();
            this.ColEstatus10WSST = new System.Windows.Forms.ColumnHeader();
            this.ColTotalComprobantes14WSST = new System.Windows.Forms.ColumnHeader();
            this.ColRFCSolicitante4WSST = new System.Windows.Forms.ColumnHeader();
            this.CoLFechaInicial5WSST = new System.Windows.Forms.ColumnHeader();
            this.ColFechaFinal6WSST = new System.Windows.Forms.ColumnHeader();
            this.ColRFCEmisor7WSST = new System.Windows.Forms.ColumnHeader();
            this.ColRFCReceptor8WSST = new System.Windows.Forms.ColumnHeader();
            this.ColTipoWSST = new System.Windows.Forms.ColumnHeader();
            this.ColTipoSolicitud9WSST = new System.Windows.Forms.ColumnHeader();
            this.ColPathPFX11WSST = new System.Windows.Forms.ColumnHeader();
            this.Colpassword12WSST = new System.Windows.Forms.ColumnHeader();
            this.ColFechaSolicitado13WSST = new System.Windows.Forms.ColumnHeader();
            this.ColEstadoComprobante = new System.Windows.Forms.ColumnHeader();
            this.ColTipoComprobante = new System.Windows.Forms.ColumnHeader();
            this.ColRfcACuentaTerceros = new System.Windows.Forms.ColumnHeader();
            this.ColUUIDBusqueda = new System.Windows.Forms.ColumnHeader();
            this.ColComplemento = new System.Windows.Forms.ColumnHeader();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.bunifuImageButton7 = new Bunifu.Framework.UI.BunifuImageButton();
            this.pbTodos = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.btnEliminar = new System.Windows.Forms.Button();
            this.btnActualizar = new System.Windows.Forms.Button();
            this.ButtonFacturasDesdeSAT = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.bwWSSAT = new System.ComponentModel.BackgroundWorker();
            this.bunifuElipse1 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.bunifuElipse2 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.bunifuElipse3 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.bunifuElipse4 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.bunifuElipse5 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.bunifuElipse6 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.timerWSSAT = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.Panel3.SuspendLayout();
            this.panel70.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2Todos)).BeginInit();
            this.panel55.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).BeginInit();
            this.Panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid2)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.gbProveedores.SuspendLayout();
            this.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton7)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.Panel3);
            this.panel1.Controls.Add(this.Panel4);
            this.panel1.Controls.Add(this.Panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1168, 601);
            this.panel1.TabIndex = 0;
            // 
            // Panel3
            // 
            this.Panel3.Controls.Add(this.panel16);
            this.Panel3.Controls.Add(this.panel70);
            this.Panel3.Controls.Add(this.panel55);
            this.Panel3.Controls.Add(this.NumericUpDown2SAT);
            this.Panel3.Controls.Add(this.ButtonAdelanteTope_SAT);
            this.Panel3.Controls.Add(this.ButtonIrApagina_SAT);
            this.Panel3.Controls.Add(this.ButtonAdelante_SAT);
            this.Panel3.Controls.Add(this.ButtonAtrasTope_SAT);
            this.Panel3.Controls.Add(this.ButtonAtras_SAT);
            this.Panel3.Controls.Add(this.LabelPaginas_SAT);
            this.Panel3.Controls.Add(this.btnProcesar);
            this.Panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel3.Location = new System.Drawing.Point(0, 542);
            this.Panel3.Name = "Panel3";
            this.Panel3.Size = new System.Drawing.Size(1168, 59);
            this.Panel3.TabIndex = 4;
            // 
            // panel16
            // 
            this.panel16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel16.Location = new System.Drawing.Point(-11, 54);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(1190, 5);
            this.panel16.TabIndex = 94;
            // 
            // panel70
            // 
            this.panel70.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel70.Controls.Add(this.NumericUpDown2Todos);
            this.panel70.Controls.Add(this.button32);
            this.panel70.Controls.Add(this.nupNumeroPaginaTodos);
            this.panel70.Controls.Add(this.button34);
            this.panel70.Controls.Add(this.button35);
            this.panel70.Controls.Add(this.LabelPaginas_Todos);
            this.panel70.Controls.Add(this.button36);
            this.panel70.Location = new System.Drawing.Point(251, 9);
            this.panel70.Name = "panel70";
            this.panel70.Size = new System.Drawing.Size(684, 39);
            this.panel70.TabIndex = 79;
            // 
            // NumericUpDown2Todos
            // 
            this.NumericUpDown2Todos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NumericUpDown2Todos.Location = new System.Drawing.Point(597, 6);
            this.NumericUpDown2Todos.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.NumericUpDown2Todos.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericUpDown2Todos.Name = "NumericUpDown2Todos";
            this.NumericUpDown2Todos.Size = new System.Drawing.Size(77, 20);
            this.NumericUpDown2Todos.TabIndex = 52;
            this.NumericUpDown2Todos.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // button32
            // 
            this.button32.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button32.FlatAppearance.BorderSize = 0;
            this.button32.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button32.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button32.ForeColor = System.Drawing.Color.Black;
            this.button32.Image = global::TalleVex.Properties.Resources.Play_icon;
            this.button32.Location = new System.Drawing.Point(317, 6);
            this.button32.Name = "button32";
            this.button32.Size = new System.Drawing.Size(35, 26);
            this.button32.TabIndex = 47;
            this.button32.UseVisualStyleBackColor = true;
            this.button32.Click += new System.EventHandler(this.button32_Click);
            // 
            // nupNumeroPaginaTodos
            // 
            this.nupNumeroPaginaTodos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nupNumeroPaginaTodos.BackColor = System.Drawing.SystemColors.Control;
            this.nupNumeroPaginaTodos.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.nupNumeroPaginaTodos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nupNumeroPaginaTodos.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nupNumeroPaginaTodos.ForeColor = System.Drawing.Color.Black;
            this.nupNumeroPaginaTodos.Image = global::TalleVex.Properties.Resources._1411077376_control_play;
            this.nupNumeroPaginaTodos.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nupNumeroPaginaTodos.Location = new System.Drawing.Point(495, 5);
            this.nupNumeroPaginaTodos.Name = "nupNumeroPaginaTodos";
            this.nupNumeroPaginaTodos.Size = new System.Drawing.Size(96, 26);
            this.nupNumeroPaginaTodos.TabIndex = 50;
            this.nupNumeroPaginaTodos.Text = "Ir a &página";
            this.nupNumeroPaginaTodos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.nupNumeroPaginaTodos.UseVisualStyleBackColor = false;
            this.nupNumeroPaginaTodos.Click += new System.EventHandler(this.nupNumeroPaginaTodos_Click);
            // 
            // button34
            // 
            this.button34.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button34.FlatAppearance.BorderSize = 0;
            this.button34.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button34.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button34.ForeColor = System.Drawing.Color.Black;
            this.button34.Image = global::TalleVex.Properties.Resources.Skip_backward_icon;
            this.button34.Location = new System.Drawing.Point(97, 6);
            this.button34.Name = "button34";
            this.button34.Size = new System.Drawing.Size(35, 26);
            this.button34.TabIndex = 45;
            this.button34.UseVisualStyleBackColor = true;
            this.button34.Click += new System.EventHandler(this.button34_Click);
            // 
            // button35
            // 
            this.button35.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button35.FlatAppearance.BorderSize = 0;
            this.button35.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button35.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button35.ForeColor = System.Drawing.Color.Black;
            this.button35.Image = global::TalleVex.Properties.Resources.Play_icon_Back;
            this.button35.Location = new System.Drawing.Point(138, 6);
            this.button35.Name = "button35";
            this.button35.Size = new System.Drawing.Size(35, 26);
            this.button35.TabIndex = 46;
            this.button35.UseVisualStyleBackColor = true;
            this.button35.Click += new System.EventHandler(this.button35_Click);
            // 
            // LabelPaginas_Todos
            // 
            this.LabelPaginas_Todos.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.LabelPaginas_Todos.ForeColor = System.Drawing.Color.Black;
            this.LabelPaginas_Todos.Location = new System.Drawing.Point(179, 11);
            this.LabelPaginas_Todos.Name = "LabelPaginas_Todos";
            this.LabelPaginas_Todos.Size = new System.Drawing.Size(132, 13);
            this.LabelPaginas_Todos.TabIndex = 49;
            this.LabelPaginas_Todos.Text = "0";
            this.LabelPaginas_Todos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button36
            // 
            this.button36.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button36.FlatAppearance.BorderSize = 0;
            this.button36.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button36.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button36.ForeColor = System.Drawing.Color.Black;
            this.button36.Image = global::TalleVex.Properties.Resources.Skip_forward_icon;
            this.button36.Location = new System.Drawing.Point(358, 6);
            this.button36.Name = "button36";
            this.button36.Size = new System.Drawing.Size(35, 26);
            this.button36.TabIndex = 48;
            this.button36.UseVisualStyleBackColor = true;
            this.button36.Click += new System.EventHandler(this.button36_Click);
            // 
            // panel55
            // 
            this.panel55.Controls.Add(this.button42);
            this.panel55.Controls.Add(this.button43);
            this.panel55.Controls.Add(this.button44);
            this.panel55.Controls.Add(this.button45);
            this.panel55.Location = new System.Drawing.Point(10, 12);
            this.panel55.Name = "panel55";
            this.panel55.Size = new System.Drawing.Size(223, 36);
            this.panel55.TabIndex = 78;
            // 
            // button42
            // 
            this.button42.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button42.FlatAppearance.BorderSize = 0;
            this.button42.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button42.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button42.ForeColor = System.Drawing.Color.Black;
            this.button42.Image = global::TalleVex.Properties.Resources.youtube;
            this.button42.Location = new System.Drawing.Point(48, 8);
            this.button42.Name = "button42";
            this.button42.Size = new System.Drawing.Size(24, 21);
            this.button42.TabIndex = 54;
            this.button42.UseVisualStyleBackColor = true;
            this.button42.Click += new System.EventHandler(this.button42_Click);
            // 
            // button43
            // 
            this.button43.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button43.FlatAppearance.BorderSize = 0;
            this.button43.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button43.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button43.ForeColor = System.Drawing.Color.Black;
            this.button43.Image = global::TalleVex.Properties.Resources.facebook_logo;
            this.button43.Location = new System.Drawing.Point(9, 8);
            this.button43.Name = "button43";
            this.button43.Size = new System.Drawing.Size(24, 21);
            this.button43.TabIndex = 53;
            this.button43.UseVisualStyleBackColor = true;
            this.button43.Click += new System.EventHandler(this.button43_Click);
            // 
            // button44
            // 
            this.button44.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button44.FlatAppearance.BorderSize = 0;
            this.button44.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button44.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button44.ForeColor = System.Drawing.Color.Transparent;
            this.button44.Image = global::TalleVex.Properties.Resources.globo_terraqueo;
            this.button44.Location = new System.Drawing.Point(85, 8);
            this.button44.Name = "button44";
            this.button44.Size = new System.Drawing.Size(24, 21);
            this.button44.TabIndex = 55;
            this.button44.UseVisualStyleBackColor = true;
            this.button44.Click += new System.EventHandler(this.button44_Click);
            // 
            // button45
            // 
            this.button45.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button45.FlatAppearance.BorderSize = 0;
            this.button45.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button45.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button45.ForeColor = System.Drawing.Color.Transparent;
            this.button45.Image = global::TalleVex.Properties.Resources.male_telemarketer;
            this.button45.Location = new System.Drawing.Point(117, 8);
            this.button45.Name = "button45";
            this.button45.Size = new System.Drawing.Size(29, 21);
            this.button45.TabIndex = 66;
            this.button45.UseVisualStyleBackColor = true;
            this.button45.Click += new System.EventHandler(this.button45_Click);
            // 
            // NumericUpDown2SAT
            // 
            this.NumericUpDown2SAT.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.NumericUpDown2SAT.Enabled = false;
            this.NumericUpDown2SAT.Location = new System.Drawing.Point(791, 18);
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
            this.NumericUpDown2SAT.Size = new System.Drawing.Size(77, 20);
            this.NumericUpDown2SAT.TabIndex = 76;
            this.NumericUpDown2SAT.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ButtonAdelanteTope_SAT
            // 
            this.ButtonAdelanteTope_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAdelanteTope_SAT.Enabled = false;
            this.ButtonAdelanteTope_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAdelanteTope_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAdelanteTope_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAdelanteTope_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAdelanteTope_SAT.Location = new System.Drawing.Point(606, 17);
            this.ButtonAdelanteTope_SAT.Name = "ButtonAdelanteTope_SAT";
            this.ButtonAdelanteTope_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAdelanteTope_SAT.TabIndex = 74;
            this.ButtonAdelanteTope_SAT.UseVisualStyleBackColor = true;
            // 
            // ButtonIrApagina_SAT
            // 
            this.ButtonIrApagina_SAT.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ButtonIrApagina_SAT.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonIrApagina_SAT.Enabled = false;
            this.ButtonIrApagina_SAT.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonIrApagina_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonIrApagina_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonIrApagina_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonIrApagina_SAT.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonIrApagina_SAT.Location = new System.Drawing.Point(689, 16);
            this.ButtonIrApagina_SAT.Name = "ButtonIrApagina_SAT";
            this.ButtonIrApagina_SAT.Size = new System.Drawing.Size(96, 26);
            this.ButtonIrApagina_SAT.TabIndex = 75;
            this.ButtonIrApagina_SAT.Text = "Ir a &página";
            this.ButtonIrApagina_SAT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonIrApagina_SAT.UseVisualStyleBackColor = false;
            // 
            // ButtonAdelante_SAT
            // 
            this.ButtonAdelante_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAdelante_SAT.Enabled = false;
            this.ButtonAdelante_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAdelante_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAdelante_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAdelante_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAdelante_SAT.Location = new System.Drawing.Point(565, 17);
            this.ButtonAdelante_SAT.Name = "ButtonAdelante_SAT";
            this.ButtonAdelante_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAdelante_SAT.TabIndex = 73;
            this.ButtonAdelante_SAT.UseVisualStyleBackColor = true;
            // 
            // ButtonAtrasTope_SAT
            // 
            this.ButtonAtrasTope_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAtrasTope_SAT.Enabled = false;
            this.ButtonAtrasTope_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAtrasTope_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAtrasTope_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAtrasTope_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAtrasTope_SAT.Location = new System.Drawing.Point(345, 17);
            this.ButtonAtrasTope_SAT.Name = "ButtonAtrasTope_SAT";
            this.ButtonAtrasTope_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAtrasTope_SAT.TabIndex = 71;
            this.ButtonAtrasTope_SAT.UseVisualStyleBackColor = true;
            // 
            // ButtonAtras_SAT
            // 
            this.ButtonAtras_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAtras_SAT.Enabled = false;
            this.ButtonAtras_SAT.FlatAppearance.BorderSize = 0;
            this.ButtonAtras_SAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonAtras_SAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAtras_SAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonAtras_SAT.Location = new System.Drawing.Point(386, 17);
            this.ButtonAtras_SAT.Name = "ButtonAtras_SAT";
            this.ButtonAtras_SAT.Size = new System.Drawing.Size(35, 26);
            this.ButtonAtras_SAT.TabIndex = 72;
            this.ButtonAtras_SAT.UseVisualStyleBackColor = true;
            // 
            // LabelPaginas_SAT
            // 
            this.LabelPaginas_SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.LabelPaginas_SAT.ForeColor = System.Drawing.Color.Black;
            this.LabelPaginas_SAT.Location = new System.Drawing.Point(427, 26);
            this.LabelPaginas_SAT.Name = "LabelPaginas_SAT";
            this.LabelPaginas_SAT.Size = new System.Drawing.Size(132, 13);
            this.LabelPaginas_SAT.TabIndex = 77;
            this.LabelPaginas_SAT.Text = "0";
            this.LabelPaginas_SAT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnProcesar
            // 
            this.btnProcesar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProcesar.BackColor = System.Drawing.SystemColors.Control;
            this.btnProcesar.Enabled = false;
            this.btnProcesar.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnProcesar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProcesar.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProcesar.ForeColor = System.Drawing.Color.Black;
            this.btnProcesar.Image = global::TalleVex.Properties.Resources.process;
            this.btnProcesar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnProcesar.Location = new System.Drawing.Point(999, 12);
            this.btnProcesar.Name = "btnProcesar";
            this.btnProcesar.Size = new System.Drawing.Size(139, 35);
            this.btnProcesar.TabIndex = 52;
            this.btnProcesar.Text = "    &Procesar consulta";
            this.btnProcesar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnProcesar.UseVisualStyleBackColor = false;
            this.btnProcesar.Click += new System.EventHandler(this.btnProcesar_Click);
            // 
            // Panel4
            // 
            this.Panel4.Controls.Add(this.bunifuCustomDataGrid2);
            this.Panel4.Controls.Add(this.label5);
            this.Panel4.Controls.Add(this.label4);
            this.Panel4.Controls.Add(this.label3);
            this.Panel4.Controls.Add(this.label1);
            this.Panel4.Controls.Add(this.gbProveedores);
            this.Panel4.Controls.Add(this.LinkLabel2);
            this.Panel4.Controls.Add(this.lwFacturasWSST);
            this.Panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel4.Location = new System.Drawing.Point(0, 73);
            this.Panel4.Name = "Panel4";
            this.Panel4.Size = new System.Drawing.Size(1168, 528);
            this.Panel4.TabIndex = 3;
            // 
            // bunifuCustomDataGrid2
            // 
            this.bunifuCustomDataGrid2.AllowUserToAddRows = false;
            this.bunifuCustomDataGrid2.AllowUserToDeleteRows = false;
            this.bunifuCustomDataGrid2.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.bunifuCustomDataGrid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuCustomDataGrid2.BackgroundColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.bunifuCustomDataGrid2.CausesValidation = false;
            this.bunifuCustomDataGrid2.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.bunifuCustomDataGrid2.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(114)))), ((int)(((byte)(183)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.bunifuCustomDataGrid2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.bunifuCustomDataGrid2.ColumnHeadersHeight = 30;
            this.bunifuCustomDataGrid2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Nombre,
            this.Numero,
            this.Folio,
            this.Estatus});
            this.bunifuCustomDataGrid2.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 10.2F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Maroon;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.bunifuCustomDataGrid2.DefaultCellStyle = dataGridViewCellStyle3;
            this.bunifuCustomDataGrid2.DoubleBuffered = true;
            this.bunifuCustomDataGrid2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.bunifuCustomDataGrid2.EnableHeadersVisualStyles = false;
            this.bunifuCustomDataGrid2.GridColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid2.HeaderBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(114)))), ((int)(((byte)(183)))));
            this.bunifuCustomDataGrid2.HeaderForeColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid2.Location = new System.Drawing.Point(23, 122);
            this.bunifuCustomDataGrid2.Name = "bunifuCustomDataGrid2";
            this.bunifuCustomDataGrid2.ReadOnly = true;
            this.bunifuCustomDataGrid2.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.bunifuCustomDataGrid2.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.bunifuCustomDataGrid2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.bunifuCustomDataGrid2.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.bunifuCustomDataGrid2.RowTemplate.Height = 50;
            this.bunifuCustomDataGrid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.bunifuCustomDataGrid2.Size = new System.Drawing.Size(1133, 315);
            this.bunifuCustomDataGrid2.TabIndex = 111;
            this.bunifuCustomDataGrid2.Visible = false;
            this.bunifuCustomDataGrid2.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.bunifuCustomDataGrid2_CellContentClick);
            // 
            // Nombre
            // 
            this.Nombre.HeaderText = "Descripción validez";
            this.Nombre.MinimumWidth = 50;
            this.Nombre.Name = "Nombre";
            this.Nombre.ReadOnly = true;
            this.Nombre.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Nombre.Width = 215;
            // 
            // Numero
            // 
            this.Numero.HeaderText = "N°";
            this.Numero.Name = "Numero";
            this.Numero.ReadOnly = true;
            this.Numero.Width = 40;
            // 
            // Folio
            // 
            this.Folio.HeaderText = "Folio de descarga";
            this.Folio.MinimumWidth = 50;
            this.Folio.Name = "Folio";
            this.Folio.ReadOnly = true;
            this.Folio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Folio.Width = 200;
            // 
            // Estatus
            // 
            this.Estatus.HeaderText = "Estatus";
            this.Estatus.Name = "Estatus";
            this.Estatus.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zIPToolStripMenuItem,
            this.actualizarToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(165, 48);
            // 
            // zIPToolStripMenuItem
            // 
            this.zIPToolStripMenuItem.Image = global::TalleVex.Properties.Resources.zip;
            this.zIPToolStripMenuItem.Name = "zIPToolStripMenuItem";
            this.zIPToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.zIPToolStripMenuItem.Text = "Ve carpeta de ZIP";
            this.zIPToolStripMenuItem.Click += new System.EventHandler(this.zIPToolStripMenuItem_Click);
            // 
            // actualizarToolStripMenuItem
            // 
            this.actualizarToolStripMenuItem.Image = global::TalleVex.Properties.Resources.process_512;
            this.actualizarToolStripMenuItem.Name = "actualizarToolStripMenuItem";
            this.actualizarToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.actualizarToolStripMenuItem.Text = "Actualizar";
            this.actualizarToolStripMenuItem.Click += new System.EventHandler(this.actualizarToolStripMenuItem_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.Font = new System.Drawing.Font("Calibri", 9F);
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(635, 440);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(503, 28);
            this.label5.TabIndex = 102;
            this.label5.Text = "  - Las consultas en estado \"EN_ESPERA\" o \"EN_PROCESO\" se actualizarán automáticamente  cada 30 segundos siempre y cuando te mantengas en esta ventana.\r\n";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Calibri", 9F);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.Location = new System.Drawing.Point(19, 440);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(596, 14);
            this.label4.TabIndex = 101;
            this.label4.Text = "Nota:  - Una vez que cambie el estatus a \"Terminado\" tendremos 72 hrs. máximo para poder descargar el ZIP.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Corbel", 15F);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(86, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 24);
            this.label3.TabIndex = 100;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 15F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(19, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 24);
            this.label1.TabIndex = 99;
            this.label1.Text = "Estatus:";
            // 
            // gbProveedores
            // 
            this.gbProveedores.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProveedores.BackColor = System.Drawing.Color.White;
            this.gbProveedores.Controls.Add(this.Label2);
            this.gbProveedores.Controls.Add(this.btnBuscar);
            this.gbProveedores.Controls.Add(this.txtRFC);
            this.gbProveedores.Controls.Add(this.txtRazonSocial);
            this.gbProveedores.Controls.Add(this.Label7);
            this.gbProveedores.ForeColor = System.Drawing.Color.Black;
            this.gbProveedores.Location = new System.Drawing.Point(19, 127);
            this.gbProveedores.Name = "gbProveedores";
            this.gbProveedores.Size = new System.Drawing.Size(1118, 96);
            this.gbProveedores.TabIndex = 75;
            this.gbProveedores.TabStop = false;
            this.gbProveedores.Visible = false;
            // 
            // Label2
            // 
            this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(453, 25);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(79, 14);
            this.Label2.TabIndex = 30;
            this.Label2.Text = "Razón social:";
            // 
            // btnBuscar
            // 
            this.btnBuscar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBuscar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(135)))), ((int)(((byte)(210)))));
            this.btnBuscar.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnBuscar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuscar.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBuscar.ForeColor = System.Drawing.Color.White;
            this.btnBuscar.Image = global::TalleVex.Properties.Resources.Find;
            this.btnBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBuscar.Location = new System.Drawing.Point(776, 66);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(115, 24);
            this.btnBuscar.TabIndex = 8;
            this.btnBuscar.Text = "    &Buscar";
            this.btnBuscar.UseVisualStyleBackColor = false;
            // 
            // txtRFC
            // 
            this.txtRFC.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtRFC.Location = new System.Drawing.Point(300, 23);
            this.txtRFC.Name = "txtRFC";
            this.txtRFC.Size = new System.Drawing.Size(142, 20);
            this.txtRFC.TabIndex = 2;
            // 
            // txtRazonSocial
            // 
            this.txtRazonSocial.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtRazonSocial.Location = new System.Drawing.Point(533, 23);
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new System.Drawing.Size(142, 20);
            this.txtRazonSocial.TabIndex = 0;
            // 
            // Label7
            // 
            this.Label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label7.AutoSize = true;
            this.Label7.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label7.Location = new System.Drawing.Point(263, 26);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(29, 14);
            this.Label7.TabIndex = 2;
            this.Label7.Text = "RFC:";
            // 
            // LinkLabel2
            // 
            this.LinkLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LinkLabel2.AutoSize = true;
            this.LinkLabel2.BackColor = System.Drawing.Color.White;
            this.LinkLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LinkLabel2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LinkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkLabel2.LinkColor = System.Drawing.Color.Red;
            this.LinkLabel2.Location = new System.Drawing.Point(743, 13);
            this.LinkLabel2.Name = "LinkLabel2";
            this.LinkLabel2.Size = new System.Drawing.Size(0, 15);
            this.LinkLabel2.TabIndex = 68;
            // 
            // lwFacturasWSST
            // 
            this.lwFacturasWSST.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lwFacturasWSST.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader16,
            this.ColDescripciónvalidez1WSST,
            this.ColN2WSST,
            this.ColUUID3WSST,
            this.ColEstatus10WSST,
            this.ColTotalComprobantes14WSST,
            this.ColRFCSolicitante4WSST,
            this.CoLFechaInicial5WSST,
            this.ColFechaFinal6WSST,
            this.ColRFCEmisor7WSST,
            this.ColRFCReceptor8WSST,
            this.ColTipoWSST,
            this.ColTipoSolicitud9WSST,
            this.ColPathPFX11WSST,
            this.Colpassword12WSST,
            this.ColFechaSolicitado13WSST,
            this.ColEstadoComprobante,
            this.ColTipoComprobante,
            this.ColRfcACuentaTerceros,
            this.ColUUIDBusqueda,
            this.ColComplemento});
            this.lwFacturasWSST.ContextMenuStrip = this.contextMenuStrip1;
            this.lwFacturasWSST.Font = new System.Drawing.Font("Calibri", 10.2F);
            this.lwFacturasWSST.FullRowSelect = true;
            this.lwFacturasWSST.GridLines = true;
            this.lwFacturasWSST.HideSelection = false;
            this.lwFacturasWSST.Location = new System.Drawing.Point(23, 31);
            this.lwFacturasWSST.MultiSelect = false;
            this.lwFacturasWSST.Name = "lwFacturasWSST";
            this.lwFacturasWSST.ShowItemToolTips = true;
            this.lwFacturasWSST.Size = new System.Drawing.Size(1133, 406);
            this.lwFacturasWSST.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lwFacturasWSST.TabIndex = 27;
            this.lwFacturasWSST.UseCompatibleStateImageBehavior = false;
            this.lwFacturasWSST.View = System.Windows.Forms.View.Details;
            this.lwFacturasWSST.VirtualListSize = 1;
            this.lwFacturasWSST.SelectedIndexChanged += new System.EventHandler(this.ListViewFacturasSAT_SelectedIndexChanged);
            // 
            // ColumnHeader16
            // 
            this.ColumnHeader16.Text = "";
            this.ColumnHeader16.Width = 24;
            // 
            // ColDescripciónvalidez1WSST
            // 
            this.ColDescripciónvalidez1WSST.Text = "Descripción validez";
            this.ColDescripciónvalidez1WSST.Width = 210;
            // 
            // ColN2WSST
            // 
            this.ColN2WSST.Text = "N°";
            this.ColN2WSST.Width = 40;
            // 
            // ColUUID3WSST
            // 
            this.ColUUID3WSST.Text = "Folio de descarga";
            this.ColUUID3WSST.Width = 200;
            // 
            // ColEstatus10WSST
            // 
            this.ColEstatus10WSST.Text = "Estatus";
            this.ColEstatus10WSST.Width = 80;
            // 
            // ColTotalComprobantes14WSST
            // 
            this.ColTotalComprobantes14WSST.Text = "Total Comprobantes";
            this.ColTotalComprobantes14WSST.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTotalComprobantes14WSST.Width = 144;
            // 
            // ColRFCSolicitante4WSST
            // 
            this.ColRFCSolicitante4WSST.Text = "RFC Contribuyente";
            this.ColRFCSolicitante4WSST.Width = 134;
            // 
            // CoLFechaInicial5WSST
            // 
            this.CoLFechaInicial5WSST.Text = "Fecha Inicial";
            this.CoLFechaInicial5WSST.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CoLFechaInicial5WSST.Width = 120;
            // 
            // ColFechaFinal6WSST
            // 
            this.ColFechaFinal6WSST.Text = "Fecha Final";
            this.ColFechaFinal6WSST.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColFechaFinal6WSST.Width = 154;
            // 
            // ColRFCEmisor7WSST
            // 
            this.ColRFCEmisor7WSST.Text = "RFC Emisor";
            this.ColRFCEmisor7WSST.Width = 0;
            // 
            // ColRFCReceptor8WSST
            // 
            this.ColRFCReceptor8WSST.Text = "RFC Receptor";
            this.ColRFCReceptor8WSST.Width = 200;
            // 
            // ColTipoWSST
            // 
            this.ColTipoWSST.Text = "Tipo";
            this.ColTipoWSST.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTipoWSST.Width = 100;
            // 
            // ColTipoSolicitud9WSST
            // 
            this.ColTipoSolicitud9WSST.Text = "Tipo Solicitud";
            this.ColTipoSolicitud9WSST.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTipoSolicitud9WSST.Width = 100;
            // 
            // ColPathPFX11WSST
            // 
            this.ColPathPFX11WSST.Text = "PathPFX";
            this.ColPathPFX11WSST.Width = 0;
            // 
            // Colpassword12WSST
            // 
            this.Colpassword12WSST.Text = "password";
            this.Colpassword12WSST.Width = 0;
            // 
            // ColFechaSolicitado13WSST
            // 
            this.ColFechaSolicitado13WSST.Text = "Fecha de la solicitud de descarga";
            this.ColFechaSolicitado13WSST.Width = 150;
            // 
            // ColEstadoComprobante
            // 
            this.ColEstadoComprobante.Text = "Estado Comprobante";
            this.ColEstadoComprobante.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColEstadoComprobante.Width = 150;
            // 
            // ColTipoComprobante
            // 
            this.ColTipoComprobante.Text = "Tipo Comprobante";
            this.ColTipoComprobante.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColTipoComprobante.Width = 150;
            // 
            // ColRfcACuentaTerceros
            // 
            this.ColRfcACuentaTerceros.Text = "RFC ACuentaTerceros";
            this.ColRfcACuentaTerceros.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColRfcACuentaTerceros.Width = 130;
            // 
            // ColUUIDBusqueda
            // 
            this.ColUUIDBusqueda.Text = "UUID ";
            this.ColUUIDBusqueda.Width = 250;
            // 
            // ColComplemento
            // 
            this.ColComplemento.Text = "Complemento";
            this.ColComplemento.Width = 200;
            // 
            // Panel2
            // 
            this.Panel2.Controls.Add(this.bunifuImageButton7);
            this.Panel2.Controls.Add(this.pbTodos);
            this.Panel2.Controls.Add(this.button1);
            this.Panel2.Controls.Add(this.btnEliminar);
            this.Panel2.Controls.Add(this.btnActualizar);
            this.Panel2.Controls.Add(this.ButtonFacturasDesdeSAT);
            this.Panel2.Controls.Add(this.Button2);
            this.Panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel2.Location = new System.Drawing.Point(0, 0);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new System.Drawing.Size(1168, 73);
            this.Panel2.TabIndex = 1;
            this.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel2_Paint);
            // 
            // bunifuImageButton7
            // 
            this.bunifuImageButton7.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton7.Image = global::TalleVex.Properties.Resources.TalleVex;
            this.bunifuImageButton7.ImageActive = null;
            this.bunifuImageButton7.Location = new System.Drawing.Point(23, 12);
            this.bunifuImageButton7.Name = "bunifuImageButton7";
            this.bunifuImageButton7.Size = new System.Drawing.Size(155, 40);
            this.bunifuImageButton7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton7.TabIndex = 98;
            this.bunifuImageButton7.TabStop = false;
            this.bunifuImageButton7.Zoom = 10;
            // 
            // pbTodos
            // 
            this.pbTodos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTodos.Location = new System.Drawing.Point(4, 3);
            this.pbTodos.Name = "pbTodos";
            this.pbTodos.Size = new System.Drawing.Size(1240, 5);
            this.pbTodos.TabIndex = 97;
            this.pbTodos.Value = 99;
            this.pbTodos.Visible = false;
            this.pbTodos.Click += new System.EventHandler(this.pbTodos_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Green;
            this.button1.FlatAppearance.BorderSize = 2;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Image = global::TalleVex.Properties.Resources.process_512;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(1007, 17);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(130, 35);
            this.button1.TabIndex = 54;
            this.button1.Text = "Actualizar todos";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnEliminar
            // 
            this.btnEliminar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEliminar.BackColor = System.Drawing.SystemColors.Control;
            this.btnEliminar.Enabled = false;
            this.btnEliminar.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.btnEliminar.FlatAppearance.BorderSize = 2;
            this.btnEliminar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEliminar.Font = new System.Drawing.Font("Calibri", 8.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEliminar.ForeColor = System.Drawing.Color.Black;
            this.btnEliminar.Image = global::TalleVex.Properties.Resources.delete;
            this.btnEliminar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEliminar.Location = new System.Drawing.Point(708, 17);
            this.btnEliminar.Name = "btnEliminar";
            this.btnEliminar.Size = new System.Drawing.Size(90, 35);
            this.btnEliminar.TabIndex = 52;
            this.btnEliminar.Text = "    &Eliminar";
            this.btnEliminar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEliminar.UseVisualStyleBackColor = false;
            this.btnEliminar.Click += new System.EventHandler(this.btnEliminar_Click);
            // 
            // btnActualizar
            // 
            this.btnActualizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActualizar.BackColor = System.Drawing.SystemColors.Control;
            this.btnActualizar.Enabled = false;
            this.btnActualizar.FlatAppearance.BorderColor = System.Drawing.Color.Green;
            this.btnActualizar.FlatAppearance.BorderSize = 2;
            this.btnActualizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnActualizar.Font = new System.Drawing.Font("Calibri", 8.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnActualizar.ForeColor = System.Drawing.Color.Black;
            this.btnActualizar.Image = global::TalleVex.Properties.Resources.process_512;
            this.btnActualizar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnActualizar.Location = new System.Drawing.Point(905, 17);
            this.btnActualizar.Name = "btnActualizar";
            this.btnActualizar.Size = new System.Drawing.Size(96, 35);
            this.btnActualizar.TabIndex = 51;
            this.btnActualizar.Text = "Actualizar";
            this.btnActualizar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnActualizar.UseVisualStyleBackColor = false;
            this.btnActualizar.Click += new System.EventHandler(this.btnActualizar_Click);
            // 
            // ButtonFacturasDesdeSAT
            // 
            this.ButtonFacturasDesdeSAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonFacturasDesdeSAT.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonFacturasDesdeSAT.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.ButtonFacturasDesdeSAT.FlatAppearance.BorderSize = 2;
            this.ButtonFacturasDesdeSAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFacturasDesdeSAT.Font = new System.Drawing.Font("Calibri Light", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonFacturasDesdeSAT.ForeColor = System.Drawing.Color.Black;
            this.ButtonFacturasDesdeSAT.Image = global::TalleVex.Properties.Resources.Process18;
            this.ButtonFacturasDesdeSAT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonFacturasDesdeSAT.Location = new System.Drawing.Point(460, 17);
            this.ButtonFacturasDesdeSAT.Name = "ButtonFacturasDesdeSAT";
            this.ButtonFacturasDesdeSAT.Size = new System.Drawing.Size(238, 35);
            this.ButtonFacturasDesdeSAT.TabIndex = 25;
            this.ButtonFacturasDesdeSAT.Text = "Generar consulta con e.firma (FIEL)";
            this.ButtonFacturasDesdeSAT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonFacturasDesdeSAT.UseVisualStyleBackColor = false;
            this.ButtonFacturasDesdeSAT.Click += new System.EventHandler(this.ButtonFacturasDesdeSAT_Click);
            // 
            // Button2
            // 
            this.Button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button2.BackColor = System.Drawing.SystemColors.Control;
            this.Button2.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.Button2.FlatAppearance.BorderSize = 2;
            this.Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button2.Font = new System.Drawing.Font("Calibri", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button2.ForeColor = System.Drawing.Color.Black;
            this.Button2.Image = global::TalleVex.Properties.Resources.log_file_format__1_;
            this.Button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Button2.Location = new System.Drawing.Point(808, 17);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(90, 35);
            this.Button2.TabIndex = 51;
            this.Button2.Text = "    &Log";
            this.Button2.UseVisualStyleBackColor = false;
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // bwWSSAT
            // 
            this.bwWSSAT.WorkerReportsProgress = true;
            this.bwWSSAT.WorkerSupportsCancellation = true;
            this.bwWSSAT.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwWSSAT_DoWork);
            this.bwWSSAT.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwWSSAT_ProgressChanged);
            this.bwWSSAT.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwWSSAT_RunWorkerCompleted);
            // 
            // bunifuElipse1
            // 
            this.bunifuElipse1.ElipseRadius = 3;
            this.bunifuElipse1.TargetControl = this.ButtonFacturasDesdeSAT;
            // 
            // bunifuElipse2
            // 
            this.bunifuElipse2.ElipseRadius = 3;
            this.bunifuElipse2.TargetControl = this.btnEliminar;
            // 
            // bunifuElipse3
            // 
            this.bunifuElipse3.ElipseRadius = 3;
            this.bunifuElipse3.TargetControl = this.btnActualizar;
            // 
            // bunifuElipse4
            // 
            this.bunifuElipse4.ElipseRadius = 3;
            this.bunifuElipse4.TargetControl = this.button1;
            // 
            // bunifuElipse5
            // 
            this.bunifuElipse5.ElipseRadius = 3;
            this.bunifuElipse5.TargetControl = this.btnProcesar;
            // 
            // bunifuElipse6
            // 
            this.bunifuElipse6.ElipseRadius = 3;
            this.bunifuElipse6.TargetControl = this.Button2;
            // 
            // timerWSSAT
            // 
            this.timerWSSAT.Interval = 30000;
            this.timerWSSAT.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormListadoWSSAT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1168, 601);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormListadoWSSAT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Descargar con e.firma (FIEL)";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormListadoWSSAT_FormClosed);
            this.Load += new System.EventHandler(this.FormListadoWSSAT_Load);
            this.VisibleChanged += new System.EventHandler(this.FormListadoWSSAT_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.Panel3.ResumeLayout(false);
            this.panel70.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2Todos)).EndInit();
            this.panel55.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).EndInit();
            this.Panel4.ResumeLayout(false);
            this.Panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid2)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.gbProveedores.ResumeLayout(false);
            this.gbProveedores.PerformLayout();
            this.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton7)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Panel Panel3;
        internal System.Windows.Forms.NumericUpDown NumericUpDown2SAT;
        internal System.Windows.Forms.Button ButtonAdelanteTope_SAT;
        internal System.Windows.Forms.Button ButtonIrApagina_SAT;
        internal System.Windows.Forms.Button ButtonAdelante_SAT;
        internal System.Windows.Forms.Button ButtonAtrasTope_SAT;
        internal System.Windows.Forms.Button ButtonAtras_SAT;
        internal System.Windows.Forms.Label LabelPaginas_SAT;
        internal System.Windows.Forms.Button btnProcesar;
        internal System.Windows.Forms.Panel Panel4;
        internal System.Windows.Forms.LinkLabel LinkLabel2;
        internal System.Windows.Forms.ListView lwFacturasWSST;
        internal System.Windows.Forms.ColumnHeader ColumnHeader16;
        internal System.Windows.Forms.ColumnHeader ColDescripciónvalidez1WSST;
        internal System.Windows.Forms.ColumnHeader ColN2WSST;
        internal System.Windows.Forms.ColumnHeader ColUUID3WSST;
        internal System.Windows.Forms.ColumnHeader ColRFCSolicitante4WSST;
        internal System.Windows.Forms.ColumnHeader CoLFechaInicial5WSST;
        internal System.Windows.Forms.ColumnHeader ColFechaFinal6WSST;
        internal System.Windows.Forms.ColumnHeader ColRFCEmisor7WSST;
        internal System.Windows.Forms.ColumnHeader ColRFCReceptor8WSST;
        internal System.Windows.Forms.ColumnHeader ColTipoSolicitud9WSST;
        internal System.Windows.Forms.ColumnHeader ColEstatus10WSST;
        internal System.Windows.Forms.ColumnHeader ColPathPFX11WSST;
        internal System.Windows.Forms.ColumnHeader Colpassword12WSST;
        internal System.Windows.Forms.ColumnHeader ColFechaSolicitado13WSST;
        internal System.Windows.Forms.ColumnHeader ColTotalComprobantes14WSST;
        internal System.Windows.Forms.Panel Panel2;
        internal System.Windows.Forms.Button btnEliminar;
        internal System.Windows.Forms.Button btnActualizar;
        internal System.Windows.Forms.Button ButtonFacturasDesdeSAT;
        internal System.Windows.Forms.Button Button2;
        private System.Windows.Forms.Panel panel55;
        internal System.Windows.Forms.Button button42;
        internal System.Windows.Forms.Button button43;
        internal System.Windows.Forms.Button button44;
        internal System.Windows.Forms.Button button45;
        private System.Windows.Forms.Panel panel70;
        internal System.Windows.Forms.NumericUpDown NumericUpDown2Todos;
        internal System.Windows.Forms.Button button32;
        internal System.Windows.Forms.Button nupNumeroPaginaTodos;
        internal System.Windows.Forms.Button button34;
        internal System.Windows.Forms.Button button35;
        internal System.Windows.Forms.Label LabelPaginas_Todos;
        internal System.Windows.Forms.Button button36;
        internal System.Windows.Forms.Button button1;
        internal System.Windows.Forms.Panel panel16;
        internal System.Windows.Forms.ProgressBar pbTodos;
        public System.ComponentModel.BackgroundWorker bwWSSAT;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem zIPToolStripMenuItem;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.GroupBox gbProveedores;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Button btnBuscar;
        internal System.Windows.Forms.TextBox txtRFC;
        internal System.Windows.Forms.TextBox txtRazonSocial;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.ColumnHeader ColTipoWSST;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse1;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse2;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse3;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse4;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse5;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse6;
        private System.Windows.Forms.ToolStripMenuItem actualizarToolStripMenuItem;
        public System.Windows.Forms.Timer timerWSSAT;
        private System.Windows.Forms.Label label5;
        private Bunifu.Framework.UI.BunifuCustomDataGrid bunifuCustomDataGrid2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn Numero;
        private System.Windows.Forms.DataGridViewTextBoxColumn Folio;
        private System.Windows.Forms.DataGridViewTextBoxColumn Estatus;
        private System.Windows.Forms.ColumnHeader ColTipoComprobante;
        private System.Windows.Forms.ColumnHeader ColEstadoComprobante;
        private System.Windows.Forms.ColumnHeader ColRfcACuentaTerceros;
        private System.Windows.Forms.ColumnHeader ColUUIDBusqueda;
        private System.Windows.Forms.ColumnHeader ColComplemento;
    }
}
