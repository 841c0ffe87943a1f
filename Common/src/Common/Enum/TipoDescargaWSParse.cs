/*
 * Converts the download-service enum to and from the numeric codes "1" and "2", and turns a code
 * into a display label. Each direction handles unrecognized input in its own way.
 */
using System;

namespace Common.Enum {
    public class TipoDescargaWSParse {

        public static string parseEnumToStringNum(TipoDescargaWS tipoDescargaWS) {
            String parse = "";
            switch (tipoDescargaWS) {
                case TipoDescargaWS.WS_Gateway_CS:
                    parse = "1";
                    break;
                case TipoDescargaWS.WS_Privado:
                    parse = "2";
                    break;
                // Any other enum value is written as "1", which is the same code as WS_Gateway_CS.
                default:
                    parse = "1";
                    break;
            }

            return parse;
        }

        public static TipoDescargaWS parseStringToEnum(string num) {
            // Unrecognized strings, null included, fall through the switch and keep this
            // WS_Gateway_CS default.
            TipoDescargaWS tipoDescargaWS = TipoDescargaWS.WS_Gateway_CS;

            switch (num) {
                case "1":
                    tipoDescargaWS = TipoDescargaWS.WS_Gateway_CS;
                    break;
                case "2":
                    tipoDescargaWS = TipoDescargaWS.WS_Privado;
                    break;
            }

            return tipoDescargaWS;
        }

        public static string parseStringNumtoDescription(string num) {
            // Codes other than "1" and "2" produce an empty string rather than a label.
            string data = "";
            switch (num) {
                case "1":
                    data = "Gateway-WS";                   
                    break;
                case "2":
                    data = "Servidor-Privado";
                    break;
            }
            return data;
        }



    }
}
