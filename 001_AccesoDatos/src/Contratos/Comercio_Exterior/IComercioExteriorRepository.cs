using Common.DataBases;
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Common.Enum;
using Common.src.Enum;
using Common.src.Entidades.Comercio_Exterior;
using System.Collections.Generic;
using System.Linq;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioExteriorRepository.
    /// </summary>
    public interface IComercioExteriorRepository
    {
        int add(ComercioExterior value);
        Task<int> addAsync(ComercioExterior value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<ComercioExterior> findAll();
        ComercioExterior findOne(string UUIDs);
        bool update(ComercioExterior instance);
        IEnumerable<ComercioExterior> findAllProcedencia(string procedencia);
    }
}
