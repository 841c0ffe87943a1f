/*
 * Shows a borderless, rounded, centered modal reminder about paying a plan, with contact details
 * and a link that opens WhatsApp through ProcessLinkRedesSociales. The static helper builds the
 * form with a day count, date, plan and status, then blocks in ShowDialog until the button closes
 * it. The constructor only stores the values. The Load handler fills the three message labels only
 * when the status equals "no_pagada"; otherwise they keep the blank text left by
 * InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bunifu.Framework.UI;
using Guna.UI.WinForms;
using TalleVex.src.Utilerias;

namespace TalleVex.src.Formularios.Notificacion
{
    public class FormNotificacionVencimientoNoPagado : Form
    {
        /// <summary>
        /// The Load handler reads _dias, _fecha, _plan and _estatus. With the parameterless
        /// constructor _estatus stays null, so Load leaves the message labels blank.
        /// </summary>
        private int _dias = 0;
        private readonly string _fecha;
        private readonly string _plan = "CORPORTATIVO";
        private readonly bool _isDEmo = false;
        private string _estatus;

        private IContainer components = null;
        private Panel panel1;
        private BunifuFlatButton bunifuFlatButton1;
        private Label lbVencimiento3;
        private Label lbVencimiento2;
        private Label label3;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private Label lbVencimiento1;
        private BunifuImageButton bunifuImageButton1;
        private Label label2;
        private PictureBox pictureBox3;
        private LinkLabel linkLabel1;
        private GunaElipse gunaElipse1;

        public FormNotificacionVencimientoNoPagado(int dias, string fecha, string plan, bool isDEmo, string estatus = null)
        {
            InitializeComponent();
            _dias = dias;
            _fecha = fecha;
            _plan = plan;
            _isDEmo = isDEmo;
            _estatus = estatus;
        }
        public FormNotificacionVencimientoNoPagado()
        {
            InitializeComponent();
        }

        public static void formNotificacionVencimientoNopagado(int dias, string fecha, string plan, string estatus)
        {
            var formNotificacionVencimientoLocal = new FormNotificacionVencimientoNoPagado(dias, fecha, plan, false, estatus);
            formNotificacionVencimientoLocal.ShowDialog();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Environment.NewLine splits the proof-of-payment request and the disregard note onto
        /// separate lines inside lbVencimiento3, whose MiddleCenter alignment centres both lines.
        /// </summary>
        private void FormNotificacionVencimientoNoPagado_Load(object sender, EventArgs e)
        {

            if (_estatus == "no_pagada")
            {
                lbVencimiento1.Text = $"Estimado cliente, te recordamos realizar el pago de tu plan contratado {_plan}. En caso de no recibirlo, el servicio se suspenderá temporalmente en {_dias} días.";
                lbVencimiento2.Text = $"Fecha de suspensión temporal: {_fecha}";
                lbVencimiento3.Text = $"Después de realizar el pago, por favor envía tu comprobante a pagos@empresa.example {Environment.NewLine}Si ya enviaste el pago correspondiente, por favor haz caso omiso a este mensaje.";

            }

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessLinkRedesSociales.proccessStartWhatsappCS();
        }

        /// <summary>
        /// Closing returns control to the static helper waiting in ShowDialog.
        /// </summary>
        private void bunifuFlatButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormNotificacionVencimientoNoPagado));
            this.panel1 = new Panel();
            this.linkLabel1 = new LinkLabel();
            this.pictureBox3 = new PictureBox();
            this.bunifuFlatButton1 = new BunifuFlatButton();
            this.lbVencimiento3 = new Label();
            this.lbVencimiento2 = new Label();
            this.label3 = new Label();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.lbVencimiento1 = new Label();
            this.bunifuImageButton1 = new BunifuImageButton();
            this.label2 = new Label();
            this.gunaElipse1 = new GunaElipse(this.components);
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.bunifuImageButton1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Controls.Add(this.bunifuFlatButton1);
            this.panel1.Controls.Add(this.lbVencimiento2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lbVencimiento1);
            this.panel1.Controls.Add(this.bunifuImageButton1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lbVencimiento3);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Font = new Font("Calibri", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(426, 484);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new Font("Calibri", 12F, FontStyle.Bold);
            this.linkLabel1.LinkColor = Color.Black;
            this.linkLabel1.Location = new Point(118, 317);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(79, 19);
            this.linkLabel1.TabIndex = 83;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Whatsapp";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = Color.White;
            this.pictureBox3.Image = TalleVex.Properties.Resources.whatsapp_icon_3953;
            this.pictureBox3.Location = new Point(86, 311);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(26, 28);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 82;
            this.pictureBox3.TabStop = false;
            // 
            // bunifuFlatButton1
            // 
            this.bunifuFlatButton1.Activecolor = Color.FromArgb(44, 204, 108);
            this.bunifuFlatButton1.BackColor = Color.FromArgb(44, 204, 108);
            this.bunifuFlatButton1.BackgroundImageLayout = ImageLayout.Stretch;
            this.bunifuFlatButton1.BorderRadius = 0;
            this.bunifuFlatButton1.ButtonText = "Enterado";
            this.bunifuFlatButton1.Cursor = Cursors.Hand;
            this.bunifuFlatButton1.DisabledColor = Color.Gray;
            this.bunifuFlatButton1.Font = new Font("Calibri", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bunifuFlatButton1.Iconcolor = Color.Transparent;
            this.bunifuFlatButton1.Iconimage = null;
            this.bunifuFlatButton1.Iconimage_right = null;
            this.bunifuFlatButton1.Iconimage_right_Selected = null;
            this.bunifuFlatButton1.Iconimage_Selected = null;
            this.bunifuFlatButton1.IconMarginLeft = 0;
            this.bunifuFlatButton1.IconMarginRight = 0;
            this.bunifuFlatButton1.IconRightVisible = true;
            this.bunifuFlatButton1.IconRightZoom = 0D;
            this.bunifuFlatButton1.IconVisible = true;
            this.bunifuFlatButton1.IconZoom = 90D;
            this.bunifuFlatButton1.IsTab = false;
            this.bunifuFlatButton1.Location = new Point(-13, 413);
            this.bunifuFlatButton1.Name = "bunifuFlatButton1";
            this.bunifuFlatButton1.Normalcolor = Color.FromArgb(44, 204, 108);
            this.bunifuFlatButton1.OnHovercolor = Color.FromArgb(44, 204, 108);
            this.bunifuFlatButton1.OnHoverTextColor = Color.White;
            this.bunifuFlatButton1.selected = false;
            this.bunifuFlatButton1.Size = new Size(457, 72);
            this.bunifuFlatButton1.TabIndex = 81;
            this.bunifuFlatButton1.Text = "Enterado";
            this.bunifuFlatButton1.TextAlign = ContentAlignment.MiddleCenter;
            this.bunifuFlatButton1.Textcolor = Color.White;
            this.bunifuFlatButton1.TextFont = new Font("Calibri", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.bunifuFlatButton1.Click += new EventHandler(this.bunifuFlatButton1_Click);
            // 
            // lbVencimiento3
            // 
            this.lbVencimiento3.Font = new Font("Calibri", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbVencimiento3.Location = new Point(9, 220);
            this.lbVencimiento3.Name = "lbVencimiento3";
            this.lbVencimiento3.Size = new Size(409, 88);
            this.lbVencimiento3.TabIndex = 80;
            this.lbVencimiento3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbVencimiento2
            // 
            this.lbVencimiento2.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbVencimiento2.Location = new Point(5, 204);
            this.lbVencimiento2.Name = "lbVencimiento2";
            this.lbVencimiento2.Size = new Size(417, 27);
            this.lbVencimiento2.TabIndex = 79;
            this.lbVencimiento2.TextAlign = ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Font = new Font("Calibri", 12F, FontStyle.Bold);
            this.label3.Location = new Point(118, 376);
            this.label3.Name = "label3";
            this.label3.Size = new Size(214, 27);
            this.label3.TabIndex = 77;
            this.label3.Text = "Teléfono: 555 0100 000";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.White;
            this.pictureBox2.Image = TalleVex.Properties.Resources.iconfinder_phone_1608790;
            this.pictureBox2.Location = new Point(86, 375);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(26, 28);
            this.pictureBox2.TabIndex = 75;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Image = TalleVex.Properties.Resources.iconfinder_icon_email_211660;
            this.pictureBox1.Location = new Point(86, 343);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(26, 30);
            this.pictureBox1.TabIndex = 74;
            this.pictureBox1.TabStop = false;
            // 
            // lbVencimiento1
            // 
            this.lbVencimiento1.Font = new Font("Calibri", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbVencimiento1.Location = new Point(7, 125);
            this.lbVencimiento1.Name = "lbVencimiento1";
            this.lbVencimiento1.Size = new Size(411, 84);
            this.lbVencimiento1.TabIndex = 73;
            this.lbVencimiento1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // bunifuImageButton1
            // 
            this.bunifuImageButton1.BackColor = Color.White;
            this.bunifuImageButton1.Image = TalleVex.Properties.Resources._1637651;
            this.bunifuImageButton1.ImageActive = null;
            this.bunifuImageButton1.Location = new Point(98, 12);
            this.bunifuImageButton1.Name = "bunifuImageButton1";
            this.bunifuImageButton1.Size = new Size(217, 110);
            this.bunifuImageButton1.SizeMode = PictureBoxSizeMode.Zoom;
            this.bunifuImageButton1.TabIndex = 2;
            this.bunifuImageButton1.TabStop = false;
            this.bunifuImageButton1.Zoom = 10;
            // 
            // label2
            // 
            this.label2.Font = new Font("Calibri", 12F, FontStyle.Bold);
            this.label2.Location = new Point(118, 328);
            this.label2.Name = "label2";
            this.label2.Size = new Size(247, 40);
            this.label2.TabIndex = 76;
            this.label2.Text = "\r\nCorreo: pagos@empresa.example";
            // 
            // gunaElipse1
            // 
            this.gunaElipse1.Radius = 7;
            this.gunaElipse1.TargetControl = this;
            // 
            // FormNotificacionVencimientoNoPagado
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(426, 484);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormNotificacionVencimientoNoPagado";
            this.Opacity = 0.95D;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormNotificacionVencimientoNoPagado";
            this.Load += new EventHandler(this.FormNotificacionVencimientoNoPagado_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.bunifuImageButton1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
