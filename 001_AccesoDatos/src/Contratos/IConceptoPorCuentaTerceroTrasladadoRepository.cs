using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of ConceptoPorCuentaTerceroTrasladadoRepository.
    /// </summary>
    public interface IConceptoPorCuentaTerceroTrasladadoRepository
    {
        int add(PorCuentaTerceroTrasladado value);
        Task<int> addAsync(PorCuentaTerceroTrasladado value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PorCuentaTerceroTrasladado> findAll();
        PorCuentaTerceroTrasladado findOne(string UUIDs);
        bool update(PorCuentaTerceroTrasladado instance);
        IEnumerable<PorCuentaTerceroTrasladado> findAllProcedencia(string procedencia);
    }
}
