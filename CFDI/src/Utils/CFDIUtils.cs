/*
 * Provides the static checks and conversions that the CFDI model classes share. Most validators
 * build a Regex and throw when IsMatch fails; a pattern without ^ and $ only needs to match
 * somewhere in the string. The model getters call cleanInput for text and
 * convertDoubleGlobalizationUSD for amounts. A null argument passed to IsMatch or Count() throws
 * ArgumentNullException at that call.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace CFDI.src.Utils
{
    public static class CFDIUtils
    {

        /// <summary>
        /// Accepts hex digits in either case, grouped 8-4-4-4-12. Because the pattern has no
        /// anchors, text before or after a valid group is also accepted.
        /// </summary>
        public static void isValidUUID(String cadena) {
            Regex reUUID = new System.Text.RegularExpressions.Regex("[a-f0-9A-F]{8}-[a-f0-9A-F]{4}-[a-f0-9A-F]{4}-[a-f0-9A-F]{4}-[a-f0-9A-F]{12}");
            if (!(reUUID.IsMatch(cadena)))
            {
                throw new Exception("El UUID es inválido");
            }
        }

        /// <summary>
        /// Only null is rejected; any other object of any type passes.
        /// </summary>
        public static void isValidFecha(Object fecha)
        {
            if (fecha == null) {
                throw new Exception("No se especifico la fecha.");
            }
        }

            public static void isValidLeyenda(String candena) {
            
            Regex reLeyenda = new Regex("([A-Z]|[a-z]|[0-9]| |Ñ|ñ|!|'|´|-|:|;|>|=|<|@|_|,|`|~|á|é|í|ó|ú|Á|É|Í|Ó|Ú|ü|Ü){1,150}");
        }

        /// <summary>
        /// Throws a plain Exception when no part of the string matches the CURP pattern.
        /// </summary>
        public static void isValidCurp(String cadena) {
            Regex reCURP = new Regex("[A-Z][A,E,I,O,U,X][A-Z]{2}[0-9]{2}[0-1][0-9][0-3][0-9][M,H][A-Z]{2}[B,C,D,F,G,H,J,K,L,M,N,Ñ,P,Q,R,S,T,V,W,X,Y,Z]{3}[0-9,A-Z][0-9]");
            if (!(reCURP.IsMatch(cadena))) {
                throw new Exception("La CURP es inválido");
            }
        }


        /// <summary>
        /// Passes when the string contains at least one character other than '|'. The empty string
        /// and "|||" both throw.
        /// </summary>
        public static void isValidMenorQueMilMayorQueUno(String cadena)
        {
            Regex rePalabra = new Regex("[^|]{1,1000}");

            if (!(rePalabra.IsMatch(cadena)))
            {
                throw new Exception("La cadena es invilida, debé ser mayor que uno y menor que mil");
            }
        }


        /// <summary>
        /// Formats the date as year-month-day followed by a 24-hour time, using the current
        /// thread's culture.
        /// </summary>
        public static String convertFechaYYYMMDDHMMSStoStringReplacePMandAM(DateTime fecha)
        {
            return fecha.ToString("yyyy-MM-dd HH:mm:ss").Replace(" p. m.", "").Replace(" a. m.", "");
        }

        /// <summary>
        /// Uses the invariant culture for the round trip and then restores the thread culture;
        /// negatives skip the round trip, and the result is rounded to six decimals with banker's
        /// rounding, so 2.5000005 gives 2.5.
        /// </summary>
        public static double convertDoubleGlobalizationUSD(double numerico) {
            double aux = 0;
            if (numerico >= 0)
            {
                CultureInfo culturaPrevia = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                // The format "0." followed by 339 '#' characters prints the value in fixed-point
                // form with no exponent. This lets the parse below, which allows only a decimal
                // point, read the result back.
                string formatted = numerico.ToString("0." + new string('#', 339));
                System.Threading.Thread.CurrentThread.CurrentCulture = culturaPrevia;
                aux = (numerico != 0) ? Double.Parse(formatted, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo) : 0;
            }
            else
            {
                // Negative values are not reformatted but still reach the rounding step, so
                // -1.23456789 returns -1.234568.
                aux = numerico;
            }
            return System.Math.Round(aux, 6, MidpointRounding.ToEven);
        }

        /// <summary>
        /// For a non-negative value, this switches the current thread's culture to invariant and
        /// does not switch it back. No rounding is applied, so 1.23456789m returns as 1.23456789.
        /// </summary>
        public static decimal convertDecimalGlobalizationUSD(decimal numerico)
        {
            decimal aux;
            aux = default(decimal);
            if (numerico >= 0)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                string formatted = numerico.ToString("0." + new string('#', 339));
                aux = (numerico != 0) ? decimal.Parse(formatted, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo) : 0;
            }
            else
            {
                aux = numerico;
            }
            return aux;
        }

        /// <summary>
        /// Returns false for a null or empty string without throwing. A non-empty string either
        /// throws or returns true. RFC.setRFC ignores the return value.
        /// </summary>
        public static bool isValidRFC(String cadena)
        {
            bool isValid = false;
            if (!string.IsNullOrEmpty(cadena)) { 
                Regex reRFC = new Regex("[A-Z,Ñ,&]{3,4}[0-9]{2}[0-1][0-9][0-3][0-9][A-Z,0-9]?[A-Z,0-9]?[0-9,A-Z]?");
                if (!(reRFC.IsMatch(cadena)))
                {
                   throw new Exception("RFC es inválido");
                }
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Runs the same pattern test as isValidMenorQueMilMayorQueUno; a failure raises
        /// ArgumentNullException.
        /// </summary>
        public static void isValidMenorQueDocientosCincuenta(String cadena)
        {
            Regex reMayorQueDocientos = new Regex("[^|]{1,1000}");
            if (!(reMayorQueDocientos.IsMatch(cadena)))
            {
                throw new ArgumentNullException("La cadena no debé ser mayor a 1000");
            }
        }


        /// <summary>
        /// Only an empty string, or one made entirely of '|', throws.
        /// </summary>
        public static void isValidMenorQueCien(String cadena)
        {
            Regex reMenorQueCien = new Regex("[^|]{1,100}");

            if (!(reMenorQueCien.IsMatch(cadena)))
            {
                throw new ArgumentNullException("La cadena no debé ser mayor que 100");
            }
        }

        /// <summary>
        /// Throws unless the whole string has 1 to 150 characters other than '|'.
        /// </summary>
        public static void isValidMenorQueCientoCincuenta(String cadena)
        {
            // The ^ and $ anchors apply the limit to the whole string, so both "a|b" and a
            // 151-character string throw.
            Regex reMenorQueCientoCincuenta = new Regex("^[^|]{1,150}$");

            if (!(reMenorQueCientoCincuenta.IsMatch(cadena)))
            {
                throw new ArgumentNullException("El valor no debe ser mayor a 150 caracteres.");
            }
        }


        /// <summary>
        /// Gives the same result as isValidMenorQueCien: any character other than '|' is enough to
        /// pass.
        /// </summary>
        public static void isValidMenorQueVenticinco(String cadena)
        {
            Regex reMenorQueVeintiCinco = new Regex("[^|]{1,25}");

            if (!(reMenorQueVeintiCinco.IsMatch(cadena)))
            {
                throw new ArgumentNullException("El valor no debe ser mayor a 25 caracteres.");
            }
        }


        /// <summary>
        /// Throws when the string contains twenty consecutive digits and passes otherwise,
        /// including for an empty string.
        /// </summary>
        public static void IsValidFormaPago(String cadena)
        {
            Regex reFormaPago = new Regex("[0-9]{20}");

            if (reFormaPago.IsMatch(cadena))
            {
                throw new ArgumentNullException("la forma de pago debe ser mayor que 0 y menor que 20 caracteres");
            }
        }


        public static void IsValidMenorQueMil(String cadena)
        {
            Regex reMenorQueMil = new Regex("[^|]{1,1000}");

            if (!(reMenorQueMil.IsMatch(cadena)))
            {
                throw new ArgumentNullException("El valor no debe ser mayor a 1000 caracteres.");
            }
        }


        /// <summary>
        /// A 49-character string passes, and one of 50 or more characters throws.
        /// </summary>
        public static void IsValidMenorQueVeinte(String cadena)
        {            
            if (cadena.Count() >= 50)
            {
                throw new ArgumentNullException("El valor no debe ser mayor a 20 caracteres.");
            }
        }


        /// <summary>
        /// Throws when the string does not match the SAT pattern (two spaces between the groups,
        /// as in "10  47  3807  8003832"), and passes when it does.
        /// </summary>
        public static void isValidNumeroPedimiento(String cadena)
        {
            // Because the pattern has no anchors, extra text before or after a matching number is
            // accepted.
            Regex reNumeroPedimiento = new Regex("[0-9]{2}  [0-9]{2}  [0-9]{4}  [0-9]{7}");
            if (!(reNumeroPedimiento.IsMatch(cadena)))
            {
                throw new ArgumentNullException("El número de pedimiento esta mal gravado.");
            }
        }


        /// <summary>
        /// Throws unless five consecutive alphanumerics appear.
        /// </summary>
        public static void IsValidConfirmacion(String cadena)
        {
            Regex reConfirmacion = new Regex("[0-9a-zA-Z]{5}");
            if (!(reConfirmacion.IsMatch(cadena)))
            {
                throw new ArgumentNullException("La confirmación debe ser menor que 5");
            }
        }


        /// <summary>
        /// Only the start is anchored, so any string whose first character is not '|' passes,
        /// whatever its length.
        /// </summary>
        public static void IsValidFolio(String cadena)
        {
            Regex reSerieFolio = new Regex("^([^|]{1,40})");
            if (!(reSerieFolio.IsMatch(cadena)))
            {
                throw new ArgumentNullException("El folio debe ser mayor que 1 y menor que 40 caracteres");
            }
        }


        /// <summary>
        /// One digit anywhere in the string satisfies the pattern, so "a1" passes and "abc" throws.
        /// </summary>
        public static void IsValidImporte(String cadena)
        {
            Regex reImporte = new Regex("[0-9]{1,18}(.[0-9]{1,6})?");
            if (!(reImporte.IsMatch(cadena)))
            {
                throw new ArgumentNullException("El importe es inválido.");
            }
        }


        public static void isRequered(String cadena)
        {
           
            if (cadena.Count() < 0)
            {
                throw new Exception("Este atributo es requerido");
            }
        }

        /// <summary>
        /// Throws if the string contains any letter or whitespace.
        /// </summary>
        public static void validSinLetrasNiEspacios(String cadena)
        {
            // \p{L} matches letters of any script, including accented ones such as á or Ñ. \s
            // matches tabs and newlines as well as spaces.
            if (Regex.IsMatch(cadena, @"[\p{L}\s]"))
            {
                throw new Exception("Carácter vacío");
            }
        }

        public static void isMayorACero(this double cadena)
        {
            cadena = Math.Abs(cadena); 
            if (cadena < 0)
            {
                throw new Exception("Debé ser mayor a 0");
            }
        }


        
        public static void isValidFormatCadena() { }


        /// <summary>
        /// This extension method returns an empty string for null. Otherwise it removes
        /// apostrophes, braces, semicolons and CRLF pairs, turns each comma into a space and turns
        /// "&amp;amp;" into "&amp;". For example, "A,{B};" becomes "A B".
        /// </summary>
        public static String cleanInput(this String cadena)
        {
            String respuesta = "";
            try
            {
                // The CRLF replace runs before the Environment.NewLine replace. On Windows the
                // second replace then has nothing left to remove. On other platforms it removes
                // bare "\n", while a lone "\r" remains.
                if (cadena != null) respuesta = cadena.Replace("'", "").Replace("{", "").Replace("}", "").Replace(";", "").Replace(",", " ").Replace("\r\n", "").Replace(Environment.NewLine, "").Replace("&amp;","&");
            }
            catch (Exception)
            {
                throw;
            }

            return respuesta;

        }


        /// <summary>
        /// Methods that use the current culture's casing rules; null throws.
        /// </summary>
        public static String convertMayToMin(String cadena)
        {
            return cadena.ToLower();
        }

        public static String convertMinToMay(String cadena)
        {
            return cadena.ToUpper();
        }
    }
}
