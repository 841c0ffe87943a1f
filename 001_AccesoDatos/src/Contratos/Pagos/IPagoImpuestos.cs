using Dapper;
using AccesoDatos.Utilerias;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Pago;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common.src.Utilerias;
using Common.src.Contractos.CRUD.Add;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.Enum;
using System.Data.Common;
using Common.DataBases;

namespace AccesoDatos.src.Contratos.Pagos
{
    /// <summary>
    /// Operations of PagoImpuestosRepository.
    /// </summary>
    public interface IPagoImpuestos
    {
        int add(PagoImpuesto value);
        Task<int> addAsync(PagoImpuesto value);
        bool delete(string UUIDs);
        bool deleteAll();
        IEnumerable<PagoImpuesto> findAll();
        PagoImpuesto findOne(string UUIDs);
        bool update(PagoImpuesto instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PagoImpuesto> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
    }
}
