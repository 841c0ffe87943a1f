using Common.src.Entidades.AerolineasE;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.AerolineasR
{
    /// <summary>
    /// Operations of OtrosCargosRepository.
    /// </summary>
    public interface IOtrosCargosRepository
    {
        int add(OtroCargo value);
        Task<int> addAsync(OtroCargo value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<OtroCargo> findAll();
        IEnumerable<OtroCargo> findAllProcedencia(string procedencia);
        OtroCargo findOne(string UUIDs);
        bool update(OtroCargo instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        OtroCargo findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
