/*
 * Supplies Mexican Spanish number formatting; passing false ignores any user overrides of the
 * machine's culture settings.
 */
using System.Globalization;

namespace Common.src.Utilerias
{
    public class NumerFormatCulture
    {
        public static NumberFormatInfo numerFormatMX()
        {

            NumberFormatInfo numberFormat = new CultureInfo("es-MX", false).NumberFormat; // => Formato de números en es-MX
            return numberFormat;
        }
    }

}
