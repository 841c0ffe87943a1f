namespace TalleVex.src.Formularios.Documento_SAT
{
    partial class DocumentoSATForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentoSATForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_CSF = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btEliminarTodosCSF = new Guna.UI.WinForms.GunaButton();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.bunifuImageButton6 = new Bunifu.Framework.UI.BunifuImageButton();
            this.panel13 = new System.Windows.Forms.Panel();
            this.numericUpDownCSF = new System.Windows.Forms.NumericUpDown();
            this.button4 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.lbPaginaCSF = new System.Windows.Forms.Label();
            this.button8 = new System.Windows.Forms.Button();
            this.pbCSF = new System.Windows.Forms.ProgressBar();
            this.gunaComboBox1 = new Guna.UI.WinForms.GunaComboBox();
            this.gunaButton1 = new Guna.UI.WinForms.GunaButton();
            this.bunifuCustomDataGrid1 = new Bunifu.Framework.UI.BunifuCustomDataGrid();
            this.ValidacionEstatusCSF = new System.Windows.Forms.DataGridViewImageColumn();
            this.ArchivoPathFullCSF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroCSF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FechaSolicitudCSF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RfcCSF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EstatusCSF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArchivoCSF = new System.Windows.Forms.DataGridViewImageColumn();
            this.CarpetaCSF = new System.Windows.Forms.DataGridViewImageColumn();
            this.EliminarCSF = new System.Windows.Forms.DataGridViewImageColumn();
            this.PathCSF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdConsultaCSF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel7 = new System.Windows.Forms.Panel();
            this.bunifuImageButton2 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bunifuImageButton1 = new Bunifu.Framework.UI.BunifuImageButton();
            this.bwCSF = new System.ComponentModel.BackgroundWorker();
            this.tab_OC = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btEliminarTodosOC = new Guna.UI.WinForms.GunaButton();
            this.gunaButton2 = new Guna.UI.WinForms.GunaButton();
            this.bunifuCustomDataGrid2 = new Bunifu.Framework.UI.BunifuCustomDataGrid();
            this.ValidacionEstatusOC = new System.Windows.Forms.DataGridViewImageColumn();
            this.ArchivoPathFullOC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FechaSolicitudOC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RfcOC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EstatusOC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArchivoOC = new System.Windows.Forms.DataGridViewImageColumn();
            this.CarpetaOC = new System.Windows.Forms.DataGridViewImageColumn();
            this.EliminarOC = new System.Windows.Forms.DataGridViewImageColumn();
            this.PathOC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdConsultaOC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tab_OC.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid2)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab_CSF.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton6)).BeginInit();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCSF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid1)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(962, 649);
            this.panel1.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.BackColor = System.Drawing.Color.FromArgb(2, 136, 211);
            this.panel5.Location = new System.Drawing.Point(-6, 644);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1004, 5);
            this.panel5.TabIndex = 94;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_CSF);
            this.tabControl1.Controls.Add(this.tab_OC);
            this.tabControl1.Font = new System.Drawing.Font("Calibri", 10F);
            this.tabControl1.Location = new System.Drawing.Point(2, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(959, 643);
            this.tabControl1.TabIndex = 0;
            // 
            // tab_CSF
            // 
            this.tab_CSF.BackColor = System.Drawing.Color.White;
            this.tab_CSF.Controls.Add(this.panel2);
            this.tab_CSF.Font = new System.Drawing.Font("Calibri", 10F);
            this.tab_CSF.Location = new System.Drawing.Point(4, 24);
            this.tab_CSF.Name = "tab_CSF";
            this.tab_CSF.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CSF.Size = new System.Drawing.Size(951, 615);
            this.tab_CSF.TabIndex = 0;
            this.tab_CSF.Text = "Constancia de Situación Fiscal";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.btEliminarTodosCSF);
            this.panel2.Controls.Add(this.panel10);
            this.panel2.Controls.Add(this.pbCSF);
            this.panel2.Controls.Add(this.gunaComboBox1);
            this.panel2.Controls.Add(this.gunaButton1);
            this.panel2.Controls.Add(this.bunifuCustomDataGrid1);
            this.panel2.Controls.Add(this.panel7);
            this.panel2.Location = new System.Drawing.Point(1, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(945, 615);
            this.panel2.TabIndex = 1;
            // 
            // btEliminarTodosCSF
            // 
            this.btEliminarTodosCSF.AnimationHoverSpeed = 0.07F;
            this.btEliminarTodosCSF.AnimationSpeed = 0.03F;
            this.btEliminarTodosCSF.BackColor = System.Drawing.Color.Transparent;
            this.btEliminarTodosCSF.BaseColor = System.Drawing.Color.White;
            this.btEliminarTodosCSF.BorderColor = System.Drawing.Color.Tomato;
            this.btEliminarTodosCSF.BorderSize = 1;
            this.btEliminarTodosCSF.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btEliminarTodosCSF.FocusedColor = System.Drawing.Color.Empty;
            this.btEliminarTodosCSF.Font = new System.Drawing.Font("Corbel", 9.75F);
            this.btEliminarTodosCSF.ForeColor = System.Drawing.Color.FromArgb(244, 67, 54);
            this.btEliminarTodosCSF.Image = global::TalleVex.Properties.Resources.icons8_cancel_48;
            this.btEliminarTodosCSF.ImageSize = new System.Drawing.Size(20, 20);
            this.btEliminarTodosCSF.Location = new System.Drawing.Point(284, 21);
            this.btEliminarTodosCSF.Name = "btEliminarTodosCSF";
            this.btEliminarTodosCSF.OnHoverBaseColor = System.Drawing.Color.FromArgb(244, 67, 54);
            this.btEliminarTodosCSF.OnHoverBorderColor = System.Drawing.Color.FromArgb(244, 67, 54);
            this.btEliminarTodosCSF.OnHoverForeColor = System.Drawing.Color.White;
            this.btEliminarTodosCSF.OnHoverImage = null;
            this.btEliminarTodosCSF.OnPressedColor = System.Drawing.Color.AliceBlue;
            this.btEliminarTodosCSF.Radius = 3;
            this.btEliminarTodosCSF.Size = new System.Drawing.Size(133, 35);
            this.btEliminarTodosCSF.TabIndex = 131;
            this.btEliminarTodosCSF.Text = "Eliminar todos";
            this.btEliminarTodosCSF.Click += new System.EventHandler(this.btEliminarTodosCSF_Click);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.White;
            this.panel10.Controls.Add(this.panel12);
            this.panel10.Controls.Add(this.panel13);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel10.Location = new System.Drawing.Point(0, 559);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(945, 56);
            this.panel10.TabIndex = 114;
            // 
            // panel12
            // 
            this.panel12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel12.Controls.Add(this.bunifuImageButton6);
            this.panel12.Location = new System.Drawing.Point(788, 9);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(151, 42);
            this.panel12.TabIndex = 56;
            // 
            // bunifuImageButton6
            // 
            this.bunifuImageButton6.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton6.Image = global::TalleVex.Properties.Resources.CSReporter;
            this.bunifuImageButton6.ImageActive = null;
            this.bunifuImageButton6.Location = new System.Drawing.Point(14, 4);
            this.bunifuImageButton6.Name = "bunifuImageButton6";
            this.bunifuImageButton6.Size = new System.Drawing.Size(122, 28);
            this.bunifuImageButton6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton6.TabIndex = 29;
            this.bunifuImageButton6.TabStop = false;
            this.bunifuImageButton6.Zoom = 10;
            // 
            // panel13
            // 
            this.panel13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel13.Controls.Add(this.numericUpDownCSF);
            this.panel13.Controls.Add(this.button4);
            this.panel13.Controls.Add(this.button6);
            this.panel13.Controls.Add(this.button7);
            this.panel13.Controls.Add(this.lbPaginaCSF);
            this.panel13.Controls.Add(this.button8);
            this.panel13.Location = new System.Drawing.Point(174, 9);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(617, 42);
            this.panel13.TabIndex = 55;
            // 
            // numericUpDownCSF
            // 
            this.numericUpDownCSF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownCSF.Font = new System.Drawing.Font("Calibri", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownCSF.Location = new System.Drawing.Point(531, 8);
            this.numericUpDownCSF.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numericUpDownCSF.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCSF.Name = "numericUpDownCSF";
            this.numericUpDownCSF.Size = new System.Drawing.Size(77, 25);
            this.numericUpDownCSF.TabIndex = 52;
            this.numericUpDownCSF.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCSF.Visible = false;
            // 
            // button4
            // 
            this.button4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button4.FlatAppearance.BorderSize = 0;
            this.button4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.Black;
            this.button4.Image = global::TalleVex.Properties.Resources.Play_icon;
            this.button4.Location = new System.Drawing.Point(379, 6);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(35, 26);
            this.button4.TabIndex = 47;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button6
            // 
            this.button6.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button6.FlatAppearance.BorderSize = 0;
            this.button6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button6.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button6.ForeColor = System.Drawing.Color.Black;
            this.button6.Image = global::TalleVex.Properties.Resources.Skip_backward_icon;
            this.button6.Location = new System.Drawing.Point(159, 6);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(35, 26);
            this.button6.TabIndex = 45;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button7.FlatAppearance.BorderSize = 0;
            this.button7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button7.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button7.ForeColor = System.Drawing.Color.Black;
            this.button7.Image = global::TalleVex.Properties.Resources.Play_icon_Back;
            this.button7.Location = new System.Drawing.Point(200, 6);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(35, 26);
            this.button7.TabIndex = 46;
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // lbPaginaCSF
            // 
            this.lbPaginaCSF.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lbPaginaCSF.ForeColor = System.Drawing.Color.Black;
            this.lbPaginaCSF.Location = new System.Drawing.Point(241, 11);
            this.lbPaginaCSF.Name = "lbPaginaCSF";
            this.lbPaginaCSF.Size = new System.Drawing.Size(132, 13);
            this.lbPaginaCSF.TabIndex = 49;
            this.lbPaginaCSF.Text = "0";
            this.lbPaginaCSF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button8
            // 
            this.button8.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button8.FlatAppearance.BorderSize = 0;
            this.button8.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button8.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button8.ForeColor = System.Drawing.Color.Black;
            this.button8.Image = global::TalleVex.Properties.Resources.Skip_forward_icon;
            this.button8.Location = new System.Drawing.Point(420, 6);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(35, 26);
            this.button8.TabIndex = 48;
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // pbCSF
            // 
            this.pbCSF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCSF.Location = new System.Drawing.Point(-21, -2);
            this.pbCSF.Name = "pbCSF";
            this.pbCSF.Size = new System.Drawing.Size(987, 5);
            this.pbCSF.TabIndex = 113;
            this.pbCSF.Value = 99;
            this.pbCSF.Visible = false;
            // 
            // gunaComboBox1
            // 
            this.gunaComboBox1.BackColor = System.Drawing.Color.Transparent;
            this.gunaComboBox1.BaseColor = System.Drawing.Color.White;
            this.gunaComboBox1.BorderColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaComboBox1.BorderSize = 1;
            this.gunaComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gunaComboBox1.DropDownHeight = 150;
            this.gunaComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gunaComboBox1.FocusedColor = System.Drawing.Color.Empty;
            this.gunaComboBox1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.gunaComboBox1.ForeColor = System.Drawing.Color.Black;
            this.gunaComboBox1.FormattingEnabled = true;
            this.gunaComboBox1.IntegralHeight = false;
            this.gunaComboBox1.Location = new System.Drawing.Point(793, 25);
            this.gunaComboBox1.MaxDropDownItems = 100;
            this.gunaComboBox1.Name = "gunaComboBox1";
            this.gunaComboBox1.OnHoverItemBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaComboBox1.OnHoverItemForeColor = System.Drawing.Color.White;
            this.gunaComboBox1.Radius = 2;
            this.gunaComboBox1.Size = new System.Drawing.Size(141, 24);
            this.gunaComboBox1.TabIndex = 110;
            this.gunaComboBox1.SelectedIndexChanged += new System.EventHandler(this.gunaComboBox1_SelectedIndexChanged);
            // 
            // gunaButton1
            // 
            this.gunaButton1.AnimationHoverSpeed = 0.07F;
            this.gunaButton1.AnimationSpeed = 0.03F;
            this.gunaButton1.BackColor = System.Drawing.Color.Transparent;
            this.gunaButton1.BaseColor = System.Drawing.Color.White;
            this.gunaButton1.BorderColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaButton1.BorderSize = 1;
            this.gunaButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.gunaButton1.FocusedColor = System.Drawing.Color.Empty;
            this.gunaButton1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.gunaButton1.ForeColor = System.Drawing.Color.Black;
            this.gunaButton1.Image = global::TalleVex.Properties.Resources.iconfinder_Plus_1891033__1_;
            this.gunaButton1.ImageSize = new System.Drawing.Size(20, 20);
            this.gunaButton1.Location = new System.Drawing.Point(15, 21);
            this.gunaButton1.Name = "gunaButton1";
            this.gunaButton1.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaButton1.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            this.gunaButton1.OnHoverForeColor = System.Drawing.Color.White;
            this.gunaButton1.OnHoverImage = null;
            this.gunaButton1.OnPressedColor = System.Drawing.Color.Black;
            this.gunaButton1.Radius = 7;
            this.gunaButton1.Size = new System.Drawing.Size(263, 35);
            this.gunaButton1.TabIndex = 108;
            this.gunaButton1.Text = "Descargar Constancia de Situación Fiscal";
            this.gunaButton1.Click += new System.EventHandler(this.gunaButton1_Click);
            // 
            // bunifuCustomDataGrid1
            // 
            this.bunifuCustomDataGrid1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.bunifuCustomDataGrid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.bunifuCustomDataGrid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.bunifuCustomDataGrid1.BackgroundColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.bunifuCustomDataGrid1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(27, 114, 183);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Calibri", 10F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.bunifuCustomDataGrid1.ColumnHeadersHeight = 40;
            this.bunifuCustomDataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.bunifuCustomDataGrid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ValidacionEstatusCSF,
            this.ArchivoPathFullCSF,
            this.NumeroCSF,
            this.FechaSolicitudCSF,
            this.RfcCSF,
            this.EstatusCSF,
            this.ArchivoCSF,
            this.CarpetaCSF,
            this.EliminarCSF,
            this.PathCSF,
            this.IdConsultaCSF});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Calibri", 10F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(231, 229, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.bunifuCustomDataGrid1.DefaultCellStyle = dataGridViewCellStyle3;
            this.bunifuCustomDataGrid1.DoubleBuffered = true;
            this.bunifuCustomDataGrid1.EnableHeadersVisualStyles = false;
            this.bunifuCustomDataGrid1.GridColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid1.HeaderBgColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.bunifuCustomDataGrid1.HeaderForeColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid1.Location = new System.Drawing.Point(12, 65);
            this.bunifuCustomDataGrid1.Name = "bunifuCustomDataGrid1";
            this.bunifuCustomDataGrid1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Calibri", 10F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.bunifuCustomDataGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.bunifuCustomDataGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.bunifuCustomDataGrid1.Size = new System.Drawing.Size(922, 483);
            this.bunifuCustomDataGrid1.TabIndex = 107;
            this.bunifuCustomDataGrid1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.bunifuCustomDataGrid1_CellContentClick);
            this.bunifuCustomDataGrid1.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.bunifuCustomDataGrid1_CellMouseEnter);
            // 
            // ValidacionEstatusCSF
            // 
            this.ValidacionEstatusCSF.FillWeight = 25.64103F;
            this.ValidacionEstatusCSF.HeaderText = "";
            this.ValidacionEstatusCSF.Name = "ValidacionEstatusCSF";
            this.ValidacionEstatusCSF.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ValidacionEstatusCSF.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ArchivoPathFullCSF
            // 
            this.ArchivoPathFullCSF.HeaderText = "";
            this.ArchivoPathFullCSF.Name = "ArchivoPathFullCSF";
            this.ArchivoPathFullCSF.Visible = false;
            // 
            // NumeroCSF
            // 
            this.NumeroCSF.HeaderText = "N°";
            this.NumeroCSF.Name = "NumeroCSF";
            this.NumeroCSF.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroCSF.Visible = false;
            // 
            // FechaSolicitudCSF
            // 
            this.FechaSolicitudCSF.FillWeight = 114.8718F;
            this.FechaSolicitudCSF.HeaderText = "Fecha Solicitud";
            this.FechaSolicitudCSF.Name = "FechaSolicitudCSF";
            // 
            // RfcCSF
            // 
            this.RfcCSF.FillWeight = 114.8718F;
            this.RfcCSF.HeaderText = "RFC";
            this.RfcCSF.Name = "RfcCSF";
            // 
            // EstatusCSF
            // 
            this.EstatusCSF.FillWeight = 114.8718F;
            this.EstatusCSF.HeaderText = "Estatus Solicitud";
            this.EstatusCSF.Name = "EstatusCSF";
            // 
            // ArchivoCSF
            // 
            this.ArchivoCSF.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ArchivoCSF.FillWeight = 200F;
            this.ArchivoCSF.HeaderText = "Archivo";
            this.ArchivoCSF.MinimumWidth = 80;
            this.ArchivoCSF.Name = "ArchivoCSF";
            this.ArchivoCSF.Width = 80;
            // 
            // CarpetaCSF
            // 
            this.CarpetaCSF.FillWeight = 114.8718F;
            this.CarpetaCSF.HeaderText = "Carpeta";
            this.CarpetaCSF.Name = "CarpetaCSF";
            this.CarpetaCSF.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CarpetaCSF.ToolTipText = "Modifcar";
            // 
            // EliminarCSF
            // 
            this.EliminarCSF.FillWeight = 114.8718F;
            this.EliminarCSF.HeaderText = "Eliminar";
            this.EliminarCSF.Name = "EliminarCSF";
            this.EliminarCSF.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.EliminarCSF.ToolTipText = "Eliminar";
            // 
            // PathCSF
            // 
            this.PathCSF.HeaderText = "Path";
            this.PathCSF.Name = "PathCSF";
            this.PathCSF.Visible = false;
            // 
            // IdConsultaCSF
            // 
            this.IdConsultaCSF.HeaderText = "";
            this.IdConsultaCSF.Name = "IdConsultaCSF";
            this.IdConsultaCSF.Visible = false;
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.Controls.Add(this.bunifuImageButton2);
            this.panel7.Controls.Add(this.bunifuImageButton1);
            this.panel7.Location = new System.Drawing.Point(718, 21);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(69, 35);
            this.panel7.TabIndex = 112;
            // 
            // bunifuImageButton2
            // 
            this.bunifuImageButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton2.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton2.Image = global::TalleVex.Properties.Resources.process_512;
            this.bunifuImageButton2.ImageActive = null;
            this.bunifuImageButton2.Location = new System.Drawing.Point(36, 7);
            this.bunifuImageButton2.Name = "bunifuImageButton2";
            this.bunifuImageButton2.Size = new System.Drawing.Size(29, 21);
            this.bunifuImageButton2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton2.TabIndex = 88;
            this.bunifuImageButton2.TabStop = false;
            this.bunifuImageButton2.Zoom = 10;
            this.bunifuImageButton2.Click += new System.EventHandler(this.bunifuImageButton2_Click);
            // 
            // bunifuImageButton1
            // 
            this.bunifuImageButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bunifuImageButton1.BackColor = System.Drawing.Color.White;
            this.bunifuImageButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bunifuImageButton1.Image = global::TalleVex.Properties.Resources.icons8_broom_26;
            this.bunifuImageButton1.ImageActive = null;
            this.bunifuImageButton1.Location = new System.Drawing.Point(6, 6);
            this.bunifuImageButton1.Name = "bunifuImageButton1";
            this.bunifuImageButton1.Size = new System.Drawing.Size(27, 23);
            this.bunifuImageButton1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bunifuImageButton1.TabIndex = 89;
            this.bunifuImageButton1.TabStop = false;
            this.bunifuImageButton1.Zoom = 10;
            this.bunifuImageButton1.Click += new System.EventHandler(this.bunifuImageButton1_Click);
            // 
            // bwCSF
            // 
            this.bwCSF.WorkerReportsProgress = true;
            this.bwCSF.WorkerSupportsCancellation = true;
            this.bwCSF.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwCSF_DoWork);
            this.bwCSF.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwCSF_ProgressChanged);
            this.bwCSF.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwCSF_RunWorkerCompleted);
            // 
            // tab_OC
            // 
            this.tab_OC.BackColor = System.Drawing.Color.White;
            this.tab_OC.Controls.Add(this.panel3);
            this.tab_OC.Font = new System.Drawing.Font("Calibri", 10F);
            this.tab_OC.Location = new System.Drawing.Point(4, 24);
            this.tab_OC.Name = "tab_OC";
            this.tab_OC.Padding = new System.Windows.Forms.Padding(3);
            this.tab_OC.Size = new System.Drawing.Size(951, 615);
            this.tab_OC.TabIndex = 1;
            this.tab_OC.Text = "Opinión de Cumplimiento";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.btEliminarTodosOC);
            this.panel3.Controls.Add(this.gunaButton2);
            this.panel3.Controls.Add(this.bunifuCustomDataGrid2);
            this.panel3.Location = new System.Drawing.Point(1, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(945, 615);
            this.panel3.TabIndex = 2;
            // 
            // btEliminarTodosOC
            // 
            this.btEliminarTodosOC.BackColor = System.Drawing.Color.Transparent;
            this.btEliminarTodosOC.BaseColor = System.Drawing.Color.White;
            this.btEliminarTodosOC.BorderColor = System.Drawing.Color.Tomato;
            this.btEliminarTodosOC.BorderSize = 1;
            this.btEliminarTodosOC.Font = new System.Drawing.Font("Corbel", 9.75F);
            this.btEliminarTodosOC.ForeColor = System.Drawing.Color.FromArgb(244, 67, 54);
            this.btEliminarTodosOC.Image = global::TalleVex.Properties.Resources.icons8_cancel_48;
            this.btEliminarTodosOC.ImageSize = new System.Drawing.Size(20, 20);
            this.btEliminarTodosOC.Location = new System.Drawing.Point(284, 21);
            this.btEliminarTodosOC.Name = "btEliminarTodosOC";
            this.btEliminarTodosOC.OnHoverBaseColor = System.Drawing.Color.FromArgb(244, 67, 54);
            this.btEliminarTodosOC.OnHoverForeColor = System.Drawing.Color.White;
            this.btEliminarTodosOC.Radius = 3;
            this.btEliminarTodosOC.Size = new System.Drawing.Size(133, 35);
            this.btEliminarTodosOC.TabIndex = 2;
            this.btEliminarTodosOC.Text = "Eliminar todos";
            this.btEliminarTodosOC.Click += new System.EventHandler(this.btEliminarTodosOC_Click);
            // 
            // gunaButton2
            // 
            this.gunaButton2.BackColor = System.Drawing.Color.Transparent;
            this.gunaButton2.BaseColor = System.Drawing.Color.White;
            this.gunaButton2.BorderColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaButton2.BorderSize = 1;
            this.gunaButton2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.gunaButton2.ForeColor = System.Drawing.Color.Black;
            this.gunaButton2.Image = global::TalleVex.Properties.Resources.iconfinder_Plus_1891033__1_;
            this.gunaButton2.ImageSize = new System.Drawing.Size(20, 20);
            this.gunaButton2.Location = new System.Drawing.Point(15, 21);
            this.gunaButton2.Name = "gunaButton2";
            this.gunaButton2.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaButton2.OnHoverForeColor = System.Drawing.Color.White;
            this.gunaButton2.Radius = 7;
            this.gunaButton2.Size = new System.Drawing.Size(263, 35);
            this.gunaButton2.TabIndex = 1;
            this.gunaButton2.Text = "Descargar Opinión de Cumplimiento";
            this.gunaButton2.Click += new System.EventHandler(this.gunaButton2_Click);
            // 
            // bunifuCustomDataGrid2
            // 
            this.bunifuCustomDataGrid2.AllowUserToAddRows = false;
            this.bunifuCustomDataGrid2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.bunifuCustomDataGrid2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.bunifuCustomDataGrid2.BackgroundColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.bunifuCustomDataGrid2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.bunifuCustomDataGrid2.ColumnHeadersHeight = 40;
            this.bunifuCustomDataGrid2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ValidacionEstatusOC,
            this.ArchivoPathFullOC,
            this.FechaSolicitudOC,
            this.RfcOC,
            this.EstatusOC,
            this.ArchivoOC,
            this.CarpetaOC,
            this.EliminarOC,
            this.PathOC,
            this.IdConsultaOC});
            this.bunifuCustomDataGrid2.DefaultCellStyle = dataGridViewCellStyle3;
            this.bunifuCustomDataGrid2.EnableHeadersVisualStyles = false;
            this.bunifuCustomDataGrid2.GridColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid2.HeaderBgColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.bunifuCustomDataGrid2.HeaderForeColor = System.Drawing.Color.White;
            this.bunifuCustomDataGrid2.Location = new System.Drawing.Point(12, 65);
            this.bunifuCustomDataGrid2.Name = "bunifuCustomDataGrid2";
            this.bunifuCustomDataGrid2.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.bunifuCustomDataGrid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.bunifuCustomDataGrid2.Size = new System.Drawing.Size(922, 535);
            this.bunifuCustomDataGrid2.TabIndex = 3;
            // 
            // ValidacionEstatusOC
            // 
            this.ValidacionEstatusOC.FillWeight = 25.64103F;
            this.ValidacionEstatusOC.HeaderText = "";
            this.ValidacionEstatusOC.Name = "ValidacionEstatusOC";
            // 
            // ArchivoPathFullOC
            // 
            this.ArchivoPathFullOC.HeaderText = "";
            this.ArchivoPathFullOC.Name = "ArchivoPathFullOC";
            this.ArchivoPathFullOC.Visible = false;
            // 
            // FechaSolicitudOC
            // 
            this.FechaSolicitudOC.HeaderText = "Fecha Solicitud";
            this.FechaSolicitudOC.Name = "FechaSolicitudOC";
            // 
            // RfcOC
            // 
            this.RfcOC.HeaderText = "RFC";
            this.RfcOC.Name = "RfcOC";
            // 
            // EstatusOC
            // 
            this.EstatusOC.HeaderText = "Estatus Solicitud";
            this.EstatusOC.Name = "EstatusOC";
            // 
            // ArchivoOC
            // 
            this.ArchivoOC.HeaderText = "Archivo";
            this.ArchivoOC.Name = "ArchivoOC";
            // 
            // CarpetaOC
            // 
            this.CarpetaOC.HeaderText = "Carpeta";
            this.CarpetaOC.Name = "CarpetaOC";
            // 
            // EliminarOC
            // 
            this.EliminarOC.HeaderText = "Eliminar";
            this.EliminarOC.Name = "EliminarOC";
            // 
            // PathOC
            // 
            this.PathOC.HeaderText = "Path";
            this.PathOC.Name = "PathOC";
            this.PathOC.Visible = false;
            // 
            // IdConsultaOC
            // 
            this.IdConsultaOC.HeaderText = "";
            this.IdConsultaOC.Name = "IdConsultaOC";
            this.IdConsultaOC.Visible = false;
            // 
            // DocumentoSATForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(962, 649);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocumentoSATForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Listado Constancia de Situación Fiscal";
            this.Load += new System.EventHandler(this.DocumentoSATForm_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tab_CSF.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton6)).EndInit();
            this.panel13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCSF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid1)).EndInit();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuImageButton1)).EndInit();
            this.tab_OC.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_CSF;
        private System.Windows.Forms.Panel panel2;
        private Guna.UI.WinForms.GunaComboBox gunaComboBox1;
        private Guna.UI.WinForms.GunaButton gunaButton1;
        private Bunifu.Framework.UI.BunifuCustomDataGrid bunifuCustomDataGrid1;
        private System.Windows.Forms.Panel panel7;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton2;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton1;
        internal System.Windows.Forms.Panel panel5;
        private System.ComponentModel.BackgroundWorker bwCSF;
        internal System.Windows.Forms.ProgressBar pbCSF;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel12;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton6;
        private System.Windows.Forms.Panel panel13;
        internal System.Windows.Forms.NumericUpDown numericUpDownCSF;
        internal System.Windows.Forms.Button button4;
        internal System.Windows.Forms.Button button6;
        internal System.Windows.Forms.Button button7;
        internal System.Windows.Forms.Label lbPaginaCSF;
        internal System.Windows.Forms.Button button8;
        private Guna.UI.WinForms.GunaButton btEliminarTodosCSF;
        private System.Windows.Forms.DataGridViewImageColumn ValidacionEstatusCSF;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArchivoPathFullCSF;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroCSF;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaSolicitudCSF;
        private System.Windows.Forms.DataGridViewTextBoxColumn RfcCSF;
        private System.Windows.Forms.DataGridViewTextBoxColumn EstatusCSF;
        private System.Windows.Forms.DataGridViewImageColumn ArchivoCSF;
        private System.Windows.Forms.DataGridViewImageColumn CarpetaCSF;
        private System.Windows.Forms.DataGridViewImageColumn EliminarCSF;
        private System.Windows.Forms.DataGridViewTextBoxColumn PathCSF;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdConsultaCSF;
        private System.Windows.Forms.TabPage tab_OC;
        private System.Windows.Forms.Panel panel3;
        private Guna.UI.WinForms.GunaButton btEliminarTodosOC;
        private Guna.UI.WinForms.GunaButton gunaButton2;
        private Bunifu.Framework.UI.BunifuCustomDataGrid bunifuCustomDataGrid2;
        private System.Windows.Forms.DataGridViewImageColumn ValidacionEstatusOC;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArchivoPathFullOC;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaSolicitudOC;
        private System.Windows.Forms.DataGridViewTextBoxColumn RfcOC;
        private System.Windows.Forms.DataGridViewTextBoxColumn EstatusOC;
        private System.Windows.Forms.DataGridViewImageColumn ArchivoOC;
        private System.Windows.Forms.DataGridViewImageColumn CarpetaOC;
        private System.Windows.Forms.DataGridViewImageColumn EliminarOC;
        private System.Windows.Forms.DataGridViewTextBoxColumn PathOC;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdConsultaOC;
    }
}
