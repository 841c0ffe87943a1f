using Common.DataBases;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.Enum;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ConceptosRepository.
    /// </summary>
    public interface IConceptosRepository
    {
        int add(Concepto value);
        Task<int> addAsync(Concepto value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<Concepto> findAll();
        Concepto findOne(string UUIDs);
        IEnumerable<Concepto> findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        bool update(Concepto instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<Concepto> findAllProcedencia(string procedencia);
    }
}
