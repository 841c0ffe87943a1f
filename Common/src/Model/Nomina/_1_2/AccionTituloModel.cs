/*
 * Plain data record in the 1.2 payroll layout, linked to a perception by IdGuidPercepcion, with
 * both amounts held as strings.
 */
using System;

namespace Common.src.Model.Nomina._1_2
{
    public class AccionTituloModel
    {
        public String UUID { get; set; }
        public String ValorMercado { get; set; }
        public String PrecioAlOtorgarse { get; set; }
        
        public  String IdGuidPercepcion { get; set; }

        public  String Procedencia { get; set; }
    }
}
