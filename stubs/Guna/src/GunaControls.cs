// Stand-in for the Guna WinForms controls (not served by any registry): each control subclasses the
// standard WinForms control and adds only the members the forms of this program set, read or handle.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    public class GunaButton : Button
    {
        private Color baseColor;
        private Color foreColorNormal;
        private Image imagenNormal;

        /// <summary>
        /// The animation speeds are only stored. The Guna button uses them to fade between colours,
        /// while this stub switches the hover and pressed colours at once.
        /// </summary>
        public float AnimationHoverSpeed { get; set; }

        public float AnimationSpeed { get; set; }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; BackColor = value; }
        }

        public Color BorderColor
        {
            get { return FlatAppearance.BorderColor; }
            set { FlatStyle = FlatStyle.Flat; FlatAppearance.BorderColor = value; }
        }

        public int BorderSize
        {
            get { return FlatAppearance.BorderSize; }
            set { FlatStyle = FlatStyle.Flat; FlatAppearance.BorderSize = value; }
        }

        public Color FocusedColor { get; set; }

        public Size ImageSize { get; set; }

        public new HorizontalAlignment ImageAlign { get; set; }

        public new HorizontalAlignment TextAlign
        {
            get { return Alineacion.Horizontal(base.TextAlign); }
            set { base.TextAlign = Alineacion.Contenido(value); }
        }

        public Color OnHoverBaseColor { get; set; }

        public Color OnHoverBorderColor { get; set; }

        public Color OnHoverForeColor { get; set; }

        public Image OnHoverImage { get; set; }

        public Color OnPressedColor { get; set; }

        /// <summary>
        /// Only stored here, so the button is drawn with square corners. The Guna button rounds its
        /// corners with this radius.
        /// </summary>
        public int Radius { get; set; }

        /// <summary>
        /// Kept, but a click does not close the form with it as a standard button's does: the
        /// dialogs' own handlers close them (set their DialogResult), and their other buttons
        /// (move columns, save a preset, …) carry OK too and act inside the open dialog.
        /// </summary>
        public new DialogResult DialogResult { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            foreColorNormal = ForeColor;
            imagenNormal = Image;
            if (OnHoverBaseColor != Color.Empty) BackColor = OnHoverBaseColor;
            if (OnHoverForeColor != Color.Empty) ForeColor = OnHoverForeColor;
            if (OnHoverImage != null) Image = OnHoverImage;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            BackColor = baseColor;
            if (foreColorNormal != Color.Empty) ForeColor = foreColorNormal;
            if (OnHoverImage != null) Image = imagenNormal;
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (OnPressedColor != Color.Empty) BackColor = OnPressedColor;
        }
    }

    public class GunaAdvenceButton : GunaButton
    {
        public Color CheckedBaseColor { get; set; }

        public Color CheckedBorderColor { get; set; }

        public Color CheckedForeColor { get; set; }

        public Image CheckedImage { get; set; }

        public Color CheckedLineColor { get; set; }

        public Color LineColor { get; set; }

        public Color OnHoverLineColor { get; set; }
    }

    public class GunaComboBox : ComboBox
    {
        /// <summary>
        /// The forms give it a transparent background; the standard combo box can't hold one, so
        /// it takes its parent's colour instead.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value.A < 255 ? Color.Empty : value; }
        }

        public Color BaseColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>
        /// Border colour, size and radius are only stored. The Guna combo box draws its rounded
        /// border with them, while this stub keeps the standard frame.
        /// </summary>
        public Color BorderColor { get; set; }

        public int BorderSize { get; set; }

        public Color FocusedColor { get; set; }

        public Color OnHoverItemBaseColor { get; set; }

        public Color OnHoverItemForeColor { get; set; }

        public int Radius { get; set; }

        /// <summary>
        /// The forms set DrawMode to OwnerDrawFixed and draw nothing themselves: as the Guna combo box,
        /// it draws each item's text (the standard one leaves owner-drawn items blank).
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }

    public class GunaTextBox : TextBox
    {
        private Color baseColor;
        private Color foreColorNormal;

        /// <summary>
        /// The forms give it a transparent background; the standard text box can't hold one, so
        /// it takes its parent's colour instead.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value.A < 255 ? Color.Empty : value; }
        }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; BackColor = value; }
        }

        /// <summary>
        /// As on the combo box, these border values and the radius are only stored, and the
        /// standard text box frame is drawn.
        /// </summary>
        public Color BorderColor { get; set; }

        public int BorderSize { get; set; }

        public Color FocusedBaseColor { get; set; }

        public Color FocusedBorderColor { get; set; }

        public Color FocusedForeColor { get; set; }

        public int Radius { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            foreColorNormal = ForeColor;
            if (FocusedBaseColor != Color.Empty) BackColor = FocusedBaseColor;
            if (FocusedForeColor != Color.Empty) ForeColor = FocusedForeColor;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            BackColor = baseColor;
            if (foreColorNormal != Color.Empty) ForeColor = foreColorNormal;
        }
    }

    /// <summary>Rounds the corners of the target control.</summary>
    public class GunaElipse : Component
    {
        private Control targetControl;

        public GunaElipse()
        {
        }

        public GunaElipse(IContainer container)
        {
            container?.Add(this);
        }

        public int Radius { get; set; } = 5;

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
            int ancho = targetControl.Width, alto = targetControl.Height;
            int d = Math.Min(Radius * 2, Math.Min(ancho, alto));
            if (d <= 0)
                return;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(0, 0, d, d, 180, 90);
                path.AddArc(ancho - d, 0, d, d, 270, 90);
                path.AddArc(ancho - d, alto - d, d, d, 0, 90);
                path.AddArc(0, alto - d, d, d, 90, 90);
                path.CloseFigure();
                targetControl.Region = new Region(path);
            }
        }
    }

    internal static class Alineacion
    {
        public static HorizontalAlignment Horizontal(ContentAlignment alineacion)
        {
            switch (alineacion)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    return HorizontalAlignment.Left;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return HorizontalAlignment.Right;
                default:
                    return HorizontalAlignment.Center;
            }
        }

        public static ContentAlignment Contenido(HorizontalAlignment alineacion)
        {
            switch (alineacion)
            {
                case HorizontalAlignment.Left:
                    return ContentAlignment.MiddleLeft;
                case HorizontalAlignment.Right:
                    return ContentAlignment.MiddleRight;
                default:
                    return ContentAlignment.MiddleCenter;
            }
        }
    }
}
