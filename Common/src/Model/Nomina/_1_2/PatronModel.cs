/*
 * Plain data record of a 1.2 payroll's issuer, linked to the payroll by IdGuidNomina, carrying an
 * EntidadSNCFModel that points back to it through IdGuidPatron.
 */
using System;

namespace Common.src.Model.Nomina._1_2
{
    public class PatronModel
    {
        public String UUID { get; set; }
        public String Curp { get; set; }
        public String RegistroPatronal { get; set; }
        public String RFCPatronOrigen { get; set; }
        public EntidadSNCFModel EntidadSNCFModel { get; set; }
        public string Procedencia { get; set; }

        public  string IdGuidPatron { get; set; }
        public  string IdGuidNomina { get; set; }
    }
}
