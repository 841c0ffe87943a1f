/*
 * Declares, for ComercioDestinatarios, the same ten operations as the specific-descriptions
 * contract. They are a sync and an async insert, four deletes by UUID, by origin, by both or
 * everything, an update, and reads of all rows, of one origin or of one UUID.
 */
using Common.src.Entidades.Comercio_Exterior;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioDestinatarioRepository.
    /// </summary>
    public interface IDestinatarioRepository
    {
        int add(ComercioDestinatarios value);
        Task<int> addAsync(ComercioDestinatarios value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<ComercioDestinatarios> findAll();
        ComercioDestinatarios findOne(string UUIDs);
        bool update(ComercioDestinatarios instance);
        IEnumerable<ComercioDestinatarios> findAllProcedencia(string procedencia);
    }
}
