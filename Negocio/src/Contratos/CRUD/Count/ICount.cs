/*
 * Synchronous count over a value of the type parameter, returning an int.
 */
namespace Negocio.src.Contratos.CRUD.Count
{
    public interface ICount<T>
    {
        int count(T Value);
    }
}
