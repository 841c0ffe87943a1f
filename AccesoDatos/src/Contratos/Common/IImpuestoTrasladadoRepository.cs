/*
 * Pairs synchronous and Task-returning add for ImpuestosTrasladados entities. Lookups are by one
 * UUID or by the related-UUID, UUID and procedencia triple.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ImpuestoTrasladadoRepository.
    /// </summary>
    public interface IImpuestoTrasladadoRepository
    {
        int add(ImpuestosTrasladados value);
        Task<int> addAsync(ImpuestosTrasladados value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<ImpuestosTrasladados> findAll();
        /// <summary>
        /// Returns a sequence, so one related UUID, UUID and procedencia combination may yield
        /// several entries, or none.
        /// </summary>
        IEnumerable<ImpuestosTrasladados> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        ImpuestosTrasladados findOne(string UUID);
        bool update(ImpuestosTrasladados instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
