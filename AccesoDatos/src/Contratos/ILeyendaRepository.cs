/*
 * Sets out the store operations for Leyenda entities. It includes synchronous and Task-returning
 * add, listing by procedencia, and single-entity lookups by UUID or by UUID and procedencia.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of LeyendaRepository.
    /// </summary>
    public interface ILeyendaRepository
    {
        int add(Leyenda value);
        Task<int> addAsync(Leyenda value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Leyenda> findAll();
        Leyenda findOne(string UUIDs);
        bool update(Leyenda instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<Leyenda> findAllProcedencia(string procedencia);
        /// <summary>
        /// Returns one Leyenda, so at most one result is handed back for each UUID and procedencia
        /// pair.
        /// </summary>
        Leyenda findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
