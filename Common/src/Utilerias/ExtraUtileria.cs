/*
 * Holds one public static string field that any code can reassign.
 */
namespace Common.src.Utilerias
{
    public class ExtraUtileria
    {
        public ExtraUtileria()
        {
        }

        public static string IS_CLAVE = "REPLACE_WITH_KEY";
    }
}
