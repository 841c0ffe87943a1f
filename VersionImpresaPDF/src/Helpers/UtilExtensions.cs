/*
 * Adds extension-method forms that pass each call unchanged to the static NullUtil and CFDIUtil
 * methods, so layouts can write value.method() while the conversions themselves stay in one place.
 */
namespace Common.src.Utilerias
{
    /// <summary>
    /// Extension form of NullUtil.selectStringNull, as the withholding layouts call it
    /// (value.selectStringNull()).
    /// </summary>
    public static class NullUtilExtension
    {
        public static string selectStringNull(this string value)
        {
            // An extension call is a static call, so a null receiver still reaches NullUtil; what
            // null gives is up to that method.
            return NullUtil.selectStringNull(value);
        }
    }
}

namespace Common.src.Utilerias.CFDI
{
    /// <summary>
    /// Extension forms of the CFDIUtil catalogue conversions, as the withholding layouts call
    /// them (clave.convertMesesUtil()).
    /// </summary>
    public static class CFDIUtilExtension
    {
        public static string convertMesesUtil(this string cadena)
        {
            // Each method here passes the receiver straight through, so null and unknown keys give
            // whatever CFDIUtil gives for them.
            return CFDIUtil.convertMesesUtil(cadena);
        }

        public static string convertRegimenFiscalUtil(this string cadena)
        {
            return CFDIUtil.convertRegimenFiscalUtil(cadena);
        }

        public static string convertMetodoPago(this string cadena)
        {
            return CFDIUtil.convertMetodoPago(cadena);
        }

        public static string convertUsoCFDIUtil(this string cadena)
        {
            return CFDIUtil.convertUsoCFDIUtil(cadena);
        }

        public static string convertClavePagoRetencionUtil(this string cadena)
        {
            return CFDIUtil.convertClavePagoRetencionUtil(cadena);
        }

        public static string convertTipoPagoRetencionUtil(this string cadena)
        {
            return CFDIUtil.convertTipoPagoRetencionUtil(cadena);
        }

        public static string convertTipoImpuestoRetencionUtil(this string cadena)
        {
            return CFDIUtil.convertTipoImpuestoRetencionUtil(cadena);
        }
    }
}
