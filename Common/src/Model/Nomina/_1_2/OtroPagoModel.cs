/*
 * Describes one other-payment of a 1.2 payroll, with an optional single subsidy, a sequence of
 * subsidies and a balance compensation. UUID, the two link ids, IsOk and Procedencia are public
 * fields; the other members are properties.
 */
using System;

namespace Common.src.Model.Nomina._1_2
{
    public class OtroPagoModel
    {
        public String UUID;
        public string TipoOtroPago { get; set; }
        public string Clave { get; set; }
        public string Concepto { get; set; }
        public Double Importe { get; set; }
        public SubsidioAlEmpleoModel SubsidioAlEmpleo { get; set; }
        public Double SubsidioCausado { get; set; }

        public Double RemanenteSaldoFavor { get; set; }
        public  System.Collections.Generic.IEnumerable<SubsidioAlEmpleoModel> ListaSubsidioAlEmpleo { get; set; }
        public CompensacionSaldosFavorModel CompensacionSaldosFavor { get; set; }
        public  string IdGuidOtroPago;
        public  string IdGuidNomina;

        public bool IsOk = true;
        public string Procedencia;
    }
}
