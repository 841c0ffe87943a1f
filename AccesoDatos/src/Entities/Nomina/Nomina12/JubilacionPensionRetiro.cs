/*
 * Maps retirement or pension payment data to V12JubilacionPensionRetiros: lump-sum total,
 * installment total, daily amount and cumulative and non-cumulative income, all as double. It
 * hangs off a Percepciones row through IdGuidPercepciones, and that row keeps a
 * TotalJubilacionPensionRetiro figure.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12JubilacionPensionRetiros")]
    public class JubilacionPensionRetiro
    {
        [Key]
        public int IdJubilacionPensionRetiro { get; set; }
        public double TotalUnaExhibicion { get; set; }
        public double TotalParcialidad { get; set; }
        public double MontoDiario { get; set; }
        public double IngresoAcomulable { get; set; }
        public double IngresoNoAcomulable { get; set; }
        public string Procedencia { get; set; }
        /// <summary>
        /// Stored in the idGuidPerepciones field and passed through ConvertToLower.UUID on both set
        /// and get.
        /// </summary>
        public string IdGuidPercepciones { get => ConvertToLower.UUID(idGuidPerepciones); set => idGuidPerepciones = ConvertToLower.UUID(value); }


        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidPerepciones;
    }
}
