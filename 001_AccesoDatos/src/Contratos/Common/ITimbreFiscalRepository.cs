using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of TimbreFiscalRepository.
    /// </summary>
    public interface ITimbreFiscalRepository
    {
        int add(TimbreFiscal value);
        Task<int> addAsync(TimbreFiscal value);
        bool delete(string UUIDs);
        bool deleteAll();
        TimbreFiscal findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        IEnumerable<TimbreFiscal> findAll();
        TimbreFiscal findOne(string UUIDs);
        TimbreFiscal findOneUUID(string uuid);
        bool update(TimbreFiscal instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<TimbreFiscal> findAllProcedencia(string procedencia);
        IEnumerable<TimbreFiscal> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL,string orderBy = "");
    }
}
