/*
 * Tokens storage contract that is not built on ICRUD: an int-returning add, bool-returning
 * deleteAll and update, and a single findFirst read.
 */
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Auth;

namespace AccesoDatos.src.Contratos.Auth
{
    public interface ITokensRepository
    {
        int add(Tokens value);
        bool deleteAll();
        bool update(Tokens instance);
        Tokens findFirst();
    }
}
