using System;
using Common.src.Enum;

namespace Common.Enum {
    /// <summary>
    /// Converts listing types between enum, numeric code ("1", "3", "4") and label; unknown input
    /// throws.
    /// </summary>
    public class ParseTipoListado {

        /// <summary>
        /// Any enum value outside the three listed cases, such as an integer cast to TipoListado,
        /// reaches default and throws. SAT_LOCAL, for example, returns "1".
        /// </summary>
        public static string parseTipoListadoToNumero(TipoListado tipoListado) {

            string parceo = "";

            switch (tipoListado) {
                case TipoListado.SAT_LOCAL:
                    parceo = "1";
                    break;
                case TipoListado.SAT:
                    parceo = "3";
                    break;
                case TipoListado.LOCAL:
                    parceo = "4";
                    break;
                default:
                    throw new Exception("Listado no permitido");
            }

            return parceo;
        }

        /// <summary>
        /// Both "1" (SAT - LOCAL) and "4" (LOCAL) map to LISTADO_LOCAL; only "3" gives LISTADO_SAT.
        /// </summary>
        public static TipoProcedencia parseTipoListadoToTipoProcedencia(string tipoListado) {

            // This LISTADO_SAT start value never acts as a fallback, because every path that does
            // not assign a new value throws.
            TipoProcedencia parceo = TipoProcedencia.LISTADO_SAT;

            // A null argument is not checked first, so it falls to default and throws a plain
            // Exception rather than ArgumentNullException.
            switch (tipoListado) {
                case "1":
                    parceo = TipoProcedencia.LISTADO_LOCAL;
                    break;
                case "3":
                    parceo = TipoProcedencia.LISTADO_SAT;
                    break;
                case "4":
                    parceo = TipoProcedencia.LISTADO_LOCAL;
                    break;
                default:
                    throw new Exception("Listado no permitido");
            }

            return parceo;
        }

        /// <summary>
        /// This is the inverse of parceCadenaToNumero for the three codes; for example "4" gives
        /// "LOCAL", which parceCadenaToNumero maps back to "4".
        /// </summary>
        public static string parceNumToCadena(string tipoListado) {
            string parceo = "";
            if (tipoListado == null) {
                throw new ArgumentNullException("cfdiString == null");
            }

            switch (tipoListado) {
                case "1":
                    parceo = "SAT - LOCAL";
                    break;
                case "3":
                    parceo = "SAT";
                    break;
                case "4":
                    parceo = "LOCAL";
                    break;
                default:
                    throw new Exception("Listado no permitido");
            }

            return parceo;
        }

        public static string parceCadenaToNumero(string tipoListado) {

            string parceo = "";
            if (tipoListado == null) {
                throw new ArgumentNullException("cfdiString == null");
            }

            switch (tipoListado) {
                case "SAT - LOCAL":
                    parceo = "1";
                    break;
                case "SAT":
                    parceo = "3";
                    break;
                case "LOCAL":
                    parceo = "4";
                    break;
                case "TODOS":
                    parceo = "";
                    break;
                default:
                    throw new Exception("Listado no permitido");
            }

            return parceo;
        }

        /// <summary>
        /// Matching is case-sensitive and accepts "Local" as well as "LOCAL", the label produced by
        /// parceNumToCadena.
        /// </summary>
        public static TipoListado parceCadenaToEnum(string tipoListado) {
            // This start value is overwritten on every path that returns.
            TipoListado tipo = TipoListado.SAT;
            if (tipoListado == null) {
                throw new ArgumentNullException("cfdiString == null");
            }

            switch (tipoListado) {
                case "SAT - LOCAL":
                    tipo = TipoListado.SAT_LOCAL;
                    break;
                case "SAT":
                    tipo = TipoListado.SAT;
                    break;
                case "LOCAL":
                // Only these two spellings are accepted; other casings such as "local" reach
                // default and throw.
                case "Local":
                    tipo = TipoListado.LOCAL;
                    break;
                default:
                    throw new Exception("Listado no permitido");
            }

            return tipo;
        }



    }
}
