/*
 * Maps an other-payment line to V12OtrosPagos with type, code, concept and amount, linked to
 * Nomina12 through IdGuidNomina. Its own IdGuidOtroPago is the value SubsidioAlEmpleo stores to
 * attach subsidy data to it. All three identifier properties keep private backing fields and pass
 * through ConvertToLower.UUID on read and write.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("V12OtrosPagos")]
    public class OtroPago
    {
        [Key]
        public int IdOtroPago { get; set; }
        public string IdGuidOtroPago { get => ConvertToLower.UUID(idGuidOtroPago); set => idGuidOtroPago = ConvertToLower.UUID(value); }
        public string TipoOtroPago { get; set; }
        public string Clave { get; set; }
        public string Concepto { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidNomina { get => ConvertToLower.UUID(idGuidNomina); set => idGuidNomina = ConvertToLower.UUID(value); }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidNomina;
        private string idGuidOtroPago;
    }
}
