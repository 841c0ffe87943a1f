/*
 * Shows an empty payment invoice preview. InitializeComponent, called from the constructor, builds
 * a 779×472 control with one grid docked to fill it, nine text columns, DodgerBlue headers and
 * grey alternating rows. No rows or data binding are set up here, so the grid starts with headers
 * only.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Previsualizacion
{
    /// <summary>
    /// Payment invoice preview. It has the same columns and styling as Ingresos and Nominas; only
    /// the size differs.
    /// </summary>
    public class Pagos : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public Pagos()
        {
            // This call must run first, because the fields below are only created inside it.
            InitializeComponent();
        }

        /// <summary>
        /// components is never assigned here, which makes the null check skip it. base.Dispose
        /// releases the grid as a child control.
        /// </summary>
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
        /// Column indexes follow AddRange order, so reordering that array changes which index each
        /// field occupies.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle cellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle3 = new DataGridViewCellStyle();
            this.bunifuCustomDataGrid1 = new Bunifu.Framework.UI.BunifuCustomDataGrid();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Folio = new DataGridViewTextBoxColumn();
            this.razonSocialEmisor = new DataGridViewTextBoxColumn();
            this.rfcEmisor = new DataGridViewTextBoxColumn();
            this.razonSocialReceptor = new DataGridViewTextBoxColumn();
            this.rfcReceptor = new DataGridViewTextBoxColumn();
            this.fechaEmision = new DataGridViewTextBoxColumn();
            this.fechaCertificacion = new DataGridViewTextBoxColumn();
            this.pacCertificacion = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // bunifuCustomDataGrid1
            // 
            cellStyle1.BackColor = Color.FromArgb(224, 224, 224);
            this.bunifuCustomDataGrid1.AlternatingRowsDefaultCellStyle = cellStyle1;
            this.bunifuCustomDataGrid1.BackgroundColor = SystemColors.Control;
            this.bunifuCustomDataGrid1.BorderStyle = BorderStyle.None;
            this.bunifuCustomDataGrid1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            cellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle2.BackColor = Color.DodgerBlue;
            cellStyle2.Font = new Font("Century Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle2.ForeColor = Color.White;
            cellStyle2.SelectionBackColor = SystemColors.Highlight;
            cellStyle2.SelectionForeColor = SystemColors.HighlightText;
            cellStyle2.WrapMode = DataGridViewTriState.True;
            this.bunifuCustomDataGrid1.ColumnHeadersDefaultCellStyle = cellStyle2;
            this.bunifuCustomDataGrid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.bunifuCustomDataGrid1.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Folio,
            this.razonSocialEmisor,
            this.rfcEmisor,
            this.razonSocialReceptor,
            this.rfcReceptor,
            this.fechaEmision,
            this.fechaCertificacion,
            this.pacCertificacion});
            this.bunifuCustomDataGrid1.Dock = DockStyle.Fill;
            this.bunifuCustomDataGrid1.DoubleBuffered = true;
            this.bunifuCustomDataGrid1.EnableHeadersVisualStyles = false;
            this.bunifuCustomDataGrid1.HeaderBgColor = Color.DodgerBlue;
            this.bunifuCustomDataGrid1.HeaderForeColor = Color.White;
            this.bunifuCustomDataGrid1.Location = new Point(0, 0);
            this.bunifuCustomDataGrid1.Name = "bunifuCustomDataGrid1";
            this.bunifuCustomDataGrid1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            cellStyle3.BackColor = Color.White;
            cellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            cellStyle3.ForeColor = Color.Black;
            cellStyle3.SelectionBackColor = SystemColors.Highlight;
            cellStyle3.SelectionForeColor = Color.White;
            this.bunifuCustomDataGrid1.RowsDefaultCellStyle = cellStyle3;
            this.bunifuCustomDataGrid1.Size = new Size(779, 472);
            this.bunifuCustomDataGrid1.TabIndex = 1;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "N°";
            this.Column1.Name = "Column1";
            // 
            // Folio
            // 
            this.Folio.HeaderText = "Folio";
            this.Folio.Name = "Folio";
            this.Folio.Width = 150;
            // 
            // razonSocialEmisor
            // 
            this.razonSocialEmisor.HeaderText = "Razon Social Emisor";
            this.razonSocialEmisor.Name = "razonSocialEmisor";
            this.razonSocialEmisor.Width = 150;
            // 
            // rfcEmisor
            // 
            this.rfcEmisor.HeaderText = "RFC Emisor";
            this.rfcEmisor.Name = "rfcEmisor";
            // 
            // razonSocialReceptor
            // 
            this.razonSocialReceptor.HeaderText = "Razon Social Receptor";
            this.razonSocialReceptor.Name = "razonSocialReceptor";
            this.razonSocialReceptor.Width = 170;
            // 
            // rfcReceptor
            // 
            this.rfcReceptor.HeaderText = "RFC Receptor";
            this.rfcReceptor.Name = "rfcReceptor";
            this.rfcReceptor.Width = 120;
            // 
            // fechaEmision
            // 
            this.fechaEmision.HeaderText = "Fecha Emision";
            this.fechaEmision.Name = "fechaEmision";
            this.fechaEmision.Width = 150;
            // 
            // fechaCertificacion
            // 
            this.fechaCertificacion.HeaderText = "Fecha Certificacion";
            this.fechaCertificacion.Name = "fechaCertificacion";
            this.fechaCertificacion.Width = 150;
            // 
            // pacCertificacion
            // 
            this.pacCertificacion.HeaderText = "Pac Certificacion";
            this.pacCertificacion.Name = "pacCertificacion";
            this.pacCertificacion.Width = 150;
            // 
            // Pagos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.bunifuCustomDataGrid1);
            this.Name = "Pagos";
            this.Size = new Size(779, 472);
            ((System.ComponentModel.ISupportInitialize)(this.bunifuCustomDataGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Dock Fill sizes the grid to the control rather than to its own 779×472 setting. Header
        /// text wraps, and the header height auto-sizes to fit it.
        /// </summary>
        private Bunifu.Framework.UI.BunifuCustomDataGrid bunifuCustomDataGrid1;
        /// <summary>
        /// Each column's Name matches its field name, so a row's cells can be reached by name as
        /// well as by index.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Folio;
        private DataGridViewTextBoxColumn razonSocialEmisor;
        private DataGridViewTextBoxColumn rfcEmisor;
        private DataGridViewTextBoxColumn razonSocialReceptor;
        private DataGridViewTextBoxColumn rfcReceptor;
        private DataGridViewTextBoxColumn fechaEmision;
        private DataGridViewTextBoxColumn fechaCertificacion;
        private DataGridViewTextBoxColumn pacCertificacion;
    }
}
