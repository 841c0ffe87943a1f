/*
 * Covers PagoImpuestoRetenido entities. Reads are by UUID, by full listing, or by related UUID,
 * UUID and procedencia; there is no listing by procedencia alone.
 */
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of PagoImpuestoRetenidoRepository.
    /// </summary>
    public interface IPagoImpuestoRetenidoRepository
    {
        int add(PagoImpuestoRetenido value);
        Task<int> addAsync(PagoImpuestoRetenido value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<PagoImpuestoRetenido> findAll();
        PagoImpuestoRetenido findOne(string UUIDs);
        bool update(PagoImpuestoRetenido instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        /// <summary>
        /// Returns all matches as a sequence, which may hold no entries or several for one triple.
        /// </summary>
        IEnumerable<PagoImpuestoRetenido> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
    }
}
