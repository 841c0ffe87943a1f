/*
 * Data holder for a foreign trade complement record, with one public property per stored field and
 * no behavior, copied to and from the entity by property name.
 */
namespace Common.src.Model.Comercio_Exterior
{
    /// <summary>
    /// Model of the ComercioExterior entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class ComercioExteriorModel
    {
        public string Version { get; set; }
        public string IdGuidComercioExterior { get; set; }
        public string MotivoTraslado { get; set; }
        public string TipoOperacion { get; set; }
        public string ClaveDePedimento { get; set; }
        public string CertificadoOrigen { get; set; }
        public string NumeroCertificadoOrigen { get; set; }
        public string NumeroExportadorConfiable { get; set; }
        public string Incoterm { get; set; }
        public string Subdivision { get; set; }
        public string Observaciones { get; set; }
        /// <summary>
        /// TipoCambioUSD and TotalUSD are the numeric fields; they stay 0 when unset.
        /// </summary>
        public double TipoCambioUSD { get; set; }
        public double TotalUSD { get; set; }
        public string IdGuidComprobante { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
