namespace Common.src.Enum
{
    /// <summary>
    /// Column a listing is ordered by (see OrdenarLocalUtil, OrdernarSATUtil, OrdernarPagoUtil and the
    /// catalogue, black-list, metadata and combined listing builders of Negocio).
    /// </summary>
    public enum TipoOrderByListados
    {
        UUID,
        VERSION,
        RFC_EMISOR,
        RAZON_SOCIAL_EMISOR,
        RFC_RECEPTOR,
        RAZON_SOCIAL_RECEPTOR,
        FECHA_EMISION,
        TIPO_COMPROBANTE,
        SERIE,
        FOLIO,
        STATUS,
        MOVIMIENTO,
        METODO_PAGO,
        FORMA_PAGO,
        CONDICION_PAGO,
        DESCRIPCION,
        MONEDA,
        TIPO_CAMBIO,
        LUGAR_EXPEDICION,
        SUBTOTAL,
        DESCUENTOS,
        TOTAL,
        TT_IMP_RETENIDOS,
        TT_IMP_TRASLADADOS,
        PACCERTIFICADOR,
        FECHA_CANCELACION,
        FECHA_PROCESADO,
        RFC,
        RAZON_SOCIAL,
        FECHA_PRIMERA,
        FECHA_ULTIMA,
        FECHA_ACTUALIZACION,
        TIPO_PERSONA,
        FECHA_CERTIFICACION,
        PROCEDENCIA,
        FECHA_PAGO,
        UUID_PAGO,
        SERIE_DOCUMENTO,
        FOLIO_DOCUMENTO,
        IMPORTE_DOCUMENTO,
        TOTAL_DR,
        MONTO_PAGO
    }
}
