namespace Common.src.contractos
{
    /// <summary>
    /// Reads and writes a configuration of type T in one text format (YAML, JSON).
    /// </summary>
    public interface IConfiguracionReader<T> : ISerializador<T>
    {
    }
}
