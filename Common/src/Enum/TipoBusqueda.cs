/*
 * Lists the channels through which a user says they found the product, with Otro as the catch-all.
 */
using System;

namespace Common.src.Enum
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
}
