using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Ubicaciones
{
    /// <summary>
    /// Operations of CartaPorteUbicacionRepository.
    /// </summary>
    public interface ICartaPorteUbicacionesRepository
    {
        int add(CartaPorteUbicacion value);
        Task<int> addAsync(CartaPorteUbicacion value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
