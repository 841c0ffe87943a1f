/*
 * Holds currency descriptions as static strings only, each field named by its currency code. The
 * class has no instance state, keys or factory methods.
 */
namespace Common.src.Utilerias.CFDI
{
    public class MonedaUtil
    {
        public MonedaUtil() { }

        /// <summary>
        /// The key is the field name itself. Callers needing the code text must supply it
        /// themselves, since only the description is stored.
        /// </summary>
        public static string MXN = "Peso Mexicano";
        public static string USD = "Dólar Estadonidense";
        public static string EUR = "Europea";
        public static string CHF = "Franco Suizo";
        public static string GBP = "Libra Esterlina\t";
        public static string JPY = "Yen";
        public static string HKD = "Dolar De Hong Kong";
        public static string CAD = "Dolar Canadiense";
        public static string CNY = "Yuan Renminbi";
        public static string AUD = "Dólar Australiano";
        public static string BRL = "Real brasileño";
        public static string RUB = "Rublo bielorruso";
        public static string XXX = "XXX";
    }
}
