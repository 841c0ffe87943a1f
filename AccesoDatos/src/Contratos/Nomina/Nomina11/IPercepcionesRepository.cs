/*
 * Covers the Nomina11 Percepciones entity in the same way as IDeduccionesRepository. Its triple
 * lookup is findBy and returns a single entity rather than a sequence.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of PercepcionesRepository.
    /// </summary>
    public interface IPercepcionesRepository
    {
        int add(Percepciones value);
        Task<int> addAsync(Percepciones value);
        bool delete(string value);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Percepciones> findAll();
        IEnumerable<Percepciones> findAllProcedencia(string procedencia);
        /// <summary>
        /// One Percepciones is returned per related UUID, UUID and procedencia, so callers need not
        /// iterate.
        /// </summary>
        Percepciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Percepciones findOne(string UUIDs);
        bool update(Percepciones instance);
    }
}
