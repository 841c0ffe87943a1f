/*
 * Declares the InformacionAduanera store operations, with lookups by UUID or by related UUID, UUID
 * and procedencia. Deletes are by procedencia, with or without a UUID.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.src.Entidades;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of InformacionAduaneraRepository.
    /// </summary>
    public interface IInformacionAduaneraRepository
    {
        int add(InformacionAduanera value);
        Task<int> addAsync(InformacionAduanera value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<InformacionAduanera> findAll();
        InformacionAduanera findOne(string UUIDs);
        /// <summary>
        /// Returns a sequence, so several InformacionAduanera entries can share one triple.
        /// </summary>
        IEnumerable<InformacionAduanera> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        bool update(InformacionAduanera instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
