/*
 * Plain data record of one perception line in a 1.1 payroll, with separate taxable and exempt
 * amounts that PercepcionesModel adds up.
 */
using System;

namespace Common.src.Model.Nomina._1_1
{
    public class PercepcionModel
    {
        public String UUID { get; set; }
        public String TipoPercepcion { get; set; }
        public String Clave { get; set; }
        public Double ImporteGravado { get; set; }
        public Double ImporteExento { get; set; }
        public String Concepto { get; set; }
        public String Procedencia { get; set; }
    }
}
