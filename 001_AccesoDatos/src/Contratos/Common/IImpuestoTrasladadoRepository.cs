using System;
using System.Collections.Generic;
using AccesoDatos.Utilerias;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.DataBases;
using Dapper;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using System.Data.SqlClient;
using System.Data.Common;
using Common.src.Utilerias;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ImpuestoTrasladadoRepository.
    /// </summary>
    public interface IImpuestoTrasladadoRepository
    {
        int add(ImpuestosTrasladados value);
        Task<int> addAsync(ImpuestosTrasladados value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<ImpuestosTrasladados> findAll();
        IEnumerable<ImpuestosTrasladados> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        ImpuestosTrasladados findOne(string UUID);
        bool update(ImpuestosTrasladados instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
