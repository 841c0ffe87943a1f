/*
 * Sets up one Bunifu grid with nine text columns, from N° through Pac Certificacion. The
 * constructor runs InitializeComponent, which creates the columns, styles the header and rows, and
 * adds the docked grid to the control. The class has no event handlers or data binding of its own.
 */
using Bunifu.Framework.UI;

using System.Windows.Forms;

namespace TalleVex.src.Formularios.Previsualizacion
{
    /// <summary>
    /// Shows the same nine columns as cfdiEncontrados, in a grid docked to fill the control, with
    /// no paging.
    /// </summary>
    public class egresos : UserControl
    {
        private DataGridViewTextBoxColumn pacCertificacion;
        private DataGridViewTextBoxColumn fechaCertificacion;
        private DataGridViewTextBoxColumn fechaEmision;
        private DataGridViewTextBoxColumn rfcReceptor;
        private DataGridViewTextBoxColumn razonSocialReceptor;
        private DataGridViewTextBoxColumn rfcEmisor;
        private DataGridViewTextBoxColumn razonSocialEmisor;
        private DataGridViewTextBoxColumn Folio;
        private DataGridViewTextBoxColumn Column1;
        /// <summary>
        /// Dock Fill makes the grid follow the control's size. Selected rows here use the system
        /// highlight color with white text, unlike cfdiEncontrados.
        /// </summary>
        private BunifuCustomDataGrid bunifuCustomDataGrid1;
        private System.ComponentModel.IContainer components = null;

        public egresos()
        {
            // Creates every child control, so the grid and its columns exist once the constructor
            // returns.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and only the base
            // Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The columns are created in reverse, but the AddRange order sets the display order,
        /// starting with N° and Folio.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            pacCertificacion = new DataGridViewTextBoxColumn();
            fechaCertificacion = new DataGridViewTextBoxColumn();
            fechaEmision = new DataGridViewTextBoxColumn();
            rfcReceptor = new DataGridViewTextBoxColumn();
            razonSocialReceptor = new DataGridViewTextBoxColumn();
            rfcEmisor = new DataGridViewTextBoxColumn();
            razonSocialEmisor = new DataGridViewTextBoxColumn();
            Folio = new DataGridViewTextBoxColumn();
            Column1 = new DataGridViewTextBoxColumn();
            bunifuCustomDataGrid1 = new BunifuCustomDataGrid();
            ((System.ComponentModel.ISupportInitialize)bunifuCustomDataGrid1).BeginInit();
            SuspendLayout();
            // 
            // pacCertificacion
            // 
            pacCertificacion.HeaderText = "Pac Certificacion";
            pacCertificacion.Name = "pacCertificacion";
            pacCertificacion.Width = 150;
            // 
            // fechaCertificacion
            // 
            fechaCertificacion.HeaderText = "Fecha Certificacion";
            fechaCertificacion.Name = "fechaCertificacion";
            fechaCertificacion.Width = 150;
            // 
            // fechaEmision
            // 
            fechaEmision.HeaderText = "Fecha Emision";
            fechaEmision.Name = "fechaEmision";
            fechaEmision.Width = 150;
            // 
            // rfcReceptor
            // 
            rfcReceptor.HeaderText = "RFC Receptor";
            rfcReceptor.Name = "rfcReceptor";
            rfcReceptor.Width = 120;
            // 
            // razonSocialReceptor
            // 
            razonSocialReceptor.HeaderText = "Razon Social Receptor";
            razonSocialReceptor.Name = "razonSocialReceptor";
            razonSocialReceptor.Width = 170;
            // 
            // rfcEmisor
            // 
            rfcEmisor.HeaderText = "RFC Emisor";
            rfcEmisor.Name = "rfcEmisor";
            // 
            // razonSocialEmisor
            // 
            razonSocialEmisor.HeaderText = "Razon Social Emisor";
            razonSocialEmisor.Name = "razonSocialEmisor";
            razonSocialEmisor.Width = 150;
            // 
            // Folio
            // 
            Folio.HeaderText = "Folio";
            Folio.Name = "Folio";
            Folio.Width = 150;
            // 
            // Column1
            // 
            Column1.HeaderText = "N°";
            Column1.Name = "Column1";
            // 
            // bunifuCustomDataGrid1
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            bunifuCustomDataGrid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            bunifuCustomDataGrid1.BackgroundColor = System.Drawing.SystemColors.Control;
            bunifuCustomDataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            bunifuCustomDataGrid1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.DodgerBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            bunifuCustomDataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            bunifuCustomDataGrid1.Columns.AddRange(new DataGridViewColumn[] { Column1, Folio, razonSocialEmisor, rfcEmisor, razonSocialReceptor, rfcReceptor, fechaEmision, fechaCertificacion, pacCertificacion });
            bunifuCustomDataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            bunifuCustomDataGrid1.DoubleBuffered = true;
            bunifuCustomDataGrid1.EnableHeadersVisualStyles = false;
            bunifuCustomDataGrid1.HeaderBgColor = System.Drawing.Color.DodgerBlue;
            bunifuCustomDataGrid1.HeaderForeColor = System.Drawing.Color.White;
            bunifuCustomDataGrid1.Location = new System.Drawing.Point(0, 0);
            bunifuCustomDataGrid1.Name = "bunifuCustomDataGrid1";
            bunifuCustomDataGrid1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            bunifuCustomDataGrid1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            bunifuCustomDataGrid1.Size = new System.Drawing.Size(779, 546);
            bunifuCustomDataGrid1.TabIndex = 1;
            // 
            // egresos
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(bunifuCustomDataGrid1);
            Name = "egresos";
            Size = new System.Drawing.Size(779, 546);
            ((System.ComponentModel.ISupportInitialize)bunifuCustomDataGrid1).EndInit();
            ResumeLayout(false);
        }
    }
}
