/*
 * Maps subcontracting data to V12SubContrataciones: the labor RFC and the time percentage, the
 * latter stored as a string. It belongs to an Empleado through IdGuidEmpleado, which, like UUID,
 * runs through ConvertToLower.UUID on set and get, as Empleado does with its own IdGuidEmpleado.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12SubContrataciones")]
    public class SubContratacion
    {
        [Key]
        public int IdSubContratacion { get; set; }
        public string RFCLaboral { get; set; }
        public string PorcentajeTiempo { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidEmpleado { get => ConvertToLower.UUID(idGuidEmpleado); set => idGuidEmpleado = ConvertToLower.UUID(value); }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidEmpleado;
    }
}
