/*
 * Holds the Intereses values: a version string, three strings SistFinanciero, RetiroAORESRetInt
 * and OperFinancDerivad, and three double amounts. Every setter writes its argument to the public
 * field and returns it, and every getter reads it back, so callers may use either the methods or
 * the fields.
 */
namespace CFDI.src.Complementos.Intereses
{
    public class Intereses
    {
        /// <summary>
        /// This field is spelled in lower case as version, unlike the Version field of several
        /// sibling classes, so code that reads the field by name must use this spelling.
        /// </summary>
        public string version;
        public string SistFinanciero;
        public string RetiroAORESRetInt;
        public string OperFinancDerivad;
        /// <summary>
        /// Amounts default to 0 and accept any double, including negatives; no relation between the
        /// nominal and real amounts is enforced.
        /// </summary>
        public double MontIntNominal;
        public double MontIntReal;
        public double Perdida;

        public string setVersion(string version)
        {
            return this.version = version;
        }
        public string getVersion()
        {
            return this.version;
        }
        public string setSistFinanciero(string SistFinanciero)
        {
            // Parameters share their fields' names from here on, so this. is what directs each
            // write to the field.
            return this.SistFinanciero = SistFinanciero;
        }
        public string getSistFinanciero()
        {
            return this.SistFinanciero;
        }
        public string setRetiroAORESRetInt(string RetiroAORESRetInt)
        {
            return this.RetiroAORESRetInt = RetiroAORESRetInt;
        }
        public string getRetiroAORESRetInt()
        {
            return this.RetiroAORESRetInt;
        }
        public string setOperFinancDerivad(string OperFinancDerivad)
        {
            return this.OperFinancDerivad = OperFinancDerivad;
        }
        public string getOperFinancDerivad()
        {
            return this.OperFinancDerivad;
        }
        public double setMontIntNominal(double MontIntNominal)
        {
            return this.MontIntNominal = MontIntNominal;
        }
        public double getMontIntNominal()
        {
            return this.MontIntNominal;
        }
        public double setMontIntReal(double MontIntReal)
        {
            return this.MontIntReal = MontIntReal;
        }
        public double getMontIntReal()
        {
            return this.MontIntReal;
        }
        public double setPerdida(double Perdida)
        {
            return this.Perdida = Perdida;
        }
        public double getPerdida()
        {
            return this.Perdida;
        }
    }
}
