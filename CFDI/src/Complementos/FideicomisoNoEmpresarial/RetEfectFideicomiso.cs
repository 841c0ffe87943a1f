/*
 * Holds MontRetRelPagFideic, a double defaulting to 0, and DescRetRelPagFideic, a string
 * defaulting to null, as auto-properties. The set and get methods go through those same
 * properties, so both routes read and write one value, and each setter returns what it stored.
 */
namespace CFDI.src.Complementos.FideicomisoNoEmpresarial
{
    public class RetEfectFideicomiso
    {
        public double MontRetRelPagFideic { get; set; }
        public string DescRetRelPagFideic { get; set; }

        public string setDescRetRelPagFideic(string DescRetRelPagFideic)
        {
            return this.DescRetRelPagFideic = DescRetRelPagFideic;
        }

        public string getDescRetRelPagFideic()
        {
            return this.DescRetRelPagFideic;
        }

        public double setMontRetRelPagFideic(double MontRetRelPagFideic)
        {
            return this.MontRetRelPagFideic = MontRetRelPagFideic;
        }

        public double getMontRetRelPagFideic()
        {
            return this.MontRetRelPagFideic;
        }
    }
}
