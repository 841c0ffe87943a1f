/*
 * Maps one version 1.2 perception line to V12Percepcion with type, code, concept and taxed and
 * exempt amounts. It carries its own IdGuidPercepcion plus the IdGuidPercepciones value of the
 * Percepciones row holding the totals, and all three identifier properties go through
 * ConvertToLower.UUID.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12Percepcion")]
    public class Percepcion
    {
        [Key]
        public int IdPercepcion { get; set; }
        public string IdGuidPercepcion{ get => ConvertToLower.UUID(idGuidPerepcion); set => idGuidPerepcion = ConvertToLower.UUID(value); }
        public string TipoPercepcion { get; set; }
        public string Clave { get; set; }
        public string Concepto { get; set; }
        public double ImporteGravado { get; set; }
        public double ImporteExento { get; set; }
        public string Procedencia { get; set; }

        /// <summary>
        /// These attributes sit on IdGuidPercepciones, the property they precede, so that is the
        /// one validated as required and at most 36 characters; UUID below carries none.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
		[StringLength(36)]
        public string IdGuidPercepciones { get => ConvertToLower.UUID(idGuidPerepciones); set => idGuidPerepciones = ConvertToLower.UUID(value); }
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidPerepciones;
        private string idGuidPerepcion;
    }
}
