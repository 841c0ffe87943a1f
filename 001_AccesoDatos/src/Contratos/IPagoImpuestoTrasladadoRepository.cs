using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Pago;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Contratos.CRUD.Find;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;

namespace AccesoDatos.Contratos
{
    /// <summary>
    /// Operations of PagoImpuestoTrasladadoRepository.
    /// </summary>
    public interface IPagoImpuestoTrasladadoRepository
    {
        int add(PagoImpuestoTrasladado value);
        Task<int> addAsync(PagoImpuestoTrasladado value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<PagoImpuestoTrasladado> findAll();
        PagoImpuestoTrasladado findOne(string UUIDs);
        bool update(PagoImpuestoTrasladado instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PagoImpuestoTrasladado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion,string UUID, string procedencia);
    }
}
