/*
 * Maps resource origin data to V12EntidadSNCF, keyed by IdEntidadSNCF, and refers to an employer
 * both by the integer IdPatron and by the IdGuidPatron string. MontoRecursoPropio is held as a
 * string, not a number.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12EntidadSNCF")]
    public class EntidadSNCF
    {
        [Key]
        public int IdEntidadSNCF { get; set; }
        public string IdGuidPatron { get => ConvertToLower.UUID(idGuidPatron); set => idGuidPatron = ConvertToLower.UUID(value); }
        public string OrigenRecurso { get; set; }
        public string MontoRecursoPropio { get; set; }
        public string Procedencia { get; set; }
        public int IdPatron { get; set; }


        /// <summary>
        /// Validation fails when UUID is null or empty or longer than 36 characters.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidPatron;
    }
}
