/*
 * Storage contract for Totales with the operations of the other payment contracts, plus
 * findAllProcedencia, which takes only a procedencia and returns a sequence, the read counterpart
 * of deleteWhereProcedencia.
 */
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Pagos
{
    /// <summary>
    /// Operations of TotalesRepository.
    /// </summary>
    public interface ITotalesRepository
    {
        int add(Totales value);
        Task<int> addAsync(Totales value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Totales> findAll();
        IEnumerable<Totales> findAllProcedencia(string procedencia);
        IEnumerable<Totales> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Totales findOne(string UUIDs);
        bool update(Totales instance);
    }
}
