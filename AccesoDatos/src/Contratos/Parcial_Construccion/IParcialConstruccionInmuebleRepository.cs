/*
 * Storage contract for ParcialConstruccionInmueble records. Alongside insert, update and removal
 * by key, by procedencia or by both, it offers two reads scoped by procedencia: findAllProcedencia
 * returns a sequence, while findAnByUUIDAndProcedencia returns a single record for a key within
 * one procedencia.
 */
using Common.src.Entidades.Parciales_Constrsuccion;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Parcial_Construccion
{
    /// <summary>
    /// Operations of ParcialConstruccionInmuebleRepository.
    /// </summary>
    public interface IParcialConstruccionInmuebleRepository
    {
        int add(ParcialConstruccionInmueble value);
        Task<int> addAsync(ParcialConstruccionInmueble value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<ParcialConstruccionInmueble> findAll();
        ParcialConstruccionInmueble findOne(string UUIDs);
        bool update(ParcialConstruccionInmueble instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<ParcialConstruccionInmueble> findAllProcedencia(string procedencia);
        ParcialConstruccionInmueble findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
