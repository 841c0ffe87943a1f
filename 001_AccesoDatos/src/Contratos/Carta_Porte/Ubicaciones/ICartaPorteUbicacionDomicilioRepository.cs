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
    /// Operations of CartaPorteUbicacionDomicilioRepository.
    /// </summary>
    public interface ICartaPorteUbicacionDomicilioRepository
    {
        int add(CartaPorteUbicacionDomicilio value);
        Task<int> addAsync(CartaPorteUbicacionDomicilio value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
