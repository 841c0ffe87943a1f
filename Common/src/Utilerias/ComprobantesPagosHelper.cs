/*
 * Works out how a receipt's total compares with what has been paid against it, and turns that into
 * a one-character type code. calcularTipoComprobantePago drives the flow. calcularCFDIRelacionados
 * starts from the receipt total and adjusts it for each related CFDI by its relation code, and
 * calcularDocumentosRelacionados sums the amounts paid by the related documents.
 * calcularDocumentosYCFIRelacionados rounds and subtracts the two to give a signed remaining
 * amount, which selectTipoComprobantePago maps to "1", "2", "3" or "4", optionally with a
 * configured tolerance. Only entries whose status is "vigente" or empty, ignoring case, take part,
 * and number normalization along the way switches the current thread's culture to the invariant
 * culture for good.
 */
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;


namespace Common.src.Utilerias
{
    public class ComprobantesPagosHelper
    {
        /// <summary>
        /// Chains the two steps with no try/catch of its own. Errors in the calculation are logged
        /// and turned into 0 inside it, while errors in selectTipoComprobantePago, such as a null
        /// configuracion on a tolerance branch, reach the caller.
        /// </summary>
        public static string calcularTipoComprobantePago(double totalEgreso, IEnumerable<ComprobanteDocumentoRelacionadoResult> documentosRelacionados, IEnumerable<ComprobanteCFDIRelacionadoResult> CFDIRelacionados, Configuracion configuracion)
        {
            double calculadoMontoFavorCabecera = 0;
            string tipoComprobantePago = "";

            calculadoMontoFavorCabecera = calcularDocumentosYCFIRelacionados(totalEgreso, documentosRelacionados, CFDIRelacionados);

            tipoComprobantePago = selectTipoComprobantePago(totalEgreso, calculadoMontoFavorCabecera, configuracion);

            return tipoComprobantePago;
        }

        /// <summary>
        /// Returns the CFDI-adjusted total minus the paid sum: positive when part is still unpaid,
        /// negative when payments exceed it. For example, totalEgreso 100 with one vigente "01"
        /// CFDI of 30 and payments of 50 and 20 gives 70 - 70 = 0. Any exception is logged and 0 is
        /// returned, the same value as an exact zero balance.
        /// </summary>
        public static double calcularDocumentosYCFIRelacionados(double totalEgreso, IEnumerable<ComprobanteDocumentoRelacionadoResult> documentosRelacionados, IEnumerable<ComprobanteCFDIRelacionadoResult> CFDIRelacionados)
        {
            double calculadoMontoFavorCabecera = 0;
            try
            {
                double calculadoDocumentosMontoFavorCabecera = calcularDocumentosRelacionados(documentosRelacionados);
                double calculadoCFDIMontoFavorCabecera = calcularCFDIRelacionados(CFDIRelacionados, totalEgreso);

                // Counts decimals of the printed value. For example, 0.1 + 0.2 prints as
                // 0.30000000000000004, which has 17 digits, so it is rounded to 15 places, becomes
                // 0.3 and is recounted as 1 digit.
                int digitosRedondear = ContarDigitoDespuesDecimal(calculadoCFDIMontoFavorCabecera);

                if (digitosRedondear >= 15)
                {
                    calculadoCFDIMontoFavorCabecera = Math.Round(calculadoCFDIMontoFavorCabecera, 15);
                    digitosRedondear = ContarDigitoDespuesDecimal(calculadoCFDIMontoFavorCabecera);
                }

                // Takes the most decimals among all non-null documents' ImportePagado, whatever
                // their status. DefaultIfEmpty(0) keeps Max from throwing on an empty list.
                int digitosDocumentos = documentosRelacionados == null ? 0 : documentosRelacionados.Select(d => d == null ? 0 : ContarDigitoDespuesDecimal(d.ImportePagado)).DefaultIfEmpty(0).Max();
                // The cap of 15 keeps Math.Round within the largest digit count it accepts; a
                // larger count would throw ArgumentOutOfRangeException.
                digitosRedondear = Math.Min(Math.Max(digitosRedondear, digitosDocumentos), 15);

                // The document sum is rounded to as many decimals as the CFDI figure or the
                // individual payments, whichever is more, so the difference carries no extra
                // floating-point noise. For example, 100.25 gives 2 digits, 60.1000000001 becomes
                // 60.1, and the result is 40.15.
                calculadoDocumentosMontoFavorCabecera =  Math.Round(calculadoDocumentosMontoFavorCabecera, digitosRedondear);

                calculadoMontoFavorCabecera = calculadoCFDIMontoFavorCabecera - calculadoDocumentosMontoFavorCabecera;

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en calcularDocumentosYCFIRelacionados | " + e.Message, src.Enum.TipoLog.LOG_INFO);
            }
            return calculadoMontoFavorCabecera;
        }


        /// <summary>
        /// Same calculation as calcularDocumentosYCFIRelacionados, except that the subtraction
        /// happens only when the CFDI-adjusted total is nonzero. For example, totalEgreso 100 with
        /// one vigente "01" CFDI of 100 and payments of 40 returns 0 here, where the other method
        /// returns -40.
        /// </summary>
        public static double calcularDocumentosYCFIRelacionadosMontoEstimado(double totalEgreso, IEnumerable<ComprobanteDocumentoRelacionadoResult> documentosRelacionados, IEnumerable<ComprobanteCFDIRelacionadoResult> CFDIRelacionados)
        {
            double calculadoMontoFavorCabecera = 0;
            try
            {
                double calculadoDocumentosMontoFavorCabecera = calcularDocumentosRelacionados(documentosRelacionados);
                double calculadoCFDIMontoFavorCabecera = calcularCFDIRelacionados(CFDIRelacionados, totalEgreso);

                int digitosRedondear = ContarDigitoDespuesDecimal(calculadoCFDIMontoFavorCabecera);

                if (digitosRedondear >= 15)
                {
                    calculadoCFDIMontoFavorCabecera = Math.Round(calculadoCFDIMontoFavorCabecera, 15);
                    digitosRedondear = ContarDigitoDespuesDecimal(calculadoCFDIMontoFavorCabecera);
                }

                int digitosDocumentos = documentosRelacionados == null ? 0 : documentosRelacionados.Select(d => d == null ? 0 : ContarDigitoDespuesDecimal(d.ImportePagado)).DefaultIfEmpty(0).Max();
                digitosRedondear = Math.Min(Math.Max(digitosRedondear, digitosDocumentos), 15);

                calculadoDocumentosMontoFavorCabecera = Math.Round(calculadoDocumentosMontoFavorCabecera, digitosRedondear);

                double absTotales = Math.Abs(calculadoCFDIMontoFavorCabecera);

                if (absTotales > 0) {
                    calculadoMontoFavorCabecera = calculadoCFDIMontoFavorCabecera - calculadoDocumentosMontoFavorCabecera;
                }


            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en calcularDocumentosYCFIRelacionadosMontoEstimado | " + e.Message, src.Enum.TipoLog.LOG_INFO);
            }
            return calculadoMontoFavorCabecera;
        }

        /// <summary>
        /// Sums ImportePagado over vigente or empty-status documents, and null or empty input gives
        /// 0. A null document or a null Status throws inside the loop; the catch logs it, and the
        /// whole sum comes back as 0 rather than the partial total.
        /// </summary>
        public static double calcularDocumentosRelacionados(IEnumerable<ComprobanteDocumentoRelacionadoResult> documentosRelacionados)
        {
            double calculadoMontoFavorCabecera = 0;
            try
            {
                // Count() enumerates the sequence once before the foreach enumerates it again, so
                // a lazily built sequence runs twice.
                if (documentosRelacionados != null && documentosRelacionados.Count() > 0)
                {
                    double montoDocumentos = 0;
                    foreach (ComprobanteDocumentoRelacionadoResult doc in documentosRelacionados)
                    {
                        if (doc.Status.ToLower() == "vigente" || doc.Status.ToLower() == "")
                        {
                            montoDocumentos += doc.ImportePagado;
                        }
                    }
                    calculadoMontoFavorCabecera = montoDocumentos;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en calcularDocumentosRelacionados | " + e.Message, src.Enum.TipoLog.LOG_INFO);
            }
            return calculadoMontoFavorCabecera;
        }


        /// <summary>
        /// Counts every character after the first '.', including any exponent characters. The
        /// value is printed with the invariant culture, and one printed without '.', such as an
        /// integer, gives 0.
        /// </summary>
        public static int ContarDigitoDespuesDecimal(double value)
        {
            bool decimalPointFound = false;
            int digitAccumulator = 0;

            string valuestr = value.ToString(CultureInfo.InvariantCulture);
            for (int i = 0; i < valuestr.Length; i++)
            {
                char ch = valuestr[i];
                if (ch == '.')
                {
                    decimalPointFound = true;
                }
                else if (decimalPointFound)
                {
                    digitAccumulator++;
                }
            }

            return digitAccumulator;
        }

        /// <summary>
        /// Folds each vigente or empty-status CFDI, in sequence order, into a running figure that
        /// starts at totalEgreso; a null or empty list returns totalEgreso unchanged. For example,
        /// 100 with an "01" of 30 and then an "02" of 10 gives 70, then 80. There is no try/catch
        /// here, so a null Status throws to the caller.
        /// </summary>
        public static double calcularCFDIRelacionados(IEnumerable<ComprobanteCFDIRelacionadoResult> comprobanteCFDIRelacionadoResults,double totalEgreso)
        {
            double calculadoMontoFavorCabecera = 0;
            calculadoMontoFavorCabecera = totalEgreso;

            if (comprobanteCFDIRelacionadoResults != null)
            {
                if (comprobanteCFDIRelacionadoResults.Count() > 0)
                {
                    foreach (ComprobanteCFDIRelacionadoResult comprobanteCFDI in comprobanteCFDIRelacionadoResults)
                    {
                        string tipoRelacion = "";

                        double totalCFDIRelacionados = 0;
                        totalCFDIRelacionados = comprobanteCFDI.Total;
                        tipoRelacion = comprobanteCFDI.TipoRelacion;

                        if (comprobanteCFDI.Status.ToLower() == "vigente" || comprobanteCFDI.Status.ToLower() == "")
                        {
                            
                            calculadoMontoFavorCabecera = calcularMontoTotalConTipoRelacion(tipoRelacion, totalCFDIRelacionados, calculadoMontoFavorCabecera);
                        }

                    }
                }
            }

            return calculadoMontoFavorCabecera;
        }


        /// <summary>
        /// Compares the remaining amount totalCalculado with totalEgreso through totalCalculoSaldo
        /// = totalEgreso - |totalCalculado|. configuracion is read only on the tolerance branches,
        /// and isConfiguracion must be exactly the lowercase string "true" for Intervalo to be
        /// used. If totalCalculado is NaN, no comparison holds and the empty string is returned.
        /// </summary>
        public static string selectTipoComprobantePago(double totalEgreso, double totalCalculado, Configuracion configuracion)
        {
            double totalCalculoSaldo = 0;
            string tipoComprobantePago = "";
            double totalCalculadoAbs = 0;

            totalCalculadoAbs = Math.Abs(totalCalculado);
            totalCalculoSaldo = totalEgreso - totalCalculadoAbs;

            // A negative remaining amount gives "3" when tolerance is on and Intervalo covers its
            // size, otherwise "4"; for example, -0.01 with Intervalo 0.05 gives "3".
            if (totalCalculado < 0)
            {
                if (configuracion.SettingsPagos.isConfiguracion == "true")
                {
                    double intervalo = Convert.ToDouble(configuracion.SettingsPagos.Intervalo);
                    double absTotales = Math.Abs(totalCalculado);

                    if (intervalo >= absTotales)
                    {
                        tipoComprobantePago = "3";
                    }
                    else
                    {
                        tipoComprobantePago = "4";
                    }
                }
                else
                {
                    tipoComprobantePago = "4";
                }
            }
            else
            {
                // A saldo of 0 means the remaining amount equals the full total; for example, 100
                // remaining of 100 gives "1". This test comes first, so a total of 0 with a
                // remaining amount of 0 also gives "1" rather than "3".
                if (totalCalculoSaldo == 0)
                {
                    tipoComprobantePago = "1";
                }
                else if (totalCalculoSaldo == totalEgreso)
                {
                    tipoComprobantePago = "3";
                }
                else if (totalCalculoSaldo > 0)
                {
                    if (configuracion.SettingsPagos.isConfiguracion == "true")
                    {
                        double intervalo = Convert.ToDouble(configuracion.SettingsPagos.Intervalo);

                        if (intervalo >= totalCalculadoAbs)
                        {
                            tipoComprobantePago = "3";
                        }
                        else
                        {
                            tipoComprobantePago = "2";
                        }
                    }
                    else
                    {
                        tipoComprobantePago = "2";
                    }
                }
                else if (totalCalculoSaldo < 0)
                {
                    if (configuracion.SettingsPagos.isConfiguracion == "true")
                    {
                        double intervalo = Convert.ToDouble(configuracion.SettingsPagos.Intervalo);
                        double absTotales = Math.Abs(totalCalculado);

                        if (intervalo >= absTotales)
                        {
                            tipoComprobantePago = "3";
                        }
                        else
                        {
                            tipoComprobantePago = "4";
                        }
                    }
                    else
                    {
                        tipoComprobantePago = "4";
                    }
                }

            }

            return tipoComprobantePago;
        }


        /// <summary>
        /// Codes "01", "03", "04" and "07" subtract the related CFDI's total and "02" adds it.
        /// "05", "06", any other code or null leave the running figure unchanged, and the result
        /// then goes through convertDoubleGlobalizationUSD.
        /// </summary>
        public static double calcularMontoTotalConTipoRelacion(string tipoRelacion, double totalCFDIRelacionados, double totalComprobanteOrigente)
        {
            double totalComprobanteError = totalComprobanteOrigente;

            switch (tipoRelacion)
            {
                case "01":
                    totalComprobanteError = totalComprobanteOrigente - totalCFDIRelacionados;
                    break;
                case "02":
                    totalComprobanteError = totalComprobanteOrigente + totalCFDIRelacionados;
                    break;
                case "03":
                    totalComprobanteError =  totalComprobanteOrigente - totalCFDIRelacionados;
                    break;
                case "04":
                    totalComprobanteError = totalComprobanteOrigente - totalCFDIRelacionados;
                    break;
                case "05":
                    totalComprobanteError = totalComprobanteOrigente;
                    break;
                case "06":
                    totalComprobanteError = totalComprobanteOrigente;
                    break;
                case "07":
                    totalComprobanteError = totalComprobanteOrigente - totalCFDIRelacionados;
                    break;
            }
            return convertDoubleGlobalizationUSD(totalComprobanteError);
        }

        /// <summary>
        /// Non-negative values are printed in fixed-point form with up to 339 optional decimals and
        /// parsed back with only a decimal point allowed. That style accepts no sign, so negatives
        /// skip this step and are returned as given. Zero, including negative zero, comes back as
        /// 0.0.
        /// </summary>
        public static double convertDoubleGlobalizationUSD(double numerico)
        {
            double convertido = 0;

            if (numerico >= 0)
            {
                // Sets the culture on the current thread and does not restore it, so later
                // culture-dependent formatting and parsing on the same thread use the invariant
                // culture.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // '#' places print digits only as needed, so 1E-05 comes out as 0.00001 and 100 as
                // 100 with no decimal point.
                string numero = numerico.ToString("0."+new string('#', 339));
                convertido = numerico != 0 ? Double.Parse(numero, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo) : 0.0;
            }
            else {
                convertido = numerico;
            }

            return convertido;
        }

    }
}
