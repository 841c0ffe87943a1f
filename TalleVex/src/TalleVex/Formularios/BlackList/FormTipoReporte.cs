/*
 * A designer-built report dialog with a report-type drop-down list, a description label, an
 * html/csv/xlsx format choice with csv preselected and xlsx disabled, and a "Generar Reporte"
 * button. No handlers are attached here, so filling the list and reacting to the button rest with
 * code that uses the internal fields.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.Formularios.BlackList
{
    public class FormTipoReporte : Form
    {
        internal Panel Panel1;
        internal RadioButton rbXLSX;
        internal Label Label3;
        internal RadioButton rbCSV;
        internal RadioButton rbXSL;
        internal Label descripcion;
        internal Button BtnIniciarPrueba;
        internal Label Label2;
        internal ComboBox cbReporte;
        internal Label Label1;
        private IContainer components = null;
        public FormTipoReporte()
        {
            InitializeComponent();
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
            Panel1 = new Panel();
            rbXLSX = new RadioButton();
            Label3 = new Label();
            rbCSV = new RadioButton();
            rbXSL = new RadioButton();
            descripcion = new Label();
            BtnIniciarPrueba = new Button();
            Label2 = new Label();
            cbReporte = new ComboBox();
            Label1 = new Label();
            Panel1.SuspendLayout();
            SuspendLayout();
            // 
            // Panel1
            // 
            Panel1.BackColor = Color.White;
            Panel1.Controls.Add(rbXLSX);
            Panel1.Controls.Add(Label3);
            Panel1.Controls.Add(rbCSV);
            Panel1.Controls.Add(rbXSL);
            Panel1.Controls.Add(descripcion);
            Panel1.Controls.Add(BtnIniciarPrueba);
            Panel1.Controls.Add(Label2);
            Panel1.Controls.Add(cbReporte);
            Panel1.Controls.Add(Label1);
            Panel1.Dock = DockStyle.Fill;
            Panel1.Location = new Point(0, 0);
            Panel1.Name = "Panel1";
            Panel1.Size = new Size(318, 307);
            Panel1.TabIndex = 2;
            // 
            // rbXLSX
            // 
            rbXLSX.AutoSize = true;
            rbXLSX.Enabled = false;
            rbXLSX.Location = new Point(197, 220);
            rbXLSX.Name = "rbXLSX";
            rbXLSX.Size = new Size(42, 17);
            rbXLSX.TabIndex = 40;
            rbXLSX.Text = "xlsx";
            rbXLSX.UseVisualStyleBackColor = true;
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Label3.Location = new Point(21, 201);
            Label3.Name = "Label3";
            Label3.Size = new Size(101, 16);
            Label3.TabIndex = 36;
            Label3.Text = "Elige el formato";
            // 
            // rbCSV
            // 
            rbCSV.AutoSize = true;
            rbCSV.Checked = true;
            rbCSV.Location = new Point(115, 220);
            rbCSV.Name = "rbCSV";
            rbCSV.Size = new Size(42, 17);
            rbCSV.TabIndex = 35;
            rbCSV.TabStop = true;
            rbCSV.Text = "csv";
            rbCSV.UseVisualStyleBackColor = true;
            // 
            // rbXSL
            // 
            rbXSL.AutoSize = true;
            rbXSL.Location = new Point(24, 220);
            rbXSL.Name = "rbXSL";
            rbXSL.Size = new Size(44, 17);
            rbXSL.TabIndex = 34;
            rbXSL.Text = "html";
            rbXSL.UseVisualStyleBackColor = true;
            // 
            // descripcion
            // 
            descripcion.FlatStyle = FlatStyle.Flat;
            descripcion.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            descripcion.Location = new Point(21, 113);
            descripcion.Name = "descripcion";
            descripcion.Size = new Size(255, 88);
            descripcion.TabIndex = 33;
            // 
            // BtnIniciarPrueba
            // 
            BtnIniciarPrueba.BackColor = Color.FromArgb(44, 204, 108);
            BtnIniciarPrueba.FlatAppearance.BorderSize = 0;
            BtnIniciarPrueba.FlatStyle = FlatStyle.Flat;
            BtnIniciarPrueba.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            BtnIniciarPrueba.ForeColor = Color.White;
            BtnIniciarPrueba.Location = new Point(24, 251);
            BtnIniciarPrueba.Name = "BtnIniciarPrueba";
            BtnIniciarPrueba.Size = new Size(273, 41);
            BtnIniciarPrueba.TabIndex = 32;
            BtnIniciarPrueba.Text = "Generar Reporte";
            BtnIniciarPrueba.UseVisualStyleBackColor = false;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Label2.Location = new Point(21, 97);
            Label2.Name = "Label2";
            Label2.Size = new Size(83, 16);
            Label2.TabIndex = 31;
            Label2.Text = "Descripción:";
            // 
            // cbReporte
            // 
            cbReporte.DropDownStyle = ComboBoxStyle.DropDownList;
            cbReporte.FormattingEnabled = true;
            cbReporte.Location = new Point(24, 44);
            cbReporte.Name = "cbReporte";
            cbReporte.Size = new Size(273, 21);
            cbReporte.TabIndex = 37;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Label1.Location = new Point(21, 25);
            Label1.Name = "Label1";
            Label1.Size = new Size(183, 16);
            Label1.TabIndex = 30;
            Label1.Text = "Selecciona el tipo de reporte:";
            // 
            // FormTipoReporte
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(318, 307);
            Controls.Add(Panel1);
            Name = "FormTipoReporte";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Reporteador";
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
