/*
 * Shows a list in a Bunifu grid, one page of pageSize rows at a time. Each page is a Skip/Take
 * slice assigned to comprobantesBindingSource1, which feeds the grid. The Load handler shows the
 * page held in numeroPagina. The two image-button Click handlers move that shared page number down
 * or up, rebind the slice, set which buttons are enabled and refresh both labels.
 * InitializeComponent has to run first because it creates the controls and attaches all three
 * handlers.
 */
using Bunifu.Framework.UI;
using TalleVex.Properties;

using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CFDI;

namespace TalleVex.src.Formularios.Previsualizacion
{



    /// <summary>
    /// Lists the found invoices in a grid, pageSize rows per page. bunifuImageButton1 moves back a
    /// page and bunifuImageButton2 moves forward.
    /// </summary>
    public class cfdiEncontrados : UserControl
    {
               

        private BindingSource comprobantesBindingSource;
        /// <summary>
        /// This is the grid's DataSource. Each handler gives it a new list, and that rebinds the
        /// grid to the new page.
        /// </summary>
        private BindingSource comprobantesBindingSource1;

        private Panel panel1;
        private BunifuCustomDataGrid bunifuCustomDataGrid1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Folio;
        private DataGridViewTextBoxColumn razonSocialEmisor;
        private DataGridViewTextBoxColumn rfcEmisor;
        private DataGridViewTextBoxColumn razonSocialReceptor;
        private DataGridViewTextBoxColumn rfcReceptor;
        private DataGridViewTextBoxColumn fechaEmision;
        private DataGridViewTextBoxColumn fechaCertificacion;
        private DataGridViewTextBoxColumn pacCertificacion;
        private Panel panel3;
        private Label label2;
        private Label label1;
        private BunifuImageButton bunifuImageButton2;
        private BunifuImageButton bunifuImageButton1;
        /// <summary>
        /// Page numbers start at 1, and the control opens on page 1.
        /// </summary>
        private Int32 numeroPagina = 1;
        /// <summary>
        /// Static, so every instance of this control shares one page size.
        /// </summary>
        private static Int32 pageSize = 1000;
        private System.ComponentModel.IContainer components = null;

        public cfdiEncontrados()
        {
            // This creates the controls and attaches the Load handler and both Click handlers, so
            // paging only works after this call.
            InitializeComponent();
        }
        
        private void bunifuCustomDataGrid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Binds the current page when the control loads and fills both labels.
        /// </summary>
        private void cfdiEncontrados_Load(object sender, EventArgs e)
        {
            string totalXml = "";
            // Page n starts after (n - 1) * pageSize items, so page 1 starts at item 0 and page 3
            // at item 2000.
            comprobantesBindingSource1.DataSource = totalXml.Skip((numeroPagina - 1) * pageSize).Take(pageSize).ToList();
            bunifuImageButton1.Enabled = true;
            // The page total uses integer division, so 2500 items give 2500 / 1000 = 2 and the
            // label reads pagina 1/2.
            label1.Text = string.Format("pagina {0}/{1}", numeroPagina, totalXml.Count() / pageSize);
            // Shows the page size over the item count, for example 1000/2500.
            label2.Text = string.Format("{0}/{1}", pageSize, totalXml.Count());


        }

        /// <summary>
        /// Moves back one page, then rebuilds the grid, the button states and the labels from the
        /// new page number.
        /// </summary>
        private void bunifuImageButton1_Click(object sender, EventArgs e)
        {
            string completoXML = "";
            // The page number changes before the grid is rebound, so the slice and labels below
            // use the new page.
            numeroPagina--;
            // On page 2 this skips 1000 * (2 - 1) = 1000 items and takes the next 1000.
            comprobantesBindingSource1.DataSource = completoXML.Skip((pageSize * (numeroPagina - 1))).Take(pageSize).ToList();

            if (completoXML.Skip((pageSize * ((numeroPagina - 1)))).Take(pageSize).Count() > 0)
                bunifuImageButton1.Enabled = true;
            else
                bunifuImageButton1.Enabled = false;

            // The user has just come from a later page, so a page after the current one exists and
            // forward is enabled again.
            bunifuImageButton2.Enabled = true;
            // This assignment sets the back button's final state: it ends enabled on every page
            // except page 1, whatever the check above set.
            bunifuImageButton1.Enabled = numeroPagina != 1;
            label1.Text = string.Format("Pagina {0}/{1}", numeroPagina, completoXML.Count() / pageSize);
            label2.Text = string.Format("{0}/{1}", pageSize, completoXML.Count());
        }

        /// <summary>
        /// Moves forward one page. Like the back handler, it changes numeroPagina before slicing so
        /// the rebind shows the new page.
        /// </summary>
        private void bunifuImageButton2_Click(object sender, EventArgs e)
        {
            // With pageSize at 1000 this is 2000, which label2 shows as its first number after a
            // forward step.
            var faltanCfdis = pageSize + 1000;
            string faltante = "";
            numeroPagina++;
            comprobantesBindingSource1.DataSource = faltante.Skip((pageSize * ((numeroPagina - 1)))).Take(pageSize).ToList();

            if (faltante.Skip((pageSize * ((numeroPagina + 1)))).Take(pageSize).Count() > 0)
            {
                bunifuImageButton2.Enabled = true;

            }
            else
            {
                // When the check finds no more items, forward is turned off and back is turned on
                // so the user can return.
                bunifuImageButton2.Enabled = false;
                bunifuImageButton1.Enabled = true;

            }
            // Uses the same integer-division page total as the Load handler.
            label1.Text = string.Format("Pagina {0}/{1}", numeroPagina, faltante.Count() / pageSize);
            label2.Text = string.Format("{0}/{1}", faltanCfdis, faltante.Count());

        }

        private void bunifuCustomDataGrid1_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
        {




        }

        /// <summary>
        /// Disposing the container also disposes the binding source created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each BeginInit and SuspendLayout here is paired with an EndInit or ResumeLayout at the
        /// end; keep them paired when adding controls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            comprobantesBindingSource1 = new BindingSource(components);
            panel1 = new Panel();
            bunifuCustomDataGrid1 = new BunifuCustomDataGrid();
            Column1 = new DataGridViewTextBoxColumn();
            Folio = new DataGridViewTextBoxColumn();
            razonSocialEmisor = new DataGridViewTextBoxColumn();
            rfcEmisor = new DataGridViewTextBoxColumn();
            razonSocialReceptor = new DataGridViewTextBoxColumn();
            rfcReceptor = new DataGridViewTextBoxColumn();
            fechaEmision = new DataGridViewTextBoxColumn();
            fechaCertificacion = new DataGridViewTextBoxColumn();
            pacCertificacion = new DataGridViewTextBoxColumn();
            panel3 = new Panel();
            label2 = new Label();
            label1 = new Label();
            bunifuImageButton2 = new BunifuImageButton();
            bunifuImageButton1 = new BunifuImageButton();
            ((System.ComponentModel.ISupportInitialize)comprobantesBindingSource1).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bunifuCustomDataGrid1).BeginInit();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bunifuImageButton2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bunifuImageButton1).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(bunifuCustomDataGrid1);
            panel1.Controls.Add(panel3);
            panel1.Location = new System.Drawing.Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(912, 546);
            panel1.TabIndex = 0;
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
            bunifuCustomDataGrid1.DoubleBuffered = true;
            bunifuCustomDataGrid1.EnableHeadersVisualStyles = false;
            bunifuCustomDataGrid1.HeaderBgColor = System.Drawing.Color.DodgerBlue;
            bunifuCustomDataGrid1.HeaderForeColor = System.Drawing.Color.White;
            bunifuCustomDataGrid1.Location = new System.Drawing.Point(-4, 4);
            bunifuCustomDataGrid1.Name = "bunifuCustomDataGrid1";
            bunifuCustomDataGrid1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            bunifuCustomDataGrid1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            bunifuCustomDataGrid1.Size = new System.Drawing.Size(912, 447);
            bunifuCustomDataGrid1.TabIndex = 84;
            bunifuCustomDataGrid1.DataSource = comprobantesBindingSource1;
            // 
            // Column1
            // 
            Column1.HeaderText = "N°";
            Column1.Name = "Column1";
            // 
            // Folio
            // 
            Folio.HeaderText = "Folio";
            Folio.Name = "Folio";
            Folio.Width = 150;
            // 
            // razonSocialEmisor
            // 
            razonSocialEmisor.HeaderText = "Razon Social Emisor";
            razonSocialEmisor.Name = "razonSocialEmisor";
            razonSocialEmisor.Width = 150;
            // 
            // rfcEmisor
            // 
            rfcEmisor.HeaderText = "RFC Emisor";
            rfcEmisor.Name = "rfcEmisor";
            // 
            // razonSocialReceptor
            // 
            razonSocialReceptor.HeaderText = "Razon Social Receptor";
            razonSocialReceptor.Name = "razonSocialReceptor";
            razonSocialReceptor.Width = 170;
            // 
            // rfcReceptor
            // 
            rfcReceptor.HeaderText = "RFC Receptor";
            rfcReceptor.Name = "rfcReceptor";
            rfcReceptor.Width = 120;
            // 
            // fechaEmision
            // 
            fechaEmision.HeaderText = "Fecha Emision";
            fechaEmision.Name = "fechaEmision";
            fechaEmision.Width = 150;
            // 
            // fechaCertificacion
            // 
            fechaCertificacion.HeaderText = "Fecha Certificacion";
            fechaCertificacion.Name = "fechaCertificacion";
            fechaCertificacion.Width = 150;
            // 
            // pacCertificacion
            // 
            pacCertificacion.HeaderText = "Pac Certificacion";
            pacCertificacion.Name = "pacCertificacion";
            pacCertificacion.Width = 150;
            // 
            // panel3
            // 
            panel3.BackColor = System.Drawing.Color.White;
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel3.Controls.Add(label2);
            panel3.Controls.Add(label1);
            panel3.Controls.Add(bunifuImageButton2);
            panel3.Controls.Add(bunifuImageButton1);
            panel3.Location = new System.Drawing.Point(-10, 450);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(918, 68);
            panel3.TabIndex = 83;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(415, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 82;
            label2.Text = "label2";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(414, 31);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(35, 13);
            label1.TabIndex = 52;
            label1.Text = "label1";
            // 
            // bunifuImageButton2
            // 
            bunifuImageButton2.BackColor = System.Drawing.Color.White;
            bunifuImageButton2.Image = Resources.Play_icon;
            bunifuImageButton2.ImageActive = null;
            bunifuImageButton2.Location = new System.Drawing.Point(490, 19);
            bunifuImageButton2.Name = "bunifuImageButton2";
            bunifuImageButton2.Size = new System.Drawing.Size(68, 34);
            bunifuImageButton2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            bunifuImageButton2.TabIndex = 51;
            bunifuImageButton2.TabStop = false;
            bunifuImageButton2.Zoom = 10;
            // 
            // bunifuImageButton1
            // 
            bunifuImageButton1.BackColor = System.Drawing.Color.White;
            bunifuImageButton1.Image = Resources.Play_icon_Back;
            bunifuImageButton1.ImageActive = null;
            bunifuImageButton1.Location = new System.Drawing.Point(326, 19);
            bunifuImageButton1.Name = "bunifuImageButton1";
            bunifuImageButton1.Size = new System.Drawing.Size(71, 34);
            bunifuImageButton1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            bunifuImageButton1.TabIndex = 0;
            bunifuImageButton1.TabStop = false;
            bunifuImageButton1.Zoom = 10;
            // 
            // cfdiEncontrados
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panel1);
            Name = "cfdiEncontrados";
            Size = new System.Drawing.Size(912, 519);
            Load += new System.EventHandler(cfdiEncontrados_Load);
            bunifuImageButton1.Click += new System.EventHandler(bunifuImageButton1_Click);
            bunifuImageButton2.Click += new System.EventHandler(bunifuImageButton2_Click);
            ((System.ComponentModel.ISupportInitialize)comprobantesBindingSource1).EndInit();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)bunifuCustomDataGrid1).EndInit();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)bunifuImageButton2).EndInit();
            ((System.ComponentModel.ISupportInitialize)bunifuImageButton1).EndInit();
            ResumeLayout(false);
        }
    }
}
