/*
 * Unanchored RFC pattern: 3–4 letters, six date digits, then three more characters.
 */
namespace BlackList.Impl.Utils
{
    public class ExpresionRegular
    {
        public static string EXPRESION_RFC = "[A-Z&Ñ]{3,4}[0-9]{2}(0[1-9]|1[012])(0[1-9]|[12][0-9]|3[01])[A-Z0-9]{2}[0-9A]";

        public ExpresionRegular() { }
    }
}
