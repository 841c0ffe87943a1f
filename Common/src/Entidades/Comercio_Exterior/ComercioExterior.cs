/*
 * Header row of the comercioExterior table, carrying operation codes, a USD exchange rate and
 * total, and links to a voucher by IdGuidComprobante and UUID. Its own id is the parent key that
 * the emisores, receptores, destinatarios, propietarios and mercancía classes point to through
 * their IdGuidComercioExterior properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{
    [Table("comercioExterior")]
    public class ComercioExterior
    {
        public string Version { get; set; }

        /// <summary>
        /// Backed by the public field idGuidComercioExterior declared below; the property converts
        /// through Utilerias.ConvertToLower.UUID on both set and get.
        /// </summary>
        public string IdGuidComercioExterior
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioExterior); }
            set { idGuidComercioExterior = Utilerias.ConvertToLower.UUID(value); }
        }

        public string MotivoTraslado { get; set; }

        public string TipoOperacion { get; set; }

        public string ClaveDePedimento { get; set; }

        public string CertificadoOrigen { get; set; }

        public string NumeroCertificadoOrigen { get; set; }

        public string NumeroExportadorConfiable { get; set; }

        public string Incoterm { get; set; }

        public string Subdivision { get; set; }

        public string Observaciones { get; set; }

        public double TipoCambioUSD { get; set; }

        public double TotalUSD { get; set; }

        /// <summary>
        /// Unlike UUID, this voucher link is stored as given, with no conversion.
        /// </summary>
        public string IdGuidComprobante { get; set; }
        public string idGuidComercioExterior;
        public string uuid;

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return Utilerias.ConvertToLower.UUID(uuid); }
            set { uuid = Utilerias.ConvertToLower.UUID(value); }
        }
        

        public string Procedencia { get; set; }
    }
}
