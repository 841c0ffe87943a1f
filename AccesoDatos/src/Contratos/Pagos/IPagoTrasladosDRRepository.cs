/*
 * Offers the same set of operations as the retention contract, typed for PagoTrasladosDR: one
 * lookup by a single key string, a lookup by UUID relation, UUID and procedencia that returns a
 * sequence, and bool results for update and removals.
 */
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Pagos
{
    /// <summary>
    /// Operations of PagoTrasladosDRRepository.
    /// </summary>
    public interface IPagoTrasladosDRRepository
    {
        int add(PagoTrasladosDR value);
        Task<int> addAsync(PagoTrasladosDR value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<PagoTrasladosDR> findAll();
        IEnumerable<PagoTrasladosDR> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        PagoTrasladosDR findOne(string UUIDs);
        bool update(PagoTrasladosDR instance);
    }
}
