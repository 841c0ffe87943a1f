/*
 * Maps a V12AccionesTitulos row: an integer key, three text values and two identifier strings,
 * IdGuidPercepcion and UUID. Both identifier properties run ConvertToLower.UUID on every write and
 * again on every read.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AccesoDatos.Entities.Nomina.Nomina12
{
    [Table("V12AccionesTitulos")]
    public class AccionTitulo
    {
        [Key]
        public int IdAccionesTitulos { set; get; }

        public string ValorMercado { set; get; }
        public string PrecioAlOtorgarse { set; get; }
        public string Procedencia { set; get; }

        private string idGuidPerepcion;
        public string IdGuidPercepcion
        {
            set => idGuidPerepcion = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidPerepcion);
        }

        private string uuid;

        /// <summary>
        /// Validation rejects a missing UUID and any UUID longer than 36 characters.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            set => uuid = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(uuid);
        }
    }
}
