/*
 * Covers the Nomina11 Percepcion entity, with the same member set as IDeduccionRepository,
 * including a related-UUID lookup that returns a sequence.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of PercepcionRepository.
    /// </summary>
    public interface IPercepcionRespository
    {
        int add(Percepcion value);
        Task<int> addAsync(Percepcion value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Percepcion> findAll();
        IEnumerable<Percepcion> findAllProcedencia(string procedencia);
        /// <summary>
        /// The same triple yields a sequence of Percepcion here but a single Percepciones in
        /// IPercepcionesRepository.
        /// </summary>
        IEnumerable<Percepcion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Percepcion findOne(string UUIDs);
        bool update(Percepcion instance);
    }
}
