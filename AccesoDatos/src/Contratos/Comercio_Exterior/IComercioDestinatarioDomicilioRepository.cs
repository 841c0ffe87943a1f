using Common.src.Entidades.Comercio_Exterior;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioDestinatarioDomicilioRepository.
    /// </summary>
    public interface IComercioDestinatarioDomicilioRepository
    {
        int add(ComercioDestinatarioDomicilio value);
        Task<int> addAsync(ComercioDestinatarioDomicilio value);
        bool delete(string UUID);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<ComercioDestinatarioDomicilio> findAll();
        ComercioDestinatarioDomicilio findOne(string UUID);
        bool update(ComercioDestinatarioDomicilio instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioDestinatarioDomicilio> findAllProcedencia(string procedencia);
    }
}
