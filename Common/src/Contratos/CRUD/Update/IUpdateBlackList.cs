/*
 * Writes the black-list state of a T row and reports the outcome as a bool.
 */
namespace Common.src.Contratos.CRUD.Update
{
    public interface IUpdateBlackList<T>
    {
        bool updateBlackListUpdate(T instance);
    }
}
