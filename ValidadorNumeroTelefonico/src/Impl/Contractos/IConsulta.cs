/*
 * Result of a phone lookup: formatted forms of the number, country, location, carrier, line type
 * and validity.
 */
namespace ValidadorNumeroTelefonico.src.Impl.Contractos
{
    public interface IConsulta
    {
        string getTelefono();

        string getTelefonoFormateado();

        string getTelefonoFormatoInternacional();

        string getPais();

        string getLocalidad();

        string getPortador();

        string getTipoLinea();

        bool isvalido();
    }
}
