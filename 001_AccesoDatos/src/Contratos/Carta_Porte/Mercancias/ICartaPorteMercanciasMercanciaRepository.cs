using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Enum;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaRepository
    {
        int add(CartaPorteMercanciasMercancia value);
        Task<int> addAsync(CartaPorteMercanciasMercancia value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
    }
}
