/*
 * Declares RetencionRepository with only an empty parameterless constructor.
 */
namespace AccesoDatos.src.Repositorios.Listados
{
    class RetencionRepository
    {
        public RetencionRepository()
        {
        }
    }
}
