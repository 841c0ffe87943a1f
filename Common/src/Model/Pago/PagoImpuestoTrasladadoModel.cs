/*
 * Plain record of one transferred tax on a payment; the rate TasaCouta is a string, while base and
 * amount are Doubles.
 */
using System;

namespace Common.src.Model.Pago
{
    public class PagoImpuestoTrasladadoModel
    {
        public String UUID { get; set; }
        public String Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public String TasaCouta { get; set; }
        public Double Importe { get; set; }
        public Double Base { get; set; }
        public string Procedencia { get; set; }

    }
}
