/*
 * Reports whether a string contains an email-like substring anywhere, because the pattern is
 * unanchored. A null string makes Regex.IsMatch throw.
 */
using System.Text.RegularExpressions;

namespace Common.src.Utilerias
{
    public class EmailUtil
    {
        public static bool buscarCorreoCadena(string cadena)
        {
            bool result = false;
            string pattern = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
            if (Regex.IsMatch(cadena, pattern))
            {
                result = true;
            }

            return result;
        }
    }
}
