/*
 * UUID returns the string trimmed and converted to upper case, or an empty string when given null.
 */
using System;

namespace Common.src.Utilerias
{
    public class ConvertToLower
    {
        public static String UUID(String cadena)
        {
            String cadenauuid = "";
            if (cadena != null)
            {
                cadenauuid = cadena.ToUpper().Trim();
            }
            return cadenauuid;
        }
    }
}
