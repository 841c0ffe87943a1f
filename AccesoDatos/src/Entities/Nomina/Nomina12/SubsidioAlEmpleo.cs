/*
 * Maps employment subsidy data to V12SubsidioEmpleo, holding the subsidy caused as a double. It
 * attaches to an OtroPago through IdGuidOtroPago, which both classes pass through
 * ConvertToLower.UUID on write and read, so the two sides store values produced the same way.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12SubsidioEmpleo")]
    public class SubsidioAlEmpleo
    {
        [Key]
        public int IdSubsidioEmpleo { get; set; }
        public double SubsidioCausado { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidOtroPago { get => ConvertToLower.UUID(idGuidOtroPago); set => idGuidOtroPago = ConvertToLower.UUID(value); }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidOtroPago;
    }
}
