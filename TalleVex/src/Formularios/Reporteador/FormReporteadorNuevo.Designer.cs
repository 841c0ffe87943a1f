using TalleVex.Properties;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Reporteador
{
    partial class FormReporteadorNuevo
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReporteadorNuevo));
            panel1 = new System.Windows.Forms.Panel();
            panel16 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            button2 = new System.Windows.Forms.Button();
            button9 = new System.Windows.Forms.Button();
            label7 = new System.Windows.Forms.Label();
            GbComplemento = new System.Windows.Forms.GroupBox();
            panelReporteTodos = new System.Windows.Forms.Panel();
            rbMetadata = new System.Windows.Forms.RadioButton();
            rbPagosTodos = new System.Windows.Forms.RadioButton();
            rbNomina12Todos = new System.Windows.Forms.RadioButton();
            rbConceptosTodos = new System.Windows.Forms.RadioButton();
            rbReelacionadosTodos = new System.Windows.Forms.RadioButton();
            rbCompletoTodos = new System.Windows.Forms.RadioButton();
            panelReporte40 = new System.Windows.Forms.Panel();
            radioButton4 = new System.Windows.Forms.RadioButton();
            radioButton3 = new System.Windows.Forms.RadioButton();
            radioButton2 = new System.Windows.Forms.RadioButton();
            radioButton1 = new System.Windows.Forms.RadioButton();
            rbReporteCompleto40 = new System.Windows.Forms.RadioButton();
            linkLabel1 = new System.Windows.Forms.LinkLabel();
            linkReporteEspecializados = new System.Windows.Forms.LinkLabel();
            txtReporteEspelizado = new System.Windows.Forms.Label();
            cbReportEspecializados = new System.Windows.Forms.ComboBox();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            cbTipoReportes = new System.Windows.Forms.ComboBox();
            txtDescripcion = new System.Windows.Forms.Label();
            panelReporte33 = new System.Windows.Forms.Panel();
            rbComplementoPago = new System.Windows.Forms.RadioButton();
            rbReporteCompleto = new System.Windows.Forms.RadioButton();
            rbDesglosadoNomina12 = new System.Windows.Forms.RadioButton();
            rbCFDIRelacionado = new System.Windows.Forms.RadioButton();
            rbDesglosadoConcepto = new System.Windows.Forms.RadioButton();
            gbClaveNomina = new System.Windows.Forms.GroupBox();
            rbClaveExterna = new System.Windows.Forms.RadioButton();
            rbClaveInterna = new System.Windows.Forms.RadioButton();
            groupBox4 = new System.Windows.Forms.GroupBox();
            rbXlsx = new System.Windows.Forms.RadioButton();
            rbCsv = new System.Windows.Forms.RadioButton();
            groupBox3 = new System.Windows.Forms.GroupBox();
            rbAmbos = new System.Windows.Forms.RadioButton();
            rbSAT = new System.Windows.Forms.RadioButton();
            rbLocal = new System.Windows.Forms.RadioButton();
            GbEstatus = new System.Windows.Forms.GroupBox();
            rbCuatroCero = new System.Windows.Forms.RadioButton();
            rbVersionAmbos = new System.Windows.Forms.RadioButton();
            rbTresTres = new System.Windows.Forms.RadioButton();
            rbTresDos = new System.Windows.Forms.RadioButton();
            groupBox1 = new System.Windows.Forms.GroupBox();
            txtPath = new System.Windows.Forms.TextBox();
            button4 = new System.Windows.Forms.Button();
            panel3 = new System.Windows.Forms.Panel();
            gunaButton2 = new Guna.UI.WinForms.GunaButton();
            gunaButton1 = new Guna.UI.WinForms.GunaButton();
            gunaElipse1 = new Guna.UI.WinForms.GunaElipse(this.components);
            this.rbAmbasClave = new System.Windows.Forms.RadioButton();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            GbComplemento.SuspendLayout();
            panelReporteTodos.SuspendLayout();
            panelReporte40.SuspendLayout();
            panelReporte33.SuspendLayout();
            gbClaveNomina.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox3.SuspendLayout();
            GbEstatus.SuspendLayout();
            groupBox1.SuspendLayout();
            panel3.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(this.panel16);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(GbComplemento);
            panel1.Controls.Add(gbClaveNomina);
            panel1.Controls.Add(groupBox4);
            panel1.Controls.Add(groupBox3);
            panel1.Controls.Add(GbEstatus);
            panel1.Controls.Add(groupBox1);
            panel1.Controls.Add(panel3);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(904, 514);
            panel1.TabIndex = 0;
            // 
            // panel16
            // 
            panel16.BackColor = System.Drawing.Color.FromArgb(2, 136, 211);
            panel16.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel16.Location = new System.Drawing.Point(0, 509);
            panel16.Name = "panel16";
            panel16.Size = new System.Drawing.Size(904, 5);
            panel16.TabIndex = 115;
            panel16.Paint += new System.Windows.Forms.PaintEventHandler(this.panel16_Paint);
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.FromArgb(2, 136, 211);
            panel2.Controls.Add(button2);
            panel2.Controls.Add(button9);
            panel2.Controls.Add(label7);
            panel2.Dock = System.Windows.Forms.DockStyle.Top;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(904, 34);
            panel2.TabIndex = 114;
            // 
            // button2
            // 
            button2.FlatAppearance.BorderColor = System.Drawing.Color.White;
            button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button2.Image = (System.Drawing.Image)Resources.formas_y_simbolos__2_;
            button2.Location = new System.Drawing.Point(873, -4);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(34, 43);
            button2.TabIndex = 99;
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button9
            // 
            button9.FlatAppearance.BorderColor = System.Drawing.Color.White;
            button9.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            button9.ForeColor = System.Drawing.Color.Black;
            button9.Image = (System.Drawing.Image)Resources.formas_y_simbolos__2_;
            button9.Location = new System.Drawing.Point(905, 0);
            button9.Name = "button9";
            button9.Size = new System.Drawing.Size(33, 30);
            button9.TabIndex = 98;
            button9.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label7.ForeColor = System.Drawing.Color.White;
            label7.Location = new System.Drawing.Point(4, 6);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(103, 20);
            label7.TabIndex = 12;
            label7.Text = "Reporteador";
            // 
            // GbComplemento
            // 
            GbComplemento.Controls.Add(panelReporteTodos);
            GbComplemento.Controls.Add(panelReporte40);
            GbComplemento.Controls.Add(linkLabel1);
            GbComplemento.Controls.Add(linkReporteEspecializados);
            GbComplemento.Controls.Add(txtReporteEspelizado);
            GbComplemento.Controls.Add(cbReportEspecializados);
            GbComplemento.Controls.Add(label2);
            GbComplemento.Controls.Add(label1);
            GbComplemento.Controls.Add(cbTipoReportes);
            GbComplemento.Controls.Add(txtDescripcion);
            GbComplemento.Controls.Add(panelReporte33);
            GbComplemento.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            GbComplemento.Location = new System.Drawing.Point(453, 43);
            GbComplemento.Name = "GbComplemento";
            GbComplemento.Size = new System.Drawing.Size(439, 407);
            GbComplemento.TabIndex = 103;
            GbComplemento.TabStop = false;
            GbComplemento.Text = "Tipo de Reporte";
            // 
            // panelReporteTodos
            // 
            panelReporteTodos.Controls.Add(rbMetadata);
            panelReporteTodos.Controls.Add(rbPagosTodos);
            panelReporteTodos.Controls.Add(rbNomina12Todos);
            panelReporteTodos.Controls.Add(rbConceptosTodos);
            panelReporteTodos.Controls.Add(rbReelacionadosTodos);
            panelReporteTodos.Controls.Add(rbCompletoTodos);
            panelReporteTodos.Location = new System.Drawing.Point(24, 194);
            panelReporteTodos.Name = "panelReporteTodos";
            panelReporteTodos.Size = new System.Drawing.Size(424, 134);
            panelReporteTodos.TabIndex = 90;
            panelReporteTodos.Visible = false;
            // 
            // rbMetadata
            // 
            rbMetadata.AutoSize = true;
            rbMetadata.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbMetadata.Location = new System.Drawing.Point(12, 25);
            rbMetadata.Name = "rbMetadata";
            rbMetadata.Size = new System.Drawing.Size(195, 22);
            rbMetadata.TabIndex = 90;
            rbMetadata.Tag = "";
            rbMetadata.Text = "Reporte de Metadata Todas";
            rbMetadata.UseVisualStyleBackColor = true;
            rbMetadata.CheckedChanged += new System.EventHandler(this.rbMetadata_CheckedChanged);
            // 
            // rbPagosTodos
            // 
            rbPagosTodos.AutoSize = true;
            rbPagosTodos.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbPagosTodos.Location = new System.Drawing.Point(12, 108);
            rbPagosTodos.Name = "rbPagosTodos";
            rbPagosTodos.Size = new System.Drawing.Size(283, 22);
            rbPagosTodos.TabIndex = 89;
            rbPagosTodos.Tag = "";
            rbPagosTodos.Text = "Reporte de Complemento de pagos Todas";
            rbPagosTodos.UseVisualStyleBackColor = true;
            rbPagosTodos.CheckedChanged += new System.EventHandler(this.rbPagosTodos_CheckedChanged);
            // 
            // rbNomina12Todos
            // 
            rbNomina12Todos.AutoSize = true;
            rbNomina12Todos.Font = new System.Drawing.Font("Calibri", 11F);
            rbNomina12Todos.Location = new System.Drawing.Point(11, 85);
            rbNomina12Todos.Name = "rbNomina12Todos";
            rbNomina12Todos.Size = new System.Drawing.Size(399, 22);
            rbNomina12Todos.TabIndex = 88;
            rbNomina12Todos.Tag = "";
            rbNomina12Todos.Text = "Reporte de Nómina V1.2 desglosado por columna CFDI Todas";
            rbNomina12Todos.UseVisualStyleBackColor = true;
            rbNomina12Todos.CheckedChanged += new System.EventHandler(this.rbNomina12Todos_CheckedChanged);
            // 
            // rbConceptosTodos
            // 
            rbConceptosTodos.AutoSize = true;
            rbConceptosTodos.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbConceptosTodos.Location = new System.Drawing.Point(12, 63);
            rbConceptosTodos.Name = "rbConceptosTodos";
            rbConceptosTodos.Size = new System.Drawing.Size(278, 22);
            rbConceptosTodos.TabIndex = 87;
            rbConceptosTodos.Tag = "";
            rbConceptosTodos.Text = "Reporte desglosado con conceptos Todas";
            rbConceptosTodos.UseVisualStyleBackColor = true;
            rbConceptosTodos.CheckedChanged += new System.EventHandler(this.rbConceptosTodos_CheckedChanged);
            // 
            // rbReelacionadosTodos
            // 
            rbReelacionadosTodos.AutoSize = true;
            rbReelacionadosTodos.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbReelacionadosTodos.Location = new System.Drawing.Point(12, 44);
            rbReelacionadosTodos.Name = "rbReelacionadosTodos";
            rbReelacionadosTodos.Size = new System.Drawing.Size(255, 22);
            rbReelacionadosTodos.TabIndex = 86;
            rbReelacionadosTodos.Tag = "";
            rbReelacionadosTodos.Text = "Reporte de CFDIs Relacionados Todas";
            rbReelacionadosTodos.UseVisualStyleBackColor = true;
            rbReelacionadosTodos.CheckedChanged += new System.EventHandler(this.rbReelacionadosTodos_CheckedChanged);
            // 
            // rbCompletoTodos
            // 
            rbCompletoTodos.AutoSize = true;
            rbCompletoTodos.Checked = true;
            rbCompletoTodos.Font = new System.Drawing.Font("Calibri", 11F);
            rbCompletoTodos.Location = new System.Drawing.Point(12, 5);
            rbCompletoTodos.Name = "rbCompletoTodos";
            rbCompletoTodos.Size = new System.Drawing.Size(178, 22);
            rbCompletoTodos.TabIndex = 85;
            rbCompletoTodos.TabStop = true;
            rbCompletoTodos.Tag = "";
            rbCompletoTodos.Text = "Reporte Completo Todas";
            rbCompletoTodos.UseVisualStyleBackColor = true;
            rbCompletoTodos.CheckedChanged += new System.EventHandler(this.rbCompletoTodos_CheckedChanged);
            // 
            // panelReporte40
            // 
            panelReporte40.Controls.Add(radioButton4);
            panelReporte40.Controls.Add(radioButton3);
            panelReporte40.Controls.Add(radioButton2);
            panelReporte40.Controls.Add(radioButton1);
            panelReporte40.Controls.Add(rbReporteCompleto40);
            panelReporte40.Location = new System.Drawing.Point(15, 273);
            panelReporte40.Name = "panelReporte40";
            panelReporte40.Size = new System.Drawing.Size(424, 134);
            panelReporte40.TabIndex = 89;
            panelReporte40.Visible = false;
            // 
            // radioButton4
            // 
            radioButton4.AutoSize = true;
            radioButton4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            radioButton4.Location = new System.Drawing.Point(12, 92);
            radioButton4.Name = "radioButton4";
            radioButton4.Size = new System.Drawing.Size(275, 22);
            radioButton4.TabIndex = 89;
            radioButton4.Tag = "";
            radioButton4.Text = "Reporte de Complemento de pagos V4.0";
            radioButton4.UseVisualStyleBackColor = true;
            radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.Font = new System.Drawing.Font("Calibri", 11F);
            radioButton3.Location = new System.Drawing.Point(11, 69);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new System.Drawing.Size(391, 22);
            radioButton3.TabIndex = 88;
            radioButton3.Tag = "";
            radioButton3.Text = "Reporte de Nómina V1.2 desglosado por columna CFDI V4.0";
            radioButton3.UseVisualStyleBackColor = true;
            radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            radioButton2.Location = new System.Drawing.Point(12, 47);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new System.Drawing.Size(270, 22);
            radioButton2.TabIndex = 87;
            radioButton2.Tag = "";
            radioButton2.Text = "Reporte desglosado con conceptos V4.0";
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            radioButton1.Location = new System.Drawing.Point(12, 25);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new System.Drawing.Size(247, 22);
            radioButton1.TabIndex = 86;
            radioButton1.Tag = "";
            radioButton1.Text = "Reporte de CFDIs Relacionados V4.0";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // rbReporteCompleto40
            // 
            rbReporteCompleto40.AutoSize = true;
            rbReporteCompleto40.Checked = true;
            rbReporteCompleto40.Font = new System.Drawing.Font("Calibri", 11F);
            rbReporteCompleto40.Location = new System.Drawing.Point(12, 5);
            rbReporteCompleto40.Name = "rbReporteCompleto40";
            rbReporteCompleto40.Size = new System.Drawing.Size(170, 22);
            rbReporteCompleto40.TabIndex = 85;
            rbReporteCompleto40.TabStop = true;
            rbReporteCompleto40.Tag = "";
            rbReporteCompleto40.Text = "Reporte Completo V4.0";
            rbReporteCompleto40.UseVisualStyleBackColor = true;
            rbReporteCompleto40.CheckedChanged += new System.EventHandler(this.rbReporteCompleto40_CheckedChanged);
            // 
            // linkLabel1
            // 
            linkLabel1.Font = new System.Drawing.Font("Calibri", 9F);
            linkLabel1.ForeColor = System.Drawing.Color.Red;
            linkLabel1.LinkColor = System.Drawing.Color.Red;
            linkLabel1.Location = new System.Drawing.Point(17, 365);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new System.Drawing.Size(416, 37);
            linkLabel1.TabIndex = 78;
            linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // linkReporteEspecializados
            // 
            linkReporteEspecializados.AutoSize = true;
            linkReporteEspecializados.Font = new System.Drawing.Font("Calibri", 9.75F);
            linkReporteEspecializados.LinkColor = System.Drawing.Color.FromArgb(67, 157, 230);
            linkReporteEspecializados.Location = new System.Drawing.Point(245, 165);
            linkReporteEspecializados.Name = "linkReporteEspecializados";
            linkReporteEspecializados.Size = new System.Drawing.Size(188, 15);
            linkReporteEspecializados.TabIndex = 76;
            linkReporteEspecializados.TabStop = true;
            linkReporteEspecializados.Text = "Mostrar Reportes Especializados";
            linkReporteEspecializados.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkReporteEspecializados_LinkClicked);
            // 
            // txtReporteEspelizado
            // 
            txtReporteEspelizado.AutoSize = true;
            txtReporteEspelizado.Font = new System.Drawing.Font("Calibri", 9.75F);
            txtReporteEspelizado.Location = new System.Drawing.Point(15, 216);
            txtReporteEspelizado.Name = "txtReporteEspelizado";
            txtReporteEspelizado.Size = new System.Drawing.Size(143, 15);
            txtReporteEspelizado.TabIndex = 75;
            txtReporteEspelizado.Text = "Reportes Especializados:";
            txtReporteEspelizado.Visible = false;
            // 
            // cbReportEspecializados
            // 
            cbReportEspecializados.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbReportEspecializados.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbReportEspecializados.Font = new System.Drawing.Font("Calibri", 9F);
            cbReportEspecializados.FormattingEnabled = true;
            cbReportEspecializados.Location = new System.Drawing.Point(15, 232);
            cbReportEspecializados.Name = "cbReportEspecializados";
            cbReportEspecializados.Size = new System.Drawing.Size(418, 22);
            cbReportEspecializados.TabIndex = 74;
            cbReportEspecializados.Visible = false;
            cbReportEspecializados.SelectedIndexChanged += new System.EventHandler(this.cbReportEspecializados_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Calibri", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(12, 257);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(73, 15);
            label2.TabIndex = 73;
            label2.Text = "Descripción:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Calibri", 9.75F);
            label1.Location = new System.Drawing.Point(15, 176);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(138, 15);
            label1.TabIndex = 1;
            label1.Text = "Más reportes CFDI V3.2:";
            // 
            // cbTipoReportes
            // 
            cbTipoReportes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbTipoReportes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cbTipoReportes.Font = new System.Drawing.Font("Calibri", 9F);
            cbTipoReportes.FormattingEnabled = true;
            cbTipoReportes.Location = new System.Drawing.Point(15, 191);
            cbTipoReportes.Name = "cbTipoReportes";
            cbTipoReportes.Size = new System.Drawing.Size(418, 22);
            cbTipoReportes.TabIndex = 0;
            cbTipoReportes.SelectedIndexChanged += new System.EventHandler(this.cbTipoReportes_SelectedIndexChanged_1);
            // 
            // txtDescripcion
            // 
            txtDescripcion.BackColor = System.Drawing.Color.White;
            txtDescripcion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtDescripcion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            txtDescripcion.Font = new System.Drawing.Font("Calibri", 9.75F);
            txtDescripcion.Location = new System.Drawing.Point(15, 273);
            txtDescripcion.Name = "txtDescripcion";
            txtDescripcion.Size = new System.Drawing.Size(418, 89);
            txtDescripcion.TabIndex = 72;
            // 
            // panelReporte33
            // 
            panelReporte33.Controls.Add(rbComplementoPago);
            panelReporte33.Controls.Add(rbReporteCompleto);
            panelReporte33.Controls.Add(rbDesglosadoNomina12);
            panelReporte33.Controls.Add(rbCFDIRelacionado);
            panelReporte33.Controls.Add(rbDesglosadoConcepto);
            panelReporte33.Location = new System.Drawing.Point(6, 22);
            panelReporte33.Name = "panelReporte33";
            panelReporte33.Size = new System.Drawing.Size(427, 140);
            panelReporte33.TabIndex = 89;
            // 
            // rbComplementoPago
            // 
            rbComplementoPago.AutoSize = true;
            rbComplementoPago.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbComplementoPago.Location = new System.Drawing.Point(12, 89);
            rbComplementoPago.Name = "rbComplementoPago";
            rbComplementoPago.Size = new System.Drawing.Size(275, 22);
            rbComplementoPago.TabIndex = 88;
            rbComplementoPago.Tag = "";
            rbComplementoPago.Text = "Reporte de Complemento de pagos V3.3";
            rbComplementoPago.UseVisualStyleBackColor = true;
            rbComplementoPago.CheckedChanged += new System.EventHandler(this.rbComplementoPago_CheckedChanged);
            // 
            // rbReporteCompleto
            // 
            rbReporteCompleto.AutoSize = true;
            rbReporteCompleto.Checked = true;
            rbReporteCompleto.Font = new System.Drawing.Font("Calibri", 11F);
            rbReporteCompleto.Location = new System.Drawing.Point(12, 3);
            rbReporteCompleto.Name = "rbReporteCompleto";
            rbReporteCompleto.Size = new System.Drawing.Size(170, 22);
            rbReporteCompleto.TabIndex = 84;
            rbReporteCompleto.TabStop = true;
            rbReporteCompleto.Tag = "";
            rbReporteCompleto.Text = "Reporte Completo V3.3";
            rbReporteCompleto.UseVisualStyleBackColor = true;
            rbReporteCompleto.CheckedChanged += new System.EventHandler(this.rbReporteCompleto_CheckedChanged);
            // 
            // rbDesglosadoNomina12
            // 
            rbDesglosadoNomina12.AutoSize = true;
            rbDesglosadoNomina12.Font = new System.Drawing.Font("Calibri", 11F);
            rbDesglosadoNomina12.Location = new System.Drawing.Point(12, 68);
            rbDesglosadoNomina12.Name = "rbDesglosadoNomina12";
            rbDesglosadoNomina12.Size = new System.Drawing.Size(391, 22);
            rbDesglosadoNomina12.TabIndex = 87;
            rbDesglosadoNomina12.Tag = "";
            rbDesglosadoNomina12.Text = "Reporte de Nómina V1.2 desglosado por columna CFDI V3.3";
            rbDesglosadoNomina12.UseVisualStyleBackColor = true;
            rbDesglosadoNomina12.CheckedChanged += new System.EventHandler(this.rbDesglosadoNomina12_CheckedChanged);
            // 
            // rbCFDIRelacionado
            // 
            rbCFDIRelacionado.AutoSize = true;
            rbCFDIRelacionado.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbCFDIRelacionado.Location = new System.Drawing.Point(12, 25);
            rbCFDIRelacionado.Name = "rbCFDIRelacionado";
            rbCFDIRelacionado.Size = new System.Drawing.Size(247, 22);
            rbCFDIRelacionado.TabIndex = 85;
            rbCFDIRelacionado.Tag = "";
            rbCFDIRelacionado.Text = "Reporte de CFDIs Relacionados V3.3";
            rbCFDIRelacionado.UseVisualStyleBackColor = true;
            rbCFDIRelacionado.CheckedChanged += new System.EventHandler(this.rbCFDIRelacionado_CheckedChanged);
            // 
            // rbDesglosadoConcepto
            // 
            rbDesglosadoConcepto.AutoSize = true;
            rbDesglosadoConcepto.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbDesglosadoConcepto.Location = new System.Drawing.Point(12, 46);
            rbDesglosadoConcepto.Name = "rbDesglosadoConcepto";
            rbDesglosadoConcepto.Size = new System.Drawing.Size(270, 22);
            rbDesglosadoConcepto.TabIndex = 86;
            rbDesglosadoConcepto.Tag = "";
            rbDesglosadoConcepto.Text = "Reporte desglosado con conceptos V3.3";
            rbDesglosadoConcepto.UseVisualStyleBackColor = true;
            rbDesglosadoConcepto.CheckedChanged += new System.EventHandler(this.rbDesglosadoConcepto_CheckedChanged);
            // 
            // gbClaveNomina
            // 
            gbClaveNomina.Controls.Add(this.rbAmbasClave);
            gbClaveNomina.Controls.Add(rbClaveExterna);
            gbClaveNomina.Controls.Add(rbClaveInterna);
            gbClaveNomina.Enabled = false;
            gbClaveNomina.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            gbClaveNomina.Location = new System.Drawing.Point(12, 296);
            gbClaveNomina.Name = "gbClaveNomina";
            gbClaveNomina.Size = new System.Drawing.Size(435, 79);
            gbClaveNomina.TabIndex = 102;
            gbClaveNomina.TabStop = false;
            gbClaveNomina.Text = "Clave Nómina (Percepciones y Deducciones)";
            // 
            // rbClaveExterna
            // 
            rbClaveExterna.AutoSize = true;
            rbClaveExterna.Checked = true;
            rbClaveExterna.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbClaveExterna.Location = new System.Drawing.Point(37, 31);
            rbClaveExterna.Name = "rbClaveExterna";
            rbClaveExterna.Size = new System.Drawing.Size(85, 22);
            rbClaveExterna.TabIndex = 2;
            rbClaveExterna.TabStop = true;
            rbClaveExterna.Tag = "";
            rbClaveExterna.Text = "Clave SAT";
            rbClaveExterna.UseVisualStyleBackColor = true;
            rbClaveExterna.CheckedChanged += new System.EventHandler(this.rbClaveExterna_CheckedChanged);
            // 
            // rbClaveInterna
            // 
            rbClaveInterna.AutoSize = true;
            rbClaveInterna.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbClaveInterna.Location = new System.Drawing.Point(188, 30);
            rbClaveInterna.Name = "rbClaveInterna";
            rbClaveInterna.Size = new System.Drawing.Size(108, 22);
            rbClaveInterna.TabIndex = 75;
            rbClaveInterna.Text = "Clave interna";
            rbClaveInterna.UseVisualStyleBackColor = true;
            rbClaveInterna.CheckedChanged += new System.EventHandler(this.rbClaveInterna_CheckedChanged);
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(rbXlsx);
            groupBox4.Controls.Add(rbCsv);
            groupBox4.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox4.Location = new System.Drawing.Point(12, 379);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(435, 71);
            groupBox4.TabIndex = 101;
            groupBox4.TabStop = false;
            groupBox4.Text = "Formato";
            // 
            // rbXlsx
            // 
            rbXlsx.AutoSize = true;
            rbXlsx.Checked = true;
            rbXlsx.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbXlsx.Location = new System.Drawing.Point(39, 28);
            rbXlsx.Name = "rbXlsx";
            rbXlsx.Size = new System.Drawing.Size(50, 22);
            rbXlsx.TabIndex = 2;
            rbXlsx.TabStop = true;
            rbXlsx.Tag = "";
            rbXlsx.Text = "xlsx";
            rbXlsx.UseVisualStyleBackColor = true;
            rbXlsx.CheckedChanged += new System.EventHandler(this.rbXlsx_CheckedChanged);
            // 
            // rbCsv
            // 
            rbCsv.AutoSize = true;
            rbCsv.Enabled = false;
            rbCsv.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbCsv.Location = new System.Drawing.Point(190, 27);
            rbCsv.Name = "rbCsv";
            rbCsv.Size = new System.Drawing.Size(45, 22);
            rbCsv.TabIndex = 75;
            rbCsv.Text = "csv";
            rbCsv.UseVisualStyleBackColor = true;
            rbCsv.CheckedChanged += new System.EventHandler(this.rbCsv_CheckedChanged);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(rbAmbos);
            groupBox3.Controls.Add(rbSAT);
            groupBox3.Controls.Add(rbLocal);
            groupBox3.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox3.Location = new System.Drawing.Point(12, 126);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(435, 70);
            groupBox3.TabIndex = 100;
            groupBox3.TabStop = false;
            groupBox3.Text = "Procedencia";
            // 
            // rbAmbos
            // 
            rbAmbos.AutoSize = true;
            rbAmbos.Enabled = false;
            rbAmbos.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbAmbos.Location = new System.Drawing.Point(350, 29);
            rbAmbos.Name = "rbAmbos";
            rbAmbos.Size = new System.Drawing.Size(69, 22);
            rbAmbos.TabIndex = 5;
            rbAmbos.Tag = "";
            rbAmbos.Text = "Ambos";
            rbAmbos.UseVisualStyleBackColor = true;
            rbAmbos.Visible = false;
            rbAmbos.CheckedChanged += new System.EventHandler(this.rbAmbos_CheckedChanged);
            // 
            // rbSAT
            // 
            rbSAT.AutoSize = true;
            rbSAT.Checked = true;
            rbSAT.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbSAT.Location = new System.Drawing.Point(37, 29);
            rbSAT.Name = "rbSAT";
            rbSAT.Size = new System.Drawing.Size(48, 22);
            rbSAT.TabIndex = 4;
            rbSAT.TabStop = true;
            rbSAT.Tag = "";
            rbSAT.Text = "SAT";
            rbSAT.UseVisualStyleBackColor = true;
            rbSAT.CheckedChanged += new System.EventHandler(this.rbSAT_CheckedChanged);
            // 
            // rbLocal
            // 
            rbLocal.AutoSize = true;
            rbLocal.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbLocal.Location = new System.Drawing.Point(194, 29);
            rbLocal.Name = "rbLocal";
            rbLocal.Size = new System.Drawing.Size(57, 22);
            rbLocal.TabIndex = 3;
            rbLocal.Tag = "";
            rbLocal.Text = "Local";
            rbLocal.UseVisualStyleBackColor = true;
            rbLocal.CheckedChanged += new System.EventHandler(this.rbLocal_CheckedChanged);
            // 
            // GbEstatus
            // 
            GbEstatus.Controls.Add(rbCuatroCero);
            GbEstatus.Controls.Add(rbVersionAmbos);
            GbEstatus.Controls.Add(rbTresTres);
            GbEstatus.Controls.Add(rbTresDos);
            GbEstatus.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            GbEstatus.Location = new System.Drawing.Point(12, 208);
            GbEstatus.Name = "GbEstatus";
            GbEstatus.Size = new System.Drawing.Size(435, 76);
            GbEstatus.TabIndex = 99;
            GbEstatus.TabStop = false;
            GbEstatus.Text = "Tipo de Versión";
            // 
            // rbCuatroCero
            // 
            rbCuatroCero.AutoSize = true;
            rbCuatroCero.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbCuatroCero.Location = new System.Drawing.Point(143, 33);
            rbCuatroCero.Name = "rbCuatroCero";
            rbCuatroCero.Size = new System.Drawing.Size(44, 22);
            rbCuatroCero.TabIndex = 7;
            rbCuatroCero.Tag = "";
            rbCuatroCero.Text = "4.0";
            rbCuatroCero.UseVisualStyleBackColor = true;
            rbCuatroCero.CheckedChanged += new System.EventHandler(this.rbCuatroCero_CheckedChanged);
            // 
            // rbVersionAmbos
            // 
            rbVersionAmbos.AutoSize = true;
            rbVersionAmbos.Checked = true;
            rbVersionAmbos.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbVersionAmbos.Location = new System.Drawing.Point(39, 33);
            rbVersionAmbos.Name = "rbVersionAmbos";
            rbVersionAmbos.Size = new System.Drawing.Size(61, 22);
            rbVersionAmbos.TabIndex = 6;
            rbVersionAmbos.TabStop = true;
            rbVersionAmbos.Tag = "";
            rbVersionAmbos.Text = "Todas";
            rbVersionAmbos.UseVisualStyleBackColor = true;
            rbVersionAmbos.CheckedChanged += new System.EventHandler(this.rbVersionAmbos_CheckedChanged);
            // 
            // rbTresTres
            // 
            rbTresTres.AutoSize = true;
            rbTresTres.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbTresTres.Location = new System.Drawing.Point(252, 33);
            rbTresTres.Name = "rbTresTres";
            rbTresTres.Size = new System.Drawing.Size(44, 22);
            rbTresTres.TabIndex = 2;
            rbTresTres.Tag = "";
            rbTresTres.Text = "3.3";
            rbTresTres.UseVisualStyleBackColor = true;
            rbTresTres.CheckedChanged += new System.EventHandler(this.rbTresTres_CheckedChanged);
            // 
            // rbTresDos
            // 
            rbTresDos.AutoSize = true;
            rbTresDos.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rbTresDos.Location = new System.Drawing.Point(350, 33);
            rbTresDos.Name = "rbTresDos";
            rbTresDos.Size = new System.Drawing.Size(44, 22);
            rbTresDos.TabIndex = 0;
            rbTresDos.Tag = "";
            rbTresDos.Text = "3.2";
            rbTresDos.UseVisualStyleBackColor = true;
            rbTresDos.CheckedChanged += new System.EventHandler(this.rbTresDos_CheckedChanged);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(txtPath);
            groupBox1.Controls.Add(button4);
            groupBox1.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox1.Location = new System.Drawing.Point(12, 43);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(435, 68);
            groupBox1.TabIndex = 87;
            groupBox1.TabStop = false;
            groupBox1.Text = "Ruta del reporte";
            // 
            // txtPath
            // 
            txtPath.Location = new System.Drawing.Point(15, 28);
            txtPath.Name = "txtPath";
            txtPath.Size = new System.Drawing.Size(376, 23);
            txtPath.TabIndex = 6;
            // 
            // button4
            // 
            button4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            button4.FlatAppearance.BorderSize = 0;
            button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            button4.ForeColor = System.Drawing.Color.White;
            button4.Image = (System.Drawing.Image)Resources.carpeta_abierta_variante_blanco_y_negro__1_;
            button4.Location = new System.Drawing.Point(397, 28);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(31, 24);
            button4.TabIndex = 5;
            button4.UseVisualStyleBackColor = false;
            button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // panel3
            // 
            panel3.BackColor = System.Drawing.Color.WhiteSmoke;
            panel3.Controls.Add(gunaButton2);
            panel3.Controls.Add(gunaButton1);
            panel3.Location = new System.Drawing.Point(0, 455);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(901, 54);
            panel3.TabIndex = 117;
            // 
            // gunaButton2
            // 
            gunaButton2.AnimationHoverSpeed = 0.07F;
            gunaButton2.AnimationSpeed = 0.03F;
            gunaButton2.BackColor = System.Drawing.Color.Transparent;
            gunaButton2.BaseColor = System.Drawing.Color.White;
            gunaButton2.BorderColor = System.Drawing.Color.FromArgb(27, 114, 183);
            gunaButton2.BorderSize = 1;
            gunaButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
            gunaButton2.FocusedColor = System.Drawing.Color.Empty;
            gunaButton2.Font = new System.Drawing.Font("Segoe UI", 10F);
            gunaButton2.ForeColor = System.Drawing.Color.Black;
            gunaButton2.Image = null;
            gunaButton2.ImageSize = new System.Drawing.Size(20, 20);
            gunaButton2.Location = new System.Drawing.Point(8, 9);
            gunaButton2.Name = "gunaButton2";
            gunaButton2.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            gunaButton2.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            gunaButton2.OnHoverForeColor = System.Drawing.Color.White;
            gunaButton2.OnHoverImage = null;
            gunaButton2.OnPressedColor = System.Drawing.Color.Black;
            gunaButton2.Radius = 7;
            gunaButton2.Size = new System.Drawing.Size(262, 36);
            gunaButton2.TabIndex = 116;
            gunaButton2.Text = "Reporteador Personalizado";
            gunaButton2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            gunaButton2.Visible = false;
            // 
            // gunaButton1
            // 
            gunaButton1.AnimationHoverSpeed = 0.07F;
            gunaButton1.AnimationSpeed = 0.03F;
            gunaButton1.BackColor = System.Drawing.Color.Transparent;
            gunaButton1.BaseColor = System.Drawing.Color.White;
            gunaButton1.BorderColor = System.Drawing.Color.FromArgb(27, 114, 183);
            gunaButton1.BorderSize = 1;
            gunaButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            gunaButton1.FocusedColor = System.Drawing.Color.Empty;
            gunaButton1.Font = new System.Drawing.Font("Segoe UI", 10F);
            gunaButton1.ForeColor = System.Drawing.Color.Black;
            gunaButton1.Image = null;
            gunaButton1.ImageSize = new System.Drawing.Size(20, 20);
            gunaButton1.Location = new System.Drawing.Point(276, 9);
            gunaButton1.Name = "gunaButton1";
            gunaButton1.OnHoverBaseColor = System.Drawing.Color.FromArgb(27, 114, 183);
            gunaButton1.OnHoverBorderColor = System.Drawing.Color.DodgerBlue;
            gunaButton1.OnHoverForeColor = System.Drawing.Color.White;
            gunaButton1.OnHoverImage = null;
            gunaButton1.OnPressedColor = System.Drawing.Color.Black;
            gunaButton1.Radius = 7;
            gunaButton1.Size = new System.Drawing.Size(330, 36);
            gunaButton1.TabIndex = 113;
            gunaButton1.Text = "Generar reporte";
            gunaButton1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            gunaButton1.Click += new System.EventHandler(this.gunaButton1_Click);
            // 
            // gunaElipse1
            // 
            gunaElipse1.TargetControl = this;
            // 
            // rbAmbasClave
            // 
            this.rbAmbasClave.AutoSize = true;
            this.rbAmbasClave.Font = new System.Drawing.Font("Calibri", 11.25F);
            this.rbAmbasClave.Location = new System.Drawing.Point(350, 31);
            this.rbAmbasClave.Name = "rbAmbasClave";
            this.rbAmbasClave.Size = new System.Drawing.Size(68, 22);
            this.rbAmbasClave.TabIndex = 76;
            this.rbAmbasClave.Tag = "";
            this.rbAmbasClave.Text = "Ambas";
            this.rbAmbasClave.UseVisualStyleBackColor = true;
            this.rbAmbasClave.Visible = false;
            this.rbAmbasClave.CheckedChanged += new System.EventHandler(this.rbAmbasClave_CheckedChanged);
            // 
            // FormReporteadorNuevo
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(904, 514);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FormReporteadorNuevo";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "FormReporteadorNuevo";
            Load += new System.EventHandler(FormReporteadorNuevo_Load);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            GbComplemento.ResumeLayout(false);
            GbComplemento.PerformLayout();
            panelReporteTodos.ResumeLayout(false);
            panelReporteTodos.PerformLayout();
            panelReporte40.ResumeLayout(false);
            panelReporte40.PerformLayout();
            panelReporte33.ResumeLayout(false);
            panelReporte33.PerformLayout();
            gbClaveNomina.ResumeLayout(false);
            gbClaveNomina.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            GbEstatus.ResumeLayout(false);
            GbEstatus.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            panel3.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.TextBox txtPath;
        internal System.Windows.Forms.Button button4;
        internal System.Windows.Forms.GroupBox groupBox3;
        internal System.Windows.Forms.RadioButton rbAmbos;
        internal System.Windows.Forms.RadioButton rbSAT;
        internal System.Windows.Forms.RadioButton rbLocal;
        internal System.Windows.Forms.GroupBox GbEstatus;
        internal System.Windows.Forms.RadioButton rbVersionAmbos;
        internal System.Windows.Forms.RadioButton rbTresTres;
        internal System.Windows.Forms.RadioButton rbTresDos;
        internal System.Windows.Forms.GroupBox gbClaveNomina;
        internal System.Windows.Forms.RadioButton rbClaveExterna;
        internal System.Windows.Forms.RadioButton rbClaveInterna;
        internal System.Windows.Forms.GroupBox groupBox4;
        internal System.Windows.Forms.RadioButton rbXlsx;
        internal System.Windows.Forms.RadioButton rbCsv;
        internal System.Windows.Forms.GroupBox GbComplemento;
        internal System.Windows.Forms.LinkLabel linkLabel1;
        internal System.Windows.Forms.LinkLabel linkReporteEspecializados;
        internal System.Windows.Forms.Label txtReporteEspelizado;
        internal System.Windows.Forms.ComboBox cbReportEspecializados;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.ComboBox cbTipoReportes;
        internal System.Windows.Forms.Label txtDescripcion;
        private Guna.UI.WinForms.GunaButton gunaButton1;
        private Panel panel2;
        internal System.Windows.Forms.Button button2;
        internal System.Windows.Forms.Button button9;
        private Label label7;
        internal System.Windows.Forms.RadioButton rbComplementoPago;
        internal System.Windows.Forms.RadioButton rbDesglosadoNomina12;
        internal System.Windows.Forms.RadioButton rbDesglosadoConcepto;
        internal System.Windows.Forms.RadioButton rbCFDIRelacionado;
        internal System.Windows.Forms.RadioButton rbReporteCompleto;
        private Guna.UI.WinForms.GunaElipse gunaElipse1;
        internal Panel panel16;
        internal RadioButton rbCuatroCero;
        private Panel panelReporte33;
        private Panel panelReporte40;
        internal RadioButton rbReporteCompleto40;
        internal RadioButton radioButton1;
        internal RadioButton radioButton2;
        internal RadioButton radioButton3;
        internal RadioButton radioButton4;
        private Panel panelReporteTodos;
        internal RadioButton rbPagosTodos;
        internal RadioButton rbNomina12Todos;
        internal RadioButton rbConceptosTodos;
        internal RadioButton rbReelacionadosTodos;
        internal RadioButton rbCompletoTodos;
        internal RadioButton rbMetadata;
        private Guna.UI.WinForms.GunaButton gunaButton2;
        private Panel panel3;
        internal RadioButton rbAmbasClave;
    }
}
