using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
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

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of IncapacidadRepository.
    /// </summary>
    public interface IIncapacidadRepository
    {
        int add(Incapacidad value);
        Task<int> addAsync(Incapacidad value);
        bool delete(String instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Incapacidad> findAll();
        IEnumerable<Incapacidad> findAllProcedencia(string procedencia);
        IEnumerable<Incapacidad> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Incapacidad findOne(String UUIDs);
        bool update(Incapacidad instance);
    }
}
