namespace Common.src.Utilerias.Consultas.BusquedaAlias
{
    /// <summary>
    /// Columns of the payment receipts listing (table ComprobantesPagos): [0] the heading shown to
    /// the user, [1] the column name.
    /// </summary>
    public class ColumnasPago
    {
        public static readonly string[] UUID = { "UUID", "UUID" };
        public static readonly string[] Serie = { "Serie", "Serie" };
        public static readonly string[] Folio = { "Folio", "Folio" };
        public static readonly string[] TipoComprobante = { "Tipo de Comprobante", "TipoComprobante" };
        public static readonly string[] Status = { "Estatus", "Status" };
        public static readonly string[] Movimiento = { "Movimiento", "Movimiento" };
        public static readonly string[] RFCEmisor = { "RFC Emisor", "RFCEmisor" };
        public static readonly string[] RFCReceptor = { "RFC Receptor", "RFCReceptor" };
        public static readonly string[] Fecha = { "Fecha Emisión", "Fecha" };
    }
}
