/*
 * Plain data record tied to an other-payment by IdGuidOtroPago, holding a balance in favor, its
 * year as a string, and the remainder.
 */
using System;

namespace Common.src.Model.Nomina._1_2
{
    public class CompensacionSaldosFavorModel
    {
        public String UUID { get; set; }
        public Double SaldoFavor { get; set; }
        public String Ano { get; set; }
        public Double RemanenteSaldoFavor { get; set; }
        public string IdGuidOtroPago { get; set; }
    }
}
