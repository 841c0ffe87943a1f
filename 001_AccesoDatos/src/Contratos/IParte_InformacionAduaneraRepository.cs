using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of Parte_InformacionAduaneraRepository.
    /// </summary>
    public interface IParte_InformacionAduaneraRepository
    {
        int add(ParteInformacionAduanera value);
        System.Threading.Tasks.Task<int> addAsync(ParteInformacionAduanera value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<ParteInformacionAduanera> findAll();
        ParteInformacionAduanera findOne(string UUIDs);
        bool update(ParteInformacionAduanera instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
