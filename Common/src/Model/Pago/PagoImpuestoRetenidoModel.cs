/*
 * Plain record of one withheld tax on a payment, holding the tax code as text and the amount.
 */
using System;

namespace Common.src.Model.Pago
{
    public class PagoImpuestoRetenidoModel
    {
        public String UUID { get; set; }
        public String Impuesto { get; set; }
        public Double Importe { get; set; }
        public string Procedencia { get; set; }

    }
}
