/*
 * Translates version labels between text and the TipoVersion enum. parseDescripcionToTipoVersion
 * and parseSatTipoVersionToDescripcion are inverses of each other for 4.0, 3.3 and 3.2.
 * parseSatTipoVersionToSql reduces text to one of those known versions or to an empty string. All
 * three methods are static and share no state.
 */
using System;

namespace Common.src.Enum
{
    public class ParseTipoVersion
    {
        public static string parseSatTipoVersionToSql(string version)
        {
            string response = "";
            switch (version)
            {
                case "4.0":
                    response = "4.0";
                    break;
                case "3.3":
                    response = "3.3";
                    break;
                case "3.2":
                    response = "3.2";
                    break;
                case "TODOS":
                    response = "";
                    break;
            }
            return response;
        }

        public static TipoVersion parseDescripcionToTipoVersion(string version)
        {
            TipoVersion response = TipoVersion.TRES_TRES;
            switch (version)
            {
                case "4.0":
                    response = TipoVersion.CUATRO_CERO;
                    break;
                case "3.3":
                    response = TipoVersion.TRES_TRES;
                    break;
                case "3.2":
                    response = TipoVersion.TRES_DOS;
                    break;
            }
            return response;
        }

        public static string parseSatTipoVersionToDescripcion(Enum.TipoVersion TipoVersion)
        {
            string response = "";
            switch(TipoVersion)
            {
                case Enum.TipoVersion.TRES_TRES:
                    response = "3.3";
                    break;

                case Enum.TipoVersion.TRES_DOS:
                    response = "3.2";
                    break;

                // AMBOS yields "", and parseDescripcionToTipoVersion turns "" into TRES_TRES
                // rather than back into AMBOS.
                case Enum.TipoVersion.AMBOS:
                    response = "";
                    break;
                case TipoVersion.CUATRO_CERO:
                    response = "4.0";
                    break;
                default:
                    response = "";
                    break;
            }

            return response;
        }

    }
}
