/*
 * Maps one deduction line to the V11Deduccion table, keyed by IdDeduccion, with its type, code,
 * concept and taxed and exempt amounts; IdGuidDeducciones is a column it shares with Deducciones.
 */
namespace AccesoDatos.Entities.Nomina.Nomina11
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V11Deduccion")]
    public class Deduccion
    {
        [Key]
        public int IdDeduccion { get; set; }
        public string TipoDeduccion { get; set; }
        public string Clave { get; set; }
        public string Concepto { get; set; }
        public double ImporteGravado { get; set; }
        public double ImporteExento { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidDeducciones { get; set; }
        /// <summary>
        /// Both the setter and the getter pass the value through ConvertToLower.UUID, so a read
        /// returns that method's output rather than the raw assigned text.
        /// </summary>
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        private string uuid;
    }
}
