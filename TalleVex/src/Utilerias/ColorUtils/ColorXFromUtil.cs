using System.Drawing;

namespace Common.src.Utilerias.ColorUtils
{
    /// <summary>
    /// Row colours of the listings: cancelled receipts (dark red, drawn with white text), RFCs on the
    /// SAT black list, metadata-only rows, rows new in the last query, receipts whose XML is not
    /// available, and the payment states of the payments reception screen.
    /// </summary>
    public static class ColorXFromUtil
    {
        public static readonly Color XLCOLOR_CANCELADO = Color.FromArgb(192, 0, 0);
        public static readonly Color XLCOLOR_WHITE = Color.White;
        public static readonly Color XLCOLOR_ISBLACK_LIST = Color.FromArgb(255, 199, 206);
        public static readonly Color XLCOLOR_METADATA = Color.FromArgb(221, 235, 247);
        public static readonly Color XLCOLOR_ISNEW_CONSULTA = Color.FromArgb(226, 239, 218);
        public static readonly Color XLCOLOR_XML_NO_DISPONIBLE = Color.FromArgb(255, 242, 204);
        public static readonly Color XLCOLOR_PAGOS_PAGADO = Color.FromArgb(198, 239, 206);
        public static readonly Color XLCOLOR_PAGOS_PARCIALMENTE_PAGADO = Color.FromArgb(255, 235, 156);
        public static readonly Color XLCOLOR_PAGOS_SIN_PAGOS = Color.FromArgb(255, 199, 206);
        public static readonly Color XLCOLOR_PAGOS_EXCEDENTE_PAGO = Color.FromArgb(189, 215, 238);
    }
}
