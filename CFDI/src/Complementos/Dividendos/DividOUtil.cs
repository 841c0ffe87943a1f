/*
 * Stores the codes and amounts of a DividOUtil node as public fields: two strings, CveTipDivOUtil
 * and TipoSocDistrDiv, and six doubles. Each setX writes its argument to the field of the same
 * name and returns it, and each getX returns the field unchanged. Dividendos creates one instance
 * of this class with itself and exposes it through getDividOUtil, so values set on that instance
 * are what the owning Dividendos holds.
 */
namespace CFDI.src.Complementos.Dividendos
{
    public class DividOUtil
    {
        public string CveTipDivOUtil;
        /// <summary>
        /// Amounts are double and default to 0, with no rounding or sign check; a value such as 0.1
        /// + 0.2 is kept as its binary approximation 0.30000000000000004.
        /// </summary>
        public double MontISRAcredRetMexico;
        public double MontISRAcredRetExtranjero;
        public double MontRetExtDivExt;
        public string TipoSocDistrDiv;
        public double MontISRAcredNal;
        public double MontDivAcumNal;
        public double MontDivAcumExt;

        public string setCveTipDivOUtil(string CveTipDivOUtil)
        {
            // Every parameter in this class has the same name as its field, and this. is required
            // to write the field; without it only the parameter would change.
            return this.CveTipDivOUtil = CveTipDivOUtil;
        }

        public string getCveTipDivOUtil()
        {
            return this.CveTipDivOUtil;
        }

        public double setMontISRAcredRetMexico(double MontISRAcredRetMexico)
        {
            return this.MontISRAcredRetMexico = MontISRAcredRetMexico;
        }

        public double getMontISRAcredRetMexico()
        {
            return this.MontISRAcredRetMexico;
        }

        public double setMontISRAcredRetExtranjero(double MontISRAcredRetExtranjero)
        {
            return this.MontISRAcredRetExtranjero = MontISRAcredRetExtranjero;
        }

        public double getMontISRAcredRetExtranjero()
        {
            return this.MontISRAcredRetExtranjero;
        }

        public double setMontRetExtDivExt(double MontRetExtDivExt)
        {
            return this.MontRetExtDivExt = MontRetExtDivExt;
        }

        public double getMontRetExtDivExt()
        {
            return this.MontRetExtDivExt;
        }

        public string setTipoSocDistrDiv(string TipoSocDistrDiv)
        {
            return this.TipoSocDistrDiv = TipoSocDistrDiv;
        }

        public string getTipoSocDistrDiv()
        {
            return this.TipoSocDistrDiv;
        }

        public double setMontISRAcredNal(double MontISRAcredNal)
        {
            return this.MontISRAcredNal = MontISRAcredNal;
        }

        public double getMontISRAcredNal()
        {
            return this.MontISRAcredNal;
        }

        public double setMontDivAcumNal(double MontDivAcumNal)
        {
            return this.MontDivAcumNal = MontDivAcumNal;
        }

        public double getMontDivAcumNal()
        {
            return this.MontDivAcumNal;
        }

        public double setMontDivAcumExt(double MontDivAcumExt)
        {
            return this.MontDivAcumExt = MontDivAcumExt;
        }

        public double getMontDivAcumExt()
        {
            return this.MontDivAcumExt;
        }
    }
}
