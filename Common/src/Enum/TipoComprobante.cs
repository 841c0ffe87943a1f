/*
 * Lists comprobante types: income, expense, payroll, payment and transfer.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoComprobante
    {
        INGRESO,
        EGRESO,
        NOMINA,
        PAGO,
        TRASLADO
    }
}
