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
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    using Nomina = AccesoDatos.Entities.Nomina.Nomina11.Nomina;

    /// <summary>
    /// Operations of NominaRepository.
    /// </summary>
    public interface INominaRepository
    {
        int add(Nomina value);
        Task<int> addAsync(Nomina value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Nomina> findAll();
        IEnumerable<Nomina> findAllProcedencia(string procedencia);
        IEnumerable<Nomina> findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        Nomina findOne(string UUIDs);
        bool update(Nomina instance);
    }
}
