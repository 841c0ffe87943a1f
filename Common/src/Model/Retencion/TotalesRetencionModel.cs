/*
 * Holds the totals of a withholding document: operation, taxed, exempt and withheld amounts,
 * bimonthly profit and the matching ISR, plus its list of withheld taxes.
 */
using System.Collections.Generic;

namespace Common.src.Model.Retencion
{
    public class TotalesRetencionModel
    {
        public string UUID { get; set; }
        private string IdGuidTotalesRetencion { get; set; }
        public double MontoTotOperacion { get; set; }
        public double MontoTotGrav { get; set; }
        public double MontoTotExent { get; set; }
        public double MontoTotRet { get; set; }
        public double UtilidadBimestral { get; set; }
        public double ISRCorrespondiente { get; set; }
        public string Procedencia { get; set; }
        /// <summary>
        /// ImpuestosRetenidos is a public field that gets a new empty list for each instance, so
        /// rows can be added at once without a null check.
        /// </summary>
        public List<TotalesRetencionImpuestoRetenidoModel> ImpuestosRetenidos = new List<TotalesRetencionImpuestoRetenidoModel>();
    }
}
