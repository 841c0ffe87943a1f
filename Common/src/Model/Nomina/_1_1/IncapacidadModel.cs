/*
 * Plain data record of one disability entry in a 1.1 payroll, linked by IdGuidNomina, with its
 * Descuento amount held as a double.
 */
using System;

namespace Common.src.Model.Nomina._1_1
{
    public class IncapacidadModel
    {
        public String UUID { get; set; }
        public string DiasIncapacidad { get; set; }
        public string TipoIncapacidad { get; set; }
        public double Descuento { get; set; }
        public string Procedencia { get; set; }
        public String IdGuidNomina { get; set; }
    }
}
