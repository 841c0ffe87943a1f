/*
 * login returns nothing; isLogin takes the same CredencialesModel and returns a bool.
 */
using Common.src.Model.Loggin;

namespace Negocio.src.Contratos.DrariVex
{
    public interface ILoginService
    {
        void login(CredencialesModel login);

        bool isLogin(CredencialesModel login);
    }
}
