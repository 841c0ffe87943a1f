/*
 * One payroll deduction report row, stored in public fields. Importe is nullable, so a missing
 * amount stays distinct from zero. Being a struct, it is copied on assignment.
 */
using System;

namespace Common.src.Model.Nomina._1_2.Reportes
{
    public struct DeduccionReporteModel
    {
        public string UUID;
        public string TipoDeduccion;
        public string Clave;
        public string Concepto;
        public Double? Importe;
        public string IdGuidDeducciones;
        public string Procedencia;
    }
}
