/*
 * Formats and parses dates with the es-MX culture. The string-to-date methods parse with es-MX and
 * move the result to the first or last day of its month at midnight. When parsing throws, they log
 * the error and return DateTime.Now, time of day included. The formatting methods return an empty
 * string for null input or on failure. Two of them switch the calling thread's culture to es-MX,
 * and that setting stays in effect for later code on the thread.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Globalization;
using System.Threading;

namespace Common.src.Utilerias
{
    public class DatetimeUtils
    {
        /// <summary>
        /// Only the date part of fecha is used. The T and the digits are copied literally, so any
        /// time of day becomes 23:59:59. Each colon is written as the current culture's time
        /// separator.
        /// </summary>
        public static String convertDateTimeToStringFormat_yyyy_MM_ddT23_59_59(DateTime fecha)
        {
            return fecha.ToString("yyyy-MM-ddT23:59:59");
        }

        /// <summary>
        /// Same as above, but the time part is always written as 00:00:00.
        /// </summary>
        public static String convertDateTimeToStringFormat_yyyy_MM_ddT00_00_00(DateTime fecha)
        {
            return fecha.ToString("yyyy-MM-ddT00:00:00");
        }

        /// <summary>
        /// es-MX reads numeric dates day first, so "05/03/…" parses as the 5th of March and returns
        /// the 1st of March at midnight. A null string makes Convert.ToDateTime return
        /// DateTime.MinValue, so the result is the 1st of January of year 1, not now.
        /// </summary>
        public static DateTime fechaDesdeConvertStringToDateTime(string fecha)
        {
            DateTime fechareturn = DateTime.Now;
            try
            {
                DateTime localDate = DateTime.Now;
                DateTime resultado;
                CultureInfo culture = new CultureInfo("es-MX");

                resultado = Convert.ToDateTime(fecha, culture.DateTimeFormat);

                fechareturn = new DateTime(resultado.Year, resultado.Month, 1);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en convertir la fecha inicial y final en los listados  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
            return fechareturn;
        }

        /// <summary>
        /// Same parsing, fallback and first-of-month result as fechaDesdeConvertStringToDateTime.
        /// </summary>
        public static DateTime fechaDesdeMesConvertStringToDateTime(string fecha)
        {
            DateTime fechareturn = DateTime.Now;
            try
            {
                DateTime localDate = DateTime.Now;
                DateTime resultado;
                CultureInfo culture = new CultureInfo("es-MX");

                resultado = Convert.ToDateTime(fecha, culture.DateTimeFormat);

                fechareturn = new DateTime(resultado.Year, resultado.Month, 1);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en convertir la fecha inicial y final en los listados  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
            return fechareturn;
        }

        /// <summary>
        /// Also returns the first day of the parsed month, with the same steps as
        /// fechaDesdeConvertStringToDateTime.
        /// </summary>
        public static DateTime fechaDesdeAnioConvertStringToDateTime(string fecha)
        {
            DateTime fechareturn = DateTime.Now;
            try
            {
                DateTime localDate = DateTime.Now;
                DateTime resultado;
                CultureInfo culture = new CultureInfo("es-MX");

                resultado = Convert.ToDateTime(fecha, culture.DateTimeFormat);

                fechareturn = new DateTime(resultado.Year, resultado.Month, 1);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en convertir la fecha inicial y final en los listados  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
            return fechareturn;
        }

        /// <summary>
        /// Same steps and first-of-month result as fechaDesdeConvertStringToDateTime.
        /// </summary>
        public static DateTime fechaDesdeMesAnioConvertStringToDateTime(string fecha)
        {
            DateTime fechareturn = DateTime.Now;
            try
            {
                DateTime localDate = DateTime.Now;
                DateTime resultado;
                CultureInfo culture = new CultureInfo("es-MX");

                resultado = Convert.ToDateTime(fecha, culture.DateTimeFormat);

                fechareturn = new DateTime(resultado.Year, resultado.Month, 1);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en convertir la fecha inicial y final en los listados  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
            return fechareturn;
        }

        /// <summary>
        /// Returns the last day of the parsed month at midnight. It builds the first day of the
        /// following month and subtracts one day. On failure it returns DateTime.Now, like the
        /// methods above.
        /// </summary>
        public static DateTime fechaHastaConvertStringToDateTime(string fecha)
        {
            DateTime fechaReturn = DateTime.Now;
            DateTime localDate = DateTime.Now;
            try
            {
                DateTime resultado;
                CultureInfo culture = new CultureInfo("es-MX");

                resultado = Convert.ToDateTime(fecha, culture.DateTimeFormat);

                // Month + 1 reaches 13 only for December, which DateTime rejects, so December
                // rolls to January of the next year. A December value gives the 31st, and February
                // in a leap year gives the 29th.
                if ((resultado.Month + 1) < 13)
                {
                    fechaReturn = new DateTime(resultado.Year, (resultado.Month + 1), 1).AddDays(-1);
                }
                else
                {
                    fechaReturn = new DateTime((resultado.Year + 1), 1, 1).AddDays(-1);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en convertir la fecha inicial y final en los listados  | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
            return fechaReturn;
        }

        /// <summary>
        /// Formats date and time together with es-MX's default pattern. Any exception is logged and
        /// leaves the result empty.
        /// </summary>
        public static String dateFormatMX(DateTime dateTime)
        {
            String fecha = "";
            try
            {
                bool settingCurrentInfo = true;
                NumberFormatInfo numberInfo = new CultureInfo("es-MX", false).NumberFormat;

                fecha = dateTime.ToString(new CultureInfo("es-MX"));
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en dateFormatMX " + e.Message, TipoLog.LOG_INFO);
            }

            return fecha;
        }

        /// <summary>
        /// A null value returns an empty string without formatting.
        /// </summary>
        public static String dateFormatMXNull(DateTime? dateTime)
        {
            String fecha = "";
            try
            {
                if (dateTime != null)
                {
                    fecha = dateTime.Value.ToString(new CultureInfo("es-MX"));
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en dateFormatMXNull " + e.Message, TipoLog.LOG_INFO);
            }
            return fecha;
        }

        /// <summary>
        /// Returns the value it receives, null included. For a non-null value it sets the calling
        /// thread's CurrentCulture to es-MX, which changes how later code on that thread formats
        /// and parses. Unlike the methods above, it logs and then rethrows errors.
        /// </summary>
        public static DateTime? dateFormatMXNullToDateTime(DateTime? dateTime)
        {
            DateTime? fecha = null;
            try
            {
                if (dateTime != null)
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");

                    fecha = dateTime;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en dateFormatMXNullToDateTime " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return fecha;
        }

        /// <summary>
        /// ToShortDateString uses the thread culture just set, so the text follows es-MX's short
        /// date pattern, and the culture stays es-MX after return. Errors are logged with the
        /// dateFormatMXNullToDateTime text and rethrown.
        /// </summary>
        public static String dateFormatMXNullToDateTimeShort(DateTime? dateTime)
        {
            String fecha = "";
            try
            {
                if (dateTime != null)
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");

                    fecha = dateTime.Value.ToShortDateString();
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en dateFormatMXNullToDateTime " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return fecha;
        }
    }
}
