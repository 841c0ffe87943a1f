namespace Common.src.Enum
{
    /// <summary>
    /// Converts the log level of the settings between the enum and its name.
    /// </summary>
    public class TipoLogginParse
    {
        public static string TipoLogginParseToString(TipoLoggin tipoLoggin)
        {
            string parse = "INFO";
            switch (tipoLoggin)
            {
                case TipoLoggin.DEBUG:
                    parse = "DEBUG";
                    break;
                case TipoLoggin.ERROR:
                    parse = "ERROR";
                    break;
            }
            return parse;
        }
    }
}
