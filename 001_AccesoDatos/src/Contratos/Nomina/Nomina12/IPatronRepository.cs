using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.Loggin;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Common;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Operations of PatronRepository.
    /// </summary>
    public interface IPatronRepository
    {
        int add(Patron value);
        Task<int> addAsync(Patron value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Patron> findAll();
        Patron findOne(string UUIDs);
        bool update(Patron instance);
    }
}
