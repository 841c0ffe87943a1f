/*
 * Holds the totals of a payment complement: withholdings by tax, transferred base and tax for each
 * IVA rate named in the properties, the exempt base, and the overall amount. UUID and IdGuidPagos
 * are public fields and the rest are properties; every amount starts at 0.
 */
using System;

namespace Common.src.Model.Pago
{
    public class TotalesModel
    {
        public String UUID;
        public String IdGuidPagos;

        public Double TotalRetencionesIVA { get; set; }
        public Double TotalRetencionesISR { get; set; }
        public Double TotalRetencionesIEPS { get; set; }
        public Double TotalTrasladosBaseIVA16 { get; set; }
        public Double TotalTrasladosImpuestoIVA16 { get; set; }
        public Double TotalTrasladosBaseIVA8 { get; set; }
        public Double TotalTrasladosImpuestoIVA8 { get; set; }
        public Double TotalTrasladosBaseIVA0 { get; set; }
        public Double TotalTrasladosImpuestoIVA0 { get; set; }
        public Double TotalTrasladosBaseIVAExento { get; set; }
        public Double MontoTotalPagos { get; set; }
        public string Procedencia { get; set; }

    }
}
