/*
 * Wraps one ConceptoS string in an auto-property; setConceptoS stores and returns it, and
 * getConceptoS reads it, which is null until set.
 */
namespace CFDI.src.Complementos.FideicomisoNoEmpresarial
{
    public class IntegracEgresos
    {
        public string ConceptoS { get; set; }

        public string setConceptoS(string concepto)
        {
            return this.ConceptoS = concepto;
        }

        public string getConceptoS()
        {
            return this.ConceptoS;
        }
    }
}
