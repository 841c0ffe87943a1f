/*
 * Covers Empresas entities keyed by an RFC string rather than a UUID, with Task-returning add,
 * full listing and string-filtered queries.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of EmpresasRepository.
    /// </summary>
    public interface IEmpresasRepository
    {
        int add(Empresas value);
        bool delete(string RFC);
        bool deleteAll();
        IEnumerable<Empresas> findAll();
        Empresas findOne(string RFC);
        bool update(Empresas instance);
        Task<int> addAsyn(Empresas t);
        Task<IEnumerable<Empresas>> findAllAsync();
        Task<IEnumerable<Empresas>> findWHereAsync(string whereConditions);
    }
}
