/*
 * A two-option dialog that turns the user's radio-button choice into the string property Tipo,
 * either "emitida" or "recibida". The accept button writes Tipo and, because its DialogResult is
 * OK, closes the form when it is shown modally, so the caller reads Tipo afterwards. Each radio's
 * CheckedChanged handler unchecks the other, so at most one stays checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;

namespace TalleVex.src
{
    public class FormSeleccionadorTipo : Form
    {
        private Panel panel1;
        internal GroupBox GroupBox1;
        internal Button ButtonAceptar;
        internal RadioButton RadioButtonRecibido;
        internal RadioButton RadioButtonEmitido;

        /// <summary>
        /// Keeps "emitida" until the accept button is clicked, even though the designer starts the
        /// form with Recibido checked.
        /// </summary>
        public string Tipo { get; set; } = "emitida";

        private IContainer components = null;

        public FormSeleccionadorTipo()
        {
            InitializeComponent();
        }

        private void FormSeleccionadorEmpresa_Load(object sender, EventArgs e)
        {
        }

        private void ButtonAceptar_Click(object sender, EventArgs e)
        {
            // Any state other than Emitido checked, including neither radio checked, yields
            // "recibida".
            if (RadioButtonEmitido.Checked)
            {
                Tipo = "emitida";
            }
            else Tipo = "recibida";
        }

        private void RadioButtonEmitido_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioButtonEmitido.Checked) RadioButtonRecibido.Checked = false;
        }

        private void RadioButtonRecibido_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioButtonRecibido.Checked) RadioButtonEmitido.Checked = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSeleccionadorTipo));
            panel1 = new Panel();
            ButtonAceptar = new Button();
            GroupBox1 = new GroupBox();
            RadioButtonRecibido = new RadioButton();
            RadioButtonEmitido = new RadioButton();
            panel1.SuspendLayout();
            GroupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.Controls.Add(ButtonAceptar);
            panel1.Controls.Add(GroupBox1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(270, 134);
            panel1.TabIndex = 0;
            // 
            // ButtonAceptar
            // 
            ButtonAceptar.BackColor = Color.White;
            ButtonAceptar.DialogResult = DialogResult.OK;
            ButtonAceptar.FlatAppearance.BorderColor = Color.DodgerBlue;
            ButtonAceptar.FlatStyle = FlatStyle.Flat;
            ButtonAceptar.Font = new Font("Calibri", 9.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ButtonAceptar.ForeColor = Color.Black;
            ButtonAceptar.Image = Properties.Resources.descarga;
            ButtonAceptar.ImageAlign = ContentAlignment.MiddleLeft;
            ButtonAceptar.Location = new Point(155, 96);
            ButtonAceptar.Name = "ButtonAceptar";
            ButtonAceptar.Size = new Size(103, 26);
            ButtonAceptar.TabIndex = 9;
            ButtonAceptar.Text = "    &Seleccionar";
            ButtonAceptar.TextAlign = ContentAlignment.MiddleRight;
            ButtonAceptar.UseVisualStyleBackColor = false;
            ButtonAceptar.Click += ButtonAceptar_Click;
            // 
            // GroupBox1
            // 
            GroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GroupBox1.Controls.Add(RadioButtonRecibido);
            GroupBox1.Controls.Add(RadioButtonEmitido);
            GroupBox1.Font = new Font("Calibri", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            GroupBox1.Location = new Point(12, 16);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(246, 72);
            GroupBox1.TabIndex = 1;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "Tipo";
            // 
            // RadioButtonRecibido
            // 
            RadioButtonRecibido.AutoSize = true;
            RadioButtonRecibido.Checked = true;
            RadioButtonRecibido.Font = new Font("Calibri", 9.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
            RadioButtonRecibido.Location = new Point(143, 34);
            RadioButtonRecibido.Name = "RadioButtonRecibido";
            RadioButtonRecibido.Size = new Size(73, 19);
            RadioButtonRecibido.TabIndex = 3;
            RadioButtonRecibido.TabStop = true;
            RadioButtonRecibido.Text = "Recibido";
            RadioButtonRecibido.UseVisualStyleBackColor = true;
            RadioButtonRecibido.CheckedChanged += RadioButtonRecibido_CheckedChanged;
            // 
            // RadioButtonEmitido
            // 
            RadioButtonEmitido.AutoSize = true;
            RadioButtonEmitido.Font = new Font("Calibri", 9.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
            RadioButtonEmitido.Location = new Point(20, 34);
            RadioButtonEmitido.Name = "RadioButtonEmitido";
            RadioButtonEmitido.Size = new Size(66, 19);
            RadioButtonEmitido.TabIndex = 2;
            RadioButtonEmitido.Text = "Emitido";
            RadioButtonEmitido.UseVisualStyleBackColor = true;
            RadioButtonEmitido.CheckedChanged += RadioButtonEmitido_CheckedChanged;
            // 
            // FormSeleccionadorTipo
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(270, 134);
            Controls.Add(panel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSeleccionadorTipo";
            StartPosition = FormStartPosition.CenterScreen;
            Load += FormSeleccionadorEmpresa_Load;
            panel1.ResumeLayout(false);
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
