/*
 * Static error texts that ConsultaUtils puts in the exceptions it throws; the fields are public
 * and not readonly.
 */
using System;

namespace BlackList
{
    public class Mensajes
    {
        public Mensajes() { }

        public static String MENSAJE_RFC = "Número de caracteres es inválido, debe estar en el rango [10, 13]";
        public static String MENSAJE_CREDENCIALES_CS = "No se han establecido las credenciales del contracto";
        public static String MENSAJE_CREDENCIALES_SAT = "No se han establecido las credenciales del SAT";
    }
}
