/*
 * Maps one perception line to V11Percepcion with type, code, concept and taxed and exempt amounts;
 * its IdGuidPercepciones column also appears in Percepciones, which holds the totals.
 */
namespace AccesoDatos.Entities.Nomina.Nomina11
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V11Percepcion")]
    public class Percepcion
    {
        [Key]
        public int IdPercepcion { get; set; }
        public string TipoPercepcion { get; set; }
        public string Clave { get; set; }
        public string Concepto { get; set; }
        public double ImporteGravado { get; set; }
        public double ImporteExento { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidPercepciones { get; set; }
        /// <summary>
        /// Same ConvertToLower.UUID pass on both read and write as the other version 1.1 entities.
        /// </summary>
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
    }
}
