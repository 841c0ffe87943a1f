using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.src.Contractos.AccesoDatos.CSV.CREATE
{
    /// <summary>
    /// Writes the list as a CSV file at pathCSV.
    /// </summary>
    public interface IConfiguracionCreateCSV<T>
    {
        Task createCSVAsync(IEnumerable<T> lista, string pathCSV);
    }
}
