using Common.src.Entidades.Comercio_Exterior;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioMercanciaRepository.
    /// </summary>
    public interface IMercanciaRepository
    {
        int add(ComercioMercancia value);
        Task<int> addAsync(ComercioMercancia value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioMercancia> findAll();
        ComercioMercancia findOne(string UUIDs);
        bool update(ComercioMercancia instance);
        IEnumerable<ComercioMercancia> findAllProcedencia(string procedencia);
    }
}
