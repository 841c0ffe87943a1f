/*
 * Gives a reduced contract for Complemento entities: add, deletes, listings and a lookup. It has
 * no update, no asynchronous add and no procedencia-based operations.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades;

namespace AccesoDatos.src.Contratos.Complementos
{
    /// <summary>
    /// Operations of ComplementoRepository.
    /// </summary>
    public interface IComplementoRepository
    {
        int add(Complemento value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<Complemento> findAll();
        Task<IEnumerable<Complemento>> findAllAsync();
        Complemento findOne(string Clave);
    }
}
