/*
 * Maps each TipoBusqueda value to the Spanish text shown for it. The enum and the parser are tied
 * together: adding a value to the enum without adding a case here makes parseEnumToStrin throw for
 * it.
 */
using System;

namespace BelvaRo.src.Impl.Utils.Helpers
{
    public enum TipoBusqueda
    {
        Busqueda_Google,
        Recomendacion_Amigo,
        Anuncio_Facebook,
        Facebook,
        Anuncio_Google,
        Llego_Mail,
        Busqueda_Otros_Motores,
        Youtube,
        Santander,
        Otro
    }

    public class TipoBusquedaParse
    {
        /// <summary>
        /// Returns the display text through a single switch. Each named value has exactly one case,
        /// and the case order does not need to match the enum order.
        /// </summary>
        public string parseEnumToStrin(TipoBusqueda tipoBusqueda)
        {
            string str = "";
            switch (tipoBusqueda)
            {
                case TipoBusqueda.Busqueda_Google:
                    str = "Búsqueda en Google";
                    break;
                case TipoBusqueda.Recomendacion_Amigo:
                    str = "Recomendación de un amigo";
                    break;
                case TipoBusqueda.Anuncio_Google:
                    str = "Anuncio de Google";
                    break;
                case TipoBusqueda.Facebook:
                    str = "Facebook";
                    break;
                case TipoBusqueda.Anuncio_Facebook:
                    str = "Anuncio de Facebook";
                    break;
                case TipoBusqueda.Llego_Mail:
                    str = "Me llegó un e-mail";
                    break;
                case TipoBusqueda.Busqueda_Otros_Motores:
                    str = "Búsqueda en otros motores";
                    break;
                case TipoBusqueda.Youtube:
                    str = "Youtube";
                    break;
                case TipoBusqueda.Santander:
                    str = "Santander";
                    break;
                case TipoBusqueda.Otro:
                    str = "Otro";
                    break;
                // Reached only by values outside the ten named ones, such as (TipoBusqueda)42 from
                // a cast. Such a value throws instead of returning the empty initial string.
                default:
                    throw new Exception("Tipo de búsqueda no permitada");
            }

            return str;
        }

    }
}
