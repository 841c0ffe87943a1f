/*
 * Declares the store operations for PorCuentaTerceroRetenido entities on top of
 * ICRUD<PorCuentaTerceroRetenido>. An implementing class must therefore satisfy both this list and
 * whatever ICRUD requires.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of ConceptoPorCuentaTerceroRetenidoRepository.
    /// </summary>
    public interface IConceptoPorCuentaTerceroRetenidoRepository : ICRUD<PorCuentaTerceroRetenido>
    {
        int add(PorCuentaTerceroRetenido value);
        Task<int> addAsync(PorCuentaTerceroRetenido value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PorCuentaTerceroRetenido> findAll();
        PorCuentaTerceroRetenido findOne(string UUIDs);
        /// <summary>
        /// Overloads update by parameter type: a PorCuentaTerceroTrasladado argument binds here,
        /// and a PorCuentaTerceroRetenido argument binds to the other update. The choice is made at
        /// compile time from the argument's static type.
        /// </summary>
        bool update(PorCuentaTerceroTrasladado instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<PorCuentaTerceroRetenido> findWHere(string whereConditions);
        bool update(PorCuentaTerceroRetenido instance);
        PorCuentaTerceroRetenido findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        IEnumerable<PorCuentaTerceroRetenido> findAllProcedencia(string procedencia);
    }
}
