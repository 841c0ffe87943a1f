using System;
using System.Drawing;

namespace Common.src.Enum
{
    /// <summary>
    /// Payment state of a payment receipt as stored in ComprobantesPagos.TipoComprobantePago
    /// ("1" to "4", see ComprobantesPagosHelper.calcularTipoComprobantePago and TipoComprobantePago),
    /// its label, and the colours of the payment-receipts report legend.
    /// </summary>
    public static class TipoComprobantePagoParse
    {
        /// <summary>
        /// Label of a stored code; an unknown or empty code gives an empty string.
        /// </summary>
        public static String ParseTipoComprobanteNumeroToString(String numero)
        {
            String result = "";
            switch (numero)
            {
                case "1":
                    result = "SIN PAGOS";
                    break;
                case "2":
                    result = "PARCIALMENTE PAGADO";
                    break;
                case "3":
                    result = "PAGADO";
                    break;
                case "4":
                    result = "PAGO EN EXCEDENTE";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Code of a label of the payments screen's state list (upper case); any other text, as
        /// "TODOS", gives an empty string, which filters nothing.
        /// </summary>
        public static String ParseTipoComprobanteStringToNumero(String estado)
        {
            String result = "";
            switch (estado)
            {
                case "SIN PAGOS":
                    result = "1";
                    break;
                case "PARCIALMENTE PAGADO":
                    result = "2";
                    break;
                case "PAGADO":
                    result = "3";
                    break;
                case "PAGO EN EXCEDENTE":
                    result = "4";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Colour of a state, the same as the report's legend swatch; an unknown code is white.
        /// </summary>
        public static Color selectTipoComprobantePagoNumerColor(String numero)
        {
            Color result = Color.White;
            switch (numero)
            {
                case "1":
                    result = Color.Red;
                    break;
                case "2":
                    result = Color.FromArgb(217, 141, 0);
                    break;
                case "3":
                    result = Color.Lime;
                    break;
                case "4":
                    result = Color.Blue;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Text colour to write over selectTipoComprobantePagoNumerColor: black on lime and on
        /// white, white on the darker colours.
        /// </summary>
        public static Color selectFontColor(String numero)
        {
            Color result = Color.Black;
            switch (numero)
            {
                case "1":
                case "2":
                case "4":
                    result = Color.White;
                    break;
            }
            return result;
        }
    }
}
