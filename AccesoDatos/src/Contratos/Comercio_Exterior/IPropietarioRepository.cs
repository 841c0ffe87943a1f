using Common.src.Entidades.Comercio_Exterior;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioPropietarioRepository.
    /// </summary>
    public interface IPropietarioRepository
    {
        Int32 add(ComercioPropietarios value);
        Task<Int32> addAsync(ComercioPropietarios value);
        Boolean delete(String UUIDs);
        Boolean deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioPropietarios> findAll();
        ComercioPropietarios findOne(String UUIDs);
        Boolean update(ComercioPropietarios instance);
        IEnumerable<ComercioPropietarios> findAllProcedencia(string procedencia);
    }
}
