using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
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

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of DomicilioFiscalRepository.
    /// </summary>
    public interface IDomicilioFiscalRepository
    {
        int add(DomicilioFiscal value);
        Task<int> addAsync(DomicilioFiscal value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<DomicilioFiscal> findAll();
        DomicilioFiscal findOne(string UUIDs);
        bool update(DomicilioFiscal instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
