using System.ComponentModel;

namespace TalleVex.src.Formularios.WS_SAT
{
    partial class ConfirmacionVerificarEstatusForm
    {

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbMensaje;
        private System.Windows.Forms.Panel panel2;
        private Guna.UI.WinForms.GunaAdvenceButton gunaAdvenceButton2;
        private Guna.UI.WinForms.GunaAdvenceButton gunaAdvenceButton1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label7;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse1;
        private Bunifu.Framework.UI.BunifuDragControl bunifuDragControl1;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        internal System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label lbTiempoLento;
        internal System.Windows.Forms.Label lbTiempoRapido;
        internal System.Windows.Forms.Label label8;
        internal System.Windows.Forms.Label lbTotalLento;
        internal System.Windows.Forms.Label lbTotalRapido;
        internal System.Windows.Forms.Panel panel16;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmacionVerificarEstatusForm));
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            label7 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            panel16 = new System.Windows.Forms.Panel();
            gunaAdvenceButton2 = new Guna.UI.WinForms.GunaAdvenceButton();
            gunaAdvenceButton1 = new Guna.UI.WinForms.GunaAdvenceButton();
            lbMensaje = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            lbTotalLento = new System.Windows.Forms.Label();
            lbTiempoLento = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            lbTotalRapido = new System.Windows.Forms.Label();
            lbTiempoRapido = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            bunifuElipse1 = new Bunifu.Framework.UI.BunifuElipse(components);
            bunifuDragControl1 = new Bunifu.Framework.UI.BunifuDragControl(components);
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(lbMensaje);
            panel1.Controls.Add(groupBox1);
            panel1.Controls.Add(groupBox2);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(680, 368);
            panel1.TabIndex = 0;
            // 
            // label2
            // 
            label2.Font = new System.Drawing.Font("Calibri", 10F);
            label2.Location = new System.Drawing.Point(343, 279);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(328, 27);
            label2.TabIndex = 133;
            label2.Text = "Aprox. 0.20 segundos por cada CFDI";
            label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Calibri", 11F, System.Drawing.FontStyle.Bold);
            label5.Location = new System.Drawing.Point(457, 100);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(101, 18);
            label5.TabIndex = 126;
            label5.Text = "25X más rápido";
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Calibri", 10F);
            label1.Location = new System.Drawing.Point(8, 281);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(327, 26);
            label1.TabIndex = 132;
            label1.Text = "Aprox. 3.5 segundos por cada CFDI";
            label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel3
            // 
            panel3.BackColor = System.Drawing.Color.FromArgb(2, 136, 211);
            panel3.Controls.Add(label7);
            panel3.Dock = System.Windows.Forms.DockStyle.Top;
            panel3.Location = new System.Drawing.Point(0, 0);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(680, 34);
            panel3.TabIndex = 121;
            // 
            // label7
            // 
            label7.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label7.ForeColor = System.Drawing.Color.White;
            label7.Location = new System.Drawing.Point(4, 6);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(673, 20);
            label7.TabIndex = 12;
            label7.Text = "Confirmación";
            label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            panel2.Controls.Add(panel16);
            panel2.Controls.Add(gunaAdvenceButton2);
            panel2.Controls.Add(gunaAdvenceButton1);
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 310);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(680, 58);
            panel2.TabIndex = 120;
            // 
            // panel16
            // 
            panel16.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel16.BackColor = System.Drawing.Color.FromArgb(2, 136, 211);
            panel16.Location = new System.Drawing.Point(-26, 54);
            panel16.Name = "panel16";
            panel16.Size = new System.Drawing.Size(733, 10);
            panel16.TabIndex = 100;
            // 
            // gunaAdvenceButton2
            // 
            gunaAdvenceButton2.AnimationHoverSpeed = 0.07F;
            gunaAdvenceButton2.AnimationSpeed = 0.03F;
            gunaAdvenceButton2.BackColor = System.Drawing.Color.Transparent;
            gunaAdvenceButton2.BaseColor = System.Drawing.Color.Transparent;
            gunaAdvenceButton2.BorderColor = System.Drawing.Color.Tomato;
            gunaAdvenceButton2.BorderSize = 1;
            gunaAdvenceButton2.CheckedBaseColor = System.Drawing.Color.Gray;
            gunaAdvenceButton2.CheckedBorderColor = System.Drawing.Color.Black;
            gunaAdvenceButton2.CheckedForeColor = System.Drawing.Color.White;
            gunaAdvenceButton2.CheckedImage = (System.Drawing.Image)resources.GetObject("gunaAdvenceButton2.CheckedImage");
            gunaAdvenceButton2.CheckedLineColor = System.Drawing.Color.DimGray;
            gunaAdvenceButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            gunaAdvenceButton2.FocusedColor = System.Drawing.Color.Empty;
            gunaAdvenceButton2.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            gunaAdvenceButton2.ForeColor = System.Drawing.Color.Tomato;
            gunaAdvenceButton2.Image = null;
            gunaAdvenceButton2.ImageSize = new System.Drawing.Size(20, 20);
            gunaAdvenceButton2.LineColor = System.Drawing.Color.FromArgb(66, 58, 170);
            gunaAdvenceButton2.Location = new System.Drawing.Point(430, 12);
            gunaAdvenceButton2.Name = "gunaAdvenceButton2";
            gunaAdvenceButton2.OnHoverBaseColor = System.Drawing.Color.Tomato;
            gunaAdvenceButton2.OnHoverBorderColor = System.Drawing.Color.Red;
            gunaAdvenceButton2.OnHoverForeColor = System.Drawing.Color.White;
            gunaAdvenceButton2.OnHoverImage = null;
            gunaAdvenceButton2.OnHoverLineColor = System.Drawing.Color.FromArgb(66, 58, 170);
            gunaAdvenceButton2.OnPressedColor = System.Drawing.Color.Tomato;
            gunaAdvenceButton2.Radius = 5;
            gunaAdvenceButton2.Size = new System.Drawing.Size(163, 32);
            gunaAdvenceButton2.TabIndex = 1;
            gunaAdvenceButton2.Text = "No consultar Vigencia";
            gunaAdvenceButton2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            gunaAdvenceButton2.Click += gunaAdvenceButton2_Click;
            // 
            // gunaAdvenceButton1
            // 
            gunaAdvenceButton1.AnimationHoverSpeed = 0.07F;
            gunaAdvenceButton1.AnimationSpeed = 0.03F;
            gunaAdvenceButton1.BackColor = System.Drawing.Color.Transparent;
            gunaAdvenceButton1.BaseColor = System.Drawing.Color.Transparent;
            gunaAdvenceButton1.BorderColor = System.Drawing.Color.FromArgb(0, 192, 0);
            gunaAdvenceButton1.BorderSize = 1;
            gunaAdvenceButton1.CheckedBaseColor = System.Drawing.Color.Gray;
            gunaAdvenceButton1.CheckedBorderColor = System.Drawing.Color.Black;
            gunaAdvenceButton1.CheckedForeColor = System.Drawing.Color.White;
            gunaAdvenceButton1.CheckedImage = (System.Drawing.Image)resources.GetObject("gunaAdvenceButton1.CheckedImage");
            gunaAdvenceButton1.CheckedLineColor = System.Drawing.Color.DimGray;
            gunaAdvenceButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            gunaAdvenceButton1.FocusedColor = System.Drawing.Color.Empty;
            gunaAdvenceButton1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            gunaAdvenceButton1.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            gunaAdvenceButton1.Image = null;
            gunaAdvenceButton1.ImageSize = new System.Drawing.Size(20, 20);
            gunaAdvenceButton1.LineColor = System.Drawing.Color.FromArgb(66, 58, 170);
            gunaAdvenceButton1.Location = new System.Drawing.Point(98, 12);
            gunaAdvenceButton1.Name = "gunaAdvenceButton1";
            gunaAdvenceButton1.OnHoverBaseColor = System.Drawing.Color.FromArgb(0, 192, 0);
            gunaAdvenceButton1.OnHoverBorderColor = System.Drawing.Color.Lime;
            gunaAdvenceButton1.OnHoverForeColor = System.Drawing.Color.White;
            gunaAdvenceButton1.OnHoverImage = null;
            gunaAdvenceButton1.OnHoverLineColor = System.Drawing.Color.FromArgb(66, 58, 170);
            gunaAdvenceButton1.OnPressedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            gunaAdvenceButton1.Radius = 5;
            gunaAdvenceButton1.Size = new System.Drawing.Size(163, 32);
            gunaAdvenceButton1.TabIndex = 0;
            gunaAdvenceButton1.Text = "Consultar vigencia";
            gunaAdvenceButton1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            gunaAdvenceButton1.Click += gunaAdvenceButton1_Click;
            // 
            // lbMensaje
            // 
            lbMensaje.Font = new System.Drawing.Font("Calibri", 14F);
            lbMensaje.ForeColor = System.Drawing.Color.Black;
            lbMensaje.Location = new System.Drawing.Point(3, 38);
            lbMensaje.Name = "lbMensaje";
            lbMensaje.Size = new System.Drawing.Size(674, 58);
            lbMensaje.TabIndex = 119;
            lbMensaje.Text = "Estas a punto de procesar más de  250 CFDI\r\n¿Deseas verificar la vigencia ante el SAT de cada comprobante?";
            lbMensaje.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(lbTotalLento);
            groupBox1.Controls.Add(lbTiempoLento);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(label3);
            groupBox1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            groupBox1.Location = new System.Drawing.Point(7, 112);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(328, 166);
            groupBox1.TabIndex = 130;
            groupBox1.TabStop = false;
            // 
            // lbTotalLento
            // 
            lbTotalLento.Font = new System.Drawing.Font("Calibri", 12F);
            lbTotalLento.Location = new System.Drawing.Point(6, 58);
            lbTotalLento.Name = "lbTotalLento";
            lbTotalLento.Size = new System.Drawing.Size(316, 18);
            lbTotalLento.TabIndex = 130;
            lbTotalLento.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbTiempoLento
            // 
            lbTiempoLento.Font = new System.Drawing.Font("Calibri", 11F);
            lbTiempoLento.Location = new System.Drawing.Point(157, 91);
            lbTiempoLento.Name = "lbTiempoLento";
            lbTiempoLento.Size = new System.Drawing.Size(158, 42);
            lbTiempoLento.TabIndex = 129;
            // 
            // label6
            // 
            label6.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            label6.Location = new System.Drawing.Point(7, 90);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(157, 18);
            label6.TabIndex = 127;
            label6.Text = "Tiempo aproximado:";
            // 
            // label3
            // 
            label3.Font = new System.Drawing.Font("Calibri", 14F);
            label3.Location = new System.Drawing.Point(6, 20);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(314, 27);
            label3.TabIndex = 124;
            label3.Text = "Si, consultar vigencia de cada CFDI";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(lbTotalRapido);
            groupBox2.Controls.Add(lbTiempoRapido);
            groupBox2.Controls.Add(label8);
            groupBox2.Controls.Add(label4);
            groupBox2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            groupBox2.Location = new System.Drawing.Point(343, 112);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(328, 166);
            groupBox2.TabIndex = 131;
            groupBox2.TabStop = false;
            // 
            // lbTotalRapido
            // 
            lbTotalRapido.Font = new System.Drawing.Font("Calibri", 12F);
            lbTotalRapido.Location = new System.Drawing.Point(6, 59);
            lbTotalRapido.Name = "lbTotalRapido";
            lbTotalRapido.Size = new System.Drawing.Size(316, 18);
            lbTotalRapido.TabIndex = 132;
            lbTotalRapido.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbTiempoRapido
            // 
            lbTiempoRapido.Font = new System.Drawing.Font("Calibri", 11F);
            lbTiempoRapido.Location = new System.Drawing.Point(160, 88);
            lbTiempoRapido.Name = "lbTiempoRapido";
            lbTiempoRapido.Size = new System.Drawing.Size(158, 42);
            lbTiempoRapido.TabIndex = 131;
            // 
            // label8
            // 
            label8.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            label8.Location = new System.Drawing.Point(9, 88);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(152, 18);
            label8.TabIndex = 130;
            label8.Text = "Tiempo aproximado:";
            // 
            // label4
            // 
            label4.Font = new System.Drawing.Font("Calibri", 14F);
            label4.Location = new System.Drawing.Point(6, 20);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(316, 27);
            label4.TabIndex = 125;
            label4.Text = "No, no consultar vigencia de cada CFDI";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bunifuElipse1
            // 
            bunifuElipse1.ElipseRadius = 7;
            bunifuElipse1.TargetControl = this;
            // 
            // bunifuDragControl1
            // 
            bunifuDragControl1.Fixed = true;
            bunifuDragControl1.Horizontal = true;
            bunifuDragControl1.TargetControl = panel3;
            bunifuDragControl1.Vertical = true;
            // 
            // ConfirmacionVerificarEstatusForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(680, 368);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "ConfirmacionVerificarEstatusForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "ConfirmacionVerificarEstatusForm";
            Load += ConfirmacionVerificarEstatusForm_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
