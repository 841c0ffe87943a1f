/*
 * Maps a partial-construction record in parcialConstruccion and the property address it lists in
 * parcialConstruccionInmueble. Both classes have an IdGuidParcialConstruccion property, which,
 * like UUID, goes through ConvertToLower.UUID when set and when read. Each class also carries a
 * Procedencia text.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Parciales_Constrsuccion
{
    /// <summary>
    /// Unlike ParcialConstruccion, this class declares no Key property.
    /// </summary>
    [Table("parcialConstruccionInmueble")]
    public class ParcialConstruccionInmueble
    {
        private string idGuidPacialConstruccion;
        /// <summary>
        /// This backing field is public, so code that assigns it directly skips the setter's
        /// conversion, while reading UUID still applies ConvertToLower.UUID.
        /// </summary>
        public string uuid;
        public string IdGuidParcialConstruccion
        {
            get { return ConvertToLower.UUID(idGuidPacialConstruccion); }
            set { idGuidPacialConstruccion = ConvertToLower.UUID(value); }
        }
        public string Calle { get; set; }
        public string NumeroExterior { get; set; }
        public string NumeroInterior { get; set; }
        public string Colonia { get; set; }
        public string Localidad { get; set; }
        public string Referencia { get; set; }
        public string Municipio { get; set; }
        public string Estado { get; set; }
        public string CodigoPostal { get; set; }

        /// <summary>
        /// Validation reads the property through its getter, so Required and the 36-character limit
        /// apply to the value after ConvertToLower.UUID, not to the raw field.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }

    [Table("parcialConstruccion")]
    public class ParcialConstruccion
    {
        private string uuid;
        private string idGuidPacialConstruccion;

        [Key]
        public int IdParcialConstruccion { get; set; }
        public string IdGuidParcialConstruccion
        {
            get { return ConvertToLower.UUID(idGuidPacialConstruccion); }
            set { idGuidPacialConstruccion = ConvertToLower.UUID(value); }
        }
        public string version { get; set; }
        public string numeroPerLicoAut { get; set; }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        /// <summary>
        /// IdGuidComprobante is a plain auto-property and keeps its text as assigned.
        /// </summary>
        public string IdGuidComprobante { get; set; }

        public string Procedencia { get; set; }
    }
}
