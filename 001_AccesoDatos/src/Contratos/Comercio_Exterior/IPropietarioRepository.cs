using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
