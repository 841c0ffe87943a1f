/*
 * Maps deduction totals, taxed and exempt, to V11Deducciones; it carries IdGuidNomina, the column
 * Nomina11 also holds, and IdGuidDeducciones, the column Deduccion rows share.
 */
namespace AccesoDatos.Entities.Nomina.Nomina11
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V11Deducciones")]
    public class Deducciones
    {
        public double TotalGravado { get; set; }
        public double TotalExento { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidDeducciones { get; set; }
        public string IdGuidNomina { get; set; }
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        private string uuid;
    }
}
