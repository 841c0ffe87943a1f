namespace Common.src.Enum
{
    /// <summary>
    /// Name of the NLog target that receives each TipoLog (see ConfiguredNamedTargetsUtils).
    /// </summary>
    public class TipoLogParse
    {
        public static string parseTipologToString(TipoLog tipoLog)
        {
            string parse = "LOG_INFO";
            switch (tipoLog)
            {
                case TipoLog.LOG_REPORTE:
                    parse = "LOG_REPORTE";
                    break;
                case TipoLog.LOG_CONSOLE:
                    parse = "LOG_CONSOLE";
                    break;
            }
            return parse;
        }
    }
}
