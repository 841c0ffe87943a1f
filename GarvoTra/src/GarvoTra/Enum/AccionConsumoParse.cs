/*
 * Maps an AccionConsumo value to its member name as a string; any value other than REGISTRAR or
 * LIBERAR returns an empty string.
 */
using System;

namespace GarvoTra.Enum
{
   public class AccionConsumoParse
    {
        public static string parseAccionConsumoToString(AccionConsumo accionConsumo)
        {
            string response = "";
            switch (accionConsumo)
            {
                case AccionConsumo.REGISTRAR:
                    response = "REGISTRAR";
                    break;
                case AccionConsumo.LIBERAR:
                    response = "LIBERAR";
                    break;
            }
            return response;

        }
    }

}
