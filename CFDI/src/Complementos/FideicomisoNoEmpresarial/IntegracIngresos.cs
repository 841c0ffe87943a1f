/*
 * Wraps one Concepto string in an auto-property; setConcepto stores and returns it, and
 * getConcepto reads it, which is null until set.
 */
namespace CFDI.src.Complementos.FideicomisoNoEmpresarial
{
    public class IntegracIngresos
    {
        public string Concepto { get; set; }

        public string setConcepto(string concepto)
        {
            return this.Concepto = concepto;
        }

        public string getConcepto()
        {
            return this.Concepto;
        }
    }
}
