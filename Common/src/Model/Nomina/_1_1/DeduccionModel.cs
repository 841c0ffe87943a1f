using System;

namespace Common.src.Model.Nomina._1_1
{
    /// <summary>
    /// One deduction of a Nómina 1.1 receipt, which still splits taxed and exempt amounts.
    /// </summary>
    public class DeduccionModel
    {
        public String UUID { get; set; }
        public String TipoDeduccion { get; set; }
        public String Clave { get; set; }
        public String Concepto { get; set; }
        public Double ImporteGravado { get; set; }
        public Double ImporteExento { get; set; }
        public String IdGuidDeducciones { get; set; }
        public String Procedencia { get; set; }
    }
}
