/*
 * Flat row for one comprobante, mixing invoice header fields, payment-complement fields and status
 * dates in a single type. Text values, including dates, exchange rates, Conceptos and
 * CFDIS_Relacionados, are strings, while amounts such as SubTotal, Total, Monto and the IVA totals
 * are doubles that default to 0.
 */
namespace Common.src.Model.Norvinix
{
    public class ComprobanteNorvinixModel
    {
        public string Version { get; set; }
        public string Tipo { get; set; }
        public string UUID { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string Tipo_Descarga { get; set; }
        public string RFC_Emisor { get; set; }
        public string Nombre_Emisor { get; set; }
        public string Regimen_Emisor { get; set; }
        public string RFC_Receptor { get; set; }
        public string Nombre_Receptor { get; set; }
        public string Regimen_Receptor { get; set; }
        public string CP_Receptor { get; set; }
        public string Lugar_Expedicion { get; set; }
        public string CP { get; set; }
        public string Metodo_Pago { get; set; }
        public string Forma_Pago { get; set; }
        public string Uso { get; set; }
        public string Moneda { get; set; }
        public string Tipo_de_Cambio { get; set; }
        public string UUID_Sustitucion { get; set; }
        public string CFDIS_Relacionados { get; set; }
        public string Exportacion { get; set; }
        public string Conceptos { get; set; }
        public double SubTotal { get; set; }
        public double Impuestos_Transladados { get; set; }
        public double Impuestos_Retenidos { get; set; }
        public double Total { get; set; }
        /// <summary>
        /// Unset values stay null for these strings and 0 for Monto and MontoTotalPagos, so 0 alone
        /// cannot tell a zero payment from a missing one.
        /// </summary>
        public string FechaPago { get; set; }
        public string FormaDePagoP { get; set; }
        public string MonedaP { get; set; }
        public string TipoCambioP { get; set; }
        public double Monto { get; set; }
        public string CtaBeneficiario { get; set; }
        public string CtaOrdenante { get; set; }
        public string NumOperacion { get; set; }
        public double MontoTotalPagos { get; set; }
        /// <summary>
        /// IVA totals split by the 16 and 8 rates, base and tax amount kept apart; as doubles,
        /// summing them can show binary rounding, such as 0.1 + 0.2 giving 0.30000000000000004.
        /// </summary>
        public double TotalTrasladosBaseIVA16 { get; set; }
        public double TotalTrasladosImpuestoIVA16 { get; set; }
        public double TotalTrasladosBaseIVA8 { get; set; }
        public double TotalTrasladosImpuestoIVA8 { get; set; }
        public string Estatus { get; set; }
        public string Fecha_Emision { get; set; }
        public string Fecha_Timbrado { get; set; }
        public string Fecha_Cancelacion { get; set; }
        public string Operaciones_Existentes { get; set; }
        public string No_Localizado { get; set; }



    }
}
