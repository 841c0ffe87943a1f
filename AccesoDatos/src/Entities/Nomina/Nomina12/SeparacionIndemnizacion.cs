/*
 * Maps severance data to V12SeparacionIndemnizacion: total paid, years of service, last ordinary
 * monthly salary and cumulative and non-cumulative income. It attaches to a Percepciones row
 * through IdGuidPercepciones, kept in the idGuidPerepciones field and passed through
 * ConvertToLower.UUID just like UUID.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12SeparacionIndemnizacion")]
    public class SeparacionIndemnizacion
    {
        [Key]
        public int IdSeparacionIndemizacion { get; set; }
        public double TotalPagado { get; set; }
        /// <summary>
        /// An int, so fractional years of service cannot be stored.
        /// </summary>
        public int NumeroAnoServicio { get; set; }
        public double UltimoSueldoMensualOrdinario { get; set; }
        public double IngresoAcomulable { get; set; }
        public double IngresoNoAcoumulable { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidPercepciones { get => ConvertToLower.UUID(idGuidPerepciones); set => idGuidPerepciones = ConvertToLower.UUID(value); }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidPerepciones;
    }
}
