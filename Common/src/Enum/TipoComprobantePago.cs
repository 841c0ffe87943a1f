/*
 * Payment status of a comprobante, with values starting at 1 and display text in Description. Zero
 * matches no member, so default(TipoComprobantePago) is not a named status.
 */
using System;
using System.ComponentModel;

namespace Common.src.Enum
{
    public enum TipoComprobantePago
    {
        [Description("SIN PAGO")]
        SIN_PAGOS = 1,
        [Description("PARCIALMENTE PAGADO")]
        PARCIALMENTE_PAGADO = 2,
        [Description("PAGADO")]
        PAGADO = 3,
        [Description("PAGO EN EXCEDENTE")]
        PAGO_EXCEDENTE = 4
    }
}
