/*
 * Maps tax codes written in three fixed widths (one, two or three digits) to the same three short
 * tax names. Each method recognises only its own width and returns any other input unchanged.
 */
namespace Common.src.Utilerias.CFDI
{
    public class TipoImpuestoUtil
    {
        /// <summary>
        /// Matching is exact, so "01" passed here falls to default and comes back as "01". Null
        /// also reaches default and is returned as null.
        /// </summary>
        public static string parseImpuestoToDescription(string impuesto)
        {
            string i = "";
            switch (impuesto)
            {
                case "1":
                    i = "ISR";
                    break;

                case "2":
                    i = "IVA";
                    break;

                case "3":
                    i = "IEPS";
                    break;

                default:
                    i = impuesto;
                    break;
            }
            return i;
        }

        /// <summary>
        /// Same mapping as the one-digit method, for two-digit codes; for example, "03" gives
        /// "IEPS".
        /// </summary>
        public static string parseImpuestoDobleDigitosToDescription(string impuesto)
        {
            string i = "";
            switch (impuesto)
            {
                case "01":
                    i = "ISR";
                    break;

                case "02":
                    i = "IVA";
                    break;

                case "03":
                    i = "IEPS";
                    break;

                default:
                    i = impuesto;
                    break;
            }
            return i;
        }

        /// <summary>
        /// Example: "002" yields "IVA", while "2" is not matched here and returns "2".
        /// </summary>
        public static string parseValueImpuestoToDescription(string impuesto)
        {
            string i = "";
            switch (impuesto)
            {
                case "001":
                    i = "ISR";
                    break;

                case "002":
                    i = "IVA";
                    break;

                case "003":
                    i = "IEPS";
                    break;

                default:
                    i = impuesto;
                    break;
            }
            return i;
        }
    }
}
