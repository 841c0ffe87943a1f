/*
 * Escapes each double quote with a backslash and returns null, empty or whitespace-only input
 * unchanged.
 */
namespace Common.src.Utilerias
{
    public class ReplaceUtil
    {
        public static string replaceAgenteCSReporter(string cadena)
        {
            if (!string.IsNullOrWhiteSpace(cadena))
            {
                cadena = cadena.Replace("\"", "\\\"");
            }
            return cadena;
        }
    }
}
