using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// Operations of CartaPorteFiguraTransporteTiposFiguraDomicilioRepository.
    /// </summary>
    public interface ICartaPorteFiguraTransporteTiposFiguraDomicilioRepository
    {
        int add(CartaPorteTiposFiguraDomicilio value);
        Task<int> addAsync(CartaPorteTiposFiguraDomicilio value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
