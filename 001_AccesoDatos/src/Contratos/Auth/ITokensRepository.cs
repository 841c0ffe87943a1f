using Common.src.Contratos.CRUD;
using Common.src.Entidades.Auth;

namespace AccesoDatos.src.Contratos.Auth
{
    public interface ITokensRepository: ICRUD<Tokens>
    {
        /// <summary>
        /// Returns the first stored token record, without a filter.
        /// </summary>
        Tokens findFirst();
    }
}
