/*
 * Plain data record of one overtime entry in a 1.1 payroll, linked to the payroll by IdGuidNomina;
 * days and hours are kept as strings.
 */
using System;

namespace Common.src.Model.Nomina._1_1
{
    public class HorasExtraModel
    {
        public String UUID { get; set; }
        public string Dias { get; set; }
        public String TipoHoras { get; set; }
        public String HoraExtra { get; set; }
        public Double ImportePagado { get; set; }
        public String IdGuidNomina { get; set; }
        public String Procedencia { get; set; }
    }
}
