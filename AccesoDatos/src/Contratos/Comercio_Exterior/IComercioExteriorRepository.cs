using System.Threading.Tasks;
using Common.src.Entidades.Comercio_Exterior;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioExteriorRepository.
    /// </summary>
    public interface IComercioExteriorRepository
    {
        int add(ComercioExterior value);
        Task<int> addAsync(ComercioExterior value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioExterior> findAll();
        ComercioExterior findOne(string UUIDs);
        bool update(ComercioExterior instance);
        IEnumerable<ComercioExterior> findAllProcedencia(string procedencia);
    }
}
