/*
 * Maps perception totals to V11Percepciones, keyed by IdPercepciones, and sits between Nomina11,
 * reached through IdGuidNomina, and the Percepcion lines sharing its IdGuidPercepciones. Only UUID
 * passes through ConvertToLower.UUID; both IdGuid properties are stored as assigned.
 */
namespace AccesoDatos.Entities.Nomina.Nomina11
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V11Percepciones")]
    public class Percepciones
    {
        [Key]
        public int IdPercepciones { get; set; }
        public double TotalGravado { get; set; }
        public double TotalExento { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidPercepciones { get; set; }
        public string IdGuidNomina { get; set; }

        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        private string uuid;
    }
}
