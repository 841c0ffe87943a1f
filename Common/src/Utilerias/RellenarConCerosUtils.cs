using Common.Loggin;
using Common.src.Enum;
using System;

namespace Common.src.Utilerias
{
    public class RellenarConCerosUtils
    {
        /**
        * Convierte numero Doble para rellenar con ceros
        * para el total de 10 digitos.
        * 
        * @param numero double a convertir
        * @return String array de caracteres con los ceros agregados
        */
        public static string rellenarConCeros(double numero)
        {
            // Looks for '.' in the current-culture text of the number; without one, the else
            // branch gives six zero decimals.
            int decimales = numero.ToString().IndexOf(".");
            string enteros = "";
            string decimalesStr = "";
            if (decimales != -1)
            {
                enteros = numero.ToString().Substring(0, decimales);

                while (enteros.Length < 10)
                    enteros = enteros.Insert(0, "0");

                decimalesStr = FuncionCadenaDerechaIzquierdaUtils.cadenaDerecha(numero.ToString().Substring(decimales + 1), 6);
                while (decimalesStr.Length < 6)
                    decimalesStr += "0";

            }
            else
            {
                enteros = numero.ToString();
                while (enteros.Length < 10)
                    enteros = enteros.Insert(0, "0");

                decimalesStr = "000000";
            }

            return enteros + "." + decimalesStr;
        }
    }

}
