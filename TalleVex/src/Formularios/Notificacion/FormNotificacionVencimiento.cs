/*
 * Shows a borderless, rounded, centered modal notice with the plan name, a day count and a date
 * string. Callers use one of three static helpers, which build the form with these values plus a
 * demo flag or a status, then block in ShowDialog until it closes. The constructor only stores the
 * values, and the Load handler later turns them into label text, so the fields must be set before
 * the form is shown. The single button closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bunifu.Framework.UI;


namespace TalleVex.src.Formularios.Notificacion
{
    public class FormNotificacionVencimiento : Form
    {

        /// <summary>
        /// The Load handler reads these fields once. Their initializers matter only with the
        /// parameterless constructor, since the other constructor overwrites each one.
        /// </summary>
        private int _dias = 0;
        private readonly string _fecha;
        private readonly string _plan = "CORPORTATIVO";
        private readonly bool _isDEmo = false;
        private string _estatus;

        private IContainer components = null;
        private Panel panel1;
        private BunifuImageButton bunifuImageButton1;
        private Label label3;
        private Label label2;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private Label lbVencimiento1;
        private BunifuElipse bunifuElipse1;
        private Label lbVencimiento3;
        private Label lbVencimiento2;
        private BunifuFlatButton bunifuFlatButton1;

        /// <summary>
        /// InitializeComponent must run first so the labels exist. estatus defaults to null, which
        /// Load treats like any status other than "no_pagada".
        /// </summary>
        public FormNotificacionVencimiento(int dias, string fecha, string plan, bool isDEmo, string estatus = null)
        {
            InitializeComponent();
            _dias = dias;
            _fecha = fecha;
            _plan = plan;
            _isDEmo = isDEmo;
            _estatus = estatus;
        }

        /// <summary>
        /// Keeps the field defaults, so Load shows the default plan text, zero days and an empty
        /// date, because concatenating a null string adds nothing.
        /// </summary>
        public FormNotificacionVencimiento()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the demo helper passes true for isDEmo, and only the unpaid helper passes a status.
        /// Each helper blocks its caller until the dialog closes.
        /// </summary>
        public static void formNotificacionVencimiento(int dias, string fecha , string plan)
        {
            var formNotificacionVencimientoLocal = new FormNotificacionVencimiento(dias, fecha, plan, false);
            formNotificacionVencimientoLocal.ShowDialog();
        }
        public static void formNotificacionVencimientoNopagado(int dias, string fecha, string plan, string estatus)
        {
            var formNotificacionVencimientoLocal = new FormNotificacionVencimiento(dias, fecha, plan, false , estatus);
            formNotificacionVencimientoLocal.ShowDialog();
        }
        public static void formNotificacionVencimientoDemo(int dias, string fecha, string plan)
        {
            var formNotificacionVencimientoLocal = new FormNotificacionVencimiento(dias, fecha, plan, true);
            formNotificacionVencimientoLocal.ShowDialog();
        }

       

        /// <summary>
        /// Fills the labels in two independent passes. The first picks the main sentence by an
        /// exact, case-sensitive match of the status against "no_pagada". The second picks the
        /// contact line from the demo flag. For example, status "no_pagada", 5 days and demo false
        /// give the payment reminder with 5 days and the renewal contact line.
        /// </summary>
        private void FormNotificacionVencimiento_Load(object sender, EventArgs e)
        {
            
            if(_estatus == "no_pagada")
            {
                lbVencimiento1.Text = $"Estimado cliente, te recordamos realizar tu pago del plan contratado {_plan}  el cual si no se tiene respuesta queda suspendido temporalmente en {_dias} dias.";
                lbVencimiento2.Text = "Fecha de suspensión: " + _fecha + ".";
            }
            else
            {
                lbVencimiento1.Text = $"Estimado usuario, te recordamos que tu plan {_plan} vence en {_dias} días.";
                lbVencimiento2.Text = "Fecha de vencimiento: " + _fecha + ".";
            }
            

            if (_isDEmo)
            {
                lbVencimiento3.Text = "Por favor contacta a nuestro equipo de ventas para realizar una contratación.";
                lbVencimiento2.Text = "Fecha de vencimiento: " + _fecha + ".";
            }
            else
            {
                lbVencimiento3.Text = "Por favor contacta a nuestro equipo de ventas para coordinar tu renovación.";
                lbVencimiento2.Text = "Fecha de vencimiento: " + _fecha + ".";

            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Closing ends ShowDialog in whichever static helper opened the form.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormNotificacionVencimiento));
            this.panel1 = new Panel();
            this.bunifuFlatButton1 = new BunifuFlatButton();
            this.lbVencimiento3 = new Label();
            this.lbVencimiento2 = new Label();
            this.label3 = new Label();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.lbVencimiento1 = new Label();
            this.bunifuImageButton1 = new BunifuImageButton();
            this.label2 = new Label();
            this.bunifuElipse1 = new BunifuElipse(this.components);
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.bunifuImageButton1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.bunifuFlatButton1);
            this.panel1.Controls.Add(this.lbVencimiento3);
            this.panel1.Controls.Add(this.lbVencimiento2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lbVencimiento1);
            this.panel1.Controls.Add(this.bunifuImageButton1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Font = new Font("Calibri", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(301, 403);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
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
            this.bunifuFlatButton1.Location = new Point(-11, 351);
            this.bunifuFlatButton1.Name = "bunifuFlatButton1";
            this.bunifuFlatButton1.Normalcolor = Color.FromArgb(44, 204, 108);
            this.bunifuFlatButton1.OnHovercolor = Color.FromArgb(44, 204, 108);
            this.bunifuFlatButton1.OnHoverTextColor = Color.White;
            this.bunifuFlatButton1.selected = false;
            this.bunifuFlatButton1.Size = new Size(316, 50);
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
            this.lbVencimiento3.Location = new Point(6, 220);
            this.lbVencimiento3.Name = "lbVencimiento3";
            this.lbVencimiento3.Size = new Size(291, 37);
            this.lbVencimiento3.TabIndex = 80;
            this.lbVencimiento3.TextAlign = ContentAlignment.TopCenter;
            // 
            // lbVencimiento2
            // 
            this.lbVencimiento2.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbVencimiento2.Location = new Point(6, 191);
            this.lbVencimiento2.Name = "lbVencimiento2";
            this.lbVencimiento2.Size = new Size(294, 27);
            this.lbVencimiento2.TabIndex = 79;
            this.lbVencimiento2.TextAlign = ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(68, 312);
            this.label3.Name = "label3";
            this.label3.Size = new Size(214, 27);
            this.label3.TabIndex = 77;
            this.label3.Text = "Teléfono: 555 0100 000";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.White;
            this.pictureBox2.Image = TalleVex.Properties.Resources.iconfinder_phone_1608790;
            this.pictureBox2.Location = new Point(36, 308);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(26, 28);
            this.pictureBox2.TabIndex = 75;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Image = TalleVex.Properties.Resources.iconfinder_icon_email_211660;
            this.pictureBox1.Location = new Point(36, 276);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(26, 30);
            this.pictureBox1.TabIndex = 74;
            this.pictureBox1.TabStop = false;
            // 
            // lbVencimiento1
            // 
            this.lbVencimiento1.Font = new Font("Calibri", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbVencimiento1.Location = new Point(3, 125);
            this.lbVencimiento1.Name = "lbVencimiento1";
            this.lbVencimiento1.Size = new Size(297, 71);
            this.lbVencimiento1.TabIndex = 73;
            this.lbVencimiento1.TextAlign = ContentAlignment.TopCenter;
            // 
            // bunifuImageButton1
            // 
            this.bunifuImageButton1.BackColor = Color.White;
            this.bunifuImageButton1.Image = TalleVex.Properties.Resources._1637651;
            this.bunifuImageButton1.ImageActive = null;
            this.bunifuImageButton1.Location = new Point(78, 6);
            this.bunifuImageButton1.Name = "bunifuImageButton1";
            this.bunifuImageButton1.Size = new Size(142, 103);
            this.bunifuImageButton1.SizeMode = PictureBoxSizeMode.Zoom;
            this.bunifuImageButton1.TabIndex = 2;
            this.bunifuImageButton1.TabStop = false;
            this.bunifuImageButton1.Zoom = 10;
            // 
            // label2
            // 
            this.label2.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(68, 267);
            this.label2.Name = "label2";
            this.label2.Size = new Size(214, 34);
            this.label2.TabIndex = 76;
            this.label2.Text = "\r\nCorreo: ventas@empresa.example";
            // 
            // bunifuElipse1
            // 
            this.bunifuElipse1.ElipseRadius = 25;
            this.bunifuElipse1.TargetControl = this;
            // 
            // FormNotificacionVencimiento
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(301, 403);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormNotificacionVencimiento";
            this.Opacity = 0.96D;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormNotificacionVencimiento";
            this.Load += new EventHandler(this.FormNotificacionVencimiento_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.bunifuImageButton1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
