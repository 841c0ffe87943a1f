/*
 * Sets out the store operations for Impuesto entities, with single-result lookups by UUID alone or
 * by UUID together with procedencia.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ImpuestoRepository.
    /// </summary>
    public interface IImpuestosRepository
    {
        Task<int> addAsync(Impuesto value);
        int add(Impuesto value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<Impuesto> findAll();
        Impuesto findOne(string UUIDs);
        /// <summary>
        /// Returns one Impuesto rather than a sequence, so at most one entity is handed back per
        /// UUID and procedencia pair.
        /// </summary>
        Impuesto findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        bool update(Impuesto instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
