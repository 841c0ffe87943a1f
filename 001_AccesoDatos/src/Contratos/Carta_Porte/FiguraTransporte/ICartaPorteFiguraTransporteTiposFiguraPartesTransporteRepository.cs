using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// Operations of CartaPorteFiguraTransporteTiposFiguraPartesTransporteRepository.
    /// </summary>
    public interface ICartaPorteFiguraTransporteTiposFiguraPartesTransporteRepository
    {
        int add(CartaPorteTiposFiguraPartesTransporte value);
        Task<int> addAsync(CartaPorteTiposFiguraPartesTransporte value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
