/*
 * Maps a disability entry to V11Incapacidades with days, type and a Descuento amount stored as
 * double, referring to Nomina11 through IdGuidNomina. The version 1.2 entity names this amount
 * ImporteMonetario instead.
 */
namespace AccesoDatos.Entities.Nomina.Nomina11
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V11Incapacidades")]
    public class Incapacidad
    {
        [Key]
        public int IdIncapacidad { get; set; }
        public string DiasIncapacidad { get; set; }
        public string TipoIncapacidad { get; set; }
        public double Descuento { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidNomina { get; set; }
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        private string uuid;
    }
}
