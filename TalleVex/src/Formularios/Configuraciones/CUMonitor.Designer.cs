namespace TalleVex.src.Formularios.Configuraciones
{
    partial class CUMonitor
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbCarpeta = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbMonitor = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbOrganizar = new System.Windows.Forms.GroupBox();
            this.ButtonDown = new System.Windows.Forms.Button();
            this.ButtonArriba = new System.Windows.Forms.Button();
            this.Label2 = new System.Windows.Forms.Label();
            this.ListBoxCarpetasUsadas = new System.Windows.Forms.ListBox();
            this.ButtonIzquierda = new System.Windows.Forms.Button();
            this.ButtonDerecha = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.ListBoxCarpetasNoUsadas = new System.Windows.Forms.ListBox();
            this.cbActivarExportar = new System.Windows.Forms.CheckBox();
            this.gbPDF = new System.Windows.Forms.GroupBox();
            this.rbPdf = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gbExportar = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.textPathExportar = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.gbCarpeta.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbOrganizar.SuspendLayout();
            this.gbPDF.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbExportar.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.gbCarpeta);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cbMonitor);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(542, 505);
            this.panel1.TabIndex = 0;
            // 
            // gbCarpeta
            // 
            this.gbCarpeta.Controls.Add(this.button2);
            this.gbCarpeta.Controls.Add(this.txtPath);
            this.gbCarpeta.Font = new System.Drawing.Font("Calibri", 10F);
            this.gbCarpeta.Location = new System.Drawing.Point(16, 85);
            this.gbCarpeta.Name = "gbCarpeta";
            this.gbCarpeta.Size = new System.Drawing.Size(494, 66);
            this.gbCarpeta.TabIndex = 16;
            this.gbCarpeta.TabStop = false;
            this.gbCarpeta.Text = "Ruta de la carpeta";
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Image = global::TalleVex.Properties.Resources.carpeta_abierta_variante_blanco_y_negro__1_;
            this.button2.Location = new System.Drawing.Point(452, 21);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(38, 29);
            this.button2.TabIndex = 11;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtPath
            // 
            this.txtPath.Enabled = false;
            this.txtPath.Location = new System.Drawing.Point(17, 25);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(434, 24);
            this.txtPath.TabIndex = 10;
            this.txtPath.TextChanged += new System.EventHandler(this.txtPath_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Calibri", 10F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(4, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(472, 17);
            this.label4.TabIndex = 91;
            this.label4.Text = "Opción para configurar el monitoreo de una carpeta de TalleVex Automatizador\r\n";
            // 
            // cbMonitor
            // 
            this.cbMonitor.AutoSize = true;
            this.cbMonitor.Font = new System.Drawing.Font("Calibri", 10F);
            this.cbMonitor.Location = new System.Drawing.Point(7, 38);
            this.cbMonitor.Name = "cbMonitor";
            this.cbMonitor.Size = new System.Drawing.Size(224, 21);
            this.cbMonitor.TabIndex = 4;
            this.cbMonitor.Text = "Permitir que se monitorea carpeta \r\n";
            this.cbMonitor.UseVisualStyleBackColor = true;
            this.cbMonitor.CheckedChanged += new System.EventHandler(this.cbMonitor_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbOrganizar);
            this.groupBox1.Controls.Add(this.cbActivarExportar);
            this.groupBox1.Controls.Add(this.gbPDF);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(7, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(525, 437);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // gbOrganizar
            // 
            this.gbOrganizar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOrganizar.Controls.Add(this.ButtonDown);
            this.gbOrganizar.Controls.Add(this.ButtonArriba);
            this.gbOrganizar.Controls.Add(this.Label2);
            this.gbOrganizar.Controls.Add(this.ListBoxCarpetasUsadas);
            this.gbOrganizar.Controls.Add(this.ButtonIzquierda);
            this.gbOrganizar.Controls.Add(this.ButtonDerecha);
            this.gbOrganizar.Controls.Add(this.Label1);
            this.gbOrganizar.Controls.Add(this.ListBoxCarpetasNoUsadas);
            this.gbOrganizar.Font = new System.Drawing.Font("Calibri", 10F);
            this.gbOrganizar.Location = new System.Drawing.Point(20, 262);
            this.gbOrganizar.Name = "gbOrganizar";
            this.gbOrganizar.Size = new System.Drawing.Size(486, 164);
            this.gbOrganizar.TabIndex = 90;
            this.gbOrganizar.TabStop = false;
            this.gbOrganizar.Text = "Organizar";
            // 
            // ButtonDown
            // 
            this.ButtonDown.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonDown.FlatAppearance.BorderSize = 0;
            this.ButtonDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ButtonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDown.Image = global::TalleVex.Properties.Resources.down_circular_512;
            this.ButtonDown.Location = new System.Drawing.Point(448, 105);
            this.ButtonDown.Name = "ButtonDown";
            this.ButtonDown.Size = new System.Drawing.Size(24, 24);
            this.ButtonDown.TabIndex = 7;
            this.ButtonDown.UseVisualStyleBackColor = true;
            this.ButtonDown.Click += new System.EventHandler(this.ButtonDown_Click);
            // 
            // ButtonArriba
            // 
            this.ButtonArriba.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonArriba.FlatAppearance.BorderSize = 0;
            this.ButtonArriba.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonArriba.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ButtonArriba.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonArriba.Image = global::TalleVex.Properties.Resources.up_circular_512;
            this.ButtonArriba.Location = new System.Drawing.Point(448, 73);
            this.ButtonArriba.Name = "ButtonArriba";
            this.ButtonArriba.Size = new System.Drawing.Size(24, 24);
            this.ButtonArriba.TabIndex = 6;
            this.ButtonArriba.UseVisualStyleBackColor = true;
            this.ButtonArriba.Click += new System.EventHandler(this.ButtonArriba_Click);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(258, 30);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(95, 14);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "Carpetas en uso";
            // 
            // ListBoxCarpetasUsadas
            // 
            this.ListBoxCarpetasUsadas.Font = new System.Drawing.Font("Calibri", 9.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxCarpetasUsadas.FormattingEnabled = true;
            this.ListBoxCarpetasUsadas.ItemHeight = 14;
            this.ListBoxCarpetasUsadas.Location = new System.Drawing.Point(261, 49);
            this.ListBoxCarpetasUsadas.Name = "ListBoxCarpetasUsadas";
            this.ListBoxCarpetasUsadas.Size = new System.Drawing.Size(178, 102);
            this.ListBoxCarpetasUsadas.TabIndex = 4;
            // 
            // ButtonIzquierda
            // 
            this.ButtonIzquierda.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonIzquierda.FlatAppearance.BorderSize = 0;
            this.ButtonIzquierda.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonIzquierda.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ButtonIzquierda.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonIzquierda.Image = global::TalleVex.Properties.Resources.left_circular_512;
            this.ButtonIzquierda.Location = new System.Drawing.Point(215, 105);
            this.ButtonIzquierda.Name = "ButtonIzquierda";
            this.ButtonIzquierda.Size = new System.Drawing.Size(24, 24);
            this.ButtonIzquierda.TabIndex = 3;
            this.ButtonIzquierda.UseVisualStyleBackColor = true;
            this.ButtonIzquierda.Click += new System.EventHandler(this.ButtonIzquierda_Click);
            // 
            // ButtonDerecha
            // 
            this.ButtonDerecha.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ButtonDerecha.FlatAppearance.BorderSize = 0;
            this.ButtonDerecha.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ButtonDerecha.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ButtonDerecha.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDerecha.Image = global::TalleVex.Properties.Resources.right_circular_512;
            this.ButtonDerecha.Location = new System.Drawing.Point(215, 73);
            this.ButtonDerecha.Name = "ButtonDerecha";
            this.ButtonDerecha.Size = new System.Drawing.Size(24, 24);
            this.ButtonDerecha.TabIndex = 2;
            this.ButtonDerecha.UseVisualStyleBackColor = true;
            this.ButtonDerecha.Click += new System.EventHandler(this.ButtonDerecha_Click);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new System.Drawing.Point(14, 30);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(115, 14);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Carpetas no usadas";
            // 
            // ListBoxCarpetasNoUsadas
            // 
            this.ListBoxCarpetasNoUsadas.Font = new System.Drawing.Font("Calibri", 9.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxCarpetasNoUsadas.FormattingEnabled = true;
            this.ListBoxCarpetasNoUsadas.ItemHeight = 14;
            this.ListBoxCarpetasNoUsadas.Location = new System.Drawing.Point(17, 49);
            this.ListBoxCarpetasNoUsadas.Name = "ListBoxCarpetasNoUsadas";
            this.ListBoxCarpetasNoUsadas.Size = new System.Drawing.Size(178, 102);
            this.ListBoxCarpetasNoUsadas.TabIndex = 0;
            // 
            // cbActivarExportar
            // 
            this.cbActivarExportar.AutoSize = true;
            this.cbActivarExportar.Font = new System.Drawing.Font("Calibri", 10F);
            this.cbActivarExportar.Location = new System.Drawing.Point(9, 97);
            this.cbActivarExportar.Name = "cbActivarExportar";
            this.cbActivarExportar.Size = new System.Drawing.Size(125, 21);
            this.cbActivarExportar.TabIndex = 12;
            this.cbActivarExportar.Text = "Permitir exportar";
            this.cbActivarExportar.UseVisualStyleBackColor = true;
            this.cbActivarExportar.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // gbPDF
            // 
            this.gbPDF.Controls.Add(this.rbPdf);
            this.gbPDF.Font = new System.Drawing.Font("Calibri", 10F);
            this.gbPDF.Location = new System.Drawing.Point(20, 203);
            this.gbPDF.Name = "gbPDF";
            this.gbPDF.Size = new System.Drawing.Size(486, 53);
            this.gbPDF.TabIndex = 89;
            this.gbPDF.TabStop = false;
            this.gbPDF.Text = "Versión impresa";
            this.gbPDF.Enter += new System.EventHandler(this.gbPDF_Enter);
            // 
            // rbPdf
            // 
            this.rbPdf.AutoSize = true;
            this.rbPdf.Font = new System.Drawing.Font("Calibri", 10F);
            this.rbPdf.Location = new System.Drawing.Point(17, 22);
            this.rbPdf.Name = "rbPdf";
            this.rbPdf.Size = new System.Drawing.Size(143, 21);
            this.rbPdf.TabIndex = 7;
            this.rbPdf.Text = "Generar archivo PDF";
            this.rbPdf.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gbExportar);
            this.groupBox2.Location = new System.Drawing.Point(9, 121);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(510, 310);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            // 
            // gbExportar
            // 
            this.gbExportar.Controls.Add(this.label3);
            this.gbExportar.Controls.Add(this.button3);
            this.gbExportar.Controls.Add(this.textPathExportar);
            this.gbExportar.Font = new System.Drawing.Font("Calibri", 11F);
            this.gbExportar.Location = new System.Drawing.Point(11, 11);
            this.gbExportar.Name = "gbExportar";
            this.gbExportar.Size = new System.Drawing.Size(486, 66);
            this.gbExportar.TabIndex = 91;
            this.gbExportar.TabStop = false;
            this.gbExportar.Text = "Ruta de la carpeta para la exportación";
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Image = global::TalleVex.Properties.Resources.carpeta_abierta_variante_blanco_y_negro__1_;
            this.button3.Location = new System.Drawing.Point(444, 22);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(38, 29);
            this.button3.TabIndex = 11;
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // textPathExportar
            // 
            this.textPathExportar.Enabled = false;
            this.textPathExportar.Location = new System.Drawing.Point(17, 26);
            this.textPathExportar.Name = "textPathExportar";
            this.textPathExportar.Size = new System.Drawing.Size(426, 25);
            this.textPathExportar.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(14, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 14);
            this.label3.TabIndex = 13;
            // 
            // CUMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "CUMonitor";
            this.Size = new System.Drawing.Size(548, 511);
            this.Load += new System.EventHandler(this.CUMonitor_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbCarpeta.ResumeLayout(false);
            this.gbCarpeta.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbOrganizar.ResumeLayout(false);
            this.gbOrganizar.PerformLayout();
            this.gbPDF.ResumeLayout(false);
            this.gbPDF.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.gbExportar.ResumeLayout(false);
            this.gbExportar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.CheckBox cbMonitor;
        internal System.Windows.Forms.GroupBox gbCarpeta;
        internal System.Windows.Forms.Button button2;
        internal System.Windows.Forms.TextBox txtPath;
        internal System.Windows.Forms.GroupBox gbPDF;
        private System.Windows.Forms.CheckBox rbPdf;
        internal System.Windows.Forms.GroupBox gbOrganizar;
        internal System.Windows.Forms.Button ButtonDown;
        internal System.Windows.Forms.Button ButtonArriba;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.ListBox ListBoxCarpetasUsadas;
        internal System.Windows.Forms.Button ButtonIzquierda;
        internal System.Windows.Forms.Button ButtonDerecha;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ListBox ListBoxCarpetasNoUsadas;
        internal System.Windows.Forms.GroupBox gbExportar;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.CheckBox cbActivarExportar;
        internal System.Windows.Forms.Button button3;
        internal System.Windows.Forms.TextBox textPathExportar;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
