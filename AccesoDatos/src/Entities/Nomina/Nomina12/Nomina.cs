/*
 * Maps the version 1.2 payroll header to V12Nominas: payroll type, payment dates, days paid and
 * the totals for perceptions, deductions and other payments. Its IdGuidNomina is the value that
 * Empleado, Incapacidad, OtroPago and Percepciones store to refer to it, and IdGuidComprobante
 * links outward. Unlike Nomina11, employee details are held in Empleado.
 */
namespace AccesoDatos.Entities.Nomina.Nomina12
{
    using Common.src.Utilerias;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V12Nominas")]
    public class Nomina
    {
        [Key]
        public int IdNomina { get; set; }
        public string IdGuidNomina{ get => ConvertToLower.UUID(idGuidNomina); set => idGuidNomina = ConvertToLower.UUID(value); }
        public string Version { get; set; }
        public string TipoNomina { get; set; }
        public DateTime FechaPago { get; set; }
        public DateTime FechaInicialPago { get; set; }
        public DateTime FechaFinalPago { get; set; }
        public string NumeroDiasPagados { get; set; }
        /// <summary>
        /// The three totals are stored as given; nothing here sums them from related rows.
        /// </summary>
        public double TotalPercepciones { get; set; }
        public double TotalDeducciones { get; set; }
        public double TotalOtrosPagos { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
        private string idGuidNomina;
    }
}
