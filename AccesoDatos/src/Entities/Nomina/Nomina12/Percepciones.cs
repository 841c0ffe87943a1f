/*
 * Maps perception totals to V12Percepciones: salaries, severance, retirement, taxed and exempt. It
 * shares IdGuidPercepciones with Percepcion, SeparacionIndemnizacion and JubilacionPensionRetiro,
 * and IdGuidNomina with Nomina12. Its identifier properties read and write through
 * ConvertToLower.UUID.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12Percepciones")]
    public class Percepciones
    {
        [Key]
        public int IdPercepciones { get; set; }
        public string IdGuidPercepciones { get => ConvertToLower.UUID(idGuidPerepciones); set => idGuidPerepciones = ConvertToLower.UUID(value); }
        /// <summary>
        /// All totals are plain stored doubles; this class does not compute them from related rows.
        /// </summary>
        public double TotalSueldos { get; set; }
        public double TotalSeparacionIndemizacion { get; set; } //total pagado
        public double TotalJubilacionPensionRetiro { get; set; } //total pagado
        public double TotalGravado { get; set; }
        public double TotalExento { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidNomina { get => ConvertToLower.UUID(idGuidNomina); set => idGuidNomina = ConvertToLower.UUID(value); }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidNomina;
        private string idGuidPerepciones;
    }
}
