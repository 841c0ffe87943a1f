/*
 * Translates the direction of a movement into the singular strings EMITIDA or RECIBIDA. The input
 * can be a plural word, a numeric code or the Movimiento enum. An empty string means no filter.
 */
using System;

namespace Common.Enum
{
    public class ParseMovimiento
    {

        public static string parseSATMovimientoStringToSql(string movimiento)
        {
            string retorno = "";
            switch (movimiento)
            {
                case "EMITIDAS":
                    retorno = "EMITIDA";
                    break;
                case "RECIBIDAS":
                    retorno = "RECIBIDA";
                    break;
                case "TODOS":
                    retorno = "";
                    break;
            }
            return retorno;
        }


        public static string parseSATNumeroToMovimiento(string numero)
        {
            string retorno = "";
            // Only "1" and "2" map to a direction; any other code, such as "0", returns an empty
            // string.
            switch (numero)
            {
                case "1":
                    retorno = "EMITIDA";
                    break;
                case "2":
                    retorno = "RECIBIDA";
                    break;
                case "TODOS":
                    retorno = "";
                    break;
            }
            return retorno;
        }


        public static string parseSATMovimientoStringToString(Movimiento movimiento)
        {
            string retorno = "";
            switch (movimiento)
            {
                case Movimiento.EMITIDAS:
                    retorno = "EMITIDA";
                    break;
                case Movimiento.RECIBIDAS:
                    retorno = "RECIBIDA";
                    break;
                case Movimiento.TODAS:
                    retorno = "";
                    break;
            }
            return retorno;
        }
    }
}
