namespace TalleVex.src.Formularios.Catalogos
{
    partial class FormEmpleadosCatalogos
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

        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEmpleadosCatalogos));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel27 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.bunifuImageButton9 = new Bunifu.Framework.UI.BunifuImageButton();
            this.panel29 = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.ButtonIrApagina_Local = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.NumericUpDown2SAT = new System.Windows.Forms.NumericUpDown();
            this.button8 = new System.Windows.Forms.Button();
            this.LabelPaginas_SAT = new System.Windows.Forms.Label();
            this.button11 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelBotonesTodos2 = new System.Windows.Forms.Panel();
            this.panelBotonesProveedores = new System.Windows.Forms.Panel();
            this.tsListaNegra = new System.Windows.Forms.ToolStrip();
            this.tsEliminar = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitButton6 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel49 = new System.Windows.Forms.Panel();
            this.button18 = new System.Windows.Forms.Button();
            this.gbProveedores = new System.Windows.Forms.GroupBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.txtRFC = new System.Windows.Forms.TextBox();
            this.txtRazonSocial = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lwProveedores = new System.Windows.Forms.ListView();
            this.columnHeader69 = new System.Windows.Forms.ColumnHeader();
            this.colN1Empleado = new System.Windows.Forms.ColumnHeader();
            this.colRFC2Empleado = new System.Windows.Forms.ColumnHeader();
            this.colRazónSocial3Empleado = new System.Windows.Forms.ColumnHeader();
            this.colFechaprimerafacturaensistemEmpleadoa = new System.Windows.Forms.ColumnHeader();
            this.colFechaúltimafacturaensistemaEmpleado = new System.Windows.Forms.ColumnHeader();
            this.colIsBlackList6Empleado = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copiarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rFCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.razónSocialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verEnElListadoDeLaListaNegraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel18 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panelEmpresaTodos = new System.Windows.Forms.Panel();
            this.cbEmpresaTodos = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.button25 = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.bunifuImageButton3 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton2 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton1 = new Bunifu.Framework.UI.BunifuImageButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.bunifuMaterialTextbox1 = new Bunifu.Framework.UI.BunifuMaterialTextbox();
            this.pbTodos = new System.Windows.Forms.ProgressBar();
            this.btnVerPassword = new System.Windows.Forms.Button();
            this.panel19 = new System.Windows.Forms.Panel();
            this.button19 = new System.Windows.Forms.Button();
            this.panelBusquedaProveedores = new System.Windows.Forms.Panel();
            this.txBusquedaSAT = new Bunifu.Framework.UI.BunifuMaterialTextbox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.bwEmpleados = new System.ComponentModel.BackgroundWorker();
            this.panel9 = new System.Windows.Forms.Panel();
            this.button5 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.bunifuElipse1 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.bunifuDragControl1 = new Bunifu.Framework.UI.BunifuDragControl(this.components);
            this.bunifuDragControl2 = new Bunifu.Framework.UI.BunifuDragControl(this.components);
            this.panel1.SuspendLayout();
            this.panel27.SuspendLayout();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton9)).BeginInit();
            this.panel29.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).BeginInit();
            this.panel2.SuspendLayout();
            this.panelBotonesTodos2.SuspendLayout();
            this.panelBotonesProveedores.SuspendLayout();
            this.tsListaNegra.SuspendLayout();
            this.tsEliminar.SuspendLayout();
            this.panel49.SuspendLayout();
            this.gbProveedores.SuspendLayout();
            this.panel3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel18.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panelEmpresaTodos.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel19.SuspendLayout();
            this.panelBusquedaProveedores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel9.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel27);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel18);
            this.panel1.Location = new System.Drawing.Point(0, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(806, 450);
            this.panel1.TabIndex = 0;
            // 
            // panel27
            // 
            this.panel27.Controls.Add(this.panel12);
            this.panel27.Controls.Add(this.panel29);
            this.panel27.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel27.Location = new System.Drawing.Point(0, 408);
            this.panel27.Name = "panel27";
            this.panel27.Size = new System.Drawing.Size(806, 42);
            this.panel27.TabIndex = 99;
            // 
            // panel12
            // 
            this.panel12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel12.Controls.Add(this.bunifuImageButton9);
            this.panel12.Location = new System.Drawing.Point(649, 1);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(151, 42);
            this.panel12.TabIndex = 56;
            // 
            // bunifuImageButton9
            // 
            this.bunifuImageButton9.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton9.Image = global::TalleVex.Properties.Resources.CSReporter;
            this.bunifuImageButton9.ImageActive = null;
            this.bunifuImageButton9.Location = new System.Drawing.Point(14, 4);
            this.bunifuImageButton9.Name = "bunifuImageButton9";
            this.bunifuImageButton9.Size = new System.Drawing.Size(122, 28);
            this.bunifuImageButton9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton9.TabIndex = 29;
            this.bunifuImageButton9.TabStop = false;
            this.bunifuImageButton9.Zoom = 10;
            // 
            // panel29
            // 
            this.panel29.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel29.Controls.Add(this.button4);
            this.panel29.Controls.Add(this.ButtonIrApagina_Local);
            this.panel29.Controls.Add(this.button6);
            this.panel29.Controls.Add(this.NumericUpDown2SAT);
            this.panel29.Controls.Add(this.button8);
            this.panel29.Controls.Add(this.LabelPaginas_SAT);
            this.panel29.Controls.Add(this.button11);
            this.panel29.Location = new System.Drawing.Point(151, 1);
            this.panel29.Name = "panel29";
            this.panel29.Size = new System.Drawing.Size(501, 42);
            this.panel29.TabIndex = 55;
            // 
            // button4
            // 
            this.button4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button4.FlatAppearance.BorderSize = 0;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.Black;
            this.button4.Image = global::TalleVex.Properties.Resources.Play_icon;
            this.button4.Location = new System.Drawing.Point(225, 5);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(35, 26);
            this.button4.TabIndex = 47;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // ButtonIrApagina_Local
            // 
            this.ButtonIrApagina_Local.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonIrApagina_Local.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonIrApagina_Local.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonIrApagina_Local.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonIrApagina_Local.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonIrApagina_Local.ForeColor = System.Drawing.Color.Black;
            this.ButtonIrApagina_Local.Image = global::TalleVex.Properties.Resources.preview;
            this.ButtonIrApagina_Local.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonIrApagina_Local.Location = new System.Drawing.Point(312, 4);
            this.ButtonIrApagina_Local.Name = "ButtonIrApagina_Local";
            this.ButtonIrApagina_Local.Size = new System.Drawing.Size(96, 26);
            this.ButtonIrApagina_Local.TabIndex = 50;
            this.ButtonIrApagina_Local.Text = "Ir a &página";
            this.ButtonIrApagina_Local.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonIrApagina_Local.UseVisualStyleBackColor = false;
            // 
            // button6
            // 
            this.button6.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button6.FlatAppearance.BorderSize = 0;
            this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button6.ForeColor = System.Drawing.Color.Black;
            this.button6.Image = global::TalleVex.Properties.Resources.Skip_backward_icon;
            this.button6.Location = new System.Drawing.Point(5, 5);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(35, 26);
            this.button6.TabIndex = 45;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // NumericUpDown2SAT
            // 
            this.NumericUpDown2SAT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NumericUpDown2SAT.Font = new System.Drawing.Font("Calibri", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NumericUpDown2SAT.Location = new System.Drawing.Point(414, 4);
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
            this.NumericUpDown2SAT.TabIndex = 51;
            this.NumericUpDown2SAT.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // button8
            // 
            this.button8.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button8.FlatAppearance.BorderSize = 0;
            this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button8.ForeColor = System.Drawing.Color.Black;
            this.button8.Image = global::TalleVex.Properties.Resources.Play_icon_Back;
            this.button8.Location = new System.Drawing.Point(46, 5);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(35, 26);
            this.button8.TabIndex = 46;
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // LabelPaginas_SAT
            // 
            this.LabelPaginas_SAT.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.LabelPaginas_SAT.ForeColor = System.Drawing.Color.Black;
            this.LabelPaginas_SAT.Location = new System.Drawing.Point(87, 10);
            this.LabelPaginas_SAT.Name = "LabelPaginas_SAT";
            this.LabelPaginas_SAT.Size = new System.Drawing.Size(132, 13);
            this.LabelPaginas_SAT.TabIndex = 49;
            this.LabelPaginas_SAT.Text = "0";
            this.LabelPaginas_SAT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button11
            // 
            this.button11.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button11.FlatAppearance.BorderSize = 0;
            this.button11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button11.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button11.ForeColor = System.Drawing.Color.Black;
            this.button11.Image = global::TalleVex.Properties.Resources.Skip_forward_icon;
            this.button11.Location = new System.Drawing.Point(266, 5);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(35, 26);
            this.button11.TabIndex = 48;
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.panelBotonesTodos2);
            this.panel2.Controls.Add(this.gbProveedores);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Location = new System.Drawing.Point(0, 47);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(806, 356);
            this.panel2.TabIndex = 98;
            // 
            // panelBotonesTodos2
            // 
            this.panelBotonesTodos2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBotonesTodos2.BackColor = System.Drawing.Color.Transparent;
            this.panelBotonesTodos2.Controls.Add(this.panelBotonesProveedores);
            this.panelBotonesTodos2.Location = new System.Drawing.Point(9, 3);
            this.panelBotonesTodos2.Name = "panelBotonesTodos2";
            this.panelBotonesTodos2.Size = new System.Drawing.Size(784, 40);
            this.panelBotonesTodos2.TabIndex = 93;
            // 
            // panelBotonesProveedores
            // 
            this.panelBotonesProveedores.Controls.Add(this.tsListaNegra);
            this.panelBotonesProveedores.Controls.Add(this.tsEliminar);
            this.panelBotonesProveedores.Controls.Add(this.panel49);
            this.panelBotonesProveedores.Location = new System.Drawing.Point(1, -1);
            this.panelBotonesProveedores.Name = "panelBotonesProveedores";
            this.panelBotonesProveedores.Size = new System.Drawing.Size(774, 36);
            this.panelBotonesProveedores.TabIndex = 0;
            // 
            // tsListaNegra
            // 
            this.tsListaNegra.BackColor = System.Drawing.SystemColors.Control;
            this.tsListaNegra.Dock = System.Windows.Forms.DockStyle.None;
            this.tsListaNegra.Enabled = false;
            this.tsListaNegra.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButton6});
            this.tsListaNegra.Location = new System.Drawing.Point(104, 7);
            this.tsListaNegra.Name = "tsListaNegra";
            this.tsListaNegra.Size = new System.Drawing.Size(112, 25);
            this.tsListaNegra.TabIndex = 33;
            this.tsListaNegra.Text = "toolStrip2";
            // 
            // toolStripSplitButton6
            // 
            this.toolStripSplitButton6.AccessibleRole = System.Windows.Forms.AccessibleRole.Alert;
            this.toolStripSplitButton6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripMenuItem10});
            this.toolStripSplitButton6.Font = new System.Drawing.Font("Calibri", 8.4F);
            this.toolStripSplitButton6.Image = global::TalleVex.Properties.Resources.icons8_pirata_50;
            this.toolStripSplitButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton6.Name = "toolStripSplitButton6";
            this.toolStripSplitButton6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripSplitButton6.RightToLeftAutoMirrorImage = true;
            this.toolStripSplitButton6.Size = new System.Drawing.Size(100, 22);
            this.toolStripSplitButton6.Text = "Lista Negra";
            this.toolStripSplitButton6.ButtonClick += new System.EventHandler(this.toolStripSplitButton6_ButtonClick);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Image = global::TalleVex.Properties.Resources.icons8_pirata_50;
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(241, 22);
            this.toolStripMenuItem9.Text = "Consulta por RFC seleccionado";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Image = global::TalleVex.Properties.Resources.icons8_pirata_50;
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(241, 22);
            this.toolStripMenuItem10.Text = "Consulta por todos los RFCs";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.toolStripMenuItem10_Click);
            // 
            // tsEliminar
            // 
            this.tsEliminar.BackColor = System.Drawing.SystemColors.Control;
            this.tsEliminar.Dock = System.Windows.Forms.DockStyle.None;
            this.tsEliminar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButton1});
            this.tsEliminar.Location = new System.Drawing.Point(220, 7);
            this.tsEliminar.Name = "tsEliminar";
            this.tsEliminar.Size = new System.Drawing.Size(96, 25);
            this.tsEliminar.TabIndex = 34;
            this.tsEliminar.Text = "toolStrip3";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.toolStripSplitButton1.Font = new System.Drawing.Font("Calibri", 8.4F);
            this.toolStripSplitButton1.Image = global::TalleVex.Properties.Resources.icons8_delete_bin_48;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(84, 22);
            this.toolStripSplitButton1.Text = "Eliminar";
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::TalleVex.Properties.Resources.icons8_delete_bin_48;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(241, 22);
            this.toolStripMenuItem1.Text = "Eliminar empleado seleccionado";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = global::TalleVex.Properties.Resources.icons8_delete_bin_48;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(241, 22);
            this.toolStripMenuItem2.Text = "Eliminar todos los empleados";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // panel49
            // 
            this.panel49.Controls.Add(this.button18);
            this.panel49.Location = new System.Drawing.Point(3, 3);
            this.panel49.Name = "panel49";
            this.panel49.Size = new System.Drawing.Size(98, 31);
            this.panel49.TabIndex = 1;
            // 
            // button18
            // 
            this.button18.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button18.BackColor = System.Drawing.SystemColors.Control;
            this.button18.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.button18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button18.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button18.ForeColor = System.Drawing.Color.Black;
            this.button18.Image = global::TalleVex.Properties.Resources.excel3;
            this.button18.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button18.Location = new System.Drawing.Point(5, 3);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(88, 24);
            this.button18.TabIndex = 37;
            this.button18.Text = "    &Reporte";
            this.button18.UseVisualStyleBackColor = false;
            this.button18.Click += new System.EventHandler(this.button18_Click);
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
            this.gbProveedores.Location = new System.Drawing.Point(3, 73);
            this.gbProveedores.Name = "gbProveedores";
            this.gbProveedores.Size = new System.Drawing.Size(775, 67);
            this.gbProveedores.TabIndex = 50;
            this.gbProveedores.TabStop = false;
            this.gbProveedores.Visible = false;
            // 
            // Label2
            // 
            this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(281, 25);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(79, 14);
            this.Label2.TabIndex = 30;
            this.Label2.Text = "Razón Social:";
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
            this.btnBuscar.Location = new System.Drawing.Point(618, 23);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(115, 24);
            this.btnBuscar.TabIndex = 8;
            this.btnBuscar.Text = "    &Buscar";
            this.btnBuscar.UseVisualStyleBackColor = false;
            this.btnBuscar.Click += new System.EventHandler(this.btnBuscar_Click);
            // 
            // txtRFC
            // 
            this.txtRFC.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtRFC.Location = new System.Drawing.Point(128, 23);
            this.txtRFC.Name = "txtRFC";
            this.txtRFC.Size = new System.Drawing.Size(142, 20);
            this.txtRFC.TabIndex = 2;
            // 
            // txtRazonSocial
            // 
            this.txtRazonSocial.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtRazonSocial.Location = new System.Drawing.Point(361, 23);
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.Size = new System.Drawing.Size(142, 20);
            this.txtRazonSocial.TabIndex = 0;
            // 
            // Label7
            // 
            this.Label7.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label7.AutoSize = true;
            this.Label7.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label7.Location = new System.Drawing.Point(91, 26);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(29, 14);
            this.Label7.TabIndex = 2;
            this.Label7.Text = "RFC:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lwProveedores);
            this.panel3.Location = new System.Drawing.Point(13, 44);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(781, 306);
            this.panel3.TabIndex = 28;
            // 
            // lwProveedores
            // 
            this.lwProveedores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lwProveedores.BackColor = System.Drawing.SystemColors.Window;
            this.lwProveedores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader69,
            this.colN1Empleado,
            this.colRFC2Empleado,
            this.colRazónSocial3Empleado,
            this.colFechaprimerafacturaensistemEmpleadoa,
            this.colFechaúltimafacturaensistemaEmpleado,
            this.colIsBlackList6Empleado});
            this.lwProveedores.ContextMenuStrip = this.contextMenuStrip1;
            this.lwProveedores.Font = new System.Drawing.Font("Calibri", 10.3F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lwProveedores.FullRowSelect = true;
            this.lwProveedores.GridLines = true;
            this.lwProveedores.HideSelection = false;
            this.lwProveedores.Location = new System.Drawing.Point(3, 4);
            this.lwProveedores.MultiSelect = false;
            this.lwProveedores.Name = "lwProveedores";
            this.lwProveedores.ShowItemToolTips = true;
            this.lwProveedores.Size = new System.Drawing.Size(775, 296);
            this.lwProveedores.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lwProveedores.TabIndex = 27;
            this.lwProveedores.UseCompatibleStateImageBehavior = false;
            this.lwProveedores.View = System.Windows.Forms.View.Details;
            this.lwProveedores.VirtualListSize = 1;
            this.lwProveedores.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lwProveedores_ColumnClick);
            this.lwProveedores.SelectedIndexChanged += new System.EventHandler(this.lwProveedores_SelectedIndexChanged);
            // 
            // columnHeader69
            // 
            this.columnHeader69.Text = "";
            this.columnHeader69.Width = 0;
            // 
            // colN1Empleado
            // 
            this.colN1Empleado.Text = "N°";
            this.colN1Empleado.Width = 40;
            // 
            // colRFC2Empleado
            // 
            this.colRFC2Empleado.Tag = "RFC";
            this.colRFC2Empleado.Text = "RFC";
            this.colRFC2Empleado.Width = 150;
            // 
            // colRazónSocial3Empleado
            // 
            this.colRazónSocial3Empleado.Text = "Razón Social";
            this.colRazónSocial3Empleado.Width = 200;
            // 
            // colFechaprimerafacturaensistemEmpleadoa
            // 
            this.colFechaprimerafacturaensistemEmpleadoa.Text = "Fecha primera factura en sistema";
            this.colFechaprimerafacturaensistemEmpleadoa.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colFechaprimerafacturaensistemEmpleadoa.Width = 188;
            // 
            // colFechaúltimafacturaensistemaEmpleado
            // 
            this.colFechaúltimafacturaensistemaEmpleado.Text = "Fecha última factura en sistema";
            this.colFechaúltimafacturaensistemaEmpleado.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colFechaúltimafacturaensistemaEmpleado.Width = 188;
            // 
            // colIsBlackList6Empleado
            // 
            this.colIsBlackList6Empleado.Text = "IsBlackList";
            this.colIsBlackList6Empleado.Width = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copiarToolStripMenuItem,
            this.verEnElListadoDeLaListaNegraToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(247, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // copiarToolStripMenuItem
            // 
            this.copiarToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rFCToolStripMenuItem,
            this.razónSocialToolStripMenuItem});
            this.copiarToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar;
            this.copiarToolStripMenuItem.Name = "copiarToolStripMenuItem";
            this.copiarToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.copiarToolStripMenuItem.Text = "Copiar";
            // 
            // rFCToolStripMenuItem
            // 
            this.rFCToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar;
            this.rFCToolStripMenuItem.Name = "rFCToolStripMenuItem";
            this.rFCToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.rFCToolStripMenuItem.Text = "RFC";
            this.rFCToolStripMenuItem.Click += new System.EventHandler(this.rFCToolStripMenuItem_Click);
            // 
            // razónSocialToolStripMenuItem
            // 
            this.razónSocialToolStripMenuItem.Image = global::TalleVex.Properties.Resources.copiar;
            this.razónSocialToolStripMenuItem.Name = "razónSocialToolStripMenuItem";
            this.razónSocialToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.razónSocialToolStripMenuItem.Text = "Razón Social";
            this.razónSocialToolStripMenuItem.Click += new System.EventHandler(this.razónSocialToolStripMenuItem_Click);
            // 
            // verEnElListadoDeLaListaNegraToolStripMenuItem
            // 
            this.verEnElListadoDeLaListaNegraToolStripMenuItem.Image = global::TalleVex.Properties.Resources.icons8_pirata_50;
            this.verEnElListadoDeLaListaNegraToolStripMenuItem.Name = "verEnElListadoDeLaListaNegraToolStripMenuItem";
            this.verEnElListadoDeLaListaNegraToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.verEnElListadoDeLaListaNegraToolStripMenuItem.Text = "Ver en el listado de la Lista Negra";
            this.verEnElListadoDeLaListaNegraToolStripMenuItem.Click += new System.EventHandler(this.verEnElListadoDeLaListaNegraToolStripMenuItem_Click);
            // 
            // panel18
            // 
            this.panel18.BackColor = System.Drawing.Color.White;
            this.panel18.Controls.Add(this.panel4);
            this.panel18.Controls.Add(this.pbTodos);
            this.panel18.Controls.Add(this.btnVerPassword);
            this.panel18.Controls.Add(this.panel19);
            this.panel18.Controls.Add(this.panelBusquedaProveedores);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(806, 52);
            this.panel18.TabIndex = 93;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel8);
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.button1);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(806, 52);
            this.panel4.TabIndex = 97;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.Controls.Add(this.panelEmpresaTodos);
            this.panel8.Controls.Add(this.button3);
            this.panel8.Controls.Add(this.button25);
            this.panel8.Location = new System.Drawing.Point(200, 9);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(265, 36);
            this.panel8.TabIndex = 102;
            // 
            // panelEmpresaTodos
            // 
            this.panelEmpresaTodos.Controls.Add(this.cbEmpresaTodos);
            this.panelEmpresaTodos.Controls.Add(this.label1);
            this.panelEmpresaTodos.Location = new System.Drawing.Point(28, 3);
            this.panelEmpresaTodos.Name = "panelEmpresaTodos";
            this.panelEmpresaTodos.Size = new System.Drawing.Size(172, 31);
            this.panelEmpresaTodos.TabIndex = 87;
            this.panelEmpresaTodos.Visible = false;
            // 
            // cbEmpresaTodos
            // 
            this.cbEmpresaTodos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbEmpresaTodos.BackColor = System.Drawing.Color.White;
            this.cbEmpresaTodos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEmpresaTodos.Font = new System.Drawing.Font("Calibri", 9F);
            this.cbEmpresaTodos.FormattingEnabled = true;
            this.cbEmpresaTodos.Items.AddRange(new object[] {
            "Todos"});
            this.cbEmpresaTodos.Location = new System.Drawing.Point(52, 2);
            this.cbEmpresaTodos.Name = "cbEmpresaTodos";
            this.cbEmpresaTodos.Size = new System.Drawing.Size(117, 22);
            this.cbEmpresaTodos.TabIndex = 61;
            this.cbEmpresaTodos.SelectedIndexChanged += new System.EventHandler(this.cbEmpresaTodos_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(-2, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 14);
            this.label1.TabIndex = 60;
            this.label1.Text = "Empresa: ";
            // 
            // button3
            // 
            this.button3.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Image = global::TalleVex.Properties.Resources.iconfinder_circle_add_226591;
            this.button3.Location = new System.Drawing.Point(3, 6);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(21, 26);
            this.button3.TabIndex = 80;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button25
            // 
            this.button25.BackColor = System.Drawing.Color.Transparent;
            this.button25.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button25.Image = global::TalleVex.Properties.Resources.iconfinder_less_1315084;
            this.button25.Location = new System.Drawing.Point(3, 5);
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size(21, 26);
            this.button25.TabIndex = 86;
            this.button25.UseVisualStyleBackColor = false;
            this.button25.Visible = false;
            this.button25.Click += new System.EventHandler(this.button25_Click);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.bunifuImageButton3);
            this.panel7.Controls.Add(this.bunifuImageButton2);
            this.panel7.Controls.Add(this.bunifuImageButton1);
            this.panel7.Location = new System.Drawing.Point(528, 10);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(97, 36);
            this.panel7.TabIndex = 100;
            // 
            // bunifuImageButton3
            // 
            this.bunifuImageButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton3.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton3.Image = global::TalleVex.Properties.Resources.iconfinder_ic_invert_colors_on_48px_352462__1_;
            this.bunifuImageButton3.ImageActive = null;
            this.bunifuImageButton3.Location = new System.Drawing.Point(9, 6);
            this.bunifuImageButton3.Name = "bunifuImageButton3";
            this.bunifuImageButton3.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton3.TabIndex = 91;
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
            this.bunifuImageButton2.Location = new System.Drawing.Point(66, 7);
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
            this.bunifuImageButton1.Location = new System.Drawing.Point(38, 6);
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
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(0, 33);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(816, 5);
            this.progressBar1.TabIndex = 96;
            this.progressBar1.Value = 99;
            this.progressBar1.Visible = false;
            // 
            // button1
            // 
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(206, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(21, 26);
            this.button1.TabIndex = 80;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.button2);
            this.panel5.Location = new System.Drawing.Point(16, 10);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(190, 30);
            this.panel5.TabIndex = 0;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Calibri Light", 8.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Image = global::TalleVex.Properties.Resources.icons8_búsqueda_de_propiedad_24;
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.Location = new System.Drawing.Point(3, 6);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(181, 24);
            this.button2.TabIndex = 73;
            this.button2.Text = "    &Mostrar búsqueda avanzada";
            this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.Controls.Add(this.bunifuMaterialTextbox1);
            this.panel6.Location = new System.Drawing.Point(591, 12);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(205, 31);
            this.panel6.TabIndex = 78;
            // 
            // bunifuMaterialTextbox1
            // 
            this.bunifuMaterialTextbox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bunifuMaterialTextbox1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.bunifuMaterialTextbox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.bunifuMaterialTextbox1.ForeColor = System.Drawing.Color.Gray;
            this.bunifuMaterialTextbox1.HintForeColor = System.Drawing.Color.Empty;
            this.bunifuMaterialTextbox1.HintText = "";
            this.bunifuMaterialTextbox1.isPassword = false;
            this.bunifuMaterialTextbox1.LineFocusedColor = System.Drawing.Color.Blue;
            this.bunifuMaterialTextbox1.LineIdleColor = System.Drawing.Color.Gray;
            this.bunifuMaterialTextbox1.LineMouseHoverColor = System.Drawing.Color.Blue;
            this.bunifuMaterialTextbox1.LineThickness = 2;
            this.bunifuMaterialTextbox1.Location = new System.Drawing.Point(41, 4);
            this.bunifuMaterialTextbox1.Margin = new System.Windows.Forms.Padding(4);
            this.bunifuMaterialTextbox1.Name = "bunifuMaterialTextbox1";
            this.bunifuMaterialTextbox1.Size = new System.Drawing.Size(158, 22);
            this.bunifuMaterialTextbox1.TabIndex = 43;
            this.bunifuMaterialTextbox1.Text = " Buscar...";
            this.bunifuMaterialTextbox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.bunifuMaterialTextbox1.OnValueChanged += new System.EventHandler(this.bunifuMaterialTextbox1_OnValueChanged);
            this.bunifuMaterialTextbox1.Enter += new System.EventHandler(this.bunifuMaterialTextbox1_Enter);
            this.bunifuMaterialTextbox1.MouseHover += new System.EventHandler(this.bunifuMaterialTextbox1_MouseHover);
            // 
            // pbTodos
            // 
            this.pbTodos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTodos.Location = new System.Drawing.Point(0, 1);
            this.pbTodos.Name = "pbTodos";
            this.pbTodos.Size = new System.Drawing.Size(806, 5);
            this.pbTodos.TabIndex = 96;
            this.pbTodos.Value = 99;
            this.pbTodos.Visible = false;
            // 
            // btnVerPassword
            // 
            this.btnVerPassword.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnVerPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVerPassword.Location = new System.Drawing.Point(206, 15);
            this.btnVerPassword.Name = "btnVerPassword";
            this.btnVerPassword.Size = new System.Drawing.Size(21, 26);
            this.btnVerPassword.TabIndex = 80;
            this.btnVerPassword.UseVisualStyleBackColor = true;
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.button19);
            this.panel19.Location = new System.Drawing.Point(16, 12);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(190, 30);
            this.panel19.TabIndex = 0;
            // 
            // button19
            // 
            this.button19.BackColor = System.Drawing.SystemColors.Control;
            this.button19.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.button19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button19.ForeColor = System.Drawing.Color.Black;
            this.button19.Image = global::TalleVex.Properties.Resources.icons8_búsqueda_de_propiedad_24;
            this.button19.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button19.Location = new System.Drawing.Point(3, 6);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(181, 24);
            this.button19.TabIndex = 73;
            this.button19.Text = "    &Mostrar búsqueda avanzada";
            this.button19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button19.UseVisualStyleBackColor = false;
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // panelBusquedaProveedores
            // 
            this.panelBusquedaProveedores.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBusquedaProveedores.Controls.Add(this.txBusquedaSAT);
            this.panelBusquedaProveedores.Controls.Add(this.pictureBox2);
            this.panelBusquedaProveedores.Location = new System.Drawing.Point(594, 17);
            this.panelBusquedaProveedores.Name = "panelBusquedaProveedores";
            this.panelBusquedaProveedores.Size = new System.Drawing.Size(205, 31);
            this.panelBusquedaProveedores.TabIndex = 78;
            // 
            // txBusquedaSAT
            // 
            this.txBusquedaSAT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txBusquedaSAT.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txBusquedaSAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.txBusquedaSAT.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txBusquedaSAT.HintForeColor = System.Drawing.Color.Empty;
            this.txBusquedaSAT.HintText = "";
            this.txBusquedaSAT.isPassword = false;
            this.txBusquedaSAT.LineFocusedColor = System.Drawing.Color.Blue;
            this.txBusquedaSAT.LineIdleColor = System.Drawing.Color.Gray;
            this.txBusquedaSAT.LineMouseHoverColor = System.Drawing.Color.Blue;
            this.txBusquedaSAT.LineThickness = 2;
            this.txBusquedaSAT.Location = new System.Drawing.Point(41, 4);
            this.txBusquedaSAT.Margin = new System.Windows.Forms.Padding(4);
            this.txBusquedaSAT.Name = "txBusquedaSAT";
            this.txBusquedaSAT.Size = new System.Drawing.Size(158, 22);
            this.txBusquedaSAT.TabIndex = 43;
            this.txBusquedaSAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txBusquedaSAT.OnValueChanged += new System.EventHandler(this.txBusquedaSAT_OnValueChanged);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = global::TalleVex.Properties.Resources.preview;
            this.pictureBox2.Location = new System.Drawing.Point(9, 4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(30, 22);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 42;
            this.pictureBox2.TabStop = false;
            // 
            // panel16
            // 
            this.panel16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(166)))), ((int)(((byte)(214)))));
            this.panel16.Location = new System.Drawing.Point(0, 488);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(819, 5);
            this.panel16.TabIndex = 95;
            // 
            // bwEmpleados
            // 
            this.bwEmpleados.WorkerReportsProgress = true;
            this.bwEmpleados.WorkerSupportsCancellation = true;
            this.bwEmpleados.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwEmpleados_DoWork);
            this.bwEmpleados.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwEmpleados_ProgressChanged_1);
            this.bwEmpleados.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwEmpleados_RunWorkerCompleted_1);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(136)))), ((int)(((byte)(211)))));
            this.panel9.Controls.Add(this.button5);
            this.panel9.Controls.Add(this.button9);
            this.panel9.Controls.Add(this.label3);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(809, 33);
            this.panel9.TabIndex = 60;
            // 
            // button5
            // 
            this.button5.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5.Image = global::TalleVex.Properties.Resources.formas_y_simbolos__2_;
            this.button5.Location = new System.Drawing.Point(767, -11);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(46, 53);
            this.button5.TabIndex = 99;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button9
            // 
            this.button9.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button9.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button9.ForeColor = System.Drawing.Color.Black;
            this.button9.Image = global::TalleVex.Properties.Resources.formas_y_simbolos__2_;
            this.button9.Location = new System.Drawing.Point(905, 0);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(33, 30);
            this.button9.TabIndex = 98;
            this.button9.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(4, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(187, 20);
            this.label3.TabIndex = 12;
            this.label3.Text = "Catálogo de Empleados";
            // 
            // bunifuElipse1
            // 
            this.bunifuElipse1.ElipseRadius = 10;
            this.bunifuElipse1.TargetControl = this;
            // 
            // bunifuDragControl1
            // 
            this.bunifuDragControl1.Fixed = true;
            this.bunifuDragControl1.Horizontal = true;
            this.bunifuDragControl1.TargetControl = this.panel9;
            this.bunifuDragControl1.Vertical = true;
            // 
            // bunifuDragControl2
            // 
            this.bunifuDragControl2.Fixed = true;
            this.bunifuDragControl2.Horizontal = true;
            this.bunifuDragControl2.TargetControl = this.label3;
            this.bunifuDragControl2.Vertical = true;
            // 
            // FormEmpleadosCatalogos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(809, 494);
            this.Controls.Add(this.panel16);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormEmpleadosCatalogos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Empleados";
            this.Load += new System.EventHandler(this.FormEmpleadosCatalogos_Load);
            this.panel1.ResumeLayout(false);
            this.panel27.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton9)).EndInit();
            this.panel29.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown2SAT)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panelBotonesTodos2.ResumeLayout(false);
            this.panelBotonesProveedores.ResumeLayout(false);
            this.panelBotonesProveedores.PerformLayout();
            this.tsListaNegra.ResumeLayout(false);
            this.tsListaNegra.PerformLayout();
            this.tsEliminar.ResumeLayout(false);
            this.tsEliminar.PerformLayout();
            this.panel49.ResumeLayout(false);
            this.gbProveedores.ResumeLayout(false);
            this.gbProveedores.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panelEmpresaTodos.ResumeLayout(false);
            this.panelEmpresaTodos.PerformLayout();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel19.ResumeLayout(false);
            this.panelBusquedaProveedores.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel18;
        internal System.Windows.Forms.ProgressBar pbTodos;
        internal System.Windows.Forms.Button btnVerPassword;
        private System.Windows.Forms.Panel panel19;
        internal System.Windows.Forms.Button button19;
        private System.Windows.Forms.Panel panelBusquedaProveedores;
        private Bunifu.Framework.UI.BunifuMaterialTextbox txBusquedaSAT;
        internal System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelBotonesTodos2;
        private System.Windows.Forms.Panel panelBotonesProveedores;
        internal System.Windows.Forms.ToolStrip tsListaNegra;
        internal System.Windows.Forms.ToolStrip tsEliminar;
        internal System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        internal System.Windows.Forms.ToolStripSplitButton toolStripSplitButton6;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.Panel panel49;
        internal System.Windows.Forms.Button button18;
        internal System.Windows.Forms.GroupBox gbProveedores;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Button btnBuscar;
        internal System.Windows.Forms.TextBox txtRFC;
        internal System.Windows.Forms.TextBox txtRazonSocial;
        internal System.Windows.Forms.Label Label7;
        private System.Windows.Forms.Panel panel3;
        internal System.Windows.Forms.ListView lwProveedores;
        internal System.Windows.Forms.ColumnHeader columnHeader69;
        internal System.Windows.Forms.ColumnHeader colN1Empleado;
        internal System.Windows.Forms.ColumnHeader colRFC2Empleado;
        internal System.Windows.Forms.ColumnHeader colRazónSocial3Empleado;
        internal System.Windows.Forms.ColumnHeader colFechaprimerafacturaensistemEmpleadoa;
        internal System.Windows.Forms.ColumnHeader colFechaúltimafacturaensistemaEmpleado;
        private System.Windows.Forms.Panel panel27;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel panel29;
        internal System.Windows.Forms.Button button4;
        internal System.Windows.Forms.Button ButtonIrApagina_Local;
        internal System.Windows.Forms.Button button6;
        internal System.Windows.Forms.NumericUpDown NumericUpDown2SAT;
        internal System.Windows.Forms.Button button8;
        internal System.Windows.Forms.Label LabelPaginas_SAT;
        internal System.Windows.Forms.Button button11;
        private System.ComponentModel.BackgroundWorker bwEmpleados;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copiarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rFCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem razónSocialToolStripMenuItem;
        internal System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Panel panel4;
        internal System.Windows.Forms.ProgressBar progressBar1;
        internal System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel5;
        internal System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel6;
        private Bunifu.Framework.UI.BunifuMaterialTextbox bunifuMaterialTextbox1;
        private System.Windows.Forms.Panel panel7;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton2;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton1;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton9;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panelEmpresaTodos;
        public System.Windows.Forms.ComboBox cbEmpresaTodos;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Button button25;
        internal System.Windows.Forms.Button button3;
        private System.Windows.Forms.ToolStripMenuItem verEnElListadoDeLaListaNegraToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader colIsBlackList6Empleado;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton3;
        private System.Windows.Forms.Panel panel9;
        internal System.Windows.Forms.Button button5;
        internal System.Windows.Forms.Button button9;
        private System.Windows.Forms.Label label3;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse1;
        private Bunifu.Framework.UI.BunifuDragControl bunifuDragControl1;
        private Bunifu.Framework.UI.BunifuDragControl bunifuDragControl2;
    }
}
