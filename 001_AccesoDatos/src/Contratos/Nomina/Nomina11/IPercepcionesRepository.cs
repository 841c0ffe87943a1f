using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;

namespace AccesoDatos.Contratos.Nomina.Nomina11
{
    /// <summary>
    /// Operations of PercepcionesRepository.
    /// </summary>
    public interface IPercepcionesRepository
    {
        int add(Percepciones value);
        Task<int> addAsync(Percepciones value);
        bool delete(string value);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<Percepciones> findAll();
        IEnumerable<Percepciones> findAllProcedencia(string procedencia);
        Percepciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        Percepciones findOne(string UUIDs);
        bool update(Percepciones instance);
    }
}
