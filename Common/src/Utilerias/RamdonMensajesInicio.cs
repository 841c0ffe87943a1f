/*
 * Returns one of four startup messages, chosen at random on each call.
 */
using System;

namespace Common.src.Utilerias
{
    public class RamdonMensajesInicio
    {
        public static string getMensajeRamdon()
        {
            string mensajeRamdon = "";
            Random rnd = new Random();
            // Next(0, 5) returns 0 to 4. Values 0 and 4 both fall to the final else, so that
            // message comes up twice as often as each of the others.
            int mensaje = rnd.Next(0, 5);
            if (mensaje == 1)
            {
                mensajeRamdon = "¡Iniciando CSReporter! Relajate estamos recopilando la información";
            }
            else if (mensaje == 2)
            {
                mensajeRamdon = "¡Iniciando CSReporter! Recuerda a mayor número de CFDIs guardados en la DB mas lento se tornará";
            }
            else if (mensaje == 3)
            {
                mensajeRamdon = "¡Iniciando CSReporter! Por seguridad respalda tu información, asesorate con nuestros operadores";
            }
            else
            {
                mensajeRamdon = "¡Iniciando CSReporter! Por favor espere, estamos cargando la información";
            }
            return mensajeRamdon;
        }
    }

}
