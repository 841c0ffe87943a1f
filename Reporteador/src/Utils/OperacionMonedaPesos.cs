/*
 * Converts invoice amounts to pesos using an exchange rate given as text. Each convertir*Pesos
 * method follows one pattern. It parses the rate with convertirTipoCambioDouble and passes the
 * amount through for MXN, otherwise multiplying it by the rate. On any exception it logs the UUID
 * and the inputs and returns 0. calcularMonedaPorTipoCambioAPesos applies a similar rule keyed on
 * USD instead of MXN.
 */
using System;
using Common.Loggin;
using Common.src.Enum;

namespace Reporteador.src.Utils
{
    public class OperacionMonedaPesos
    {
        /// <summary>
        /// For USD it scales importe, subTotal, and subTotal minus descuento by the rate, e.g. rate
        /// 20, subTotal 100 and descuento 10 give 2000 and 1800. A rate of 0 zeroes all three, and
        /// other currencies keep the unscaled figures.
        /// </summary>
        public static void calcularMonedaPorTipoCambioAPesos(string UUID, string moneda, string tipoCambio,
            double subTotal, double descuento, double importe)
        {
            var tipoCambioDouble = 0.0;
            double subSiResta;
            double subNoResta;
            double importeR;

            try
            {
                if (moneda == "USD")
                {
                    if (tipoCambio != "") tipoCambioDouble = Convert.ToDouble(tipoCambio);
                    if (tipoCambioDouble != 0)
                    {
                        importeR = importe * tipoCambioDouble;
                        subNoResta = subTotal * tipoCambioDouble;
                        subSiResta = (subTotal * tipoCambioDouble) - (descuento * tipoCambioDouble);
                    }
                    else
                    {
                        subNoResta = 0;
                        subSiResta = 0;
                        importeR = 0;
                    }
                }
                else
                {
                    subNoResta = subTotal;
                    subSiResta = subTotal - descuento;
                    importeR = importe;
                }
            }
            catch (Exception e)
            {
                // A parse failure also zeroes all three amounts before the error is logged.
                subNoResta = 0;
                subSiResta = 0;
                importeR = 0;

                LoggerService.LogError(
                    $"Error en extrar el subNoResta y subSiResta UUID:{UUID} subTotal:{subTotal} TipoCambio:{tipoCambioDouble} descuento:{descuento} | " +
                    e.Message);
            }
        }

        /// <summary>
        /// E.g. moneda "USD", tipoCambio "17.5" and subTotal 100 give 1750, while "MXN" returns 100
        /// whatever the rate. A blank rate with a non-MXN currency yields 0.
        /// </summary>
        public static double convertirSubTotalPesos(string UUID, string moneda, string tipoCambio, double subTotal)
        {
            var tipoCambioDouble = 0.0;
            double numeroSalida = 0;
            try
            {
                tipoCambioDouble = convertirTipoCambioDouble(tipoCambio);

                // The comparison is exact and case-sensitive, so "mxn" or an empty currency goes
                // through the multiplication.
                if (moneda == "MXN")
                {
                    numeroSalida = subTotal;
                }
                else
                {
                    numeroSalida = tipoCambioDouble * subTotal;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    $"Error en convertir en pesos {UUID} - {moneda} - {tipoCambio} - {subTotal} | " + e.Message);
            }

            // Stays 0 when parsing throws, because the assignment comes after the parse.
            return numeroSalida;
        }

        /// <summary>
        /// Same rule as convertirSubTotalPesos, applied to the discount.
        /// </summary>
        public static double convertirDescuentoPesos(string UUID, string moneda, string tipoCambio, double descuento)
        {
            var tipoCambioDouble = 0.0;
            double numeroSalida = 0;
            try
            {
                tipoCambioDouble = convertirTipoCambioDouble(tipoCambio);

                if (moneda == "MXN")
                {
                    numeroSalida = descuento;
                }
                else
                {
                    numeroSalida = tipoCambioDouble * descuento;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    $"Error en convertir descuento en pesos {UUID} - {moneda} - {tipoCambio} - {descuento} | " +
                    e.Message);
            }

            return numeroSalida;
        }

        /// <summary>
        /// Same rule as convertirSubTotalPesos, applied to the invoice total.
        /// </summary>
        public static double convertirTotalPesos(string UUID, string moneda, string tipoCambio, double total)
        {
            var tipoCambioDouble = 0.0;
            double numeroSalida = 0;
            try
            {
                tipoCambioDouble = convertirTipoCambioDouble(tipoCambio);

                if (moneda == "MXN")
                {
                    numeroSalida = total;
                }
                else
                {
                    numeroSalida = tipoCambioDouble * total;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    $"Error en convertir total en pesos {UUID} - {moneda} - {tipoCambio} - {total} | " + e.Message);
            }

            return numeroSalida;
        }

        public static double convertirTipoCambioDouble(string tipoCambio)
        {
            var tipoCambioDouble = 0.0;
            if (!string.IsNullOrWhiteSpace(tipoCambio)) tipoCambioDouble = Convert.ToDouble(tipoCambio);
            return tipoCambioDouble;
        }
    }
}
