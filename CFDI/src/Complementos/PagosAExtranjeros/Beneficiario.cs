/*
 * Holds the Beneficiario values of a PagosAExtranjeros complement as five public strings, each
 * null until set. The setters return what they stored.
 */
namespace CFDI.src.Complementos.PagosAExtranjeros
{
    public class Beneficiario
    {
        /// <summary>
        /// The RFC and CURP fields carry a trailing underscore while their accessors are
        /// setRFC/getRFC and setCURP/getCURP, so code that touches the fields directly must use
        /// RFC_ and CURP_.
        /// </summary>
        public string RFC_;
        public string CURP_;
        public string NomDenRazSocB;
        public string ConceptoPago;
        public string DescripcionConcepto;

        public string setRFC(string RFC_)
        {
            return this.RFC_ = RFC_;
        }

        public string getRFC()
        {
            return this.RFC_;
        }

        public string setCURP(string curp)
        {
            // Here the parameter is named curp, so the field is assigned without this.; both forms
            // write the same instance field.
            return CURP_ = curp;
        }

        public string getCURP()
        {
            return CURP_;
        }

        public string setNomDenRazSocB(string NomDenRazSocB)
        {
            return this.NomDenRazSocB = NomDenRazSocB;
        }

        public string getNomDenRazSocB()
        {
            return this.NomDenRazSocB;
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
