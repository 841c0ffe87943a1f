// Stand-in for the Bunifu WinForms controls (not served by any registry): each control subclasses the
// standard WinForms control and adds only the members the forms of this program set, read or handle.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bunifu.Framework.UI
{
    public class BunifuCustomLabel : Label
    {
    }

    public class BunifuImageButton : PictureBox
    {
        private Image imagen;

        public Image ImageActive { get; set; }

        /// <summary>
        /// Zoom is only stored in this stub, where the Bunifu control enlarges the image on hover
        /// with it.
        /// </summary>
        public int Zoom { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (ImageActive != null)
            {
                imagen = Image;
                Image = ImageActive;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (imagen != null)
            {
                Image = imagen;
                imagen = null;
            }
        }
    }

    /// <summary>OnChange follows the user's change only (the click that toggles the box), as the Bunifu control's
    /// does; Checked set in code raises CheckedChanged alone.</summary>
    public class BunifuCheckbox : CheckBox
    {
        public event EventHandler OnChange;

        /// <summary>
        /// Both colours are only stored; this stub draws a standard CheckBox, where the Bunifu
        /// control paints its box in them.
        /// </summary>
        public Color CheckedOnColor { get; set; } = Color.FromArgb(51, 205, 117);

        public Color ChechedOffColor { get; set; } = Color.FromArgb(132, 135, 140);

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnChange?.Invoke(this, e);
        }
    }

    public class BunifuMaterialTextbox : TextBox
    {
        public event EventHandler OnValueChanged;

        /// <summary>
        /// HintText, HintForeColor and the line colours and thickness are only stored here; this
        /// stub draws a standard TextBox, with no hint text and no underline, unlike the Bunifu
        /// textbox.
        /// </summary>
        public string HintText { get; set; }

        public Color HintForeColor { get; set; }

        public Color LineFocusedColor { get; set; }

        public Color LineIdleColor { get; set; }

        public Color LineMouseHoverColor { get; set; }

        public int LineThickness { get; set; }

        public bool isPassword
        {
            get { return UseSystemPasswordChar; }
            set { UseSystemPasswordChar = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnValueChanged?.Invoke(this, e);
        }
    }

    public class BunifuCustomDataGrid : DataGridView
    {
        public Color HeaderBgColor
        {
            get { return ColumnHeadersDefaultCellStyle.BackColor; }
            set { ColumnHeadersDefaultCellStyle.BackColor = value; }
        }

        public Color HeaderForeColor
        {
            get { return ColumnHeadersDefaultCellStyle.ForeColor; }
            set { ColumnHeadersDefaultCellStyle.ForeColor = value; }
        }

        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }
    }

    public class BunifuFlatButton : Button
    {
        private Color normalcolor;

        public string ButtonText
        {
            get { return Text; }
            set { Text = value; }
        }

        public Color Normalcolor
        {
            get { return normalcolor; }
            set { normalcolor = value; BackColor = value; }
        }

        /// <summary>
        /// Activecolor, the icon settings, BorderRadius, IsTab and selected are only stored in this
        /// stub; only Normalcolor, OnHovercolor, the text, the font and Iconimage reach the
        /// standard Button, unlike the Bunifu button, which draws its own face.
        /// </summary>
        public Color Activecolor { get; set; }

        public Color OnHovercolor { get; set; }

        public Color OnHoverTextColor { get; set; }

        public Color DisabledColor { get; set; }

        public Color Iconcolor { get; set; }

        public Color Textcolor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        public Font TextFont
        {
            get { return Font; }
            set { Font = value; }
        }

        public int BorderRadius { get; set; }

        public int IconMarginLeft { get; set; }

        public int IconMarginRight { get; set; }

        public bool IconRightVisible { get; set; }

        public double IconRightZoom { get; set; }

        public bool IconVisible { get; set; }

        public double IconZoom { get; set; }

        public Image Iconimage
        {
            get { return Image; }
            set { Image = value; }
        }

        public Image Iconimage_Selected { get; set; }

        public Image Iconimage_right { get; set; }

        public Image Iconimage_right_Selected { get; set; }

        public bool IsTab { get; set; }

        public bool selected { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            BackColor = OnHovercolor;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            BackColor = normalcolor;
        }
    }

    /// <summary>Rounds the corners of the target control.</summary>
    public class BunifuElipse : Component
    {
        private Control targetControl;

        public BunifuElipse()
        {
        }

        public BunifuElipse(IContainer container)
        {
            container?.Add(this);
        }

        public int ElipseRadius { get; set; } = 5;

        public Control TargetControl
        {
            get { return targetControl; }
            set
            {
                if (targetControl != null)
                    targetControl.SizeChanged -= Redondear;
                targetControl = value;
                if (targetControl != null)
                {
                    targetControl.SizeChanged += Redondear;
                    Redondear(targetControl, EventArgs.Empty);
                }
            }
        }

        private void Redondear(object sender, EventArgs e)
        {
            targetControl.Region = Redondeo.Region(targetControl.Width, targetControl.Height, ElipseRadius);
        }
    }

    /// <summary>Moves the form of the target control while the mouse drags the target.</summary>
    public class BunifuDragControl : Component
    {
        private Control targetControl;
        private Point inicio;
        private bool arrastrando;

        public BunifuDragControl()
        {
        }

        public BunifuDragControl(IContainer container)
        {
            container?.Add(this);
        }

        public bool Fixed { get; set; } = true;

        public bool Horizontal { get; set; } = true;

        public bool Vertical { get; set; } = true;

        public Control TargetControl
        {
            get { return targetControl; }
            set
            {
                if (targetControl != null)
                {
                    targetControl.MouseDown -= Presionar;
                    targetControl.MouseMove -= Mover;
                    targetControl.MouseUp -= Soltar;
                }
                targetControl = value;
                if (targetControl != null)
                {
                    targetControl.MouseDown += Presionar;
                    targetControl.MouseMove += Mover;
                    targetControl.MouseUp += Soltar;
                }
            }
        }

        private void Presionar(object sender, MouseEventArgs e)
        {
            arrastrando = e.Button == MouseButtons.Left;
            inicio = e.Location;
        }

        private void Mover(object sender, MouseEventArgs e)
        {
            Form form = targetControl?.FindForm();
            if (!arrastrando || form == null)
                return;
            int x = Horizontal ? form.Left + e.X - inicio.X : form.Left;
            int y = Vertical ? form.Top + e.Y - inicio.Y : form.Top;
            form.Location = new Point(x, y);
        }

        private void Soltar(object sender, MouseEventArgs e)
        {
            arrastrando = false;
        }
    }

    /// <summary>Fades a form in: raises its opacity in steps, waiting Delay milliseconds between them.</summary>
    public class BunifuFormFadeTransition : Component
    {
        public BunifuFormFadeTransition()
        {
        }

        public BunifuFormFadeTransition(IContainer container)
        {
            container?.Add(this);
        }

        public int Delay { get; set; }

        public void ShowAsyc(Form form)
        {
            for (double opacidad = 0.1; opacidad < 1; opacidad += 0.1)
            {
                form.Opacity = opacidad;
                form.Refresh();
                System.Threading.Thread.Sleep(Delay);
            }
            form.Opacity = 1;
        }
    }

    internal static class Redondeo
    {
        public static Region Region(int ancho, int alto, int radio)
        {
            if (ancho <= 0 || alto <= 0 || radio <= 0)
                return null;
            int d = Math.Min(radio * 2, Math.Min(ancho, alto));
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(0, 0, d, d, 180, 90);
                path.AddArc(ancho - d, 0, d, d, 270, 90);
                path.AddArc(ancho - d, alto - d, d, d, 0, 90);
                path.AddArc(0, alto - d, d, d, 90, 90);
                path.CloseFigure();
                return new Region(path);
            }
        }
    }
}
