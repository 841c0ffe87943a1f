/*
 * Maps the version 1.1 payroll record to V11Nominas, combining employer registration, employee
 * identity, payment period, bank and job data in a single row. Its IdGuidNomina is the value that
 * HorasExtra, Incapacidad, Deducciones and Percepciones store in their own IdGuidNomina column,
 * and IdGuidComprobante points outward. Unlike Nomina12, the employee fields live here rather than
 * in a separate Empleado entity.
 */
namespace AccesoDatos.Entities.Nomina.Nomina11
{
    using Common.src.Utilerias;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("V11Nominas")]
    public class Nomina
    {
        [Key]
        public int IdNomina { get; set; }
        public string Version { get; set; }
        public string IdGuidNomina { get; set; }
        public string RegistroPatronal { get; set; }
        public string NumeroEmpleado { get; set; }
        public string CURP { get; set; }
        public string TipoRegimen { get; set; }
        public string NumeroSeguridadSocial { get; set; }
        public DateTime FechaPago { get; set; }
        public DateTime FechaInicialPago { get; set; }
        public DateTime FechaFinalPago { get; set; }
        public string NumeroDiasPagados { get; set; }
        public string Departamento { get; set; }
        public string Clabe { get; set; }
        public string Banco { get; set; }
        /// <summary>
        /// Nullable, unlike the three payment dates, which are plain DateTime and so hold
        /// DateTime.MinValue when never set.
        /// </summary>
        public DateTime? FechaInicialRelacionLaboral { get; set; }
        public string Antiguedad { get; set; }
        public string Puesto { get; set; }
        public string TipoContracto { get; set; }
        public string TipoJornada { get; set; }
        public string PeriodicidadPago { get; set; }
        public double SalarioBaseCoutaAportacion { get; set; }
        public string RiesgoPuesto { get; set; }
        public double SalarioDiarioIntegreso { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
        /// <summary>
        /// Only UUID passes through ConvertToLower.UUID here; IdGuidNomina and IdGuidComprobante
        /// are stored exactly as assigned.
        /// </summary>
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        private string uuid;
    }
}
