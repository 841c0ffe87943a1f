/*
 * Maps a version 1.2 disability entry to V12Incapacidades with days, type and ImporteMonetario,
 * linked to Nomina12 through IdGuidNomina. Both IdGuidNomina and UUID go through
 * ConvertToLower.UUID on write and read, the same way Nomina12 handles its own IdGuidNomina.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12Incapacidades")]
    public class Incapacidad
    {
        [Key]
        public int IdIncapacidad { get; set; }
        public string DiasIncapacidad { get; set; }
        public string TipoIncapacidad { get; set; }
        public double ImporteMonetario { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidNomina { get => ConvertToLower.UUID(idGuidNomina); set => idGuidNomina = ConvertToLower.UUID(value); }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidNomina;
    }
}
