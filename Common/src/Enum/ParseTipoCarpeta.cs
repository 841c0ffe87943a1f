namespace Common.src.Enum
{
    /// <summary>
    /// Name of the application folder for each TipoCarpeta; the members are spelled as the folders.
    /// </summary>
    public class ParseTipoCarpeta
    {
        public static string parse(TipoCarpeta tipoCarpeta)
        {
            return tipoCarpeta.ToString();
        }
    }
}
