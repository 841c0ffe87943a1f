using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Dapper;

namespace AccesoDatos.src.Contratos.Complementos
{
    /// <summary>
    /// Operations of ComplementoRepository.
    /// </summary>
    public interface IComplementoRepository
    {
        int add(Complemento value);
        bool deleteAll();
        bool delete(string UUIDs);
        IEnumerable<Complemento> findAll();
        Task<IEnumerable<Complemento>> findAllAsync();
        Complemento findOne(string Clave);
    }
}
