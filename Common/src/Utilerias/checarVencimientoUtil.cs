/*
 * Computes day counts for dates given as text that DateTime.Parse can read: days left from now,
 * days between two dates, weekdays in a range, and whether the days left fall within a threshold.
 * Expiry dates are pushed to 23:59:59 so that the whole last day counts. Three of the four methods
 * log exceptions and return 0 or false on unreadable input. obtenerDiasHabiles lets its exceptions
 * reach the caller.
 */
using System;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;

namespace Common.src.Utilerias {
    public class checarVencimientoUtil {

        /// <summary>
        /// Regresa el numero de dias de diferencia de la fechaActual a la vigencia(fechaVigencia), 
        /// regresa si existe vencimiento de la vigencia_certificado respecto a las fechas de vigencia
        /// </summary>
        /// <param name="fechaVigencia"></param>
        /// <param name="dias"></param>
        /// <returns></returns>
        public static bool checarNumeroDiasVencimiento(string fechaVigencia, int dias = 15) {
            bool checarDias = false;
            int diferenciaDias = 0;
            try {
                if (fechaVigencia != null) {
                    if (fechaVigencia.Any()) {

                        // An unreadable date makes this return 0 after logging, so such a date is
                        // reported as expiring, because 0 <= dias.
                        diferenciaDias = obtenerNumeroDiasRestantes(fechaVigencia);

                        // Already-expired dates give zero or negative counts and also return true.
                        // With dias 15, 15 days left returns true and 16 returns false.
                        if (diferenciaDias <= dias) {
                            checarDias = true;
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
            return checarDias;
        }

        /// <summary>
        /// Regresa la diferencia en dias entre la fecha actual y la vigenciaCertificado
        /// </summary>
        /// <param name="fechaVigencia"></param>
        /// <returns></returns>
        public static int obtenerNumeroDiasRestantes(string fechaVigencia) {
            int diasDiferencia = 0;
            try {
                if (fechaVigencia != null) {
                    if (fechaVigencia.Any()) {
                        //agregar tantas horas para tener el dia completo
                        DateTime fechaInicio = DateTime.Now;

                        DateTime fechaFinal = DateTime.Parse(fechaVigencia)
                            .AddHours(23)
                            .AddMinutes(59)
                            .AddSeconds(59);
                        // The cast truncates toward zero. With expiry today at 23:59:59 and now
                        // 10:00, the gap is about 0.58 days, so the result is 0; the same time two
                        // days ahead gives 2. Yesterday's date also gives 0, since -0.42 truncates
                        // to 0.
                        diasDiferencia = (int)(fechaFinal - fechaInicio).TotalDays;
                    }
                }
            } catch (Exception ex) {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
            return diasDiferencia;
        }

        public static int obtenerDiasHabiles(string fechaInicial, string fechaVigencia) {

            DateTime dateInicio = DateTime.Now;
            DateTime dateFin = DateTime.Now.AddDays(1);

            int diasHabiles = 0;
            // A null string throws here because Any is called without a null check. An empty
            // string skips the loop, so the result is 0.
            if (fechaInicial.Any() && fechaVigencia.Any()) {
                dateInicio = DateTime.Parse(fechaInicial);
                dateFin = DateTime.Parse(fechaVigencia);
                // Counts weekdays from fechaInicial inclusive up to fechaVigencia exclusive. From
                // a Friday to the next Tuesday, it counts Friday and Monday, giving 2.
                for (DateTime i = dateInicio; i < dateFin; i = i.AddDays(1)) {
                    if (i.DayOfWeek != DayOfWeek.Saturday &&
                        i.DayOfWeek != DayOfWeek.Sunday)
                        diasHabiles++;
                }
            }
            return diasHabiles;
        }

        public static int obtenerNumeroDiasVencimiento(string fechaInicial, string fechaVigencia) {
            int diasDiferencia = 0;
            try {
                // Only fechaVigencia is null-checked. A null or unreadable fechaInicial throws
                // inside the try, so the result is 0.
                if (fechaVigencia != null) {
                    if (fechaVigencia.Any()) {
                        //agregar tantas horas para tener el dia completo
                        DateTime fechaInicio = DateTime.Parse(fechaInicial);

                        DateTime fechaFinal = DateTime.Parse(fechaVigencia)
                            .AddHours(23)
                            .AddMinutes(59)
                            .AddSeconds(59);
                        // The start comes from fechaInicial rather than the clock. A start at
                        // midnight with an expiry three days later gives 3.9999 days, which
                        // truncates to 3.
                        diasDiferencia = (int)(fechaFinal - fechaInicio).TotalDays;
                    }
                }
            } catch (Exception ex) {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
            return diasDiferencia;
        }

    }
}
