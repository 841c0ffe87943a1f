using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaGuiasIdentificacionRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaGuiasIdentificacionRepository
    {
        int add(MercanciaGuiasIdentificacion value);
        Task<int> addAsync(MercanciaGuiasIdentificacion value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
