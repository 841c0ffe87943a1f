/*
 * Plain settable data for one employee. Every value starts at its type's default, so strings and
 * SubContrataciones are null and the two salary amounts are 0 until assigned.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Nomina._1_2
{
    /// <summary>
    /// The employee (Receptor) of a Nómina 1.2 receipt (entity
    /// AccesoDatos.Entities.Nomina.Nomina12.Empleado) with its subcontracting rows.
    /// </summary>
    public class EmpleadoModel
    {
        public string UUID { get; set; }
        public string IdGuidEmpleado { get; set; }
        public string IdGuidNomina { get; set; }
        public string CURP { get; set; }
        public string NumeroSeguridadSocial { get; set; }
        /// <summary>
        /// Nullable, so a missing start date stays null instead of becoming DateTime.MinValue.
        /// </summary>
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
        /// <summary>
        /// The class never creates this list; readers must allow for null when no subcontracting
        /// rows were set.
        /// </summary>
        public List<SubContratacionModel> SubContrataciones { get; set; }
        public string Procedencia { get; set; }
    }
}
