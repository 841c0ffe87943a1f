/*
 * Covers the Nomina11 Nomina entity. The alias inside the namespace makes Nomina name the entity
 * type; without it, the simple name would resolve to the enclosing AccesoDatos.Contratos.Nomina
 * namespace.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    using Nomina = AccesoDatos.Entities.Nomina.Nomina11.Nomina;

    /// <summary>
    /// Operations of NominaRepository.
    /// </summary>
    public interface INominaRepository
    {
        int add(Nomina value);
        Task<int> addAsync(Nomina value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Nomina> findAll();
        IEnumerable<Nomina> findAllProcedencia(string procedencia);
        /// <summary>
        /// Other contracts return one entity from a lookup of this name, but this one returns a
        /// sequence of Nomina.
        /// </summary>
        IEnumerable<Nomina> findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Nomina findOne(string UUIDs);
        bool update(Nomina instance);
    }
}
