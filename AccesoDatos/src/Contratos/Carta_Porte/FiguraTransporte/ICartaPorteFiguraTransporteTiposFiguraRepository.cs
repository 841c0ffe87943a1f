using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// Operations of CartaPorteFiguraTransporteTiposFiguraRepository.
    /// </summary>
    public interface ICartaPorteFiguraTransporteTiposFiguraRepository
    {
        int add(CartaPorteFiguraTransporteTiposFigura value);
        Task<int> addAsync(CartaPorteFiguraTransporteTiposFigura value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
