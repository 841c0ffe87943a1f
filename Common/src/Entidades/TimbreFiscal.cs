/*
 * Entity mapped to the TimbreFiscal table that holds a receipt's fiscal stamp data: stamp time,
 * the certifying provider, seals and certificate number. It carries a receipt UUID handled through
 * ConvertToLower.UUID the same way as in DesgloceImpuestoComprobante.
 */
using System;
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("TimbreFiscal")]
    public class TimbreFiscal
    {
        /// <summary>
        /// Marked [Key], so this integer identifies the row rather than the UUID.
        /// </summary>
        [Key]
        public int IdTimbreFiscal { get; set; }

        /// <summary>
        /// Backing store for UUID. ConvertToLower.UUID runs on set and on get.
        /// </summary>
        private string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(this.uuid); set => this.uuid = ConvertToLower.UUID(value); }

        public string Version { get; set; }
        public DateTime FechaTimbrado { get; set; }
        public string RFCProveedorCertificado { get; set; }
        public string Leyenda { get; set; }
        public string SelloCFD { get; set; }
        public string NumeroCertificadoSAT { get; set; }
        public string SelloSAT { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
    }
}
