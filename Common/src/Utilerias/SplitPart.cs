/*
 * Splits delimited strings and removes an item from a delimited list.
 */
using Common.Loggin;
using Common.src.Enum;
using System;

namespace Common.src.Utilerias {
    public class SplitPart {
        /**
         * Divide una cadena separada por un determinado delimitador como ',' ó ';', etc.
         * @param cadenal cadena a dividir
         * @param serator delimitador que separa la cadena
         * @return arreglo con los valores de la cadena
         */
        public static string[] separatedLineasToString(string cadena, string serator) {
           string[] lineasDescarga = null;
           // StringSplitOptions.None keeps empty entries: "a,,b" split on "," gives three items,
           // the middle one empty.
           lineasDescarga = cadena.Split(new string[] {serator}, StringSplitOptions.None);
           return lineasDescarga;
        }

        public static string remove(string cadena, string value, string serator = ",") {
            string cadenaRemovida = "";
            int contador = 1;
            try {
                if (cadena != null && value != null) {
                    // Contains is a substring test. When value does not occur at all, the result
                    // is an empty string rather than the original list.
                    if (cadena.Contains(value)) {
                        string[] split = cadena.Split(new string[] { serator }, StringSplitOptions.None);
                        if (split.Length >= 1) {
                            foreach (var item in split) {
                                // Empty items are dropped, and every item equal to value is
                                // removed, not just the first one.
                                if (item != "") {
                                    if (value != item) {
                                        if (contador == 1) {
                                            cadenaRemovida += item;
                                        } else {
                                            // The output is always joined with a comma whatever
                                            // serator is: removing "b" from "a;b;c" with ";" gives
                                            // "a,c".
                                            cadenaRemovida += "," + item;
                                        }
                                        contador++;
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception err) {
                // A failure is logged and whatever has been built so far is returned.
                LoggerService.LogError("Error en remover en el split " + err.Message, TipoLog.LOG_INFO);
            }
            return cadenaRemovida;
        }
    }
}
