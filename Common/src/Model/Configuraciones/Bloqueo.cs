using Common.src.Clave;

namespace Common.src.Model.Configuraciones
{
    /// <summary>
    /// Blocking of invoices by type and direction for the companies listed in EmpresasUsadas
    /// (stored encrypted). Blocking is off until IsActivar is set.
    /// </summary>
    public class Bloqueo
    {
        public string IsActivar { get; set; } = SeguridadComprobante.ISFALSE;
        public string Ingreso { get; set; } = SeguridadComprobante.INGRESO_FALSE;
        public string Egreso { get; set; } = SeguridadComprobante.EGRESO_FALSE;
        public string Traslado { get; set; } = SeguridadComprobante.TRASLADO_FALSE;
        public string Pago { get; set; } = SeguridadComprobante.PAGO_FALSE;
        public string Nomina { get; set; } = SeguridadComprobante.NOMINA_FALSE;
        public string Retencion { get; set; } = SeguridadComprobante.RETENCION_FALSE;
        public string IsEmitido { get; set; } = SeguridadComprobante.EMITIDO_FALSE;
        public string IsRecibido { get; set; } = SeguridadComprobante.RECIBIDO_FALSE;
        public string IsImpuestosRetenidosIVA { get; set; } = "false";
        public string EmpresasUsadas { get; set; } = "";
    }
}
