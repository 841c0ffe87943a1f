/*
 * Synchronous black-list update of one instance, reporting the outcome as a bool.
 */
namespace Negocio.src.Contratos.CRUD.Update
{
    public interface IUpdateBlackList<T>
    {
        bool updateBlackListUpdate(T instance);
    }
}
