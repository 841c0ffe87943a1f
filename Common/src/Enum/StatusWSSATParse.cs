/*
 * Maps the status codes "1" through "7" to Spanish status labels.
 */
using System;

namespace Common.src.Enum
{
	public class StatusWSSATParse
	{

		public static string Parse(String status)
		{
			string estado = "";

			switch (status)
			{
				case "1":
					estado = "Aceptada";
					break;
				case "2":
					estado = "En Proceso";
					break;
				case "3":
					estado = "Terminada";
					break;
				case "4":
					estado = "Error";
					break;
				case "5":
					estado = "Rechazada";
					break;
				case "6":
					estado = "Vencidad";
					break;
                case "7":
                    estado = "Procesada";
                    break;
                // Every other code returns the same label as "1", and so does null, because a null
                // string switch goes to default.
                default:
                    return "Aceptada";
            }

			return estado;
		}
	}
}
