using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaDetalleRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaDetalleRepository
    {
        int add(MercanciaDetalleMercancia value);
        Task<int> addAsync(MercanciaDetalleMercancia value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
    }
}
