namespace TalleVex.src.Formularios.Configuraciones
{
    partial class CUBloqueo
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMovimiento = new System.Windows.Forms.GroupBox();
            this.cbEmitido = new Bunifu.Framework.UI.BunifuCheckbox();
            this.cbRecibido = new Bunifu.Framework.UI.BunifuCheckbox();
            this.tbEmitido = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.tbRecibido = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.bunifuCustomLabel7 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.gbTipoComprobante = new System.Windows.Forms.GroupBox();
            this.bunifuCustomLabel8 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.cbImpuestosRetenidosIVA = new Bunifu.Framework.UI.BunifuCheckbox();
            this.bunifuCustomLabel5 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.cbNomina = new Bunifu.Framework.UI.BunifuCheckbox();
            this.cbPago = new Bunifu.Framework.UI.BunifuCheckbox();
            this.cbTraslado = new Bunifu.Framework.UI.BunifuCheckbox();
            this.cbIngreso = new Bunifu.Framework.UI.BunifuCheckbox();
            this.cbEgreso = new Bunifu.Framework.UI.BunifuCheckbox();
            this.bunifuCustomLabel3 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.bunifuCustomLabel4 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.bunifuCustomLabel1 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.bunifuCustomLabel2 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.gbEmpresas = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ListBoxCarpetasUsadas = new System.Windows.Forms.ListBox();
            this.ButtonIzquierda = new System.Windows.Forms.Button();
            this.ButtonDerecha = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ListBoxCarpetasNoUsadas = new System.Windows.Forms.ListBox();
            this.cbActivar = new Bunifu.Framework.UI.BunifuCheckbox();
            this.bunifuCustomLabel6 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRetencion = new Bunifu.Framework.UI.BunifuCheckbox();
            this.bunifuCustomLabel9 = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.panel1.SuspendLayout();
            this.gbMovimiento.SuspendLayout();
            this.gbTipoComprobante.SuspendLayout();
            this.gbEmpresas.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.gbMovimiento);
            this.panel1.Controls.Add(this.bunifuCustomLabel7);
            this.panel1.Controls.Add(this.gbTipoComprobante);
            this.panel1.Controls.Add(this.gbEmpresas);
            this.panel1.Controls.Add(this.cbActivar);
            this.panel1.Controls.Add(this.bunifuCustomLabel6);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(548, 652);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // gbMovimiento
            // 
            this.gbMovimiento.Controls.Add(this.cbEmitido);
            this.gbMovimiento.Controls.Add(this.cbRecibido);
            this.gbMovimiento.Controls.Add(this.tbEmitido);
            this.gbMovimiento.Controls.Add(this.tbRecibido);
            this.gbMovimiento.Font = new System.Drawing.Font("Calibri", 11F);
            this.gbMovimiento.Location = new System.Drawing.Point(28, 535);
            this.gbMovimiento.Name = "gbMovimiento";
            this.gbMovimiento.Size = new System.Drawing.Size(484, 84);
            this.gbMovimiento.TabIndex = 15;
            this.gbMovimiento.TabStop = false;
            this.gbMovimiento.Text = "2. Selecciona el tipo de movimiento a bloquear al hacer consultas o descargas\"";
            // 
            // cbEmitido
            // 
            this.cbEmitido.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbEmitido.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbEmitido.Checked = false;
            this.cbEmitido.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbEmitido.ForeColor = System.Drawing.Color.White;
            this.cbEmitido.Location = new System.Drawing.Point(35, 48);
            this.cbEmitido.Margin = new System.Windows.Forms.Padding(4);
            this.cbEmitido.Name = "cbEmitido";
            this.cbEmitido.Size = new System.Drawing.Size(20, 20);
            this.cbEmitido.TabIndex = 0;
            this.cbEmitido.OnChange += new System.EventHandler(this.cbEmitido_OnChange);
            // 
            // cbRecibido
            // 
            this.cbRecibido.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbRecibido.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbRecibido.Checked = false;
            this.cbRecibido.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbRecibido.ForeColor = System.Drawing.Color.White;
            this.cbRecibido.Location = new System.Drawing.Point(344, 46);
            this.cbRecibido.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cbRecibido.Name = "cbRecibido";
            this.cbRecibido.Size = new System.Drawing.Size(20, 20);
            this.cbRecibido.TabIndex = 2;
            this.cbRecibido.OnChange += new System.EventHandler(this.cbRecibido_OnChange);
            // 
            // tbEmitido
            // 
            this.tbEmitido.AutoSize = true;
            this.tbEmitido.Location = new System.Drawing.Point(57, 48);
            this.tbEmitido.Name = "tbEmitido";
            this.tbEmitido.Size = new System.Drawing.Size(55, 18);
            this.tbEmitido.TabIndex = 1;
            this.tbEmitido.Text = "Emitido";
            // 
            // tbRecibido
            // 
            this.tbRecibido.AutoSize = true;
            this.tbRecibido.Location = new System.Drawing.Point(367, 46);
            this.tbRecibido.Name = "tbRecibido";
            this.tbRecibido.Size = new System.Drawing.Size(62, 18);
            this.tbRecibido.TabIndex = 3;
            this.tbRecibido.Text = "Recibido";
            // 
            // bunifuCustomLabel7
            // 
            this.bunifuCustomLabel7.AutoSize = true;
            this.bunifuCustomLabel7.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bunifuCustomLabel7.Location = new System.Drawing.Point(13, 630);
            this.bunifuCustomLabel7.Name = "bunifuCustomLabel7";
            this.bunifuCustomLabel7.Size = new System.Drawing.Size(519, 15);
            this.bunifuCustomLabel7.TabIndex = 14;
            this.bunifuCustomLabel7.Text = "Nota: Esta nueva configuración no afectará los CFDIs que se hayan procesado anteriormente\"";
            // 
            // gbTipoComprobante
            // 
            this.gbTipoComprobante.Controls.Add(this.bunifuCustomLabel9);
            this.gbTipoComprobante.Controls.Add(this.cbRetencion);
            this.gbTipoComprobante.Controls.Add(this.bunifuCustomLabel8);
            this.gbTipoComprobante.Controls.Add(this.cbImpuestosRetenidosIVA);
            this.gbTipoComprobante.Controls.Add(this.bunifuCustomLabel5);
            this.gbTipoComprobante.Controls.Add(this.cbNomina);
            this.gbTipoComprobante.Controls.Add(this.cbPago);
            this.gbTipoComprobante.Controls.Add(this.cbTraslado);
            this.gbTipoComprobante.Controls.Add(this.cbIngreso);
            this.gbTipoComprobante.Controls.Add(this.cbEgreso);
            this.gbTipoComprobante.Controls.Add(this.bunifuCustomLabel3);
            this.gbTipoComprobante.Controls.Add(this.bunifuCustomLabel4);
            this.gbTipoComprobante.Controls.Add(this.bunifuCustomLabel1);
            this.gbTipoComprobante.Controls.Add(this.bunifuCustomLabel2);
            this.gbTipoComprobante.Font = new System.Drawing.Font("Calibri", 11F);
            this.gbTipoComprobante.Location = new System.Drawing.Point(28, 288);
            this.gbTipoComprobante.Name = "gbTipoComprobante";
            this.gbTipoComprobante.Size = new System.Drawing.Size(484, 231);
            this.gbTipoComprobante.TabIndex = 12;
            this.gbTipoComprobante.TabStop = false;
            this.gbTipoComprobante.Text = "2. Selecciona los CFDIs a bloquear\"";
            this.gbTipoComprobante.Enter += new System.EventHandler(this.gbTipoComprobante_Enter);
            // 
            // bunifuCustomLabel8
            // 
            this.bunifuCustomLabel8.Location = new System.Drawing.Point(57, 156);
            this.bunifuCustomLabel8.Name = "bunifuCustomLabel8";
            this.bunifuCustomLabel8.Size = new System.Drawing.Size(341, 49);
            this.bunifuCustomLabel8.TabIndex = 13;
            this.bunifuCustomLabel8.Text = "Procesar todos los CFDIs que solo tengan impuestos retenidos IVA";
            // 
            // cbImpuestosRetenidosIVA
            // 
            this.cbImpuestosRetenidosIVA.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbImpuestosRetenidosIVA.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbImpuestosRetenidosIVA.Checked = false;
            this.cbImpuestosRetenidosIVA.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbImpuestosRetenidosIVA.ForeColor = System.Drawing.Color.White;
            this.cbImpuestosRetenidosIVA.Location = new System.Drawing.Point(35, 162);
            this.cbImpuestosRetenidosIVA.Margin = new System.Windows.Forms.Padding(16, 21, 16, 21);
            this.cbImpuestosRetenidosIVA.Name = "cbImpuestosRetenidosIVA";
            this.cbImpuestosRetenidosIVA.Size = new System.Drawing.Size(20, 20);
            this.cbImpuestosRetenidosIVA.TabIndex = 12;
            this.cbImpuestosRetenidosIVA.OnChange += new System.EventHandler(this.cbImpuestosRetenidosIVA_OnChange);
            // 
            // bunifuCustomLabel5
            // 
            this.bunifuCustomLabel5.AutoSize = true;
            this.bunifuCustomLabel5.Location = new System.Drawing.Point(234, 101);
            this.bunifuCustomLabel5.Name = "bunifuCustomLabel5";
            this.bunifuCustomLabel5.Size = new System.Drawing.Size(59, 18);
            this.bunifuCustomLabel5.TabIndex = 11;
            this.bunifuCustomLabel5.Text = "Pago (P)";
            // 
            // cbNomina
            // 
            this.cbNomina.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbNomina.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbNomina.Checked = false;
            this.cbNomina.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbNomina.ForeColor = System.Drawing.Color.White;
            this.cbNomina.Location = new System.Drawing.Point(35, 101);
            this.cbNomina.Margin = new System.Windows.Forms.Padding(9, 11, 9, 11);
            this.cbNomina.Name = "cbNomina";
            this.cbNomina.Size = new System.Drawing.Size(20, 20);
            this.cbNomina.TabIndex = 8;
            this.cbNomina.OnChange += new System.EventHandler(this.cbNomina_OnChange);
            // 
            // cbPago
            // 
            this.cbPago.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbPago.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbPago.Checked = false;
            this.cbPago.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbPago.ForeColor = System.Drawing.Color.White;
            this.cbPago.Location = new System.Drawing.Point(212, 101);
            this.cbPago.Margin = new System.Windows.Forms.Padding(12, 15, 12, 15);
            this.cbPago.Name = "cbPago";
            this.cbPago.Size = new System.Drawing.Size(20, 20);
            this.cbPago.TabIndex = 10;
            this.cbPago.OnChange += new System.EventHandler(this.cbPago_OnChange);
            // 
            // cbTraslado
            // 
            this.cbTraslado.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbTraslado.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbTraslado.Checked = false;
            this.cbTraslado.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbTraslado.ForeColor = System.Drawing.Color.White;
            this.cbTraslado.Location = new System.Drawing.Point(344, 43);
            this.cbTraslado.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.cbTraslado.Name = "cbTraslado";
            this.cbTraslado.Size = new System.Drawing.Size(20, 20);
            this.cbTraslado.TabIndex = 6;
            this.cbTraslado.OnChange += new System.EventHandler(this.cbTraslado_OnChange);
            // 
            // cbIngreso
            // 
            this.cbIngreso.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbIngreso.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbIngreso.Checked = false;
            this.cbIngreso.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbIngreso.ForeColor = System.Drawing.Color.White;
            this.cbIngreso.Location = new System.Drawing.Point(35, 42);
            this.cbIngreso.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbIngreso.Name = "cbIngreso";
            this.cbIngreso.Size = new System.Drawing.Size(20, 20);
            this.cbIngreso.TabIndex = 0;
            this.cbIngreso.OnChange += new System.EventHandler(this.cbIngreso_OnChange);
            // 
            // cbEgreso
            // 
            this.cbEgreso.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbEgreso.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbEgreso.Checked = false;
            this.cbEgreso.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbEgreso.ForeColor = System.Drawing.Color.White;
            this.cbEgreso.Location = new System.Drawing.Point(212, 42);
            this.cbEgreso.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.cbEgreso.Name = "cbEgreso";
            this.cbEgreso.Size = new System.Drawing.Size(20, 20);
            this.cbEgreso.TabIndex = 2;
            this.cbEgreso.OnChange += new System.EventHandler(this.cbEgreso_OnChange);
            // 
            // bunifuCustomLabel3
            // 
            this.bunifuCustomLabel3.AutoSize = true;
            this.bunifuCustomLabel3.Location = new System.Drawing.Point(57, 102);
            this.bunifuCustomLabel3.Name = "bunifuCustomLabel3";
            this.bunifuCustomLabel3.Size = new System.Drawing.Size(80, 18);
            this.bunifuCustomLabel3.TabIndex = 9;
            this.bunifuCustomLabel3.Text = "Nómina (N)";
            this.bunifuCustomLabel3.Click += new System.EventHandler(this.bunifuCustomLabel3_Click);
            // 
            // bunifuCustomLabel4
            // 
            this.bunifuCustomLabel4.AutoSize = true;
            this.bunifuCustomLabel4.Location = new System.Drawing.Point(367, 43);
            this.bunifuCustomLabel4.Name = "bunifuCustomLabel4";
            this.bunifuCustomLabel4.Size = new System.Drawing.Size(79, 18);
            this.bunifuCustomLabel4.TabIndex = 7;
            this.bunifuCustomLabel4.Text = "Traslado (T)";
            // 
            // bunifuCustomLabel1
            // 
            this.bunifuCustomLabel1.AutoSize = true;
            this.bunifuCustomLabel1.Location = new System.Drawing.Point(57, 41);
            this.bunifuCustomLabel1.Name = "bunifuCustomLabel1";
            this.bunifuCustomLabel1.Size = new System.Drawing.Size(71, 18);
            this.bunifuCustomLabel1.TabIndex = 1;
            this.bunifuCustomLabel1.Text = "Ingreso (I)";
            // 
            // bunifuCustomLabel2
            // 
            this.bunifuCustomLabel2.AutoSize = true;
            this.bunifuCustomLabel2.Location = new System.Drawing.Point(236, 41);
            this.bunifuCustomLabel2.Name = "bunifuCustomLabel2";
            this.bunifuCustomLabel2.Size = new System.Drawing.Size(69, 18);
            this.bunifuCustomLabel2.TabIndex = 3;
            this.bunifuCustomLabel2.Text = "Egreso (E)";
            // 
            // gbEmpresas
            // 
            this.gbEmpresas.Controls.Add(this.label3);
            this.gbEmpresas.Controls.Add(this.ListBoxCarpetasUsadas);
            this.gbEmpresas.Controls.Add(this.ButtonIzquierda);
            this.gbEmpresas.Controls.Add(this.ButtonDerecha);
            this.gbEmpresas.Controls.Add(this.label2);
            this.gbEmpresas.Controls.Add(this.ListBoxCarpetasNoUsadas);
            this.gbEmpresas.Font = new System.Drawing.Font("Calibri", 11F);
            this.gbEmpresas.Location = new System.Drawing.Point(28, 91);
            this.gbEmpresas.Name = "gbEmpresas";
            this.gbEmpresas.Size = new System.Drawing.Size(484, 172);
            this.gbEmpresas.TabIndex = 11;
            this.gbEmpresas.TabStop = false;
            this.gbEmpresas.Text = "1. Selecciona las empresas (RFC) que deseas bloquear";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(261, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 14);
            this.label3.TabIndex = 9;
            this.label3.Text = "Empresas (RFC) en uso";
            // 
            // ListBoxCarpetasUsadas
            // 
            this.ListBoxCarpetasUsadas.Font = new System.Drawing.Font("Calibri", 9.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxCarpetasUsadas.FormattingEnabled = true;
            this.ListBoxCarpetasUsadas.ItemHeight = 14;
            this.ListBoxCarpetasUsadas.Location = new System.Drawing.Point(263, 51);
            this.ListBoxCarpetasUsadas.Name = "ListBoxCarpetasUsadas";
            this.ListBoxCarpetasUsadas.Size = new System.Drawing.Size(185, 102);
            this.ListBoxCarpetasUsadas.TabIndex = 8;
            // 
            // ButtonIzquierda
            // 
            this.ButtonIzquierda.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonIzquierda.FlatAppearance.BorderSize = 0;
            this.ButtonIzquierda.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonIzquierda.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ButtonIzquierda.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonIzquierda.Image = global::TalleVex.Properties.Resources.left_circular_512;
            this.ButtonIzquierda.Location = new System.Drawing.Point(226, 98);
            this.ButtonIzquierda.Name = "ButtonIzquierda";
            this.ButtonIzquierda.Size = new System.Drawing.Size(24, 24);
            this.ButtonIzquierda.TabIndex = 7;
            this.ButtonIzquierda.UseVisualStyleBackColor = true;
            this.ButtonIzquierda.Click += new System.EventHandler(this.ButtonIzquierda_Click);
            // 
            // ButtonDerecha
            // 
            this.ButtonDerecha.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonDerecha.FlatAppearance.BorderSize = 0;
            this.ButtonDerecha.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonDerecha.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ButtonDerecha.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDerecha.Image = global::TalleVex.Properties.Resources.right_circular_512;
            this.ButtonDerecha.Location = new System.Drawing.Point(226, 66);
            this.ButtonDerecha.Name = "ButtonDerecha";
            this.ButtonDerecha.Size = new System.Drawing.Size(24, 24);
            this.ButtonDerecha.TabIndex = 6;
            this.ButtonDerecha.UseVisualStyleBackColor = true;
            this.ButtonDerecha.Click += new System.EventHandler(this.ButtonDerecha_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(32, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 14);
            this.label2.TabIndex = 5;
            this.label2.Text = "Empresas (RFC) no usadas";
            // 
            // ListBoxCarpetasNoUsadas
            // 
            this.ListBoxCarpetasNoUsadas.Font = new System.Drawing.Font("Calibri", 9.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxCarpetasNoUsadas.FormattingEnabled = true;
            this.ListBoxCarpetasNoUsadas.ItemHeight = 14;
            this.ListBoxCarpetasNoUsadas.Location = new System.Drawing.Point(35, 51);
            this.ListBoxCarpetasNoUsadas.Name = "ListBoxCarpetasNoUsadas";
            this.ListBoxCarpetasNoUsadas.Size = new System.Drawing.Size(185, 102);
            this.ListBoxCarpetasNoUsadas.TabIndex = 4;
            this.ListBoxCarpetasNoUsadas.SelectedIndexChanged += new System.EventHandler(this.ListBoxCarpetasNoUsadas_SelectedIndexChanged);
            // 
            // cbActivar
            // 
            this.cbActivar.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbActivar.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbActivar.Checked = false;
            this.cbActivar.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbActivar.ForeColor = System.Drawing.Color.White;
            this.cbActivar.Location = new System.Drawing.Point(28, 54);
            this.cbActivar.Margin = new System.Windows.Forms.Padding(4);
            this.cbActivar.Name = "cbActivar";
            this.cbActivar.Size = new System.Drawing.Size(20, 20);
            this.cbActivar.TabIndex = 12;
            this.cbActivar.OnChange += new System.EventHandler(this.cbActivar_OnChange);
            // 
            // bunifuCustomLabel6
            // 
            this.bunifuCustomLabel6.AutoSize = true;
            this.bunifuCustomLabel6.Location = new System.Drawing.Point(59, 59);
            this.bunifuCustomLabel6.Name = "bunifuCustomLabel6";
            this.bunifuCustomLabel6.Size = new System.Drawing.Size(161, 13);
            this.bunifuCustomLabel6.TabIndex = 13;
            this.bunifuCustomLabel6.Text = "Activar bloqueo por tipo de CFDI";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 10F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(25, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(455, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "Active una o varias de las casillas que deseas bloquear por tipo de comprobante.\r\n";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // cbRetencion
            // 
            this.cbRetencion.BackColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbRetencion.ChechedOffColor = System.Drawing.Color.FromArgb(132, 135, 140);
            this.cbRetencion.Checked = false;
            this.cbRetencion.CheckedOnColor = System.Drawing.Color.FromArgb(51, 205, 117);
            this.cbRetencion.ForeColor = System.Drawing.Color.White;
            this.cbRetencion.Location = new System.Drawing.Point(344, 101);
            this.cbRetencion.Margin = new System.Windows.Forms.Padding(9, 11, 9, 11);
            this.cbRetencion.Name = "cbRetencion";
            this.cbRetencion.Size = new System.Drawing.Size(20, 20);
            this.cbRetencion.TabIndex = 14;
            this.cbRetencion.OnChange += new System.EventHandler(this.cbRetencion_OnChange);
            // 
            // bunifuCustomLabel9
            // 
            this.bunifuCustomLabel9.AutoSize = true;
            this.bunifuCustomLabel9.Location = new System.Drawing.Point(369, 101);
            this.bunifuCustomLabel9.Name = "bunifuCustomLabel9";
            this.bunifuCustomLabel9.Size = new System.Drawing.Size(71, 18);
            this.bunifuCustomLabel9.TabIndex = 15;
            this.bunifuCustomLabel9.Text = "Retención";
            // 
            // CUBloqueo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "CUBloqueo";
            this.Size = new System.Drawing.Size(548, 652);
            this.Load += new System.EventHandler(this.CUBloqueo_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbMovimiento.ResumeLayout(false);
            this.gbMovimiento.PerformLayout();
            this.gbTipoComprobante.ResumeLayout(false);
            this.gbTipoComprobante.PerformLayout();
            this.gbEmpresas.ResumeLayout(false);
            this.gbEmpresas.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel4;
        private Bunifu.Framework.UI.BunifuCheckbox cbTraslado;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel2;
        private Bunifu.Framework.UI.BunifuCheckbox cbEgreso;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel1;
        private Bunifu.Framework.UI.BunifuCheckbox cbIngreso;
        internal System.Windows.Forms.GroupBox gbEmpresas;
        internal System.Windows.Forms.GroupBox gbTipoComprobante;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel5;
        private Bunifu.Framework.UI.BunifuCheckbox cbNomina;
        private Bunifu.Framework.UI.BunifuCheckbox cbPago;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel3;
        private Bunifu.Framework.UI.BunifuCheckbox cbActivar;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel6;
        internal System.Windows.Forms.Button ButtonIzquierda;
        internal System.Windows.Forms.Button ButtonDerecha;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.ListBox ListBoxCarpetasNoUsadas;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.ListBox ListBoxCarpetasUsadas;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel7;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel8;
        private Bunifu.Framework.UI.BunifuCheckbox cbImpuestosRetenidosIVA;
        internal System.Windows.Forms.GroupBox gbMovimiento;
        private Bunifu.Framework.UI.BunifuCheckbox cbEmitido;
        private Bunifu.Framework.UI.BunifuCheckbox cbRecibido;
        private Bunifu.Framework.UI.BunifuCustomLabel tbEmitido;
        private Bunifu.Framework.UI.BunifuCustomLabel tbRecibido;
        private Bunifu.Framework.UI.BunifuCustomLabel bunifuCustomLabel9;
        private Bunifu.Framework.UI.BunifuCheckbox cbRetencion;
    }
}
