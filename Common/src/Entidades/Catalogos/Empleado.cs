/*
 * Catalogue row for an employee in table Empleados, keyed by the integer IdEmpleado. The blacklist
 * flag is text, and OrigenProcedencia starts as an empty string rather than null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Catalogos
{
    [Table("Empleados")]
    public class Empleado
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int IdEmpleado { get; set; }
        public string RFC { get; set; }
        public string RazonSocial { get; set; }
        public DateTime FechaPrimeraFactura { get; set; }
        public DateTime FechaUltimaFactura { get; set; }
        public string IsBlackList { get; set; }
        public string OrigenProcedencia { get; set; } = "";
    }
}
