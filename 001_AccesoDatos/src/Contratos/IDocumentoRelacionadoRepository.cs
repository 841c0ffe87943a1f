using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using AccesoDatos.Utilerias;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of DocumentoRelacionadoRepository.
    /// </summary>
    public interface IDocumentoRelacionadoRepository
    {
        int add(DocumentoRelacionado value);
        Task<int> addAsync(DocumentoRelacionado value);
        bool delete(string UUID);
        bool deleteAll();
        IEnumerable<DocumentoRelacionado> findAll();
        DocumentoRelacionado findOne(string UUID);
        bool update(DocumentoRelacionado instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<DocumentoRelacionado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        IEnumerable<DocumentoRelacionado> findAllProcedencia(string procedencia);
    }
}
