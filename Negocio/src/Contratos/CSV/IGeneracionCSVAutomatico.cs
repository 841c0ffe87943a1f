/*
 * Has the same createCSVAsync shape as IConfiguracionCreateCSVService but is declared as a
 * separate contract.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CSV
{
    public interface IGeneracionCSVAutomatico<T>
    {
        Task createCSVAsync(IEnumerable<T> lista, string pathBase, string nombreArchivo);
    }
}
