using Common.DataBases;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Common.src.Enum;
using Common.Enum;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Loggin;
using System.Data.SqlTypes;
using Common.src.Contratos.CRUD.Update;
using AccesoDatos.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos.Comercio_Exterior
{
    /// <summary>
    /// Operations of ComercioDestinatarioDomicilioRepository.
    /// </summary>
    public interface IComercioDestinatarioDomicilioRepository
    {
        int add(ComercioDestinatarioDomicilio value);
        Task<int> addAsync(ComercioDestinatarioDomicilio value);
        bool delete(string UUID);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<ComercioDestinatarioDomicilio> findAll();
        ComercioDestinatarioDomicilio findOne(string UUID);
        bool update(ComercioDestinatarioDomicilio instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
    }
}
