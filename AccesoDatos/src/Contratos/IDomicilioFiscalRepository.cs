/*
 * Covers DomicilioFiscal entities. Lookups are by UUID only, and procedencia appears only in the
 * two bulk deletes.
 */
using Common.src.Entidades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of DomicilioFiscalRepository.
    /// </summary>
    public interface IDomicilioFiscalRepository
    {
        int add(DomicilioFiscal value);
        Task<int> addAsync(DomicilioFiscal value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<DomicilioFiscal> findAll();
        DomicilioFiscal findOne(string UUIDs);
        bool update(DomicilioFiscal instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
