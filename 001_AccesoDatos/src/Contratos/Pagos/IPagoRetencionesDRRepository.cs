using Common.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;
using Common.src.Enum;
using AccesoDatos.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos.Pagos
{
    /// <summary>
    /// Operations of PagoRetecionesDRRepository.
    /// </summary>
    public interface IPagoRetencionesDRRepository
    {
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<PagoRetencionesDR> findAll();
        IEnumerable<PagoRetencionesDR> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
        PagoRetencionesDR findOne(string UUIDs);
        bool update(PagoRetencionesDR instance);
        int add(PagoRetencionesDR value);
        Task<int> addAsync(PagoRetencionesDR value);
    }
}
