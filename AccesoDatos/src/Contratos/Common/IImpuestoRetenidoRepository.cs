/*
 * Covers ImpuestosRetenidos entities. There is no findAllProcedencia, so listing by procedencia
 * alone is not part of this contract.
 */
using Common.src.Entidades;
using System.Collections.Generic;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ImpuestoRetenidoRepository.
    /// </summary>
    public interface IImpuestoRetenidoRepository
    {
        int add(ImpuestosRetenidos value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<ImpuestosRetenidos> findAll();
        IEnumerable<ImpuestosRetenidos> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        ImpuestosRetenidos findOne(string UUIDs);
        bool update(ImpuestosRetenidos instance);
        /// <summary>
        /// Task&lt;int&gt; is written fully qualified because the file does not import
        /// System.Threading.Tasks.
        /// </summary>
        System.Threading.Tasks.Task<int> addAsync(ImpuestosRetenidos value);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
