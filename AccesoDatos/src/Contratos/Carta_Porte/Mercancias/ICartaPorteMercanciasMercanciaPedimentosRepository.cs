using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaPedimentosRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaPedimentosRepository
    {
        int add(MercanciaPedimentos value);
        Task<int> addAsync(MercanciaPedimentos value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
    }
}
