/*
 * Covers PagoImpuestoTrasladado entities with the same members and shapes as
 * IPagoImpuestoRetenidoRepository. Code written against one can be adapted to the other by
 * swapping the entity type.
 */
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of PagoImpuestoTrasladadoRepository.
    /// </summary>
    public interface IPagoImpuestoTrasladadoRepository
    {
        int add(PagoImpuestoTrasladado value);
        Task<int> addAsync(PagoImpuestoTrasladado value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<PagoImpuestoTrasladado> findAll();
        PagoImpuestoTrasladado findOne(string UUIDs);
        bool update(PagoImpuestoTrasladado instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        /// <summary>
        /// Filters on three strings and returns a sequence rather than a single entity.
        /// </summary>
        IEnumerable<PagoImpuestoTrasladado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion,string UUID, string procedencia);
    }
}
