using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades.Comercio_Exterior;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioReceptorRepository.
    /// </summary>
    public interface IComercioReceptorRepository
    {
        int add(ComercioReceptores value);
        Task<int> addAsync(ComercioReceptores value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioReceptores> findAll();
        ComercioReceptores findOne(string UUIDs);
        bool update(ComercioReceptores instance);
        IEnumerable<ComercioReceptores> findAllProcedencia(string procedencia);
    }
}
