using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of ConceptoPorCuentaTerceroRetenidoRepository.
    /// </summary>
    public interface IConceptoPorCuentaTerceroRetenidoRepository : ICRUD<PorCuentaTerceroRetenido>
    {
        int add(PorCuentaTerceroRetenido value);
        Task<int> addAsync(PorCuentaTerceroRetenido value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<PorCuentaTerceroTrasladado> findAll();
        PorCuentaTerceroTrasladado findOne(string UUIDs);
        bool update(PorCuentaTerceroTrasladado instance);
        bool deleteWhereUUIDAndProcedencia(string instance, string procedencia);
        IEnumerable<PorCuentaTerceroRetenido> findWHere(string whereConditions);
        bool update(PorCuentaTerceroRetenido instance);
        PorCuentaTerceroRetenido findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
        IEnumerable<PorCuentaTerceroRetenido> findAllProcedencia(string procedencia);
    }
}
