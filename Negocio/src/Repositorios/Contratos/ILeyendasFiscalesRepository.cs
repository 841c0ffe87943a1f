/*
 * Declares the fiscal-legends store: the ten operations shared with the foreign-trade contracts,
 * plus findAnByUUIDAndProcedencia, which looks up one header by UUID and origin together.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of LeyendasFiscalesRepository.
    /// </summary>
    public interface ILeyendasFiscalesRepository
    {
        int add(LeyendasFiscales value);
        Task<int> addAsync(LeyendasFiscales value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<LeyendasFiscales> findAll();
        LeyendasFiscales findOne(string UUIDs);
        bool update(LeyendasFiscales instance);
        IEnumerable<LeyendasFiscales> findAllProcedencia(string procedencia);
        /// <summary>
        /// LeyendasFiscalesRepository returns null here both when no row matches and when a failure
        /// was logged.
        /// </summary>
        LeyendasFiscales findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
