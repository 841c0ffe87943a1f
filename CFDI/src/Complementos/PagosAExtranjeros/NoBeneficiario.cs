/*
 * Holds three strings for the NoBeneficiario case: PaisDeResidParaEfecFisc, ConceptoPago and
 * DescripcionConcepto, each null until set. The setters store and return the argument, and the
 * getters read it back. ConceptoPago and DescripcionConcepto share names with fields of
 * Beneficiario but are separate storage.
 */
namespace CFDI.src.Complementos.PagosAExtranjeros
{
    public class NoBeneficiario
    {
        public string PaisDeResidParaEfecFisc;
        public string ConceptoPago;
        public string DescripcionConcepto;

        public string setPaisDeResidParaEfecFisc(string PaisDeResidParaEfecFisc)
        {
            return this.PaisDeResidParaEfecFisc = PaisDeResidParaEfecFisc;
        }

        public string getPaisDeResidParaEfecFisc()
        {
            return this.PaisDeResidParaEfecFisc;
        }

        public string setConceptoPago(string ConceptoPago)
        {
            return this.ConceptoPago = ConceptoPago;
        }

        public string getConceptoPago()
        {
            return this.ConceptoPago;
        }

        public string setDescripcionConcepto(string DescripcionConcepto)
        {
            return this.DescripcionConcepto = DescripcionConcepto;
        }

        public string getDescripcionConcepto()
        {
            return this.DescripcionConcepto;
        }
    }
}
