/*
 * Converts between OrigenProcedencia values and string codes in both directions: "4" for Local,
 * "3" for SAT and "1" for SAT_LOCAL.
 */
using System;

namespace Common.src.Enum
{
	public class ParseOrigenProcedencia
	{

		public String parseEnumToString(OrigenProcedencia origenProcedencia)
		{
			String result = "";

            // Any enum value outside these three cases returns an empty string.
            switch (origenProcedencia)
            {
                case OrigenProcedencia.Local:
                    result = "4";
                    break;
                case OrigenProcedencia.SAT:
                    result = "3";
                    break;
                case OrigenProcedencia.SAT_LOCAL:
                    result = "1";
                    break;
            }

			return result;
		}

		public OrigenProcedencia parseStringToEnum(String numero)
		{
			// SAT is the starting value, so unknown codes such as "2", an empty string or null all
			// come back as SAT.
			OrigenProcedencia result = OrigenProcedencia.SAT;
            switch (numero)
            {
                case "4":
                    result = OrigenProcedencia.Local;
                    break;
                case "3":
                    result = OrigenProcedencia.SAT;
                    break;
                case "1":
                    result = OrigenProcedencia.SAT_LOCAL;
                    break;
            }
			return result;

		}


	}
}
