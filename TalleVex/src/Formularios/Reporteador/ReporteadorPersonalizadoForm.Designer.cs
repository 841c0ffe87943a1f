namespace TalleVex.src.Formularios.Reporteador
{
    partial class ReporteadorPersonalizadoForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReporteadorPersonalizadoForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.button8 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gunaButton1 = new Guna.UI.WinForms.GunaButton();
            this.gunaButton2 = new Guna.UI.WinForms.GunaButton();
            this.panel16 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.listBoxCFDIRelacionados = new System.Windows.Forms.ListBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.listBoxNomina = new System.Windows.Forms.ListBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.listBoxPagos = new System.Windows.Forms.ListBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.gunaComboBox1 = new Guna.UI.WinForms.GunaComboBox();
            this.gunaButton4 = new Guna.UI.WinForms.GunaButton();
            this.gunaButton3 = new Guna.UI.WinForms.GunaButton();
            this.ButtonDown = new System.Windows.Forms.Button();
            this.ButtonArriba = new System.Windows.Forms.Button();
            this.ButtonIzquierda = new System.Windows.Forms.Button();
            this.ButtonDerecha = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.listBoxConcepto = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listBoxSeleccionadas = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBoxComprobante = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.rbXlsx = new System.Windows.Forms.RadioButton();
            this.rbCsv = new System.Windows.Forms.RadioButton();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.gunaButton5 = new Guna.UI.WinForms.GunaButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.botonImportarExportar = new Guna.UI.WinForms.GunaButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.botonEliminar = new Guna.UI.WinForms.GunaButton();
            this.comboBoxRFC = new Guna.UI.WinForms.GunaComboBox();
            this.bunifuElipse1 = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(920, 640);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.groupBox6);
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(920, 640);
            this.panel2.TabIndex = 3;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(2, 136, 211);
            this.panel5.Controls.Add(this.button8);
            this.panel5.Controls.Add(this.label7);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(920, 34);
            this.panel5.TabIndex = 115;
            // 
            // button8
            // 
            this.button8.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button8.Image = global::TalleVex.Properties.Resources.formas_y_simbolos__2_;
            this.button8.Location = new System.Drawing.Point(887, -4);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(34, 43);
            this.button8.TabIndex = 100;
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(4, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(208, 20);
            this.label7.TabIndex = 12;
            this.label7.Text = "Reporteador Personalizado";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView1);
            this.panel3.Location = new System.Drawing.Point(14, 528);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(892, 40);
            this.panel3.TabIndex = 20;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(892, 40);
            this.dataGridView1.TabIndex = 10;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel4.Controls.Add(this.gunaButton1);
            this.panel4.Controls.Add(this.gunaButton2);
            this.panel4.Controls.Add(this.panel16);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 576);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(920, 64);
            this.panel4.TabIndex = 9;
            // 
            // gunaButton1
            // 
            this.gunaButton1.AnimationHoverSpeed = 0.07F;
            this.gunaButton1.AnimationSpeed = 0.03F;
            this.gunaButton1.BackColor = System.Drawing.Color.Transparent;
            this.gunaButton1.BaseColor = System.Drawing.Color.White;
            this.gunaButton1.BorderColor = System.Drawing.Color.Gray;
            this.gunaButton1.BorderSize = 1;
            this.gunaButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gunaButton1.FocusedColor = System.Drawing.Color.Empty;
            this.gunaButton1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.gunaButton1.ForeColor = System.Drawing.Color.Black;
            this.gunaButton1.Image = null;
            this.gunaButton1.ImageSize = new System.Drawing.Size(20, 20);
            this.gunaButton1.Location = new System.Drawing.Point(642, 15);
            this.gunaButton1.Name = "gunaButton1";
            this.gunaButton1.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaButton1.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            this.gunaButton1.OnHoverForeColor = System.Drawing.Color.White;
            this.gunaButton1.OnHoverImage = null;
            this.gunaButton1.OnPressedColor = System.Drawing.Color.Black;
            this.gunaButton1.Radius = 5;
            this.gunaButton1.Size = new System.Drawing.Size(213, 33);
            this.gunaButton1.TabIndex = 118;
            this.gunaButton1.Text = "Generar Reporte";
            this.gunaButton1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gunaButton1.Click += new System.EventHandler(this.gunaButton1_Click);
            // 
            // gunaButton2
            // 
            this.gunaButton2.AnimationHoverSpeed = 0.07F;
            this.gunaButton2.AnimationSpeed = 0.03F;
            this.gunaButton2.BackColor = System.Drawing.Color.Transparent;
            this.gunaButton2.BaseColor = System.Drawing.Color.White;
            this.gunaButton2.BorderColor = System.Drawing.Color.Gray;
            this.gunaButton2.BorderSize = 1;
            this.gunaButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gunaButton2.FocusedColor = System.Drawing.Color.Empty;
            this.gunaButton2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.gunaButton2.ForeColor = System.Drawing.Color.Black;
            this.gunaButton2.Image = null;
            this.gunaButton2.ImageSize = new System.Drawing.Size(20, 20);
            this.gunaButton2.Location = new System.Drawing.Point(66, 15);
            this.gunaButton2.Name = "gunaButton2";
            this.gunaButton2.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaButton2.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            this.gunaButton2.OnHoverForeColor = System.Drawing.Color.White;
            this.gunaButton2.OnHoverImage = null;
            this.gunaButton2.OnPressedColor = System.Drawing.Color.Black;
            this.gunaButton2.Radius = 5;
            this.gunaButton2.Size = new System.Drawing.Size(213, 33);
            this.gunaButton2.TabIndex = 117;
            this.gunaButton2.Text = "Previsualización Columnas";
            this.gunaButton2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gunaButton2.Click += new System.EventHandler(this.gunaButton2_Click);
            // 
            // panel16
            // 
            this.panel16.BackColor = System.Drawing.Color.FromArgb(2, 136, 211);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel16.Location = new System.Drawing.Point(0, 59);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(920, 5);
            this.panel16.TabIndex = 116;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox14);
            this.groupBox6.Controls.Add(this.groupBox5);
            this.groupBox6.Controls.Add(this.groupBox11);
            this.groupBox6.Controls.Add(this.groupBox12);
            this.groupBox6.Controls.Add(this.groupBox8);
            this.groupBox6.Controls.Add(this.gunaButton4);
            this.groupBox6.Controls.Add(this.gunaButton3);
            this.groupBox6.Controls.Add(this.ButtonDown);
            this.groupBox6.Controls.Add(this.ButtonArriba);
            this.groupBox6.Controls.Add(this.ButtonIzquierda);
            this.groupBox6.Controls.Add(this.ButtonDerecha);
            this.groupBox6.Controls.Add(this.groupBox4);
            this.groupBox6.Controls.Add(this.groupBox2);
            this.groupBox6.Controls.Add(this.groupBox1);
            this.groupBox6.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.groupBox6.Location = new System.Drawing.Point(13, 46);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(605, 478);
            this.groupBox6.TabIndex = 19;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Favor de seleccionar las columnas para la generación del reporte";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.listBoxCFDIRelacionados);
            this.groupBox14.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox14.Location = new System.Drawing.Point(6, 436);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(252, 169);
            this.groupBox14.TabIndex = 125;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Listado de columnas nivel CFDI Relacionados";
            this.groupBox14.Visible = false;
            // 
            // listBoxCFDIRelacionados
            // 
            this.listBoxCFDIRelacionados.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxCFDIRelacionados.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxCFDIRelacionados.FormattingEnabled = true;
            this.listBoxCFDIRelacionados.ItemHeight = 15;
            this.listBoxCFDIRelacionados.Location = new System.Drawing.Point(11, 39);
            this.listBoxCFDIRelacionados.Name = "listBoxCFDIRelacionados";
            this.listBoxCFDIRelacionados.Size = new System.Drawing.Size(231, 105);
            this.listBoxCFDIRelacionados.TabIndex = 3;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.listBoxNomina);
            this.groupBox5.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox5.Location = new System.Drawing.Point(4, 438);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(252, 169);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Listado de columnas nivel nómina";
            this.groupBox5.Visible = false;
            // 
            // listBoxNomina
            // 
            this.listBoxNomina.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxNomina.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxNomina.FormattingEnabled = true;
            this.listBoxNomina.ItemHeight = 15;
            this.listBoxNomina.Items.AddRange(new object[] {
            "Tipo Nomina",
            "Fecha de Pago",
            "Fecha Inicial de Pago",
            "Fecha Final de Pago",
            "Numero de Dias Pagados",
            "Total de Percepciones",
            "Total de Deducciones",
            "Total de Otros Pagos",
            "Origen Recurso (Emisor)",
            "Curp (Emisor)",
            "Registro Patronal (Emisor)",
            "RFC Patron Origen (Emisor)",
            "Curp (Receptor)",
            "NumSeguridadSocial (Receptor)",
            "FechaInicioRelLaboral (Receptor)",
            "Antigüedad (Receptor)",
            "TipoContrato (Receptor)",
            "Sindicalizado (Receptor)",
            "TipoJornada (Receptor)",
            "TipoRegimen (Receptor)",
            "NumEmpleado (Receptor)",
            "Departamento (Receptor)",
            "Puesto (Receptor)",
            "RiesgoPuesto (Receptor)",
            "PeriodicidadPago (Receptor)",
            "Banco (Receptor)",
            "CuentaBancaria (Receptor)",
            "SalarioBaseCotApor (Receptor)",
            "SalarioDiarioIntegrado (Receptor)",
            "ClaveEntFed (Receptor)"});
            this.listBoxNomina.Location = new System.Drawing.Point(10, 17);
            this.listBoxNomina.Name = "listBoxNomina";
            this.listBoxNomina.Size = new System.Drawing.Size(231, 135);
            this.listBoxNomina.TabIndex = 2;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.listBoxPagos);
            this.groupBox11.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox11.Location = new System.Drawing.Point(11, 436);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(252, 169);
            this.groupBox11.TabIndex = 4;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Listado de columnas nivel pagos";
            this.groupBox11.Visible = false;
            // 
            // listBoxPagos
            // 
            this.listBoxPagos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxPagos.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxPagos.FormattingEnabled = true;
            this.listBoxPagos.ItemHeight = 15;
            this.listBoxPagos.Items.AddRange(new object[] {
            "Número de Operación",
            "RFC Emisor Cuenta Ordinaria",
            "Nombre Banco Ordinario Exterior",
            "Cuenta Ordenante",
            "RFC Emisor Cuenta Beneficiario",
            "Cuenta beneficiario",
            "Tipo de Cadena de Pago",
            "Certificado de Pago",
            "Cadena de Pago",
            "Sello de Pago"});
            this.listBoxPagos.Location = new System.Drawing.Point(10, 17);
            this.listBoxPagos.Name = "listBoxPagos";
            this.listBoxPagos.Size = new System.Drawing.Size(231, 135);
            this.listBoxPagos.TabIndex = 2;
            // 
            // groupBox12
            // 
            this.groupBox12.Location = new System.Drawing.Point(23, 265);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(252, 169);
            this.groupBox12.TabIndex = 124;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "groupBox12";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.gunaComboBox1);
            this.groupBox8.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox8.Location = new System.Drawing.Point(12, 204);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(252, 60);
            this.groupBox8.TabIndex = 4;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Selecciona un nivel para más columnas ";
            // 
            // gunaComboBox1
            // 
            this.gunaComboBox1.BackColor = System.Drawing.Color.Transparent;
            this.gunaComboBox1.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.gunaComboBox1.BorderColor = System.Drawing.Color.Silver;
            this.gunaComboBox1.BorderSize = 1;
            this.gunaComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gunaComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gunaComboBox1.FocusedColor = System.Drawing.Color.Empty;
            this.gunaComboBox1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.gunaComboBox1.ForeColor = System.Drawing.Color.Black;
            this.gunaComboBox1.FormattingEnabled = true;
            this.gunaComboBox1.Items.AddRange(new object[] {
            "Selecciona un nivel...",
            "Nivel Concepto",
            "Nivel Nómina",
            "Nivel Pagos",
            "Nivel CFDI Relacionados"});
            this.gunaComboBox1.Location = new System.Drawing.Point(11, 23);
            this.gunaComboBox1.Name = "gunaComboBox1";
            this.gunaComboBox1.OnHoverItemBaseColor = System.Drawing.Color.FromArgb(1, 135, 210);
            this.gunaComboBox1.OnHoverItemForeColor = System.Drawing.Color.White;
            this.gunaComboBox1.Radius = 3;
            this.gunaComboBox1.Size = new System.Drawing.Size(231, 26);
            this.gunaComboBox1.TabIndex = 7;
            this.gunaComboBox1.SelectedIndexChanged += new System.EventHandler(this.gunaComboBox1_SelectedIndexChanged);
            // 
            // gunaButton4
            // 
            this.gunaButton4.AnimationHoverSpeed = 0.07F;
            this.gunaButton4.AnimationSpeed = 0.03F;
            this.gunaButton4.BackColor = System.Drawing.Color.Transparent;
            this.gunaButton4.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.gunaButton4.BorderColor = System.Drawing.Color.Gray;
            this.gunaButton4.BorderSize = 1;
            this.gunaButton4.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gunaButton4.FocusedColor = System.Drawing.Color.Empty;
            this.gunaButton4.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.gunaButton4.ForeColor = System.Drawing.Color.Black;
            this.gunaButton4.Image = global::TalleVex.Properties.Resources.right_circular_512;
            this.gunaButton4.ImageAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.gunaButton4.ImageSize = new System.Drawing.Size(20, 20);
            this.gunaButton4.Location = new System.Drawing.Point(11, 440);
            this.gunaButton4.Name = "gunaButton4";
            this.gunaButton4.OnHoverBaseColor = System.Drawing.Color.WhiteSmoke;
            this.gunaButton4.OnHoverBorderColor = System.Drawing.Color.Gray;
            this.gunaButton4.OnHoverForeColor = System.Drawing.Color.Black;
            this.gunaButton4.OnHoverImage = null;
            this.gunaButton4.OnPressedColor = System.Drawing.Color.Transparent;
            this.gunaButton4.Radius = 3;
            this.gunaButton4.Size = new System.Drawing.Size(252, 30);
            this.gunaButton4.TabIndex = 123;
            this.gunaButton4.Text = "Pasar todas las columnas          ";
            this.gunaButton4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gunaButton4.Click += new System.EventHandler(this.gunaButton4_Click);
            // 
            // gunaButton3
            // 
            this.gunaButton3.AnimationHoverSpeed = 0.07F;
            this.gunaButton3.AnimationSpeed = 0.03F;
            this.gunaButton3.BackColor = System.Drawing.Color.Transparent;
            this.gunaButton3.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.gunaButton3.BorderColor = System.Drawing.Color.Gray;
            this.gunaButton3.BorderSize = 1;
            this.gunaButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gunaButton3.FocusedColor = System.Drawing.Color.Empty;
            this.gunaButton3.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.gunaButton3.ForeColor = System.Drawing.Color.Black;
            this.gunaButton3.Image = global::TalleVex.Properties.Resources.left_circular_512;
            this.gunaButton3.ImageSize = new System.Drawing.Size(20, 20);
            this.gunaButton3.Location = new System.Drawing.Point(306, 440);
            this.gunaButton3.Name = "gunaButton3";
            this.gunaButton3.OnHoverBaseColor = System.Drawing.Color.WhiteSmoke;
            this.gunaButton3.OnHoverBorderColor = System.Drawing.Color.Gray;
            this.gunaButton3.OnHoverForeColor = System.Drawing.Color.Black;
            this.gunaButton3.OnHoverImage = null;
            this.gunaButton3.OnPressedColor = System.Drawing.Color.Transparent;
            this.gunaButton3.Radius = 3;
            this.gunaButton3.Size = new System.Drawing.Size(252, 30);
            this.gunaButton3.TabIndex = 122;
            this.gunaButton3.Text = "Quitar todas las columnas        ";
            this.gunaButton3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gunaButton3.Click += new System.EventHandler(this.gunaButton3_Click_1);
            // 
            // ButtonDown
            // 
            this.ButtonDown.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonDown.FlatAppearance.BorderSize = 0;
            this.ButtonDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.ButtonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDown.Image = global::TalleVex.Properties.Resources.down_circular_512;
            this.ButtonDown.Location = new System.Drawing.Point(567, 260);
            this.ButtonDown.Name = "ButtonDown";
            this.ButtonDown.Size = new System.Drawing.Size(24, 24);
            this.ButtonDown.TabIndex = 16;
            this.ButtonDown.UseVisualStyleBackColor = true;
            this.ButtonDown.Click += new System.EventHandler(this.ButtonDown_Click);
            // 
            // ButtonArriba
            // 
            this.ButtonArriba.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonArriba.FlatAppearance.BorderSize = 0;
            this.ButtonArriba.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonArriba.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.ButtonArriba.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonArriba.Image = global::TalleVex.Properties.Resources.up_circular_512;
            this.ButtonArriba.Location = new System.Drawing.Point(567, 201);
            this.ButtonArriba.Name = "ButtonArriba";
            this.ButtonArriba.Size = new System.Drawing.Size(24, 24);
            this.ButtonArriba.TabIndex = 15;
            this.ButtonArriba.UseVisualStyleBackColor = true;
            this.ButtonArriba.Click += new System.EventHandler(this.ButtonArriba_Click);
            // 
            // ButtonIzquierda
            // 
            this.ButtonIzquierda.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonIzquierda.FlatAppearance.BorderSize = 0;
            this.ButtonIzquierda.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonIzquierda.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.ButtonIzquierda.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonIzquierda.Image = global::TalleVex.Properties.Resources.left_circular_512;
            this.ButtonIzquierda.Location = new System.Drawing.Point(272, 260);
            this.ButtonIzquierda.Name = "ButtonIzquierda";
            this.ButtonIzquierda.Size = new System.Drawing.Size(24, 24);
            this.ButtonIzquierda.TabIndex = 14;
            this.ButtonIzquierda.UseVisualStyleBackColor = true;
            this.ButtonIzquierda.Click += new System.EventHandler(this.ButtonIzquierda_Click);
            // 
            // ButtonDerecha
            // 
            this.ButtonDerecha.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonDerecha.FlatAppearance.BorderSize = 0;
            this.ButtonDerecha.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonDerecha.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.ButtonDerecha.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDerecha.Image = global::TalleVex.Properties.Resources.right_circular_512;
            this.ButtonDerecha.Location = new System.Drawing.Point(272, 201);
            this.ButtonDerecha.Name = "ButtonDerecha";
            this.ButtonDerecha.Size = new System.Drawing.Size(24, 24);
            this.ButtonDerecha.TabIndex = 13;
            this.ButtonDerecha.UseVisualStyleBackColor = true;
            this.ButtonDerecha.Click += new System.EventHandler(this.ButtonDerecha_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.listBoxConcepto);
            this.groupBox4.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox4.Location = new System.Drawing.Point(12, 266);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(252, 169);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Listado de columnas nivel conceptos";
            this.groupBox4.Visible = false;
            // 
            // listBoxConcepto
            // 
            this.listBoxConcepto.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxConcepto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxConcepto.FormattingEnabled = true;
            this.listBoxConcepto.HorizontalScrollbar = true;
            this.listBoxConcepto.ItemHeight = 15;
            this.listBoxConcepto.Items.AddRange(new object[] {
            "Cantidad",
            "Clave Producto Servicio",
            "Clave Unidad",
            "Descripción",
            "Descuento",
            "Importe",
            "IVA",
            "Número Identificación",
            "Objeto de Impuesto",
            "Valor Unitario"});
            this.listBoxConcepto.Location = new System.Drawing.Point(10, 14);
            this.listBoxConcepto.Name = "listBoxConcepto";
            this.listBoxConcepto.Size = new System.Drawing.Size(231, 150);
            this.listBoxConcepto.Sorted = true;
            this.listBoxConcepto.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listBoxSeleccionadas);
            this.groupBox2.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox2.Location = new System.Drawing.Point(306, 27);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(252, 405);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Columnas seleccionadas";
            // 
            // listBoxSeleccionadas
            // 
            this.listBoxSeleccionadas.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxSeleccionadas.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxSeleccionadas.FormattingEnabled = true;
            this.listBoxSeleccionadas.HorizontalScrollbar = true;
            this.listBoxSeleccionadas.ItemHeight = 15;
            this.listBoxSeleccionadas.Location = new System.Drawing.Point(9, 21);
            this.listBoxSeleccionadas.Name = "listBoxSeleccionadas";
            this.listBoxSeleccionadas.Size = new System.Drawing.Size(234, 375);
            this.listBoxSeleccionadas.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBoxComprobante);
            this.groupBox1.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox1.Location = new System.Drawing.Point(12, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(252, 175);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Listado de columnas nivel comprobante";
            // 
            // listBoxComprobante
            // 
            this.listBoxComprobante.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxComprobante.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxComprobante.FormattingEnabled = true;
            this.listBoxComprobante.HorizontalScrollbar = true;
            this.listBoxComprobante.ItemHeight = 15;
            this.listBoxComprobante.Items.AddRange(new object[] {
            "Año",
            "Condiciones de Pago",
            "Descripción",
            "Descuento",
            "Domicilio Fiscal Receptor",
            "Estatus",
            "Exportación",
            "Factura Global",
            "Fecha Emisión",
            "Fecha Timbrado",
            "Folio",
            "Forma de Pago",
            "Lugar Expedición",
            "Meses",
            "Método de Pago",
            "Moneda",
            "Moneda",
            "Motivo de Descuento",
            "Movimiento",
            "PACCertificador",
            "Periodicidad",
            "Razón Social Emisor",
            "Razón Social Receptor",
            "Régimen Fiscal Emisor",
            "Régimen Fiscal Receptor",
            "RFC Emisor",
            "RFC Receptor",
            "Serie",
            "SubTotal",
            "Tipo de Cambio",
            "Tipo de Cambio",
            "Tipo de Comprobante",
            "Total",
            "Total Impuestos Retenidos",
            "Total Impuestos Trasladados",
            "Total Retenido IEPS",
            "Total Retenido ISR",
            "Total Retenido IVA",
            "Total Trasladado IEPS",
            "Total Trasladado IVA",
            "Uso CFDI",
            "UUID",
            "Versión"});
            this.listBoxComprobante.Location = new System.Drawing.Point(10, 16);
            this.listBoxComprobante.Name = "listBoxComprobante";
            this.listBoxComprobante.Size = new System.Drawing.Size(236, 150);
            this.listBoxComprobante.Sorted = true;
            this.listBoxComprobante.TabIndex = 2;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox15);
            this.groupBox3.Controls.Add(this.groupBox13);
            this.groupBox3.Controls.Add(this.groupBox10);
            this.groupBox3.Controls.Add(this.groupBox7);
            this.groupBox3.Controls.Add(this.groupBox9);
            this.groupBox3.Location = new System.Drawing.Point(3, 30);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(914, 545);
            this.groupBox3.TabIndex = 116;
            this.groupBox3.TabStop = false;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.rbXlsx);
            this.groupBox15.Controls.Add(this.rbCsv);
            this.groupBox15.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox15.Location = new System.Drawing.Point(624, 345);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(279, 64);
            this.groupBox15.TabIndex = 102;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Formato";
            // 
            // rbXlsx
            // 
            this.rbXlsx.AutoSize = true;
            this.rbXlsx.Checked = true;
            this.rbXlsx.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbXlsx.Location = new System.Drawing.Point(39, 28);
            this.rbXlsx.Name = "rbXlsx";
            this.rbXlsx.Size = new System.Drawing.Size(50, 22);
            this.rbXlsx.TabIndex = 2;
            this.rbXlsx.TabStop = true;
            this.rbXlsx.Tag = "";
            this.rbXlsx.Text = "xlsx";
            this.rbXlsx.UseVisualStyleBackColor = true;
            this.rbXlsx.CheckedChanged += new System.EventHandler(this.rbXlsx_CheckedChanged);
            // 
            // rbCsv
            // 
            this.rbCsv.AutoSize = true;
            this.rbCsv.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCsv.Location = new System.Drawing.Point(190, 27);
            this.rbCsv.Name = "rbCsv";
            this.rbCsv.Size = new System.Drawing.Size(45, 22);
            this.rbCsv.TabIndex = 75;
            this.rbCsv.Text = "csv";
            this.rbCsv.UseVisualStyleBackColor = true;
            this.rbCsv.CheckedChanged += new System.EventHandler(this.rbCsv_CheckedChanged);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.gunaButton5);
            this.groupBox13.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox13.Location = new System.Drawing.Point(624, 417);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(279, 77);
            this.groupBox13.TabIndex = 123;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Guardar en la lista de los predefinidos";
            // 
            // gunaButton5
            // 
            this.gunaButton5.AnimationHoverSpeed = 0.07F;
            this.gunaButton5.AnimationSpeed = 0.03F;
            this.gunaButton5.BackColor = System.Drawing.Color.Transparent;
            this.gunaButton5.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.gunaButton5.BorderColor = System.Drawing.Color.Gray;
            this.gunaButton5.BorderSize = 1;
            this.gunaButton5.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gunaButton5.FocusedColor = System.Drawing.Color.Empty;
            this.gunaButton5.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.gunaButton5.ForeColor = System.Drawing.Color.Black;
            this.gunaButton5.Image = null;
            this.gunaButton5.ImageSize = new System.Drawing.Size(20, 20);
            this.gunaButton5.Location = new System.Drawing.Point(56, 29);
            this.gunaButton5.Name = "gunaButton5";
            this.gunaButton5.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.gunaButton5.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            this.gunaButton5.OnHoverForeColor = System.Drawing.Color.White;
            this.gunaButton5.OnHoverImage = null;
            this.gunaButton5.OnPressedColor = System.Drawing.Color.Black;
            this.gunaButton5.Radius = 2;
            this.gunaButton5.Size = new System.Drawing.Size(153, 28);
            this.gunaButton5.TabIndex = 122;
            this.gunaButton5.Text = "Guardar reporte";
            this.gunaButton5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gunaButton5.Click += new System.EventHandler(this.gunaButton5_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.botonImportarExportar);
            this.groupBox10.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox10.Location = new System.Drawing.Point(624, 169);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(279, 87);
            this.groupBox10.TabIndex = 122;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Importar | Exportar Layout";
            // 
            // botonImportarExportar
            // 
            this.botonImportarExportar.AnimationHoverSpeed = 0.07F;
            this.botonImportarExportar.AnimationSpeed = 0.03F;
            this.botonImportarExportar.BackColor = System.Drawing.Color.Transparent;
            this.botonImportarExportar.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.botonImportarExportar.BorderColor = System.Drawing.Color.Gray;
            this.botonImportarExportar.BorderSize = 1;
            this.botonImportarExportar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.botonImportarExportar.FocusedColor = System.Drawing.Color.Empty;
            this.botonImportarExportar.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.botonImportarExportar.ForeColor = System.Drawing.Color.Black;
            this.botonImportarExportar.Image = null;
            this.botonImportarExportar.ImageSize = new System.Drawing.Size(20, 20);
            this.botonImportarExportar.Location = new System.Drawing.Point(66, 37);
            this.botonImportarExportar.Name = "botonImportarExportar";
            this.botonImportarExportar.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.botonImportarExportar.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            this.botonImportarExportar.OnHoverForeColor = System.Drawing.Color.White;
            this.botonImportarExportar.OnHoverImage = null;
            this.botonImportarExportar.OnPressedColor = System.Drawing.Color.Black;
            this.botonImportarExportar.Radius = 2;
            this.botonImportarExportar.Size = new System.Drawing.Size(153, 28);
            this.botonImportarExportar.TabIndex = 121;
            this.botonImportarExportar.Text = "Importar | Exportar";
            this.botonImportarExportar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.botonImportarExportar.Click += new System.EventHandler(this.botonImportarExportar_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.txtPath);
            this.groupBox7.Controls.Add(this.button4);
            this.groupBox7.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox7.Location = new System.Drawing.Point(624, 263);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(279, 78);
            this.groupBox7.TabIndex = 88;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Ruta del Reporte";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(6, 33);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(229, 23);
            this.txtPath.TabIndex = 6;
            // 
            // button4
            // 
            this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button4.FlatAppearance.BorderSize = 0;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Image = global::TalleVex.Properties.Resources.carpeta_abierta_variante_blanco_y_negro__1_;
            this.button4.Location = new System.Drawing.Point(241, 32);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(31, 24);
            this.button4.TabIndex = 5;
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click_1);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.botonEliminar);
            this.groupBox9.Controls.Add(this.comboBoxRFC);
            this.groupBox9.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox9.Location = new System.Drawing.Point(624, 15);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(279, 145);
            this.groupBox9.TabIndex = 102;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Reportes Predefinidos";
            // 
            // botonEliminar
            // 
            this.botonEliminar.AnimationHoverSpeed = 0.07F;
            this.botonEliminar.AnimationSpeed = 0.03F;
            this.botonEliminar.BackColor = System.Drawing.Color.Transparent;
            this.botonEliminar.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.botonEliminar.BorderColor = System.Drawing.Color.Gray;
            this.botonEliminar.BorderSize = 1;
            this.botonEliminar.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.botonEliminar.FocusedColor = System.Drawing.Color.Empty;
            this.botonEliminar.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.botonEliminar.ForeColor = System.Drawing.Color.Black;
            this.botonEliminar.Image = null;
            this.botonEliminar.ImageSize = new System.Drawing.Size(20, 20);
            this.botonEliminar.Location = new System.Drawing.Point(67, 100);
            this.botonEliminar.Name = "botonEliminar";
            this.botonEliminar.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            this.botonEliminar.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            this.botonEliminar.OnHoverForeColor = System.Drawing.Color.White;
            this.botonEliminar.OnHoverImage = null;
            this.botonEliminar.OnPressedColor = System.Drawing.Color.Black;
            this.botonEliminar.Radius = 2;
            this.botonEliminar.Size = new System.Drawing.Size(153, 28);
            this.botonEliminar.TabIndex = 122;
            this.botonEliminar.Text = "Eliminar Seleccionado";
            this.botonEliminar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.botonEliminar.Click += new System.EventHandler(this.gunaButton3_Click);
            // 
            // comboBoxRFC
            // 
            this.comboBoxRFC.BackColor = System.Drawing.Color.Transparent;
            this.comboBoxRFC.BaseColor = System.Drawing.Color.WhiteSmoke;
            this.comboBoxRFC.BorderColor = System.Drawing.Color.Silver;
            this.comboBoxRFC.BorderSize = 1;
            this.comboBoxRFC.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxRFC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRFC.FocusedColor = System.Drawing.Color.Empty;
            this.comboBoxRFC.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.comboBoxRFC.ForeColor = System.Drawing.Color.Black;
            this.comboBoxRFC.FormattingEnabled = true;
            this.comboBoxRFC.Location = new System.Drawing.Point(16, 41);
            this.comboBoxRFC.Name = "comboBoxRFC";
            this.comboBoxRFC.OnHoverItemBaseColor = System.Drawing.Color.FromArgb(1, 135, 210);
            this.comboBoxRFC.OnHoverItemForeColor = System.Drawing.Color.White;
            this.comboBoxRFC.Radius = 3;
            this.comboBoxRFC.Size = new System.Drawing.Size(246, 26);
            this.comboBoxRFC.TabIndex = 6;
            this.comboBoxRFC.SelectedIndexChanged += new System.EventHandler(this.comboBoxRFC_SelectedIndexChanged);
            // 
            // bunifuElipse1
            // 
            this.bunifuElipse1.ElipseRadius = 7;
            this.bunifuElipse1.TargetControl = this;
            // 
            // ReporteadorPersonalizadoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 640);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ReporteadorPersonalizadoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reporteador Personalizado";
            this.Load += new System.EventHandler(this.ReporteadorPersonalizadoForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ListBox listBoxNomina;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListBox listBoxConcepto;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox listBoxSeleccionadas;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox listBoxComprobante;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label7;
        internal System.Windows.Forms.Button button8;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse1;
        internal System.Windows.Forms.Button ButtonDown;
        internal System.Windows.Forms.Button ButtonArriba;
        internal System.Windows.Forms.Button ButtonIzquierda;
        internal System.Windows.Forms.Button ButtonDerecha;
        private System.Windows.Forms.GroupBox groupBox3;
        internal System.Windows.Forms.Panel panel16;
        private Guna.UI.WinForms.GunaButton gunaButton2;
        private Guna.UI.WinForms.GunaButton gunaButton1;
        private System.Windows.Forms.GroupBox groupBox7;
        internal System.Windows.Forms.TextBox txtPath;
        internal System.Windows.Forms.Button button4;
        private System.Windows.Forms.GroupBox groupBox9;
        private Guna.UI.WinForms.GunaComboBox comboBoxRFC;
        private Guna.UI.WinForms.GunaButton botonImportarExportar;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox13;
        private Guna.UI.WinForms.GunaButton botonEliminar;
        private Guna.UI.WinForms.GunaButton gunaButton4;
        private Guna.UI.WinForms.GunaButton gunaButton3;
        private Guna.UI.WinForms.GunaButton gunaButton5;
        private System.Windows.Forms.GroupBox groupBox8;
        private Guna.UI.WinForms.GunaComboBox gunaComboBox1;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.ListBox listBoxPagos;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.ListBox listBoxCFDIRelacionados;
        internal System.Windows.Forms.GroupBox groupBox15;
        internal System.Windows.Forms.RadioButton rbXlsx;
        internal System.Windows.Forms.RadioButton rbCsv;
    }
}
