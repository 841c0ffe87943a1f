using System;
using Dapper;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using Common.src.Enum;
using Common.Enum;
using Common.DataBases;
using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using AccesoDatos.Utilerias;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of InformacionAduaneraRepository.
    /// </summary>
    public interface IInformacionAduaneraRepository
    {
        int add(InformacionAduanera value);
        Task<int> addAsync(InformacionAduanera value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<InformacionAduanera> findAll();
        InformacionAduanera findOne(string UUIDs);
        IEnumerable<InformacionAduanera> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        bool update(InformacionAduanera instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
