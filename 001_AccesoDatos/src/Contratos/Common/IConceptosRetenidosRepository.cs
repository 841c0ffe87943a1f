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
using src = Common.src.Entidades;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ConceptoImpuestoRetenidoRepository.
    /// </summary>
    public interface IConceptosRetenidosRepository
    {
        src::ConceptoImpuestoRetenido findOne(string UUIDs);
        IEnumerable<src::ConceptoImpuestoRetenido> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        bool delete(string UUIDs);
        bool deleteAll();
        int add(src::ConceptoImpuestoRetenido value);
        Task<int> addAsync(src::ConceptoImpuestoRetenido value);
        bool update(src::ConceptoImpuestoRetenido instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<src::ConceptoImpuestoRetenido> findAllProcedencia(string procedencia);
        IEnumerable<src::ConceptoImpuestoRetenido> findAll();
    }
}
