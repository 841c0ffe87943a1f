/*
 * Groups paired string constants, one TRUE and one FALSE per document kind plus a generic pair.
 * Every TRUE constant is the text "true" and every FALSE constant is the text "false".
 */
namespace Common.src.Clave
{
    /// <summary>
    /// Values written to and compared with the Bloqueo settings.
    /// </summary>
    public static class SeguridadComprobante
    {
        /// <summary>
        /// Because these are const, their values are copied into calling assemblies at build time,
        /// so changing one needs those callers rebuilt.
        /// </summary>
        public const string ISTRUE = "true";
        public const string ISFALSE = "false";
        public const string INGRESO_TRUE = "true";
        public const string INGRESO_FALSE = "false";
        public const string EGRESO_TRUE = "true";
        public const string EGRESO_FALSE = "false";
        public const string TRASLADO_TRUE = "true";
        public const string TRASLADO_FALSE = "false";
        public const string PAGO_TRUE = "true";
        public const string PAGO_FALSE = "false";
        public const string NOMINA_TRUE = "true";
        public const string NOMINA_FALSE = "false";
        public const string RETENCION_TRUE = "true";
        public const string RETENCION_FALSE = "false";
        public const string EMITIDO_TRUE = "true";
        public const string EMITIDO_FALSE = "false";
        public const string RECIBIDO_TRUE = "true";
        public const string RECIBIDO_FALSE = "false";
    }
}
