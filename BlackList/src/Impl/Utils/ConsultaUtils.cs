/*
 * Static guards that throw a plain Exception carrying a Mensajes text. The credential checks only
 * test for null, and validarRFC tests against EXPRESION_RFC.
 */
using BlackList.Impl.Http;
using System;
using System.Text.RegularExpressions;

namespace BlackList.Impl.Utils
{
    public class ConsultaUtils
    {
        public static void validarCredencialesCS(Credenciales credenciales)
        {
            if (credenciales == null)
                throw new Exception(Mensajes.MENSAJE_CREDENCIALES_CS);
        }
        public static void validarCredencialesSAT(Credenciales credenciales)
        {
            if (credenciales == null)
                throw new Exception(Mensajes.MENSAJE_CREDENCIALES_SAT);
        }
        /// <summary>
        /// The pattern is not anchored, so any substring that matches passes. A null rfc throws
        /// ArgumentNullException from Regex.IsMatch rather than the Mensajes text.
        /// </summary>
        public static void validarRFC(string rfc)
        {
            if (!Regex.IsMatch(rfc, ExpresionRegular.EXPRESION_RFC))
            {
                throw new Exception(Mensajes.MENSAJE_RFC);
            }
        }
    }
}
