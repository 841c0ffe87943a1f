/*
 * Maps version 1.2 employee data to V12Empleados: identity, social security number, contract,
 * schedule, regime, department, bank account and salary figures. Three identifier properties,
 * IdGuidEmpleado, IdGuidNomina and UUID, each keep their value in a private backing field and run
 * it through ConvertToLower.UUID on both set and get. SubContratacion refers to this entity
 * through IdGuidEmpleado, and IdGuidNomina matches the same column on Nomina12.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12Empleados")]
    public class Empleado
    {
        public string IdGuidEmpleado { get => ConvertToLower.UUID(idGuidEmpleado); set => idGuidEmpleado = ConvertToLower.UUID(value); }
        public string CURP { get; set; }
        public string NumeroSeguridadSocial { get; set; }
        public DateTime? FechaInicioRelacionLaboral { get; set; }
        public string Antiguedad { get; set; }
        public string TipoContracto { get; set; }
        public string Sindicalizado { get; set; }
        public string TipoJornada { get; set; }
        public string TipoRegimen { get; set; }
        public string NumeroEmpleado { get; set; }
        public string Departamento { get; set; }
        public string Puesto { get; set; }
        public string RiesgoPuesto { get; set; }
        public string PeriodicidadPago { get; set; }
        public string Banco { get; set; }
        public string CuentaBancario { get; set; }
        public double SalarioBaseCoutaAportacion { get; set; }
        public double SalarioDiarioIntegrado { get; set; }
        public string ClaveEntidadFederativa { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidNomina { get => ConvertToLower.UUID(idGuidNomina); set => idGuidNomina = ConvertToLower.UUID(value); }

        /// <summary>
        /// Required rejects a null or empty UUID with the Spanish message and StringLength caps it
        /// at 36 characters, the length of a hyphenated GUID; both apply only when DataAnnotations
        /// validation runs.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidNomina;
        private string idGuidEmpleado;
    }
}
