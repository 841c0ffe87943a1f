namespace APIBouzonTributariaSAT.src.Models
{
    /// <summary>
    /// Credentials of one CSF or compliance-opinion request, taken from the builder.
    /// </summary>
    public class Parametros
    {
        public CredencialesAuthModel CsCredenciales { get; }
        public CredencialesSATModel SatCredenciales { get; }

        public Parametros(ParametrosBuilderCsfOc builder)
        {
            CsCredenciales = builder.CsCredenciales;
            SatCredenciales = builder.SatCredenciales;
        }
    }

    public class ParametrosBuilderCsfOc
    {
        public CredencialesAuthModel CsCredenciales { get; private set; }
        public CredencialesSATModel SatCredenciales { get; private set; }

        public ParametrosBuilderCsfOc addCredecialesCS(CredencialesAuthModel credenciales)
        {
            CsCredenciales = credenciales;
            return this;
        }

        public ParametrosBuilderCsfOc addCredecialesSAT(CredencialesSATModel credenciales)
        {
            SatCredenciales = credenciales;
            return this;
        }
    }
}
