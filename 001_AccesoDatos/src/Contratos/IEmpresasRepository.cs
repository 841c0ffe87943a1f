using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.Loggin;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Operations of EmpresasRepository.
    /// </summary>
    public interface IEmpresasRepository
    {
        int add(Empresas value);
        bool delete(string RFC);
        bool deleteAll();
        IEnumerable<Empresas> findAll();
        Empresas findOne(string RFC);
        bool update(Empresas instance);
        Task<int> addAsyn(Empresas t);
        Task<IEnumerable<Empresas>> findAllAsync();
        Task<IEnumerable<Empresas>> findWHereAsync(string whereConditions);
    }
}
