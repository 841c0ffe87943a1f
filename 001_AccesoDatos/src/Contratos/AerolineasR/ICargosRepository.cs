using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.AerolineasE;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.AerolineasR
{
    /// <summary>
    /// Operations of CargosRepository.
    /// </summary>
    public interface ICargosRepository
    {
        int add(Cargo value);
        Task<int> addAsync(Cargo value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        System.Collections.Generic.IEnumerable<Cargo> findAll();
        System.Collections.Generic.IEnumerable<Cargo> findAllProcedencia(string procedencia);
        Cargo findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Cargo findOne(string UUIDs);
        System.Collections.Generic.IEnumerable<Cargo> findWHere(string whereConditions);
        bool update(Cargo instance);
    }
}
