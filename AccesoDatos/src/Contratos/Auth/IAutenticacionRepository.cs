/*
 * Extends ICRUD for Autenticacion with first-record reads in blocking and Task forms, a lookup by
 * RFC and password, and a bool-returning update.
 */
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Auth;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Auth
{
    public interface IAutenticacionRepository:ICRUD<Autenticacion>
    {
        Autenticacion findFirst();

        Task<Autenticacion> findFirstAsync();

        Autenticacion findOneRFCAndPassword(string RFC, string password);

        bool update(Autenticacion instance);
    }
}
