using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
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
using Common.src.Entidades.Pago_;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of PagosRepository.
    /// </summary>
    public interface IPagosRepository
    {
        int add(Pagos value);
        Task<int> addAsync(Pagos value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<Pagos> findAll();
        Pagos findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Pagos findOne(string UUIDs);
        bool update(Pagos instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Pagos> findAllProcedencia(string procedencia);
    }
}
