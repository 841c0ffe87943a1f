using Common.src.Entidades.AerolineasE;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.AerolineasR
{
    /// <summary>
    /// Operations of CargosRepository.
    /// </summary>
    public interface ICargosRepository
    {
        int add(Cargo value);
        Task<int> addAsync(Cargo value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        System.Collections.Generic.IEnumerable<Cargo> findAll();
        System.Collections.Generic.IEnumerable<Cargo> findAllProcedencia(string procedencia);
        Cargo findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Cargo findOne(string UUIDs);
        System.Collections.Generic.IEnumerable<Cargo> findWHere(string whereConditions);
        bool update(Cargo instance);
    }
}
