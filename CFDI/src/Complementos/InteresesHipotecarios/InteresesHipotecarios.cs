/*
 * Holds the InteresesHipotecarios values: three strings, Version, CreditoDeInstFinanc and
 * NumContrato, and five double amounts. Each setX stores its argument in the public field and
 * returns it, and each getX returns the field. No value is checked or derived from another.
 */
using System;

namespace CFDI.src.Complementos.InteresesHipotecarios
{
    public class InteresesHipotecarios
    {
        public string Version;
        public string CreditoDeInstFinanc;
        /// <summary>
        /// Stored as passed with no range check; for example both 50 and 0.5 are accepted
        /// unchanged.
        /// </summary>
        public double PropDeducDelCredit;
        public double MontTotIntNominalesDev;
        /// <summary>
        /// No code keeps this amount consistent with MontTotIntNominalesDev; each is set
        /// independently and defaults to 0.
        /// </summary>
        public double MontTotIntNominalesDevYPag;
        public double MontTotIntRealPagDeduc;
        /// <summary>
        /// NumContrato is a string, so leading zeros in a value like 000123 are preserved, which a
        /// numeric type would drop.
        /// </summary>
        public string NumContrato;
        public double SaldoInsoluto;

        public string setVersion(string version)
        {
            return this.Version = version;
        }

        public string getVersion()
        {
            return this.Version;
        }

        public string setCreditoDeInstFinanc(string CreditoDeInstFinanc)
        {
            // The parameter hides the field of the same name, so this. is what makes the write
            // reach the field.
            return this.CreditoDeInstFinanc = CreditoDeInstFinanc;
        }

        public string getCreditoDeInstFinanc()
        {
            return this.CreditoDeInstFinanc;
        }

        public double setPropDeducDelCredit(double PropDeducDelCredit)
        {
            return this.PropDeducDelCredit = PropDeducDelCredit;
        }

        public double getPropDeducDelCredit()
        {
            return this.PropDeducDelCredit;
        }

        public double setMontTotIntNominalesDev(double MontTotIntNominalesDev)
        {
            return this.MontTotIntNominalesDev = MontTotIntNominalesDev;
        }

        public double getMontTotIntNominalesDev()
        {
            return this.MontTotIntNominalesDev;
        }

        public double setMontTotIntNominalesDevYPag(double MontTotIntNominalesDevYPag)
        {
            return this.MontTotIntNominalesDevYPag = MontTotIntNominalesDevYPag;
        }

        public double getMontTotIntNominalesDevYPag()
        {
            return this.MontTotIntNominalesDevYPag;
        }

        public double setMontTotIntRealPagDeduc(double MontTotIntRealPagDeduc)
        {
            return this.MontTotIntRealPagDeduc = MontTotIntRealPagDeduc;
        }

        public double getMontTotIntRealPagDeduc()
        {
            return this.MontTotIntRealPagDeduc;
        }

        public string setNumContrato(string NumContrato)
        {
            return this.NumContrato = NumContrato;
        }

        public string getNumContrato()
        {
            return this.NumContrato;
        }

        public double setSaldoInsoluto(double SaldoInsoluto)
        {
            return this.SaldoInsoluto = SaldoInsoluto;
        }

        public double getSaldoInsoluto()
        {
            return this.SaldoInsoluto;
        }
    }
}
