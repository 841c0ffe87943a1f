using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of ACuentaTercerosRepository.
    /// </summary>
    public interface IACuentaTercerosRepository
    {
        int add(ACuentaTerceros value);
        Task<int> addAsync(ACuentaTerceros value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<ACuentaTerceros> findAll();
        IEnumerable<ACuentaTerceros> findAllProcedencia(string procedencia);
        ACuentaTerceros findOne(string UUIDs);
        bool update(ACuentaTerceros instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        ACuentaTerceros findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
