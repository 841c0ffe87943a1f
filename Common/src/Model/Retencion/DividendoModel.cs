/*
 * Holds the dividend complement of a withholding document, keyed by UUID and its own GUID:
 * remittance proportion, dividend and company type codes, and ISR credited or withheld in Mexico
 * and abroad, along with accumulated dividend amounts, as doubles.
 */
using Common.src.Model;
using System;

namespace Common.src.Model.Retencion
{
    public class DividendoModel
    {
        public string UUID { get; set; }
        public string IdGuidDividendo { get; set; }
        public double ProporcionRem { get; set; }
        public string CveTipDivOUtil { get; set; }
        public string TipoSocDistrDiv { get; set; }
        public double MontISRAcredRetMexico { get; set; }
        public double MontISRAcredRetExtranjero { get; set; }
        public double MontRetExtDivExt { get; set; }
        public double MontISRAcredNal { get; set; }
        public double MontDivAcumNal { get; set; }
        public double MontDivAcumExt { get; set; }
        public string Version { get; set; }
        public string Procedencia { get; set; }
    }
}
