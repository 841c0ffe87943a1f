/*
 * Holds a version, the EsBenefEfectDelCobro string, one Beneficiario and one NoBeneficiario. This
 * class does not read EsBenefEfectDelCobro to choose between the two, so both objects exist and
 * can be filled at the same time.
 */
namespace CFDI.src.Complementos.PagosAExtranjeros
{
    public class PagosAExtranjeros
    {
        public string version;
        public string EsBenefEfectDelCobro;
        /// <summary>
        /// Both nested objects are built with the instance, so the getters return an object unless
        /// a setter was given null. The getters return the held object itself, so filling it
        /// through a getter changes this instance.
        /// </summary>
        private Beneficiario Beneficiario = new Beneficiario();
        private NoBeneficiario NoBeneficiario = new NoBeneficiario();

        public string setVersion(string version)
        {
            return this.version = version;
        }

        public string getVersion()
        {
            return this.version;
        }

        public string setEsBenefEfectDelCobro(string EsBenefEfectDelCobro)
        {
            return this.EsBenefEfectDelCobro = EsBenefEfectDelCobro;
        }

        public string getEsBenefEfectDelCobro()
        {
            return this.EsBenefEfectDelCobro;
        }

        public Beneficiario getBeneficiario()
        {
            return Beneficiario;
        }

        public Beneficiario setBeneficiario(Beneficiario Beneficiario)
        {
            return this.Beneficiario = Beneficiario;
        }

        public NoBeneficiario getNoBeneficiario()
        {
            return NoBeneficiario;
        }

        public NoBeneficiario setNoBeneficiario(NoBeneficiario NoBeneficiario)
        {
            return this.NoBeneficiario = NoBeneficiario;
        }
    }
}
