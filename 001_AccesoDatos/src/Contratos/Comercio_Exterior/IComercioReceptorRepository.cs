using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioReceptorRepository.
    /// </summary>
    public interface IComercioReceptorRepository
    {
        int add(ComercioReceptores value);
        Task<int> addAsync(ComercioReceptores value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioReceptores> findAll();
        ComercioReceptores findOne(string UUIDs);
        bool update(ComercioReceptores instance);
        IEnumerable<ComercioReceptores> findAllProcedencia(string procedencia);
    }
}
