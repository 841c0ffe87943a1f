using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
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
