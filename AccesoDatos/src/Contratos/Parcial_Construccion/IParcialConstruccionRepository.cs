/*
 * Offers the same operations as the inmueble contract, typed for ParcialConstruccion: an int from
 * add or a task of int from addAsync, a bool from update and the removals, and reads by key, by
 * procedencia, or by key together with procedencia, the last returning one record.
 */
using Common.src.Entidades.Parciales_Constrsuccion;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Parcial_Construccion
{
    /// <summary>
    /// Operations of ParcialConstruccionRepository.
    /// </summary>
    public interface IParcialConstruccionRepository
    {
        int add(ParcialConstruccion value);
        Task<int> addAsync(ParcialConstruccion value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<ParcialConstruccion> findAll();
        ParcialConstruccion findOne(string UUIDs);
        bool update(ParcialConstruccion instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<ParcialConstruccion> findAllProcedencia(string procedencia);
        ParcialConstruccion findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
