using Common.src.Model.BlackList;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.BlackList
{
    /// <summary>
    /// Interfaz que determina metodos responsables de realizar operaciones de black list.
    /// </summary>
    public interface IBlackListService
    {
        /// <summary>
        /// Permite realizar consultas en vivo al sitio del black list
        /// </summary>
        /// <param name="parametrosBlackList">Valores de filtrado para la busqueda</param>
        /// <returns>True si si existe en la base de datos, sino continua a realizar la consulta, y guarda en la base de datos. </returns>
        bool consultar(ParametrosBlackListModel parametrosBlackList);
        /// <summary>
        /// Async form of consultar. The result is true when the taxpayer appears in the blacklist.
        /// </summary>
        Task<bool> consultarAsync(ParametrosBlackListModel parametrosBlackList);

        /// <summary>
        /// Permite guardar o actualizar la base de datos del black list
        /// </summary>
        /// <returns>True si si se hizo correctamente el proceso, sino no se hizo correctamente.</returns>
        bool save();
        /// <summary>
        /// total is optional. A caller can pass the current count, which total() returns as null
        /// when the table is empty.
        /// </summary>
        Task<bool> saveAsync(int? total = null);

        /// <summary>
        /// Permite eliminar en la base de datos del black list
        /// </summary>
        /// <param name="rfc">El rfc en especifico a eliminar</param>
        /// <returns>True si si se pudo eliminar, sino no se pudo eliminar.</returns>
        bool delete(string rfc);

        /// <summary>
        /// Permite obtener el total black list en la base de datos
        /// </summary>
        /// <returns>Total si hay en la base de datos, Null sino existe nada en la base de datos.</returns>
        int? total();
    }
}
