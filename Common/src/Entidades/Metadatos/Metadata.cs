/*
 * Holds one document's metadata record for the Metadatos table. Its data-annotation rules reject a
 * missing issuer, receiver, certifier, type, status or UUID before saving. The UUID text goes
 * through ConvertToLower.UUID on write and on read, and FechaProcesado is stamped when the object
 * is built, so a caller only fills the parsed fields.
 */
using Common.src.Utilerias;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Metadatos
{
    [Table("Metadatos")]
    public class Metadata
    {
        private string uuid;
        [Key]
        public int idMetadata { get; set; }
        [Required(ErrorMessage ="El RFC Emisor de los metadatos requerido")]
        public string RFCEmisor { get; set; }

        [Required(ErrorMessage = "La razón social del Emisor de los metadatos es requerido")]
        public string RazonSocialEmisor { get; set; }
        
        [Required(ErrorMessage = "El RFC del Receptor de los metadatos es requerido")]
        public string RFCReceptor {get;set;}

        [Required(ErrorMessage = "La razón social del Receptor de los metadatos es requerido")]
        public string RazonSocialReceptor { get; set; }

        /// <summary>
        /// Required on a non-nullable DateTime never fails, because a DateTime is never null; an
        /// unset value of DateTime.MinValue passes the check, and the same holds for
        /// FechaCertificacion and the double Total.
        /// </summary>
        [Required(ErrorMessage = "La fecha de emisón de los metadtos es requerido")]
        public DateTime FechaEmision {get;set;}

        [Required(ErrorMessage = "La fecha de certificación de los metadatos es requerido")]
        public DateTime FechaCertificacion {get;set;}

        [Required(ErrorMessage = "El PacCertificador de los metadatos es requerido")]
        public string PACCertificador { get; set; }

        [Required(ErrorMessage = "El importe Total de los metadastos es requerido")]
        public double Total {get;set;}

        [Required(ErrorMessage = "El tipo de los metadatos es requerido")]
        public string Tipo { get; set; }

        [Required(ErrorMessage = "El Stastus de los metadatos es requerido")]
        public string Status { get; set; }

        public string URL { get; set; }
        /// <summary>
        /// The cancellation fields from here down are unvalidated strings and stay null unless set.
        /// </summary>
        public string FechaCancelacion { get; set; }
        public string Motivo { get; set; }
        public string UUIDSutitucion { get; set; }
        public string Cancelable { get; set; }
        public string EstatusCancelacion { get; set; }

        [Required(ErrorMessage = "El UUID de la metadatos es requerido")]
        public string UUID
        {
            // Both accessors call ConvertToLower.UUID, so the getter applies it again to text the
            // setter already converted.
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; } 
        /// <summary>
        /// The initializer takes local time at construction, and any later assignment, such as
        /// loading a stored row, replaces it.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = System.DateTime.Now;
    }

}
