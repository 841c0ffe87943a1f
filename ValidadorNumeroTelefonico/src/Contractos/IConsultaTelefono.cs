/*
 * Contract for running one phone lookup and getting back its result view.
 */
using ValidadorNumeroTelefonico.src.Impl.Contractos;

namespace ValidadorNumeroTelefonico.src.Contractos
{
    public interface IConsultaTelefono
    {
        IConsulta consulta(Parametro parametro);
    }
}
