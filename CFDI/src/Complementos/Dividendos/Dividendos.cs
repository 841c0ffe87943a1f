/*
 * Groups a version string with one DividOUtil and one Remanente, both created when the Dividendos
 * is constructed, so the get methods return an object before any set call. The getters hand back
 * the held instance itself, so changes made through them stay in this object. The setters replace
 * the instance and return the new reference, which may be null.
 */
namespace CFDI.src.Complementos.Dividendos
{
    public class Dividendos
    {
        private string version;

        private DividOUtil DividOUtil = new DividOUtil();
        private Remanente Remanente = new Remanente();

        public string setVersion(string version)
        {
            return this.version = version;
        }

        public string getVersion()
        {
            return this.version;
        }

        public Remanente getRemanente()
        {
            return this.Remanente;
        }

        public Remanente setRemanente(Remanente remanente)
        {
            return this.Remanente = remanente;
        }

        public DividOUtil getDividOUtil()
        {
            return this.DividOUtil;
        }

        public DividOUtil setDividOUtil(DividOUtil dividOUtil)
        {
            return this.DividOUtil = dividOUtil;
        }
    }
}
