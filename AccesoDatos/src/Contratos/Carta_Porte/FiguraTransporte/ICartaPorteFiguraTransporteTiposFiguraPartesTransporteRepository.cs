using Common.src.Entidades.Carta_Porte.FiguraTransporte;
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
