using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaCantidadTransportaRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaCantidadTransportaRepository
    {
        int add(MercanciaCantidadTransporta value);
        Task<int> addAsync(MercanciaCantidadTransporta value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
