/*
 * Maps a V12HorasExtra row: Dia, TipoHora and HoraExtra as strings, a double paid amount and a
 * source, keyed by an integer. IdGuidPercepcion and UUID go through ConvertToLower.UUID on both
 * set and get.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AccesoDatos.Entities.Nomina.Nomina12
{
    [Table("V12HorasExtra")]
    public class HorasExtra
    {
        [Key]
        public int IdHoraExtra { set; get; }

        public string Dia { set; get; }
        public string TipoHora { set; get; }
        /// <summary>
        /// HoraExtra is stored as text, so any numeric use must parse it first.
        /// </summary>
        public string HoraExtra { set; get; }
        public double ImportePagado { set; get; }
        public string Procedencia { set; get; }

        private string idGuidPerepcion;

        public string IdGuidPercepcion
        {
            set => idGuidPerepcion = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidPerepcion);
        }

        private string uuid;

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            set => uuid = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(uuid);
        }
    }
}
