using System;
using System.Data;
using Common.src.Contratos.CRUD;
using System.Threading.Tasks;
using System.Data.Common;
using Common.DataBases;
using Dapper;
using Common.src.Entidades.Comercio_Exterior;
using Common.Loggin;
using System.Collections.Generic;
using System.Linq;
using AccesoDatos.Utilerias;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System.Data.SqlClient;
using Common.Enum;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioEmisorRepository.
    /// </summary>
    public interface IComercioEmisorRepository
    {
        int add(ComercioEmisores value);
        Task<int> addAsync(ComercioEmisores value);
        IEnumerable<ComercioEmisores> findAll();
        ComercioEmisores findOne(string UUIDs);
        bool update(ComercioEmisores instance);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioEmisores> findAllProcedencia(string procedencia);
    }
}
