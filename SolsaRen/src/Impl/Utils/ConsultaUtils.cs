/*
 * Offers static helpers for building queries: the two validators throw a plain Exception with a
 * fixed message when the credentials are null, and the three getBusqueda methods turn an enum
 * value into the text sent to the service, which is its member name.
 */
using System;

namespace SolsaRen.src.Impl.Utils
{
    /// <summary>
    /// Credential checks and the texts the service expects for the search filters.
    /// </summary>
    public class ConsultaUtils
    {
        public static String MENSAJE_CREDENCIALES_CS = "No se han establecido las credenciales del contracto";
        public static String MENSAJE_CREDENCIALES_SAT = "No se han establecido las credenciales del SAT";

        /// <summary>
        /// Checks only for null; an empty user or password passes.
        /// </summary>
        public static void validarCredencialesCS(Credenciales credenciales)
        {
            if (credenciales == null)
                throw new Exception(MENSAJE_CREDENCIALES_CS);
        }

        public static void validarCredencialesSAT(Credenciales credenciales)
        {
            if (credenciales == null)
                throw new Exception(MENSAJE_CREDENCIALES_SAT);
        }

        /// <summary>
        /// ToString gives the member name, so renaming a member changes the text sent; an undefined
        /// numeric value gives its number as text.
        /// </summary>
        public static string getBusquedaConsultaEnum(Common.Enum.Movimiento movimiento)
        {
            return movimiento.ToString();
        }

        public static string getBusquedaStatusEnum(Common.Enum.Status status)
        {
            return status.ToString();
        }

        public static string getBusquedaComplementoEnum(ComplementoCFDI.Complementos complemento)
        {
            return complemento.ToString();
        }
    }
}
