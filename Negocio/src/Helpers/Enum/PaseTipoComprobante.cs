using Common.src.Utilerias.CFDI;

namespace Common.src.Enum
{
    /// <summary>
    /// Converts the type of a voucher between the SAT key (I, E, T, N, P) and its description
    /// (TipoComprobanteUtil). The key also comes written out, as CFDI 3.2 writes it ("ingreso").
    /// </summary>
    public static class PaseTipoComprobante
    {
        /// <summary>
        /// The SAT key of a type given as key or as word; any other text is returned as given.
        /// </summary>
        public static string parseCadenaToClave(string tipo)
        {
            if (tipo == null)
            {
                return null;
            }
            switch (tipo.Trim().ToUpper())
            {
                case "I": case "INGRESO": return "I";
                case "E": case "EGRESO": return "E";
                case "T": case "TRASLADO": return "T";
                case "N": case "NOMINA": case "NÓMINA": return "N";
                case "P": case "PAGO": return "P";
                default: return tipo.Trim();
            }
        }

        /// <summary>
        /// The description of a SAT key (or of the written-out type); any other text is returned
        /// as given.
        /// </summary>
        public static string parseSATtoTipoComprobanteSqlDescripcion(string tipo)
        {
            switch (parseCadenaToClave(tipo))
            {
                case "I": return TipoComprobanteUtil.INGRESO;
                case "E": return TipoComprobanteUtil.EGRESO;
                case "T": return TipoComprobanteUtil.TRASLADO;
                case "N": return TipoComprobanteUtil.NOMINA;
                case "P": return TipoComprobanteUtil.PAGO;
                default: return tipo;
            }
        }
    }
}
