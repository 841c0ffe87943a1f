using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Notificacion
{
    partial class FormNotificacionConsulta
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Bunifu.Framework.UI.BunifuFormFadeTransition esclarecerForm;
        private Bunifu.Framework.UI.BunifuElipse bunifuElipse1;
        private System.Windows.Forms.Panel panel1;
        private Bunifu.Framework.UI.BunifuImageButton bunifuImageButton1;
        private Bunifu.Framework.UI.BunifuFlatButton bunifuFlatButton1;
        private System.Windows.Forms.Label txxtMensaje;
        private System.Windows.Forms.Label lbMensaje;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNotificacionConsulta));
            esclarecerForm = new Bunifu.Framework.UI.BunifuFormFadeTransition(components);
            bunifuElipse1 = new Bunifu.Framework.UI.BunifuElipse(components);
            lbMensaje = new Label();
            txxtMensaje = new Label();
            bunifuFlatButton1 = new Bunifu.Framework.UI.BunifuFlatButton();
            bunifuImageButton1 = new Bunifu.Framework.UI.BunifuImageButton();
            panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)bunifuImageButton1).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // esclarecerForm
            // 
            esclarecerForm.Delay = 0;
            // 
            // bunifuElipse1
            // 
            bunifuElipse1.ElipseRadius = 30;
            bunifuElipse1.TargetControl = this;
            // 
            // lbMensaje
            // 
            lbMensaje.BackColor = Color.Transparent;
            lbMensaje.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbMensaje.ForeColor = Color.Gray;
            lbMensaje.Location = new Point(12, 102);
            lbMensaje.Name = "lbMensaje";
            lbMensaje.Size = new Size(294, 90);
            lbMensaje.TabIndex = 2;
            lbMensaje.Text = "MENSAJE";
            lbMensaje.TextAlign = ContentAlignment.TopCenter;
            // 
            // txxtMensaje
            // 
            txxtMensaje.BackColor = Color.Transparent;
            txxtMensaje.Font = new Font("Calibri", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
            txxtMensaje.Location = new Point(1, 54);
            txxtMensaje.Name = "txxtMensaje";
            txxtMensaje.Size = new Size(317, 48);
            txxtMensaje.TabIndex = 1;
            txxtMensaje.Text = "MENSAJE";
            txxtMensaje.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // bunifuFlatButton1
            // 
            bunifuFlatButton1.Activecolor = Color.FromArgb(44, 204, 108);
            bunifuFlatButton1.BackColor = Color.FromArgb(44, 204, 108);
            bunifuFlatButton1.BackgroundImageLayout = ImageLayout.Stretch;
            bunifuFlatButton1.BorderRadius = 0;
            bunifuFlatButton1.ButtonText = "Aceptar";
            bunifuFlatButton1.Cursor = Cursors.Hand;
            bunifuFlatButton1.DisabledColor = Color.Gray;
            bunifuFlatButton1.Font = new Font("Calibri", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            bunifuFlatButton1.Iconcolor = Color.Transparent;
            bunifuFlatButton1.Iconimage = null;
            bunifuFlatButton1.Iconimage_right = null;
            bunifuFlatButton1.Iconimage_right_Selected = null;
            bunifuFlatButton1.Iconimage_Selected = null;
            bunifuFlatButton1.IconMarginLeft = 0;
            bunifuFlatButton1.IconMarginRight = 0;
            bunifuFlatButton1.IconRightVisible = true;
            bunifuFlatButton1.IconRightZoom = 0D;
            bunifuFlatButton1.IconVisible = true;
            bunifuFlatButton1.IconZoom = 90D;
            bunifuFlatButton1.IsTab = false;
            bunifuFlatButton1.Location = new Point(-7, 196);
            bunifuFlatButton1.Name = "bunifuFlatButton1";
            bunifuFlatButton1.Normalcolor = Color.FromArgb(44, 204, 108);
            bunifuFlatButton1.OnHovercolor = Color.FromArgb(44, 204, 108);
            bunifuFlatButton1.OnHoverTextColor = Color.White;
            bunifuFlatButton1.selected = false;
            bunifuFlatButton1.Size = new Size(333, 63);
            bunifuFlatButton1.TabIndex = 3;
            bunifuFlatButton1.Text = "Aceptar";
            bunifuFlatButton1.TextAlign = ContentAlignment.MiddleCenter;
            bunifuFlatButton1.Textcolor = Color.White;
            bunifuFlatButton1.TextFont = new Font("Calibri", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
            bunifuFlatButton1.Click += bunifuFlatButton1_Click;
            // 
            // bunifuImageButton1
            // 
            bunifuImageButton1.BackColor = Color.Transparent;
            bunifuImageButton1.Image = Properties.Resources.validar_removebg_preview;
            bunifuImageButton1.ImageActive = null;
            bunifuImageButton1.Location = new Point(129, 10);
            bunifuImageButton1.Name = "bunifuImageButton1";
            bunifuImageButton1.Size = new Size(54, 46);
            bunifuImageButton1.SizeMode = PictureBoxSizeMode.Zoom;
            bunifuImageButton1.TabIndex = 4;
            bunifuImageButton1.TabStop = false;
            bunifuImageButton1.Zoom = 10;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(bunifuImageButton1);
            panel1.Controls.Add(bunifuFlatButton1);
            panel1.Controls.Add(txxtMensaje);
            panel1.Controls.Add(lbMensaje);
            panel1.Font = new Font("Calibri", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.RightToLeft = RightToLeft.No;
            panel1.Size = new Size(318, 253);
            panel1.TabIndex = 0;
            panel1.Paint += panel1_Paint;
            // 
            // FormNotificacionConsulta
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoValidate = AutoValidate.EnablePreventFocusChange;
            BackColor = Color.White;
            ClientSize = new Size(318, 253);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FormNotificacionConsulta";
            Opacity = 0.8D;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FormNotificacionConsulta";
            TopMost = true;
            Load += FormNotificacionConsulta_Load;
            ((System.ComponentModel.ISupportInitialize)bunifuImageButton1).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
