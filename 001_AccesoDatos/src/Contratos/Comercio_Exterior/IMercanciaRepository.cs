using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioMercanciaRepository.
    /// </summary>
    public interface IMercanciaRepository
    {
        int add(ComercioMercancia value);
        Task<int> addAsync(ComercioMercancia value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioMercancia> findAll();
        ComercioMercancia findOne(string UUIDs);
        bool update(ComercioMercancia instance);
        IEnumerable<ComercioMercancia> findAllProcedencia(string procedencia);
    }
}
