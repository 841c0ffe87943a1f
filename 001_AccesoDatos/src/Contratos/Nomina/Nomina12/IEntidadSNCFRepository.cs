using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Operations of EntidadSNCFRepository.
    /// </summary>
    public interface IEntidadSNCFRepository
    {
        int add(EntidadSNCF value);
        Task<int> addAsync(EntidadSNCF value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<EntidadSNCF> findAll();
        EntidadSNCF findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        EntidadSNCF findOne(string UUIDs);
        bool update(EntidadSNCF instance);
    }
}
