/*
 * Turns a cancellation date into display text or a nullable value. A minimum date becomes a fixed
 * placeholder string. Dates not after a fixed cutoff become empty text or null, and later dates
 * are formatted through DatetimeUtils.
 */
using System;

namespace Common.src.Utilerias
{
    public static class FechaCancelacionUtil
    {

        public static string verifcarFechaCancelacion(DateTime fechaCancelacion)
        {
            string fechaCancelacionVerificada = "";
            // Only the date part is compared, so DateTime.MinValue with any time of day still
            // takes the placeholder branch.
            if (fechaCancelacion.Date == DateTime.MinValue)
            {
                fechaCancelacionVerificada = fechaCancelacion.ToString("01/01/1800");
            }
            else
            {
                fechaCancelacionVerificada = fechaCancelacion.ToString();
            }
            return fechaCancelacionVerificada;
        }

        public static string verifcarFechaCancelacionToString(DateTime fechaCancelacion)
        {
            string fechaCancelacionVerificada = "";
            // Dates on or before the cutoff, DateTime.MinValue included, give an empty string.
            if (fechaCancelacion > new DateTime(2009, 1, 1))
            {
                fechaCancelacionVerificada = DatetimeUtils.dateFormatMX(fechaCancelacion);
            }

            return fechaCancelacionVerificada;
        }

        public static DateTime? verifcarFechaCancelacionDateTime(this DateTime? fechaCancelacion)
        {
            DateTime? fechaCancelacionVerificada = null;
            // A null input compares false against the cutoff, so null and early dates both give
            // null.
            if (fechaCancelacion > new DateTime(2009, 1, 1) && fechaCancelacion != null)
            {
                fechaCancelacionVerificada = DatetimeUtils.dateFormatMXNullToDateTime(fechaCancelacion);
            }
            return fechaCancelacionVerificada;
        }
    }
}
