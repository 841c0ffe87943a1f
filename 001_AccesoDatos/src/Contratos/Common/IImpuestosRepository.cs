using Common.DataBases;
using Common.Enum;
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
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Contratos
{
    /// <summary>
    /// Operations of ImpuestoRepository.
    /// </summary>
    public interface IImpuestosRepository
    {
        Task<int> addAsync(Impuesto value);
        int add(Impuesto value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<Impuesto> findAll();
        Impuesto findOne(string UUIDs);
        Impuesto findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        bool update(Impuesto instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
    }
}
