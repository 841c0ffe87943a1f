/*
 * Maps each TipoBusqueda member, such as Busqueda_Google or Recomendacion_Amigo, to its Spanish
 * display text with accents.
 */
using System;

namespace Common.src.Enum
{
	public class TipoBusquedaParse
	{

		/// <summary>
		/// Returns the display text for each source. A value that is not listed, such as a newly
		/// added enum member, throws instead of getting a default.
		/// </summary>
		public static String parseEnumToStrin(TipoBusqueda tipoBusqueda)
		{
			// The empty start value is never returned, because every case overwrites it and the
			// default throws first.
			string tipo = "";

			// A cast integer outside the enum's defined values also reaches default; for example,
			// (TipoBusqueda)99 throws.
			switch (tipoBusqueda)
            {
                case TipoBusqueda.Busqueda_Google:
                    tipo = "Búsqueda en Google";
                    break;
                case TipoBusqueda.Recomendacion_Amigo:
                    tipo = "Recomendación de un amigo";
                    break;
                case TipoBusqueda.Anuncio_Google:
                    tipo = "Anuncio de Google";
                    break;
                case TipoBusqueda.Facebook:
                    tipo = "Facebook";
                    break;
                case TipoBusqueda.Anuncio_Facebook:
                    tipo = "Anuncio de Facebook";
                    break;
                case TipoBusqueda.Llego_Mail:
                    tipo = "Me llegó un e-mail";
                    break;
                case TipoBusqueda.Busqueda_Otros_Motores:
                    tipo = "Búsqueda en otros motores";
                    break;
                case TipoBusqueda.Youtube:
                    tipo = "Youtube";
                    break;
                case TipoBusqueda.Santander:
                    tipo = "Santander";
                    break;
                case TipoBusqueda.Otro:
                    tipo = "Otro";
                    break;
                // The thrown exception is a plain System.Exception, so callers can catch it only
                // by that base type.
                default:
                    throw new Exception("Tipo de búsqueda no permitada");
            }

			// Reached only through one of the ten cases above.
			return tipo;

		}


	}
}
