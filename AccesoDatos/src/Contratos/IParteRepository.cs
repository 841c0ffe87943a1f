/*
 * Sets out the store operations for Parte entities. Reads are only by UUID or as a full list, and
 * procedencia is used only in the two bulk deletes; String is System.String via using System.
 */
using Common.src.Entidades;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of ParteRepository.
    /// </summary>
    public interface IParteRepository
    {
        int add(Parte value);
        Task<int> addAsync(Parte value);
        bool deleteAll();
        bool delete(String UUIDs);
        IEnumerable<Parte> findAll();
        Parte findOne(String UUIDs);
        bool update(Parte instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
