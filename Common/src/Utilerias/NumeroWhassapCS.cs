/*
 * Exposes one public static, settable phone-number string with a default value.
 */
namespace Common.src.Utilerias
{
    public class NumeroWhassapCS
    {
        public NumeroWhassapCS() { }

        public static string NumeroWhasapCS { set; get; } = "55 0123 4567";
    }
}
