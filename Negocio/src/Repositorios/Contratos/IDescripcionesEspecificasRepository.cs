/*
 * Declares the contract for the store of specific goods descriptions: insert, sync and async;
 * deletes by UUID, by origin, by both or everything; an update keyed by UUID; and reads of all
 * rows, of one origin or of one UUID.
 */
using Common.src.Entidades.Comercio_Exterior;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioMercanciaDescripcionesEspecificasRepository.
    /// </summary>
    public interface IDescripcionesEspecificasRepository
    {
        int add(ComercioMercanciaDesripcionesEspecificas value);
        Task<int> addAsync(ComercioMercanciaDesripcionesEspecificas value);
        /// <summary>
        /// In the implementing repository, true means at least one row was removed, and false
        /// covers both no match and a logged error.
        /// </summary>
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<ComercioMercanciaDesripcionesEspecificas> findAll();
        ComercioMercanciaDesripcionesEspecificas findOne(string UUIDs);
        bool update(ComercioMercanciaDesripcionesEspecificas instance);
        IEnumerable<ComercioMercanciaDesripcionesEspecificas> findAllProcedencia(string procedencia);
    }
}
