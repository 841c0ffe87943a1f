/*
 * Declares the storage operations for PagoRetencionesDR entries: inserts give back an int,
 * directly or as a task, while update and the removals give back a bool. Removals can cover
 * everything, one key, one procedencia or a UUID within one procedencia.
 */
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Pagos
{
    /// <summary>
    /// Operations of PagoRetecionesDRRepository.
    /// </summary>
    public interface IPagoRetencionesDRRepository
    {
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<PagoRetencionesDR> findAll();
        IEnumerable<PagoRetencionesDR> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        PagoRetencionesDR findOne(string UUIDs);
        bool update(PagoRetencionesDR instance);
        int add(PagoRetencionesDR value);
        Task<int> addAsync(PagoRetencionesDR value);
    }
}
