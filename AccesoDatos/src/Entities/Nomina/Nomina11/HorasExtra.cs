/*
 * Maps an overtime entry to V11HorasExtra with days, hour type, hours and amount paid, and holds
 * IdGuidNomina, the same column Nomina11 has. Days and hours are strings; only the amount is a
 * double.
 */
namespace AccesoDatos.Entities.Nomina.Nomina11
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V11HorasExtra")]
    public class HorasExtra
    {
        [Key]
        public int IdHoraExtra { get; set; }
        public string Dias { get; set; }
        public string TipoHoras { get; set; }
        public string HoraExtra { get; set; }
        public double ImportePagado { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidNomina { get; set; }
        /// <summary>
        /// UUID goes through ConvertToLower.UUID on assignment and again on every read.
        /// </summary>
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        private string uuid;
    }
}
