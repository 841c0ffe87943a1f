using System.Collections.Generic;

namespace Common.src.Contractos.AccesoDatos
{
    /// <summary>
    /// Reads the rows of a CSV file as T.
    /// </summary>
    public interface IConfiguracionReaderCSV<T>
    {
        IEnumerable<T> readCSV(string pathCSV);
    }
}
