using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Carta_Porte;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte
{
    /// <summary>
    /// Operations of CartaPorteRepository.
    /// </summary>
    public interface ICartaPorteRepository
    {
        int add(CartaPorte value);
        Task<int> addAsync(CartaPorte value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<CartaPorte> findAll();
        CartaPorte findOne(string UUIDs);
        bool update(CartaPorte instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<CartaPorte> findAllProcedencia(string procedencia);
    }
}
