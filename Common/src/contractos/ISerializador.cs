/*
 * Generic contract that turns a T into a string and back.
 */
namespace Common.src.contractos
{
    public interface ISerializador<T>
    {
        string serializar(T value);
        T deserializar(string value);
    }
}
