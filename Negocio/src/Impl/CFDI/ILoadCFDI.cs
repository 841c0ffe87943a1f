/*
 * Generic contract for loading a pair of values, a T and an E, through one void call.
 */
namespace Negocio.src.Impl.CFDI
{
    public interface ILoadCFDI<T,E>
    {
       void load(T value, E value2);
    }
}
