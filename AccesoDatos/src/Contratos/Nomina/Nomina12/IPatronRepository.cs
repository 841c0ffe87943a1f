/*
 * Covers the Nomina12 Patron entity, limited to add, update, deletes, a full listing and lookup by
 * one UUID string. Procedencia appears only in the two bulk deletes.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Operations of PatronRepository.
    /// </summary>
    public interface IPatronRepository
    {
        int add(Patron value);
        Task<int> addAsync(Patron value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Patron> findAll();
        Patron findOne(string UUIDs);
        bool update(Patron instance);
    }
}
