/*
 * Custom report levels: the comprobante alone, or joined with its concepts, payroll, payments or
 * related CFDIs.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoReportePersonalizado
    {
        NivelComprobante,
        NivelComprobanteConcepto,
        NivelComprobanteNomina,

        NivelComprobantePagos,
        NivelComprobanteCFDIRelacionados
    }

}
