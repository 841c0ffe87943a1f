using System.Threading.Tasks;
using Common.src.Entidades.Comercio_Exterior;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioEmisorRepository.
    /// </summary>
    public interface IComercioEmisorRepository
    {
        int add(ComercioEmisores value);
        Task<int> addAsync(ComercioEmisores value);
        IEnumerable<ComercioEmisores> findAll();
        ComercioEmisores findOne(string UUIDs);
        bool update(ComercioEmisores instance);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioEmisores> findAllProcedencia(string procedencia);
    }
}
