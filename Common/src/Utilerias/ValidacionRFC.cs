/*
 * Checks an RFC's length of 12 or 13 characters and its letter, date and final-character pattern;
 * a null RFC throws.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Common.src.Utilerias
{
    public class ValidacionRFC
    {
        public static bool validar(string rfc)
        {
            bool validarRFC = false;
            if (rfc.Count() >= 12 && rfc.Count() <= 13)
            {
                // The pattern is not anchored, so it may match anywhere in the string; lower-case
                // letters never match.
                Regex r = new Regex(@"[A-Z&Ñ]{3,4}[0-9]{2}(0[1-9]|1[012])(0[1-9]|[12][0-9]|3[01])[A-Z0-9]{2}[0-9A]");
                if (r.IsMatch(rfc))
                {
                    validarRFC = true;
                }
            }
            return validarRFC;
        }
    }
}
