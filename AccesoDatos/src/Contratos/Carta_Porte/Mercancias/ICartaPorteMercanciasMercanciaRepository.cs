using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaRepository
    {
        int add(CartaPorteMercanciasMercancia value);
        Task<int> addAsync(CartaPorteMercanciasMercancia value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
