/*
 * Covers Pagos entities. It offers single-entity lookups by UUID or by UUID and procedencia,
 * listing by procedencia, and deletes by procedencia with or without a UUID.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades.Pago_;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of PagosRepository.
    /// </summary>
    public interface IPagosRepository
    {
        int add(Pagos value);
        Task<int> addAsync(Pagos value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<Pagos> findAll();
        /// <summary>
        /// Returns one Pagos, whereas the related lookup in IPagoRepository returns a sequence.
        /// </summary>
        Pagos findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Pagos findOne(string UUIDs);
        bool update(Pagos instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Pagos> findAllProcedencia(string procedencia);
    }
}
