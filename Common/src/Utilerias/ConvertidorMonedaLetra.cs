/*
 * Maps a currency code to the word used when writing amounts: "MXN" gives "Pesos", "USD" or "DOLAR
 * AMERICANO" gives "Dolares", any other non-blank text gives "Pesos", and null or blank gives an
 * empty string.
 */
using System;

namespace Common.src.Utilerias
{
    public class ConvertidorMonedaLetra
    {
        public static string convertir(string moneda)
        {
            string resultado ="";
            if (String.IsNullOrWhiteSpace(moneda)) {
                return "";
            }

            // Comparisons are exact and case-sensitive, so "usd" or " USD" falls through to
            // "Pesos".
            if (moneda == "MXN")
            {
                resultado ="Pesos";
            }
            else if (moneda == "USD" || moneda== "DOLAR AMERICANO")
            {
                resultado ="Dolares";
            }
            else {
                resultado ="Pesos";
            }
 
            return resultado;
        }
    }
}
