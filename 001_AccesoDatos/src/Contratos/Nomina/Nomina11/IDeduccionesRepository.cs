using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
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
    /// <summary>
    /// Operations of DeduccionesRepository.
    /// </summary>
    public interface IDeduccionesRepository
    {
        int add(Deducciones value);
        Task<int> addAsync(Deducciones value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Deducciones> findAll();
        IEnumerable<Deducciones> findAllProcedencia(string procedencia);
        Deducciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Deducciones findOne(string UUIDs);
        bool update(Deducciones instance);
    }
}
